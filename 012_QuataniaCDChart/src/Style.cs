using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart
{
	/// <summary>
	/// Classe che rappresenta lo stile del grafico
	/// </summary>
	public class Style : IStyle
	{
		/// <summary>
		/// La versione dello stile
		/// </summary>
		private string _styleVersion;

		/// <summary>
		/// Il colore di sfondo
		/// </summary>
		private Color _background;

		/// <summary>
		/// Le bande definite nello stile
		/// </summary>
        private List<IBand> _bands;

		/// <summary>
		/// L'altezza del titolo
		/// </summary>
		private float _titleHeight;

		/// <summary>
		/// L'estremo finale del grafico
		/// </summary>
		private double _endProg;

		/// <summary>
		/// L'estremo iniziale del grafico
		/// </summary>
		private double _initProg;

		/// <summary>
		/// Il titolo del grafico
		/// </summary>
		private string _title;

		/// <summary>
		/// Lo style del titolo
		/// </summary>
		private string _titleStyle;

		/// <summary>
		/// Il layer del titolo
		/// </summary>
		private string _layerName;

		/// <summary>
		/// Lo style del testo delle bande
		/// </summary>
		private string _bandTextStyle;

		/// <summary>
		/// Il layer del testo delle bande
		/// </summary>
		private string _bandTextLayer;

		/// <summary>
		/// La scala del grafico
		/// </summary>
		private int _scale;

		/// <summary>
        /// Il tipo dello stile
		/// </summary>
		private GraphViewType _graphStyle;

		/// <summary>
		/// Indica se le bande hanno la legenda
		/// </summary>
		private bool _hasLegend = true;

		/// <summary>
		/// La versione dello stile
		/// </summary>
		public string StyleVersion
		{
			get { return _styleVersion; }
			set { _styleVersion = value; }
		}

		/// <summary>
		/// Il colore di sfondo
		/// </summary>
		public Color Background
		{
			get { return _background; }
			set { _background = value; }
		}

		/// <summary>
		/// Le bande definite nello stile
		/// </summary>
		public List<IBand> Bands
		{
			get { return _bands; }
			set { _bands = value; }
		}

		/// <summary>
		/// L'altezza del titolo
		/// </summary>
		public float TitleHeight
		{
			get { return _titleHeight; }
			set { _titleHeight = value; }
		}

		/// <summary>
		/// L'estremo finale del grafico
		/// </summary>
		public double EndProg
		{
			get { return _endProg; }
			set { _endProg = value; }
		}

		/// <summary>
		/// L'estremo iniziale del grafico
		/// </summary>
		public double InitProg
		{
			get { return _initProg; }
			set { _initProg = value; }
		}

		/// <summary>
		/// Il titolo del grafico
		/// </summary>
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Lo style del titolo
		/// </summary>
		public string TitleStyle
		{
			get { return _titleStyle; }
			set { _titleStyle = value; }
		}

		/// <summary>
		/// Il layer del titolo
		/// </summary>
		public string LayerName
		{
			get { return _layerName; }
			set { _layerName = value; }
		}

		/// <summary>
		/// Lo style del testo delle bande
		/// </summary>
		public string BandTextStyle
		{
			get { return _bandTextStyle; }
			set { _bandTextStyle = value; }
		}

		/// <summary>
		/// Il layer del testo delle bande
		/// </summary>
		public string BandTextLayer
		{
			get { return _bandTextLayer; }
			set { _bandTextLayer = value; }
		}

		/// <summary>
		/// La scala del grafico
		/// </summary>
		public int Scale
		{
			get { return _scale; }
			set { _scale = value; }
		}

		/// <summary>
		/// Il tipo dello stile
		/// </summary>
		public GraphViewType GraphStyle
		{
			get { return _graphStyle; }
			set { _graphStyle = value; }
		}

		/// <summary>
		/// Indica se le bande hanno la legenda
		/// </summary>
		public bool HasLegend
		{
			get { return _hasLegend; }
			set { _hasLegend = value; }
		}

		/// <summary>
		/// Costruttore
		/// </summary>
		public Style()
		{
			StyleVersion ="";
			Background =  Color.Black;
            Bands = new List<IBand>();
			TitleHeight = 0.0f;
			EndProg = 0.0;
			InitProg = 0.0;
			Title = "";
			TitleStyle = "";
			LayerName = "";
			BandTextStyle = "";
			BandTextLayer = "";
			Scale = 0;
			GraphStyle = GraphViewType.STANDARD;
        }

		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="styleType">Il tipo flel Grafico</param>
		/// <param name="pathFileStyle">Il percorso fisico del grafico</param>
        public Style(GraphViewType styleType, string pathFileStyle) : this()
        {
            // With an empty path, and likewise a null StringBuilder in the other constructor, the
            // object keeps the defaults set by the parameterless constructor.
            if(pathFileStyle != "")
            {
                GraphStyle = styleType;
                Background = Color.Black;
                LoadStyleFromFile(pathFileStyle);
            }
        }

		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="styleType">Il tipo flel Grafico</param>
		/// <param name="pathFileStyle">Il percorso fisico del grafico</param>
        public Style(GraphViewType styleType, StringBuilder pathFileStyle) : this()
        {
            if(pathFileStyle != null)
            {
                GraphStyle = styleType;
                Background = Color.Black;
                LoadStyleFromFile(pathFileStyle.ToString());
            }
        }

		/// <summary>
		/// Destructor
		/// </summary>
        ~Style() { }

        public virtual void Dispose()
        {
        }

		/// <summary>
		/// Il metodo LoadStyleFromFile
		/// </summary>
		/// <param name="fileName">Il nome del file</param>
        private void LoadStyleFromFile(string fileName)
        {
            string readLine = "";
            StreamReader fileStream;
            try
            {
                // Only IOException is caught, and in that case the style stays empty. Other
                // errors, such as an invalid path argument, propagate to the caller.
                fileStream = new StreamReader(fileName);
                readLine = fileStream.ReadToEnd();
            }
            catch (IOException)
            {
                return;
            }
            if(!readLine.EndsWith("\n"))
                readLine += "\n";
            ChartDataType dato = new ChartDataType();
            NumberFormatInfo digitSeparator = new NumberFormatInfo();
            digitSeparator.NumberDecimalSeparator = ".";
            string finalLine = "";
            string data = "";
            string value = "";
            int index = 0;
            // Reads line by line as "<tag>value". A missing final newline is added above, so the
            // last line is processed too.
            while((index = readLine.IndexOf('\n')) != -1)
            {
                //Prendiamo la linea fino alla fine (esclusa la fine riga)
                finalLine = readLine.Substring(0, index).TrimEnd('\r');
                //Cerchiamo il dato fino al '>'
                int divider = finalLine.IndexOf('>');
                // A line without '>' keeps the previous tag and value, so that tag is applied
                // again.
                if(divider != -1)
                {
                    data = finalLine.Substring(0, divider + 1);
                    value = finalLine.Substring(divider + 1, finalLine.Length - divider - 1);
                }
                //Eliminiamo dalla stringa quanto già letto
                readLine = readLine.Substring(index + 1, readLine.Length - (index + 1));
                // Tags are matched case-sensitively and exactly, including the angle brackets.
                if(data == "<version>")
                    StyleVersion = value;
                if(data == "<diag_head>")
                    Title = value;
                if(data == "<scale>")
                {
                    try
                    {
                        // The decimal separator is fixed to '.', so the file reads the same under
                        // any culture.
                        Scale = int.Parse(value, digitSeparator);
                    }
                    catch
                    {
                        Scale = 0;
                    }
                }
                if(data == "<nametxt_height>")
                {
                    try
                    {
                        // Parsed as a float, so a fractional title height such as "2.5" is kept.
                        TitleHeight = float.Parse(value, digitSeparator);
                    }
                    catch
                    {
                        TitleHeight = 0;
                    }
                }
                if(data == "<nametxt_style>")
                    TitleStyle = value;
                if(data == "<nametxt_layer>")
                    LayerName = value;
                if(data == "<finchetxt_style>")
                    BandTextStyle = value;
                if(data == "<finchetxt_layer>")
                    BandTextLayer = value;
                // Each <finca> starts a new band. The band tags that follow apply to the most
                // recent band, so they must come after their <finca>. If one comes first, the
                // indexer throws.
                if(data == "<finca>")
                {
                    if(Bands == null)
                    {
                        Bands = new List<IBand>();
                    }
                    Bands.Add(BandFactoryClass.GetFactory().GetBand());
                    dato.Type = (int) BAND_DATA.NAME;
                    dato.Text = value;
                    Bands[Bands.Count - 1].SetDato(dato);
                    // The legend is attached only if HasLegend is already true at this point of
                    // the load, and it is named after the band.
                    if(_hasLegend)
                        Bands[Bands.Count - 1].SetLegend(new Legend(value));
                }
                else
                {
                    if(data == "<pos>")
                    {
                        dato.Type = (int) BAND_DATA.POSITION;
                        try
                        {
                            dato.IntVal = int.Parse(value, digitSeparator);
                        }
                        catch
                        {
                            dato.IntVal = 1;
                        }
                        Bands[Bands.Count - 1].SetDato(dato);
                    }
                    if(data == "<finca_height>")
                    {
                        dato.Type = (int) BAND_DATA.BAND_HEIGHT;
                        try
                        {
                            dato.RealVal = double.Parse(value, digitSeparator);
                        }
                        catch
                        {
                            dato.RealVal = 1;
                        }
                        Bands[Bands.Count - 1].SetDato(dato);
                    }
                    if(data == "<txt_height>")
                    {
                        dato.Type = (int) BAND_DATA.TEXT_HEIGHT;
                        try
                        {
                            dato.RealVal = double.Parse(value, digitSeparator);
                        }
                        catch
                        {
                            dato.RealVal = 1;
                        }
                        Bands[Bands.Count - 1].SetDato(dato);
                    }
                    if(data == "<procedure>")
                    {
                        ChartProcedureFactoryClass factory = ChartProcedureFactoryClass.GetFactory();
                        // <cur_proc_type> reads this procedure back, so it must follow <procedure>
                        // in the file.
                        Bands[Bands.Count - 1].SetProcedure(factory.GetProcedure(value, ""));
                    }
                    if(data == "<cur_proc_type>")
                    {
                        int valTemp = 0;
                        try
                        {
                            valTemp = int.Parse(value, digitSeparator);
                        }
                        catch
                        {
                            valTemp = (int) CDChartSubType.CUMULATIVE;
                        }
                        ChartProcedure proc = Bands[Bands.Count - 1].GetProcedure();
                        // Any value other than CUMULATIVE, including an unknown number, becomes
                        // SEPARATE; text that does not parse counts as CUMULATIVE.
                        if(valTemp == (int) CDChartSubType.CUMULATIVE)
                        {
                            proc.ChartSubType = CDChartSubType.CUMULATIVE;
                        }
                        else
                        {
                            proc.ChartSubType = CDChartSubType.SEPARATE;
                        }
                    }
                    if(data == "<decimal_num>")
                    {
                        dato.Type =(int) BAND_DATA.DECIMALS;
                        try
                        {
                            dato.IntVal = int.Parse(value, digitSeparator);
                        }
                        catch
                        {
                            dato.IntVal = 1;
                        }
                        Bands[Bands.Count - 1].SetDato(dato);
                    }
                    if(data == "<active>")
                    {
                        dato.Type = (int) BAND_DATA.IS_ACTIVE;
                        // Only "S", in any case, makes the band active; any other value
                        // deactivates it.
                        if(value.ToUpper() == "S")
                            dato.BooleanVal = true;
                        else
                            dato.BooleanVal = false;
                        Bands[Bands.Count - 1].SetDato(dato);
                    }
                }
            }
            // Skipped when IOException returns early; the reader is not in a using block.
            fileStream.Close();
        }

		/// <summary>
		/// Il metodo GetDato
		/// </summary>
		/// <param name="dato">Il dato da ritornare</param>
		/// <returns></returns>
		public bool GetDato(ChartDataType dato)
        {
            bool result = true;
            switch (dato.Type)
            {
                case (int) STYLE_DATA.COLOR:
                    // The colour travels as a packed ARGB int; SetDato rebuilds it with
                    // Color.FromArgb.
                    dato.IntVal = Background.ToArgb();
                    break;
                case (int) STYLE_DATA.TITLE_HEIGHT:
                    dato.RealVal = TitleHeight;
                    break;
                case (int)STYLE_DATA.END_PROG:
                    dato.RealVal = EndProg;
                    break;
                case (int)STYLE_DATA.INIT_PROG:
                    dato.RealVal = InitProg;
                    break;
                case (int)STYLE_DATA.TITLE:
                    dato.Text = Title;
                    break;
                case (int)STYLE_DATA.NAME_TEXT_STYLE:
                    dato.Text = TitleStyle;
                    break;
                case (int)STYLE_DATA.LAYER_NAME:
                    dato.Text = LayerName;
                    break;
                case (int)STYLE_DATA.BAND_TEXT_STYLE:
                    dato.Text = BandTextStyle;
                    break;
                case (int)STYLE_DATA.BAND_TEXT_LAYER:
                    dato.Text = BandTextLayer;
                    break;
                case (int)STYLE_DATA.SCALE:
                    dato.IntVal = Scale;
                    break;
                case (int)STYLE_DATA.BAND_COUNT:
                    dato.IntVal = Bands.Count;
                    break;
                case (int)STYLE_DATA.HAS_LEGEND:
                    dato.BooleanVal = HasLegend;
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
            bool result = true;
            switch(dato.Type)
            {
                case (int)STYLE_DATA.COLOR:
                    Background = Color.FromArgb(dato.IntVal);
                    break;
                case (int)STYLE_DATA.TITLE_HEIGHT:
                    TitleHeight = (float)dato.RealVal;
                    break;
                case (int)STYLE_DATA.END_PROG:
                    EndProg = dato.RealVal;
                    break;
                case (int)STYLE_DATA.INIT_PROG:
                    InitProg = dato.RealVal;
                    break;
                case (int)STYLE_DATA.TITLE:
                    Title = dato.Text;
                    break;
                case (int)STYLE_DATA.NAME_TEXT_STYLE:
                    TitleStyle = dato.Text;
                    break;
                case (int)STYLE_DATA.LAYER_NAME:
                    LayerName = dato.Text;
                    break;
                case (int)STYLE_DATA.BAND_TEXT_STYLE:
                    BandTextStyle = dato.Text;
                    break;
                case (int)STYLE_DATA.BAND_TEXT_LAYER:
                    BandTextLayer = dato.Text;
                    break;
                case (int)STYLE_DATA.SCALE:
                    Scale = dato.IntVal;
                    break;
                case (int) STYLE_DATA.HAS_LEGEND:
                    HasLegend = dato.BooleanVal;
                    break;
            }
            return result;
		}

		/// <summary>
		/// Il metodo GetBand
		/// </summary>
		/// <param name="index">L'indice della banda</param>
		/// <returns></returns>
        public IBand GetBand(int index)
        {
            IBand band = null;
            // Returns null past the end; a negative index throws instead.
            if(index < Bands.Count)
                band = Bands[index];
            return band;
		}

		/// <summary>
		/// Il metodo SetBand
		/// </summary>
		/// <param name="band">Il nome della banda</param>
		/// <returns></returns>
        public int SetBand(IBand band)
        {
            int result = -1;
            if(band != null)
            {
                Bands.Add(band);
                // Returns the new count, which is the 1-based slot of the added band, or -1 for
                // null.
                result = Bands.Count;
            }
            return result;
        }
    }
}
