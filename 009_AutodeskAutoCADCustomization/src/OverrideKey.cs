using System;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Customization
{
	[XmlType]
	public class OverrideKey
	{
        private string m_code;
		#region VK stuff
		// determines keyname, including layoutdependant characters
		[DllImport("user32.dll")]
		extern private static int GetKeyNameText(
					IntPtr lParam,   // second parameter of keyboard message
					[Out]System.Text.StringBuilder lpString, // buffer for key name
					int nSize        // maximum length of key name 
		);
		
		// determines keyboardlayout
		[DllImport("user32.dll")]
		extern private static int GetKeyboardLayoutName(
					System.Text.StringBuilder pwszKLID    // buffer for layout name
		);
		#endregion
		[XmlAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}
		/// <summary>For the reader of the customization file, which sets Code from its attribute.</summary>
		public OverrideKey()
		{
		}
		public OverrideKey(string code)
		{
			m_code = code;
		}
		public OverrideKey(uint scancode)
		{
			// The code is stored as uppercase hex with a 0x prefix. For example, scancode 42
			// becomes "0x2A", the form that isLeftShiftKey compares against.
			m_code = "0x" + scancode.ToString("X");
		}
		
	    #region Funktions-Tasten
        private static bool isFunctionKey(UInt32 scanCode)
        {    
            switch(scanCode)
            {
                case 59: //F1
                case 60: //F2
                case 61: //F3
                case 62: //F4
                case 63: //F5
                case 64: //F6
                case 65: //F7
                case 66: //F8
                case 67: //F9
                case 68: //F10
                // Scancodes 69 and 70 are also treated as function keys, so they get no Shift
                // prefix in ToString.
                case 69:
                case 70:
                case 87: //F11
                case 88: //F12
                    return true;
            }
            return false;
        }
        #endregion
		
        #region Shift-Tasten
        private static bool isShiftKey(UInt32 scanCode)
        {
            switch(scanCode)
            {
                case 42: // LeftShift
                case 54: // RightShift
                    return true;
            }
            return false;
        }

        public bool isLeftShiftKey()
        {
            // The comparison ignores case, so "0x2a" also counts as left Shift.
            bool retVal = (0 == String.Compare("0x2A", this.Code, true));
            return retVal;
        }

        public bool isRightShiftKey()
        {
            bool retVal = (0 == String.Compare("0x36", this.Code, true));
            return retVal;
        }

        public bool isShiftKey()
        {
            return (isLeftShiftKey() || isRightShiftKey());
        }
        #endregion

		// returns scancode as decimal number
		public UInt32 Scancode
		{
			get
			{
				// hex to dec
				string tmp = this.Code.Replace("0x", "");
				// optimization: while parsing empty string causes exceptions, runtime is bloody slow
				UInt32 retVal = 0 < tmp.Length ? UInt32.Parse(tmp, System.Globalization.NumberStyles.AllowHexSpecifier) : 0;
				return retVal;
			}
		}

		// returns keyname for given MAKECODE
		public static string GetKeyNameText2(UInt32 scancode)
		{
			System.Text.StringBuilder keyname = new System.Text.StringBuilder(50);
			// GetKeyNameText expects the scancode in bits 16 to 23 of lParam, hence the shift by
			// 16.
			int returnvalue = GetKeyNameText((IntPtr)(scancode<<16), keyname, keyname.Capacity);
			
			string retVal = keyname.ToString().ToUpper();

            // no need to call GetKeyboardLayoutName if we have a single character
		    if(1==retVal.Length || isFunctionKey(scancode))
		    {
		        return retVal;
		    }
		    else
		    {
		    	// special signs need extra treatment
		    	// call GetKeyboardLayoutName to determine if we have a german layout		    	
		    	if(0 == String.Compare(retVal, "ZIRKUMFLEX", false))
		    	{
		    		returnvalue = GetKeyboardLayoutName(keyname);
		    		if(returnvalue != 0) // success
		    		{
		    			// The circumflex key is shown as "^" only when the active layout ID is
		    			// 00000407.
		    			if(0==String.Compare("00000407", keyname.ToString() ))
		    			{
		    				return "^";
		    			}
		    		}
		    	}
		    }
		    return string.Empty;
		}
		
        /// <summary>
        /// returns human readable form of the code
        /// </summary>
        /// <returns></returns>
		public override string ToString()
		{
			string retVal = "";
			// Is Code set at all???
			// otherwise we get null-references..
			// should not happen anyways
			if(Code != null && 0<Code.Length)
			{
				UInt32 scancode = this.Scancode;
				
				// Optimization:
				// special keys are handled individually
				if(0 == scancode)  // no key
				{
					// Code "0x0" displays as an empty string.
					retVal = "";
				}
				else
                // Shift Keys (left and right shift do exactly the same in AcMenu)
                if(isShiftKey(scancode))
				{
					retVal = KeyTextBox.kShift;
				}
				else
				{
				    string dummy = GetKeyNameText2(scancode);
				    retVal
				        = isFunctionKey(scancode)
				        ? dummy
				        : KeyTextBox.kShift + "+" + dummy;
				}
			}
			return retVal;
		}

        /// <summary>
        /// compares keys
        /// </summary>
        /// <param name="obj">the OverrideKey to compare this key to</param>
        /// <returns>true if equal, false if not</returns>
        public override bool Equals(object obj)
        {
            OverrideKey ok = obj as OverrideKey;
            if(ok == null)
            {
                return false;
            }
            // Equality is an exact string match, so "0x2A" and "0x2a" are not equal here, although
            // the Shift checks ignore case.
            return (Code == ok.Code);
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }
	}
}
