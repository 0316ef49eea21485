namespace CapacitaRotatorieLib
{
	/// <summary>
	/// Summary description for GridBaseData.
	/// </summary>
	public class GridBaseData
	{
		/// <summary>
		/// Public fields with no checks here. Each array stays null until a caller assigns it.
		/// </summary>
		public float [,] _flowMatrix = null;
		public float [] _inMatrix = null;
		public float [] _geomSep = null;
		public float [] _geomEnt = null;

		public GridBaseData()
		{
		}
	}
}
