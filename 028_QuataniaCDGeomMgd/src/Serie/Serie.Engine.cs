using System.Collections;
using System.Linq;
using CDEngine;

namespace Quatania.CDGeomMgd.Serie
{
	/// <summary>The data points of a series are the children of its engine object.</summary>
	internal unsafe partial class Serie
	{
		public virtual ArrayList getData() { return new ArrayList(E == null ? new object[0] : E.Children(Engine.OT_DATAPOINT).Select(Eng.Wrap).ToArray()); }
		public virtual void AddDataPoint(IDataPoint dp) { if (E != null) E.Add(Eng.Of(dp)); }
		/// <summary>DATA_COUNT is the number of points; a point code the series itself lacks is read from its point number dato.intero.</summary>
		public override int getDato(int tipo_dato, DatoMgd datoMgd)
		{
			EngObj[] punti = E == null ? new EngObj[0] : E.Children(Engine.OT_DATAPOINT).ToArray();
			if (tipo_dato == (int)SERIE_DATA.DATA_COUNT && (E == null || E.Get(tipo_dato) == null))
			{
				datoMgd.tipo = (int)DatoMgd.TIPO.INTERO;
				datoMgd.intero = punti.Length;
				return E == null ? 0 : 1;
			}
			if (E != null && E.Get(tipo_dato) == null && tipo_dato >= (int)SERIE_DATA.DATA_POINT && tipo_dato <= (int)SERIE_DATA.POINT_STATE)
			{
				int indice = datoMgd.intero;
				if (indice < 0 || indice >= punti.Length) return 0;
				int res = Eng.Get(punti[indice], tipo_dato, datoMgd, true);
				if (datoMgd.tipo != (int)DatoMgd.TIPO.INTERO) datoMgd.intero = indice; // the point number stays for the next read
				return res;
			}
			return base.getDato(tipo_dato, datoMgd);
		}
	}

	/// <summary>The series of a procedure are the children of its engine object.</summary>
	internal unsafe partial class Procedure
	{
		public virtual ArrayList getData() { return new ArrayList(E == null ? new object[0] : E.Children(Engine.OT_SERIE).Select(Eng.Wrap).ToArray()); }
		public virtual void AddSerie(ISerie serie) { if (E != null) E.Add(Eng.Of(serie)); }
		/// <summary>
		/// Chart type number index of the procedure (values PROCEDURE_CHARTTYPE, PROCEDURE_CHARTTYPE+index…)
		/// into dato; the subtypes into dati. Returns the number of chart types.
		/// </summary>
		public virtual int GetChartType(DatoMgd dato, ArrayList dati, int numcdati, int index)
		{
			DatoMgd n = new DatoMgd();
			int count = getDato((int)SERIE_DATA.PROCEDURE_CHARTTYPE_COUNT, n) != 0 ? n.intero : (getDato((int)SERIE_DATA.PROCEDURE_CHARTTYPE, n) != 0 ? 1 : 0);
			Val t = E == null ? null : E.Get((int)SERIE_DATA.PROCEDURE_CHARTTYPE);
			if (t != null) Eng.Fill(dato, t, true);
			Val s = E == null ? null : E.Get((int)SERIE_DATA.PROCEDURE_CHARTSUBTYPE);
			if (s != null && dati != null) { DatoMgd d = new DatoMgd(); Eng.Fill(d, s, true); dati.Add(d); }
			return count;
		}
	}
}
