/*
 * Draws chainage labels for the first series. For each point read through getDato, its X value is
 * printed as text and written vertically across the middle of the clip area at that X position.
 * GDIDraw reads the points itself, so no data is kept between calls. With the Desc subtype, a tick
 * line is also drawn through each label. A reference line is drawn before the labels.
 */
using Quatania.CDGeomMgd.Serie;
using Quatania.CDGeomMgd;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Quatania.CDChart
{
    /// <summary>
    /// Rappresenta il grafico a punti discreti generato da un oggetto
    /// di tipo ProgressiveSerie, presenta delle tacche sulla linea X=0 in corrispondenza
    /// delle X dei data Point
    /// </summary>
    class ProgressiveChartProcedure : ChartProcedure
    {
        public ProgressiveChartProcedure()
        {
            this._chartType = CDChartType.Chainage;
        }

        public override void CADDraw()
        {
        }


        public override void GDIDraw(Graphics graph)
        {
            VerticalOrigin verticalOrig = VerticalOrigin.Bottom;
            ModifyDrawArea(graph, verticalOrig);

            if (this.Serie != null && this.Serie.Count > 0)
            {

                ISerie s = this.Serie[0];

                Quatania.CDGeomMgd.DatoMgd d = new Quatania.CDGeomMgd.DatoMgd();
                ((ICDObjectMgd)s).getDato((int)CDProgressiveDataCode.PROGRESSIVE_NUMBER_PRMS_CODE, d);
                // The point count is read first. Each later getDato call passes the point index in
                // intero.
                int pointsNumber = d.intero;
                Font f = new Font("Verdana", _textHeight);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Far;

                PointF[] labelPos = new PointF[pointsNumber];
                string[] labelText = new string[pointsNumber];
                float x, y;
                x = 0f; y = 0f;
                for (int index = 0; index < pointsNumber; index++)
                {
                    d.intero = index;
                    ((ICDObjectMgd)s).getDato((int)CDProgressiveDataCode.PROGRESSIVE_PARAMETER_X, d);
                    x = (float)d.reale;
                    ((ICDObjectMgd)s).getDato((int)CDProgressiveDataCode.PROGRESSIVE_PARAMETER_Y, d);
                    y = (float)d.reale;
                    labelPos[index] = new PointF(x, y);
                    // The label is X formatted with _numDecimals decimals and group separators.
                    // With 2 decimals, 1234.5 becomes 1,234.50 in an English culture.
                    labelText[index] = x.ToString("N" + this._numDecimals.ToString());
                }



                // Positions are converted while the draw-area transform is still active, then
                // every Y is replaced by the clip's vertical middle. Only the horizontal position
                // of each point survives.
                TransformPoints(graph, CoordinateSpace.Device, CoordinateSpace.World, labelPos);
                for (int index = 0; index < pointsNumber; index++)
                {
                    labelPos[index].Y = _clipRectangle.Y + (_clipRectangle.Height / 2);
                }


                DrawRefLine(graph, verticalOrig, 1);

                // The state is restored and saved again. The origin then moves to the left edge at
                // mid-height and is turned by -90 degrees, so the text runs vertically.
                graph.Restore(_gs);
                _gs = graph.Save();
                graph.TranslateTransform(_clipRectangle.X, _clipRectangle.Y + (_clipRectangle.Height / 2));

                graph.RotateTransform(-90);

                // The points are mapped into this rotated coordinate system before anything is
                // drawn.
                TransformPoints(graph, CoordinateSpace.World, CoordinateSpace.Device, labelPos);
                for (int index = 0; index < pointsNumber; index++)
                {
                    if (this._chartSubType == CDChartSubType.Desc)
                    {
                        // The tick spans the clip height, half on each side of the label point,
                        // along the rotated X axis, which runs vertically on screen.
                        graph.DrawLine(Pens.Black, new PointF(labelPos[index].X - this._clipRectangle.Height / 2,
                            labelPos[index].Y), new PointF(labelPos[index].X + (this._clipRectangle.Height / 2),
                            labelPos[index].Y));
                    }
                    graph.DrawString(labelText[index], f, new SolidBrush(_textColor), labelPos[index], format);
                }
            }

            graph.Restore(_gs);
        }
    }
}
