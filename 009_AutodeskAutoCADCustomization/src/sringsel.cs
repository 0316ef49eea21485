/*
 * Two owner-drawn controls. BorderPanel draws a 2-pixel frame just outside its padded area.
 * OwnerDrawHorizontalSplitter paints a gradient bar with an outline and three round grips. Both
 * set user paint with double buffering, so only OnPaint draws.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Autodesk.AutoCAD.Customization
{
		internal class BorderPanel : System.Windows.Forms.Panel
		{
			public BorderPanel()
			{
				// These styles get the control to do its own rendering and clipping and blah.
				SetStyle(ControlStyles.ResizeRedraw, true);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.DoubleBuffer, true);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint (e);
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

				// Puts the frame 2 px outside the padding. With Padding 4 and Width 100: X = 2 and
				// width = 100 − 8 + 4 + 1 = 97, drawn as 96, ending at 98.
				int borderOffset = 2;

				Rectangle rect = new Rectangle( 
					this.Padding.Left - borderOffset, this.Padding.Top - borderOffset,
					this.Width - this.Padding.Left - this.Padding.Right + 2 * borderOffset + 1,
					this.Height - this.Padding.Top - this.Padding.Bottom + 2 * borderOffset + 1);

				Pen pen = new Pen(Color.FromArgb(151,161, 171), 2f);
				e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
				pen.Dispose();
			}
		}

		internal class OwnerDrawHorizontalSplitter : Splitter
		{
			public OwnerDrawHorizontalSplitter()
			{
				// These styles get the control to do its own rendering and clipping and blah.
				SetStyle(ControlStyles.ResizeRedraw, true);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.DoubleBuffer, true);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint (e);
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

				// Inset by 1 px on the left and right; the outline is drawn inside this rectangle.
				Rectangle rect = new Rectangle(1, 0, Width-2, Height);

				System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush( rect, Color.FromArgb(209,207,226), Color.FromArgb(140,140,155), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				e.Graphics.FillRectangle(brush, rect);

				// Draw the outside border
				Pen pen = new Pen( Color.FromArgb( 119, 119, 119 ) );
				e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width-1, rect.Height-1 );

				// Draw 3 round handle thingies
				System.Drawing.SolidBrush lightbrush = new SolidBrush(Color.FromArgb(236, 239, 243));
				// The grip diameter follows the height. With Height 7 and Width 101: dia = 3 and
				// the centre circle is at x 47. The offsets move it to 38, then to 56, so the
				// grips sit 9 px apart.
				int dia = (Height-1)/2;
				Rectangle ellipse = new Rectangle( ((Width-1)/2) - dia, ((Height-1)/2) - dia, 2*dia, 2*dia );
				e.Graphics.FillEllipse( lightbrush, ellipse );
				ellipse.Offset( -3*dia, 0 );
				e.Graphics.FillEllipse( lightbrush, ellipse );
				ellipse.Offset( 3*dia+3*dia, 0 );
				e.Graphics.FillEllipse( lightbrush, ellipse );

				pen.Dispose();
				brush.Dispose();
				lightbrush.Dispose();
			}
	}
}
