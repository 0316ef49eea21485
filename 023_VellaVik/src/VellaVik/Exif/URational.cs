namespace VellaVik.Exif
{
	using System;

	/// <summary>
	/// Rappresenta un'altezza secondo il tipo Exif URational
	/// </summary>
	internal sealed class URational
	{
		// attributi
		private UInt32 _num;
		private UInt32 _denom;
		
		// costruttori
		public URational (byte[] bytes)
		{
			byte[] BNum = new byte[4];
			byte[] BDenom = new byte[4];
			Array.Copy (bytes, 0, BNum, 0, 4);
			Array.Copy (bytes, 4, BDenom, 0, 4);
			// This is the same layout as Rational but unsigned, so values above Int32.MaxValue
			// stay positive.
			_num = BitConverter.ToUInt32 (BNum, 0);
			_denom = BitConverter.ToUInt32 (BDenom, 0);
		}
		
		// metodi
		/// <summary>
		/// Rappresenta l'altezza in un numero double con precisione di 2 cifre decimali
		/// </summary>
		public double ToDouble ()
		{
			// The result is rounded to 2 decimals. Example: 12345/100 gives 123.45 and 1/3 gives
			// 0.33. A zero denominator yields infinity or NaN.
			return Math.Round (
				Convert.ToDouble (_num) / 
				Convert.ToDouble (_denom), 2);
		}
		
		/// <summary>
		/// Crea una stringa di Num/Denom con separatore standard '/'
		/// </summary>
		public override string ToString()
		{
			return ToString("/");
		}
		
		/// <summary>
		/// Crea una stringa di Num/Denom con il separatore fornito
		/// </summary>
		public string ToString(string separator)
		{
			return _num.ToString() + separator + _denom.ToString();
		}		
	}
}
