/*
 * User control that draws a schematic of the flows around a circular ring on every Paint, with one
 * evenly spaced sector per DiagramData entry. The entries are placed from the top going
 * counter-clockwise. Data and ShowDetails only store their values, so a change appears on the next
 * Paint. For each entry the handler draws an arc for its ring flow and an arc across the gap to
 * the next entry. It then draws in-flow and out-flow lanes and a label, using pens from
 * DiagramPens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CapacitaRotatorieLib
{
	public class FlowDiagram : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// One entry's flows. inFlow and outFlow set the widths of its two lanes and ringFlow sets
		/// its conflict arc. ringFlow plus inFlow sets the arc toward the next entry.
		/// </summary>
		public struct DiagramData
		{
			public string approachName;
			public double inFlow;
			public double outFlow;
			public double ringFlow;
		}

		private FlowDiagram.DiagramData [] _data = null;

		private bool _showDetails = false;

		public FlowDiagram.DiagramData [] Data 
		{
			set 
			{
				this._data = value;
			}
		}

		public bool ShowDetails 
		{
			set 
			{
				this._showDetails = value;
			}
		}
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public FlowDiagram()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DiagrammaDiFlusso
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DiagrammaDiFlusso";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FlowDiagram_Paint);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Leaving early on null or empty Data also keeps the divisions by the entry count below
		/// from dividing by zero.
		/// </summary>
		private void FlowDiagram_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this._data == null || this._data.Length <= 0)
				return;

			DiagramPens diagramPens = new DiagramPens();

			// Positions in radians, 2π·i/n, used below as centre minus r·sin and r·cos, so 0 is
			// straight up; with 4 entries entry 1 lands on the left.
			float [] angolo = new float[this._data.Length];
			float [] angoloInGradi = new float[this._data.Length];
			float angoloRadSett = (float) (2 * Math.PI / this._data.Length);
			for (int i=0; i<angolo.Length; i++) 
			{
				angolo[i] = angoloRadSett * i;				
			}

			// The same positions in GDI+ arc degrees, which run clockwise from the x axis: 270 −
			// 360·i/n, giving 270, 180, 90, 0 for 4 entries.
			float angoloGradiSett = 360.0f / this._data.Length;
			for (int i=0; i<angoloInGradi.Length; i++) 
			{
				angoloInGradi[i] = 360.0f - angoloGradiSett * i - 90.0f;
			}

			// Each entry owns a 20° band centred on it for its conflict arc, and the rest of the
			// circle is shared out evenly: with 4 entries (360 − 80) / 4 = 70°. angoloRad is that
			// 20° in radians and is used only halved.
			float bandaAngolare = 20.0f;
			float angoloRad = 20.0f / 180.0f * (float)Math.PI;
			float angoloGradScambio = (360.0f - bandaAngolare * this._data.Length) / this._data.Length;

			// r is the middle third of the client area and holds the ring arcs. The other
			// rectangles grow r by 50%, 10% and 5% per side. All radii use widths only: a
			// 300-pixel-wide control gives ring 50, arc 100, cusp 60 and side 55.
			Rectangle r = new Rectangle(new Point(this.ClientRectangle.Width / 3, this.ClientRectangle.Height / 3), 
				new Size(this.ClientRectangle.Width / 3, this.ClientRectangle.Height / 3));
			float centerCircularIsleRadius = r.Width / 2.0f;
			Rectangle arcCircularIsleRectangle = new  Rectangle(r.Location, r.Size);
			arcCircularIsleRectangle.Inflate((int)(r.Width * 0.5f), (int)(r.Height * 0.5f));
			double arcCircularIsleRadius = arcCircularIsleRectangle.Width / 2.0f;
			
			Rectangle cuspCircularIsleRectangle = new  Rectangle(r.Location, r.Size);
			cuspCircularIsleRectangle.Inflate((int)(r.Width * 0.1f), (int)(r.Height * 0.1f));
			double cuspCircularIsleRadius = cuspCircularIsleRectangle.Width / 2.0f;

			Rectangle sideCircularIsleRectangle = new  Rectangle(r.Location, r.Size);
			sideCircularIsleRectangle.Inflate((int)(r.Width * 0.05f), (int)(r.Height * 0.05f));
			double sideCircularIsleRadius = sideCircularIsleRectangle.Width / 2.0f;

			int seq = 0;
			foreach(DiagramData dd in this._data) 
			{
				// disegna flussi di conflitto
				e.Graphics.DrawArc(diagramPens.GetPen(DiagramPens.FlowType.ringFlow, dd.ringFlow), 
					r, 
					(float)angoloInGradi[seq]-bandaAngolare / 2,
					bandaAngolare);
 
				// disegna flussi di scambio
				if (seq < this._data.Length - 1) 
				{
					// The arc starts 10° past the next entry's band and sweeps clockwise to 10°
					// before this one; the last entry wraps to entry 0. ringFlow 350 plus inFlow
					// 200 gives 550, which is width 6.
					e.Graphics.DrawArc(diagramPens.GetPen(DiagramPens.FlowType.sectorFlow, dd.ringFlow+dd.inFlow), 
						r, 
						(float)angoloInGradi[seq+1]+bandaAngolare / 2, 
						angoloGradScambio);
				}
				else
					e.Graphics.DrawArc(diagramPens.GetPen(DiagramPens.FlowType.sectorFlow, dd.ringFlow+dd.inFlow), 
						r, 
						(float)angoloInGradi[0]+bandaAngolare / 2, 
						angoloGradScambio);
 
				Point inner1 = new Point();
				Point inner2 = new Point();
				Point outer1 = new Point();
				Point outer2 = new Point();
				Point center1 = new Point();
				Point center2 = new Point();
				Point middle = new Point();

				// in-flow
				inner1.X = (int)(this.ClientRectangle.Width/2 - cuspCircularIsleRadius * Math.Sin(angolo[seq]));
				inner1.Y = (int)(this.ClientRectangle.Height/2 - cuspCircularIsleRadius * Math.Cos(angolo[seq]));
				inner2.X = (int)(this.ClientRectangle.Width/2 - cuspCircularIsleRadius * Math.Sin(angolo[seq]+0.05235987755982988));
				inner2.Y = (int)(this.ClientRectangle.Height/2 - cuspCircularIsleRadius * Math.Cos(angolo[seq]+0.05235987755982988));
				// outer2 is outer1 shifted by the same sideways step that takes inner1 to inner2.
				// The straight lane therefore runs parallel to the entry's axis, off to one side,
				// from the cusp circle to the arc circle.
				SizeF spanSize = new SizeF(inner1.X-inner2.X, inner1.Y-inner2.Y);

				outer1.X = (int)(this.ClientRectangle.Width/2 - arcCircularIsleRadius * Math.Sin(angolo[seq]));
				outer1.Y = (int)(this.ClientRectangle.Height/2 - arcCircularIsleRadius * Math.Cos(angolo[seq]));
				outer2.X = (int) (outer1.X-spanSize.Width);
				outer2.Y = (int) (outer1.Y-spanSize.Height);
				
				// center2 is shifted 1.5 steps sideways, further out than the lane, and bends the
				// curve.
				center1.X = (int)(this.ClientRectangle.Width/2 - sideCircularIsleRadius * Math.Sin(angolo[seq]));
				center1.Y = (int)(this.ClientRectangle.Height/2 - sideCircularIsleRadius * Math.Cos(angolo[seq]));
				center2.X = (int) (center1.X-spanSize.Width*1.5);
				center2.Y = (int) (center1.Y-spanSize.Height*1.5);

				// The in-flow curve ends on the ring circle half a band (10°) past the entry.
				middle.X = (int)(this.ClientRectangle.Width/2 - centerCircularIsleRadius * Math.Sin(angolo[seq] + angoloRad/2));
				middle.Y = (int)(this.ClientRectangle.Height/2 - centerCircularIsleRadius * Math.Cos(angolo[seq] + angoloRad/2));
				
				e.Graphics.DrawLine(diagramPens.GetPen(DiagramPens.FlowType.inFlow, dd.inFlow), inner2,outer2);

				// inner2 moves only after the line is drawn, so the line starts on the cusp circle
				// and the curve starts just outside it, at 1.02 times that radius.
				inner2.X = (int)(this.ClientRectangle.Width/2 - cuspCircularIsleRadius * 1.02 * Math.Sin(angolo[seq]+0.05235987755982988));
				inner2.Y = (int)(this.ClientRectangle.Height/2 - cuspCircularIsleRadius * 1.02 * Math.Cos(angolo[seq]+0.05235987755982988));
				
				PointF[] aCurvePoints = new PointF[3];
				aCurvePoints[0]=new  Point(inner2.X,inner2.Y);
				aCurvePoints[1]=new  Point(center2.X,center2.Y);
				aCurvePoints[2]=new  Point(middle.X,middle.Y);
				
				e.Graphics.DrawCurve(diagramPens.GetPen(DiagramPens.FlowType.inFlow, dd.inFlow), aCurvePoints);

				// out flow
				inner2.X = (int)(this.ClientRectangle.Width/2 - cuspCircularIsleRadius * Math.Sin(angolo[seq]-0.05235987755982988));
				inner2.Y = (int)(this.ClientRectangle.Height/2 - cuspCircularIsleRadius * Math.Cos(angolo[seq]-0.05235987755982988));
				// The out-flow lane repeats this with the step negated, so it lies on the other
				// side of the axis and its curve ends 10° before the entry.
				spanSize = new SizeF(inner1.X-inner2.X, inner1.Y-inner2.Y);
				outer2.X = (int) (outer1.X-spanSize.Width);
				outer2.Y = (int) (outer1.Y-spanSize.Height);
				
				center1.X = (int)(this.ClientRectangle.Width/2 - sideCircularIsleRadius * Math.Sin(angolo[seq]));
				center1.Y = (int)(this.ClientRectangle.Height/2 - sideCircularIsleRadius * Math.Cos(angolo[seq]));
				center2.X = (int) (center1.X-spanSize.Width*1.5);
				center2.Y = (int) (center1.Y-spanSize.Height*1.5);

				middle.X = (int)(this.ClientRectangle.Width/2 - centerCircularIsleRadius * Math.Sin(angolo[seq] - angoloRad/2));
				middle.Y = (int)(this.ClientRectangle.Height/2 - centerCircularIsleRadius * Math.Cos(angolo[seq] - angoloRad/2));

				e.Graphics.DrawLine(diagramPens.GetPen(DiagramPens.FlowType.outFlow, dd.outFlow), inner2,outer2);

				inner2.X = (int)(this.ClientRectangle.Width/2 - cuspCircularIsleRadius * 1.02 * Math.Sin(angolo[seq]-0.05235987755982988));
				inner2.Y = (int)(this.ClientRectangle.Height/2 - cuspCircularIsleRadius * 1.02 * Math.Cos(angolo[seq]-0.05235987755982988));
				
				aCurvePoints = new PointF[3];
				aCurvePoints[0]=new  Point(inner2.X,inner2.Y);
				aCurvePoints[1]=new  Point(center2.X,center2.Y);
				aCurvePoints[2]=new  Point(middle.X,middle.Y);
				
				e.Graphics.DrawCurve(diagramPens.GetPen(DiagramPens.FlowType.outFlow, dd.outFlow), aCurvePoints);

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				
				// The text is centred horizontally on outer1. It goes 0.2 text heights below that
				// point when outer1 is below the middle of the control, and otherwise 1.2 heights
				// above it. Measured height grows with line count, so four detail lines clear the
				// point too.
				PointF textCenter = new PointF(outer1.X, outer1.Y);
				bool textIsClosedToInCenterIsle = false;
				if (outer1.Y > this.ClientRectangle.Height / 2) 
				{
					textIsClosedToInCenterIsle = false;
				} else 
				{
					textIsClosedToInCenterIsle = true;
				}

				string txt = null;
				Font font = null;
				if(this._showDetails) 
				{
					font = new Font("Arial",8);
					txt = _data[seq].approachName + "\nQe (eph) " + _data[seq].inFlow.ToString() + "\nQu (eph) " + _data[seq].outFlow.ToString() + "\nQc (eph) " + _data[seq].ringFlow.ToString();
				}
				else
				{
					font = new Font("Arial",6);
					txt = _data[seq].approachName;
				}

				SizeF txtSize = e.Graphics.MeasureString(txt, font);

				if (textIsClosedToInCenterIsle) 
				{
					textCenter.Y -= txtSize.Height * 1.2f;
				}
				else 
				{
					textCenter.Y += txtSize.Height * 0.2f;
				}

				e.Graphics.DrawString(
					txt, 
					font, 
					Brushes.Black, 
					textCenter,
					sf);

				seq ++;
			}
			
		}
	}
}
