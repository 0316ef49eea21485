/*
 * Dialog for choosing and editing a road or railway design norm. The user picks a norm, then a
 * type of that norm, then either the standard values or a named customization, and can edit values
 * and save customizations. The three combo boxes cascade: each SelectedIndexChanged handler
 * refills the next combo, and setting that combo's index fires its handler, ending in CaricaDati.
 * CaricaDati rebinds the dictionary control and, for roads, rebuilds the left and right lane
 * tables. Lane edits pass through ColumnChanging, which records the old text, and ColumnChanged,
 * which parses the text by data-code range and writes it to the working norm, restoring the old
 * text on failure. The flag _controllaValore is cleared whenever the code itself writes to the
 * tables, so those writes are not handled as user edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Norma;
using Quatania.ProjectManager;
using Norma = Quatania.CDGeomMgd.Norma;

namespace Quatania.Normative.Imposta
{
	/// <summary>
	/// Summary description for FormImpostaNormative.
	/// </summary>
	public class FormImpostaNormative : System.Windows.Forms.Form
	{
		/// <summary>
		/// Dialog mode, set in the Load handler from _tipoNorma; it decides the help topic, the
		/// layout and which data-code ranges ColumnChanged parses as text, integer or real.
		/// </summary>
		private enum TIPO_DIALOGO
		{
			DLG_STRADE,
			DLG_FERROVIE
		}
		// Controls
		private System.Windows.Forms.Label labelNorma;
		private System.Windows.Forms.ComboBox comboBoxNorma;
		private System.Windows.Forms.ComboBox comboBoxTipo;
		private System.Windows.Forms.Label labelTipo;
		private System.Windows.Forms.ComboBox comboBoxPersonalizza;
		private System.Windows.Forms.Label labelPersonalizza;
		private System.Windows.Forms.Button buttonSalva;
		private System.Windows.Forms.DataGrid dataGridDati;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonAnnulla;
		private System.Windows.Forms.Button buttonNuova;
		private System.Windows.Forms.StatusBar statusBarMsg;
		private System.Windows.Forms.DataGrid dataGridCorsiaSx;
		private System.Windows.Forms.Label labelCorsiaDx;
		private System.Windows.Forms.Label labelCorsiaSx;
		private System.Windows.Forms.DataGrid dataGridCorsiaDx;
		private System.Windows.Forms.StatusBarPanel statusBarPanelModifica;
		private System.Windows.Forms.StatusBarPanel statusBarPanelControllo;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleNormal;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDesc;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnValore;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDescEst;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnUM;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleSx;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnSxDesc;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnSxUM;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnSxVal;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleDx;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDxDesc;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDxUM;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDxVal;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Panel panelNorma;
		private System.Windows.Forms.Label labelDati;
		private System.Windows.Forms.Panel panelCorsiaDx;
		private System.Windows.Forms.Panel panelCorsiaSx;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private TIPO_DIALOGO _tipoDialogo;
		/// <summary>
		/// Norms offered in comboBoxNorma, in combo order; each entry's stringa is shown and its
		/// intero is passed to getNorma and matched against the value read under code 100.
		/// </summary>
		private System.Collections.ArrayList _elencoNorme;
		/// <summary>
		/// Index of the norm currently loaded, kept so a failed load can reselect the previous
		/// entry.
		/// </summary>
		private int _indexNorma;
		/// <summary>
		/// Working norm that every handler reads and writes; when a norm is chosen, the previous
		/// one is released with liberaPtr and replaced.
		/// </summary>
		private INormaMgd _iNorma;
		/// <summary>
		/// Left lane rows bound to dataGridCorsiaSx; column 2 is Valore, the only column
		/// ColumnChanged reads.
		/// </summary>
		private System.Data.DataTable _corsieSx;
		private System.Data.DataTable _corsieDx;
		/// <summary>
		/// False while the code rebuilds or rolls back table values, so the ColumnChanging and
		/// ColumnChanged handlers ignore those writes; true otherwise.
		/// </summary>
		private bool _controllaValore;
		/// <summary>
		/// Text of the cell before the current user edit, used to undo a rejected value.
		/// </summary>
		private string _valorePrecedente = "";
		private string _msg = "";
		private Quatania.CDTranslatorMgd.IDizionarioMgd _diz;
		/// <summary>
		/// Type code to preselect once in comboBoxNorma_SelectedIndexChanged; -1 means none, and it
		/// goes back to -1 after use.
		/// </summary>
		private int _tipoIniziale = -1;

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
		/// <summary>
		/// Norm passed in by the caller; after OK it holds the edited working norm.
		/// </summary>
		private INormaMgd _normaAttiva;
		public INormaMgd NormaAttiva
		{
			get { return _normaAttiva; }
		}
		private const Norma.TIPONORMA TIPONORMA_STRADE = Norma.TIPONORMA.NORMA_STR;
		private const Norma.TIPONORMA TIPONORMA_FERROVIE = Norma.TIPONORMA.NORMA_FERROVIARIA;
		private GenericForms.CDDictionaryControl _dcNorma;
		private Norma.TIPONORMA _tipoNorma = TIPONORMA_STRADE;
		private ArrayList _tipiDato = new ArrayList();
		/// <summary>
		/// Data codes of the left lane rows, parallel to _corsieSx: entry i is the code of row i,
		/// because CaricaDati adds both together.
		/// </summary>
		private ArrayList _tipiDatoSx = new ArrayList();
		private ArrayList _tipiDatoDx = new ArrayList();
		/// <summary>
		/// Types of the current norm, in comboBoxTipo order.
		/// </summary>
		private ArrayList _elencoTipi;
		/// <summary>
		/// Customization name to preselect in comboBoxTipo_SelectedIndexChanged; it is never
		/// cleared, so it also applies on later type changes.
		/// </summary>
		private string _personalizzata = "";
		/// <summary>
		/// Shows an example image for the chosen type; created in code in the constructor rather
		/// than by the designer.
		/// </summary>
		private PictureBox pictureBoxEsempio;

		/// <summary>
		/// Defaults to a road norm with no norm passed in.
		/// </summary>
		public FormImpostaNormative() : this( TIPONORMA_STRADE , null)
		{}
		public FormImpostaNormative(Norma.TIPONORMA tipoNorma) : this( tipoNorma , null) 
		{
		}
		public FormImpostaNormative(Norma.TIPONORMA tipoNorma, INormaMgd norma)
		{
			// Must run first, because the grids and panels it creates are used below.
			InitializeComponent();

			pictureBoxEsempio = new PictureBox();
			pictureBoxEsempio.BorderStyle = BorderStyle.FixedSingle;
			pictureBoxEsempio.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBoxEsempio.Location = new System.Drawing.Point(11, 136);
			pictureBoxEsempio.Size = new System.Drawing.Size(314, 173);
			this.Controls.Add((Control)pictureBoxEsempio);

			// The window icon is loaded only when the file exists under the program path, so a
			// missing file keeps the default icon.
			string iconPath = CDProjectManager.Utils().GetCDPath();
			iconPath += "Civil_d.ico";
			System.IO.FileInfo iconFileInfo = new System.IO.FileInfo(iconPath);
			if (iconFileInfo.Exists == true)
			{
				System.Drawing.Icon myIcon = new Icon(iconPath);
				this.Icon = myIcon;
			}
			_tipoNorma	 = tipoNorma;
			_normaAttiva = norma;
	
			// Dictionary control docked to fill panelNorma; CaricaDati binds it to the working
			// norm.
			_dcNorma = new GenericForms.CDDictionaryControl();
			_dcNorma.Dock = DockStyle.Fill;
			panelNorma.Controls.Add( _dcNorma );

			DataColumn column;
			// Corsia sinistra
			_corsieSx					= new System.Data.DataTable();
			// Descrizione is read-only in the table, and the grid styles also make U.M. read-only,
			// so only Valore is editable by the user.
			column						= _corsieSx.Columns.Add( "Descrizione" );
			column.ReadOnly				= true;
			_corsieSx.Columns.Add( "U.M." );
			_corsieSx.Columns.Add( "Valore" );
	
			// AllowNew is false so the grid shows no empty row for adding lanes; rows come only
			// from CaricaDati.
			dataGridCorsiaSx.DataSource = _corsieSx.DefaultView;
			( (System.Data.DataView)dataGridCorsiaSx.DataSource ).AllowNew = false;
			// Corsia destra
			_corsieDx					= new System.Data.DataTable();
			column						= _corsieDx.Columns.Add( "Descrizione" );
			column.ReadOnly				= true;
			_corsieDx.Columns.Add( "U.M." );
			_corsieDx.Columns.Add( "Valore" );
	
			dataGridCorsiaDx.DataSource = _corsieDx.DefaultView;
			( (System.Data.DataView)dataGridCorsiaDx.DataSource ).AllowNew = false;

			// Both tables share the ColumnChanging handler that saves the old value. Each table
			// has its own ColumnChanged handler, so the edit is processed with the matching grid,
			// table and code list.
			_corsieSx.ColumnChanging += new System.Data.DataColumnChangeEventHandler( dati_ColumnChanging );
			_corsieDx.ColumnChanging += new System.Data.DataColumnChangeEventHandler( dati_ColumnChanging );
			_corsieSx.ColumnChanged += new System.Data.DataColumnChangeEventHandler( dati_ColumnSxChanged );
			_corsieDx.ColumnChanged += new System.Data.DataColumnChangeEventHandler( dati_ColumnDxChanged );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImpostaNormative));
			this.labelNorma = new System.Windows.Forms.Label();
			this.comboBoxNorma = new System.Windows.Forms.ComboBox();
			this.comboBoxTipo = new System.Windows.Forms.ComboBox();
			this.labelTipo = new System.Windows.Forms.Label();
			this.comboBoxPersonalizza = new System.Windows.Forms.ComboBox();
			this.labelPersonalizza = new System.Windows.Forms.Label();
			this.buttonSalva = new System.Windows.Forms.Button();
			this.dataGridDati = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleNormal = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnDesc = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnUM = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnValore = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnDescEst = new System.Windows.Forms.DataGridTextBoxColumn();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonAnnulla = new System.Windows.Forms.Button();
			this.buttonNuova = new System.Windows.Forms.Button();
			this.statusBarMsg = new System.Windows.Forms.StatusBar();
			this.statusBarPanelControllo = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelModifica = new System.Windows.Forms.StatusBarPanel();
			this.dataGridCorsiaSx = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleSx = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnSxDesc = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnSxUM = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnSxVal = new System.Windows.Forms.DataGridTextBoxColumn();
			this.labelCorsiaDx = new System.Windows.Forms.Label();
			this.labelCorsiaSx = new System.Windows.Forms.Label();
			this.dataGridCorsiaDx = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleDx = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnDxDesc = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnDxUM = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnDxVal = new System.Windows.Forms.DataGridTextBoxColumn();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.panelNorma = new System.Windows.Forms.Panel();
			this.labelDati = new System.Windows.Forms.Label();
			this.panelCorsiaDx = new System.Windows.Forms.Panel();
			this.panelCorsiaSx = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dataGridDati)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelControllo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelModifica)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaSx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaDx)).BeginInit();
			this.panelCorsiaDx.SuspendLayout();
			this.panelCorsiaSx.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelNorma
			// 
			resources.ApplyResources(this.labelNorma, "labelNorma");
			this.labelNorma.Name = "labelNorma";
			// 
			// comboBoxNorma
			// 
			this.comboBoxNorma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxNorma, "comboBoxNorma");
			this.comboBoxNorma.Name = "comboBoxNorma";
			this.comboBoxNorma.SelectedIndexChanged += new System.EventHandler(this.comboBoxNorma_SelectedIndexChanged);
			// 
			// comboBoxTipo
			// 
			this.comboBoxTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxTipo, "comboBoxTipo");
			this.comboBoxTipo.Name = "comboBoxTipo";
			this.comboBoxTipo.SelectedIndexChanged += new System.EventHandler(this.comboBoxTipo_SelectedIndexChanged);
			// 
			// labelTipo
			// 
			resources.ApplyResources(this.labelTipo, "labelTipo");
			this.labelTipo.Name = "labelTipo";
			// 
			// comboBoxPersonalizza
			// 
			this.comboBoxPersonalizza.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxPersonalizza, "comboBoxPersonalizza");
			this.comboBoxPersonalizza.Name = "comboBoxPersonalizza";
			this.comboBoxPersonalizza.SelectedIndexChanged += new System.EventHandler(this.comboBoxPersonalizza_SelectedIndexChanged);
			// 
			// labelPersonalizza
			// 
			resources.ApplyResources(this.labelPersonalizza, "labelPersonalizza");
			this.labelPersonalizza.Name = "labelPersonalizza";
			// 
			// buttonSalva
			// 
			resources.ApplyResources(this.buttonSalva, "buttonSalva");
			this.buttonSalva.Name = "buttonSalva";
			this.buttonSalva.Click += new System.EventHandler(this.buttonSalva_Click);
			// 
			// dataGridDati
			// 
			this.dataGridDati.AllowSorting = false;
			this.dataGridDati.CaptionVisible = false;
			this.dataGridDati.DataMember = "";
			this.dataGridDati.FlatMode = true;
			this.dataGridDati.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridDati, "dataGridDati");
			this.dataGridDati.Name = "dataGridDati";
			this.dataGridDati.PreferredColumnWidth = 150;
			this.dataGridDati.RowHeadersVisible = false;
			this.dataGridDati.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									 this.dataGridTableStyleNormal});
			this.dataGridDati.CurrentCellChanged += new System.EventHandler(this.dataGridDati_CurrentCellChanged);
			// 
			// dataGridTableStyleNormal
			// 
			this.dataGridTableStyleNormal.AllowSorting = false;
			this.dataGridTableStyleNormal.DataGrid = this.dataGridDati;
			this.dataGridTableStyleNormal.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																														this.dataGridTextBoxColumnDesc,
																														this.dataGridTextBoxColumnUM,
																														this.dataGridTextBoxColumnValore,
																														this.dataGridTextBoxColumnDescEst});
			this.dataGridTableStyleNormal.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// dataGridTextBoxColumnDesc
			// 
			this.dataGridTextBoxColumnDesc.Format = "";
			this.dataGridTextBoxColumnDesc.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDesc, "dataGridTextBoxColumnDesc");
			this.dataGridTextBoxColumnDesc.ReadOnly = true;
			// 
			// dataGridTextBoxColumnUM
			// 
			this.dataGridTextBoxColumnUM.Format = "";
			this.dataGridTextBoxColumnUM.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnUM, "dataGridTextBoxColumnUM");
			this.dataGridTextBoxColumnUM.ReadOnly = true;
			// 
			// dataGridTextBoxColumnValore
			// 
			this.dataGridTextBoxColumnValore.Format = "";
			this.dataGridTextBoxColumnValore.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnValore, "dataGridTextBoxColumnValore");
			// 
			// dataGridTextBoxColumnDescEst
			// 
			this.dataGridTextBoxColumnDescEst.Format = "";
			this.dataGridTextBoxColumnDescEst.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDescEst, "dataGridTextBoxColumnDescEst");
			this.dataGridTextBoxColumnDescEst.ReadOnly = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonAnnulla
			// 
			this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonAnnulla, "buttonAnnulla");
			this.buttonAnnulla.Name = "buttonAnnulla";
			this.buttonAnnulla.Click += new System.EventHandler(this.buttonAnnulla_Click);
			// 
			// buttonNuova
			// 
			resources.ApplyResources(this.buttonNuova, "buttonNuova");
			this.buttonNuova.Name = "buttonNuova";
			this.buttonNuova.Click += new System.EventHandler(this.buttonNuova_Click);
			// 
			// statusBarMsg
			// 
			resources.ApplyResources(this.statusBarMsg, "statusBarMsg");
			this.statusBarMsg.Name = "statusBarMsg";
			this.statusBarMsg.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							this.statusBarPanelControllo,
																							this.statusBarPanelModifica});
			this.statusBarMsg.ShowPanels = true;
			this.statusBarMsg.SizingGrip = false;
			// 
			// statusBarPanelControllo
			// 
			resources.ApplyResources(this.statusBarPanelControllo, "statusBarPanelControllo");
			// 
			// statusBarPanelModifica
			// 
			resources.ApplyResources(this.statusBarPanelModifica, "statusBarPanelModifica");
			// 
			// dataGridCorsiaSx
			// 
			this.dataGridCorsiaSx.AllowSorting = false;
			this.dataGridCorsiaSx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridCorsiaSx.CaptionVisible = false;
			this.dataGridCorsiaSx.DataMember = "";
			this.dataGridCorsiaSx.FlatMode = true;
			this.dataGridCorsiaSx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridCorsiaSx, "dataGridCorsiaSx");
			this.dataGridCorsiaSx.Name = "dataGridCorsiaSx";
			this.dataGridCorsiaSx.RowHeadersVisible = false;
			this.dataGridCorsiaSx.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										 this.dataGridTableStyleSx});
			// 
			// dataGridTableStyleSx
			// 
			this.dataGridTableStyleSx.AllowSorting = false;
			this.dataGridTableStyleSx.DataGrid = this.dataGridCorsiaSx;
			this.dataGridTableStyleSx.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																													this.dataGridTextBoxColumnSxDesc,
																													this.dataGridTextBoxColumnSxUM,
																													this.dataGridTextBoxColumnSxVal});
			this.dataGridTableStyleSx.GridLineColor = System.Drawing.SystemColors.ActiveBorder;
			this.dataGridTableStyleSx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridTableStyleSx, "dataGridTableStyleSx");
			this.dataGridTableStyleSx.RowHeadersVisible = false;
			// 
			// dataGridTextBoxColumnSxDesc
			// 
			this.dataGridTextBoxColumnSxDesc.Format = "";
			this.dataGridTextBoxColumnSxDesc.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnSxDesc, "dataGridTextBoxColumnSxDesc");
			this.dataGridTextBoxColumnSxDesc.ReadOnly = true;
			// 
			// dataGridTextBoxColumnSxUM
			// 
			this.dataGridTextBoxColumnSxUM.Format = "";
			this.dataGridTextBoxColumnSxUM.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnSxUM, "dataGridTextBoxColumnSxUM");
			this.dataGridTextBoxColumnSxUM.ReadOnly = true;
			// 
			// dataGridTextBoxColumnSxVal
			// 
			this.dataGridTextBoxColumnSxVal.Format = "";
			this.dataGridTextBoxColumnSxVal.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnSxVal, "dataGridTextBoxColumnSxVal");
			// 
			// labelCorsiaDx
			// 
			this.labelCorsiaDx.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.labelCorsiaDx.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.labelCorsiaDx, "labelCorsiaDx");
			this.labelCorsiaDx.Name = "labelCorsiaDx";
			// 
			// labelCorsiaSx
			// 
			this.labelCorsiaSx.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.labelCorsiaSx.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.labelCorsiaSx, "labelCorsiaSx");
			this.labelCorsiaSx.Name = "labelCorsiaSx";
			// 
			// dataGridCorsiaDx
			// 
			this.dataGridCorsiaDx.AllowSorting = false;
			this.dataGridCorsiaDx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridCorsiaDx.CaptionVisible = false;
			this.dataGridCorsiaDx.DataMember = "";
			this.dataGridCorsiaDx.FlatMode = true;
			this.dataGridCorsiaDx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridCorsiaDx, "dataGridCorsiaDx");
			this.dataGridCorsiaDx.Name = "dataGridCorsiaDx";
			this.dataGridCorsiaDx.RowHeadersVisible = false;
			this.dataGridCorsiaDx.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										 this.dataGridTableStyleDx});
			// 
			// dataGridTableStyleDx
			// 
			this.dataGridTableStyleDx.AllowSorting = false;
			this.dataGridTableStyleDx.DataGrid = this.dataGridCorsiaDx;
			this.dataGridTableStyleDx.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																													this.dataGridTextBoxColumnDxDesc,
																													this.dataGridTextBoxColumnDxUM,
																													this.dataGridTextBoxColumnDxVal});
			this.dataGridTableStyleDx.GridLineColor = System.Drawing.SystemColors.ActiveBorder;
			this.dataGridTableStyleDx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridTableStyleDx, "dataGridTableStyleDx");
			this.dataGridTableStyleDx.RowHeadersVisible = false;
			// 
			// dataGridTextBoxColumnDxDesc
			// 
			this.dataGridTextBoxColumnDxDesc.Format = "";
			this.dataGridTextBoxColumnDxDesc.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDxDesc, "dataGridTextBoxColumnDxDesc");
			this.dataGridTextBoxColumnDxDesc.ReadOnly = true;
			// 
			// dataGridTextBoxColumnDxUM
			// 
			this.dataGridTextBoxColumnDxUM.Format = "";
			this.dataGridTextBoxColumnDxUM.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDxUM, "dataGridTextBoxColumnDxUM");
			this.dataGridTextBoxColumnDxUM.ReadOnly = true;
			// 
			// dataGridTextBoxColumnDxVal
			// 
			this.dataGridTextBoxColumnDxVal.Format = "";
			this.dataGridTextBoxColumnDxVal.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDxVal, "dataGridTextBoxColumnDxVal");
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// panelNorma
			// 
			resources.ApplyResources(this.panelNorma, "panelNorma");
			this.panelNorma.Name = "panelNorma";
			// 
			// labelDati
			// 
			this.labelDati.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.labelDati.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.labelDati, "labelDati");
			this.labelDati.Name = "labelDati";
			// 
			// panelCorsiaDx
			// 
			this.panelCorsiaDx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelCorsiaDx.Controls.Add(this.dataGridCorsiaDx);
			resources.ApplyResources(this.panelCorsiaDx, "panelCorsiaDx");
			this.panelCorsiaDx.Name = "panelCorsiaDx";
			// 
			// panelCorsiaSx
			// 
			this.panelCorsiaSx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelCorsiaSx.Controls.Add(this.dataGridCorsiaSx);
			resources.ApplyResources(this.panelCorsiaSx, "panelCorsiaSx");
			this.panelCorsiaSx.Name = "panelCorsiaSx";
			// 
			// FormImpostaNormative
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelCorsiaSx);
			this.Controls.Add(this.panelCorsiaDx);
			this.Controls.Add(this.labelDati);
			this.Controls.Add(this.panelNorma);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.labelCorsiaSx);
			this.Controls.Add(this.labelCorsiaDx);
			this.Controls.Add(this.statusBarMsg);
			this.Controls.Add(this.buttonNuova);
			this.Controls.Add(this.buttonAnnulla);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.dataGridDati);
			this.Controls.Add(this.buttonSalva);
			this.Controls.Add(this.comboBoxPersonalizza);
			this.Controls.Add(this.labelPersonalizza);
			this.Controls.Add(this.comboBoxTipo);
			this.Controls.Add(this.labelTipo);
			this.Controls.Add(this.comboBoxNorma);
			this.Controls.Add(this.labelNorma);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormImpostaNormative";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.FormImpostaNormative_Load);
			this.Closed += new System.EventHandler(this.FormImpostaNormative_Closed);
			((System.ComponentModel.ISupportInitialize)(this.dataGridDati)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelControllo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelModifica)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaSx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaDx)).EndInit();
			this.panelCorsiaDx.ResumeLayout(false);
			this.panelCorsiaSx.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormImpostaNormative_Load(object sender, System.EventArgs e)
		{
			// The dictionary must be loaded before Traduci and every later TrMsg call.
			Quatania.CDTranslatorMgd.IDizionarioFactoryMgd fac = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory();
			_diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)fac.getDizionario( "ImpostaNormative.dll");

			Traduci();

			// Railway norms have no lanes. The lane grids, labels and panels are hidden, and the
			// data grid, norm panel, buttons and form are moved up or shrunk by the same 123
			// pixels.
			if ( _tipoNorma == TIPONORMA_FERROVIE )
			{
				_elencoNorme	= Norma.INormaFactoryMgd.LeggiElencoNormeFerrovie();
				// Visibilita controlli presenti nel form per le corsie
				dataGridDati.Height -= 123;
				labelCorsiaDx.Visible = false;
				labelCorsiaSx.Visible = false;
				dataGridCorsiaDx.Visible = false;
				dataGridCorsiaSx.Visible = false;
				panelCorsiaDx.Visible = false;
				panelCorsiaSx.Visible = false;
				// Bottoni posizione date le corsie non visibili
				Point p		= buttonAnnulla.Location;
				panelNorma.Height -= 123; 
				p.Y -= 123;
				buttonAnnulla.Location = p;
				p		= buttonOK.Location;
				p.Y -= 123;
				buttonOK.Location = p;
				p		= buttonHelp.Location;
				p.Y -= 123;
				buttonHelp.Location = p;
				this.Height -= 123;
        
				
				_tipoDialogo = TIPO_DIALOGO.DLG_FERROVIE;
			}
			else
				if ( _tipoNorma == TIPONORMA_STRADE )
			{
				_elencoNorme	= Norma.INormaFactoryMgd.LeggiElencoNormeStradali();
				_tipoDialogo	= TIPO_DIALOGO.DLG_STRADE;
			}
			// With no norm given, a temporary norm of the requested kind supplies the defaults.
			// The value under code 100 picks the norm entry, code 101 is kept in _tipoIniziale and
			// code 5 in _personalizzata, to be applied later by the cascading handlers.
			if( _normaAttiva == null )
			{
				Norma.INormaFactoryMgd fnorma	= Norma.INormaFactoryMgd.getFactory( 0 );
				INormaMgd dummy					= (INormaMgd)fnorma.getNorma( (int)_tipoNorma );
				DatoMgd dato					= new DatoMgd();
				dummy.getDato( 100, dato );
				DatoMgd dato2					= new DatoMgd();
				dummy.getDato( 101, dato2 );
				_tipoIniziale				= dato2.intero;
				dummy.getDato( 5, dato2 );
				_personalizzata = dato2.stringa;
				
				int indice = 0;
				int count = 0;
				foreach( DatoMgd dm in _elencoNorme )
				{
					comboBoxNorma.Items.Add( dm.stringa );
					if ( dm.intero == dato.intero )
						indice = count;
					count ++;
				}
				// The combo starts empty, so this assignment changes the index and fires
				// comboBoxNorma_SelectedIndexChanged, which loads the norm and starts the cascade
				// that fills type and customization.
				comboBoxNorma.SelectedIndex = indice;
				return;
			}
			else
			{
				// With a norm given, the same steps run, but the selections are read from that
				// norm.
				DatoMgd dato		= new DatoMgd();
				_normaAttiva.getDato( 100, dato );

				int indice = 0;
				{
					int count = 0;
					foreach( DatoMgd dm in _elencoNorme )
					{
						comboBoxNorma.Items.Add( dm.stringa );
						if ( dm.intero == dato.intero )
							indice = count;
						count ++;
					}
					// This fires the norm handler, which loads a fresh norm from the factory into
					// _iNorma and fills _elencoTipi; the given norm replaces it as working norm a
					// few lines below.
					comboBoxNorma.SelectedIndex = indice;

					// The position of the type whose intero matches the value under code 101 is
					// found; setting it fires the type handler.
					_normaAttiva.getDato( 101, dato );
					count = 0;
					foreach( DatoMgd dm in _elencoTipi )
					{
						if ( dm.intero == dato.intero )
							break;
						count ++;
					}
					comboBoxTipo.SelectedIndex = count;

					// From here on the given norm is the working norm, so edits apply to it
					// directly.
					_iNorma = _normaAttiva;
					_iNorma.DatoChanged +=new DatoEventHandler(_iNorma_DatoChanged);
					CaricaDati();
					_normaAttiva.getDato( 5, dato );
					string normativa;
					// An empty name under code 5 means the standard values. FindString matches by
					// prefix without regard to case; when nothing matches, the selection made by
					// the type handler stays.
					if( dato.stringa == "" )
						normativa = "Standard";
					else
						normativa = dato.stringa;
					count = comboBoxPersonalizza.FindString( normativa );
					if( count != -1 )
						comboBoxPersonalizza.SelectedIndex = count;
				}
			}
		}

		private void comboBoxNorma_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the norm chosen in comboBoxNorma and refills comboBoxTipo with its types.
			comboBoxTipo.Items.Clear();

			int indexPrec	= _indexNorma;
			_indexNorma		= comboBoxNorma.SelectedIndex;

			DatoMgd dato	= (DatoMgd)_elencoNorme[ _indexNorma ];

			Norma.INormaFactoryMgd fNorma;
			// If loading fails, the message is shown and the previous entry is reselected, which
			// re-enters this handler for that entry.
			try
			{
				fNorma			= Norma.INormaFactoryMgd.getFactory( 0 );
				// The previous working norm is released before being replaced.
				if( _iNorma != null )
					_iNorma.liberaPtr();
				_iNorma			= (INormaMgd)fNorma.getNorma( dato.intero );
				_iNorma.DatoChanged +=new DatoEventHandler(_iNorma_DatoChanged);
				_elencoTipi		= _iNorma.getLISTATIPI();
			}
			catch( Exception ex )
			{
				MessageBox.Show(ex.Message);
				_indexNorma = indexPrec;
				comboBoxNorma.SelectedIndex = _indexNorma;
				return;
			}
			int index = -1;
			int count = 0;
			foreach( DatoMgd dm in _elencoTipi )
			{
				comboBoxTipo.Items.Add( dm.stringa );
				// Only the first assignment changes the index, because the combo was cleared, so
				// the type handler fires once for the first type. For example, with types coded 3
				// and 7 and _tipoIniziale 7, it fires for 3 and then again when index 1 is set
				// below.
				comboBoxTipo.SelectedIndex = 0;
				if( dm.intero == _tipoIniziale )
					index = count;
				count ++;
			}
			if( index != -1 )
			{
				comboBoxTipo.SelectedIndex = index;
				// Cleared so the initial type is applied only on the first load.
				_tipoIniziale = -1;
			}
		}

		private void _iNorma_DatoChanged(object sender, DatoEventArgs e)
		{
			// Any change notified by the norm reloads the shown values.
			CaricaDati();
		}

		/// <summary>
		/// Elenco dei tipi in corrispondenza con quelli standard
		/// </summary>
		private void comboBoxTipo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Sets the chosen type on the norm and lists its customizations, with a "Standard"
			// entry always at index 0.
			comboBoxPersonalizza.Items.Clear();

			int indexT		= comboBoxTipo.SelectedIndex;
			DatoMgd datoTipo= (DatoMgd)_elencoTipi[ indexT ];
			_iNorma.setTipo( datoTipo.intero );

			ArrayList lista		= null;
			try
			{
				lista			= _iNorma.getLISTATIPIPersonalizzati( datoTipo.intero );
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			int index = 0;
			int count = 0;
			comboBoxPersonalizza.Items.Add( "Standard" );
			if ( lista.Count > 0)
			{
				// Counting starts from 1 because of "Standard". For example, customizations A and
				// B with _personalizzata B give index 2, and a name not found leaves 0.
				foreach (DatoMgd dm in lista)
				{
					count ++;
					if( dm.stringa == _personalizzata )
						index = count;
					comboBoxPersonalizza.Items.Add( dm.stringa );
				}
			}
			// The combo was cleared, so this always fires the customization handler, which applies
			// the chosen name to the norm.
			comboBoxPersonalizza.SelectedIndex = index;
			CaricaDati();

			// The string returned for code -994 on a copy of the type entry is used as the example
			// image path. The Bitmap constructor throws ArgumentException when the file can't be
			// opened as an image, and then the picture is left empty.
			DatoMgd d = datoTipo.getCopia();
			_iNorma.getDato( -994, d );
			Bitmap bmp;
			try
			{
				bmp = new Bitmap( d.stringa );
				pictureBoxEsempio.Image = bmp;
			}
			catch( ArgumentException )
			{
				pictureBoxEsempio.Image = null;
			}
		}

		private void comboBoxPersonalizza_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int indexT					= comboBoxTipo.SelectedIndex;
			DatoMgd datoTipo			= (DatoMgd)_elencoTipi[ indexT ];

			int indexP					= comboBoxPersonalizza.SelectedIndex;
			string testo				= comboBoxPersonalizza.Items[ comboBoxPersonalizza.SelectedIndex ].ToString();
			// "Standard" sets the type with an empty name and disables Salva, since only a named
			// customization can be saved over.
			if( testo == "Standard" )
			{
				_iNorma.setTipo( datoTipo.intero, "" );
				buttonSalva.Enabled = false;
			}
			else
			{
				_iNorma.setTipo( datoTipo.intero, testo );
				buttonSalva.Enabled = true;
			}

			CaricaDati();
		}

		private void CaricaDati()
		{
			// Rebinds the dictionary control and, for road norms only, rebuilds both lane tables.
			// Each side first gets a row for its lane count, then one row per lane code, starting
			// at 20000 for left and 10000 for right, with at most 10 codes. For example, a count
			// of 3 reads codes 20000 to 20002. Only codes returned with the OK flag get a row, and
			// each row's code goes into the parallel list. _controllaValore stays off throughout,
			// so filling rows doesn't count as edits.
			_dcNorma.setCDObjectMgd(_iNorma, 0);

			DataRow row;
			DatoMgd dato		= new DatoMgd();
			_tipiDato.Clear();
			_controllaValore	= false;

			if ( _tipoNorma == TIPONORMA_STRADE )
			{
				// Caricamento corsie
				int nCorsie		= 0;

				// Corsia sx
				_corsieSx.Clear();
				_tipiDatoSx.Clear();
				DatoMgd numsx			= new DatoMgd();
				DatoMgd.RES resNumsx	= (DatoMgd.RES)_iNorma.getDato( (int)STDATO.STCORSIESX, numsx );

				// RES is a set of flags, so OK is tested by masking rather than by equality.
				if( (resNumsx & DatoMgd.RES.OK ) == DatoMgd.RES.OK )
				{
					string desc	= _iNorma.getDescrizioneDato( (int)STDATO.STCORSIESX, 2 );
					string um		= _iNorma.getDescrizioneDato( (int)STDATO.STCORSIESX, 4 );
					string val		= _iNorma.getDescrizioneDato( (int)STDATO.STCORSIESX, 5, 3 );

					row				= _corsieSx.NewRow();
					row[ "Descrizione" ]= desc;
					row[ "U.M." ]	= um;
					row[ "Valore" ]	= val;
					// The displayed count text decides how many lane codes the loop below reads.
					nCorsie			= Convert.ToInt32( val );
					_tipiDatoSx.Add( (int)STDATO.STCORSIESX );
					_corsieSx.Rows.Add( row );
				}

				for( int i = 20000; ( i < 20000 + nCorsie ) && ( i < 20010); i ++ )
				{
					DatoMgd.RES res = (DatoMgd.RES)_iNorma.getDato( i, dato );
					if( ( res & DatoMgd.RES.OK ) == DatoMgd.RES.OK )
					{
						string desc	= _iNorma.getDescrizioneDato( i, 2 );
						string um	= _iNorma.getDescrizioneDato( i, 4 );
						string val	= _iNorma.getDescrizioneDato( i, 5, 3 );

						row				= _corsieSx.NewRow();
						row[ "Descrizione" ]= desc;
						row[ "U.M." ]	= um;
						row[ "Valore" ]	= val;
						_tipiDatoSx.Add( i );
						_corsieSx.Rows.Add( row );
					}
				}
				// Corsia dx
				_corsieDx.Clear();
				_tipiDatoDx.Clear();
				DatoMgd numdx	= new DatoMgd();
				DatoMgd.RES resNumdx	= (DatoMgd.RES)_iNorma.getDato( (int)STDATO.STCORSIEDX, numdx );

				if( (resNumdx & DatoMgd.RES.OK ) == DatoMgd.RES.OK )
				{
					string desc	= _iNorma.getDescrizioneDato( (int)STDATO.STCORSIEDX, 2 );
					string um		= _iNorma.getDescrizioneDato( (int)STDATO.STCORSIEDX, 4 );
					string val		= _iNorma.getDescrizioneDato( (int)STDATO.STCORSIEDX, 5, 3 );

					row				= _corsieDx.NewRow();
					row[ "Descrizione" ]= desc;
					row[ "U.M." ]	= um;
					row[ "Valore" ]	= val;
					nCorsie			= Convert.ToInt32( val );
					_tipiDatoDx.Add( (int)STDATO.STCORSIEDX );
					_corsieDx.Rows.Add( row );
				}

				for( int i = 10000; ( i < 10000 + nCorsie ) && ( i < 10010 ); i ++ )
				{
					DatoMgd.RES res = (DatoMgd.RES)_iNorma.getDato( i, dato );
					if( ( res & DatoMgd.RES.OK ) == DatoMgd.RES.OK )
					{
						string desc	= _iNorma.getDescrizioneDato( i, 2 );
						string um	= _iNorma.getDescrizioneDato( i, 4 );
						string val	= _iNorma.getDescrizioneDato( i, 5, 3 );

						row				= _corsieDx.NewRow();
						row[ "Descrizione" ]= desc;
						row[ "U.M." ]	= um;
						row[ "Valore" ]	= val;
						_tipiDatoDx.Add( i );
						_corsieDx.Rows.Add( row );
					}
				}
			}
			_controllaValore	= true;
		}

		private void dati_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
		}

		private void dati_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			// Records the cell's text before a user edit so ColumnChanged can restore it. It is
			// skipped during programmatic writes, so a rollback does not overwrite the saved
			// value.
			if( _controllaValore )
				_valorePrecedente = e.Row[ e.Column ].ToString();
		}

		private void ColumnChanged(System.Windows.Forms.DataGrid dGrid, System.Data.DataTable table, System.Collections.ArrayList tipiDato)
		{
			// Validates and applies the edit in the current cell of the given grid, using the
			// row's code from the parallel list. For roads, codes 1–8 take text, 100–109 take an
			// integer, and 1000–1036 and lane codes 10000–10010 or 20000–20010 take a real. For
			// railways the ranges are 1–6, 100–103 and 1000–1158. A read-only code, a parse
			// failure or a zero result from setDato restores the previous text with
			// _controllaValore off.
			DataGridCell cell	= dGrid.CurrentCell;
			string testo		= table.Rows[ cell.RowNumber ][ 2 ].ToString();	
			int tipoDato		= (int)tipiDato[ cell.RowNumber ];

			DatoMgd dato		= new DatoMgd();
			DatoMgd.RES res		= (DatoMgd.RES)_iNorma.getDato( tipoDato, dato ); 
			if( ( res & DatoMgd.RES.READONLY ) == DatoMgd.RES.READONLY )
			{
				_controllaValore	= false;
				table.Rows[ cell.RowNumber ][ 2 ] = _valorePrecedente;
				_controllaValore	= true;	
				_msg = _diz.TrMsg("Dato non modificabile" );
				return;
			}
			
			statusBarPanelModifica.Text = "";

			// Controllo su valori
			int inizio, fine;
			if( _tipoDialogo == TIPO_DIALOGO.DLG_STRADE ) // Stradale
			{
				inizio = 1; fine = 8;
			}
			else // Ferroviario
			{
				inizio = 1; fine = 6;
			}
			if( tipoDato >= inizio && tipoDato <= fine )
				dato.stringa = testo;

			if( _tipoDialogo == TIPO_DIALOGO.DLG_STRADE ) // Stradale
			{
				inizio = 100; fine = 109;
			}
			else // Ferroviario
			{
				inizio = 100; fine = 103;
			}
			if( tipoDato >= inizio && tipoDato <= fine )
			{
				try
				{
					dato.intero = Int32.Parse( testo );
				}
				catch( FormatException fe )
				{
					MessageBox.Show( fe.Message );
					_controllaValore	= false;
					table.Rows[ cell.RowNumber ][ 2 ] = _valorePrecedente;
					_controllaValore	= true;
					return;
				}
			}
			
			if( _tipoDialogo == TIPO_DIALOGO.DLG_STRADE ) // Stradale
			{
				inizio = 1000; fine = 1036;
			}
			else // Ferroviario
			{
				inizio = 1000; fine = 1158;
			}
			if( tipoDato >= inizio && tipoDato <= fine )
			{
				try
				{
					// Conversione con il punto come separatore decimale
					System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
					// The culture's number format is cloned because a culture's NumberFormat may
					// be read-only. Only the decimal separator changes, so "2.75" gives 2.75 on
					// any installed culture.
					System.Globalization.NumberFormatInfo nf = (System.Globalization.NumberFormatInfo)ci.NumberFormat.Clone();
					nf.NumberDecimalSeparator = ".";
					dato.reale = Double.Parse( testo, nf );
				}
				catch( FormatException fe )
				{
					MessageBox.Show( fe.Message );
					_controllaValore	= false;
					table.Rows[ cell.RowNumber ][ 2 ] = _valorePrecedente;
					_controllaValore	= true;
					return;
				}
			}
			
			if( _tipoDialogo == TIPO_DIALOGO.DLG_STRADE ) // Stradale
			{
				if( ( tipoDato >= 20000 && tipoDato <= 20010 ) || ( tipoDato >= 10000 && tipoDato <= 10010 ) )
				{
					try
					{
						System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
						System.Globalization.NumberFormatInfo nf = (System.Globalization.NumberFormatInfo)ci.NumberFormat.Clone();
						nf.NumberDecimalSeparator = ".";
						dato.reale = Double.Parse( testo, nf );
					}
					catch( FormatException fe )
					{
						MessageBox.Show( fe.Message );
						_controllaValore	= false;
						table.Rows[ cell.RowNumber ][ 2 ] = _valorePrecedente;
						_controllaValore	= true;
						return;
					}
				}
			}
			// Setto nella normativa
			dato.tipo			= tipoDato;
			// The value, now carrying the row's code, is sent to the norm.
			res					= (DatoMgd.RES)_iNorma.setDato( dato, 1 );
			if( res == 0 )
			{
				_controllaValore	= false;
				_msg = _diz.TrMsg("Dato non modificabile");
				table.Rows[ cell.RowNumber ][ 2 ] = _valorePrecedente;
				_controllaValore	= true;
			}
			else
			{
				// Reloading rebuilds the tables, so the current cell is set back to the edited
				// one.
				CaricaDati();
				dGrid.CurrentCell	= cell;
			}
			statusBarPanelModifica.Text = _diz.TrMsg( "Modificato" );

			// Any edit on a named customization enables saving it.
			if( comboBoxPersonalizza.Text != "Standard" )
				buttonSalva.Enabled = true;
		}

		private void dataGridDati_CurrentCellChanged(object sender, System.EventArgs e)
		{
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The designer's DialogResult.OK closes the form. With a caller's norm, NormaAttiva
			// then returns the working norm; otherwise the working norm is made current through
			// setCNorma_Corrente.
			if( _normaAttiva != null )
				_normaAttiva = _iNorma;
			else
				_iNorma.setCNorma_Corrente();
		}

		private void buttonSalva_Click(object sender, System.EventArgs e)
		{
			int indexP					= comboBoxPersonalizza.SelectedIndex;
			string testo				= comboBoxPersonalizza.Items[ comboBoxPersonalizza.SelectedIndex ].ToString();
			// Saves the working values over the selected customization; "Standard" is never saved.
			if( testo != "Standard" )
			{
				_iNorma.SalvaPersonalizzata( 1 );
				statusBarPanelModifica.Text = "";
			}
		}

		/// <summary>
		/// Inserisce un nuovo elemento nella combo delle personalizzazioni
		/// </summary>
		private void buttonNuova_Click(object sender, System.EventArgs e)
		{
			DialogResult esito = MessageBox.Show( _diz.TrMsg( "Conferma salvataggio nuova normativa?" ), _diz.TrMsg( "Nuova Personalizzata" ), MessageBoxButtons.YesNo );
			if( esito == DialogResult.Yes )
			{
				// After confirmation, a value with code 5 goes to setDato with 0,
				// SalvaPersonalizzata(0) is called, and campo.stringa is then read as the new
				// entry's text.
				DatoMgd campo = new DatoMgd();
				// NomeNormativa
				campo.tipo			= 5;
				_iNorma.setDato( campo, 0 );

				_iNorma.SalvaPersonalizzata( 0 );
				int indice			= comboBoxPersonalizza.Items.Add( campo.stringa );

				// Rerunning the type handler clears the customization combo and refills it from
				// the norm, so indice is applied to the refreshed list.
				comboBoxTipo_SelectedIndexChanged( this, new EventArgs() );

				comboBoxPersonalizza.SelectedIndex = indice;

				statusBarPanelModifica.Text = "";
				buttonSalva.Enabled = true;
			}
		}

		private void buttonAnnulla_Click(object sender, System.EventArgs e)
		{
			// Releases the working norm; the designer's DialogResult.Cancel closes the form.
			_iNorma.liberaPtr();
		}

		private void dati_ColumnSxChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			// Ignores programmatic writes; user edits in the left grid go to ColumnChanged with
			// the left grid, table and codes.
			if( !_controllaValore ) 
				return;

			ColumnChanged( dataGridCorsiaSx, _corsieSx, _tipiDatoSx );
		}
		private void dati_ColumnDxChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if( !_controllaValore ) 
				return;
			ColumnChanged( dataGridCorsiaDx, _corsieDx, _tipiDatoDx );
		}

		
		private void Traduci()
		{
			// Replaces each caption with the dictionary translation of its own current text. It
			// must run once, after _diz is loaded, because a second run would look up text that is
			// already translated.
			this.Text							= _diz.TrMsg( this.Text ); 
			buttonAnnulla.Text					= _diz.TrMsg( buttonAnnulla.Text ); 
			buttonHelp.Text						= _diz.TrMsg( buttonHelp.Text ); 
			buttonNuova.Text					= _diz.TrMsg( buttonNuova.Text ); 
			buttonOK.Text						= _diz.TrMsg( buttonOK.Text ); 
			buttonSalva.Text					= _diz.TrMsg( buttonSalva.Text ); 
			dataGridTextBoxColumnDesc.HeaderText= _diz.TrMsg( dataGridTextBoxColumnDesc.HeaderText ); 
			dataGridTextBoxColumnDescEst.HeaderText= _diz.TrMsg( dataGridTextBoxColumnDescEst.HeaderText ); 
			dataGridTextBoxColumnDxDesc.HeaderText= _diz.TrMsg( dataGridTextBoxColumnDxDesc.HeaderText ); 
			dataGridTextBoxColumnDxUM.HeaderText= _diz.TrMsg( dataGridTextBoxColumnDxUM.HeaderText ); 
			dataGridTextBoxColumnDxVal.HeaderText= _diz.TrMsg( dataGridTextBoxColumnDxVal.HeaderText ); 
			dataGridTextBoxColumnSxDesc.HeaderText= _diz.TrMsg( dataGridTextBoxColumnSxDesc.HeaderText ); 
			dataGridTextBoxColumnSxUM.HeaderText= _diz.TrMsg( dataGridTextBoxColumnSxUM.HeaderText ); 
			dataGridTextBoxColumnSxVal.HeaderText= _diz.TrMsg( dataGridTextBoxColumnSxVal.HeaderText ); 
			dataGridTextBoxColumnUM.HeaderText	= _diz.TrMsg( dataGridTextBoxColumnUM.HeaderText ); 
			dataGridTextBoxColumnValore.HeaderText= _diz.TrMsg( dataGridTextBoxColumnValore.HeaderText ); 
			labelCorsiaDx.Text					= _diz.TrMsg( labelCorsiaDx.Text ); 
			labelCorsiaSx.Text					= _diz.TrMsg( labelCorsiaSx.Text ); 
			labelNorma.Text						= _diz.TrMsg( labelNorma.Text ); 
			labelPersonalizza.Text				= _diz.TrMsg( labelPersonalizza.Text ); 
			labelTipo.Text						= _diz.TrMsg( labelTipo.Text ); 
			labelDati.Text						= _diz.TrMsg( labelDati.Text ); 

		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			string a = "";
			// Opens the help file under the program path at the topic for the current dialog mode.
			a = CDProjectManager.Utils().GetCDPath();
			string fileHelp	= a + @"Help\CDHelp.chm";
			if( _tipoDialogo == TIPO_DIALOGO.DLG_STRADE )
				Help.ShowHelp( this, fileHelp, "_Comando_Imposta_gt_Normativa_Stradali_cdsetroad_.htm")	;
			else
				Help.ShowHelp( this, fileHelp, "_Comando_Imposta_gt_Normative_Ferroviarie_cdsetrail_New_.htm")	;
		}

		private void FormImpostaNormative_Closed(object sender, System.EventArgs e)
		{
			// Unloads the dictionary loaded in the Load handler; _diz is null if Load never ran.
			if( _diz != null )
				_diz.scarica();
		}
	}
}
