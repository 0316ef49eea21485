/*
 * Draws a hectometer scale strip: two rows of blocks, each 100 units wide, alternating black and
 * white, with an optional row of position labels for the Desc subtype. GDIDraw first prepares the
 * drawing area with a bottom vertical origin through ModifyDrawArea and paints the blocks in that
 * space. For Desc it then flips the vertical axis, computes one label point per 100-unit mark and
 * converts those points with TransformPoints. Only after graph.Restore(_gs) are the labels drawn,
 * at the converted points. ToolTipMessage maps a mouse X back to a position along the strip.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart
{
    /// <summary>
    /// A graphic about hectometric mileposts for carthographic information.
    /// </summary>
    public class HectometerChartProcedure : ChartProcedure
    {
        public HectometerChartProcedure()
        {
            this._chartType = CDChartType.Hectometer;
        }
        #region Rendering methods
        /// <summary>
        /// This method is not used.
        /// </summary>
        public override void CADDraw()
        {
        }

        public override void GDIDraw(System.Drawing.Graphics graph)
        {
            VerticalOrigin originPlace = VerticalOrigin.Bottom;
            ModifyDrawArea(graph, originPlace);
            float xpos = 0; //La posición en x del texto y el segmento.
            float segmentHeight = 0;

            Font font = new Font("Verdana", 6);
                if (this._chartSubType == CDChartSubType.Desc)
                {
                    // Desc keeps one font height free for the labels and splits the rest into two
                    // rows, e.g. height 40 and font height 10 give rows of 15.
                    segmentHeight = _clipRectangle.Height - font.Height; //La altura de cada segmento.
                    segmentHeight /= 2; //La altura de cada segmento.
                }
                else
                { segmentHeight = _clipRectangle.Height / 2; }

            int pointCount = 0;
            //Las 'hm'
            bool black = true;
            // Each pass draws one 100-unit column and counts it, e.g. a length of 300 gives
            // columns at 0, 100 and 200 and pointCount 3.
            while (xpos < this._lenght)
            {
                // The flag swaps colours every column: the first column has its lower row black
                // and its upper row white, and the next column is the reverse.
                if (black)
                {
                    graph.DrawRectangle(Pens.Black, xpos,
                        segmentHeight, 100, segmentHeight);
                    graph.FillRectangle(Brushes.White, new RectangleF(xpos,
                        segmentHeight, 100, segmentHeight));
                    graph.DrawRectangle(Pens.Black, xpos,
                        0, 100, segmentHeight);
                    graph.FillRectangle(Brushes.Black, new RectangleF(xpos,
                        0, 100, segmentHeight));
                    black = false;
                }
                else
                {
                    graph.DrawRectangle(Pens.Black, xpos, 0,
                        100, segmentHeight);
                    graph.FillRectangle(Brushes.White, new RectangleF(xpos,
                        0, 100, segmentHeight));
                    graph.DrawRectangle(Pens.Black, xpos,
                        segmentHeight, 100, segmentHeight);
                    graph.FillRectangle(Brushes.Black, new RectangleF(xpos,
                        segmentHeight, 100, segmentHeight));
                    black = true;
                }

                xpos += 100;
                pointCount++;
            }
            //Bordes para ver la referencia correcta.
            this.DrawRefLine(graph, originPlace, 1);

            //El sitio para los strings.
            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Center;

            // One more slot than columns, because the label loop below also includes the end mark:
            // a length of 300 gives labels at 0, 100, 200 and 300.
            PointF[] destPoints = new PointF[pointCount + 1];
            string[] stringValues = new string[pointCount + 1];

            //Aquí ocupamos cambiar la matriz para transformar los valores de escala de los carteles.
            if (this._chartSubType == CDChartSubType.Desc)
            {
                // These transforms flip the vertical axis and shift it by the clip height, so y =
                // 0 in the label points falls on the opposite edge from the blocks.
                graph.ScaleTransform(1, -1);
                graph.TranslateTransform(0, -this._clipRectangle.Height);
                xpos = 0;
                int i = 0;
                while (xpos <= this._lenght)
                {
                    destPoints[i].X = xpos;
                    destPoints[i].Y = 0;
                    // The integer position is formatted with NumDecimals decimals, e.g. 200 with
                    // NumDecimals 0 gives "200".
                    stringValues[i] =
                        ((int)xpos).ToString("N" + NumDecimals.ToString());
                    xpos += 100;
                    i++;
                }
            }
            // The points are converted here, while the chart transform is still active, because
            // the graphics state is restored on the next line and the labels are drawn after that.
            TransformPoints(graph, CoordinateSpace.Device, CoordinateSpace.World, destPoints);
            graph.Restore(_gs);
            //Los ponemos.
            if (this._chartSubType == CDChartSubType.Desc)
                for (int i = 0; i < destPoints.Length; i++)
                {
                    graph.DrawString(stringValues[i], font,
                        new SolidBrush(_textColor), destPoints[i], f);
                }
        }

        /// <summary>
        /// Creates an <see cref="System.Text.StringBuilder"/> for the tooltip context.
        /// </summary>
        public override bool ToolTipMessage(StringBuilder message, System.Drawing.Point mouseLocation)
        {
            if (this._clipRectangle.Contains(mouseLocation))
            {
                if (message != null)
                {
                    // The offset from the clip's left edge is divided by _scaleX, then
                    // _procMatrix's x scale and offset are undone. For example, mouse X 150, clip
                    // X 50 and _scaleX 0.5 give 200; a matrix scale of 2 with offset 20 then gives
                    // 100 - 10 = 90, shown as "90.00".
                    float posy = (mouseLocation.X - _clipRectangle.X) / this._scaleX;
                    if (_procMatrix != null)
                    {
                        posy = posy / _procMatrix.Elements[0];
                        posy = posy - _procMatrix.OffsetX / _procMatrix.Elements[0];
                    }
                    message.Append(posy.ToString("N2"));
                }
            }
            else
            {
                if (message != null)
                    message.Append("");
            }
            // True is returned whether or not the mouse is inside the clip; outside it only an
            // empty string is appended.
            return true;
        }

        #endregion
    }

}
