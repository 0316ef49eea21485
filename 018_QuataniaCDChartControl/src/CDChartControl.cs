using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Quatania.CDChart;


namespace Quatania.CDChartControl
{
	#region CDChartEventArgs

	public class CDChartEventArgs : EventArgs
	{
		#region Private Fields

		private double		_progIni;
		private double		_progEnd;
		private double		_position;

		#endregion	// Private Fields
	
		#region Public Properties

		public double ProgIni
		{
			get { return _progIni; }
			set { _progIni = value; }
		}

		public double ProgEnd
		{
			get { return _progEnd; }
			set { _progEnd = value; }
		}

		public double Position
		{
			get { return _position; }
			set { _position = value; }
		}

		#endregion	// Public Properties

		#region Constructors

		public CDChartEventArgs() {}
		
		/// <summary>
		/// Used for limit changes; Position stays 0.
		/// </summary>
		public CDChartEventArgs(double progIni, double progEnd)
		{
			_progIni = progIni;
			_progEnd = progEnd;
		}

		/// <summary>
		/// Used for clicks; ProgIni and ProgEnd stay 0.
		/// </summary>
		public CDChartEventArgs(double position)
		{
			_position = position;
		}

		#endregion	//	Constructors
	}

	#endregion	// CDChartEventArgs

	#region CDChartControl

	[System.Drawing.ToolboxBitmap(typeof(CDChartControl))]	
	public class CDChartControl : System.Windows.Forms.UserControl
	{
		#region Delegate

		public delegate void LimitsChangedHandler(object sender, CDChartEventArgs e);
		public delegate void ChartMouseClickHandler(object sender, CDChartEventArgs e);
		
		#endregion

		#region Private Fields

		private IStyle				_style;				// Interface do estilo
		private double				_internalMargin = 0.1;
		private bool				_resizeDiagram = true;
		private bool				_toolTip;
		private bool				_drawLegend;
		private Color				_gridColor = Color.DarkGray;
		private Color				_titleColor = Color.DarkGray;
		private Color				_textColor = Color.Black;
		private Color				_refColor = Color.LightGray;
		private Color				_legendColor = Color.Black;
		private Color				_progLineColor = Color.Red;

		private double				_chartScale = 1.0;
		private double				_iniProg;
		private double				_endProg;
		private double				_refProg;
		private int					_numBands;
		private double				_length;
		private IBand[]				_bands;
		private int					_margin;
		private int					_legendWidth;
		private bool				_scaleDefined;
		private bool				_firstDraw = true;
		private int					_graphWidth;
		private int					_graphHeight;
		private bool				_mousePress;
		private int					_mousePosition;
		private int					_mouseDelta;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;

	#endregion

		#region Public Properties

		[Browsable(false)]
		public IStyle Style { 
			get { return _style; }
			set 
			{
				_style = value; 
				if (_style != null)
				{
					// LoadData must run before the legend flag is sent to the style, because it
					// reads the band count and limits from the new style.
					LoadData();
					// Define o desenho da Legenda
					ChartDataType dato = new ChartDataType();
					dato.Type = (int)STYLE_DATA.HAS_LEGEND;
					dato.BooleanVal = _drawLegend;
					_style.SetDato(dato);
				}
			}
		}


		[Browsable(true)]
		public double InternalMargin
		{
			get { return _internalMargin; }
			set 
			{
				// The margin is clamped to 0.05..0.3. Out-of-range values are stored at the
				// nearest bound rather than rejected.
				if (value > 0.3)
				{
					_internalMargin = 0.3;
					return;
				}
				if (value < 0.05)
				{
					_internalMargin = 0.05;
					return;
				}
				_internalMargin = value; 
			}
		}

		[Browsable(true)]
		public bool ResizeDiagram
		{
			get { return _resizeDiagram; }
			set { _resizeDiagram = value; }
		}

		[Browsable(true)]
		public bool ToolTip
		{
			get { return _toolTip; }
			set { _toolTip = value; }
		}

		
		[Browsable(true)]
		public bool DrawLegend
		{
			get { return _drawLegend; }
			set 
			{ 
				_drawLegend = value; 
				// Define o desenho da Legenda
				if (_style != null)
				{
					ChartDataType dato = new ChartDataType();
					dato.Type = (int)STYLE_DATA.HAS_LEGEND;
					dato.BooleanVal = _drawLegend;
					_style.SetDato(dato);
				}
			}
		}

		[Browsable(true)]
		public Color GridColor
		{
			get { return _gridColor; }
			set { _gridColor = value; }
		}

		[Browsable(true)]
		public Color TitleColor
		{
			get { return _titleColor; }
			set { _titleColor = value; }
		}

		[Browsable(true)]
		public Color TextColor
		{
			get { return _textColor; }
			set { _textColor = value; }
		}

