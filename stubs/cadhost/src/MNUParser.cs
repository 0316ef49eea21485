// Stands in for the CAD host's menu-source parser (Autodesk.AutoCAD.MNUParser), which CustWrap drives to import
// .mnu/.mns files: the callback registration, the item record handed to the callback and the parser's entry.
// This stand-in reads no menu source yet (issue 22): OnOpenMenuSource reports the file as not supported.
using System;

namespace Autodesk.AutoCAD.MNUParser
{
	/// <summary>One line of a menu source as the parser hands it to the callback.</summary>
	public class ManItemData
	{
		public int nNewToken, nFileLine, nStartLine, nEnd_count, nRow, nXCoordinate, nYCoordinate;
		public int kToolType, kControlType, kOrientation, Mnemonic;
		public bool bEndHeir, bMnemonic, bPopup, bSeparator, bToolbarOn, bToolbarOwnIcon, bUseTag, bUseVirtual;
		public string pLabel_string = "", pTag_string = "", pExec_string = "", pAccelKeys, pKey, pLgImage, pSmlImage, pSldlib, pSldname, pToolAlias;
	}

	/// <summary>Returns the number of warnings of the line; nMaxErrs stops the parse.</summary>
	public delegate int MenuCallback(ManItemData item);

	public static class MenuBuilder
	{
		internal static MenuCallback Callback;
		public static void SetCallback(MenuCallback callback) { Callback = callback; }
	}

	public class Parser
	{
		public static int nMaxErrs = 50;

		public void OnOpenMenuSource(string fileName)
		{
			throw new NotSupportedException("Menu source files are not read by this host: " + fileName);
		}
	}

	public class DuplicateMacroException : Exception { }
}
