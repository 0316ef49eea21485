/*
 * Runs a Windows Forms dialog with caller-supplied tab pages of data grids on top and a chart
 * panel below, sharing one toolbar among the grids. The constructor builds the layout, translates
 * captions through a dictionary, creates the chart control and disables the toolbar buttons;
 * addTab then fills the tabs. Each tab change enables buttons by tab index, moves the toolbar
 * click handlers from the previous grid to the grid on the new tab, and shows that grid's creation
 * and modification dates. The recalculation buttons ask the tracciato to recompute, refresh the
 * grids on the current tab and have calcRot redraw the chart. The zoom buttons change the chart
 * scale and pass the chart's reference prog back to calcRot.
 */
namespace Quatania.calcRot {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using Quatania.CDChart;
	using Quatania.CDChartControl;
	using Quatania.CDGeomMgd;
	using Quatania.CDGeomMgd.DatiTable;
	using Quatania.CDGeomMgd.GestOggetto;
	using Quatania.CDGeomMgd.Tracciato;
	using Quatania.CDTranslatorMgd;
	using Quatania.GenericForms;
	
	
	public class CalcRotForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button Ok;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button Aiuto;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ToolStrip toolStripTab;
		private System.Windows.Forms.ToolStripButton RicalcolaRotazioni;
		private System.Windows.Forms.ToolStripButton Copia;
		private System.Windows.Forms.ToolStripButton Incolla;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton ImpostaPagina;
		private System.Windows.Forms.ToolStripButton AnteprimaDiStampa;
		private System.Windows.Forms.ToolStripButton Stampa;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton RicalcolaAllargamenti;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton Personalizza;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton ZoomExt;
		private System.Windows.Forms.SplitContainer splitContainer1;
		public Quatania.CDChartControl.CDChartControl cdChartControl1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripLabel DataModifica;
		private System.Windows.Forms.ToolStripLabel DataCreazione;
		private System.Windows.Forms.Button ZoomPiuGr;
		private System.Windows.Forms.Button ChartControlLabelGr;
		private System.Windows.Forms.Button ZoomMenoGr;
		/// <summary>
		/// Flipped by ChartControlLabel_Click, which then asks calcRot to redraw the chart.
		/// </summary>
		public bool cdChartControlLabels = false;
		private ITracciato_0810 tracciato = null;
		/// <summary>
		/// The grid whose handlers are attached to the toolbar buttons, so they can be detached
		/// before the next grid's are attached. It stays null until a tab holding a CDGridControl
		/// is selected.
		/// </summary>
		public CDGridControl gridControlCurrent = null;
		public DatiTableEventArgs args;
		
