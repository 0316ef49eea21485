/*
 * Draws each series as a ring of pie sectors, with all series nested around the centre of the clip
 * area. PrepareData must run first. It turns each series' data points into parallel per-series
 * arrays of values, labels, shares of the series total and GDI colours, all indexed the same way.
 * GDIDraw reads those arrays in series order, so the first series gets the largest circle and
 * later series are drawn smaller on top of it. It then adds sector labels and two dash-dot axes
 * through the centre.
 */
using System;
using System.Collections.Generic;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;


namespace Quatania.CDChart
{
    /// <summary>
    /// Rappresenta il grafico a torta generato da un oggetto
    /// di tipo PieSerie
    /// </summary>
    public class CakeChartProcedure : ChartProcedure
    {
        /// <summary>
        /// Cella di valori dei settori
        /// </summary>
        private float[][] _values = null;
        /// <summary>
        /// Cella di etichette (descrizioni) da associare ai dati di grafico
        /// </summary>        
        private string[][] _labels = null;
        /// <summary>
        /// Percentuali
        /// </summary>
        private float[][] _percentages = null;
        /// <summary>
        /// Cella di colori
        /// </summary>
        private Color[][] _colors = null;

        public CakeChartProcedure()
        {
            _chartType = CDChartType.Cake;
        }

        public override void CADDraw()
        {
        }

        public override void GDIDraw(Graphics graph)
        {
            // If PrepareData has not filled the arrays, nothing is drawn.
            if (_values == null || _percentages == null || _labels == null)
            {
                graph.Restore(_gs);
                return;
            }
            _gs = graph.Save();
            this._clipRectangle = graph.ClipBounds;
            // The origin moves to the centre of the clip bounds, so every circle below is placed
            // around (0,0) and the axes pass through it.
            graph.TranslateTransform(_clipRectangle.X + _clipRectangle.Width / 2, _clipRectangle.Y + _clipRectangle.Height / 2);

            //disegna il grafico
            int i = 0;
            int n_iter = this.Serie.Count;

            // The pie fits in 90% of the shorter side, split into one band per series on each side
            // of the centre. With a 200 by 300 clip and 2 series, the reduced sides are 180 and
            // 270, and integer division gives a band of 180 / 4 = 45 with an offset of 22.5.
            int reducedHeight = (int)(_clipRectangle.Height * 0.9f);
            int reducedWidth = (int)(_clipRectangle.Width * 0.9f);
            float middleLenght = 0;
            if (reducedHeight < reducedWidth)
                middleLenght = reducedHeight / (this.Serie.Count*2);
            else
                middleLenght = reducedWidth / (this.Serie.Count*2);
            float offset = middleLenght / 2;


            foreach (ISerie serie in Serie)
            {     
  
                    // Series i gets a circle whose radius is the band times (series count - i). In
                    // the example above, series 0 spans -90 to 90 and series 1 spans -45 to 45, so
                    // each later series covers the inner part of the one before.
                    PointF diameterULCorner = new PointF(
                        -middleLenght * (n_iter - i ),
                        -middleLenght * (n_iter - i ));

                    SizeF diameterSize = new SizeF(
                                    middleLenght * ((n_iter - i ) * 2),
                                    middleLenght * ((n_iter - i ) * 2));

                    int z = 0;
                    // Sectors start at angle 0 and each begins where the previous one ended, so a
                    // series whose shares sum to 1 closes the full circle.
                    float sectorMinorCorner = 0;
                    float sectorPercentage = 0;

                    foreach (float value in _values[i])
                    {
                        // The sweep is the value's share of its series, times 360 degrees. A
                        // share of 0.25 sweeps 90 degrees.
                        sectorPercentage = _percentages[i][z];
                        float sectorSpan = sectorPercentage * 360f;

                        graph.FillPie(
                            new SolidBrush(_colors[i][z]),
                            diameterULCorner.X,
                            diameterULCorner.Y,
                            diameterSize.Width,
                            diameterSize.Height,
                            sectorMinorCorner,
                            sectorSpan);

                        if (this._chartSubType == CDChartSubType.Desc)
                        {
                            // The label sits at the middle of the sector's angle, half a band
                            // inside the circle's edge, so it lands in this series' visible ring.
                            // For a radius of 90 and a band of 45 it is placed at radius 67.5. The
                            // angle is turned from degrees to radians for Cos and Sin.
                            float labelMiddle = (diameterSize.Width / 2) - offset;
                            float labelDirection = sectorMinorCorner + sectorSpan / 2;
                            PointF labelPosition = new PointF();
                            labelPosition.X = (float)(labelMiddle * Math.Cos(labelDirection * Math.PI * 2 / 360));
                            labelPosition.Y = (float)(labelMiddle * Math.Sin(labelDirection * Math.PI * 2 / 360));
                            StringFormat format = new StringFormat();
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            // The text is the description, a line break, then the share as a
                            // percentage with two decimals. A share of 0.25 gives 25.00 followed
                            // by a percent sign.
                            string labelText = _labels[i][z] + "\n" + (_percentages[i][z] * 100f).ToString("N2") + "%";
                            graph.DrawString(labelText, new Font("Verdana", 6), Brushes.Black, labelPosition, format);

                        }
                        sectorMinorCorner += sectorSpan;
                        z++;
                    }

                    i++;
            }

            // disegna la linea di riferimento
            Pen p = new Pen(this._refColor, 1);
            p.DashStyle = DashStyle.DashDot;

            // Dash-dot lines across the full clip width and height cross at the centre and mark
            // the pie's horizontal and vertical axes.
            graph.DrawLine(p, -this._clipRectangle.Width / 2, 0, this._clipRectangle.Width / 2, 0);
            graph.DrawLine(p, 0, -this._clipRectangle.Height / 2, 0, this._clipRectangle.Height / 2);

            graph.Restore(_gs);
        }

