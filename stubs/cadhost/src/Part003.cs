// Stands in for the members of the CAD host's API that 003 (the data-extraction wizard and its
// command-line flow) calls: keyword prompts with a default, object-id collections, modal dialogs with an
// owner, the host's file dialogs (over the WinForms ones), the product name and the debug assertion.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public partial class HostApplicationServices
	{
		public static HostApplicationServices Current { get; } = new HostApplicationServices();
		public string Product => "cadhost";
	}

	public partial class ObjectIdCollection : IEnumerable
	{
		private readonly List<ObjectId> _id = new List<ObjectId>();
		public int Count => _id.Count;
		public int Add(ObjectId value) { _id.Add(value); return _id.Count - 1; }
		public IEnumerator GetEnumerator() => _id.GetEnumerator();
	}
}

namespace Autodesk.AutoCAD.EditorInput
{
	public partial class KeywordCollection
	{
		internal string[] Globali = new string[0];
		public string Default { get; set; }
	}

	/// <summary>Keywords are given as one space-separated string.</summary>
	public partial class PromptKeywordOptions : PromptOptions
	{
		public KeywordCollection Keywords { get; } = new KeywordCollection();
		public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords) { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
		public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
		{
			Message = messageAndKeywords;
			Keywords.Globali = globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Keywords.Default = null;
		}
	}

	public partial class Editor
	{
		/// <summary>An empty line takes the default keyword, when there is one.</summary>
		public PromptResult GetKeywords(PromptKeywordOptions options)
		{
			string d = options.Keywords.Default;
			while (true)
			{
				string riga = Leggi(options.Message + " [" + string.Join("/", options.Keywords.Globali) + "]" + (d == null ? "" : " <" + d + ">") + ": ");
				if (string.IsNullOrEmpty(riga)) return riga == null || d == null ? Risposta<PromptResult>(riga) : new PromptResult { Status = PromptStatus.OK, StringResult = d };
				string k = options.Keywords.Globali.FirstOrDefault(g => g.StartsWith(riga, StringComparison.OrdinalIgnoreCase));
				if (k != null) return new PromptResult { Status = PromptStatus.OK, StringResult = k };
				Console.WriteLine("Invalid option keyword.");
			}
		}
	}
}

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow) => formToShow.ShowDialog(owner);
		public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow, bool persistSizeAndPosition) => formToShow.ShowDialog(owner);
	}
}

namespace Autodesk.AutoCAD.Internal
{
	public static partial class DebugUtil
	{
		/// <summary>A failed assertion is reported on the command line; the caller goes on, as in a release build.</summary>
		public static void Assert(bool condition) { Assert(condition, ""); }
		public static void Assert(bool condition, string message) { if (!condition) Console.WriteLine("Assertion failed " + message); }
	}
}

namespace Autodesk.AutoCAD.Windows
{
	/// <summary>The host's open dialog: extensions are given as "dwg;dst" (or "*.xaml"); the WinForms dialog does the work.</summary>
	public partial class OpenFileDialog
	{
		[Flags]
		public enum OpenFileDialogFlags { ForceDefaultFolder = 2, SearchPath = 4, AllowMultiple = 8, NoUrls = 16, NoChangeDirectory = 32, DoNotTransferRemoteFiles = 64, RestrictNavigation = 256, NoTestFileCreate = 512 }
		private readonly System.Windows.Forms.OpenFileDialog _dialogo;
		public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
		{
			_dialogo = new System.Windows.Forms.OpenFileDialog { Title = title, Multiselect = (flags & OpenFileDialogFlags.AllowMultiple) != 0, Filter = Filtro.Di(extension) };
			Filtro.Cartella(_dialogo, defaultName);
		}
		public DialogResult ShowDialog() => _dialogo.ShowDialog();
		public string Filename => _dialogo.FileName;
		public string[] GetFilenames() => _dialogo.FileNames;
	}

	public partial class SaveFileDialog
	{
		[Flags]
		public enum SaveFileDialogFlags { NoTestFileCreate = 512, RestrictNavigation = 256 }
		private readonly System.Windows.Forms.SaveFileDialog _dialogo;
		public SaveFileDialog(string title, string defaultName, string extension, string dialogName, SaveFileDialogFlags flags)
		{
			_dialogo = new System.Windows.Forms.SaveFileDialog { Title = title, Filter = Filtro.Di(extension), DefaultExt = extension.Split(';')[0] };
			Filtro.Cartella(_dialogo, defaultName);
		}
		public DialogResult ShowDialog() => _dialogo.ShowDialog();
		public string Filename => _dialogo.FileName;
	}

	internal static class Filtro
	{
		internal static string Di(string estensioni) => string.Join("|", estensioni.Split(';').Select(e => e.Trim().TrimStart('*', '.')).Select(e => e + "|*." + e).Concat(new[] { "*|*.*" }));
		internal static void Cartella(FileDialog d, string nome)
		{
			string cartella = nome.TrimEnd('\\', '/');
			if (System.IO.Directory.Exists(cartella)) d.InitialDirectory = cartella;
			else if (nome.Length > 0) d.FileName = nome;
		}
	}
}
