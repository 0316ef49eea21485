using System;
using System.Collections.Generic;
using System.IO;

namespace Quatania.CDTranslatorMgd
{
	/// <summary>
	/// The translation dictionary of one module. The texts in the code are Italian; a dictionary file
	/// "&lt;module&gt;.&lt;language&gt;.dic" beside the assemblies holds one "text&lt;TAB&gt;translation" a line.
	/// The language is the setting CD_LANGUAGE (environment); none, or no file, means Italian as written.
	/// </summary>
	public interface IDizionarioMgd
	{
		string TrMsg(string msg);
		void scarica();
		int getStateInfo(int info);
	}

	public class IDizionarioFactoryMgd
	{
		private static readonly IDizionarioFactoryMgd _factory = new IDizionarioFactoryMgd();
		private readonly Dictionary<string, Dizionario> _dizionari = new Dictionary<string, Dizionario>(StringComparer.OrdinalIgnoreCase);

		/// <summary>State values the host hands to the modules (e.g. the CAD type), by code; 0 when not set.</summary>
		public static readonly Dictionary<int, int> StateInfo = new Dictionary<int, int>();

		public static IDizionarioFactoryMgd getFactory()
		{
			return _factory;
		}

		public IDizionarioMgd getDizionario(string dllName)
		{
			lock (_dizionari)
			{
				Dizionario diz;
				if (!_dizionari.TryGetValue(dllName, out diz) || !diz.Caricato)
				{
					diz = new Dizionario(dllName);
					_dizionari[dllName] = diz;
				}
				return diz;
			}
		}
	}

	internal class Dizionario : IDizionarioMgd
	{
		private Dictionary<string, string> _voci;

		internal bool Caricato { get { return _voci != null; } }

		internal Dizionario(string dllName)
		{
			_voci = new Dictionary<string, string>();
			string lingua = Environment.GetEnvironmentVariable("CD_LANGUAGE");
			if (string.IsNullOrEmpty(lingua))
				return;
			string file = Path.Combine(Path.GetDirectoryName(typeof(Dizionario).Assembly.Location),
				Path.GetFileNameWithoutExtension(dllName) + "." + lingua + ".dic");
			if (!File.Exists(file))
				return;
			foreach (string riga in File.ReadAllLines(file))
			{
				int tab = riga.IndexOf('\t');
				if (tab > 0)
					_voci[riga.Substring(0, tab)] = riga.Substring(tab + 1);
			}
		}

		public string TrMsg(string msg)
		{
			string tradotto;
			if (msg != null && _voci != null && _voci.TryGetValue(msg, out tradotto))
				return tradotto;
			return msg;
		}

		public void scarica()
		{
			_voci = null;
		}

		public int getStateInfo(int info)
		{
			int valore;
			return IDizionarioFactoryMgd.StateInfo.TryGetValue(info, out valore) ? valore : 0;
		}
	}
}