        /// <summary>
        /// Prepara celle di dati da utilizzare per disegnare le varie serie grafiche
        /// </summary>
        public override void PrepareData()
        {
            // With no series, nothing is rebuilt and any arrays from an earlier call stay as they
            // were.
            if (this.Serie != null)
            {
                _values = new float[this.Serie.Count][];
                _labels = new string[this.Serie.Count][];
                _percentages = new float[this.Serie.Count][];
                _colors = new Color[this.Serie.Count][];

                int i = 0;

                foreach (Quatania.CDGeomMgd.Serie.ISerie serie in this.Serie)
                {
                    //prepara il numero di elementi 
                    ArrayList serieValues = serie.getData();
                    List<IDataPoint> serieVals = new List<IDataPoint>();
                    foreach (IDataPoint value in serieValues)
                    {
                        serieVals.Add(value);
                    }
                    // The number of data points sizes all four arrays of this series, one slot per
                    // point.
                    int n = serieVals.Count;

                    _values[i] = new float[n];
                    _labels[i] = new string[n];
                    _percentages[i] = new float[n];
                    _colors[i] = new Color[n];

                    ArrayList serieColumnPost = serie.getData();
                    List<IDataPoint> serieColumnValPost = new List<IDataPoint>();

                    foreach (IDataPoint columnvalue in serieColumnPost)
                    {
                        serieColumnValPost.Add(columnvalue);
                    }

                    int j = 0;
                    float totValue = 0f;
                    foreach (IDataPoint value in serieColumnValPost)
                    {
                        // Each point's X value is its sector size. Its description becomes the
                        // label, and its colour is converted to a GDI colour.
                        float val = (float)value.XValue;
                        _values[i][j] = val;
                        _labels[i][j] = value.Desc;
                        _colors[i][j] = CDConvert.CDColor2GDI(value.Color);

                        totValue += val;
                        j++;
                    }

                    // Shares are computed only after the whole series has been summed. Values 1, 1
                    // and 2 give a total of 4 and shares of 0.25, 0.25 and 0.5.
                    j = 0;
                    foreach (float value in _values[i])
                    {
                        float pos = (float)value;
                        _percentages[i][j] = pos / totValue;
                        j++;
                    }
                    i++;
                }
            }
        }
    }
}
