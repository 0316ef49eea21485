/*
 * Exposes the point's fields as properties, each reading one value through Dato with its
 * SERIE_DATA code and taking the reale, stringa or intero part, the last cast to its enum.
 */
namespace Quatania.CDGeomMgd.Serie
{
	/// <summary>
	/// The point's fields, read from the engine with their SERIE_DATA codes.
	/// </summary>
	internal partial class DataPoint
	{
		public double XValue { get { return Dato(SERIE_DATA.DATA_POINT_X).reale; } }
		public double YValue { get { return Dato(SERIE_DATA.DATA_POINT_Y).reale; } }
		public string Desc { get { return Dato(SERIE_DATA.POINT_DESCRIPTION).stringa; } }
		public CDColor Color { get { return (CDColor)Dato(SERIE_DATA.POINT_COLOR).intero; } }
		public CDState State { get { return (CDState)Dato(SERIE_DATA.POINT_STATE).intero; } }
		public CDElemType Type { get { return (CDElemType)Dato(SERIE_DATA.DATA_POINT_ELEMTYPE).intero; } }

		/// <summary>
		/// Fills a new DatoMgd on each call, so reads never share one.
		/// </summary>
		private DatoMgd Dato(SERIE_DATA code)
		{
			DatoMgd d = new DatoMgd();
			getDato((int)code, d);
			return d;
		}
	}
}
