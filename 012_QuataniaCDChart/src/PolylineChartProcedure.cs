/*
 * Draws series as polylines in a strip centred on the vertical middle of the plot area, with
 * dotted reference lines every 10 units, their values in the left margin, the vertical chainage
 * line, and a text label per vertex or per segment. GDIDraw copies each series' points, label
 * texts, colour and line type into parallel arrays, centres them on the middle of the Y range and
 * scales Y so the data fills 80% of the height. It draws the lines in world units, converts
 * vertices and label anchors to device pixels, then draws the labels in pixel space after
 * restoring the saved state. ToolTipMessage reads _minY and _scaleY from the last draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using System.Text;

namespace Quatania.CDChart
{
    /// <summary>
    /// A graphic with polylines and labels.
    /// </summary>
    class PolylineChartProcedure : ChartProcedure
    {
        /// <summary>
        /// When false, every point's label becomes its formatted Y value, even in series that have
        /// descriptions.
        /// </summary>
        bool _showLabels = true;

        /// <summary>
        /// When true the tooltip shows X and Y; when false, X only.
        /// </summary>
        public bool HasVerticalTooltipPosition
        {
            get { return _hasVerticalTooltipPosition; }
            set { _hasVerticalTooltipPosition = value; }
        }

        #region Attributes

        /// <summary>
        /// Turns every label to -90 degrees and widens the Y range for multi-series Desc charts.
        /// </summary>
        bool _rotateLabels;
        float _scaleY;
        bool _hasVerticalTooltipPosition = true;

        /// <summary>
        /// Reset at the start of each draw to the extremes of all series' Y values; shared by the
        /// scale, the reference lines and the tooltip.
        /// </summary>
        double _maxY = -1000000000;
        double _minY = 1000000000;

        /// <summary>
        /// The arrays below are indexed first by series in Serie order, then by point, and are
        /// rebuilt on every draw.
        /// </summary>
        bool[] _hasLabels;              //No todas las series tienen labels
        Pen[] _seriePens;                  //Las plumas para dibujar cada serie.
        PointF[][] _pVertexPosition;      //Los vértices. A este array se le aplicará la matríz. (En GDIPlus).
        String[][] _labelsText;           //El texto alusivo al label.
        PointF[][] _pLabelPositions;      //Posición de salida de los labels.
        float[][] _labelRotations;       //Rotaciones de los labels para la salida UNIVERSAL.

        #endregion

        #region Constructors

        /// <summary>
        /// Only this constructor sets the chart type to Polyline; the two-flag constructor leaves
        /// _chartType at its default.
        /// </summary>
        public PolylineChartProcedure()
        {
            this._chartType = CDChartType.Polyline;
        }

        public PolylineChartProcedure(bool rotateLabels, bool showLabels)
        {
            this._rotateLabels = rotateLabels;
            this._showLabels = showLabels;
        }
        #endregion
        #region Rendering methods
        /// <summary>
        /// This method is not used.
        /// </summary>
        public override void CADDraw()
        {
        }

        /// <summary>
        /// ModifyDrawArea runs even when there are no series, so the final Restore(_gs) always has
        /// a saved state to return to.
        /// </summary>
        public override void GDIDraw(System.Drawing.Graphics graph)
        {
            /*
             * El gráfico de un perfil.
             * Es independiente en Doble y simple.
             */

            VerticalOrigin originPlace = VerticalOrigin.Middle;
            // With the origin at the middle, the Y data is centred on zero before drawing; see the
            // yHalfHeight shift below.
            this.ModifyDrawArea(graph, originPlace);

            //Si NO tenemos series no tiene sentido pintar nada.
            if (Serie != null)
            {
                //Referencia vertical añadida manualmente
                float dim2 = _clipRectangle.Y + _clipRectangle.Height / 2;

                //Declaraciones varias.
                var labelFont = new Font("Verdana", _textHeight);
                // XFormat centres labels horizontally on their anchor; LatestXFormat right-aligns
                // the margin numbers so they end at the plot's left edge.
                StringFormat XFormat = new StringFormat();

                XFormat.Alignment = StringAlignment.Center;

                StringFormat LatestXFormat = new StringFormat();


                LatestXFormat.Alignment = StringAlignment.Far;

                // These rows stay null unless the two-series rotated layout fills them; the label
                // loop applies them only when present.
                StringAlignment[][] vrXA = new StringAlignment[Serie.Count][]; //Opciones para la dirección de los labels

                //Inicializar las estructuras.
                _pVertexPosition = new PointF[this.Serie.Count][];   //Los vértices. A este array se le aplicará la matríz. (En GDIPlus).
                _hasLabels = new bool[Serie.Count];           //No todas las series tienen labels
                _seriePens = new Pen[Serie.Count];               //Las plumas para dibujar cada serie.
                _labelsText = new String[this.Serie.Count][];        //El texto alusivo al label.
                _pLabelPositions = new PointF[this.Serie.Count][];   //Posición de salida de los labels.
                _labelRotations = new float[this.Serie.Count][];    //Rotaciones de los labels para la salida UNIVERSAL.

                //Variables auxiliares
                var dato = new DatoMgd();

                float x = 0;            //Posición en X.
                float y = 0;            //Posición en Y para el punto.

                // Reset so each draw measures only the current data.
                _maxY = -1e9;          //Máxima altura del perfil.
                _minY = 1e9;

                int j = 0;              //Índice de la serie sobre la que estamos

                //Llenamos los arrays de datos.
                string strLabel;
                foreach(ISerie serie in Serie)
                {
                    // A series counts as labelled if any of its points has a non-empty Desc.
                    this._hasLabels[j] = false;

                    ((ICDObjectMgd)serie).getDato(2, dato);
                    // The value read with index 2 is converted as a CDColor for the pen colour,
                    // and the value read with index 3 as a CDLineType for the dash style.
                    _seriePens[j] =
                        new Pen(CDConvert.CDColor2GDI((CDColor)dato.intero), 1.0f);

                    ((ICDObjectMgd)serie).getDato(3, dato);
                    _seriePens[j].DashStyle =
                        CDConvert.CDLineType2GDI((CDLineType)dato.intero);

                    //Ciclo con los puntos en XY
                    ArrayList serieData = serie.getData();
                    List<IDataPoint> data = new List<IDataPoint>();
                    foreach (IDataPoint d in serieData)
                        data.Add(d);

                    //Cantidad de datapoints en la serie
                    int count = data.Count;

                    ((ICDObjectMgd)serie).getDato(14, dato);
                    // Arrays are sized to the point count, so a series with no points gets empty
                    // arrays and draws nothing.
                    this._pVertexPosition[j] = new PointF[count];
                    this._labelsText[j] = new string[count];
                    strLabel = "";
                    int pointIndex = 0;

                    //Transferimos la posición de los puntos y los labels a los arrays para
                    //hacer la transformación luego.
                    foreach(IDataPoint point in data)
                    {
                        x = (float)point.XValue;
                        //Arreglo de error que RELLENA EL PROC..
                        if (x == 1e9f) x = 0;
                        y = (float)point.YValue;
                        strLabel = point.Desc;
                        //1) Vértices..
                        if (strLabel != string.Empty)
                            this._hasLabels[j] = true;
                        // The two characters slash and n in a description become a real line
                        // break, so one label can span several lines.
                        strLabel = strLabel.Replace(@"/n", "\r\n");
                        this._pVertexPosition[j][pointIndex] = new PointF(x, y);
                        this._labelsText[j][pointIndex] = strLabel;
                        //Vemos si este valor es mayor que lo que ya hay.
                        if (y > this._maxY) this._maxY = y;
                        if (y < this._minY) this._minY = y;
                        pointIndex++;
                    }

                    // Unlabelled series, or every series when _showLabels is false, take their raw
                    // Y value as label text. It is read before the centring shift below, so the
                    // text shows the data value; with NumDecimals 2, 12.3456 gives 12.35.
                    if (!this._hasLabels[j] || !_showLabels)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            //Ponemos la y con dos decimales.
                            string y_str =
                                this._pVertexPosition[j][i].Y.ToString(
                                "N" + this.NumDecimals.ToString());
                            this._labelsText[j][i] = y_str;
                        }
                    }
                    //Payasadas para la posición de los labels.
                    this._pLabelPositions[j] = new PointF[this._pVertexPosition[j].Length];
                    this._labelRotations[j] = new float[this._pVertexPosition[j].Length];

                    //Payasadas para la localización de los labels en y
                    if (this._hasLabels[j] && _showLabels && !_rotateLabels)
                    {
                        // Labelled, unrotated series anchor label i-1 at the midpoint of the
                        // segment from point i-1 to point i, so each label describes a segment:
                        // (0,10) and (100,30) give (50,20). The last point has no segment, and its
                        // anchor is left at (0,0).
                        for (int i = 1; i < count; i++)
                            this._pLabelPositions[j][i - 1] =
                                new PointF(
                                (this._pVertexPosition[j][i].X - this._pVertexPosition[j][i - 1].X) / 2 +
                                this._pVertexPosition[j][i - 1].X,
                                (this._pVertexPosition[j][i].Y - this._pVertexPosition[j][i - 1].Y) / 2 +
                                this._pVertexPosition[j][i - 1].Y);
                        this._pLabelPositions[j][count - 1] = new PointF(0, 0);
                    }
                    else
                    {
                        // Otherwise each label anchors on its own vertex.
                        for (int i = 0; i < count; i++)
                        {
                            this._pLabelPositions[j][i] = new PointF(this._pVertexPosition[j][i].X, this._pVertexPosition[j][i].Y);
                        }
                    }
                    j++;
                }

                //Escala de dibujado de los datos
                double yLen = 0;
                // With several series in a Desc chart the range is stretched by 2, or by 5 when
                // labels are rotated, so the data fills a smaller band and leaves room for labels.
                if (this.Serie.Count > 1 && this._chartSubType == CDChartSubType.Desc)
                {
                    if (this._rotateLabels)
                        yLen = (this._maxY - this._minY) * 5;
                    else yLen = (this._maxY - this._minY) * 2;
                }
                else yLen = this._maxY - this._minY;
                // A flat range would divide by zero, so it is treated as one unit.
                if (yLen == 0) yLen = 1;
                // The data spans 80% of the height: 200 pixels over a range of 40 units gives 4
                // pixels per unit.
                this._scaleY = (float)(this._clipRectangle.Height * 0.8 / yLen);

                // Desplazamos todos los datos de cada serie para que el dibujo se posicione
                // en la mitad del cuadrado de dibujo.
                float yHalfHeight = (float)((_maxY - _minY) / 2 + _minY);
                // Every vertex and anchor is shifted by the middle of the range so the data
                // centres on the middle origin; with Y from 10 to 50, the value 30 moves to 0. The
                // anchors are shifted too because they are later transformed with the same matrix.
                for (int index = 0; index < _pVertexPosition.Length; index++)
                    for (int index2 = 0; index2 < _pVertexPosition[index].Length; index2++)
                    {
                        this._pVertexPosition[index][index2].Y -= yHalfHeight;
                        this._pLabelPositions[index][index2].Y -= yHalfHeight;
                    }

                // This applies on top of the -1 Y scale from ModifyDrawArea, so Y still points up.
                graph.ScaleTransform(1, _scaleY);

                // Gridlines start at the midpoint truncated and then rounded toward zero to a
                // multiple of 5: 37.8 gives 37 and then 35; -12.4 gives -12 and then -10, because
                // % keeps the sign.
                int aux = (int)yHalfHeight - (int)yHalfHeight % 5;

                double saveNum = aux;
                //Redondeado de referencias alineadas a 5 y 10.
                int aDatos = 10;
                // A width of 1/_scaleY offsets the Y scale so the horizontal lines stay about one
                // pixel thick; the dash pattern is measured in pen widths, 5 on and 1 off.
                var refPen = new Pen(this._refColor, 1.0f / _scaleY);

                refPen.DashStyle = DashStyle.Dot;

                float[] pattern =
                    {
                        5,    //Caja
                        1
                        };
                refPen.DashPattern = pattern;
                //Escala: líneas alineadas a 5 y 10.
                while (aux >= this._minY)
                {
                    // The lines step down by 10 until they pass _minY, then up by 10 from the
                    // start until they pass _maxY, each running from chainage 0 to _lenght at the
                    // centred height; the start line is drawn by both loops.
                    graph.DrawLine(refPen, 0, (float)aux-yHalfHeight, (float)_lenght,
                        (float)aux-yHalfHeight);
                    aux -= aDatos;
                }
                aux = (int)saveNum;
                while (aux <= this._maxY)
                {
                    graph.DrawLine(refPen, 0, (float)aux-yHalfHeight, (float)_lenght,
                        (float)aux-yHalfHeight);
                    aux += aDatos;
                }

                // Series pens are thinned by the Y scale so the polylines keep their nominal width
                // on screen.
                foreach(Pen serie in this._seriePens)
                    serie.Width /= _scaleY;

                // Consecutive points are joined, so a series with a single point draws no line.
                for (j = 0; j < this._pVertexPosition.Length; j++)
                    for (int i = 1; i < this._pVertexPosition[j].Length; i++)
                        graph.DrawLine(this._seriePens[j],
                            _pVertexPosition[j][i - 1].X, _pVertexPosition[j][i - 1].Y,
                            _pVertexPosition[j][i].X, _pVertexPosition[j][i].Y);
                // Passing _scaleY sizes the chainage line's pen the same way as the other pens.
                DrawRefLine(graph, originPlace, _scaleY);

                // Vertices and anchors are overwritten with device pixels through the full current
                // transform, so the world values are lost. The rotation loop that follows measures
                // slopes in these pixels, and 57.29578 turns Math.Atan's radians into degrees: a
                // segment rising 10 pixels over 10 gives -45, which tilts the text to follow it.
                // Only labelled series get rotations, and the last point keeps 0.
                for (j = 0; j < this._pVertexPosition.Length; j++)
                {
                    TransformPoints(graph, CoordinateSpace.Device, CoordinateSpace.World, _pLabelPositions[j]);
                    TransformPoints(graph, CoordinateSpace.Device, CoordinateSpace.World, _pVertexPosition[j]);
                }

                //Las rotaciones
                for (int i = 0; i < _labelRotations.Length; i++)
                {
                    //Si hay labels en la serie en concreto...
                    if (this._hasLabels[i])
                        for (int k = 1; k < _labelRotations[i].Length; k++)
                        {
                            //Rotación en la dirección 'general'
                            _labelRotations[i][k - 1] =
                                57.29578f * (float)Math.Atan(
                                (_pVertexPosition[i][k].Y - _pVertexPosition[i][k - 1].Y) /
                                (_pVertexPosition[i][k].X - _pVertexPosition[i][k - 1].X));
                        }                    
                }


                //Al terminar hay que dejarlo todo como en el inicio...
                graph.Restore(_gs);
                // After restoring the saved state, the clip is widened back to the untrimmed
                // bounds so the numbers can be drawn in the left margin.
                graph.SetClip(_oldClipRectangle);
                Font tfont = new Font("Verdana", _textHeight);

                // Each margin number sits at dim2, the middle of the plot area, minus its centred
                // value times _scaleY, which matches its gridline: aux 35 with a midpoint of 30
                // and 4 pixels per unit lands 20 pixels above the middle.
                aux = (int)saveNum;

                //Y bordes con valores en la altura (vertical).
                while (aux >= this._minY)
                {
                    string ascII = aux.ToString();
                    graph.DrawString(ascII, tfont, new SolidBrush(this._refColor),
                        new PointF(_clipRectangle.X, 
                            dim2-((float)aux-yHalfHeight)*_scaleY),
                        LatestXFormat);
                    aux -= aDatos;
                }

                // Starts one step up, so the start value drawn by the downward walk is not
                // repeated.
                aux = (int)saveNum + aDatos;
                while (aux <= this._maxY)
                {
                    string ascII = aux.ToString();
                    graph.DrawString(ascII, tfont, new SolidBrush(this._refColor),
                        new PointF(_clipRectangle.X,
                            dim2 - ((float)aux-yHalfHeight) * _scaleY),
                        LatestXFormat);
                    aux += aDatos;
                }
                //Devolvemos las coordenadas a como estaban.
                graph.Restore(_gs);
                // Returns to untransformed pixel space with the trimmed clip, where the device
                // coordinates computed above are used directly.
                graph.SetClip(_clipRectangle);

                //Los labels.
                if (this._chartSubType == CDChartSubType.Desc)
                {
                    //Calculo de opciones para utilizar las opciones de vrXA
                    //cada label tendrá una StringFormat propia con sus opciones.
                    if (_rotateLabels && Serie.Count == 2)
                    {
                        //Determinar puntos máximos.
                        int valorMaximo = 0;
                        // Only for two series with rotated labels: alignment rows are as long as
                        // the longer series and default to Far, and points at the same index are
                        // then compared in device pixels.
                        for (int i = 0; i < _pVertexPosition.Length; i++)
                            if (_pVertexPosition[i].Length > valorMaximo)
                                valorMaximo = _pVertexPosition[i].Length;
                        //Inicializar config.
                        for (int i = 0; i < vrXA.Length; i++)
                        {
                            vrXA[i] = new StringAlignment[valorMaximo];
                            for (int k = 0; k < vrXA[i].Length; k++)
                                vrXA[i][k] = StringAlignment.Far;
                        }
                        //Determinar propiedades del cartel para que nunca se solape.
                        for (int i = 0; i < valorMaximo; i++)
                        {
                            /* REGLAS GENERALES:
                             * 1) Solo tomamos en cuenta las series con Labels.
                             * 2) Solo toma en cuenta lo que hay continuadamente.
                             * 3) Prioridades de layout:
                             *      a) Colocar debajo de tu serie los carteles de la serie superior.
                             *      b) Colocar uno arriba y otro debajo si están en el mismo lado.
                             */
                            if (i < _pVertexPosition[0].Length && i < _pVertexPosition[1].Length)
                            {
                                // When both series share an X pixel, the one higher on screen
                                // (smaller device Y) gets Near and the other Far, so under the -90
                                // rotation their labels extend away from each other instead of
                                // overlapping.
                                if (_pVertexPosition[0][i].X == _pVertexPosition[1][i].X)
                                {   //Mismo posición x.
                                    if (_pVertexPosition[0][i].Y < _pVertexPosition[1][i].Y)
                                    {
                                        vrXA[1][i] = StringAlignment.Far;
                                        vrXA[0][i] = StringAlignment.Near;
                                    }
                                    else
                                    {
                                        vrXA[0][i] = StringAlignment.Far;
                                        vrXA[1][i] = StringAlignment.Near;
                                    }
                                }
                                else
                                {   //Posiciones diferentes.
                                    // Otherwise each label is aligned by its own device Y: Far
                                    // when it is positive, Near when it is zero or negative.
                                    if (_pVertexPosition[0][i].Y > 0)
                                        vrXA[0][i] = StringAlignment.Far;
                                    else vrXA[0][i] = StringAlignment.Near;
                                    if (_pVertexPosition[1][i].Y > 0)
                                        vrXA[1][i] = StringAlignment.Far;
                                    else vrXA[1][i] = StringAlignment.Near;
                                }
                            }
                        }
                    }

                    for (j = 0; j < _pVertexPosition.Length; j++)
                        for (int i = 0; i < _pVertexPosition[j].Length; i++)
                        {
                            // Each label gets its own saved state, so the translate and rotate
                            // below affect that label only.
                            GraphicsState saveState = graph.Save();

                            // Labels with a rotation centre vertically on their anchor; flat
                            // labels and unlabelled series use Far, which puts the text's bottom
                            // at the anchor so the text sits above it.
                            if (_hasLabels[j])
                            {
                                if (_labelRotations[j][i] != 0)
                                {
                                    XFormat.LineAlignment = StringAlignment.Center;
                                }
                                else
                                {
                                    XFormat.LineAlignment = StringAlignment.Far;
                                }
                            }
                            else XFormat.LineAlignment = StringAlignment.Far;

                            // The measured height feeds the top-edge test below.
                            var resultSize = graph.MeasureString(_labelsText[j][i],
                                labelFont);
                            graph.TranslateTransform(_pLabelPositions[j][i].X,
                                _pLabelPositions[j][i].Y);
                            // With _rotateLabels every label reads upward; otherwise it follows
                            // its segment's slope.
                            if (_rotateLabels)
                                graph.RotateTransform(-90);
                            else
                                graph.RotateTransform(_labelRotations[j][i]);

                            // A copy keeps per-label changes out of XFormat for the labels that
                            // follow.
                            StringFormat tmpXFormat = new StringFormat(XFormat);

                            // A flat, unrotated label that would cross the plot's top edge is
                            // drawn below its anchor instead (LineAlignment Near).
                            if (_pLabelPositions[j][i].Y-resultSize.Height < this._clipRectangle.Top &&
                                this._labelRotations[j][i] == 0 && !this._rotateLabels)
                            {
                                tmpXFormat.LineAlignment = StringAlignment.Near;
                                graph.DrawString(_labelsText[j][i], labelFont,
                                new SolidBrush(_textColor), new PointF(0, 0), tmpXFormat);
                            }
                            else
                            {
                                // Alignment rows exist only after the two-series rotated layout
                                // above.
                                if (vrXA[j] != null)
                                    tmpXFormat.Alignment = vrXA[j][i];
                                graph.DrawString(_labelsText[j][i], labelFont,
                                new SolidBrush(_textColor), new PointF(0, 0), tmpXFormat);
                            }
                            

                            // Drops this label's translation and rotation before the next label.
                            graph.Restore(saveState);
                        }
                }

            }
            //Todo terminado, y devolvemos el estado.
            graph.Restore(_gs);
        }

        /// <summary>
        /// Creates an <see cref="System.Text.StringBuilder"/> for the tooltip context.
        /// </summary>
        public override bool ToolTipMessage(StringBuilder message, System.Drawing.Point mouseLocation)
        {
            // Only positions inside the trimmed plot area produce text; elsewhere an empty string
            // is appended.
            if (this._clipRectangle.Contains(mouseLocation))
            {
                if (message != null)
                {
                    // Y is read back as if the data fills the middle 80% of the height, with _minY
                    // at the bottom of that band. For a height of 250 the gap is 25 pixels, so a
                    // mouse 125 pixels above the area's bottom is 100 pixels into the band; with
                    // _scaleY 4 and _minY 10 that gives 35.
                    float mipix = _clipRectangle.Height * 0.8f;
                    float pix = (_clipRectangle.Height - mipix) / 2;
                    float posy = _clipRectangle.Y + _clipRectangle.Height - pix - mouseLocation.Y;
                    float yvalue = (float)_minY + (posy / _scaleY);
                    // X uses the same inversion as the base MousePosition.
                    float xvalue = (mouseLocation.X - _clipRectangle.X) / this._scaleX;
                    if (_procMatrix != null)
                    {
                        xvalue = xvalue / _procMatrix.Elements[0];
                        xvalue = xvalue - _procMatrix.OffsetX / _procMatrix.Elements[0];
                    }
                    // Both values are formatted with two decimals, whatever NumDecimals is.
                    if (this._hasVerticalTooltipPosition)
                    {
                        message.Append(xvalue.ToString("N2") + " - " + yvalue.ToString("N2"));
                    }
                    else
                    {
                        message.Append(xvalue.ToString("N2"));
                    }
                }
            }
            else
            {
                if (message != null)
                    message.Append("");
            }
            // Always reports success, even when nothing was appended.
            return true;
        }

        #endregion
        #region Procedure Methods
        /// <summary>
        /// Prepares the information required by the <see cref="CADDraw"/> and <see cref="GDIDraw"/> methods.
        /// </summary>
        public override void PrepareData()
        { }
        #endregion
    }

}
