using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Quatania.CDChart
{
	/// <summary>
	/// Classe che rappresenta una banda
	/// </summary>
	public class Band : IBand
	{
        /// <summary>
        /// Height, decimals, text height and position are kept here and reached either through the
        /// properties or through GetDato/SetDato keyed by BAND_DATA.
        /// </summary>
        private double _bandHeight;
        private double _bandLength;
        private int _decimals;
        private string _description;
        private bool _isActive;
        private int _position;
        /// <summary>
        /// Progressive range cached from the procedure after every draw or transform; it is zero
        /// until one of those runs.
        /// </summary>
        private float _iniProg;
        private float _endProg;
        private ChartProcedure _procedure;
        private double _textHeight;
        private Legend _legend;
        private int _type;
        private string _bandName;

        /// <summary>
        /// Colours are kept even with no procedure or legend yet, but only the setter copies them
        /// across, so a procedure set later does not receive them.
        /// </summary>
        private Color _gridColor = Color.Black;
        private Color _textColor = Color.Black;
        private Color _refColor = Color.Black;
        private Color _legendColor = Color.Black;
        private Rectangle _bandRect = new Rectangle();
	    /// <summary>
	    /// The unshrunk clip area of the last draw; mouse hit tests use this one, not the narrowed
	    /// frame rectangle.
	    /// </summary>
	    private Rectangle _bandSaveRect = new Rectangle();
        private Color _progLineColor = Color.Black;

        /// <summary>
        /// L'altezza della banda
        /// </summary>
        public double BandHeight
        {
            get { return _bandHeight; }
            set { _bandHeight = value; }
        }

        /// <summary>
        /// La lunghezza della banda
        /// </summary>
        public double BandLength
        {
            get { return _bandLength; }
            set { _bandLength = value; }
        }

        /// <summary>
        /// Il numero di decimali
        /// </summary>
        public int Decimals
        {
            get { return _decimals; }
            set { _decimals = value; }
        }

        /// <summary>
        /// La descrizione della banda
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Indica se la banda è attiva
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// La posizione della banda
        /// </summary>
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// La procedura della banda
        /// </summary>
        public ChartProcedure Procedure
        {
            get { return _procedure; }
            set { _procedure = value; }
        }

        /// <summary>
        /// L'altezza del testo
        /// </summary>
        public double TextHeight
        {
            get { return _textHeight; }
            set
            {
                // The text height is forwarded to the procedure only if one is already attached;
                // SetProcedure covers the reverse order.
                _textHeight = value;
                if(_procedure != null)
                {
                    _procedure.TextHeight = (float)_textHeight;
                }
            }
        }

        /// <summary>
        /// La legenda della banda
        /// </summary>
        public Legend Legend
        {
            get { return _legend; }
            set { _legend = value; }
        }

        /// <summary>
        /// Il tipo della banda
        /// </summary>
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Il nome della banda
        /// </summary>
        public string BandName
        {
            get { return _bandName; }
            set { _bandName = value; }
        }
		
		/// <summary>
		/// Costruttore
		/// </summary>
		public Band() : this("", "") { }
      
        /// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="bandName">Il nome della banda</param>
		/// <param name="procname">Il nome della procedura</param>
        public Band(string procname, string bandName)
		{
			// The procedure name is not used here; the procedure is attached later through
			// SetProcedure.
			_bandName = bandName;
			_bandHeight = 0.0;
            _decimals = 0;
            _description = "";
            _isActive = true;
            // Position defaults to 1, the same default the style loader uses when a position
            // cannot be parsed.
            _position = 1;
            _textHeight = 0.0;
            _type = 0;
        }

		/// <summary>
		/// Distruttore
		/// </summary>
		~Band() { }

        public virtual void Dispose()
        {
        }

		/// <summary>
		/// Il metodo GetDato
		/// </summary>
		/// <param name="dato">Il dato da ritornare</param>
        /// <returns></returns>
        public bool GetDato(ChartDataType dato)
        {
            // Always true, also for keys with no case such as CHART_TYPE, which leave the dato
            // unchanged.
            bool result = true;
            switch (dato.Type)
            {
                case (int)BAND_DATA.BAND_HEIGHT:
                    dato.RealVal = BandHeight;
                    break;
                case (int)BAND_DATA.DECIMALS:
                    dato.IntVal = Decimals;
                    break;
                case (int)BAND_DATA.DESCRIPTION:
                    dato.Text = Description;
                    break;
                case (int)BAND_DATA.IS_ACTIVE:
                    dato.BooleanVal = IsActive;
                    break;
                case (int)BAND_DATA.POSITION:
                    dato.IntVal = Position;
                    break;
                case (int)BAND_DATA.TEXT_HEIGHT:
                    dato.RealVal = TextHeight;
                    break;
                case (int)BAND_DATA.NAME:
                    dato.Text = BandName;
                    break;
            }
            return result;
        }

		/// <summary>
		/// Il metodo SetDato
		/// </summary>
		/// <param name="dato">Il dato da impostare</param>
        /// <returns></returns>
        public bool SetDato(ChartDataType dato)
        {
            // Always true; unhandled keys such as CHART_TYPE are ignored silently.
            bool result = true;
            switch(dato.Type)
            {
                case (int)BAND_DATA.BAND_HEIGHT:
                    BandHeight = dato.RealVal;
                    break;
                case (int)BAND_DATA.DECIMALS:
                    Decimals = dato.IntVal;
                    break;
                case (int)BAND_DATA.DESCRIPTION:
                    Description = dato.Text;
                    break;
                case (int)BAND_DATA.IS_ACTIVE:
                    IsActive = dato.BooleanVal;
                    break;
                case (int)BAND_DATA.POSITION:
                    Position = dato.IntVal;
                    break;
                case (int)BAND_DATA.TEXT_HEIGHT:
                    TextHeight = dato.RealVal;
                    break;
                case (int)BAND_DATA.NAME:
                    BandName = dato.Text;
                    break;
            }
            return result;
		}

		/// <summary>
		/// Il metodo GetProcedure
		/// </summary>
		/// <returns>La procedura</returns>
        public ChartProcedure GetProcedure()
        {
            return Procedure;
        }

		/// <summary>
		/// Il metodo SetProcedure
		/// </summary>
		/// <param name="procedure">La procedura da impostare</param>
        public void SetProcedure(ChartProcedure procedure)
        {
            Procedure = procedure;
            // A zero text height is taken as unset, so the procedure keeps its own value.
            if(TextHeight != 0)
                procedure.TextHeight = (float)TextHeight;
        }

		/// <summary>
		/// Il metodo SetLegend
		/// </summary>
		/// <param name="legend">Lalegenda da impostare</param>
        public void SetLegend(Legend legend)
        {
            Legend = legend;
        }

		/// <summary>
		/// Il metodo SetGridColor
		/// </summary>
		/// <param name="col">Il colore da impostare</param>
        public void SetGridColor(Color col)
        {
            _gridColor = col;
        }

		/// <summary>
		/// Il metodo SetTextColor
		/// </summary>
		/// <param name="col">Il colore da impostare</param>
        public void SetTextColor(Color col)
        {
            _textColor = col;
            if(_procedure != null)
            {
                _procedure.TextColor = _textColor;
            }
        }

		/// <summary>
		/// Il metodo SetRefColor
		/// </summary>
		/// <param name="col">Il colore da impostare</param>
        public void SetRefColor(Color col)
        {
            _refColor = col;
            if(_procedure != null)
            {
                _procedure.RefColor = _refColor;
            }
        }

        /// <summary>
        /// Il metodo SetProgLineColor
        /// </summary>
        /// <param name="col">Il colore da impostare</param>
        public void SetProgLineColor(Color col)
        {
            _progLineColor = col;
            if(_procedure != null)
            {
                _procedure.ProgLineColor = _progLineColor;
            }
        }

		/// <summary>
		/// Il metodo SetLegendColor
		/// </summary>
		/// <param name="col">Il colore da impostare</param>
		public void SetLegendColor(Color col)
        {
            _legendColor = col;
            if(_legend != null)
            {
                _legend.Color = _legendColor;
            }
        }

		/// <summary>
		/// Il metodo GetIniProg
		/// </summary>
		/// <returns></returns>
		public float GetIniProg()
		{
			return _iniProg;
		}

		/// <summary>
		/// Il metodo GetEndProg
		/// </summary>
		/// <returns></returns>
		public float GetEndProg()
		{
			return _endProg;
		}

		/// <summary>
		/// Il metodo CADDraw
		/// </summary>
		public void CADDraw()
		{
		}

		/// <summary>
		/// Il metodo GDIDraw
		/// </summary>
		/// <param name="graph">L'oggetto Graphics su cui disegnare</param>
		public void GDIDraw(Graphics graph)
		{
            // The band takes the current clip bounds of the Graphics as its area, so the caller
            // must clip to the band before calling.
            _bandRect = new Rectangle((int)graph.ClipBounds.X, (int)graph.ClipBounds.Y, (int)graph.ClipBounds.Width, (int)graph.ClipBounds.Height);
            _bandSaveRect = new Rectangle((int)graph.ClipBounds.X, (int)graph.ClipBounds.Y, (int)graph.ClipBounds.Width, (int)graph.ClipBounds.Height);
            // The decimals must reach the procedure before it draws. A null procedure throws here.
            _procedure.NumDecimals = _decimals;
            // The frame loses 5% of the width on the left, leaving room for the band label. For
            // example, width 400 gives offset 20, frame from X+20 with width 380.
            int offset = (int)(_bandRect.Width * 0.05f);
            _bandRect.Width -= offset;
            _bandRect.X += offset;
            _procedure.GDIDraw(graph);

            graph.DrawRectangle(new Pen(_gridColor), _bandRect.X, _bandRect.Y, _bandRect.Width, _bandRect.Height);
            // Clears the caller's clip, so the next band or legend is not limited to this band's
            // area.
            graph.ResetClip();
            
            // Read after drawing, because the procedure works out its progressive range while
            // drawing.
            _iniProg = _procedure.IniProg;
			_endProg = _procedure.EndProg;
		}

		/// <summary>
		/// Il metodo MultiplyMatrix
		/// </summary>
		/// <param name="m">La matrice di trasformazione</param>
        public void MultiplyMatrix(Matrix m)
        {
            // After each transform the cached range is refreshed, so GetIniProg and GetEndProg
            // match the procedure.
            _procedure.MultiplyMatrix(m);
            _iniProg = _procedure.IniProg;
            _endProg = _procedure.EndProg;
        }

		/// <summary>
		/// Il metodo TranslateX
		/// </summary>
		/// <param name="val">Il valore di traslazione</param>
		/// <returns></returns>
        public bool TranslateX(double val)
        {
            bool result = _procedure.TranslateX(val);
            _iniProg = _procedure.IniProg;
            _endProg = _procedure.EndProg;
            return result;
        }

		/// <summary>
		/// Il metodo OriginX
		/// </summary>
		/// <param name="val">Il valore di traslazione</param>
		/// <returns></returns>
        public virtual bool OriginX(double val)
        {
            bool result = _procedure.OriginX(val);
            _iniProg = _procedure.IniProg;
            _endProg = _procedure.EndProg;
            return result;
        }

		/// <summary>
		/// Il metodo LastProg
		/// </summary>
		/// <param name="val">Il valore di traslazione</param>
		/// <returns></returns>
        public virtual bool LastProg(double val)
        {
            bool result = _procedure.LastProg(val);
            _iniProg = _procedure.IniProg;
            _endProg = _procedure.EndProg;
            return result;
        }

		/// <summary>
		/// Il metodo ToolTipMessage
		/// </summary>
		/// <param name="message">Il messaggio da ritornare</param>
		/// <param name="mouseLocation">La posizione del mouse</param>
		/// <returns></returns>
        public virtual bool ToolTipMessage(StringBuilder message, Point mouseLocation)
        {
            // Only locations inside the full band area are passed on to the procedure; outside it,
            // the message is left untouched.
            return _bandSaveRect.Contains(mouseLocation) ? _procedure.ToolTipMessage(message, mouseLocation) : false;
        }

		/// <summary>
		/// Il metodo MousePosition
		/// </summary>
		/// <param name="position">La posizione del valore di progressiva ritornato</param>
		/// <param name="mouseLocation">La posizione del mouse</param>
		/// <returns></returns>
        public virtual bool MousePosition(out double position, Point mouseLocation)
        {
            // Returns true whenever the point lies in the band, whatever the procedure reports;
            // position stays 0 otherwise.
            position = 0.0;
            if(_bandSaveRect.Contains(mouseLocation))
            {
                _procedure.MousePosition(out position, mouseLocation);
                return true;
            }
            return false;
        }

        /// <summary>
		/// Il metodo CompareTo
		/// </summary>
		/// <param name="obj">L'opggetto da confrontare</param>
		/// <returns></returns>
        public int CompareTo(object obj)
        {
            // Orders by Position ascending, so sorting puts lower positions first. Equal positions
            // or a null argument give 0; an object that is not a Band throws InvalidCastException.
            int result = 0;
            Band temp = (Band) obj;
            if(temp != null)
            {
                if(temp.Position > Position)
                    result = -1;
                else if(temp.Position < Position)
                    result = 1;
            }
            return result;
        }

		/// <summary>
		/// Il metodo LegendDraw
		/// </summary>
		/// <param name="graph">L'oggetto Graphics su cui disegnare</param>
        public void LegendDraw(Graphics graph)
        {
            if(Legend != null)
            {
                // The elements are rebuilt from the series on every draw, so they always follow
                // the procedure's current series.
                Legend.Elements.Clear();
                Legend.LegendElement temp;
                DatoMgd data;

                foreach(ISerie serie in _procedure.Serie)
                {
                    temp = new Legend.LegendElement();
                    data = new DatoMgd();
                    serie.getDato((int)SERIE_DATA.CODE, data);
                    temp.Text = data.stringa;
                    // Histograms get a text-only entry, with no line sample.
                    if(_procedure.ChartType != CDChartType.Bar)
                    {
                        serie.getDato((int)SERIE_DATA.CDCOLOR, data);
                        temp.LineColor = CDConvert.CDColor2GDI((CDColor) data.intero);
                        serie.getDato((int)SERIE_DATA.LINETYPE, data);
                        temp.LineStyle = CDConvert.CDLineType2GDI((CDLineType) data.intero);
                        temp.DrawLine = true;
                    }
                    else
                    {
                        temp.DrawLine = false;
                    }
                    Legend.Elements.Add(temp);
                }
                Legend.GDIDraw(graph);
            }
        }
    }
}
