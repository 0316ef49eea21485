namespace VellaVik.Exif
{
	using System;

	/// <summary>
	/// Rappresenta un'altezza secondo il tipo Exif Rational
	/// </summary>
	internal sealed class Rational 
	{
		// attributi
		private Int32 _num;
		private Int32 _denom;
		
		// costruttori
		public Rational (byte[] bytes)
		{
			// The first 8 bytes are read as two signed 32-bit integers, numerator then
			// denominator, in the machine's byte order. Fewer than 8 bytes throws.
			byte[] BNum = new byte[4];
			byte[] BDenom = new byte[4];
			Array.Copy (bytes, 0, BNum, 0, 4);
			Array.Copy (bytes, 4, BDenom, 0, 4);
			_num = BitConverter.ToInt32 (BNum, 0);
			_denom = BitConverter.ToInt32 (BDenom, 0);
		}
		
		/// <summary>
		/// Rappresenta l'altezza in un numero double con precisione di 2 cifre decimali
		/// </summary>
		public double ToDouble ()
		{
			// The division is done in double, so a zero denominator gives infinity or NaN instead
			// of an exception. Example: 7/2 gives 3.5.
			return Math.Round (
				Convert.ToDouble (_num) / 
				Convert.ToDouble (_denom), 2);
		}

		public string ToString(string separator)
		{
			return _num.ToString() + separator + _denom.ToString();
		}
		
		public override string ToString()
		{	
			return ToString("/");
		}
	}
}
