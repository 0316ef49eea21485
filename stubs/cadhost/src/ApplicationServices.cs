// Stands in for the CAD host's application services (Autodesk.AutoCAD.ApplicationServices): the one open
// document with its drawing database and editor, modal dialogs and a small table of system variables (MENUNAME, the
// main customization file without its extension, from the setting CAD_MENUNAME, as the profile names it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

		private static readonly Dictionary<string, object> _variabili = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
		{
			{ "LUPREC", (short)4 }, { "FILEDIA", (short)1 }, { "BLOCKEDITOR", (short)0 },
			{ "MENUNAME", Environment.GetEnvironmentVariable("CAD_MENUNAME") ?? Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "cadhost") }, { "WSCURRENT", "Drafting" }, { "CPROFILE", "<<Unnamed Profile>>" }, { "_VERNUM", "cadhost" },
		};

		/// <summary>DWGNAME, DWGPREFIX and CLAYER come from the active drawing; an unknown name throws.</summary>
		public static object GetSystemVariable(string name)
		{
			Document doc = DocumentManager.MdiActiveDocument;
			switch (name.ToUpperInvariant())
			{
				case "DWGNAME": return Path.GetFileName(doc.Name);
				case "DWGPREFIX": return Path.GetDirectoryName(Path.GetFullPath(doc.Name)) + Path.DirectorySeparatorChar;
				case "CLAYER":
					using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
						return ((LayerTableRecord)tr.GetObject(doc.Database.Clayer, OpenMode.ForRead)).Name;
			}
			object valore;
			if (!_variabili.TryGetValue(name, out valore)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
			return valore;
		}

		public static void SetSystemVariable(string name, object value)
		{
			if (!_variabili.ContainsKey(name)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
			_variabili[name] = value;
		}

		public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();

		public static void UpdateScreen() { System.Windows.Forms.Application.DoEvents(); }
	}

	public partial class DocumentCollection
	{
		private Document _attivo;
		/// <summary>A drawing is opened on first use if the host has not opened one.</summary>
		public Document MdiActiveDocument
		{
			get { return _attivo ?? (_attivo = new Document(null)); }
			internal set { _attivo = value; }
		}
	}

	public partial class Document
	{
		public Database Database { get; }
		public Editor Editor { get; }
		public string Name { get; }

		/// <summary>A new drawing, or the one read from the stand-in's drawing file.</summary>
		internal Document(string fileName)
		{
			Name = fileName ?? "Drawing1.dwg";
			Database = new Database(fileName == null, false);
			if (fileName != null) Database.ReadDwgFile(fileName, FileShare.Read, true, "");
			HostApplicationServices.WorkingDatabase = Database;
			Editor = new Editor(this);
		}

		public event EventHandler ImpliedSelectionChanged;
		internal void SelezioneCambiata() { ImpliedSelectionChanged?.Invoke(this, EventArgs.Empty); }

		/// <summary>Queues the text as typed input, one line per line of the text.</summary>
		public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
		{
			CadHost.Host.Accoda(command);
		}
	}
}
