using System.Collections.Generic;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;


namespace Quatania.CDChart
{
    /// <summary>
    /// Rappresenta il grafico a barre generato da un oggetto
    /// di tipo BarSerie
    /// </summary>
    public class BarChartProcedure : ChartProcedure
    {
        private RectangleF[][] _barRects = null;
        private CDColor[][] _barColors = null;
        private string[][] _labels = null;

        public BarChartProcedure()
        {
            this._chartType = CDChartType.Bar;
        }

        public override void CADDraw()
        {
        }

        public override void GDIDraw(Graphics graph)
        {
            // Nothing is drawn until PrepareData has built the rectangles.
            if (_barRects == null || _barColors == null)
            {
                graph.Restore(_gs);
                return;
            }
            VerticalOrigin verticalOrig = VerticalOrigin.Bottom;
            this.ModifyDrawArea(graph, verticalOrig);

            // The height is split into 2n+1 equal bands, and series i fills band 2i+1, which
            // leaves gaps between bars. With 3 series and a height of 70, the step is 10 and the
            // bars sit at Y 10, 30 and 50.
            double heightStep = _clipRectangle.Height / (_barRects.Length * 2.0 + 1.0);
            Font f = new Font("Verdana", _textHeight);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;

            for (int i = 0; i < _barRects.Length; i++)
            {
                for (int j = 0; j < _barRects[i].Length; j++)
                {
                    // Y and height are recomputed on every draw, which overrides the placeholders
                    // from PrepareData and the label offset from the previous pass.
                    _barRects[i][j].Height = (float)heightStep;
                    _barRects[i][j].Y = (float)heightStep * ((i + 1) * 2 - 1);
                    graph.FillRectangle(new SolidBrush(CDConvert.CDColor2GDI(_barColors[i][j])), _barRects[i][j]);
                    if (this._chartSubType == CDChartSubType.Desc)
                    {
                        // The label goes in the empty band just below the bar.
                        _barRects[i][j].Offset(0, _barRects[i][j].Height);
                        graph.DrawString(_labels[i][j], f, new SolidBrush(_refColor), _barRects[i][j], format);
                    }
                }
            }

            this.DrawRefLine(graph, verticalOrig, 1);

            graph.Restore(_gs);
        }


        /// <summary>
        /// Metodo di preparazione dei dati, genera un rettangolo per ogni coppia di Data Point 
        /// presenti nelle serie sulle quali viene richiamato il metodo, e colori per i data
        /// point associati
        /// </summary>
        public override void PrepareData()
        {
            // Data points are taken in pairs. The first of each pair supplies the start X, the
            // colour from its state and the label, and the second supplies the end X. This gives
            // n/2 bars per series.
            if (this.Serie != null)
            {
                double lastVal = 0;
                double valueToDraw = 0;

                _barRects = new RectangleF[this.Serie.Count][];
                _barColors = new CDColor[this.Serie.Count][];
                _labels = new string[this.Serie.Count][];

                int index = 0;
                foreach (Quatania.CDGeomMgd.Serie.ISerie serie in this.Serie)
                {
                    //prepara il numero di rettangoli in base al numero 
                    //di elementi in lista

                    ArrayList serieValues = serie.getData();
                    List<IDataPoint> serieVals = new List<IDataPoint>();

                    foreach (IDataPoint value in serieValues)
                    {
                        serieVals.Add(value);
                    }

                    int n = serieVals.Count;

                    _barRects[index] = new RectangleF[n / 2];
                    _barColors[index] = new CDColor[n / 2];
                    _labels[index] = new string[n / 2];



                    bool first = true; int j = 0;
                    foreach (IDataPoint c in serieVals)
                    {

                        double currVal = c.XValue;

                        // An unpaired last point has no end X, so it makes no bar.
                        if (j == n / 2)
                            break;

                        if (first)
                        {

                            // States other than the three handled here leave the default colour.
                            switch (c.State)
                            {
                                case CDState.NO:
                                    _barColors[index][j] = CDColor.Red;
                                    break;
                                case CDState.OK:
                                    _barColors[index][j] = CDColor.Green;
                                    break;
                                case CDState.Deprecated:
                                    _barColors[index][j] = CDColor.Yellow;
                                    break;
                            }

                            lastVal = currVal;
                            _labels[index][j] = c.Desc;

                            first = false;
                        }
                        else
                        {

                            valueToDraw = currVal;

                            // X is the start and the width is end minus start. Y and height are
                            // placeholders set in GDIDraw.
                            _barRects[index][j] = new RectangleF((float)lastVal, 1f, (float)(valueToDraw - lastVal), 1f);

                            first = true;

                            j++;
                        }
                    }
                    index++;
                }
            }
        }
    }
}