		[Browsable(true)]
		public Color RefColor
		{
			get { return _refColor; }
			set { _refColor = value; }
		}

		[Browsable(true)]
		public Color LegendColor
		{
			get { return _legendColor; }
			set { _legendColor = value; }
		}

		[Browsable(true)]
		public Color ProgLineColor
		{
			get { return _progLineColor; }
			set { _progLineColor = value; }
		}

		[Browsable(true)]
		public event LimitsChangedHandler LimitsChanged;

		[Browsable(true)]
		public event ChartMouseClickHandler ChartMouseClick;

		#endregion	// Public Properties

		#region Constructors

		public CDChartControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This updates the control.  This may be removed depending on how your control
			// should look.  There is more info about this in the help files.
			this.ResizeRedraw = true;
			_style = null;

			// Fast Draw -> No flickering
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
							| ControlStyles.OptimizedDoubleBuffer, true);
		}

		#endregion	// Constructors

		#region Public Methods

		private void CDChartControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// This handles the design-time rendering.
			if (DesignMode)
			{
				e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString("CDChartControl", new Font("Verdana", 20), Brushes.Blue, new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height), stringFormat);
				return;
			}

			if (_style != null)
			{
				Rectangle rectangle = this.ClientRectangle;
				ChartDataType dato = new ChartDataType();
			
				// Verifica se a regiao de plotagem deve ser recalculada
				if (ResizeDiagram | !_scaleDefined)
				{
					// Recalcula as planos de plotagem
					_margin = (int)(rectangle.Height * InternalMargin);
					
					if (_drawLegend)
					{
						// Calcula a largura da legenda
						// Seleciona a maior legenda
						string s = "";
						foreach (IBand band in _bands)
						{
							dato.Type = (int)BAND_DATA.IS_ACTIVE; 
							band.GetDato(dato);
							if (dato.BooleanVal)
							{
								dato.Type = (int)BAND_DATA.NAME; 
								band.GetDato(dato);
								if (s.Length < dato.Text.Length)
									s = dato.Text;
							}
						}
						Font testFont = new Font("Verdana", 6);
						SizeF size = e.Graphics.MeasureString(s, testFont);
						// Legend width is twice the width of the longest visible band text at
						// Verdana 6. It is zero when the legend is off.
						_legendWidth = (int)size.Width *2;
					}
					else
						_legendWidth = 0;
					
					// Calcula o grafico
					_graphWidth = rectangle.Width - (_margin + _legendWidth);
					_graphHeight = rectangle.Height - _margin;

					_scaleDefined = true;
				}

				// Calcula a altura total
				float totHeight = 0.0f;
				foreach (IBand band in _bands)
				{
					dato.Type = (int)BAND_DATA.IS_ACTIVE; 
					band.GetDato(dato);
					if (dato.BooleanVal)
					{
						dato.Type = (int)BAND_DATA.BAND_HEIGHT; 
						band.GetDato(dato);
						totHeight += (float)dato.RealVal;
					}
				}

				// Titulo
				dato.Type = (int)STYLE_DATA.TITLE_HEIGHT; 
				_style.GetDato(dato);
				float titleHeigth = (float)dato.RealVal;
				// Titulo
				dato.Type = (int)STYLE_DATA.TITLE; 
				_style.GetDato(dato);
				string titleText = dato.Text;
				
				// Desenha o grafico de acordo com os parametros do estilo
				float relHeigth = 0.0f;
				int intHeigth;
				int totalHeigth = 0;
				int integerHeigth = 0;

				// Titulo
				if ((titleText != null)&(titleHeigth != 0.0))
				{
					// Verifica o tamanho do titulo
					Font titleFont = new Font("Verdana", titleHeigth);
					SizeF size = e.Graphics.MeasureString(titleText, titleFont);
					// The title height is subtracted from _graphHeight for this paint only and is
					// added back after the grid is drawn, so the plot keeps its size across
					// repaints.
					_graphHeight = _graphHeight - (int)(size.Height);
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Center;
					e.Graphics.DrawString(dato.Text, 
										titleFont, 
										new SolidBrush(_titleColor),
										new RectangleF(new PointF((float)(_margin/2f + _legendWidth), _margin/2f), new SizeF(_graphWidth, size.Height)),
										stringFormat);
					totalHeigth = (int)(size.Height);
					integerHeigth = totalHeigth;
				}


				foreach (IBand band in _bands)
				{
					dato.Type = (int)BAND_DATA.IS_ACTIVE; 
					band.GetDato(dato);
					if (dato.BooleanVal)
					{
						dato.Type = (int)BAND_DATA.BAND_HEIGHT; 
						band.GetDato(dato);
						// Band height is its share of the summed visible band lengths, scaled to
						// the plot height: lengths 30 and 70 on a 200 px plot give 60 and 140 px.
						// If every visible band has zero length, totHeight is 0 and the share is 0.
						relHeigth = totHeight != 0 ? (float)dato.RealVal * 100/totHeight : 0.0f;
					// Calcula a altura hachurada
						intHeigth = System.Convert.ToInt32(Math.Round((relHeigth/100) * _graphHeight));
					// Define a area a ser hachurada
						Rectangle rect = new Rectangle(new Point(_margin/2 + _legendWidth, _margin/2 + totalHeigth),	new Size(_graphWidth, intHeigth));
						// The clip keeps the band's own drawing inside its horizontal strip, so
						// one band cannot draw over its neighbours.
						e.Graphics.SetClip(rect);
					// Desenha a faixa
						band.GDIDraw(e.Graphics);
						if (_drawLegend)
						{
						// Desenha a legenda se for o caso
							rect = new Rectangle(new Point(_margin/2, _margin/2 + totalHeigth), new Size(_legendWidth, intHeigth));
							e.Graphics.SetClip(rect);
							band.LegendDraw(e.Graphics);
						}
						// totalHeigth carries the running top offset, so each band starts where
						// the title or the previous band ended.
						totalHeigth = totalHeigth + intHeigth;
					// Reseta o clipping
						e.Graphics.ResetClip();
						// _endProg ends as the end position of the last visible band, after the
						// sort done in LoadData.
						_endProg = band.GetEndProg();
					}
				}
				// Desenha o grid
				Rectangle gridRect = new Rectangle(new Point(_margin/2 + _legendWidth, _margin/2 + integerHeigth), new Size(_graphWidth, _graphHeight));
				e.Graphics.DrawRectangle(new Pen(_gridColor, 1), gridRect);
				_graphHeight = _graphHeight + integerHeigth;

				// LimitsChanged is raised once after the first real paint, so listeners get the
				// limits that the style sets up.
				if (_firstDraw)
				{
					_firstDraw = false;
					if (LimitsChanged != null)
						LimitsChanged(this, new CDChartEventArgs(_iniProg, _endProg));
				}
			}
		}

		/// <summary>
		/// Faz o carregamento dos valores do estilo selecionado.
		/// </summary>
		private void LoadData()
		{
			ChartDataType dato = new ChartDataType();
			// Obtem o numero de faixas do estilo
			dato.Type = (int)STYLE_DATA.BAND_COUNT; 
			_style.GetDato(dato);
			_numBands = dato.IntVal;

			// Obtem o valor final e inicial do estilo
			dato.Type = (int)STYLE_DATA.END_PROG; 
			_style.GetDato(dato);
			double maxProg = dato.RealVal;

			dato.Type = (int)STYLE_DATA.INIT_PROG; 
			_style.GetDato(dato);
			double minProg = dato.RealVal;

			// _length is the span from the style's start to its end position, for example 100 to
			// 350 gives 250.
			_length = maxProg - minProg;
			_iniProg = minProg;
			_endProg = maxProg;

			_bands = new IBand[_numBands];
			// The band colours are copied once at load. Changing a colour property later does not
			// reach bands that are already loaded.
			for (int i = 0; i < _numBands; i++) 
			{
				// Carrega o array de faixas 
				_bands[i] = _style.GetBand(i);
				// Seta as cores do grid
				_bands[i].SetGridColor(_gridColor);
				// Seta as cores do texto
				_bands[i].SetTextColor(_textColor);
				// Seta as cores das lincas de referencia
				_bands[i].SetRefColor(_refColor);
				// Seta as cores das legendas
				_bands[i].SetLegendColor(_legendColor);
				// Seta as cores das lincas de progressao
				_bands[i].SetProgLineColor(_progLineColor);
			}
			// Ordena o array de acordo com a prog. inicial.
			Array.Sort(_bands);
		}

		#endregion // Public Methods

		#region Overrideds

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion // Overrideds		


		#region Chart Methods
		
		private void CDChartControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Panning only happens while the middle button is held, between MouseDown and MouseUp.
			// _mouseDelta is the horizontal pixel move since the last event.
			if ((e.Button == MouseButtons.Middle) & _mousePress) 
			{
				_mouseDelta = e.X - _mousePosition;
				_mousePosition = e.X;
				if (_bands != null)
				{
					foreach (IBand band in _bands)
					{
						ChartProcedure procedure = band.GetProcedure();
						if (procedure.TranslateX(_mouseDelta))
						{
							this.Invalidate();
							// The limits are taken from the last band that reports a translation.
							_iniProg = procedure.IniProg;
							_endProg = procedure.EndProg;
						}
					}
					// LimitsChanged is raised on every middle-drag move, even when no band moved.
					if (LimitsChanged != null)
						LimitsChanged(this, new CDChartEventArgs(_iniProg, _endProg));
					}
			}
			else 
			{
				if (_toolTip && _bands != null)
				{
					foreach (IBand band in _bands)
					{
						StringBuilder shortProperty = new StringBuilder();
						// The first band that produces a message wins. When none does, the
						// previous tooltip text remains.
						if (band.ToolTipMessage(shortProperty, e.Location))
						{
							toolTip.SetToolTip(this, shortProperty.ToString());
							break;
						}
					}
				}
			}
		}

		private void CDChartControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Middle) 
			{
				_mousePress = true;
				_mousePosition = e.X;
			}
		}

		private void CDChartControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Middle) 
				_mousePress = false;
			else
				if ((e.Button == MouseButtons.Left) & (ChartMouseClick != null))
				{
					if (_bands != null)
					{
						foreach (IBand band in _bands)
						{
							double position = 0;
							if (band.MousePosition(out position, e.Location))
							{
								ChartMouseClick(this, new CDChartEventArgs(position));
								break;
							}
						}
					}
				}
		}

		/// <summary>
		/// Escala o gráfico
		/// </summary>
		public void SetChartScale(double scale)
		{
			// Scales of 0.1 or less are ignored, and the stored scale is left unchanged.
			if (scale > 0.1)
			{
				_chartScale = scale;
				if (_bands != null && _bands.Length > 0)
				{
					ChartProcedure procedure = null;
					foreach (IBand band in _bands)
					{
						procedure = band.GetProcedure();
						// Each band gets a fresh horizontal-only scale matrix. Vertical size is
						// unchanged.
						System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
						matrix.Scale((float)_chartScale, 1);
						band.MultiplyMatrix(matrix);
						this.Invalidate();
					}
					// Verifica se tem que mudar os limites
					this.Update();
					// The limits are taken from the last band's procedure.
					_iniProg = procedure.IniProg;
					_endProg = procedure.EndProg;
					if (LimitsChanged != null)
						LimitsChanged(this, new CDChartEventArgs(_iniProg, _endProg));
				}
			}
		}
				   
		/// <summary>
		/// Obtem a escala do gráfico
		/// </summary>
		public double  GetChartScale()
		{
			return _chartScale;
		}

		/// <summary>
		/// Altera a progresão inicial do gráfico.
		/// </summary>
		public void SetIniProg(double iniProg)
		{
			_iniProg = iniProg;
			if (_bands != null)
			{
				foreach (IBand band in _bands)
				{
					ChartProcedure procedure = band.GetProcedure();
					if (band.OriginX(_iniProg))
						this.Invalidate();
					// Moving the start lets each band recompute its end, and the last band's end
					// becomes _endProg.
					_endProg = procedure.EndProg;
				}
				if (LimitsChanged != null)
					LimitsChanged(this, new CDChartEventArgs(_iniProg, _endProg));
			}
		}

		/// <summary>
		/// Obtem a progresao inicial do gráfico
		/// </summary>
		public double GetIniProg()
		{
			return _iniProg;
		}

		/// <summary>
		/// Altera a progresão final do gráfico
		/// </summary>
		public void SetEndProg(double endProg)
		{
			// An end at or before the current start is ignored.
			if (endProg > _iniProg)
			{
				_endProg = endProg;
				if (_bands != null)
				{
					foreach (IBand band in _bands)
					{
						ChartProcedure procedure = band.GetProcedure();
						if (band.LastProg(_endProg))
							this.Invalidate();
						_iniProg = procedure.IniProg;
					}
					if (LimitsChanged != null)
						LimitsChanged(this, new CDChartEventArgs(_iniProg, _endProg));
				}
			}
		}

		/// <summary>
		/// Obtem a progresao final do gráfico.
		/// </summary>
		public double GetEndProg()
		{
			return _endProg;
		}

		/// <summary>
		/// Altera a progressão de referencia do gráfico
		/// </summary>
		public void SetRefProg(double refProg)
		{
			_refProg = refProg;
			if (_bands != null)
			{
				foreach (IBand band in _bands)
				{
					ChartProcedure procedure = band.GetProcedure();
					// The reference position is narrowed to float for the procedures, while
					// _refProg keeps the double value.
					procedure.RefProg = (float)refProg;
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Obtem a progresao de referencia do gráfico.
		/// </summary>
		public double GetRefProg()
		{
			return _refProg;
		}


		#endregion	//	Chart Methods
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// CDChartControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "CDChartControl";
			this.Size = new System.Drawing.Size(148, 148);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CDChartControl_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CDChartControl_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CDChartControl_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CDChartControl_MouseUp);
			this.ResumeLayout(false);

		}
		#endregion

	}

	#endregion	// CDChartControl
}
