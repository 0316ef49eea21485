/*
 * Holds the shared state and coordinate mapping for a chart drawn along chainage. Assigning a
 * procedure copies its series, sets _lenght to the widest X span of any series and then runs the
 * PrepareData hook. A subclass's GDIDraw calls ModifyDrawArea first: it trims a left margin, saves
 * the graphics state into _gs, maps chainage onto the clip width through _scaleX and _procMatrix,
 * and records the visible window in _iniProg and _endProg. MultiplyMatrix, TranslateX, OriginX and
 * LastProg edit _procMatrix to zoom and pan, and MousePosition inverts the same mapping to turn a
 * pixel back into a chainage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart
{
    /// <summary>
    /// Base class for the procedure charts
    /// </summary>
    public class ChartProcedure : IDrawableObject
    {

        #region Attributes

        /// <summary>
        /// Code for the type of procedure that is going to be drawn.
        /// </summary>
        protected ProcedureCode _procedureCode = ProcedureCode.GenericProcedure;

        /// <summary>
        /// Cuadrado de dibujo para el procedimiento
        /// </summary>
        protected System.Drawing.RectangleF _clipRectangle = new System.Drawing.RectangleF();
        /// <summary>
        /// Cuadrado de dibujo antes de afinarse con el perfil longitudinal
        /// </summary>
        protected System.Drawing.RectangleF _oldClipRectangle = new System.Drawing.RectangleF();
        /// <summary>
        /// Posición del punto kilometrico de referencia
        /// </summary>
        protected float _refProg = -10;

        /// <summary>
        /// Text, horizontal reference line and vertical chainage line colours, all black unless
        /// set.
        /// </summary>
        protected System.Drawing.Color _textColor = System.Drawing.Color.Black;
        protected System.Drawing.Color _refColor = System.Drawing.Color.Black;
        protected System.Drawing.Color _progLineColor = System.Drawing.Color.Black;

        /// <summary>
        /// _textHeight is the font size subclasses use for labels; _numDecimals builds the "N"
        /// format for Y-value labels, so with 2 a value of 12.3456 prints as 12.35.
        /// </summary>
        protected float _textHeight = 6f;
        protected int _numDecimals = 2;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the procedure contained in this component.
        /// </summary>
        public IProcedure IProc
        { get { return _iProc; } set { _iProc = value; LoadProcedureData(); } }
        /// <summary>
        /// Gets or sets the Matrix with the current transformations.
        /// </summary>
        public System.Drawing.Drawing2D.Matrix ProcMatrix
        { get { return _procMatrix; } set { _procMatrix = value; } }
        /// <summary>
        /// Gets or sets the series of the procedure.
        /// </summary>
        public List<ISerie> Serie
        { get { return _serie; } set { _serie = value; } }
        /// <summary>
        /// Gets or sets the subtype of the chart
        /// </summary>
        public CDChartSubType ChartSubType
        {
            get { return this._chartSubType; }
            set { _chartSubType = value; }
        }
        /// <summary>
        /// Gets or sets the type of the chart
        /// </summary>
        public CDChartType ChartType
        {
            get { return this._chartType; }
            set { _chartType = value; }
        }

        public ProcedureCode ProcedureCode
        {
            get { return _procedureCode; }
            set { _procedureCode = value; }
        }


        /// <summary>
        /// Gets or sets the chainage of the reference point.
        /// </summary>
        public float RefProg
        { get { return _refProg; } set { _refProg = value; } }
        /// <summary>
        /// Gets or sets the initial chainage of te procedure.
        /// </summary>
        public float IniProg
        { get { return _iniProg; } set { _iniProg = value; } }
        /// <summary>
        /// Gets or sets the last chainage of the procedure.
        /// </summary>
        public float EndProg
        { get { return _endProg; } set { _endProg = value; } }
        /// <summary>
        /// Gets or sets the color for the text created in the chart.
        /// </summary>
        public System.Drawing.Color TextColor
        { get { return _textColor; } set { _textColor = value; } }

        /// <summary>
        /// Gets or sets the color for the chart's reference line.
        /// </summary>
        public System.Drawing.Color RefColor
        { get { return _refColor; } set { _refColor = value; } }

        /// <summary>
        /// Gets or sets the color for the procedure position line.
        /// </summary>
        public System.Drawing.Color ProgLineColor
        { get { return _progLineColor; } set { _progLineColor = value; } }

        /// <summary>
        /// Gets or sets the chart's text height.
        /// </summary>
        public float TextHeight
        { get { return _textHeight; } set { _textHeight = value; } }

        /// <summary>
        /// Gets or sets the number of decimals for the labels.
        /// </summary>
        public int NumDecimals
        { get { return _numDecimals; } set { _numDecimals = value; } }

        #endregion
        #region Constructors
        /// <summary>
        /// Base class constructor
        /// </summary>
        public ChartProcedure()
        {

        }

        /// <summary>
        /// Builds the <see ref="ChartProcedure"/> instance using an <see ref="IProcedure"/> instance.
        /// </summary>
        public ChartProcedure(IProcedure iProc)
        {
            // Assigns the field instead of the IProc property, because the property setter would
            // also call LoadProcedureData and the data would load twice.
            this._iProc = iProc;
            LoadProcedureData();
        }


        #endregion
        #region IDrawableObject Members
        /// <summary>
        /// Implementar en los hijos
        /// </summary>
        public virtual void CADDraw()
        {
            // The base version always throws, so every concrete chart must override both draw
            // methods.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// PolylineChartProcedure overrides this by calling ModifyDrawArea first and restoring _gs
        /// at the end; the base version always throws.
        /// </summary>
        public virtual void GDIDraw(System.Drawing.Graphics graph)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
        #region Metodos Protected

        /// <summary>
        /// Sets the world transform: X in chainage units scaled to fill the trimmed width, Y
        /// flipped so larger values draw higher, and the origin at the left edge and at the bottom
        /// or vertical middle (Top leaves it at the top-left corner). Fills _scaleX, _visibleX,
        /// _iniProg and _endProg, which the pan, zoom, mouse and tooltip methods read later.
        /// </summary>
        protected void ModifyDrawArea(System.Drawing.Graphics graph, VerticalOrigin yPos)
        {
            // The untrimmed bounds are kept so a subclass can restore the full clip and draw in
            // the left margin, as the polyline chart does for its axis numbers.
            _clipRectangle = graph.ClipBounds; _oldClipRectangle = _clipRectangle;

            // Reserves 5% of the width as a left margin, truncated to whole pixels: a 400-pixel
            // clip gives 20, leaving X from 20 to 400 for the plot; 410 * 0.05 = 20.5 also gives
            // 20.
            int leftMargin = (int)(_clipRectangle.Width * 0.05f);
            _clipRectangle.Width -= leftMargin;
            _clipRectangle.X += leftMargin;
            graph.SetClip(_clipRectangle);
            // Saved after clipping but before any transform, so restoring _gs later drops the
            // translation, scale and procedure matrix while keeping the trimmed clip.
            _gs = graph.Save();
            if (yPos == VerticalOrigin.Bottom)
                graph.TranslateTransform(_clipRectangle.X,
                    _clipRectangle.Y + _clipRectangle.Height);
            else if (yPos == VerticalOrigin.Middle)
                graph.TranslateTransform(_clipRectangle.X,
                    _clipRectangle.Y + _clipRectangle.Height / 2f);

            // Pixels per chainage unit: a 380-pixel plot over a procedure of length 1900 gives
            // _scaleX = 0.2.
            _scaleX = _clipRectangle.Width / (float)this._lenght;

            // A procedure with no data has length 0 and an infinite scale, which libgdiplus refuses.
            if (_scaleX < 0.001 || float.IsInfinity(_scaleX)) return;
            // The -1 Y scale flips the axis so data values grow upward on screen.
            graph.ScaleTransform(_scaleX, -1);

            // Multiply prepends _procMatrix, so its offset and X scale act in chainage units
            // before the pixel scaling.
            if (_procMatrix != null)
            {
                System.Drawing.Drawing2D.Matrix tmpMatrix =
                    graph.Transform.Clone();
                tmpMatrix.Multiply(_procMatrix);
                graph.Transform = tmpMatrix.Clone();
            }

            // Elements[0] is the combined X scale in pixels per unit, so this is how many chainage
            // units fit across the plot: with _scaleX 0.2 and a matrix X scale of 2 it is 380 /
            // 0.4 = 950.
            _visibleX = _clipRectangle.Width / graph.Transform.Elements[0];

            // The window starts at the chainage that the matrix maps to zero: OffsetX -200 with X
            // scale 2 gives _iniProg 100, and with _visibleX 950 the window ends at 1050.
            if (_procMatrix != null)
                _iniProg = -_procMatrix.OffsetX / _procMatrix.Elements[0];
            else _iniProg = 0;
            _endProg = _iniProg + _visibleX;
        }

        /// <summary>
        /// It will draw the line wich represents the procedure's position in the chart.
        /// </summary>
        protected void DrawRefLine(System.Drawing.Graphics graph, VerticalOrigin vo, float scale)
        {
            // The pen width is divided by the scale the caller passes, to offset the scale
            // transform the caller applied.
            System.Drawing.Pen refLinePen = new System.Drawing.Pen(_progLineColor);
            refLinePen.Width /= scale;

            // The span depends on where ModifyDrawArea put the origin: the full height up from it
            // for Bottom, half the height on either side for Middle; Top lists the same two end
            // points in the reverse order.
            switch (vo)
            {
                case VerticalOrigin.Bottom:
                    graph.DrawLine(refLinePen, _refProg, 0, _refProg, _clipRectangle.Height);
                    break;
                case VerticalOrigin.Middle:
                    graph.DrawLine(refLinePen, _refProg, -_clipRectangle.Height / 2f, _refProg, _clipRectangle.Height / 2f);
                    break;
                case VerticalOrigin.Top:
                    graph.DrawLine(refLinePen, _refProg, _clipRectangle.Height, _refProg, 0);
                    break;
            }
        }

        /// <summary>
        /// Graphics.TransformPoints between World and Device, which libgdiplus (Mono) leaves
        /// undone: with the identity page transform the world matrix maps the points.
        /// </summary>
        protected static void TransformPoints(System.Drawing.Graphics graph, System.Drawing.Drawing2D.CoordinateSpace destSpace, System.Drawing.Drawing2D.CoordinateSpace srcSpace, System.Drawing.PointF[] points)
        {
            // Graphics.Transform returns a copy of the world matrix, which the using block
            // disposes. It is inverted only when mapping to World, any other destSpace uses the
            // forward matrix, and the points are overwritten in place.
            using (System.Drawing.Drawing2D.Matrix m = graph.Transform)
            {
                if (destSpace == System.Drawing.Drawing2D.CoordinateSpace.World)
                    m.Invert();
                m.TransformPoints(points);
            }
        }

        #endregion

        #region Miscelaneous
        /// <summary>
        /// Opciones para indefinir referencia vertical de dibujado.
        /// </summary>
        protected enum VerticalOrigin { Top, Middle, Bottom }

        #endregion
        #region Operaciones sobre procedimientos
        /// <summary>
        /// Multiplica la matriz actual de transformaciones por la que llega.
        /// </summary>
        /// <param name="m">Matriz con la que multiplicar.</param>
        public virtual void MultiplyMatrix(System.Drawing.Drawing2D.Matrix m)
        {
            // The first matrix is stored as given, by reference. After that only the incoming X
            // scale is used: the stored matrix is scaled to reach it, so a stored 2 and an
            // incoming 3 give Scale(1.5, 1) and an X scale of 3; the offset and Y scale of m are
            // ignored and the stored offset is unchanged.
            if (ProcMatrix == null)
                ProcMatrix = m;
            else
                ProcMatrix.Scale(m.Elements[0] / ProcMatrix.Elements[0], 1);

            // Refreshes the visible width for the new X scale; ModifyDrawArea recomputes it on the
            // next draw.
            _visibleX = _clipRectangle.Width / ProcMatrix.Elements[0];
        }

        /// <summary>
        /// Translade acumulado al procedimiento.
        /// </summary>
        /// <param name="val">Valor del desplazamiento.</param>
        /// <returns>True si se ha podido realizar la operación.</returns>
        public virtual bool TranslateX(double val)
        {
            bool result = false;
            if (ProcMatrix == null)
                ProcMatrix = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, 0, 0);

            // val is in pixels. Dividing it by the matrix X scale times _scaleX turns it into
            // chainage, and Translate prepends, so the shift acts before the matrix scale: with
            // _scaleX 0.2 and X scale 2, val 40 moves 100 units and OffsetX changes by 200.
            ProcMatrix.Translate((float)val / (ProcMatrix.Elements[0] * _scaleX), 0);
            // The operation never fails, so the result is always true.
            result = true;
            return result;
        }

        /// <summary>
        /// Position the procedure in an absolute value
        /// </summary>
        /// <param name="val">New value for the first progressive</param>
        /// <returns>True if ok.</returns>
        public virtual bool OriginX(double val)
        {
            bool result = true;
            if (ProcMatrix == null)
                ProcMatrix = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, 0, 0);

            // ox is the current offset in chainage units. Translating by -val - ox in prepend
            // order makes OffsetX / Elements[0] equal -val, so the window starts at val: with X
            // scale 2 and OffsetX -200, ox is -100; val 300 translates by -200, OffsetX becomes
            // -600 and _iniProg becomes 300.
            float ox = ProcMatrix.OffsetX / ProcMatrix.Elements[0];
            float newValue = (float)(-val);
            ProcMatrix.Translate(newValue-ox, 0);

            // _endProg relies on the _visibleX from the last draw or zoom.
            this._iniProg = -ProcMatrix.OffsetX / ProcMatrix.Elements[0];
            this._endProg = _iniProg + _visibleX;

            return result;
        }

        /// <summary>
        /// Position the procedure in an absolute value
        /// </summary>
        /// <param name="val">New value for the last progressive</param>
        /// <returns>True if ok.</returns>
        public virtual bool LastProg(double val)
        {
            bool result = true;
            if (ProcMatrix == null)
                ProcMatrix = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, 0, 0);

            // moveBy is the gap between the current end and val, applied in chainage units because
            // Translate prepends; _iniProg moves by the same amount the other way. With _endProg
            // 1050 and val 1000, moveBy is 50, _iniProg drops by 50 and _endProg becomes 1000.
            float moveBy = this._endProg - (float)val;
            ProcMatrix.Translate(moveBy, 0);
            _iniProg -= moveBy;
            _endProg = _iniProg + _visibleX;
            return result;
        }

        public virtual bool ToolTipMessage(StringBuilder message, System.Drawing.Point mouseLocation)
        {
            // The base version adds nothing and always reports success.
            message.Append("");
            return true;
        }

        /// <summary>
        /// Inverts the ModifyDrawArea mapping: the pixel offset from the plot's left edge divided
        /// by _scaleX, then the matrix X scale and offset undone. With _scaleX 0.2, X scale 2 and
        /// OffsetX -200, a mouse 80 pixels right of the edge gives 400, then 200, then 300. Outside
        /// the clip the position stays 0, and the result is always true.
        /// </summary>
        public virtual bool MousePosition(out double position, System.Drawing.Point mouseLocation)
        {
            position = 0;
            if (_clipRectangle.Contains(mouseLocation))
            {
                position = (mouseLocation.X - _clipRectangle.X) / this._scaleX;
                if (_procMatrix != null)
                {
                    position = position / _procMatrix.Elements[0];
                    position = position - _procMatrix.OffsetX / _procMatrix.Elements[0];
                }
            }
            return true;
        }

        #endregion

        #region Members
        /// <summary>
        /// Stores the <see cref="CDChartType"/> parameter.
        /// </summary>
        protected CDChartType _chartType;
        /// <summary>
        /// Stores the <see cref="CDChartSubType"/> parameter.
        /// </summary>
        protected CDChartSubType _chartSubType;
        /// <summary>
        /// Stores the <see cref="GraphicsState"/> parameter.
        /// </summary>
        protected System.Drawing.Drawing2D.GraphicsState _gs;
        /// <summary>
        /// Ratio del pixel real por cada unidad.
        /// </summary>
        protected float _scaleX;

        /// <summary>
        /// Length of the procedure
        /// </summary>
        protected double _lenght = 0;
        /// <summary>
        /// Valor de la posición actual del procedimiento dentro de la gráfica.
        /// </summary>
        protected float _visibleX;

        /// <summary>
        /// Inicio y Final del procedimiento
        /// </summary>
        protected float _iniProg;
        /// <summary>
        /// The end of the visible chainage window; ModifyDrawArea, OriginX and LastProg keep it
        /// equal to _iniProg + _visibleX.
        /// </summary>
        protected float _endProg;
        /// <summary>
        /// Almacena la asociacion con el procedimiento.
        /// </summary>
        private IProcedure _iProc;
        /// <summary>
        /// Matriz de transformación para dibujar el proc
        /// </summary>
        protected System.Drawing.Drawing2D.Matrix _procMatrix;
        /// <summary>
        /// LoadProcedureData fills this from the procedure; replacing it through the Serie property
        /// does not recompute _lenght.
        /// </summary>
        private List<ISerie> _serie;

        #endregion

        #region Procedure Methods
        /// <summary>
        /// Loads the <see cref="System.Collections.Generic.List{T}"/> with the <see cref="ISerie"/> instances and computes the procedure's length.
        /// </summary>
        private void LoadProcedureData()
        {
            // A null procedure loads nothing, so the series and the length keep their previous
            // values.
            if (this.IProc == null) return;
            //Cargamos el ciclo para tener las series.
            ArrayList tmpList = IProc.getData();
            // Each entry of the procedure's list is cast to ISerie by the foreach; an entry of
            // another type throws InvalidCastException.
            _serie = new List<ISerie>();
            foreach (ISerie serie in tmpList)
                _serie.Add(serie);

            // _lenght becomes the largest X span of any single series, and the series are not
            // aligned to a common start: X values 100, 150, 400 give 300, a second series 0, 250
            // gives 250, so the result is 300.
            this._lenght = 0;
            //Ciclo donde se cargan los datos iniciales y finales.
            if (this._serie != null)
            {
                foreach (ISerie serie in _serie)
                {
                    ArrayList data = serie.getData();
                    List<IDataPoint> aDatos = new List<IDataPoint>();
                    foreach (IDataPoint d in data)
                        aDatos.Add(d);
                    double xmin = 0;
                    bool first = true;
                    foreach (IDataPoint p in aDatos)
                    {
                        double xvalue = p.XValue;
                        // Points with exactly this X are skipped; they neither set xmin nor extend
                        // the length.
                        if (xvalue == 999999999d) continue;
                        if (first)
                        {
                            xmin = xvalue;
                            first = false;
                        }
                        // xmin is the first accepted point rather than the smallest X, so a point
                        // lying left of it never adds length.
                        if (xvalue - xmin > this._lenght) this._lenght = xvalue - xmin;
                    }
                }
            }
            // Runs the subclass hook once the series and the length are ready.
            PrepareData();
        }
        /// <summary>
        /// Prepares the information required by the <see cref="CADDraw"/> and <see cref="GDIDraw"/> methods.
        /// </summary>
        public virtual void PrepareData()
        {
        }
        #endregion

    }

}