		private calcRotCommand calcRot;
		/// <summary>
		/// Both Ok_Click and Cancel_Click set this to None; it is exposed through ExitCode.
		/// </summary>
		private calcRotFormExitCode exitCode;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Lays out the toolbar, then a horizontal split with the tab control in the top panel and,
		/// in the bottom panel, four 20-pixel buttons at x = 4 for zoom in, zoom out, zoom to
		/// extent and labels. The zoom-to-extent button is a local, reachable only through its
		/// Click handler.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.Button ZoomExtGr;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalcRotForm));
			this.Ok = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.Aiuto = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.toolStripTab = new System.Windows.Forms.ToolStrip();
			this.Copia = new System.Windows.Forms.ToolStripButton();
			this.Incolla = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ImpostaPagina = new System.Windows.Forms.ToolStripButton();
			this.AnteprimaDiStampa = new System.Windows.Forms.ToolStripButton();
			this.Stampa = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.RicalcolaRotazioni = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.RicalcolaAllargamenti = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.Personalizza = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ZoomExt = new System.Windows.Forms.ToolStripButton();
			this.DataCreazione = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.DataModifica = new System.Windows.Forms.ToolStripLabel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.ChartControlLabelGr = new System.Windows.Forms.Button();
			this.ZoomMenoGr = new System.Windows.Forms.Button();
			this.ZoomPiuGr = new System.Windows.Forms.Button();
			ZoomExtGr = new System.Windows.Forms.Button();
			this.toolStripTab.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ZoomExtGr
			// 
			ZoomExtGr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			ZoomExtGr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			ZoomExtGr.ForeColor = System.Drawing.SystemColors.Control;
			ZoomExtGr.Image = global::Quatania.calcRot.Properties.Resources.zoomext;
			ZoomExtGr.Location = new System.Drawing.Point(4, 44);
			ZoomExtGr.Margin = new System.Windows.Forms.Padding(0);
			ZoomExtGr.Name = "ZoomExtGr";
			ZoomExtGr.Size = new System.Drawing.Size(20, 21);
			ZoomExtGr.TabIndex = 2;
			ZoomExtGr.UseVisualStyleBackColor = false;
			ZoomExtGr.Click += new System.EventHandler(this.ZoomExt_Click);
			// 
			// Ok
			// 
			this.Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Ok.Location = new System.Drawing.Point(536, 645);
			this.Ok.Name = "Ok";
			this.Ok.Size = new System.Drawing.Size(121, 23);
			this.Ok.TabIndex = 0;
			this.Ok.Text = "Ok";
			this.Ok.UseVisualStyleBackColor = true;
			this.Ok.Click += new System.EventHandler(this.Ok_Click);
			// 
			// Cancel
			// 
			this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(667, 645);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(121, 23);
			this.Cancel.TabIndex = 1;
			this.Cancel.Text = "Annulla";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// Aiuto
			// 
			this.Aiuto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.Aiuto.Location = new System.Drawing.Point(798, 645);
			this.Aiuto.Name = "Aiuto";
			this.Aiuto.Size = new System.Drawing.Size(121, 23);
			this.Aiuto.TabIndex = 2;
			this.Aiuto.Text = "?";
			this.Aiuto.UseVisualStyleBackColor = true;
			this.Aiuto.Click += new System.EventHandler(this.Aiuto_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Location = new System.Drawing.Point(1, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(914, 424);
			this.tabControl1.TabIndex = 5;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.CalcRotFormSelectedIndexChanged);
			// 
			// toolStripTab
			// 
			this.toolStripTab.AutoSize = false;
			this.toolStripTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copia,
            this.Incolla,
            this.toolStripSeparator1,
            this.ImpostaPagina,
            this.AnteprimaDiStampa,
            this.Stampa,
            this.toolStripSeparator2,
            this.RicalcolaRotazioni,
            this.toolStripSeparator3,
            this.RicalcolaAllargamenti,
            this.toolStripSeparator4,
            this.Personalizza,
            this.toolStripSeparator5,
            this.ZoomExt,
            this.DataCreazione,
            this.toolStripSeparator7,
            this.DataModifica});
			this.toolStripTab.Location = new System.Drawing.Point(0, 0);
			this.toolStripTab.Name = "toolStripTab";
			this.toolStripTab.Size = new System.Drawing.Size(922, 25);
			this.toolStripTab.TabIndex = 8;
			this.toolStripTab.Text = "toolStrip1";
			// 
			// Copia
			// 
			this.Copia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Copia.Image = ((System.Drawing.Image)(resources.GetObject("Copia.Image")));
			this.Copia.ImageTransparentColor = System.Drawing.Color.Black;
			this.Copia.Name = "Copia";
			this.Copia.Size = new System.Drawing.Size(23, 22);
			this.Copia.Text = "Copia";
			// 
			// Incolla
			// 
			this.Incolla.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Incolla.Image = ((System.Drawing.Image)(resources.GetObject("Incolla.Image")));
			this.Incolla.ImageTransparentColor = System.Drawing.Color.Black;
			this.Incolla.Name = "Incolla";
			this.Incolla.Size = new System.Drawing.Size(23, 22);
			this.Incolla.Text = "Incolla";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// ImpostaPagina
			// 
			this.ImpostaPagina.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ImpostaPagina.Image = ((System.Drawing.Image)(resources.GetObject("ImpostaPagina.Image")));
			this.ImpostaPagina.ImageTransparentColor = System.Drawing.Color.Black;
			this.ImpostaPagina.Name = "ImpostaPagina";
			this.ImpostaPagina.Size = new System.Drawing.Size(23, 22);
			this.ImpostaPagina.Text = "Imposta pagina";
			// 
			// AnteprimaDiStampa
			// 
			this.AnteprimaDiStampa.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AnteprimaDiStampa.Image = ((System.Drawing.Image)(resources.GetObject("AnteprimaDiStampa.Image")));
			this.AnteprimaDiStampa.ImageTransparentColor = System.Drawing.Color.Black;
			this.AnteprimaDiStampa.Name = "AnteprimaDiStampa";
			this.AnteprimaDiStampa.Size = new System.Drawing.Size(23, 22);
			this.AnteprimaDiStampa.Text = "Anteprima di stampa";
			// 
			// Stampa
			// 
			this.Stampa.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.Stampa.Image = ((System.Drawing.Image)(resources.GetObject("Stampa.Image")));
			this.Stampa.ImageTransparentColor = System.Drawing.Color.Black;
			this.Stampa.Name = "Stampa";
			this.Stampa.Size = new System.Drawing.Size(23, 22);
			this.Stampa.Text = "Stampa";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// RicalcolaRotazioni
			// 
			this.RicalcolaRotazioni.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.RicalcolaRotazioni.Image = ((System.Drawing.Image)(resources.GetObject("RicalcolaRotazioni.Image")));
			this.RicalcolaRotazioni.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RicalcolaRotazioni.Name = "RicalcolaRotazioni";
			this.RicalcolaRotazioni.Size = new System.Drawing.Size(99, 22);
			this.RicalcolaRotazioni.Text = "Ricalcola Rotazioni";
			this.RicalcolaRotazioni.Click += new System.EventHandler(this.RicalcolaRotazioni_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// RicalcolaAllargamenti
			// 
			this.RicalcolaAllargamenti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.RicalcolaAllargamenti.Image = ((System.Drawing.Image)(resources.GetObject("RicalcolaAllargamenti.Image")));
			this.RicalcolaAllargamenti.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RicalcolaAllargamenti.Name = "RicalcolaAllargamenti";
			this.RicalcolaAllargamenti.Size = new System.Drawing.Size(114, 22);
			this.RicalcolaAllargamenti.Text = "Ricalcola Allargamenti";
			this.RicalcolaAllargamenti.Click += new System.EventHandler(this.RicalcolaAllargamenti_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// Personalizza
			// 
			this.Personalizza.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.Personalizza.Image = ((System.Drawing.Image)(resources.GetObject("Personalizza.Image")));
			this.Personalizza.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.Personalizza.Name = "Personalizza";
			this.Personalizza.Size = new System.Drawing.Size(99, 22);
			this.Personalizza.Text = "Impostaz. colonne";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// ZoomExt
			// 
			this.ZoomExt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ZoomExt.Name = "ZoomExt";
			this.ZoomExt.Size = new System.Drawing.Size(50, 22);
			this.ZoomExt.Text = "             ";
			// 
			// DataCreazione
			// 
			this.DataCreazione.Name = "DataCreazione";
			this.DataCreazione.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.DataCreazione.Size = new System.Drawing.Size(0, 22);
			this.DataCreazione.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// DataModifica
			// 
			this.DataModifica.Name = "DataModifica";
			this.DataModifica.Size = new System.Drawing.Size(0, 22);
			this.DataModifica.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer1.Location = new System.Drawing.Point(0, 28);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.splitContainer1.Panel2.Controls.Add(this.ChartControlLabelGr);
			this.splitContainer1.Panel2.Controls.Add(ZoomExtGr);
			this.splitContainer1.Panel2.Controls.Add(this.ZoomMenoGr);
			this.splitContainer1.Panel2.Controls.Add(this.ZoomPiuGr);
			this.splitContainer1.Size = new System.Drawing.Size(922, 611);
			this.splitContainer1.SplitterDistance = 433;
			this.splitContainer1.TabIndex = 10;
			// 
			// ChartControlLabelGr
			// 
			this.ChartControlLabelGr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ChartControlLabelGr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ChartControlLabelGr.ForeColor = System.Drawing.SystemColors.Control;
			this.ChartControlLabelGr.Image = global::Quatania.calcRot.Properties.Resources.Labels_Image;
			this.ChartControlLabelGr.Location = new System.Drawing.Point(4, 64);
			this.ChartControlLabelGr.Margin = new System.Windows.Forms.Padding(0);
			this.ChartControlLabelGr.Name = "ChartControlLabelGr";
			this.ChartControlLabelGr.Size = new System.Drawing.Size(20, 21);
			this.ChartControlLabelGr.TabIndex = 3;
			this.ChartControlLabelGr.UseVisualStyleBackColor = true;
			this.ChartControlLabelGr.Click += new System.EventHandler(this.ChartControlLabel_Click);
			// 
			// ZoomMenoGr
			// 
			this.ZoomMenoGr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ZoomMenoGr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ZoomMenoGr.ForeColor = System.Drawing.SystemColors.Control;
			this.ZoomMenoGr.Image = global::Quatania.calcRot.Properties.Resources.zoommeno;
			this.ZoomMenoGr.Location = new System.Drawing.Point(4, 24);
			this.ZoomMenoGr.Margin = new System.Windows.Forms.Padding(0);
			this.ZoomMenoGr.Name = "ZoomMenoGr";
			this.ZoomMenoGr.Size = new System.Drawing.Size(20, 21);
			this.ZoomMenoGr.TabIndex = 1;
			this.ZoomMenoGr.UseVisualStyleBackColor = true;
			this.ZoomMenoGr.Click += new System.EventHandler(this.ZoomMeno_Click);
			// 
			// ZoomPiuGr
			// 
			this.ZoomPiuGr.BackColor = System.Drawing.SystemColors.Control;
			this.ZoomPiuGr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ZoomPiuGr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ZoomPiuGr.ForeColor = System.Drawing.SystemColors.Control;
			this.ZoomPiuGr.Image = global::Quatania.calcRot.Properties.Resources.zoompiu;
			this.ZoomPiuGr.Location = new System.Drawing.Point(4, 4);
			this.ZoomPiuGr.Margin = new System.Windows.Forms.Padding(0);
			this.ZoomPiuGr.Name = "ZoomPiuGr";
			this.ZoomPiuGr.Size = new System.Drawing.Size(20, 21);
			this.ZoomPiuGr.TabIndex = 0;
			this.ZoomPiuGr.UseVisualStyleBackColor = false;
			this.ZoomPiuGr.Click += new System.EventHandler(this.ZoomPiu_Click);
			// 
			// CalcRotForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(922, 672);
			this.Controls.Add(this.toolStripTab);
			this.Controls.Add(this.Aiuto);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Ok);
			this.Controls.Add(this.splitContainer1);
			this.Name = "CalcRotForm";
			this.Text = "Calcolo Rotazioni e Andamento Cigli";
			this.toolStripTab.ResumeLayout(false);
			this.toolStripTab.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		#region cdChartControl
		public TabControl TabControl1 {
			get {
				return this.tabControl1;
			}
		}
		public calcRotFormExitCode ExitCode {
			get {
				return exitCode;
			}
			set {
				exitCode = value;
			}
		}
		
		/// <summary>
		/// The chart is created here, in code, and placed at x = 24 so it sits right of the
		/// 20-pixel buttons. Scale 1 is the floor that ZoomMeno_Click stops at. The method always
		/// returns true.
		/// </summary>
		public bool InitializeCDChartControl() {
			cdChartControl1 = new Quatania.CDChartControl.CDChartControl();
			this.cdChartControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cdChartControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cdChartControl1.SetChartScale(1);
			this.cdChartControl1.DrawLegend = false;
			this.cdChartControl1.SetEndProg(0);
			this.cdChartControl1.Font = new System.Drawing.Font("Arial",8.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.cdChartControl1.GridColor = System.Drawing.Color.DarkGray;
			this.cdChartControl1.SetIniProg(0);
			this.cdChartControl1.InternalMargin = 0.1;
			this.cdChartControl1.LegendColor = System.Drawing.Color.Black;
			this.cdChartControl1.Location = new System.Drawing.Point(24,3);
			this.cdChartControl1.Name = "cdChartControl1";
			this.cdChartControl1.ProgLineColor = System.Drawing.Color.Red;
			this.cdChartControl1.RefColor = System.Drawing.Color.LightGray;
			this.cdChartControl1.SetRefProg(0);
			this.cdChartControl1.ResizeDiagram = true;
			this.cdChartControl1.Size = new System.Drawing.Size(890,154);
			this.cdChartControl1.Style = null;
			this.cdChartControl1.TabIndex = 0;
			this.cdChartControl1.TextColor = System.Drawing.Color.Black;
			this.cdChartControl1.TitleColor = System.Drawing.Color.DarkGray;
			this.cdChartControl1.ToolTip = false;
			this.cdChartControl1.BackColor = System.Drawing.Color.White;
			this.splitContainer1.Panel2.Controls.Add(this.cdChartControl1);
			return true;
		}
		#endregion
		
		/// <summary>
		/// Dictionary that translates every caption and message. Field initializers run before the
		/// constructor body, so traduciStringhe can already use it.
		/// </summary>
		IDizionarioMgd _diz1 = IDizionarioFactoryMgd.getFactory().getDizionario("calcrot.dll");
		
		/// <summary>
		/// InitializeComponent must run first, because traduciStringhe needs the buttons and
		/// InitializeCDChartControl adds to splitContainer1. The buttons stay disabled until a tab
		/// selection enables them.
		/// </summary>
		public CalcRotForm(ITracciato_0810 _tracciato, calcRotCommand _calcRot) {
			calcRot = _calcRot;
			this.tracciato = _tracciato;
			InitializeComponent();
			
			traduciStringhe();
			
			InitializeCDChartControl();
			
			this.Copia.Enabled = false;
			this.Incolla.Enabled = false;
			this.ImpostaPagina.Enabled = false;
			this.AnteprimaDiStampa.Enabled = false;
			this.Stampa.Enabled = false;
			this.RicalcolaAllargamenti.Enabled = false;
			this.RicalcolaRotazioni.Enabled = false;
			this.Personalizza.Enabled = false;
		}
		
		/// <summary>
		/// Each caption is replaced by the dictionary's translation, using the current text as the
		/// key. The loop also reaches the toolbar items that have no line of their own, such as the
		/// date labels.
		/// </summary>
		private void traduciStringhe() {
			Aiuto.Text = _diz1.TrMsg(Aiuto.Text);
			AnteprimaDiStampa.Text = _diz1.TrMsg(AnteprimaDiStampa.Text);
			Cancel.Text = _diz1.TrMsg(Cancel.Text);
			Copia.Text = _diz1.TrMsg(Copia.Text);
			ImpostaPagina.Text = _diz1.TrMsg(ImpostaPagina.Text);
			Incolla.Text = _diz1.TrMsg(Incolla.Text);
			Ok.Text = _diz1.TrMsg(Ok.Text);
			Personalizza.Text = _diz1.TrMsg(Personalizza.Text);
			RicalcolaAllargamenti.Text = _diz1.TrMsg(RicalcolaAllargamenti.Text);
			RicalcolaRotazioni.Text = _diz1.TrMsg(RicalcolaRotazioni.Text);
			Stampa.Text = _diz1.TrMsg(Stampa.Text);
			toolStripTab.Text = _diz1.TrMsg(toolStripTab.Text);
			ToolStripItemCollection items = toolStripTab.Items;
			foreach (ToolStripItem item in items)
			{
				item.Text = _diz1.TrMsg(item.Text);
			}
			ZoomExt.Text = _diz1.TrMsg(ZoomExt.Text);
			Text = _diz1.TrMsg(Text);
		}
		
		/// <summary>
		/// Selection goes back to the first tab after every add, and the toolbar keeps grid actions
		/// disabled on that tab.
		/// </summary>
		public void addTab(TabPage tab) {
			this.tabControl1.TabPages.Add(tab);
			this.tabControl1.SelectedIndex = 0;
		}
		
		private void CalcRotFormSelectedIndexChanged(object sender, EventArgs e) {
			TabPage tab = this.tabControl1.TabPages[this.tabControl1.SelectedIndex];
			this.DataCreazione.Text = "";
			this.DataModifica.Text = "";

			CDGridControl gridControl;

			// Tabs 0 and 2 get no grid actions; every other index enables them. For example, index
			// 3 enables Copia through Personalizza here, and then RicalcolaRotazioni below.
			switch (this.TabControl1.SelectedIndex) {
				case 0:
				case 2:
					this.Copia.Enabled = false;
					this.Incolla.Enabled = false;
					this.ImpostaPagina.Enabled = false;
					this.AnteprimaDiStampa.Enabled = false;
					this.Stampa.Enabled = false;
					this.Personalizza.Enabled = false;
					break;
				default:
					this.Copia.Enabled = true;
					this.Incolla.Enabled = true;
					this.ImpostaPagina.Enabled = true;
					this.AnteprimaDiStampa.Enabled = true;
					this.Stampa.Enabled = true;
					this.Personalizza.Enabled = true;
					break;
			}

			// Both recalculation buttons are cleared first, so at most one is enabled: Rotazioni
			// on tab 3, Allargamenti on tab 4.
			this.RicalcolaAllargamenti.Enabled = false;
			this.RicalcolaRotazioni.Enabled = false;

			switch (this.TabControl1.SelectedIndex) {
				case 3:
					// Rotazioni
					this.RicalcolaRotazioni.Enabled = true;
					break;
					
				case 4:
					// Allargamenti
					this.RicalcolaAllargamenti.Enabled = true;
					break;
			}

			// Only controls whose exact type is CDGridControl match; subclasses do not. The
			// previous grid's handlers are removed first, otherwise one toolbar click would act on
			// both grids. Removal works with new delegates because delegates compare equal when
			// target and method match. Personalizza is removed under the same condition it was
			// added with.
			foreach (Control control in tab.Controls)
			{
				if (control.GetType().Equals(typeof(CDGridControl)))
				{
					if (this.gridControlCurrent != null) {
						this.Copia.Click -= new System.EventHandler(this.gridControlCurrent.DataGridView1Copia);
						this.Incolla.Click -= new System.EventHandler(this.gridControlCurrent.DataGridView1Incolla);
						this.ImpostaPagina.Click -= new System.EventHandler(this.gridControlCurrent.DataGridView1ImpostaPagina);
						this.AnteprimaDiStampa.Click -= new System.EventHandler(this.gridControlCurrent.DataGridView1AnteprimaDiStampa);
						this.Stampa.Click -= new System.EventHandler(this.gridControlCurrent.DataGridView1Stampa);
						if (this.gridControlCurrent.ColonneVisual.Count > 0)
							this.Personalizza.Click -= new System.EventHandler(this.gridControlCurrent.DataGridView1ImpostazioneColonne);
					}

					gridControl = (CDGridControl)control;
					// The grid is refreshed before its dates are read. Substring(0, 10) keeps the
					// first ten characters of each date's string, e.g. "dd/mm/yyyy hh:mm:ss"
					// becomes "dd/mm/yyyy".
					gridControl.aggiorna();
					// Mostro le informazioni relative alla data di creazione e modifica dei dati
					this.DataCreazione.Text = _diz1.TrMsg("Data creaz:") + gridControl.DataTable.getDataCreazione().ToString().Substring(0, 10);
					this.DataModifica.Text = _diz1.TrMsg("Data mod:") + gridControl.DataTable.getDataModifica().ToString().Substring(0, 10);
					// Handlers are attached only on tabs 1 and 3 to 6. gridControlCurrent is still
					// updated on other tabs, and removing a handler that was never added does
					// nothing.
					switch (this.TabControl1.SelectedIndex) {
						case 1:
						case 3:
							// Rotazioni
						case 4:
							// Allargamenti
						case 5:
						case 6:
							this.Copia.Click += new System.EventHandler(gridControl.DataGridView1Copia);
							this.Incolla.Click += new System.EventHandler(gridControl.DataGridView1Incolla);
							this.ImpostaPagina.Click += new System.EventHandler(gridControl.DataGridView1ImpostaPagina);
							this.AnteprimaDiStampa.Click += new System.EventHandler(gridControl.DataGridView1AnteprimaDiStampa);
							this.Stampa.Click += new System.EventHandler(gridControl.DataGridView1Stampa);
							// Aggiunge l'evento a seconda che il CDGridControl abbia le
							// impostazioni delle colonne abilitate o meno
							if (gridControl.ColonneVisual.Count > 0)
								this.Personalizza.Click += new System.EventHandler(gridControl.DataGridView1ImpostazioneColonne);
							else
								this.Personalizza.Enabled = false;
							break;
					}
					this.gridControlCurrent = (CDGridControl)control;
				}
			}
		}

		/// <summary>
		/// Ok carries DialogResult.OK, so the form closes when shown modally; only the exit code is
		/// set here.
		/// </summary>
		void Ok_Click(object sender, System.EventArgs e) {
			this.ExitCode = calcRotFormExitCode.None;
		}
		
		void Cancel_Click(object sender, System.EventArgs e) {
			this.ExitCode = calcRotFormExitCode.None;
		}
		void Aiuto_Click(object sender, System.EventArgs e) {
			// The help file is Help\CDHelp.chm under the program's CD path, and the topic name
			// goes through the dictionary.
			string percorsoHelp = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath() + @"Help\CDHelp.chm";
			Help.ShowHelp(this, percorsoHelp, _diz1.TrMsg("_Comando_Calcola_Rotazioni_e_Allargamenti_Calcrot_.htm"));
		}

		/// <summary>
		/// Does nothing without a tracciato. The steps run in order: recompute with code 1500,
		/// raise the event carrying that same code, refresh the grids on the visible tab, then
		/// redraw the chart from the updated data.
		/// </summary>
		void RicalcolaRotazioni_Click(object sender, EventArgs e) {
			if (this.tracciato == null)
				return;
			this.tracciato.CalcolaContainer(1500, (IGestioneOggettoMgd)null);
			DatiTableEventArgs eventArgs = new DatiTableEventArgs(1500, (IDatiRecord)null, (DatoMgd)null);
			this.tracciato.gestisciEvento(7000, 2, eventArgs);


			TabPage tab = this.tabControl1.TabPages[this.tabControl1.SelectedIndex];
			foreach (Control control in tab.Controls)
			{
				if (control.GetType().Equals(typeof(CDGridControl)))
					((CDGridControl)control).aggiorna();
			}
			
			this.calcRot.drawChart();
		}

		/// <summary>
		/// Same sequence as RicalcolaRotazioni_Click, but with code 1502 for both the recompute and
		/// the event.
		/// </summary>
		void RicalcolaAllargamenti_Click(object sender, EventArgs e) {
			if (this.tracciato == null)
				return;

			this.tracciato.CalcolaContainer(1502, (IGestioneOggettoMgd)null);
			DatiTableEventArgs eventArgs = new DatiTableEventArgs(1502, (IDatiRecord)null, (DatoMgd)null);
			this.tracciato.gestisciEvento(7000, 2, eventArgs);


			TabPage tab = this.tabControl1.TabPages[this.tabControl1.SelectedIndex];
			foreach (Control control in tab.Controls)
			{
				if (control.GetType().Equals(typeof(CDGridControl)))
					((CDGridControl)control).aggiorna();
			}
			
			this.calcRot.drawChart();
		}
		
		void ZoomPiu_Click(object sender, EventArgs e) {
			// Each click doubles the scale, 1 → 2 → 4. calcRot then receives the chart's reference
			// prog so it can reposition.
			this.cdChartControl1.SetChartScale(this.cdChartControl1.GetChartScale() * 2);
			calcRot.setCdChartControl1Prog( this.cdChartControl1.GetRefProg() );
		}

		void ZoomMeno_Click(object sender, EventArgs e) {
			// Halves the scale only while it is not 1, e.g. 4 → 2 → 1; further clicks do nothing.
			if (this.cdChartControl1.GetChartScale() != 1) {
				this.cdChartControl1.SetChartScale(this.cdChartControl1.GetChartScale() / 2);
				calcRot.setCdChartControl1Prog(this.cdChartControl1.GetRefProg());
			}
		}

		/// <summary>
		/// Resets the start prog to 0 and the scale to 1, then passes the reference prog to calcRot
		/// like the other zoom buttons.
		/// </summary>
		void ZoomExt_Click(object sender, EventArgs e) {
			this.cdChartControl1.SetIniProg(0);
			this.cdChartControl1.SetChartScale(1);
			calcRot.setCdChartControl1Prog(this.cdChartControl1.GetRefProg());
		}
		
		/// <summary>
		/// Toggles the labels flag and redraws, so each click switches the chart's labels state.
		/// </summary>
		void ChartControlLabel_Click(object sender, EventArgs e) {
			if (this.cdChartControlLabels)
				this.cdChartControlLabels = false;
			else
				this.cdChartControlLabels = true;
			
			this.calcRot.drawChart();
		}
	}
}
