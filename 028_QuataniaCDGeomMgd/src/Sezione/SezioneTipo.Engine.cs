using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CDEngine;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd.DatiTable;

namespace Quatania.CDGeomMgd.Sezione
{
	/// <summary>
	/// The engine side of the typical section: its blocks (one per TipoBlocco) and its virtual
	/// environment are children of the engine object; computing them is the real engine's.
	/// </summary>
	internal unsafe partial class SezioneTipo
	{
		/// <summary>
		/// Takes the picked block as the section's block of that kind: its name (NOME_BLOCCO) and a table
		/// of its vertices (NOME_VERTEX, X_PUNTO, Y_PUNTO, LEGGE_VERTEX; names and laws as last drawn into the block). Null when the id is no block.
		/// </summary>
		public virtual ISezioneTipoBlocco setBlocco(ISezioneTipo.TipoBlocco tipo, IObjectIdMgd BlockId)
		{
			if (E == null) return null;
			Tuple<string, List<double[]>, EngObj> blocco = Engine.Blocco == null || BlockId == null ? Tuple.Create("", new List<double[]>(), (EngObj)null) : Engine.Blocco(BlockId.asInt64());
			if (blocco == null) return null;
			EngObj b = E.Child(Engine.OT_SEZIONETIPOBLOCCO, (int)tipo);
			if (b != null) E.Remove(b);
			b = E.Add(new EngObj(Engine.OT_SEZIONETIPOBLOCCO, (int)tipo));
			b.Set((int)AltriDati.NOME_BLOCCO, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = blocco.Item1 });
			EngObj g = b.Add(new EngObj(Engine.OT_GROUP, (int)ICDObjectMgd.CdInterfaceTypes.OT_ICVERTEX)
				{ Codici = new List<int> { (int)AltriDati.NOME_VERTEX, (int)Geometria.X_PUNTO, (int)Geometria.Y_PUNTO, (int)AltriDati.LEGGE_VERTEX } });
			g.Changed += (o, natura, rec, code) => { if (code == (int)AltriDati.LEGGE_VERTEX) Legge(rec); };
			List<EngObj> disegnati = blocco.Item3?.Child(Engine.OT_GROUP)?.Figli ?? new List<EngObj>();
			for (int i = 0; i < blocco.Item2.Count; i++)
			{
				EngObj v = g.Add(new EngObj(Engine.OT_GROUPMEMBER, (int)ICDObjectMgd.CdIstanceTypes.IS_CDOBJECT_GROUPMEMBER)), d = i < disegnati.Count ? disegnati[i] : null;
				v.Set((int)AltriDati.NOME_VERTEX, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = d?.Get((int)AltriDati.NOME_VERTEX)?.stringa ?? "P" + (i + 1) });
				v.Set((int)Geometria.X_PUNTO, new Val { tipo = (int)DatoMgd.TIPO.REALE, reale = blocco.Item2[i][0], res = 5 });
				v.Set((int)Geometria.Y_PUNTO, new Val { tipo = (int)DatoMgd.TIPO.REALE, reale = blocco.Item2[i][1], res = 5 });
				v.Set((int)AltriDati.LEGGE_VERTEX, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = d?.Get((int)AltriDati.LEGGE_VERTEX)?.stringa ?? "" });
			}
			return new SezioneTipoBlocco((ICSezioneTipoBlocco*)Engine.Ptr(b));
		}
		static readonly System.Text.RegularExpressions.Regex leggi = new System.Text.RegularExpressions.Regex(@"(PPAD|PAD|P2P|POP|XR|YR|ET|X|Y|V)\(([^)]*)\)");
		/// <summary>
		/// Reads a vertex's law text (LEGGE_VERTEX, e.g. "XR(P1;2)YR(P2;3%)") into its law codes: LEGGE the
		/// TipoLegge bits, then per law its point/polyline names (stringa) and values (reale, intero a Res unit).
		/// </summary>
		private static void Legge(EngObj rec)
		{
			foreach (int c in rec.Ordine.Where(c => c >= (int)LeggeEnum.LEGGE && c <= (int)LeggeEnum.ET_LAYER).ToList()) { rec.Dati.Remove(c); rec.Ordine.Remove(c); }
			int bits = 0;
			foreach (System.Text.RegularExpressions.Match m in leggi.Matches(rec.Get((int)AltriDati.LEGGE_VERTEX).stringa))
			{
				string[] a = m.Groups[2].Value.Split(';');
				Func<int, string> arg = i => i < a.Length ? a[i].Trim() : "";
				switch (m.Groups[1].Value)
				{
					case "X": bits |= (int)TipoLegge.LEGGE_X; Nome(rec, LeggeEnum.X_NOME_POL, arg(0)); break;
					case "XR": bits |= (int)TipoLegge.LEGGE_XR; Nome(rec, LeggeEnum.XR_NOME_PT, arg(0)); Valore(rec, LeggeEnum.XR_VALORE, arg(1), Res.METRI); break;
					case "Y":
						bits |= (int)TipoLegge.LEGGE_Y;
						string y = arg(0), suff = new[] { "+HS", "+HD", "-HS", "-HD" }.FirstOrDefault(x => y.EndsWith(x));
						Nome(rec, LeggeEnum.Y_NOME_POL, suff == null ? y : y.Substring(0, y.Length - 3));
						rec.Set((int)LeggeEnum.Y_SOPRAEL, new Val { tipo = (int)DatoMgd.TIPO.INTERO, intero = suff == null ? (int)Res.VUOTO : (int)Res.HS + Array.IndexOf(new[] { "+HS", "+HD", "-HS", "-HD" }, suff) });
						break;
					case "YR": bits |= (int)TipoLegge.LEGGE_YR; Nome(rec, LeggeEnum.YR_NOME_PT, arg(0)); Valore(rec, LeggeEnum.YR_VALORE, arg(1), Res.METRI); break;
					case "V": bits |= (int)TipoLegge.LEGGE_V; Nome(rec, LeggeEnum.V_NOME_POL, arg(0)); break;
					case "PAD": bits |= (int)TipoLegge.LEGGE_PAD; Nome(rec, LeggeEnum.PAD_NOME_PT, arg(0)); Valore(rec, LeggeEnum.PAD_DISTANZA, arg(1), Res.METRI); Valore(rec, LeggeEnum.PAD_PENDENZA, arg(2), Res.GR_CENT); break;
					case "PPAD": bits |= (int)TipoLegge.LEGGE_PPAD; Nome(rec, LeggeEnum.PPAD_NOME_PT1, arg(0)); Nome(rec, LeggeEnum.PPAD_NOME_PT2, arg(1)); Valore(rec, LeggeEnum.PPAD_DISTANZA, arg(2), Res.METRI); Valore(rec, LeggeEnum.PPAD_PENDENZA, arg(3), Res.GR_CENT); break;
					case "P2P": bits |= (int)TipoLegge.LEGGE_P2P; Nome(rec, LeggeEnum.P2P_NOME_PT1, arg(0)); Nome(rec, LeggeEnum.P2P_NOME_PT2, arg(1)); Valore(rec, LeggeEnum.P2P_PENDENZA1, arg(2), Res.GR_CENT); Valore(rec, LeggeEnum.P2P_PENDENZA2, arg(3), Res.GR_CENT); break;
					case "POP": bits |= (int)TipoLegge.LEGGE_POP; Nome(rec, LeggeEnum.POP_NOME_PT1, arg(0)); Nome(rec, LeggeEnum.POP_NOME_PT2, arg(1)); Nome(rec, LeggeEnum.POP_NOME_PT3, arg(2)); Valore(rec, LeggeEnum.POP_DISTANZA, arg(3), Res.METRI); Valore(rec, LeggeEnum.POP_PENDENZA, arg(4), Res.GR_CENT); break;
					case "ET": bits |= (int)TipoLegge.LEGGE_ET; Nome(rec, LeggeEnum.ET_NOME_PT, arg(0)); Valore(rec, LeggeEnum.ET_PENDENZA, arg(1), Res.GR_CENT); break;
				}
			}
			rec.Set((int)LeggeEnum.LEGGE, new Val { tipo = (int)DatoMgd.TIPO.INTERO, intero = bits });
		}
		private static void Nome(EngObj rec, LeggeEnum c, string nome) { rec.Set((int)c, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = nome }); }
		/// <summary>A law value: VUOTO when empty, RS..mRD for those presets, PERC for a number with %, else the number in the unit given.</summary>
		private static void Valore(EngObj rec, LeggeEnum c, string testo, Res unita)
		{
			int preset = Array.IndexOf(new[] { "RS", "RD", "-RS", "-RD" }, testo);
			double numero;
			double.TryParse(testo.TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out numero);
			rec.Set((int)c, new Val { tipo = (int)DatoMgd.TIPO.REALE, reale = numero,
				intero = testo == "" ? (int)Res.VUOTO : preset >= 0 ? (int)Res.RS + preset : testo.EndsWith("%") ? (int)Res.PERC : (int)unita });
		}

		public virtual ISezioneTipoAmbiente getAmbienteVirtuale()
		{
			if (E == null) return null;
			EngObj a = E.Child(Engine.OT_SEZIONETIPOAMBIENTE) ?? E.Add(Engine.Modello(Engine.OT_SEZIONETIPOAMBIENTE));
			return new SezioneTipoAmbiente((ICSezioneTipoAmbiente*)Engine.Ptr(a));
		}
		public virtual int CalcolaInAmbienteVirtuale() { return isValido() ? 1 : 0; }
		public virtual int GrDrawInAmbienteVirtuale(IDatiRecord recordCorrente) { return isValido() ? 1 : 0; }
		public virtual ArrayList getMessaggiErrore() { return new ArrayList(); }
	}

	internal unsafe partial class SezioneTipoBlocco
	{
		/// <summary>The block's vertices, as a table kept with the block.</summary>
		public virtual IDatiTable getICVertexGroup()
		{
			EngObj g = E == null ? null : E.Child(Engine.OT_GROUP);
			return g == null ? null : new Group((ICDObject_Group*)Engine.Ptr(g));
		}
		/// <summary>Draws the block as edited: its vertices and their laws into the drawing's block of its name.</summary>
		public virtual int UpdateDefinizioneBloccoInDrawing()
		{
			if (E == null) return 0;
			List<double[]> vertici = E.Child(Engine.OT_GROUP)?.Figli.Select(v => new[] { v.Get((int)Geometria.X_PUNTO)?.reale ?? 0, v.Get((int)Geometria.Y_PUNTO)?.reale ?? 0 }).ToList() ?? new List<double[]>();
			return Engine.ScriviBlocco == null || Engine.ScriviBlocco(E.Get((int)AltriDati.NOME_BLOCCO).stringa, vertici, E) ? 1 : 0;
		}
		/// <summary>Writes the block's engine data to the file.</summary>
		public virtual int SaveDwg(string fullFileName)
		{
			if (E == null) return 0;
			File.WriteAllText(fullFileName, Engine.Scrivi(E).ToString());
			return 1;
		}
	}
}
