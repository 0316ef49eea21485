/*
 * Wraps the user32 GetWindowLong and SetWindowLong calls to add or remove bits in a window's
 * style.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Autodesk.AutoCAD.Customization
{
	internal static class Win32Util
	{
		public const int GWL_STYLE = -16;
		public const int WS_MINIMIZEBOX = 131072;  // Winuser.h
		public const int WS_MAXIMIZEBOX = 65536;  // Winuser.h

		[DllImport("USER32.DLL")]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex,
			int dwNewLong);

		[DllImport("USER32.DLL")]
		public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		/// <summary>
		/// Clears the remove bits, then sets the add bits, writing only on change; removing
		/// WS_MAXIMIZEBOX|WS_MINIMIZEBOX clears 65536|131072 = 196608.
		/// </summary>
		public static void ModifyStyle(IntPtr hWnd, int remove, int add)
		{
			var style = Win32Util.GetWindowLong(hWnd, Win32Util.GWL_STYLE);
			var newExStyle = (style & ~(remove)) | add;
			if (style == newExStyle) return;
			Win32Util.SetWindowLong(hWnd, Win32Util.GWL_STYLE, newExStyle);
		}
	}
}
