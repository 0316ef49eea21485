// Stands in for the CAD host program: loads the plug-in assemblies beside it (those built against this
// host), creates each IExtensionApplication and calls Initialize, registers every [CommandMethod] by
// its global name, then runs the commands typed on standard input until QUIT or the end of input, when
// it calls Terminate. The host's own commands: SELECT (sets the pick-first selection from typed ids),
// SAVE (writes the drawing back to its file), QUIT, the customization commands (CustomizationCommands.cs) and those of
// Part002.cs (TRAY, BUBBLE, CONTEXTMENU, ERASE, ATTEDIT).
// Usage: cadhost.exe [drawing]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace CadHost
{
	public static class Host
	{
		private static readonly Queue<string> _accodate = new Queue<string>();
		private static BlockingCollection<string> _digitate;
		private static readonly Dictionary<string, MethodInfo> _comandi = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<Type, object> _istanze = new Dictionary<Type, object>();
		private static readonly List<IExtensionApplication> _applicazioni = new List<IExtensionApplication>();

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length > 0 && !File.Exists(args[0])) { Console.WriteLine("Drawing file not found: " + args[0]); return 1; }
			Application.DocumentManager.MdiActiveDocument = new Document(args.Length > 0 ? args[0] : null);
			Part004.RegistraProfilo();
			// The host is a WPF application: pack:// URIs (of the plug-ins' WPF resources) are known from its start.
			System.IO.Packaging.PackUriHelper.UriSchemePack.ToString();
			CaricaPlugin(Path.GetDirectoryName(typeof(Host).Assembly.Location));
			string riga;
			while (true)
			{
				Console.Write("Command: ");
				Console.Out.Flush();
				if ((riga = LeggiRiga()) == null) { Console.WriteLine(); break; }
				Eco(riga);
				string comando = riga.Trim();
				if (comando.Length == 0) continue;
				if (comando.Equals("QUIT", StringComparison.OrdinalIgnoreCase)) break;
				Esegui(comando);
			}
			Application.DocumentManager.Chiudi();
			foreach (IExtensionApplication app in _applicazioni)
			{
				try { app.Terminate(); }
				catch (System.Exception e) { Console.WriteLine("Terminate of " + app.GetType().FullName + ": " + e.Message); }
			}
			// Windows still open are closed here, before the process's finalizers run in no fixed order.
			foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
				f.Dispose();
			return 0;
		}

		/// <summary>Loads every assembly in the folder that references this host, then initialises and registers it.</summary>
		private static void CaricaPlugin(string cartella)
		{
			string host = typeof(Host).Assembly.GetName().Name;
			foreach (string file in Directory.GetFiles(cartella, "*.dll").OrderBy(f => f, StringComparer.Ordinal))
			{
				Assembly asm;
				Type[] tipi;
				try
				{
					asm = Assembly.LoadFrom(file);
					if (!asm.GetReferencedAssemblies().Any(r => r.Name == host)) continue;
					tipi = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e) { tipi = e.Types.Where(t => t != null).ToArray(); }
				catch (System.Exception) { continue; }
				// a type that needs an assembly Mono lacks (WPF) to load is left out, as GetTypes leaves out one that fails
				tipi = tipi.Where(t => { try { typeof(IExtensionApplication).IsAssignableFrom(t); return true; } catch (TypeLoadException) { return false; } }).ToArray();
				foreach (Type t in tipi.Where(t => t.IsClass && !t.IsAbstract && typeof(IExtensionApplication).IsAssignableFrom(t)))
				{
					try
					{
						IExtensionApplication app = (IExtensionApplication)Activator.CreateInstance(t);
						app.Initialize();
						_applicazioni.Add(app);
					}
					catch (System.Exception e) { Console.WriteLine("Initialize of " + t.FullName + ": " + (e.InnerException ?? e).Message); }
				}
				foreach (Type t in tipi)
				{
					MethodInfo[] metodi;
					try { metodi = t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance); }
					catch (System.Exception) { continue; }
					foreach (MethodInfo m in metodi)
						foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
							if (!_comandi.ContainsKey(a.GlobalName)) _comandi[a.GlobalName] = m;
				}
			}
		}

		/// <summary>Whether a command of that name is registered (the host's own SAVE and SELECT aside).</summary>
		internal static bool ComandoDefinito(string nome) => _comandi.ContainsKey(nome);

		private static void Esegui(string comando)
		{
			if (comando.Equals("SAVE", StringComparison.OrdinalIgnoreCase)) { Salva(); return; }
			if (Part002.Esegui(comando)) return;
			if (comando.Equals("SELECT", StringComparison.OrdinalIgnoreCase))
			{
				Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
				PromptSelectionResult r = ed.LeggiSelezione();
				ed.SetImpliedSelection(r.Value?.GetObjectIds() ?? new ObjectId[0]);
				return;
			}
			if (CustomizationCommands.Run(comando)) return;
			MethodInfo m;
			if (!_comandi.TryGetValue(comando.TrimStart('_'), out m)) { Console.WriteLine("Unknown command \"" + comando + "\"."); return; }
			try
			{
				object istanza = null;
				if (!m.IsStatic && !_istanze.TryGetValue(m.DeclaringType, out istanza))
					_istanze[m.DeclaringType] = istanza = Activator.CreateInstance(m.DeclaringType);
				m.Invoke(istanza, null);
			}
			catch (System.Exception e) { Console.WriteLine("Command " + comando + " failed: " + (e is TargetInvocationException ? e.InnerException : e)); }
		}

		private static void Salva()
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			string file = doc.Database.Filename;
			if (file.Length == 0)
			{
				Console.Write("File name: ");
				file = LeggiRiga()?.Trim();
				Eco(file);
				if (string.IsNullOrEmpty(file)) return;
			}
			doc.Database.SaveAs(file, DwgVersion.Current);
			Console.WriteLine("Saved " + file + ".");
		}

		/// <summary>Echoes a line read from redirected input, so the output reads as a session.</summary>
		internal static void Eco(string riga)
		{
			if (riga != null && Console.IsInputRedirected) Console.WriteLine(riga);
		}

		/// <summary>Queues text as typed input (one line per line), read before the next typed line.</summary>
		internal static void Accoda(string testo)
		{
			lock (_accodate)
				foreach (string r in testo.Split('\n'))
					if (r.Trim().Length > 0) _accodate.Enqueue(r.Trim());
		}

		/// <summary>The next queued or typed line, or null at the end of input; windows keep being served
		/// while it waits.</summary>
		internal static string LeggiRiga()
		{
			lock (_accodate)
				if (_accodate.Count > 0) return _accodate.Dequeue();
			if (_digitate == null)
			{
				_digitate = new BlockingCollection<string>();
				new Thread(() => { string r; while ((r = Console.In.ReadLine()) != null) _digitate.Add(r); _digitate.CompleteAdding(); }) { IsBackground = true }.Start();
			}
			string riga;
			while (!_digitate.TryTake(out riga, 20))
			{
				if (_digitate.IsCompleted) return null;
				System.Windows.Forms.Application.DoEvents();
			}
			return riga;
		}
	}
}
