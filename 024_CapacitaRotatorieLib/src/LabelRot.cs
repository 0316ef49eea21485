/*
 * Label that paints its text rotated 270 degrees to read bottom to top at the left edge, centred
 * vertically using the measured text width.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CapacitaRotatorieLib
{
	class LabelRot : Label
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			SizeF textSize = e.Graphics.MeasureString(this.Text, this.Font);
			e.Graphics.TranslateTransform(0,this.ClientRectangle.Height / 2f+textSize.Width/2);
			e.Graphics.RotateTransform(270);
			Brush b = new SolidBrush(this.ForeColor);
			e.Graphics.DrawString(this.Text, this.Font, b, new Point(0, 0));
			b.Dispose();
		}
	}
}
