using System;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.AcSeamless
{
	internal static class NativeMethods
	{
		/// <summary>The host's user-data library.</summary>
		internal static class UserData
		{
			[DllImport("userdata.dll", CharSet = CharSet.Auto)]
			private static extern IntPtr acudGetProductName();

			/// <summary>The name of the host product.</summary>
			public static string GetProductName()
			{
				return Marshal.PtrToStringAuto(acudGetProductName());
			}
		}
	}
}
