/*
 * Turns a raw engine pointer into the managed wrapper class that matches the object's engine type.
 * getICDObjectWrapper asks Engine.Of for the engine object behind the pointer. It then switches on
 * that object's Tipo code and casts the same pointer to the interface that the chosen wrapper's
 * constructor takes. Each wrapper therefore works on the engine object that p points to.
 */
using CDEngine;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.DatoViewProperty;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Profilo;
using Quatania.CDGeomMgd.Serie;
using Quatania.CDGeomMgd.Sezione;
using Quatania.CDGeomMgd.Tracciato;

namespace Quatania.CDGeomMgd
{
	internal unsafe partial class CDFactory
	{
		/// <summary>The wrapper matching the engine object's interface type (CdInterfaceTypes); null for a null pointer.</summary>
		public static object getICDObjectWrapper(ICDObject* p)
		{
			// The wrapper is chosen from the engine's own type code for p, since the declared
			// pointer type ICDObject* says nothing about which interface it really has.
			EngObj o = Engine.Of(p);
			if (o == null) return null;
			switch (o.Tipo)
			{
				case Engine.OT_TRACCIATO: return new TracciatoMgd((ICTRACCIATO*)p);
				case Engine.OT_PROFILO: return new CPROFILOMgd((ICPROFILO_STRADALE_I*)p);
				case Engine.OT_NORMA: return new NormaMgd((NORME_NAMESPACE.CNorma*)p);
				case Engine.OT_POLILINEA: return new Polilinea((ICPOLILINEA_NAMESPACE.ICPolilinea*)p);
				case Engine.OT_PARAMETRI: return new Parametri((ICParametri*)p);
				case Engine.OT_GROUP: return new Group((ICDObject_Group*)p);
				// An OT_ASSECPOINT object has no case body of its own, so it falls through and is
				// wrapped as a GroupIterator over an ICDObject_GroupMember pointer.
				case Engine.OT_ASSECPOINT:
				case Engine.OT_GROUPMEMBER: return new GroupIterator((ICDObject_GroupMember*)p);
				case Engine.OT_SEGMENTOTR: return new SegmentoTrIterator_8((ICSegmentoTr*)p);
				case Engine.OT_SERIE: return new Serie.Serie((SERIE_Namespace.ICSerie*)p);
				case Engine.OT_PROCEDURE: return new Procedure((SERIE_Namespace.ICProcedure*)p);
				case Engine.OT_BITDATO: return new BitDato((ICBitDato*)p);
				case Engine.OT_DATAPOINT: return new DataPoint((SERIE_Namespace.ICDataPoint*)p);
				case Engine.OT_VERTICE: return new CVerticeMgd((ICVertice*)p);
				case Engine.OT_SEZIONETIPO: return new SezioneTipo((ICSezioneTipo*)p);
				case Engine.OT_SEZIONETIPOBLOCCO: return new SezioneTipoBlocco((ICSezioneTipoBlocco*)p);
				case Engine.OT_SEZIONETIPOAMBIENTE: return new SezioneTipoAmbiente((ICSezioneTipoAmbiente*)p);
				case Engine.OT_RANGE: return new Range((DATOVIEWPROPERTY.ICRange*)p);
				case Engine.OT_COMBO: return new Combo((DATOVIEWPROPERTY.ICCombo*)p);
				case Engine.OT_TEXT: return new Text((DATOVIEWPROPERTY.ICText*)p);
				case Engine.OT_IMAGE: return new Image((DATOVIEWPROPERTY.ICImage*)p);
				case Engine.OT_GESTIONEOGGETTO: return new GestioneOggettoMgd((ICGestioneOggetto*)p);
				// A type code without its own case still gets a generic CDObjectMgd, so a pointer
				// the engine knows never yields null here.
				default: return new CDObjectMgd(p);
			}
		}
	}
}
