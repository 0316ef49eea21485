/*
 * Checks a width or height property against the primary screen's working area, and marks the event
 * invalid with an error message if the value is not an int or is out of range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.Customization
{
	public class WidthHeightValidator : IValidator
	{
		public bool isValid(PropertySpecEventArgs e)
		{
			if(e.Property is PropertySpecWithMemberName)
			{
				string name = (e.Property as PropertySpecWithMemberName).MemberName;
				bool isWidth = 0 == String.Compare(name, "Width");
				Rectangle screenArea = Screen.PrimaryScreen.WorkingArea;
				// Only the member name "Width" (case-sensitive) uses the screen width; any other
				// name uses the height.
				int max = isWidth ? screenArea.Width : screenArea.Height;
				int value = 0;
				if(e.Value is int)
					value = (int)e.Value;
				else
				{
					try
					{
						// Unboxing any other type throws, so value stays 0.
						value = (int)e.Value;
					}
					catch
					{
						e.Invalid = true;
						PropertyControl.Instance.showErrorResourceMessage("MSG_InvalidNumber");
					}
				}
				// Both bounds are inclusive: on a 1920-wide area, 1920 passes and 1921 fails.
				if(value < 0 || value > max)
				{
					e.Invalid = true;
					string msgFormat = LocalResources.GetString("MSG_InvalidValue");
					PropertyControl.Instance.showErrorMessage(String.Format(msgFormat, 0, max));
				}
			}
			return !e.Invalid;
		}
	}
}
