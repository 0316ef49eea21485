using System.Collections;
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
		private const int BLOCCO_ID = 1;
		public virtual ISezioneTipoBlocco setBlocco(ISezioneTipo.TipoBlocco tipo, IObjectIdMgd BlockId)
		{
			if (E == null) return null;
			EngObj b = E.Child(Engine.OT_SEZIONETIPOBLOCCO, (int)tipo);
			if (b != null) E.Remove(b);
			b = E.Add(new EngObj(Engine.OT_SEZIONETIPOBLOCCO, (int)tipo));
			b.Set(BLOCCO_ID, new Val { tipo = (int)DatoMgd.TIPO.STRINGA, stringa = BlockId == null ? "0" : BlockId.asInt64().ToString() });
			return new SezioneTipoBlocco((ICSezioneTipoBlocco*)Engine.Ptr(b));
		}
		public virtual ISezioneTipoAmbiente getAmbienteVirtuale()
		{
			if (E == null) return null;
			EngObj a = E.Child(Engine.OT_SEZIONETIPOAMBIENTE) ?? E.Add(new EngObj(Engine.OT_SEZIONETIPOAMBIENTE, 0));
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
			if (E == null) return null;
			EngObj g = E.Child(Engine.OT_GROUP) ?? E.Add(new EngObj(Engine.OT_GROUP, (int)ICDObjectMgd.CdInterfaceTypes.OT_ICVERTEX));
			return new Group((ICDObject_Group*)Engine.Ptr(g));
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
