/*
 * Draws an elevation-profile strip. Each series is a run of elements, drawn as a flat segment or
 * an arc between its start and end X, with a description centred on it. PrepareData must run
 * first. It pairs consecutive data points into elements, stores X values relative to the series'
 * first point, and builds one pen per series from the series colour. GDIDraw then makes three
 * passes over the series, in the same order as the element arrays. It places the label anchors,
 * draws segments and arcs under the draw-area transform, and draws the labels after restoring the
 * graphics state.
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
    /// Rappresenta il grafico dell'andamento altimetrico generato da un oggetto
    /// di tipo TangentTransSerie
    /// </summary>
    public class TangentTransChartProcedure : ChartProcedure
    {
        /// <summary>
        /// One element built from a pair of data points: start and end X relative to the series'
        /// first point, plus the type and description of the first point of the pair.
        /// </summary>
        private struct ElementsData
        {
            public float xIni;
            public float xEnd;
            public CDElemType Type;
            public string Description;
        }

        private ElementsData[][] _elements = null;
        private Pen[] _seriePens;

        public TangentTransChartProcedure()
        {
            _chartType = CDChartType.Tangent_transition;
        }

        public override void CADDraw()
        {
        }

        public override void GDIDraw(Graphics graph)
        {
            // Without prepared elements, nothing is drawn.
            if (_elements == null)
            {
                graph.Restore(_gs);
                return;
            }
            VerticalOrigin verticalOrig = VerticalOrigin.Middle;
            this.ModifyDrawArea(graph, verticalOrig);

            PointF[][] textPoints = new PointF[this.Serie.Count][];
            Font f = new Font("Verdana", _textHeight);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Far;
            // A sixth of the clip height sets both the arc size and the label offset. A clip 120
            // high gives 20.
            float middleY = _clipRectangle.Height / 6;


            if (this.Serie != null)
            {
                int i = 0;
                // Calcola la posizione delle descrizioni centrando la X di ogni simbolo
                foreach (Quatania.CDGeomMgd.Serie.ISerie serie in this.Serie)
                {
                    textPoints[i] = new PointF[_elements[i].Length];
                    int j = 0;
                    foreach (ElementsData element in _elements[i])
                    {
                        // Anchors are centred between xIni and xEnd. Flat tangents keep Y at 0 and
                        // curved elements use -middleY. With xIni 0 and xEnd 50, the anchor X is
                        // 25. Element types not listed here leave the anchor at its default (0,0).
                        switch (element.Type)
                        {
                            case CDElemType.HTangent:
                                textPoints[i][j] = new PointF((element.xEnd - element.xIni) / 2 + element.xIni, 0);
                                break;
                            case CDElemType.ConvexCirc:
                            case CDElemType.ConcaveCirc:
                                textPoints[i][j] = new PointF((element.xEnd - element.xIni) / 2 + element.xIni, -middleY);
                                break;
                            case CDElemType.ConvexParab:
                            case CDElemType.ConcaveParab:
                                textPoints[i][j] = new PointF((element.xEnd - element.xIni) / 2 + element.xIni, -middleY);
                                break;
                        }
                        j++;
                    }

                    i++;
                }

                i = 0;
                // Disegna le linee di quota e gli archi degli elementi
                foreach (Quatania.CDGeomMgd.Serie.ISerie serie in this.Serie)
                {
                    foreach (ElementsData element in _elements[i])
                    {
                        switch (element.Type)
                        {
                            // Flat tangents are lines on Y 0 from xIni to xEnd.
                            case CDElemType.HTangent:
                                graph.DrawLine(_seriePens[i], new PointF(element.xIni, 0), new PointF(element.xEnd, 0));
                                break;
                            // Both arcs use a box 4*middleY high, so each spans Y from -middleY to
                            // +middleY. With middleY 20, the convex box starts at -20 and sweeps
                            // 180 to 360 degrees: it reaches -20 and its ends sit at 20. The
                            // concave box starts at -60 and sweeps 0 to 180: its ends sit at -20
                            // and it reaches 20. Other element types draw nothing.
                            case CDElemType.ConvexCirc:
                            case CDElemType.ConvexParab:
                                graph.DrawArc(_seriePens[i], element.xIni, -middleY, element.xEnd - element.xIni, middleY * 4, 180, 180);
                                break;
                            case CDElemType.ConcaveCirc:
                            case CDElemType.ConcaveParab:
                                graph.DrawArc(_seriePens[i], element.xIni, -middleY * 3, element.xEnd - element.xIni, middleY * 4, 0, 180);
                                break;
                        }
                    }

                    i++;
                }

                this.DrawRefLine(graph, verticalOrig, 1);

                // calcola i punti delle descrizioni in base alla scala lineare attiva
                for (int k = 0; k < textPoints.Length; k++)
                {
                    // The anchors are converted while the draw-area transform is still in force.
                    // This must happen before the Restore below, which discards that transform.
                    TransformPoints(graph, CoordinateSpace.Device, CoordinateSpace.World, textPoints[k]);
                }

                // riporta la matrice alle condizioni iniziali
                graph.Restore(_gs);

                // disegna le descrizioni nelle posizioni calcolate
                i = 0;
                // Labels are drawn under the restored state, at the converted anchors. Each
                // series' anchors are matched through the same i and j order used when they were
                // computed.
                foreach (Quatania.CDGeomMgd.Serie.ISerie serie in this.Serie)
                {
                    int j = 0;
                    foreach (ElementsData element in _elements[i])
                    {
                        graph.DrawString(element.Description, f, new SolidBrush(_textColor), textPoints[i][j], format);
                        j++;
                    }
                    i++;
                }
            }
            else
            {
                graph.Restore(_gs);
            }
        }

        public override void PrepareData()
        {
            if (this.Serie != null)
            {
                // Pens and element arrays are sized by the series count and filled in series
                // order, so index k here matches i in GDIDraw.
                this._seriePens = new Pen[Serie.Count];
                this._elements = new ElementsData[Serie.Count][];
                int k = 0;
                Quatania.CDGeomMgd.DatoMgd tmpData = new Quatania.CDGeomMgd.DatoMgd();

                foreach (Quatania.CDGeomMgd.Serie.ISerie serie in this.Serie)
                {
                    // costruisci il pen del colore corretto
                    ((ICDObjectMgd)serie).getDato((int)CDSerieDataCode.SERIE_COLOR, tmpData);
                    // The series colour comes back as an integer in intero and is cast to CDColor
                    // before conversion to a GDI colour.
                    _seriePens[k] = new Pen(CDConvert.CDColor2GDI((CDColor)tmpData.intero), 1);

                    // calcola la dimensione del vettore di quote/allineamenti che con il suo 
                    // contenuto identificherà l'istogramma planoaltimetrico mostrato dal diagramma
                    // nella serie considerata
                    ArrayList serieValues = serie.getData();
                    List<IDataPoint> serieVals = new List<IDataPoint>();

                    foreach (IDataPoint value in serieValues)
                    {
                        serieVals.Add(value);
                    }

                    int n = serieVals.Count;
                    // Each pair of points makes one element. Five points give two elements and
                    // leave the last point unused; zero or one point gives an empty array.
                    _elements[k] = new ElementsData[n / 2];

                    // inserisce negli elementi del vettore corrente i dati di tangenza se la serie
                    // considerata occupa tali elementi, altrimenti li lascia non inizializzati
                    bool first = true;
                    float iniVal = 0;
                    int j = 0;
                    // The loop stops at the largest even count, which leaves out an unpaired last
                    // point.
                    for (int i = 0; i < (n / 2) * 2; i++)
                    {
                        // The first point's X becomes the zero of this series. X values 100, 150,
                        // 150 and 220 yield elements from 0 to 50 and from 50 to 120.
                        if (i == 0)
                            iniVal = (float)serieVals[i].XValue;

                        if (first)
                        {
                            // The first point of a pair opens an element with its start X,
                            // description and type. The second point sets xEnd and moves on to the
                            // next element.
                            _elements[k][j] = new ElementsData();
                            _elements[k][j].xIni = (float)serieVals[i].XValue - iniVal;
                            _elements[k][j].Description = serieVals[i].Desc;
                            _elements[k][j].Type = serieVals[i].Type;
                            first = false;
                        }
                        else
                        {
                            _elements[k][j].xEnd = (float)serieVals[i].XValue - iniVal;
                            first = true;
                            j++;
                        }
                    }
                    k++;
                }
            }
        }
    }
}
