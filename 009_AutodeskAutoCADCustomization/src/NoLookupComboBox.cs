/*
 * Adds a combo box whose Text setter writes the string directly to the native window through the
 * Win32 SetWindowText call, while reading uses the base getter.
 */
using Autodesk.AutoCAD.Interop.Common;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	internal class NoLookupComboBox: ComboBox
	{
		// Methods
		[DllImport("user32.dll", EntryPoint = "SetWindowText")]
		private static extern bool SetWindowText(IntPtr hWnd, string lpString);

		// Properties
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				bool ret = SetWindowText(base.Handle, value);
    		}
		}
	}
}
