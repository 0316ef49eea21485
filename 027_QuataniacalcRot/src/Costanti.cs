// The constant holders 027 reads through its usings, which no part holds. Where 028 or 012 has the same
// table, event, chart procedure or band datum, the value is taken from there.
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CD.CAD
{
	/// <summary>The alignment's data tables the rotation command shows (TIPOPUNTICONTROLLO where 028 has one).</summary>
	internal static class cdCalcRotTypes
	{
		public const int ROTABAND = (int)TIPOPUNTICONTROLLO.CP_BANCHINE, CALCROT = (int)TIPOPUNTICONTROLLO.CP_ROTAZIONI,
			CALCROT_FASI = (int)TIPOPUNTICONTROLLO.CP_ALLARGAMENTI_STRADA, ROTAPLAT = (int)TIPOPUNTICONTROLLO.CP_PIATTAFORMA_STRADA,
			CALCROT_PEND = (int)TIPOPUNTICONTROLLO.CP_SOPRAELEVAZIONI, CALCROT_PROFILO = 1511, CALCROT_COEFF = 1512,
			CALCROT_TRANSITORIA_EST = 1513, CALCROT_TRANSITORIA_DEP_EST = 1514, CALCROT_TRANSITORIA_UTILIZZATA = 1515;
	}

	/// <summary>The command the rotation dialog acts as, toward the alignment and the grids.</summary>
	internal static class cdCmd
	{
		internal static class cdTopoCmdAsInt { public const int TRACCIATO_SELECT_POL = (int)CDCommand.CM_CALCOLO_ROTAZIONI; }
		internal static class cdTopoCmdAsCmd { public const CDCommand TRACCIATO_SELECT_POL = CDCommand.CM_CALCOLO_ROTAZIONI; }
	}

	internal static class cdTopoTypes { public const int ACTIVESECTION = (int)CDUpdate.CDUPDATE_PLAN_SEZ; }

	internal static class cdTopoDataTypes
	{
		public const int CD_INIZIO_PROGRESSIVE = (int)Geometria.PROGRESSIVA_INIZIALE, CD_FINE_PROGRESSIVE = (int)Geometria.PROGRESSIVA_FINALE;
	}
}

namespace Quatania.CDOC
{
	/// <summary>Kinds of a table event passed to gestisciEvento: 028's NaturaEvento.</summary>
	internal static class DatiTableEventTypes
	{
		public const int OP_NEW = (int)NaturaEvento.EV_RECORD_ADDED, OP_CHANGE = (int)NaturaEvento.EV_RECORD_CHANGED,
			OP_DELETE = (int)NaturaEvento.EV_RECORD_REMOVED, OP_STARTCHANGE = (int)NaturaEvento.EV_CHANGE_INIT,
			OP_ENDCHANGE = (int)NaturaEvento.EV_CHANGE_END, OP_OTHER = (int)NaturaEvento.EV_NORMA_CHANGED;
	}

	internal static class CDDatiTable
	{
		internal static class TRACCIATO
		{
			/// <summary>What of the alignment is redrawn or charted: its geometry, the rotation charts (028's ProcedureCode).</summary>
			internal static class ENTI
			{
				public const int GEOMETRIA = (int)ICDObjectMgd.CdIstanceTypes.IS_CSEGMENTOTR, ROTAZIONE_CALCOLO_PLANIMETRICO = (int)ProcedureCode.AndPlan,
					ROTAZIONE_CALCOLO_PENDENZE_CIGLI = (int)ProcedureCode.AndamentoCigliSlope;
			}
			internal static class CALCOLO_ROTAZIONE { public const int PROGRESSIVA_INIZIO = (int)Geometria.PROGRESSIVA; }
		}
	}

	/// <summary>State codes asked of the dictionary (IDizionarioMgd.getStateInfo).</summary>
	internal static class CDMSG { public const int CDCADTYPE = 1; }
}

namespace Quatania.CDChart
{
	/// <summary>012's band data (BAND_DATA) under the names 027 uses.</summary>
	internal static class ChartDataTypeConst
	{
		public const BAND_DATA BAND_DEPTH = BAND_DATA.BAND_HEIGHT, BAND_POSITION = BAND_DATA.POSITION, BAND_TITLE = BAND_DATA.NAME;
	}
}
