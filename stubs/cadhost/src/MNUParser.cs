// Stands in for the CAD host's menu-source parser (Autodesk.AutoCAD.MNUParser), which CustWrap drives to import
// .mnu/.mns files: the parser reads the file line by line and hands each line to the registered callback as a
// ManItemData (its token and fields), adding up the warnings the callback returns; nMaxErrs of them stop the parse.
// What it reads: "//" comments; section heads ***MENUGROUP=name, ***POPn, ***AUXn, ***BUTTONSn, ***IMAGE, ***SCREEN,
// ***TABLETn, ***ACCELERATORS, ***HELPSTRINGS, ***TOOLBARS; sub-sections **name (and **name n, a screen menu's first
// line); items "tag [label]macro" (a macro ending in '+' goes on on the next line). In a label: "->" opens a
// submenu, each "<-" closes one, "--" is a separator; _Toolbar("name", _Top, _Show, x, y, rows), _Button("name",
// "small", "large"), _Flyout("name", "small", "large", _OwnIcon, GROUP.alias), _Control(_Layer); an accelerator
// [CONTROL+SHIFT+"K"] (a key name such as "F2" is a virtual key); an image [library(slide,label)].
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

	/// <summary>Returns the number of warnings of the line.</summary>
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
			SUB_SECTION_LINE = 266, SUB_SECTION = 267, BLANK_LINE = 269, ACCELERATORS = 271, HELPSTRINGS = 272, TOOLBARS = 273, ITEM = 283;

		private static readonly Dictionary<string, int> Sezioni = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
		{
			{ "BUTTONS", BUTTON }, { "AUX", AUX }, { "POP", POP }, { "IMAGE", IMAGE }, { "SCREEN", SCREEN }, { "TABLET", TABLET },
			{ "ACCELERATORS", ACCELERATORS }, { "HELPSTRINGS", HELPSTRINGS }, { "TOOLBARS", TOOLBARS },
		};

		private static readonly string[] Orientamenti = { "_FLOATING", "_TOP", "_BOTTOM", "_LEFT", "_RIGHT" };

		private static readonly string[] Controlli = { "_LAYER", "_LINETYPE", "_COLOR", "_LINEWEIGHT", "_REFBLKNAME", "_VIEWPORTSCALE", "_VIEW",
			"_PLOTSTYLE", "_UCS", "_DIMSTYLE", "_UNDO", "_REDO", "_TEXTSTYLE", "_TABLESTYLE", "_NAMEDVIEW", "_WORKSPACES" };

		/// <summary>Reads the menu source, handing each line to the callback; a missing file throws FileNotFoundException.</summary>
		public void OnOpenMenuSource(string fileName)
		{
			string[] righe = File.ReadAllLines(fileName);
			int sezione = 0, avvisi = 0;
			for (int i = 0; i < righe.Length && avvisi < nMaxErrs; i++)
			{
				int numero = i + 1;
				string riga = righe[i].TrimEnd();
				while (riga.EndsWith("+") && i + 1 < righe.Length && !riga.StartsWith("**"))
					riga = riga.Substring(0, riga.Length - 1) + righe[++i].Trim();
				ManItemData d = new ManItemData { nFileLine = numero };
				string testo = riga.Trim();
				if (testo.StartsWith("//"))
					continue;
				if (testo.Length == 0)
				{
					if (sezione == 0) continue;
					d.nNewToken = BLANK_LINE;
				}
				else if (testo.StartsWith("***"))
				{
					string testa = testo.Substring(3).Trim();
					if (testa.StartsWith("MENUGROUP", StringComparison.OrdinalIgnoreCase))
					{
						sezione = 0;
						d.nNewToken = MENUGROUP;
						d.pLabel_string = testa.Substring(testa.IndexOf('=') + 1).Trim();
					}
					else
					{
						string nome = new string(testa.TakeWhile(char.IsLetter).ToArray());
						if (!Sezioni.TryGetValue(nome, out sezione)) { sezione = 0; continue; }
						d.nNewToken = sezione;
						d.pLabel_string = testa;
					}
				}
				else if (sezione == 0)
					continue;
				else if (testo.StartsWith("**"))
				{
					string[] parti = testo.Substring(2).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					int inizio;
					d.pLabel_string = parti.Length > 0 ? parti[0] : "";
					if (parti.Length > 1 && int.TryParse(parti[1], out inizio)) { d.nNewToken = SUB_SECTION_LINE; d.nStartLine = inizio; }
					else d.nNewToken = SUB_SECTION;
				}
				else
					Voce(testo, sezione, d);
				if (MenuBuilder.Callback != null)
					avvisi += MenuBuilder.Callback(d);
			}
		}

		/// <summary>An item line: the tag, the label in brackets and the macro after it, read as the section asks.</summary>
		private static void Voce(string testo, int sezione, ManItemData d)
		{
			d.nNewToken = ITEM;
			int aperta = testo.IndexOf('[');
			int chiusa = aperta < 0 ? -1 : testo.IndexOf(']', aperta);
			if (aperta < 0 || chiusa < 0)
			{
				d.pExec_string = testo;
				return;
			}
			d.pTag_string = testo.Substring(0, aperta).Trim();
			string etichetta = testo.Substring(aperta + 1, chiusa - aperta - 1);
			d.pExec_string = testo.Substring(chiusa + 1);
			switch (sezione)
			{
				case POP:
					while (etichetta.StartsWith("<-")) { d.bEndHeir = true; d.nEnd_count++; etichetta = etichetta.Substring(2); }
					if (etichetta.StartsWith("->")) { d.bPopup = true; etichetta = etichetta.Substring(2); }
					while (etichetta.StartsWith("<-")) { d.bEndHeir = true; d.nEnd_count++; etichetta = etichetta.Substring(2); }
					if (etichetta.StartsWith("--")) d.bSeparator = true;
					d.pLabel_string = etichetta;
					break;
				case TOOLBARS:
					Strumento(etichetta, d);
					break;
				case ACCELERATORS:
					d.bUseTag = d.pTag_string.Length > 0;
					Match k = Regex.Match(etichetta, "\"([^\"]*)\"");
					d.pKey = k.Success ? k.Groups[1].Value : "";
					d.bUseVirtual = d.pKey.Length > 1;
					string modificatori = k.Success ? etichetta.Substring(0, k.Index).ToUpperInvariant() : etichetta.ToUpperInvariant();
					d.pAccelKeys = string.Join("+", new[] { "SHIFT", "CTRL", "ALT" }.Where(m => modificatori.Contains(m == "CTRL" ? "CONTROL" : m)));
					break;
				case IMAGE:
					Match s = Regex.Match(etichetta, @"^\s*([^(,]*)\(([^,)]*)(?:,([^)]*))?\)");
					if (s.Success) { d.pSldlib = s.Groups[1].Value.Trim(); d.pSldname = s.Groups[2].Value.Trim(); d.pLabel_string = s.Groups[3].Value.Trim(); }
					else d.pLabel_string = d.pSldname = etichetta.Trim();
					break;
				default:
					d.pLabel_string = etichetta;
					break;
			}
		}

		/// <summary>A toolbar line: the toolbar itself (0), a button (1), a flyout (2), a control (3) or a separator (4).</summary>
		private static void Strumento(string etichetta, ManItemData d)
		{
			Match m = Regex.Match(etichetta.Trim(), @"^(_\w+)\s*\((.*)\)$");
			if (!m.Success)
			{
				d.kToolType = 4;
				d.pLabel_string = etichetta;
				return;
			}
			List<string> a = Regex.Matches(m.Groups[2].Value, "\"[^\"]*\"|[^,]+").Cast<Match>().Select(x => x.Value.Trim().Trim('"')).ToList();
			string Arg(int i) => i < a.Count ? a[i] : "";
			int Int(int i) { int v; return int.TryParse(Arg(i), out v) ? v : 0; }
			d.pLabel_string = Arg(0);
			switch (m.Groups[1].Value.ToUpperInvariant())
			{
				case "_TOOLBAR":
					d.kToolType = 0;
					d.kOrientation = Array.IndexOf(Orientamenti, Arg(1).ToUpperInvariant()) + 1;
					d.bToolbarOn = Arg(2).Equals("_Show", StringComparison.OrdinalIgnoreCase);
					d.nXCoordinate = Int(3);
					d.nYCoordinate = Int(4);
					d.nRow = Int(5);
					break;
				case "_BUTTON":
					d.kToolType = 1;
					d.pSmlImage = Arg(1);
					d.pLgImage = Arg(2);
					break;
				case "_FLYOUT":
					d.kToolType = 2;
					d.pSmlImage = Arg(1);
					d.pLgImage = Arg(2);
					d.bToolbarOwnIcon = Arg(3).Equals("_OwnIcon", StringComparison.OrdinalIgnoreCase);
					d.pToolAlias = Arg(4).Substring(Arg(4).IndexOf('.') + 1);
					break;
				case "_CONTROL":
					d.kToolType = 3;
					d.kControlType = Array.IndexOf(Controlli, Arg(0).ToUpperInvariant()) + 1;
					break;
				default:
					d.kToolType = 4;
					break;
			}
		}
	}

	/// <summary>Thrown when a command is added to a group that already holds one of that name.</summary>
	public class DuplicateMacroException : Exception { }
}
