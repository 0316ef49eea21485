/////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////
//                     Key Utilities
//
// This code isn't the entire Key Classifier; only those parts
// that are required by AcCustomize code.
//

using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Customization
{
	public class KeyClassifier				
	{
		private const int VK_CAPITAL = 0x14;   
		private const int VK_NUMLOCK = 0x90;
		
		[DllImport("user32.dll")]
		private static extern ushort GetKeyState(int nVirtKey);

		/// <summary>
		/// GetKeyState sets the low bit when a toggle key is on and the high bit while it is held,
		/// so either state counts here as down.
		/// </summary>
		public static bool isCapsLockDown() { return 0 != (GetKeyState(VK_CAPITAL) & 0xffff); }
		public static bool isNumLockDown()  { return 0 != (GetKeyState(VK_NUMLOCK) & 0xffff); }

		public static bool isAlpha( Keys key)
		{
			return 	  Keys.A == key || Keys.B == key || Keys.C == key || Keys.D == key || Keys.E == key  
					||Keys.F == key || Keys.G == key || Keys.H == key || Keys.I == key || Keys.J == key 
					||Keys.K == key || Keys.L == key || Keys.M == key || Keys.N == key || Keys.O == key 
					||Keys.P == key || Keys.Q == key || Keys.R == key || Keys.S == key || Keys.T == key 
					||Keys.U == key || Keys.V == key || Keys.W == key || Keys.X == key || Keys.Y == key || Keys.Z == key ; 
		}

		public static bool isDigit(Keys key)
		{
		  return Keys.D0 == key || Keys.D1 == key || Keys.D2 == key || Keys.D3 == key || Keys.D4 == key || 	
				 Keys.D5 == key || Keys.D6 == key || Keys.D7 == key || Keys.D8 == key || Keys.D9 == key; 
		}

		public static bool isPunct(Keys key)
		{			
			bool ret =    Keys.OemBackslash == key
						|| Keys.OemCloseBrackets == key
						|| Keys.Oemcomma == key
						|| Keys.OemMinus == key
						|| Keys.OemOpenBrackets == key
						|| Keys.OemPeriod == key
						|| Keys.OemPipe == key
						|| Keys.Oemplus == key
						|| Keys.OemQuestion == key
						|| Keys.OemQuotes == key
						|| Keys.OemSemicolon == key
						|| Keys.Oemtilde == key;
			return ret;
		}

		// if the num lock key is down, mask out the data that can be read from it
		public static bool isNumLockKey( Keys key)
		{
			// With Num Lock on, these keys come from the numeric keypad and are treated as
			// characters rather than navigation.
			bool ret = isNumLockDown() &&
				    ( Keys.Home == key || Keys.Down == key || Keys.PageDown == key || Keys.Left == key 
					  || Keys.Clear == key || Keys.Right == key || Keys.End == key|| Keys.Up == key || Keys.PageUp == key 
					  || Keys.Delete == key|| Keys.Divide == key || Keys.Multiply == key || Keys.Subtract == key|| Keys.Add == key );

			return ret;
		}
		
		
		public static bool isFunctionKey(Keys key)
		{
		  return Keys.F1 == key || Keys.F2 == key || Keys.F3 == key || Keys.F4 == key || Keys.F5 == key || 	
				 Keys.F6 == key || Keys.F7 == key || Keys.F8 == key || Keys.F9 == key || Keys.F10 == key || Keys.F11 == key || Keys.F12 == key; 
		}
		
		public static bool isAlphaDigit(Keys key)
		{
			return isAlpha(key) || isDigit(key);
		}

		public static bool isAlphaDigitFunction(Keys key)
		{
			return isAlphaDigit(key) || isFunctionKey(key);
		}
		 
		public static bool isAlphaDigitPunct(Keys key)
		{
			// Keypad keys count as typed characters only while Num Lock is on, so the result
			// depends on the live keyboard state.
			return isAlphaDigit(key) || isPunct(key) || isNumLockKey(key);
		}
		 
		public static bool isNakedModifier(Keys key)
		{
		  // ControlKey, Menu and ShiftKey are the key codes of the modifier keys pressed on their
		  // own, with no other key.
		  return Keys.ControlKey == key || Keys.Menu == key || Keys.ShiftKey == key;
		}
	  
	
	
		// These next ones are related to modifier combos in key press events like:
		public static bool isKeyPressed(Keys combination, Keys key)
		{
			// True if any bit of key is set in combination; combination carries modifier flags
			// OR-ed into the key code.
			return 0 != (combination & key);
		}

		public static bool isShiftPressed(Keys key)
		{
			// Caps Lock inverts Shift, so Shift with Caps Lock on reads as not shifted.
			bool ret = isKeyPressed(key, Keys.Shift) ^ isCapsLockDown( );  
			return ret;
		}
		public static bool isCtrlPressed(Keys key)
		{
			return isKeyPressed(key, Keys.Control);
		}
		public static bool isAltPressed(Keys key)
		{
			return isKeyPressed(key, Keys.Alt);
		}

		public static bool isShiftAlone(Keys key)
		{
			// Inherits the Caps Lock inversion, so Caps Lock alone with no Shift also counts as
			// Shift alone.
			return isShiftPressed(key) && !isCtrlPressed(key) && !isAltPressed(key); 
		}

		/// <summary>
		/// The text of the shortcut typed as e (e.g. "Ctrl+Shift+K"), or an empty text when it is none: an
		/// accelerator is Ctrl and/or Alt (Shift may be added) with a letter, digit, punctuation or function key, or a
		/// function key alone; a temporary override is a key held with Shift alone, or a function key. scancode
		/// keeps the key code of the last valid key.
		/// </summary>
		public static string GetValidKeyText(KeyEventArgs e, bool forAccelerator, ref uint scancode)
		{
			Keys key = e.KeyCode;
			if (isNakedModifier(key))
				return string.Empty;
			bool valid = forAccelerator
				? ((e.Control || e.Alt) && (isAlphaDigitPunct(key) || isFunctionKey(key))) || (isFunctionKey(key) && !e.Control && !e.Alt)
				: (e.Shift && !e.Control && !e.Alt && isAlphaDigitPunct(key)) || isFunctionKey(key);
			if (!valid)
				return string.Empty;
			scancode = (uint)key;
			string text = string.Empty;
			if (e.Control) text += LocalResources.GetString("JT_Key_Ctrl") + "+";
			if (e.Alt) text += LocalResources.GetString("JT_Key_Alt") + "+";
			if (e.Shift) text += KeyTextBox.kShift + "+";
			return text + new KeysConverter().ConvertToInvariantString(key);
		}

	}	// class KeyClassifier
}		// namespace Autodesk.AutoCAD.Customization
