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
