/*
 * Matrix of doubles with a 1-based indexer: [1,1] is the first stored element, and index 0 is out
 * of range.
 */
namespace CapacitaRotatorieLib
{
	/// <summary>
	/// Summary description for RoMatrix.
	/// </summary>
	class RoMatrix
	{
		double[,] _data;

		public RoMatrix(int rowNum, int colNum)
		{
			_data = new double[rowNum,colNum];
		}

		public double this[int row, int col]
		{
			get
			{
				return _data[row-1, col-1];
			}

			set
			{
				_data[row-1, col-1] = value;
			}

		}
	}

}
