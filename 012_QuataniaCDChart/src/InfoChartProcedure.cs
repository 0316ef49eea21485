/*
 * Draws a row of text labels for a single series whose points and strings are read through
 * getDato. PrepareData must be called first. It fetches the point count, then, index by index,
 * each point's X, Y and text into two parallel arrays. GDIDraw keeps each point's horizontal
 * position but moves every label onto the vertical middle of the clip area.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quatania.CDChart
{
    /// <summary>
    /// Rappresenta i grafici di tipo "Info" generati da un oggetto
    /// di tipo LegendSerie (con pslinee >0)
    /// </summary>
    public class InfoChartProcedure : ChartProcedure
    {
        PointF[] _pTable;
        string[] _pTblsStrings;
        int _pointsNumber = 0;

        public InfoChartProcedure()
        {
            _chartType = CDChartType.Info;
        }

        public override void CADDraw()
        {
        }

        public override void GDIDraw(Graphics graph)
        {
            VerticalOrigin verticalOrig = VerticalOrigin.Middle;

            this.ModifyDrawArea(graph, verticalOrig);

            // Labels are drawn only when there is exactly one series; otherwise the state is
            // simply restored.
            if (this.Serie != null && this.Serie.Count == 1)
            {
                Font f = new Font("Verdana", _textHeight);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Far;
                // The points are converted while the draw-area transform is active and then given
                // the middle Y. After that, the state is restored and saved again, so the strings
                // are drawn under the restored state rather than the one set by ModifyDrawArea.
                TransformPoints(graph, CoordinateSpace.Device, CoordinateSpace.World, _pTable);
                for (int index = 0; index < this._pointsNumber; index++)
                {
                    _pTable[index].Y = _clipRectangle.Y + (_clipRectangle.Height / 2);
                }
                graph.Restore(_gs);
                _gs = graph.Save();
                TransformPoints(graph, CoordinateSpace.World, CoordinateSpace.Device, _pTable);
                for (int index = 0; index < this._pointsNumber; index++)
                {
                    graph.DrawString(_pTblsStrings[index], f, new SolidBrush(_textColor), _pTable[index], format);
                }
            }
            graph.Restore(_gs);
        }

        public override void PrepareData()
        {
            // Only the first series is read, so the list must hold at least one.
            ISerie s = this.Serie[0];

            Quatania.CDGeomMgd.DatoMgd d = new Quatania.CDGeomMgd.DatoMgd();
            ((ICDObjectMgd)s).getDato((int)CDInfoDataCode.INFO_POINTS_NUMBER, d);
            _pointsNumber = d.intero;
            _pTable = new PointF[_pointsNumber];
            _pTblsStrings = new string[_pointsNumber];
            float X, Y;
            X = 0f; Y = 0f;
            string text = "";
            for (int i = 0; i < _pointsNumber; i++)
            {
                // The point index travels to getDato in the intero field of the same DatoMgd. It
                // is set before the X, Y and text queries, whose results come back in reale and
                // stringa.
                d.intero = i;
                ((ICDObjectMgd)s).getDato((int)CDInfoDataCode.INFO_POINT_X, d);
                X = (float)d.reale;
                ((ICDObjectMgd)s).getDato((int)CDInfoDataCode.INFO_POINT_Y, d);
                Y = (float)d.reale;
                ((ICDObjectMgd)s).getDato((int)CDInfoDataCode.INFO_POINT_TEXT, d);
                text = d.stringa;
                _pTable[i] = new PointF(X, Y);
                _pTblsStrings[i] = text;
            }
        }
    }
}
