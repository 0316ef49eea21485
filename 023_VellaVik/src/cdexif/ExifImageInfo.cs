/*
 * Reads EXIF metadata from an image file through System.Drawing PropertyItems, turning GPS
 * references, map datum, latitude, longitude, altitude and orientation into display strings and
 * numeric values. The constructor loads the dictionary and the left label before it calls
 * readExif, because readExif uses both. It then replaces missing fields with "n.d." or "n.a.",
 * applies the hemisphere sign, and appends six strings to info in a fixed order, which
 * GetEnumerator exposes. The numeric results are available through read-only properties.
 */
using Quatania.CDTranslatorMgd;

namespace cdexif
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Text;
    using VellaVik.Exif;

    // classe per le informazioni exif
    class ExifImageInfo : IEnumerable
    {
    	private IDizionarioMgd diz;
    	private string ImgName;
    	private string ImgFileName;
    	private string _GPSMapDatum;
    	private string GPSLatitude;
    	private string GPSLatitudeRef;
    	private string GPSLongitude;
    	private string GPSLongitudeRef;
    	private string GPSAltitude;
    	private string rotation;
    	
    	/// <summary>
    	/// Holds the TrMsg("Sinistra") text, which readExif puts in front of the rotation labels.
    	/// </summary>
    	private string left;
				
		private double GPSLatVal;
		private double GPSLongVal;
		private double GPSAltVal;
		/// <summary>
		/// Rotation in radians. previewRot holds names spelled like RotateFlipType members; it is
		/// empty for an unknown orientation value and null when the tag is absent.
		/// </summary>
		private double rot;
		private string previewRot;
    	
    	/// <summary>
    	/// The order is image name, datum, longitude, latitude, altitude, rotation.
    	/// </summary>
    	private ArrayList info;
    	
    	/// <summary>
    	/// Leaves every field at its default, info included, so enumeration needs the other
    	/// constructor.
    	/// </summary>
    	public ExifImageInfo() {}
    		    	
    	public ExifImageInfo(string fileName, Language language)
    	{	
    		_GPSMapDatum = "";
     		diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdexif.dll");
     			
    		info = new ArrayList();
    		ImgFileName = fileName;
    		// This keeps the text after the last backslash or slash. With neither, LastIndexOfAny
    		// returns -1 and the whole name is kept.
    		ImgName = fileName.Substring (fileName.LastIndexOfAny (new char[] {'\\', '/'}) + 1);
    		// If no reference tag is found, these stay empty, so neither hemisphere check below
    		// matches and no suffix is appended.
    		GPSLatitudeRef = "";
    		GPSLongitudeRef = "";
    		this.left = diz.TrMsg("Sinistra");
    		// readExif rethrows any failure as a plain Exception, so an unreadable file aborts
    		// construction.
    		readExif (fileName);
    		
    		if (_GPSMapDatum == "" || _GPSMapDatum == null) {
    			if (language == Language.Italian) _GPSMapDatum = "n.d."; else _GPSMapDatum = "n.a.";
    		}
    		if (GPSLongitude == "" || GPSLongitude == null)
    			if (language == Language.Italian) GPSLongitude = "n.d."; else GPSLongitude = "n.a.";
    		if (GPSLatitude == "" || GPSLatitude == null)
    			if (language == Language.Italian) GPSLatitude = "n.d."; else GPSLatitude = "n.a.";
    		
    		// Only "W" and "S" negate the value, so 12.5 with "W" becomes -12.5. Any value other
    		// than W/E or S/N is appended unchanged.
    		if (GPSLongitudeRef == "W")
    		{
    			GPSLongVal *= (-1);
    			GPSLongitudeRef = " " + diz.TrMsg("Ovest");
    		}
    		else if (GPSLongitudeRef == "E")
    			GPSLongitudeRef = " " + diz.TrMsg("Est");
    		
    		if (GPSLatitudeRef == "S")
    		{
    			GPSLatVal *= (-1);
    			GPSLatitudeRef = " " + diz.TrMsg("Sud");
    		}
    		else if (GPSLatitudeRef == "N")
    			GPSLatitudeRef = " " + diz.TrMsg("Nord");
    		    		
    		info.Add(ImgName);
    		info.Add(_GPSMapDatum);
    		
    		info.Add(GPSLongitude + GPSLongitudeRef);
    		info.Add(GPSLatitude + GPSLatitudeRef);
    		
    		// GPSAltitude and rotation stay null when their tags are absent, and ArrayList stores
    		// those nulls as entries.
    		info.Add(GPSAltitude);
    		info.Add(rotation);
    		
    	}
    	
    	public double Orientation 
    	{
    		get { return this.rot; }
    	}
    	
    	public string PreviewRotation
    	{
    		get { return this.previewRot; }
    	}
    	
    	public double GPSLatitudeValue
    	{
    		get { return GPSLatVal; }
    	}
    	
    	public double GPSLongitudeValue
    	{
    		get { return GPSLongVal; }
    	}
    	
    	public double GPSAltitudeValue
    	{
    		get { return GPSAltVal; }
    	}
    	
    	public string GPSMapDatum
    	{
    		get { return _GPSMapDatum;}
   		}
   		
   		public string ImagePath
   		{
   			get { return ImgFileName; }
   		}
    	
    	private void readExif (string file)
    	{   
    		Encoding encoding = Encoding.ASCII;
			 	    		
    		try
    		{
    			using (Image img = Image.FromFile (file))
    			{
    			// ciclo su tutte le info della foto
    				foreach (PropertyItem p in img.PropertyItems)
    				{
    					string prop = "";
    					if (p.Type == 2)
    					{    						
    						// Trim(new char[1]) strips '\0' characters from both ends, which
    						// removes the NUL terminator of EXIF ASCII values.
    						prop = encoding.GetString(p.Value).Trim(new char[1]);
    						// In the EXIF GPS IFD, 0x1/0x3 are the latitude/longitude references
    						// and 0x13/0x15 are the destination references. Whichever comes later
    						// in PropertyItems overwrites the earlier one.
    						if (p.Id == 0x1 || p.Id == 0x0013) GPSLatitudeRef = prop;
   							if (p.Id == 0x3 || p.Id == 0x0015) GPSLongitudeRef = prop;
   							if (p.Id == 0x12) 
   							{
   								// Removes the first hyphen only when it is not at index 0, so
   								// "WGS-84" becomes "WGS84".
   								if (prop.IndexOf ('-') > 0)
   									_GPSMapDatum = prop.Substring (0, prop.IndexOf('-')) + prop.Substring (prop.IndexOf('-') + 1);
   								else
   									_GPSMapDatum = prop;
   							}
    					}
    					else if (p.Type == 3)
    					{
    						// Every type-3 tag is read here as a ushort from its first two bytes,
    						// but only Orientation (0x0112) is used.
    						ushort orientation = BitConverter.ToUInt16 (p.Value, 0);
    						
    						switch (p.Id)
    						{	
    							case 0x0112:
	    							// EXIF orientation values 1–8 are mapped. Any other value gets
	    							// the "Non disponibile" text, rot 0 and an empty previewRot.
	    							switch (orientation) 
	    							{
	    								case 1:
	    									rotation = diz.TrMsg("Nessuna");
	    									rot = 0;
	    									this.previewRot = "RotateNoneFlipNone";
	    									break;
	    								case 2:
	    									rotation = diz.TrMsg("Nessuna - A Specchio");
	    									rot = 0;
	    									this.previewRot = "RotateNoneFlipNone";
	    									break;
	    								case 3:
	    									rotation = left + ",180°";
	    									rot = Math.PI;
	    									this.previewRot = "Rotate180FlipNone";
	    									break;
	    								case 4:
	    									rotation = left + ",180° - " + diz.TrMsg("A Specchio");
	    									rot = Math.PI;
	    									this.previewRot = "Rotate180FlipNone";
	    									break;
	    								case 5:
	    									rotation = left + ",270° - " + diz.TrMsg("A Specchio, Capovolta");
	    									rot = Math.PI / 2;
	    									this.previewRot = "Rotate270FlipNone";
	    									break;
	    								case 6:
	    									rotation = left + ",270°";
	    									rot = 3 * Math.PI / 2;
	    									this.previewRot = "Rotate90FlipNone";
	    									break;
	    								case 7:
	    									rotation = left + ",270° - " + diz.TrMsg("A Specchio, Capovolta");
	    									rot = 3 * Math.PI / 2;
	    									this.previewRot = "Rotate270FlipNone";
	    									break;
	    								case 8:
	    									rotation = left + ",270°";
	    									rot = 3 * Math.PI / 2;
	    									this.previewRot = "Rotate270FlipNone";
	    									break;
	    								default:
	    									rotation = diz.TrMsg("Non disponibile");
	    									rot = 0;
	    									this.previewRot = "";
	    									break;
	    							}
	    							break;
    						}// end switch
    					}
    					else if (p.Type == 5)
   						{
    						// Every type-5 (unsigned rational) tag is parsed from its first 8
    						// bytes here, but the result is used only for altitude (0x0006).
    						URational altitude = new URational(p.Value);
    					
   							switch (p.Id)
   							{
   								case 0x0002:
   									// A value of 1234/10 becomes 123.4 and then "123.4 " followed
   									// by TrMsg("metri").
   									GPSLatitude = new GPSRational (p.Value).ToString ();
   									GPSLatVal = new GPSRational (p.Value).toDeg();
   									break;
   								case 0x0004:
   									GPSLongitude = new GPSRational (p.Value).ToString ();
   									GPSLongVal = new GPSRational (p.Value).toDeg();
   									break;
   								case 0x0006:
   									GPSAltitude = altitude.ToDouble () + " " + diz.TrMsg("metri");
   									GPSAltVal = altitude.ToDouble ();
   									break;
   							}
   						}
    				}//end foreach
    			} // fine using
    		}
    		catch
    		{	
    		// The new Exception carries no message or inner exception, so the caller cannot tell
    		// why reading failed.
    		throw new Exception();
    		}
    	} // fine metodo

		#region Implementation of IEnumerable
		public IEnumerator GetEnumerator()
		{
			// Yields the info entries in the order the constructor added them.
			return info.GetEnumerator ();
		}
		
		#endregion			
	}
}
