using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CDEngine;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd.DatiTable;

namespace Quatania.CDGeomMgd.Sezione
{
	/// <summary>
	/// The engine side of the typical section: its blocks (one per TipoBlocco) and its virtual
	/// environment are children of the engine object; computing and drawing them is the real engine's.
	/// </summary>
	internal unsafe partial class SezioneTipo
	{
		/// <summary>
		/// Takes the picked block as the section's block of that kind: its name (NOME_BLOCCO) and a table
		/// of its vertices (NOME_VERTEX, X_PUNTO, Y_PUNTO, LEGGE_VERTEX). Null when the id is no block.
		/// </summary>
		public virtual ISezioneTipoBlocco setBlocco(ISezioneTipo.TipoBlocco tipo, IObjectIdMgd BlockId)
		{
			if (E == null) return null;
			Tuple<string, List<double[]>> blocco = Engine.Blocco == null || BlockId == null ? Tuple.Create("", new List<double[]>()) : Engine.Blocco(BlockId.asInt64());
			if (blocco == null) return null;
			EngObj b = E.Child(Engine.OT_SEZIONETIPOBLOCCO, (int)tipo);
			if (b != null) E.Remove(b);
			b = E.Add(new EngObj(Engine.OT_SEZIONETIPOBLOCCO, (int)tipo));
			b.Set((int)AltriDati.NOME_BLOCCO, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = blocco.Item1 });
			EngObj g = b.Add(new EngObj(Engine.OT_GROUP, (int)ICDObjectMgd.CdInterfaceTypes.OT_ICVERTEX)
				{ Codici = new List<int> { (int)AltriDati.NOME_VERTEX, (int)Geometria.X_PUNTO, (int)Geometria.Y_PUNTO, (int)AltriDati.LEGGE_VERTEX } });
			for (int i = 0; i < blocco.Item2.Count; i++)
			{
				EngObj v = g.Add(new EngObj(Engine.OT_GROUPMEMBER, (int)ICDObjectMgd.CdIstanceTypes.IS_CDOBJECT_GROUPMEMBER));
				v.Set((int)AltriDati.NOME_VERTEX, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = "P" + (i + 1) });
				v.Set((int)Geometria.X_PUNTO, new Val { tipo = (int)DatoMgd.TIPO.REALE, reale = blocco.Item2[i][0], res = 5 });
				v.Set((int)Geometria.Y_PUNTO, new Val { tipo = (int)DatoMgd.TIPO.REALE, reale = blocco.Item2[i][1], res = 5 });
				v.Set((int)AltriDati.LEGGE_VERTEX, new Val { tipo = (int)DatoMgd.TIPO.STRINGA });
			}
			return new SezioneTipoBlocco((ICSezioneTipoBlocco*)Engine.Ptr(b));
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
		public virtual int UpdateDefinizioneBloccoInDrawing() { return isValido() ? 1 : 0; }
		/// <summary>Writes the block's engine data to the file.</summary>
		public virtual int SaveDwg(string fullFileName)
		{
			if (E == null) return 0;
			File.WriteAllText(fullFileName, Engine.Scrivi(E).ToString());
			return 1;
		}
	}
}
