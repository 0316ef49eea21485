/*
 * Supplies the pens that flow diagrams are drawn with. Colour comes from the kind of flow and line
 * width from the size of the value. The constructor builds a 4 by 10 grid once: one row per
 * FlowType value, with widths 1 to 10 in each row. GetPen picks the row by the enum value and the
 * column by 100-unit bands of the value.
 */
using System.Drawing;

namespace CapacitaRotatorieLib
{
	/// <summary>
	/// Descrizione di riepilogo per DiagramPens.
	/// </summary>
	class DiagramPens
	{
		public enum FlowType {inFlow =0 , outFlow =1, ringFlow =2, sectorFlow=3};

		Pen[,] _pens;

		
		public DiagramPens()
		{
			this._pens = new Pen [4,10];

            for (int i = 1; i <= 10; i++)
            {
                this._pens[0, i - 1] = new Pen(Color.Red, i);
                this._pens[1, i - 1] = new Pen(Color.Blue, i);
                this._pens[2, i - 1] = new Pen(Color.DarkSeaGreen, i);
                this._pens[3, i - 1] = new Pen(Color.ForestGreen, i);
            }
		}

		/// <summary>
		/// Values below 100 fall through to band 0 (width 1), and so do negatives and NaN, whose
		/// comparisons are all false. 250 gives band 2 (width 3), and anything from 900 up gives
		/// band 9 (width 10).
		/// </summary>
		public Pen GetPen(FlowType ft, double val)
		{
			int seq =0;

			if (val >= 100.0 && val < 200.0) 
			{
				seq = 1;
			}
			else if (val >= 200.0 && val < 300.0) 
			{
				seq = 2;
			}
			else if (val >= 300.0 && val < 400.0) 
			{
				seq = 3;
			}
			else if (val >= 400.0 && val < 500.0) 
			{
				seq = 4;
			}
			else if (val >= 500.0 && val < 600.0) 
			{
				seq = 5;
			}
			else if (val >= 600.0 && val < 700.0) 
			{
				seq = 6;
			}
			else if (val >= 700.0 && val < 800.0) 
			{
				seq = 7;
			}
			else if (val >= 800.0 && val < 900.0) 
			{
				seq = 8;
			}
			else if (val >= 900.0) 
			{
				seq = 9;
			}

			// (int)ft indexes the first dimension, so only the four declared FlowType values fit
			// the grid.
			return this._pens[(int)ft, seq];
		}
	}
}
