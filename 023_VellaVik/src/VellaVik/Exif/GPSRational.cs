using System;
using System.Drawing.Imaging;

namespace VellaVik.Exif
{
 	internal sealed class GPSRational
 	{
 		// attributi
 		private Rational _hours;
 		private Rational _minutes;
 		private Rational _seconds;
 		
 		// costruttori
		public GPSRational (byte[] bytes)
		{
			byte[] Bhours = new byte[8];
			byte[] Bminutes = new byte[8];
			byte[] Bseconds = new byte[8];
			// The slices are bytes 0–7, 8–15 and 16–23; an input shorter than 24 bytes makes
			// Array.Copy throw ArgumentException.
			Array.Copy (bytes, 0, Bhours, 0, 8);
			Array.Copy (bytes, 8, Bminutes, 0, 8);
			Array.Copy (bytes, 16, Bseconds, 0, 8);
			_hours = new Rational (Bhours);
			_minutes = new Rational (Bminutes);
			_seconds = new Rational (Bseconds);
		}			
 	 
 	    public Rational Hours
 	    {
 	    	get { return _hours; }
 	    	set { _hours = value; }
 	    }
 	    
 	    public Rational Minutes
 	    {
 	    	get { return _minutes; }
 	    	set { _minutes = value; }
 	    }
 	    
 	    public Rational Seconds
 	    {
 	    	get { return _seconds; }
 	    	set { _seconds = value; }
 	    }
 	    
 	    
 	    public double toDeg ()
		{
			// No sign is applied here. Example: 45/1, 30/1, 36/1 gives 45 + 0.5 + 0.01 = 45.51.
			return _hours.ToDouble () + _minutes.ToDouble () /  60 + 
				_seconds.ToDouble () / 3600;
		}	
		
		public override string ToString ()
		{			
			// Doubles are formatted with the current culture, so 45/1, 30/1, 36/1 prints as 45°
			// 30' 36".
			return _hours.ToDouble () + "° " + _minutes.ToDouble () + "' " +
				_seconds.ToDouble () + "\"";
		}
		
		/// <summary>
		/// Crea una stringa di gradi, minuti e secondi con il separatore fornito
		/// </summary>
		public string ToString(string separator)
		{
			return _hours.ToDouble() + separator + _minutes.ToDouble() + 
				separator + _seconds.ToDouble();
		}		
 	}
} 
