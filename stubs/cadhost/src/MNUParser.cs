// Stands in for the CAD host's menu-source parser (Autodesk.AutoCAD.MNUParser), which CustWrap drives to import
// .mnu/.mns files: the callback registration, the item record handed to the callback and the parser's entry.
// The stand-in's grammar, one item a line (a line ending in '+' goes on in the next; '//' starts a comment):
//   ***MENUGROUP=name   ***POPn  ***TOOLBARS  ***ACCELERATORS  ***HELPSTRINGS  ***BUTTONSn  ***AUXn  ***IMAGE
//   ***SCREEN  ***TABLETn  (sections);  **name [start line]  (a sub-menu, toolbar or image menu in a section);
//   [tag] [label]macro  (an item; the tag is a name before the label).  Pop menus: [->label] opens a sub-menu,
//   [<-label] (or <-<-…) closes one (or more), [--] is a separator, '&' marks the mnemonic.  Toolbars:
//   [_Toolbar("name", _Floating|_Top|_Bottom|_Left|_Right, _Show|_Hide, x, y, rows)],
//   [_Button("label", small image, large image)]macro, [_Flyout("label", small, large, _OwnIcon|_OtherIcon,
//   group.toolbar alias)], [_Control(_Layer|_Linetype|…)], [--].  Accelerators: [SHIFT+CONTROL+"K"]macro, or a
//   tag with no macro for the item of that tag; a key longer than one letter ("F1", "HOME") is a virtual key.
//   Image menus: [library(slide,label)]macro or [slide,label]macro.
// A line the grammar does not read is reported on the command line with its number and counts as an error, as do
// the warnings the callback returns; at Parser.nMaxErrs errors the parse stops.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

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

		private const int BUTTON = 258, AUX = 259, POP = 260, IMAGE = 261, SCREEN = 262, TABLET = 263, MENUGROUP = 264,
			SUB_SECTION_LINE = 266, SUB_SECTION = 267, BLANK_LINE = 269, ACCELERATORS = 271, HELPSTRINGS = 272, TOOLBARS = 273, ITEM_STRING = 283;

		private static readonly Dictionary<string, int> Sections = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
		{
			{ "BUTTONS", BUTTON }, { "AUX", AUX }, { "POP", POP }, { "IMAGE", IMAGE }, { "SCREEN", SCREEN }, { "TABLET", TABLET },
			{ "ACCELERATORS", ACCELERATORS }, { "HELPSTRINGS", HELPSTRINGS }, { "TOOLBARS", TOOLBARS },
		};

		private static readonly string[] Orientations = { "_Floating", "_Top", "_Bottom", "_Left", "_Right" };

		private static readonly string[] Controls = { "_Layer", "_Linetype", "_Color", "_Lineweight", "_RefBlkName", "_ViewportScale",
			"_View", "_PlotStyle", "_UCS", "_DimStyle", "_Undo", "_Redo", "_TextStyle", "_TableStyle", "_NamedView", "_Workspaces" };

		private int _section;

		/// <summary>Reads the menu source and hands each line to the callback set by MenuBuilder.SetCallback.</summary>
		public void OnOpenMenuSource(string fileName)
		{
			string[] lines = File.ReadAllLines(fileName);
			int errors = 0;
			for (int i = 0; i < lines.Length && errors < nMaxErrs; i++)
			{
				int number = i + 1;
				string line = lines[i];
				while (line.TrimEnd().EndsWith("+") && i + 1 < lines.Length)
					line = line.TrimEnd().TrimEnd('+') + lines[++i].Trim();
				ManItemData item;
				string error = Read(line.Trim(), out item);
				if (error != null)
				{
					Report("\n" + Path.GetFileName(fileName) + ", line " + number + ": " + error + "\n");
					errors++;
				}
				if (item == null) continue;
				item.nFileLine = number;
				errors += MenuBuilder.Callback(item);
			}
			if (errors >= nMaxErrs)
				Report("\n" + Path.GetFileName(fileName) + ": " + errors + " errors, the rest of the file is not read.\n");
		}

		private static void Report(string message)
		{
			ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(message);
		}

		/// <summary>The item of one line (null for a comment or a line in error), or the reason it can't be read.</summary>
		private string Read(string line, out ManItemData item)
		{
			item = null;
			if (line.StartsWith("//")) return null;
			if (line.Length == 0) { item = new ManItemData { nNewToken = BLANK_LINE }; return null; }
			if (line.StartsWith("***"))
			{
				string name = line.Substring(3).Trim();
				if (name.StartsWith("MENUGROUP", StringComparison.OrdinalIgnoreCase) && name.Contains("="))
				{
					item = new ManItemData { nNewToken = MENUGROUP, pLabel_string = name.Substring(name.IndexOf('=') + 1).Trim() };
					return null;
				}
				int token;
				if (!Sections.TryGetValue(name.TrimEnd("0123456789".ToCharArray()), out token)) return "unknown section ***" + name;
				_section = token;
				item = new ManItemData { nNewToken = token, pLabel_string = name };
				return null;
			}
			if (line.StartsWith("**"))
			{
				string[] parts = line.Substring(2).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				int start;
				if (parts.Length == 0) return "a sub-menu with no name";
				item = new ManItemData { nNewToken = SUB_SECTION, pLabel_string = parts[0] };
				if (parts.Length > 1 && int.TryParse(parts[1], out start)) { item.nNewToken = SUB_SECTION_LINE; item.nStartLine = start; }
				return null;
			}
			if (_section == 0) return "an item outside any section";
			ManItemData d = new ManItemData { nNewToken = ITEM_STRING };
			Match m = Regex.Match(line, @"^([A-Za-z_][\w.]*\s+)?\[((?:""[^""]*""|[^\]""])*)\](.*)$");
			if (m.Success)
			{
				d.pTag_string = m.Groups[1].Value.Trim();
				d.pLabel_string = m.Groups[2].Value;
				d.pExec_string = m.Groups[3].Value.Trim();
			}
			else if (line.Contains("[")) return "a label with no closing ']'";
			else d.pExec_string = line;
			string error = null;
			switch (_section)
			{
				case POP: ReadPop(d); break;
				case TOOLBARS: error = ReadToolbar(d); break;
				case ACCELERATORS: error = ReadAccelerator(d); break;
				case IMAGE: ReadImage(d); break;
			}
			if (error == null) item = d;
			return error;
		}

		private static void ReadPop(ManItemData d)
		{
			string label = d.pLabel_string.Trim();
			if (label.StartsWith("->")) { d.bPopup = true; label = label.Substring(2); }
			while (label.StartsWith("<-")) { d.bEndHeir = true; d.nEnd_count++; label = label.Substring(2); }
			if (label == "--") { d.bSeparator = true; label = ""; }
			int amp = label.IndexOf('&');
			if (amp >= 0 && amp + 1 < label.Length)
			{
				d.bMnemonic = true;
				d.Mnemonic = label[amp + 1];
				label = label.Remove(amp, 1);
			}
			d.pLabel_string = label;
		}

		private static string ReadToolbar(ManItemData d)
		{
			string label = d.pLabel_string.Trim();
			if (label == "--") { d.kToolType = 4; d.pLabel_string = ""; return null; }
			Match m = Regex.Match(label, @"^(_\w+)\s*\((.*)\)$");
			if (!m.Success) return "a toolbar item that is no _Toolbar, _Button, _Flyout, _Control or --";
			string[] args = Regex.Matches(m.Groups[2].Value, @"""[^""]*""|[^,]+").Cast<Match>().Select(a => a.Value.Trim().Trim('"')).ToArray();
			string Arg(int i) => i < args.Length ? args[i] : "";
			int n;
			switch (m.Groups[1].Value.ToLowerInvariant())
			{
				case "_toolbar":
					d.kToolType = 0;
					d.pLabel_string = Arg(0);
					d.kOrientation = Array.FindIndex(Orientations, o => o.Equals(Arg(1), StringComparison.OrdinalIgnoreCase)) + 1;
					d.bToolbarOn = !Arg(2).Equals("_Hide", StringComparison.OrdinalIgnoreCase);
					d.nXCoordinate = int.TryParse(Arg(3), out n) ? n : 0;
					d.nYCoordinate = int.TryParse(Arg(4), out n) ? n : 0;
					d.nRow = int.TryParse(Arg(5), out n) ? n : 1;
					if (d.kOrientation == 0) return "a toolbar with no orientation (_Floating, _Top, _Bottom, _Left or _Right)";
					return null;
				case "_button":
					d.kToolType = 1;
					break;
				case "_flyout":
					d.kToolType = 2;
					d.bToolbarOwnIcon = Arg(3).Equals("_OwnIcon", StringComparison.OrdinalIgnoreCase);
					d.pToolAlias = Arg(4);
					break;
				case "_control":
					d.kToolType = 3;
					d.kControlType = Array.FindIndex(Controls, c => c.Equals(Arg(0), StringComparison.OrdinalIgnoreCase)) + 1;
					d.pLabel_string = Arg(0).TrimStart('_');
					return d.kControlType == 0 ? "an unknown toolbar control " + Arg(0) : null;
				default:
					return "a toolbar item that is no _Toolbar, _Button, _Flyout, _Control or --";
			}
			d.pLabel_string = Arg(0);
			d.pSmlImage = Arg(1);
			d.pLgImage = Arg(2);
			return null;
		}

		private static string ReadAccelerator(ManItemData d)
		{
			Match m = Regex.Match(d.pLabel_string.Trim(), @"^((?:\w+\s*\+\s*)*)""([^""]*)""$");
			if (!m.Success) return "an accelerator that is no [MODIFIER+…+\"key\"]";
			string[] modifiers = m.Groups[1].Value.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim().ToUpperInvariant()).Select(k => k == "CONTROL" ? "CTRL" : k).ToArray();
			d.pAccelKeys = string.Join("+", new[] { "SHIFT", "CTRL", "ALT" }.Where(modifiers.Contains));
			d.pKey = m.Groups[2].Value;
			d.bUseVirtual = d.pKey.Length > 1;
			d.bUseTag = d.pTag_string.Length > 0 && d.pExec_string.Length == 0;
			return null;
		}

		private static void ReadImage(ManItemData d)
		{
			Match m = Regex.Match(d.pLabel_string.Trim(), @"^(?:(\w+)\s*\()?([^,()]*)(?:,([^()]*))?\)?$");
			d.pSldlib = m.Groups[1].Value;
			d.pSldname = m.Groups[2].Value.Trim();
			d.pLabel_string = m.Groups[3].Value.Trim();
		}
	}

	public class DuplicateMacroException : Exception { }
}
