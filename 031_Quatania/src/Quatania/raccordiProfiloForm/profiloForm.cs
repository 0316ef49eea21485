/*
 * Shows a profile as two editable grids and writes each accepted edit back into it. One grid holds
 * one row per vertex. The other holds one row per interior vertex and carries its Raccordi data.
 * Both grids are filled from profilo with DatoMgd get/set calls tagged by tipo codes, and the
 * results of the profile's norm checks are copied into the VerticiVerifiche and RaccordiVerifiche
 * tables. A cell edit goes through the DataTable ColumnChanged handlers. They push the new value
 * into profilo, run verifica, and on success rebuild the derived columns with aggiornaDataGrids;
 * on failure they restore the old datum and reject the row changes. The counter
 * dataGridsInPopolamento is shared by these handlers so that the form's own writes to the rows are
 * not taken as user edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Profilo;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDTranslatorMgd;

namespace Quatania.raccordiProfiloForm
{
    /// <summary>
    /// Load reads profilo and tracciatoAssociato without null checks, so the caller must assign
    /// both before the form is shown. Load does not fill the grids; the first call to
    /// popolaDataGrids must also come from the caller.
    /// </summary>
    public class profiloForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.DataGrid dataGridVertici;
		private System.Data.DataSet DataSetVertici;
		private System.Data.DataTable dataTableVertici;
		private System.Data.DataTable dataTableVerticiVerifiche;
		private System.Windows.Forms.ContextMenu ContextMenuVertici;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSeleziona;
		private System.Data.DataColumn dataColumn34;
		private System.Data.DataColumn dataColumn35;
		private System.Data.DataColumn dataColumn36;
		private System.Data.DataView dataViewRaccordiVerifiche;
        private System.Windows.Forms.GroupBox groupBoxCartiglio;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxTipo;
        private System.Windows.Forms.ContextMenu contextMenuRaccordi;
        private System.Data.DataColumn dataColumnTipo;
        private System.Windows.Forms.MenuItem menuItemImpostaRaccordi;
        private System.Windows.Forms.MenuItem menuItemAggiungiVertice;
        private System.Windows.Forms.MenuItem menuItemInserisciVertice;
        private System.Windows.Forms.MenuItem menuItemEliminaVertice;
        private System.Windows.Forms.MenuItem menuItemSelezionaTuttoVertici;
        private System.Windows.Forms.MenuItem menuItemSelezionaTuttoRaccordi;
        private System.Windows.Forms.MenuItem menuItemSeparaVertici;
        private System.Windows.Forms.MenuItem menuItemSeparaRaccordi;
        private System.Windows.Forms.MenuItem menuItemCopia;
        private System.Windows.Forms.MenuItem menuItemCopiaRaccordi;
        private System.Windows.Forms.TextBox TextBoxLayer;
        private System.Windows.Forms.CheckBox checkBoxMantieniOriginale;
        private System.Windows.Forms.DataGrid dataGridRaccordi;
        private System.Windows.Forms.GroupBox groupBoxPolilinea;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelDiagrammaVelocita;
        private System.Windows.Forms.Button buttonImpostaNormativa;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelProgI;
        private System.Windows.Forms.Label labelQuotaRif;
        private System.Windows.Forms.Label labelProgF;
        private System.Windows.Forms.Label labelQuotaMax;
        private System.Windows.Forms.Label labelDiagVel;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn10;
		private System.Data.DataColumn dataColumn11;
		private System.Data.DataColumn dataColumn12;
		private System.Data.DataColumn dataColumn13;
		private System.Data.DataColumn dataColumn14;
		private System.Windows.Forms.DataGridTableStyle verticiTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn verticiN;
		private System.Windows.Forms.DataGridTextBoxColumn verticiProgressiva;
		private System.Windows.Forms.DataGridTextBoxColumn verticiQuota;
		private System.Windows.Forms.DataGridTextBoxColumn verticiParziale;
		private System.Windows.Forms.DataGridTextBoxColumn verticiParzialeR;
		private System.Windows.Forms.DataGridTextBoxColumn verticiI;
		private System.Windows.Forms.DataGridTextBoxColumn verticiDislivello;
		private System.Windows.Forms.DataGridTextBoxColumn verticiLunghezza;
		private System.Windows.Forms.DataGridTextBoxColumn verticiLunghezzaR;
		/// <summary>
		/// Set to true only when the Seleziona button closes the form, and reset to false on each
		/// Load, so the caller can tell that exit apart from any other way of closing the form.
		/// </summary>
		private bool seleziona;
		private System.Data.DataView dataViewVertici;
		private System.Data.DataColumn dataColumn15;

        /// <summary>
        /// Guard against reentry. While it is above zero, the ColumnChanged handlers and
        /// comboBoxTipo_SelectedIndexChanged return at once. Code that writes rows raises it before
        /// writing and sets it back to 0 afterwards; it is reset, not decremented, so nesting does
        /// not stack.
        /// </summary>
        private int dataGridsInPopolamento;
		private System.Data.DataColumn dataColumn16;
		private System.Data.DataView dataViewVerticiVerifiche;
		private System.Data.DataColumn dataColumn17;
		private System.Data.DataTable dataTableRaccordi;
		private System.Data.DataTable dataTableRaccordiVerifiche;
		private System.Data.DataColumn dataColumn18;
		private System.Data.DataColumn dataColumn20;
		private System.Data.DataColumn dataColumn21;
		private System.Data.DataColumn dataColumn22;
		private System.Data.DataColumn dataColumn23;
		private System.Data.DataColumn dataColumn24;
		private System.Data.DataColumn dataColumn25;
		private System.Data.DataColumn dataColumn26;
		private System.Data.DataColumn dataColumn27;
		private System.Data.DataColumn dataColumn28;
		private System.Data.DataColumn dataColumn29;
		private System.Data.DataColumn dataColumn30;
		private System.Data.DataColumn dataColumn31;
		private System.Data.DataColumn dataColumn32;
		private System.Data.DataColumn dataColumn33;
		private System.Windows.Forms.DataGridTableStyle raccordiTableStyle;
        private System.Data.DataView dataViewRaccordi;
        private System.Windows.Forms.DataGridTextBoxColumn N;
        private DataGrigCustomColumns.DataGridComboBoxColumn tipoRaccordo;
        private System.Windows.Forms.DataGridTextBoxColumn RaggioVer;
        private System.Windows.Forms.DataGridTextBoxColumn DeltaI;
        private System.Windows.Forms.DataGridTextBoxColumn Sviluppo;
        private System.Windows.Forms.DataGridTextBoxColumn progI;
        private System.Windows.Forms.DataGridTextBoxColumn progF;
        private System.Windows.Forms.DataGridTextBoxColumn ParzialeR;
        private System.Windows.Forms.DataGridBoolColumn SorpDc;
        private System.Windows.Forms.DataGridTextBoxColumn Vel;
        private System.Windows.Forms.DataGridBoolColumn VelDaTrac;
        private System.Windows.Forms.DataGridTextBoxColumn RaggioMin;
		
		/// <summary>
		/// Profile edited by the form. It can be replaced outright by
		/// menuItemImpostaRaccordi_Click, so callers should read it again after the dialog closes
		/// instead of keeping an earlier reference.
		/// </summary>
		public CDGeomMgd.Profilo.IProfiloMgd				profilo;

		/// <summary>
		/// When isValido is true, the norm and the speed diagram come from here; otherwise the
		/// profile's own norm is used. buttonImpostaNormativa_Click may swap in a new object.
		/// </summary>
		public CDGeomMgd.Tracciato.ITracciato_0810			tracciatoAssociato;

		/// <summary>
		/// Set only after the tracciato norm dialog returns OK, so the caller knows
		/// tracciatoAssociato was replaced.
		/// </summary>
		public bool											_normativaTracciatoModificata;

		/// <summary>
		/// Returns the text of the layer box as typed. Load seeds it from the profile or from the
		/// project default settings.
		/// </summary>
		public string Layer()
		{
			return TextBoxLayer.Text;
		}
		
		/// <summary>
		/// Load always resets the box to unchecked, so this returns true only if the user ticked it
		/// during this showing.
		/// </summary>
		public bool MantieniOriginale()
		{
			return checkBoxMantieniOriginale.Checked;
		}

		public bool Seleziona
		{
			get { return seleziona; }
		}

        /// <summary>
        /// Translator used for every visible caption and message. trForm and ColonneCustom pass
        /// their designer texts through TrMsg.
        /// </summary>
        public CDTranslatorMgd.IDizionarioMgd diz = CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("raccordiProfiloForm.dll");
			
		public profiloForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			//imposto l'icona standard di Civil
			//
			String pathIcon = ProjectManager.CDProjectManager.Utils().GetCDPath();
			// The icon file is looked up in the folder returned by GetCDPath; the string is joined
			// by plain concatenation, so that path must already end with a separator.
			pathIcon    += "Civil_d.ico";
			System.IO.FileInfo finfo = new System.IO.FileInfo(pathIcon);
		
			// The icon is set only if the file exists, so a missing icon leaves the default icon
			// in place and raises no error.
			if(finfo.Exists)
			{
				System.Drawing.Icon icon = new System.Drawing.Icon(pathIcon);
				this.Icon              = icon;
			}

            //
            // Inserimento colonne
            //

            ColonneCustom();

            // Runs after ColonneCustom. The custom columns already got translated headers when
            // they were created, so trForm only needs to translate the designer-made captions.
            trForm();

		}

        /// <summary>
        /// Adds the columns that are built in code: an image column and a button column for each
        /// grid, plus the Tipo combo column for the Raccordi grid. The Raccordi table style gets
        /// all its columns here, so the order of the AddRange call below sets the order on screen.
        /// </summary>
        private void ColonneCustom()
        {
            //COLONNE CUSTOM PER LA GRIGLIA DEI VERTICI
            TextImage.DataGridSimpleTextImageColumn textImgCol = new TextImage.DataGridSimpleTextImageColumn("grey.bmp", "Quatania.raccordiProfiloForm");
            // The Esito cells hold bitmap file names such as "green.bmp" or "red.bmp", which the
            // image column looks up. grey.bmp is passed to the constructor and the other two are
            // added with AddBitmap.
            textImgCol.HeaderText = diz.TrMsg( "Esito");
            textImgCol.MappingName = "Esito";
            textImgCol.AddBitmap("red.bmp");
            textImgCol.AddBitmap("green.bmp");
            textImgCol.Width = 33;
            verticiTableStyle.GridColumnStyles.Add(textImgCol);

            TextButton.DataGridSimpleTextButtonColumn pulsantecol = new TextButton.DataGridSimpleTextButtonColumn();
            pulsantecol.HeaderText = diz.TrMsg("Verifiche");
            // The button column is bound to the VerticiVerifiche column, whose default is an empty
            // string, so the cell shows only the button and clicks go to gridVertici_ButtonClick.
            pulsantecol.MappingName = "VerticiVerifiche";
            pulsantecol.ButtonDownName = "Quatania.raccordiProfiloForm.button-down.bmp";
            pulsantecol.ButtonUpName = "Quatania.raccordiProfiloForm.button-up.bmp";
            pulsantecol.Width = 50;
            verticiTableStyle.GridColumnStyles.Add(pulsantecol);
            pulsantecol.CellButtonClick += new TextButton.CellButtonClickEventHandler(this.gridVertici_ButtonClick);

            //COLONNE CUSTOM PER LA GRIGLIA DEI RACCORDI

            DataTable dataTableTipo = new DataTable();
            // Lookup table for the combo column. Number holds the value stored in the Tipo cell,
            // "Circ" or "Par", and Name holds the translated text that is shown.
            dataTableTipo.Columns.Add(new DataColumn("Number"));
            dataTableTipo.Columns.Add(new DataColumn("Name"));
            dataTableTipo.Rows.Add(new object[] { "Circ", diz.TrMsg("Circolare")});
            dataTableTipo.Rows.Add(new object[] { "Par", diz.TrMsg("Parabolico") });

            
            // Binds the combo to the Tipo column, so picking an entry writes "Circ" or "Par" into
            // the row. That write fires dataTableRaccordi_ColumnChanged.
            tipoRaccordo = new DataGrigCustomColumns.DataGridComboBoxColumn("Tipo", dataTableTipo, "Name", "Number", dataGridRaccordi);
            tipoRaccordo.HeaderText = diz.TrMsg("Tipo");
            tipoRaccordo.NullText = "3";

            TextImage.DataGridSimpleTextImageColumn RaccordiCountCol = new TextImage.DataGridSimpleTextImageColumn("grey.bmp", "Quatania.raccordiProfiloForm");
            RaccordiCountCol.HeaderText = diz.TrMsg("Esito");
            RaccordiCountCol.MappingName = "Esito";
            RaccordiCountCol.AddBitmap("red.bmp");
            RaccordiCountCol.AddBitmap("green.bmp");
            RaccordiCountCol.Width = 33;

            TextButton.DataGridSimpleTextButtonColumn RaccordiRetButtonCol = new TextButton.DataGridSimpleTextButtonColumn();
            RaccordiRetButtonCol.HeaderText = diz.TrMsg("Verifiche");
            RaccordiRetButtonCol.MappingName = "RaccordiVerifiche";
            RaccordiRetButtonCol.ButtonDownName = "Quatania.raccordiProfiloForm.button-down.bmp";
            RaccordiRetButtonCol.ButtonUpName = "Quatania.raccordiProfiloForm.button-up.bmp";
            RaccordiRetButtonCol.Width = 50;
            RaccordiRetButtonCol.CellButtonClick += new TextButton.CellButtonClickEventHandler(this.gridRaccordi_ButtonClick);

            // The designer's raccordiTableStyle has no columns of its own; this call builds the
            // full visible order, with Esito and the check button at the end.
            raccordiTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] { this.N, this.tipoRaccordo, this.RaggioVer, this.DeltaI, this.Sviluppo, this.progI, this.progF, this.ParzialeR, this.SorpDc, this.Vel, this.VelDaTrac, this.RaggioMin, RaccordiCountCol, RaccordiRetButtonCol });
        }

        public void SetTextBox1(string txt)
        {
            
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer

        /// <summary>
        /// The DataViews forbid adding and deleting, so rows enter the tables only through code.
        /// Vertici has a unique constraint on N. The custom Esito, button and Tipo columns are not
        /// created here but in ColonneCustom.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSeleziona = new System.Windows.Forms.Button();
            this.TextBoxLayer = new System.Windows.Forms.TextBox();
            this.dataGridVertici = new System.Windows.Forms.DataGrid();
            this.ContextMenuVertici = new System.Windows.Forms.ContextMenu();
            this.menuItemSelezionaTuttoVertici = new System.Windows.Forms.MenuItem();
            this.menuItemCopia = new System.Windows.Forms.MenuItem();
            this.menuItemSeparaVertici = new System.Windows.Forms.MenuItem();
            this.menuItemAggiungiVertice = new System.Windows.Forms.MenuItem();
            this.menuItemInserisciVertice = new System.Windows.Forms.MenuItem();
            this.menuItemEliminaVertice = new System.Windows.Forms.MenuItem();
            this.dataViewVertici = new System.Data.DataView();
            this.dataTableVertici = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.verticiTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.verticiN = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiProgressiva = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiQuota = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiParziale = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiParzialeR = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiI = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiDislivello = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiLunghezza = new System.Windows.Forms.DataGridTextBoxColumn();
            this.verticiLunghezzaR = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataSetVertici = new System.Data.DataSet();
            this.dataTableVerticiVerifiche = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataTableRaccordi = new System.Data.DataTable();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumnTipo = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dataColumn22 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.dataColumn27 = new System.Data.DataColumn();
            this.dataColumn28 = new System.Data.DataColumn();
            this.dataColumn29 = new System.Data.DataColumn();
            this.dataColumn30 = new System.Data.DataColumn();
            this.dataColumn34 = new System.Data.DataColumn();
            this.dataColumn35 = new System.Data.DataColumn();
            this.dataTableRaccordiVerifiche = new System.Data.DataTable();
            this.dataColumn31 = new System.Data.DataColumn();
            this.dataColumn32 = new System.Data.DataColumn();
            this.dataColumn33 = new System.Data.DataColumn();
            this.dataColumn36 = new System.Data.DataColumn();
            this.dataGridRaccordi = new System.Windows.Forms.DataGrid();
            this.contextMenuRaccordi = new System.Windows.Forms.ContextMenu();
            this.menuItemSelezionaTuttoRaccordi = new System.Windows.Forms.MenuItem();
            this.menuItemCopiaRaccordi = new System.Windows.Forms.MenuItem();
            this.menuItemSeparaRaccordi = new System.Windows.Forms.MenuItem();
            this.menuItemImpostaRaccordi = new System.Windows.Forms.MenuItem();
            this.dataViewRaccordi = new System.Data.DataView();
            this.raccordiTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.N = new System.Windows.Forms.DataGridTextBoxColumn();
            this.RaggioVer = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DeltaI = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Sviluppo = new System.Windows.Forms.DataGridTextBoxColumn();
            this.progI = new System.Windows.Forms.DataGridTextBoxColumn();
            this.progF = new System.Windows.Forms.DataGridTextBoxColumn();
            this.ParzialeR = new System.Windows.Forms.DataGridTextBoxColumn();
            this.SorpDc = new System.Windows.Forms.DataGridBoolColumn();
            this.Vel = new System.Windows.Forms.DataGridTextBoxColumn();
            this.VelDaTrac = new System.Windows.Forms.DataGridBoolColumn();
            this.RaggioMin = new System.Windows.Forms.DataGridTextBoxColumn();
            this.checkBoxMantieniOriginale = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxPolilinea = new System.Windows.Forms.GroupBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxCartiglio = new System.Windows.Forms.GroupBox();
            this.labelQuotaRif = new System.Windows.Forms.Label();
            this.labelProgI = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelProgF = new System.Windows.Forms.Label();
            this.labelQuotaMax = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxTipo = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelDiagVel = new System.Windows.Forms.Label();
            this.labelDiagrammaVelocita = new System.Windows.Forms.Label();
            this.buttonImpostaNormativa = new System.Windows.Forms.Button();
            this.dataViewVerticiVerifiche = new System.Data.DataView();
            this.dataViewRaccordiVerifiche = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridVertici)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewVertici)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableVertici)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetVertici)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableVerticiVerifiche)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableRaccordi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableRaccordiVerifiche)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridRaccordi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewRaccordi)).BeginInit();
            this.groupBoxCartiglio.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewVerticiVerifiche)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewRaccordiVerifiche)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSeleziona
            // 
            this.buttonSeleziona.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSeleziona.Location = new System.Drawing.Point(184, 80);
            this.buttonSeleziona.Name = "buttonSeleziona";
            this.buttonSeleziona.Size = new System.Drawing.Size(88, 23);
            this.buttonSeleziona.TabIndex = 0;
            this.buttonSeleziona.Text = "Seleziona <";
            this.buttonSeleziona.Click += new System.EventHandler(this.button1_Click);
            // 
            // TextBoxLayer
            // 
            this.TextBoxLayer.Location = new System.Drawing.Point(80, 40);
            this.TextBoxLayer.Name = "TextBoxLayer";
            this.TextBoxLayer.Size = new System.Drawing.Size(192, 20);
            this.TextBoxLayer.TabIndex = 1;
            this.TextBoxLayer.Text = "textBox1";
            // 
            // dataGridVertici
            // 
            this.dataGridVertici.AllowNavigation = false;
            this.dataGridVertici.AllowSorting = false;
            this.dataGridVertici.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridVertici.CaptionText = "Vertici";
            this.dataGridVertici.ContextMenu = this.ContextMenuVertici;
            this.dataGridVertici.DataMember = "";
            this.dataGridVertici.DataSource = this.dataViewVertici;
            this.dataGridVertici.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridVertici.Location = new System.Drawing.Point(8, 136);
            this.dataGridVertici.Name = "dataGridVertici";
            this.dataGridVertici.PreferredRowHeight = 17;
            this.dataGridVertici.Size = new System.Drawing.Size(933, 184);
            this.dataGridVertici.TabIndex = 2;
            this.dataGridVertici.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.verticiTableStyle});
            this.dataGridVertici.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridVertici_MouseDown);
            // 
            // ContextMenuVertici
            // 
            this.ContextMenuVertici.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSelezionaTuttoVertici,
            this.menuItemCopia,
            this.menuItemSeparaVertici,
            this.menuItemAggiungiVertice,
            this.menuItemInserisciVertice,
            this.menuItemEliminaVertice});
            // 
            // menuItemSelezionaTuttoVertici
            // 
            this.menuItemSelezionaTuttoVertici.Index = 0;
            this.menuItemSelezionaTuttoVertici.Text = "Seleziona Tutto";
            this.menuItemSelezionaTuttoVertici.Click += new System.EventHandler(this.menuItemSelezionaTuttoVertici_Click);
            // 
            // menuItemCopia
            // 
            this.menuItemCopia.Index = 1;
            this.menuItemCopia.Text = "Copia Selezione";
            this.menuItemCopia.Click += new System.EventHandler(this.menuItemCopia_Click);
            // 
            // menuItemSeparaVertici
            // 
            this.menuItemSeparaVertici.Index = 2;
            this.menuItemSeparaVertici.Text = "-";
            // 
            // menuItemAggiungiVertice
            // 
            this.menuItemAggiungiVertice.Index = 3;
            this.menuItemAggiungiVertice.Text = "Aggiungi Vertice";
            this.menuItemAggiungiVertice.Click += new System.EventHandler(this.menuItemAggiungiVertice_Click);
            // 
            // menuItemInserisciVertice
            // 
            this.menuItemInserisciVertice.Index = 4;
            this.menuItemInserisciVertice.ShowShortcut = false;
            this.menuItemInserisciVertice.Text = "Inserisci Vertice";
            this.menuItemInserisciVertice.Click += new System.EventHandler(this.menuItemInserisciVertice_Click);
            // 
            // menuItemEliminaVertice
            // 
            this.menuItemEliminaVertice.Index = 5;
            this.menuItemEliminaVertice.Text = "Elimina Vertice";
            this.menuItemEliminaVertice.Click += new System.EventHandler(this.menuItemEliminaVertice_Click);
            // 
            // dataViewVertici
            // 
            this.dataViewVertici.AllowDelete = false;
            this.dataViewVertici.AllowNew = false;
            this.dataViewVertici.Table = this.dataTableVertici;
            // 
            // dataTableVertici
            // 
            this.dataTableVertici.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17});
            this.dataTableVertici.Constraints.AddRange(new System.Data.Constraint[] {
                        new System.Data.UniqueConstraint("Constraint1", new string[] {
                                "N"}, false)});
            this.dataTableVertici.TableName = "Vertici";
            this.dataTableVertici.ColumnChanged += new System.Data.DataColumnChangeEventHandler(this.dataTableVertici_ColumnChanged);
            this.dataTableVertici.ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.dataTableVertici_ColumnChanging);
            this.dataTableVertici.RowChanging += new System.Data.DataRowChangeEventHandler(this.dataTableVertici_RowChanging);
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "N";
            this.dataColumn1.ColumnName = "N";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Progressiva";
            this.dataColumn2.DataType = typeof(double);
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Quota";
            this.dataColumn3.DataType = typeof(double);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Parziale";
            this.dataColumn4.DataType = typeof(double);
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "ParzialeR";
            this.dataColumn5.DataType = typeof(double);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "i [x100]";
            this.dataColumn6.DataType = typeof(double);
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "Dislivello";
            this.dataColumn10.DataType = typeof(double);
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "Lunghezza";
            this.dataColumn11.DataType = typeof(double);
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "LunghezzaR";
            this.dataColumn12.ColumnName = "LunghezzaR";
            this.dataColumn12.DataType = typeof(double);
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "VerticiVerifiche";
            this.dataColumn13.DefaultValue = "";
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "IdVert";
            this.dataColumn15.DataType = typeof(object);
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "IdVertPrec";
            this.dataColumn16.DataType = typeof(object);
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "Esito";
            this.dataColumn17.DefaultValue = "";
            // 
            // verticiTableStyle
            // 
            this.verticiTableStyle.AllowSorting = false;
            this.verticiTableStyle.DataGrid = this.dataGridVertici;
            this.verticiTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.verticiN,
            this.verticiProgressiva,
            this.verticiQuota,
            this.verticiParziale,
            this.verticiParzialeR,
            this.verticiI,
            this.verticiDislivello,
            this.verticiLunghezza,
            this.verticiLunghezzaR});
            this.verticiTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.verticiTableStyle.MappingName = "Vertici";
            this.verticiTableStyle.PreferredRowHeight = 17;
            // 
            // verticiN
            // 
            this.verticiN.Format = "";
            this.verticiN.FormatInfo = null;
            this.verticiN.HeaderText = "N.";
            this.verticiN.MappingName = "N";
            this.verticiN.ReadOnly = true;
            this.verticiN.Width = 25;
            // 
            // verticiProgressiva
            // 
            this.verticiProgressiva.Format = "";
            this.verticiProgressiva.FormatInfo = null;
            this.verticiProgressiva.HeaderText = "Progressiva";
            this.verticiProgressiva.MappingName = "Progressiva";
            this.verticiProgressiva.Width = 75;
            // 
            // verticiQuota
            // 
            this.verticiQuota.Format = "";
            this.verticiQuota.FormatInfo = null;
            this.verticiQuota.HeaderText = "Quota";
            this.verticiQuota.MappingName = "Quota";
            this.verticiQuota.Width = 75;
            // 
            // verticiParziale
            // 
            this.verticiParziale.Format = "";
            this.verticiParziale.FormatInfo = null;
            this.verticiParziale.HeaderText = "Parziale";
            this.verticiParziale.MappingName = "Parziale";
            this.verticiParziale.ReadOnly = true;
            this.verticiParziale.Width = 90;
            // 
            // verticiParzialeR
            // 
            this.verticiParzialeR.Format = "";
            this.verticiParzialeR.FormatInfo = null;
            this.verticiParzialeR.HeaderText = "Parziale Res.";
            this.verticiParzialeR.MappingName = "ParzialeR";
            this.verticiParzialeR.ReadOnly = true;
            this.verticiParzialeR.Width = 90;
            // 
            // verticiI
            // 
            this.verticiI.Format = "";
            this.verticiI.FormatInfo = null;
            this.verticiI.HeaderText = "i";
            this.verticiI.MappingName = "i [x100]";
            this.verticiI.Width = 75;
            // 
            // verticiDislivello
            // 
            this.verticiDislivello.Format = "";
            this.verticiDislivello.FormatInfo = null;
            this.verticiDislivello.HeaderText = "Dislivello";
            this.verticiDislivello.MappingName = "Dislivello";
            this.verticiDislivello.Width = 90;
            // 
            // verticiLunghezza
            // 
            this.verticiLunghezza.Format = "";
            this.verticiLunghezza.FormatInfo = null;
            this.verticiLunghezza.HeaderText = "Lunghezza";
            this.verticiLunghezza.MappingName = "Lunghezza";
            this.verticiLunghezza.ReadOnly = true;
            this.verticiLunghezza.Width = 90;
            // 
            // verticiLunghezzaR
            // 
            this.verticiLunghezzaR.Format = "";
            this.verticiLunghezzaR.FormatInfo = null;
            this.verticiLunghezzaR.HeaderText = "Lunghezza R.";
            this.verticiLunghezzaR.MappingName = "LunghezzaR";
            this.verticiLunghezzaR.ReadOnly = true;
            this.verticiLunghezzaR.Width = 90;
            // 
            // DataSetVertici
            // 
            this.DataSetVertici.DataSetName = "DataSetVertici";
            this.DataSetVertici.Locale = new System.Globalization.CultureInfo("it-IT");
            this.DataSetVertici.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTableVertici,
            this.dataTableVerticiVerifiche,
            this.dataTableRaccordi,
            this.dataTableRaccordiVerifiche});
            this.DataSetVertici.Disposed += new System.EventHandler(this.profiloForm_Load);
            // 
            // dataTableVerticiVerifiche
            // 
            this.dataTableVerticiVerifiche.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn14});
            this.dataTableVerticiVerifiche.TableName = "VerticiVerifiche";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Descrizione";
            this.dataColumn7.ReadOnly = true;
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Verifica";
            this.dataColumn8.ReadOnly = true;
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "Esito";
            this.dataColumn9.DefaultValue = "";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "N";
            this.dataColumn14.ReadOnly = true;
            // 
            // dataTableRaccordi
            // 
            this.dataTableRaccordi.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn18,
            this.dataColumnTipo,
            this.dataColumn20,
            this.dataColumn21,
            this.dataColumn22,
            this.dataColumn23,
            this.dataColumn24,
            this.dataColumn25,
            this.dataColumn26,
            this.dataColumn27,
            this.dataColumn28,
            this.dataColumn29,
            this.dataColumn30,
            this.dataColumn34,
            this.dataColumn35});
            this.dataTableRaccordi.TableName = "Raccordi";
            this.dataTableRaccordi.ColumnChanged += new System.Data.DataColumnChangeEventHandler(this.dataTableRaccordi_ColumnChanged);
            this.dataTableRaccordi.ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.dataTableRaccordi_ColumnChanging);
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "N";
            // 
            // dataColumnTipo
            // 
            this.dataColumnTipo.ColumnName = "Tipo";
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "Raggio Ver";
            this.dataColumn20.DataType = typeof(double);
            // 
            // dataColumn21
            // 
            this.dataColumn21.ColumnName = "Delta i";
            this.dataColumn21.DataType = typeof(double);
            // 
            // dataColumn22
            // 
            this.dataColumn22.ColumnName = "Sviluppo";
            this.dataColumn22.DataType = typeof(double);
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "Prog Iniziale";
            this.dataColumn23.DataType = typeof(double);
            // 
            // dataColumn24
            // 
            this.dataColumn24.ColumnName = "Prog Finale";
            this.dataColumn24.DataType = typeof(double);
            // 
            // dataColumn25
            // 
            this.dataColumn25.ColumnName = "Parziale R";
            this.dataColumn25.DataType = typeof(double);
            // 
            // dataColumn26
            // 
            this.dataColumn26.AllowDBNull = false;
            this.dataColumn26.ColumnName = "SorpDc";
            this.dataColumn26.DataType = typeof(bool);
            this.dataColumn26.DefaultValue = false;
            // 
            // dataColumn27
            // 
            this.dataColumn27.ColumnName = "Vel";
            this.dataColumn27.DataType = typeof(double);
            // 
            // dataColumn28
            // 
            this.dataColumn28.AllowDBNull = false;
            this.dataColumn28.ColumnName = "Vel da Trac";
            this.dataColumn28.DataType = typeof(bool);
            this.dataColumn28.DefaultValue = false;
            // 
            // dataColumn29
            // 
            this.dataColumn29.ColumnName = "Raggio Min";
            this.dataColumn29.DataType = typeof(double);
            // 
            // dataColumn30
            // 
            this.dataColumn30.ColumnName = "IdVert";
            this.dataColumn30.DataType = typeof(object);
            // 
            // dataColumn34
            // 
            this.dataColumn34.ColumnName = "Esito";
            this.dataColumn34.DefaultValue = "";
            // 
            // dataColumn35
            // 
            this.dataColumn35.ColumnName = "RaccordiVerifiche";
            this.dataColumn35.DefaultValue = "";
            this.dataColumn35.ReadOnly = true;
            // 
            // dataTableRaccordiVerifiche
            // 
            this.dataTableRaccordiVerifiche.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn31,
            this.dataColumn32,
            this.dataColumn33,
            this.dataColumn36});
            this.dataTableRaccordiVerifiche.TableName = "RaccordiVerifiche";
            // 
            // dataColumn31
            // 
            this.dataColumn31.ColumnName = "N";
            // 
            // dataColumn32
            // 
            this.dataColumn32.ColumnName = "Descrizione";
            // 
            // dataColumn33
            // 
            this.dataColumn33.ColumnName = "Verifica";
            // 
            // dataColumn36
            // 
            this.dataColumn36.ColumnName = "Esito";
            this.dataColumn36.DefaultValue = "";
            // 
            // dataGridRaccordi
            // 
            this.dataGridRaccordi.AllowNavigation = false;
            this.dataGridRaccordi.AllowSorting = false;
            this.dataGridRaccordi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridRaccordi.CaptionText = "Raccordi Verticali";
            this.dataGridRaccordi.ContextMenu = this.contextMenuRaccordi;
            this.dataGridRaccordi.DataMember = "";
            this.dataGridRaccordi.DataSource = this.dataViewRaccordi;
            this.dataGridRaccordi.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridRaccordi.Location = new System.Drawing.Point(8, 328);
            this.dataGridRaccordi.Name = "dataGridRaccordi";
            this.dataGridRaccordi.Size = new System.Drawing.Size(933, 216);
            this.dataGridRaccordi.TabIndex = 3;
            this.dataGridRaccordi.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.raccordiTableStyle});
            // 
            // contextMenuRaccordi
            // 
            this.contextMenuRaccordi.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSelezionaTuttoRaccordi,
            this.menuItemCopiaRaccordi,
            this.menuItemSeparaRaccordi,
            this.menuItemImpostaRaccordi});
            // 
            // menuItemSelezionaTuttoRaccordi
            // 
            this.menuItemSelezionaTuttoRaccordi.Index = 0;
            this.menuItemSelezionaTuttoRaccordi.Text = "Seleziona Tutto";
            this.menuItemSelezionaTuttoRaccordi.Click += new System.EventHandler(this.menuItemSelezionaTuttoRaccordi_Click);
            // 
            // menuItemCopiaRaccordi
            // 
            this.menuItemCopiaRaccordi.Index = 1;
            this.menuItemCopiaRaccordi.Text = "Copia Selezione";
            this.menuItemCopiaRaccordi.Click += new System.EventHandler(this.menuItemCopiaRaccordi_Click);
            // 
            // menuItemSeparaRaccordi
            // 
            this.menuItemSeparaRaccordi.Index = 2;
            this.menuItemSeparaRaccordi.Text = "-";
            // 
            // menuItemImpostaRaccordi
            // 
            this.menuItemImpostaRaccordi.Index = 3;
            this.menuItemImpostaRaccordi.Text = "Imposta Raccordi";
            this.menuItemImpostaRaccordi.Click += new System.EventHandler(this.menuItemImpostaRaccordi_Click);
            // 
            // dataViewRaccordi
            // 
            this.dataViewRaccordi.AllowDelete = false;
            this.dataViewRaccordi.AllowNew = false;
            this.dataViewRaccordi.Table = this.dataTableRaccordi;
            // 
            // raccordiTableStyle
            // 
            this.raccordiTableStyle.AllowSorting = false;
            this.raccordiTableStyle.DataGrid = this.dataGridRaccordi;
            this.raccordiTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.raccordiTableStyle.MappingName = "Raccordi";
            // 
            // N
            // 
            this.N.Format = "";
            this.N.FormatInfo = null;
            this.N.HeaderText = "N.";
            this.N.MappingName = "N";
            this.N.ReadOnly = true;
            this.N.Width = 25;
            // 
            // RaggioVer
            // 
            this.RaggioVer.Format = "";
            this.RaggioVer.FormatInfo = null;
            this.RaggioVer.HeaderText = "Raggio Vert.";
            this.RaggioVer.MappingName = "Raggio Ver";
            this.RaggioVer.Width = 75;
            // 
            // DeltaI
            // 
            this.DeltaI.Format = "";
            this.DeltaI.FormatInfo = null;
            this.DeltaI.HeaderText = "Delta i";
            this.DeltaI.MappingName = "Delta i";
            this.DeltaI.ReadOnly = true;
            this.DeltaI.Width = 75;
            // 
            // Sviluppo
            // 
            this.Sviluppo.Format = "";
            this.Sviluppo.FormatInfo = null;
            this.Sviluppo.HeaderText = "Sviluppo";
            this.Sviluppo.MappingName = "Sviluppo";
            this.Sviluppo.ReadOnly = true;
            this.Sviluppo.Width = 75;
            // 
            // progI
            // 
            this.progI.Format = "";
            this.progI.FormatInfo = null;
            this.progI.HeaderText = "Prog. Iniziale";
            this.progI.MappingName = "Prog Iniziale";
            this.progI.ReadOnly = true;
            this.progI.Width = 75;
            // 
            // progF
            // 
            this.progF.Format = "";
            this.progF.FormatInfo = null;
            this.progF.HeaderText = "Prog. Finale";
            this.progF.MappingName = "Prog Finale";
            this.progF.ReadOnly = true;
            this.progF.Width = 75;
            // 
            // ParzialeR
            // 
            this.ParzialeR.Format = "";
            this.ParzialeR.FormatInfo = null;
            this.ParzialeR.HeaderText = "Parziale Rac.";
            this.ParzialeR.MappingName = "Parziale R";
            this.ParzialeR.ReadOnly = true;
            this.ParzialeR.Width = 75;
            // 
            // SorpDc
            // 
            this.SorpDc.AllowNull = false;
            this.SorpDc.HeaderText = "Sorp/Dc";
            this.SorpDc.MappingName = "SorpDc";
            this.SorpDc.Width = 50;
            // 
            // Vel
            // 
            this.Vel.Format = "";
            this.Vel.FormatInfo = null;
            this.Vel.HeaderText = "Vp (km/h)";
            this.Vel.MappingName = "Vel";
            this.Vel.Width = 75;
            // 
            // VelDaTrac
            // 
            this.VelDaTrac.AllowNull = false;
            this.VelDaTrac.HeaderText = "Diag. Vel.";
            this.VelDaTrac.MappingName = "Vel da Trac";
            this.VelDaTrac.Width = 50;
            // 
            // RaggioMin
            // 
            this.RaggioMin.Format = "";
            this.RaggioMin.FormatInfo = null;
            this.RaggioMin.HeaderText = "Raggio Min.";
            this.RaggioMin.MappingName = "Raggio Min";
            this.RaggioMin.ReadOnly = true;
            this.RaggioMin.Width = 75;
            // 
            // checkBoxMantieniOriginale
            // 
            this.checkBoxMantieniOriginale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxMantieniOriginale.Location = new System.Drawing.Point(24, 80);
            this.checkBoxMantieniOriginale.Name = "checkBoxMantieniOriginale";
            this.checkBoxMantieniOriginale.Size = new System.Drawing.Size(120, 24);
            this.checkBoxMantieniOriginale.TabIndex = 4;
            this.checkBoxMantieniOriginale.Text = "Mantieni Originale";
            this.checkBoxMantieniOriginale.CheckedChanged += new System.EventHandler(this.checkBoxMantieniOriginale_CheckedChanged);
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(24, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Layer:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBoxPolilinea
            // 
            this.groupBoxPolilinea.Location = new System.Drawing.Point(8, 8);
            this.groupBoxPolilinea.Name = "groupBoxPolilinea";
            this.groupBoxPolilinea.Size = new System.Drawing.Size(280, 120);
            this.groupBoxPolilinea.TabIndex = 6;
            this.groupBoxPolilinea.TabStop = false;
            this.groupBoxPolilinea.Text = "Polilinea";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point(727, 560);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(104, 23);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonHelp.Location = new System.Drawing.Point(837, 560);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(104, 23);
            this.buttonHelp.TabIndex = 8;
            this.buttonHelp.Text = "?";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            this.buttonHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonHelp_MouseUp);
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "Prog. iniziale:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxCartiglio
            // 
            this.groupBoxCartiglio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCartiglio.Controls.Add(this.labelQuotaRif);
            this.groupBoxCartiglio.Controls.Add(this.labelProgI);
            this.groupBoxCartiglio.Controls.Add(this.label5);
            this.groupBoxCartiglio.Controls.Add(this.label4);
            this.groupBoxCartiglio.Controls.Add(this.label3);
            this.groupBoxCartiglio.Controls.Add(this.label2);
            this.groupBoxCartiglio.Controls.Add(this.labelProgF);
            this.groupBoxCartiglio.Controls.Add(this.labelQuotaMax);
            this.groupBoxCartiglio.Location = new System.Drawing.Point(296, 8);
            this.groupBoxCartiglio.Name = "groupBoxCartiglio";
            this.groupBoxCartiglio.Size = new System.Drawing.Size(341, 120);
            this.groupBoxCartiglio.TabIndex = 10;
            this.groupBoxCartiglio.TabStop = false;
            this.groupBoxCartiglio.Text = "Limiti Cartiglio";
            // 
            // labelQuotaRif
            // 
            this.labelQuotaRif.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelQuotaRif.Location = new System.Drawing.Point(149, 72);
            this.labelQuotaRif.Name = "labelQuotaRif";
            this.labelQuotaRif.Size = new System.Drawing.Size(128, 16);
            this.labelQuotaRif.TabIndex = 14;
            this.labelQuotaRif.Text = "labelQuotaRif";
            // 
            // labelProgI
            // 
            this.labelProgI.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelProgI.Location = new System.Drawing.Point(149, 24);
            this.labelProgI.Name = "labelProgI";
            this.labelProgI.Size = new System.Drawing.Size(128, 16);
            this.labelProgI.TabIndex = 13;
            this.labelProgI.Text = "labelProgI";
            // 
            // label5
            // 
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(8, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(122, 16);
            this.label5.TabIndex = 12;
            this.label5.Text = "Quota max.:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(8, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(122, 16);
            this.label4.TabIndex = 11;
            this.label4.Text = "Prog. finale:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(8, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 16);
            this.label3.TabIndex = 10;
            this.label3.Text = "Quota rif.:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelProgF
            // 
            this.labelProgF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelProgF.Location = new System.Drawing.Point(149, 48);
            this.labelProgF.Name = "labelProgF";
            this.labelProgF.Size = new System.Drawing.Size(128, 16);
            this.labelProgF.TabIndex = 15;
            this.labelProgF.Text = "labelProgF";
            // 
            // labelQuotaMax
            // 
            this.labelQuotaMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelQuotaMax.Location = new System.Drawing.Point(149, 96);
            this.labelQuotaMax.Name = "labelQuotaMax";
            this.labelQuotaMax.Size = new System.Drawing.Size(128, 16);
            this.labelQuotaMax.TabIndex = 16;
            this.labelQuotaMax.Text = "labelQuotaMax";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.comboBoxTipo);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.labelDiagVel);
            this.groupBox2.Controls.Add(this.labelDiagrammaVelocita);
            this.groupBox2.Location = new System.Drawing.Point(645, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(296, 80);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Verifica";
            // 
            // comboBoxTipo
            // 
            this.comboBoxTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTipo.ItemHeight = 13;
            this.comboBoxTipo.Items.AddRange(new object[] {
            "Stradale",
            "Ferroviario"});
            this.comboBoxTipo.Location = new System.Drawing.Point(128, 48);
            this.comboBoxTipo.Name = "comboBoxTipo";
            this.comboBoxTipo.Size = new System.Drawing.Size(136, 21);
            this.comboBoxTipo.TabIndex = 3;
            this.comboBoxTipo.SelectedIndexChanged += new System.EventHandler(this.comboBoxTipo_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(8, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 16);
            this.label6.TabIndex = 2;
            this.label6.Text = "Tipo Profilo:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // labelDiagVel
            // 
            this.labelDiagVel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDiagVel.Location = new System.Drawing.Point(128, 24);
            this.labelDiagVel.Name = "labelDiagVel";
            this.labelDiagVel.Size = new System.Drawing.Size(136, 16);
            this.labelDiagVel.TabIndex = 1;
            this.labelDiagVel.Text = "labelDiagVel";
            // 
            // labelDiagrammaVelocita
            // 
            this.labelDiagrammaVelocita.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDiagrammaVelocita.Location = new System.Drawing.Point(8, 24);
            this.labelDiagrammaVelocita.Name = "labelDiagrammaVelocita";
            this.labelDiagrammaVelocita.Size = new System.Drawing.Size(112, 16);
            this.labelDiagrammaVelocita.TabIndex = 0;
            this.labelDiagrammaVelocita.Text = "Diagramma Velocità";
            // 
            // buttonImpostaNormativa
            // 
            this.buttonImpostaNormativa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImpostaNormativa.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonImpostaNormativa.Location = new System.Drawing.Point(813, 104);
            this.buttonImpostaNormativa.Name = "buttonImpostaNormativa";
            this.buttonImpostaNormativa.Size = new System.Drawing.Size(128, 23);
            this.buttonImpostaNormativa.TabIndex = 12;
            this.buttonImpostaNormativa.Text = "Imposta Normativa";
            this.buttonImpostaNormativa.Click += new System.EventHandler(this.buttonImpostaNormativa_Click);
            this.buttonImpostaNormativa.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonImpostaNormativa_MouseUp);
            // 
            // dataViewVerticiVerifiche
            // 
            this.dataViewVerticiVerifiche.AllowDelete = false;
            this.dataViewVerticiVerifiche.AllowEdit = false;
            this.dataViewVerticiVerifiche.AllowNew = false;
            this.dataViewVerticiVerifiche.Table = this.dataTableVerticiVerifiche;
            // 
            // dataViewRaccordiVerifiche
            // 
            this.dataViewRaccordiVerifiche.AllowDelete = false;
            this.dataViewRaccordiVerifiche.AllowEdit = false;
            this.dataViewRaccordiVerifiche.AllowNew = false;
            this.dataViewRaccordiVerifiche.Table = this.dataTableRaccordiVerifiche;
            // 
            // profiloForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(949, 598);
            this.Controls.Add(this.buttonImpostaNormativa);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxMantieniOriginale);
            this.Controls.Add(this.dataGridRaccordi);
            this.Controls.Add(this.dataGridVertici);
            this.Controls.Add(this.TextBoxLayer);
            this.Controls.Add(this.buttonSeleziona);
            this.Controls.Add(this.groupBoxPolilinea);
            this.Controls.Add(this.groupBoxCartiglio);
            this.Controls.Add(this.groupBox2);
            this.Name = "profiloForm";
            this.Text = "Raccordi Profilo Longitudinale";
            this.Load += new System.EventHandler(this.profiloForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridVertici)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewVertici)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableVertici)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetVertici)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableVerticiVerifiche)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableRaccordi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableRaccordiVerifiche)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridRaccordi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewRaccordi)).EndInit();
            this.groupBoxCartiglio.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataViewVerticiVerifiche)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewRaccordiVerifiche)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		/// <summary>
		/// The Seleziona button records the request in seleziona and closes the form; the caller
		/// acts on it by reading the Seleziona property.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			seleziona = true;
			Close();
		}

		/// <summary>
		/// Fills the header fields from profilo and tracciatoAssociato. It also sets comboBoxTipo,
		/// which may change the profile type, and shows or locks columns. The counter is raised
		/// first, so that setting comboBoxTipo.SelectedIndex here does not open the confirm prompt
		/// in comboBoxTipo_SelectedIndexChanged.
		/// </summary>
		private void profiloForm_Load(object sender, System.EventArgs e)
		{
			dataGridsInPopolamento ++;
			seleziona = false;

			// Inizializzazione del layer
			if (profilo.getLayer() != "")
			{
				// An empty layer name falls back to the project's default LAYER/PROGETTO setting
				// read below.
				TextBoxLayer.Text = profilo.getLayer();
			}
			else
			{
				String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
				TextBoxLayer.Text = CDGeomMgd.ICivilDesignMgd.getDefaultSettings ("LAYER", "PROGETTO", path);
			}

			//Inizializzazione del checkBoxMantieniOriginale
			checkBoxMantieniOriginale.Checked = false;

			// Inizializzazione dati del cartiglio
			if (profilo.getCartiglio().isValido())
			{
                // Every value is printed with "F6", six decimals, whatever the decimals setting
                // used later for the grids.
                groupBoxCartiglio.Text   = diz.TrMsg("Limiti Cartiglio ")   + profilo.getCartiglio().getNome();
				labelProgI.Text   = profilo.getCartiglio().getProgressivaIniziale().ToString("F6");
				labelQuotaRif.Text   = profilo.getCartiglio().getQuotaRiferimento().ToString("F6");
				labelProgF.Text   = profilo.getCartiglio().getProgressivaFinale().ToString("F6");
				labelQuotaMax.Text   = profilo.getCartiglio().getQuotaMax().ToString("F6");
			}
			else
			{
				// Without a valid cartiglio, the value labels are blanked so that their designer
				// placeholder text does not show.
				groupBoxCartiglio.Text   = diz.TrMsg("Nessun Cartiglio");
				labelProgI.Text   = "";
				labelQuotaRif.Text   = "";
				labelProgF.Text   = "";
				labelQuotaMax.Text   = "";
			}			

			// Inizializzazione Tipo Profilo e Diagramma di Velocita'
			if (tracciatoAssociato.isValido()) 
			{
				// dato1 receives the profile's current 3144 datum, and dato2 the value the
				// tracciato calls for; cambiaTipoProfilo compares them and rewrites the profile
				// only when they differ.
				DatoMgd dato1 = new DatoMgd();
				DatoMgd dato2 = new DatoMgd();

				dato1.tipo = 3144;
				profilo.getDato (null, dato1);

				dato2.tipo = 3144;

				// hasDiagrammaVelocita returns an int; only 1 counts as present.
				if (tracciatoAssociato.hasDiagrammaVelocita() == 1)
				{
					labelDiagVel.Text = diz.TrMsg("Presente");
				}
				else
				{
					labelDiagVel.Text = diz.TrMsg("Assente");
				}
						
				// Tipo tracciato 0 selects combo index 1 with value 3105; any other value selects
				// index 0 with value 3103.
				if (tracciatoAssociato.getTipoTracciato() == 0)
				{	
					comboBoxTipo.SelectedIndex = 1;
					dato2.intero = 3105;
				}
				else
				{
					comboBoxTipo.SelectedIndex = 0;
					dato2.intero = 3103;
				}

				cambiaTipoProfilo (dato2, dato1);		
				// With a valid tracciato the profile type follows it, so the combo is locked to
				// stop the user from picking another.
				comboBoxTipo.Enabled = false;
			}
			else
			{
				// Without a tracciato the combo stays editable and takes the profile's own 3144
				// value; 3105 maps to index 1 and any other value to index 0.
				comboBoxTipo.Enabled = true;
				labelDiagVel.Text = diz.TrMsg("Assente");

				DatoMgd dato3 = new DatoMgd();
				dato3.tipo = 3144;
				
				profilo.getDato (null, dato3);
				
				// The 3105 case also disables the Imposta Raccordi menu, the same rule
				// cambiaTipoProfilo and the combo handler apply.
				if (dato3.intero == 3105)
				{
					comboBoxTipo.SelectedIndex = 1;
                    menuItemImpostaRaccordi.Enabled = false;
				}
				else
				{
					comboBoxTipo.SelectedIndex = 0;
					menuItemImpostaRaccordi.Enabled = true;
				}
			}

			// Inizializzazione colonna sorpasso
			DatoMgd datoI = new DatoMgd();

			// The boolean of datum 1003 decides whether the SorpDc column is visible. A width of 0
			// hides it; the column still exists, and TableToString skips it.
			datoI.tipo = 1003;
			profilo.getDato(null, datoI);

			if (datoI.booleano)
			{
				raccordiTableStyle.GridColumnStyles["SorpDc"].Width = 50;
			}
			else
			{
				raccordiTableStyle.GridColumnStyles["SorpDc"].Width = 0;
			}

			// Inizializzazione VelDaTrac
			if (labelDiagVel.Text == diz.TrMsg("Assente"))
			{
				// The check compares with the translated "Assente" text that was set a few lines
				// above. Vel da Trac becomes read-only when the tracciato is invalid or has no
				// speed diagram.
				raccordiTableStyle.GridColumnStyles["Vel da Trac"].ReadOnly = true;
			}

			// Inizializzazione dei formati delle celle

			int decimali = CADFactoryMgd.CADFactoryClass.GetFactory (CADFactoryMgd.CadType.Autocad).GetGeneralUtils().GetDecimals();

			// A negative decimals setting falls back to 6.
			if (decimali < 0)
			{
				decimali = 6;
			}

			String stringa = "";

			// Builds a fixed-point format string; for example 3 decimals gives "F3", so 12.3456
			// shows as 12.346.
			stringa = "F" + decimali.ToString();

			verticiProgressiva.Format = stringa;
			verticiQuota.Format = stringa;
			verticiParziale.Format = stringa;
			verticiParzialeR.Format = stringa;
			verticiI.Format = stringa;
			verticiDislivello.Format = stringa;
			verticiLunghezza.Format = stringa;
			verticiLunghezzaR.Format = stringa;

			RaggioVer.Format = stringa;
			DeltaI.Format = stringa;
			Sviluppo.Format = stringa;
			progI.Format = stringa;
			progF.Format = stringa;
			ParzialeR.Format = stringa;
			Vel.Format = stringa;
			RaggioMin.Format = stringa;

			// Set to 0 rather than decremented, which also clears the increment done inside
			// cambiaTipoProfilo.
			dataGridsInPopolamento = 0;
		}
		
		// Gestore del click del mouse
		private void dataGridVertici_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		// Gestore dell click della checkbox mantieni originale
		private void checkBoxMantieniOriginale_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void buttonImpostaNormativa_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CDGeomMgd.Norma.INormaMgd myNorm;
			myNorm = profilo.getNorma();
		}

		private void buttonHelp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// PopolaDataGrids - funzione che popola le tabelle del dataset.
		/// </summary>
        public int popolaDataGrids()
        {
            //Svuota le tabelle
            dataTableVertici.Clear();
            // All four tables are cleared, so every row, check and Esito is rebuilt from the
            // profile and no earlier row state survives.
            dataTableVerticiVerifiche.Clear();
            dataTableRaccordi.Clear();
            dataTableRaccordiVerifiche.Clear();

            // Index 1 shows slopes per mille and any other index per cent; the same switch picks
            // the factor 1000 or 100 in aggiornaRigaVertici and aggiornaRigaRaccordi.
            if (comboBoxTipo.SelectedIndex == 1)
            {
                DeltaI.HeaderText = diz.TrMsg("Delta i (‰)");
                verticiI.HeaderText = diz.TrMsg("i (‰)");
            }
            else
            {
                DeltaI.HeaderText = diz.TrMsg("Delta i (%)");
                verticiI.HeaderText = diz.TrMsg("i (%)");
            }

            String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
            // The norm check must run before the loop, because popolaVerificheLivellette and
            // popolaVerificheRaccordi only read the results it leaves on each vertex.
            profilo.verificaNormativa(path.ToString(), tracciatoAssociato);

            int i = 0;

            // Holds the verdict returned by the previous iteration's popolaVerificheLivellette. It
            // is passed to aggiornaRigaVertici before being replaced, so each vertex row shows the
            // result of the checks gathered from the vertex before it.
            int esitoTotVel = 1; //1 = verde, 0 = rosso, 3 = giallo, 2 = grigio

            int esitoTot = 1; //1 = verde, 0 = rosso, 3 = giallo, 2 = grigio

            DataRow row;

            DataRow rigaRaccordo;

            IVerticeMgd vert1 = null;
            IVerticeMgd vert2;

            // v walks the profile, vert1 trails one vertex behind it (null on the first pass), and
            // vert2 is one step ahead, used to test whether v has a successor.
            IVerticeMgd v = profilo.getPrimoVertice();

            while (v.IsValido())
            {
                vert2 = v.getCopia();

                vert2.Next();

                row = dataTableVertici.NewRow();
                row["N"] = i;
                // The first row has no previous vertex, so IdVertPrec is DBNull;
                // aggiornaRigaVertici then sets its derived columns to 0 and leaves Esito unset.
                if (vert1 != null)
                    row["IdVertPrec"] = vert1.getCopia();
                else
                    row["IdVertPrec"] = System.DBNull.Value;
                // The row stores its own getCopia result instead of v, because v keeps moving with
                // Next.
                row["IdVert"] = v.getCopia();

                // Runs before Rows.Add, while the row is still detached, so the ColumnChanged
                // handlers see a row state other than Unchanged and ignore these writes.
                aggiornaRigaVertici(row, esitoTotVel);

                // The checks of v are stored with N = i + 1, the number of the next vertex row,
                // which matches the verdict being shown one row later.
                esitoTotVel = popolaVerificheLivellette(v, i);

                dataTableVertici.Rows.Add(row);

                // Only interior vertices, with both a previous and a next vertex, get a Raccordi
                // row. With four vertices numbered 0 to 3, the Raccordi rows are 1 and 2, and
                // Raccordi row r stands for vertex r + 1.
                if (vert1 != null && vert2.IsValido())
                {					
                    rigaRaccordo = dataTableRaccordi.NewRow();
                    rigaRaccordo["N"] = i;
                    rigaRaccordo["IdVert"] = v.getCopia();

                    double ritornoMinimo;

                    esitoTot = popolaVerificheRaccordi(v, i, out ritornoMinimo);

                    aggiornaRigaRaccordi(rigaRaccordo, esitoTot, ritornoMinimo);

                    dataTableRaccordi.Rows.Add(rigaRaccordo);
                }

                // After the first pass vert1 starts at the first vertex; after that it advances
                // together with v, one step behind.
                if (vert1 != null) vert1.Next();
                else vert1 = profilo.getPrimoVertice();
                i++;
                v.Next();
            }

            // Accepting makes every row Unchanged, which is the state the ColumnChanged handlers
            // require before they react to a user edit.
            dataTableVertici.AcceptChanges();
            dataTableRaccordi.AcceptChanges();

            dataGridsInPopolamento = 0;

            // Always returns 1; no failure is reported.
            return 1;
        }

		/// <summary>
		/// Copies every check result of a vertex into VerticiVerifiche and folds them into one
		/// verdict. It returns -1 when there are no results; otherwise 1 if no result was 0 or 3, 3
		/// if a 3 was met and no 0, and 0 once any 0 appears. For example, results 1, 3, 0 give 1,
		/// then 3, then 0.
		/// </summary>
		private int popolaVerificheLivellette (IVerticeMgd vert, int i)
		{
			int esitoTot = -1;
			ArrayList results = new ArrayList();

			vert.getVerificheLivSucc (results);

			for(int j = 0; j < results.Count; j++)
			{
				DataRow row1 = dataTableVerticiVerifiche.NewRow();

				VerificaMgd implStatusPointer = (VerificaMgd)results[j];

				// Stored as i + 1 so that these rows line up with the vertex row shown one below;
				// gridVertici_ButtonClick passes that row index.
				row1["N"] = i + 1;
				row1["Descrizione"] = implStatusPointer.descVerifica;
				row1["Verifica"] = implStatusPointer.stringaRisultato;

				// Each risVerifica value picks an icon: 1 green, 0 red, -1 grey, 2 and 3 yellow.
				// Any other value leaves the Esito default, an empty string.
				if (implStatusPointer.risVerifica == 1)
				{
					row1["Esito"] = "green.bmp";
				}
				if (implStatusPointer.risVerifica == 0)
				{
					row1["Esito"] = "red.bmp";
				}
				if (implStatusPointer.risVerifica == -1)
				{
					row1["Esito"] = "grey.bmp";
				}
				if (implStatusPointer.risVerifica == 2)
				{
					row1["Esito"] = "yellow.bmp";
				}
				if (implStatusPointer.risVerifica == 3)
				{
					row1["Esito"] = "yellow.bmp";
				}

				// Inizializazione esitoTot
				if (esitoTot == -1)
				{
					// The first result moves the verdict from -1 to 1 before it is combined, so a
					// list with at least one entry never returns -1.
					esitoTot = 1;
				}

				// Assegnamento finale esitoTot
				if (esitoTot == 3 && implStatusPointer.risVerifica == 0)
				{
					// Once the verdict is 3 only a 0 can change it, and 0 is final. Result 2 and
					// -1 never change the verdict, though they still get an icon.
					esitoTot = 0;
				}
				if (esitoTot == 1)
				{
					if (implStatusPointer.risVerifica == 0)
					{
						esitoTot = 0;
					}
					else if (implStatusPointer.risVerifica == 3)
					{
						esitoTot = 3;
					}
				}

				dataTableVerticiVerifiche.Rows.Add(row1);
			}

			dataTableVerticiVerifiche.AcceptChanges();

			// -1 reaches aggiornaRigaVertici unchanged, and it does not match 1, 0 or 2 there, so
			// the row's Esito is left as it was.
			return esitoTot;
		}

		/// <summary>
		/// Same folding as popolaVerificheLivellette, applied to the vertex's Raccordo checks. It
		/// also reports through raggioMinimo the largest valLimite among results with tipoValore 1,
		/// or 0 if there are none.
		/// </summary>
		private int popolaVerificheRaccordi (IVerticeMgd vert, int i, out double raggioMinimo)
		{
			int esitoTot = -1;
			ArrayList results = new ArrayList();

			vert.getVerificheRaccordo (results);

			// Starts at 0, so negative limits never win; limits 150 and 250 give 250.
			raggioMinimo = 0;

			for(int j = 0; j < results.Count; j++)
			{
				DataRow row1 = dataTableRaccordiVerifiche.NewRow();

				VerificaMgd implStatusPointer = (VerificaMgd)results[j];

				// Stored as the plain vertex index; since Raccordi row r holds vertex r + 1,
				// gridRaccordi_ButtonClick passes e.Row + 1.
				row1["N"] = i;
				row1["Descrizione"] = implStatusPointer.descVerifica;
				row1["Verifica"] = implStatusPointer.stringaRisultato;

				if (implStatusPointer.risVerifica == 1)
				{
					row1["Esito"] = "green.bmp";
				}
				if (implStatusPointer.risVerifica == 0)
				{
					row1["Esito"] = "red.bmp";
				}
				if (implStatusPointer.risVerifica == -1)
				{
					row1["Esito"] = "grey.bmp";
				}
				if (implStatusPointer.risVerifica == 2)
				{
					row1["Esito"] = "yellow.bmp";
				}
				if (implStatusPointer.risVerifica == 3)
				{
					row1["Esito"] = "yellow.bmp";
				}

				// Inizializazione esitoTot
				if (esitoTot == -1)
				{
					esitoTot = 1;
				}

				// Assegnamento finale esitoTot
				if (esitoTot == 3 && implStatusPointer.risVerifica == 0)
				{
					esitoTot = 0;
				}
				if (esitoTot == 1)
				{
					if (implStatusPointer.risVerifica == 0)
					{
						esitoTot = 0;
					}
					else if (implStatusPointer.risVerifica == 3)
					{
						esitoTot = 3;
					}
				}

				if (implStatusPointer.tipoValore == 1)
				{
					if (implStatusPointer.valLimite > raggioMinimo)
					{
						raggioMinimo = implStatusPointer.valLimite;
					}
				}

				dataTableRaccordiVerifiche.Rows.Add(row1);
			}

			dataTableRaccordiVerifiche.AcceptChanges();

			return esitoTot;
		}

        /// <summary>
        /// Recomputes the derived columns and checks in the existing rows without adding or
        /// removing rows, so it is correct only while the vertex list is the one popolaDataGrids
        /// last loaded; a vertex inserted or deleted needs popolaDataGrids instead. Callers raise
        /// dataGridsInPopolamento first, because these writes would otherwise fire the
        /// ColumnChanged handlers.
        /// </summary>
        public int aggiornaDataGrids()
        {
            //Svuota la tabelle per le verifiche
            dataTableVerticiVerifiche.Clear();

            if (comboBoxTipo.SelectedIndex == 1)
            {
                DeltaI.HeaderText = diz.TrMsg("Delta i (‰)");
                verticiI.HeaderText = diz.TrMsg("i (‰)");
            }
            else
            {
                DeltaI.HeaderText = diz.TrMsg("Delta i (%)");
                verticiI.HeaderText = diz.TrMsg("i (%)");
            }

            // Row count and order come from the last popolaDataGrids, and each row's IdVert is
            // reused as stored.
            int rowCount = dataTableVertici.Rows.Count;

            int i = 0;

            // Starts at 2 (grey), but row 0 has no previous vertex and takes no Esito, so the
            // value first used is the one from vertex 0's checks.
            int esitoTot = 2; //1 = verde, 0 = rosso, 3 = giallo, 2 = grigio

            DataRow row;

            for (i = 0; i < rowCount; i++)
            {
                row = dataTableVertici.Rows[i];

                aggiornaRigaVertici(row, esitoTot);

                // The index i is passed as is and popolaVerificheLivellette adds one, giving the
                // same N numbering as popolaDataGrids.
                esitoTot = popolaVerificheLivellette((IVerticeMgd)row["IdVert"], i);
            }

            //Svuota la tabella per le verifiche dei raccordi
            dataTableRaccordiVerifiche.Clear();

            rowCount = dataTableRaccordi.Rows.Count;

            // rMin is overwritten by each popolaVerificheRaccordi call before it is used.
            esitoTot = 2;
            double rMin = 0;

            for (i = 0; i < rowCount; i++)
            {
                DataRow rigaRaccordo = dataTableRaccordi.Rows[i];

                // Raccordi row i holds vertex i + 1, so i + 1 keeps the N numbering used by
                // popolaDataGrids.
                esitoTot = popolaVerificheRaccordi((IVerticeMgd)rigaRaccordo["IdVert"], i + 1, out rMin);

                aggiornaRigaRaccordi(rigaRaccordo, esitoTot, rMin);
            }

            return 1;
        }
		
		/// <summary>
		/// Fills the position columns and the columns derived from the previous vertex. Progressiva
		/// and Quota come from the X and Y of the 3107 datum. Returns 0 and stops early when
		/// getDato fails, which leaves the remaining columns unchanged.
		/// </summary>
		public int aggiornaRigaVertici(DataRow Row, int esitoTotale)
		{
			//Inserimento delle informazioni sui vertici e calcolo dei dati necessari
			int retValue = 0;
			
			DatoMgd dato = new DatoMgd();
			dato.tipo = 3107;
			retValue = profilo.getDato((IVerticeMgd)Row["IdVert"], dato);
			
			// A failed read leaves even Progressiva and Quota untouched.
			if (retValue == 0)
			{
				return 0;
			}

			Row["Progressiva"] = dato.punto.X;
			Row["Quota"] = dato.punto.Y;
				
			// Rows without a previous vertex, as in row 0, take the else branch and all derived
			// columns are set to 0.
			if (Row["IdVertPrec"] != System.DBNull.Value)
			{ 
				DatoMgd prec = new DatoMgd();
				prec.tipo = 3107;
				retValue = profilo.getDato((IVerticeMgd)Row["IdVertPrec"], prec);
				
				if (retValue == 0)
				{
					return 0;
				}
				
				DatoMgd precR = new DatoMgd();
				precR.tipo = 3120;
				retValue = profilo.getDato((IVerticeMgd)Row["IdVertPrec"], precR);
				
				// Without a 3120 point on the previous vertex, that vertex's 3107 point is used
				// instead.
				if (retValue == 0)
				{
					precR.punto = prec.punto;
				}

				DatoMgd corR = new DatoMgd();
				// Likewise, without a 3119 point on this vertex its 3107 point is used. ParzialeR
				// and LunghezzaR then fall back to the plain vertex-to-vertex values.
				corR.tipo = 3119;
				retValue = profilo.getDato((IVerticeMgd)Row["IdVert"], corR);
				
				if (retValue == 0)
				{
					corR.punto = dato.punto;
				}

				// Worked example: previous (0, 10) and current (200, 12) give Parziale 200,
				// Dislivello 2, slope 1 (%) or 10 (‰), and Lunghezza √(200² + 2²) ≈ 200.01.
				Row["Parziale"] =   dato.punto.X  -  prec.punto.X;
				Row["ParzialeR"] =   corR.punto.X  -  precR.punto.X;
				
				// The slope divides by the change in progressive; two vertices at the same
				// progressive give a division by zero, which for doubles yields infinity or NaN
				// rather than an exception.
				if (comboBoxTipo.SelectedIndex == 1)
				{
					Row["i [x100]"] =   (dato.punto.Y  -  prec.punto.Y) / (dato.punto.X  -  prec.punto.X) * 1000;
				}
				else
				{
					Row["i [x100]"] =   (dato.punto.Y  -  prec.punto.Y) / (dato.punto.X  -  prec.punto.X) * 100;
				}

				Row["Dislivello"] =   dato.punto.Y  -  prec.punto.Y ;
					
				Row["Lunghezza"] =  Math.Sqrt(Math.Pow((dato.punto.X - prec.punto.X), 2) + Math.Pow ((dato.punto.Y - prec.punto.Y), 2));

				Row["LunghezzaR"] =  Math.Sqrt(Math.Pow((corR.punto.X - precR.punto.X), 2) + Math.Pow ((corR.punto.Y - precR.punto.Y), 2));

				// Only 1, 0 and 2 set an icon; 3 and -1 leave the Esito cell as it was.
				if (esitoTotale == 1)
				{
					Row["Esito"] = "green.bmp";
				}
				else
				{
					if (esitoTotale == 0)
					{
						Row["Esito"] = "red.bmp";
					}
					else
					{
						if (esitoTotale == 2)
						{
							Row["Esito"] = "grey.bmp";
						}
					}
				}
			}
			else
			{
				Row["Parziale"] = 0;
				Row["ParzialeR"] = 0;
				Row["i [x100]"] = 0;
				Row["Dislivello"] = 0;
				Row["Lunghezza"] = 0;
				Row["LunghezzaR"] = 0;
			}
			
			return 1;
		}

		/// <summary>
		/// With a Raccordo on the vertex, fills the row from the profile data. With none, puts in
		/// placeholder values and predicts Raggio Min from the current norm. Always returns 1.
		/// </summary>
		public int aggiornaRigaRaccordi(DataRow Row, int esitoTotale, double raggioMinimo)
		{				
			//Inserimento delle informazioni sui raccordi e calcolo dei dati necessari
			IVerticeMgd iVert = (IVerticeMgd)Row["IdVert"];

			// The 3109 check is whether any Raccordo exists; 3111 and 3112 then pick the label,
			// Circ or Par, and the radius datum, 3117 or 3118.
			if (iVert.IsValido() && iVert.hasRaccordo (3109))
			{
				DatoMgd raggio = new DatoMgd();
				
				// If neither 3111 nor 3112 matches, Tipo keeps its previous value and raggio.tipo
				// stays unset, yet getDato is still called on it.
				if (iVert.hasRaccordo (3111))
				{
					Row["Tipo"] = "Circ";
					raggio.tipo = 3117;
				}
				else if (iVert.hasRaccordo (3112))
				{
					Row["Tipo"] = "Par";
					raggio.tipo = 3118;
				}

				profilo.getDato (iVert, raggio);
				
				DatoMgd puntoInizio = new DatoMgd();
				puntoInizio.tipo = 3119;
				profilo.getDato (iVert, puntoInizio);
				
				DatoMgd puntoFine = new DatoMgd();
				puntoFine.tipo = 3120;
				profilo.getDato (iVert, puntoFine);

				DatoMgd deltaI = new DatoMgd();
				deltaI.tipo = 3129;
				profilo.getDato (iVert, deltaI);
				
				DatoMgd sviluppo = new DatoMgd();
				sviluppo.tipo = 3142;
				profilo.getDato (iVert, sviluppo);
				
				DatoMgd sorpDc = new DatoMgd();
				sorpDc.tipo = 1001;
				profilo.getDato (iVert, sorpDc);
				
				DatoMgd vel = new DatoMgd();
				vel.tipo = 1000;
				profilo.getDato (iVert, vel);
				
				DatoMgd velDaTrac = new DatoMgd();
				velDaTrac.tipo = 1002;
				profilo.getDato (iVert, velDaTrac);
				
				// Delta i uses the same factor as the vertex slopes, 1000 for combo index 1 and
				// 100 otherwise.
				Row["Raggio Ver"] = raggio.reale;

				if (comboBoxTipo.SelectedIndex == 1)
				{
					Row["Delta i"] = deltaI.reale * 1000;
				}
				else
				{
					Row["Delta i"] = deltaI.reale * 100;
				}

				Row["Sviluppo"] = sviluppo.reale;
				Row["Prog Iniziale"] = puntoInizio.punto.X;
				Row["Prog Finale"] = puntoFine.punto.X;
				// Parziale R is the distance in progressive between the Raccordo's end point and
				// start point.
				Row["Parziale R"] = puntoFine.punto.X - puntoInizio.punto.X;

				// Only 0 and 1 are mapped to the check box; any other value leaves SorpDc as it
				// was.
				if (sorpDc.intero == 0)
				{
					Row["SorpDc"] = false;
				}
				else if (sorpDc.intero == 1)
				{
					Row["SorpDc"] = true;
				}
				
				Row["Vel"] = vel.reale;
				Row["Vel da Trac"] = false;
				// A 1002 value of 0 means the speed comes from the tracciato diagram, but the box
				// is ticked only when a valid tracciato has a diagram. The Vel and Vel da Trac
				// edits in dataTableRaccordi_ColumnChanged write this same flag.
				if (tracciatoAssociato.isValido() && tracciatoAssociato.hasDiagrammaVelocita() == 1 && velDaTrac.intero == 0)
				{
					Row["Vel da Trac"] = true;
				}
				Row["Raggio Min"] = raggioMinimo;

				if (esitoTotale == 1)
				{
					Row["Esito"] = "green.bmp";
				}
				else
				{
					if (esitoTotale == 0)
					{
						Row["Esito"] = "red.bmp";
					}
					else
					{
						if (esitoTotale == 2)
						{
							Row["Esito"] = "grey.bmp";
						}
					}
				}
			}
			else if (iVert.IsValido())
			{
				// An interior vertex without a Raccordo gets zeros and a grey icon. The rest of
				// the branch fills in the values a new Raccordo would start with, if the settings
				// form can be set up.
				Row["Tipo"] = "Circ";
				Row["Raggio Ver"] = 0;
				Row["Delta i"] = 0;
				Row["Sviluppo"] = 0;
				Row["Prog Iniziale"] = 0;
				Row["Prog Finale"] = 0;
				Row["Parziale R"] = 0;
				Row["SorpDc"] = false;
				Row["Vel"] = 0;
				Row["Vel da Trac"] = false;
				Row["Raggio Min"] = 0;
				
				Row["Esito"] = "grey.bmp";

				impostaRaccordiForm impRacForm = new impostaRaccordiForm();

				// Setup fails only when there is neither a valid tracciato nor a valid profile
				// norm; then the placeholders set above stay in the row.
				if (inizializzaImpostaRaccordiForm (ref impRacForm))
				{
					// Assumo che vi sia sempre l'opzione Circ abilitata per ogni tipo di profilo
					if (impRacForm.tipoRaccordo == 3111)
					{					
						Row["Tipo"] = "Circ";
					}
					else if (impRacForm.tipoRaccordo == 3112)
					{					
						Row["Tipo"] = "Par";
					}

					DatoMgd deltaI = new DatoMgd();

					deltaI.tipo = 3129;
					profilo.getDato (iVert, deltaI);

					if (comboBoxTipo.SelectedIndex == 1)
					{
						Row["Delta i"] = deltaI.reale * 1000;
					}
					else
					{
						Row["Delta i"] = deltaI.reale * 100;
					}

					DatoMgd posVert = new DatoMgd();
					posVert.tipo = 3107;
					profilo.getDato (iVert, posVert);

					// No Raccordo exists yet, so both progressive columns take the vertex's own X.
					Row["Prog Iniziale"] = posVert.punto.X;
					Row["Prog Finale"] = posVert.punto.X;

					Row["SorpDc"] = false;

					if (impRacForm.vpDiag)
					{
						if (tracciatoAssociato.isValido())
						{
							double tempStore = 0;
							// A zero return from calcolaVelDaProg means no speed was found; Vel
							// then keeps the 0 written above, so the cast to double below still
							// works.
							int retValue = tracciatoAssociato.calcolaVelDaProg (ref tempStore, posVert.punto.X);

							if (retValue != 0)
							{
								Row["Vel"] = tempStore;
							}
						}
					}
					else
					{
						Row["Vel"] = impRacForm.vpCost;	
					}

					Row["Vel da Trac"] = impRacForm.vpDiag;

					ArrayList valori = new ArrayList();
					ArrayList valoriRestituiti = new ArrayList();


					DatoMgd velocitaProgetto = new DatoMgd();

					velocitaProgetto.tipo = 1000;
					// The list passed to calcolaDato has five entries in a fixed order: speed,
					// vertex type flag, a zero flag, the previous vertex's 3128 value and this
					// vertex's 3128 value. Each entry's tipo is relabelled after reading, so the
					// norm receives them under the tipo codes 1000 and 100.
					velocitaProgetto.reale = (double) Row["Vel"];
					
					valori.Add (velocitaProgetto);

					DatoMgd tipoVertice = new DatoMgd();
		
					tipoVertice.tipo = 3126;
					profilo.getDato (iVert, tipoVertice);
					// The 3126 boolean is turned into an integer, 1 for true and 0 for false,
					// under tipo 100.
					tipoVertice.tipo = 100;

					if (tipoVertice.booleano)
					{
						tipoVertice.intero = 1;
					}
					else
					{
						tipoVertice.intero = 0;
					}
					valori.Add(tipoVertice);


					DatoMgd cond1 = new DatoMgd();

					cond1.tipo = 100;
					cond1.intero = 0;
					valori.Add (cond1);

					// Prec is called on a getCopia result so that iVert itself is not moved.
					IVerticeMgd iVertPrec = iVert.getCopia();				
					iVertPrec.Prec();
					
					DatoMgd deltaIVert1 = new DatoMgd();

					deltaIVert1.tipo = 3128;
					profilo.getDato (iVertPrec, deltaIVert1);
					deltaIVert1.tipo = 1000;

					valori.Add (deltaIVert1);

					DatoMgd deltaIVert2 = new DatoMgd();

					deltaIVert2.tipo = 3128;
					profilo.getDato (iVert, deltaIVert2);
					deltaIVert2.tipo = 1000;

					valori.Add (deltaIVert2);

					INormaMgd norma;

					// The norm is taken at the vertex's progressive when there is a tracciato,
					// otherwise from the profile, the same rule menuItemImpostaRaccordi_Click
					// follows.
					if (tracciatoAssociato.isValido())
					{
						DatoMgd pos = new DatoMgd();
						pos.tipo = 3107;
						profilo.getDato (iVert, pos);
						norma = tracciatoAssociato.getNormativa(pos.punto.X);
					}
					else
					{
						norma = profilo.getNorma();
					}
					
					if (norma.isValido())
					{
						// Only the first returned value is used; an empty result leaves Raggio Min
						// at 0.
						norma.calcolaDato (13, valori, valoriRestituiti);

						if (valoriRestituiti.Count > 0)
						{
							DatoMgd raggio = new DatoMgd();

							raggio = (DatoMgd)valoriRestituiti[0];

							Row["Raggio Min"] = raggio.reale;
						}
					}

				}
			}
			
			return 1;
		}

		// Gestore evento di modifica della tabella dei vertici
		private void dataTableVertici_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
		{
		}

		// Gestore evento di modifica di una colonna della tabella dei vertici
		private void dataTableVertici_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
		{
		}

		// Gestore evento di modifica di una colonna della tabella dei vertici
		//quando la modifica e' avvenuta
		private void dataTableVertici_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			//Controlli per evitare refresh infiniti
			if (dataGridsInPopolamento > 0)
			{
				return;
			}

			// Edits made by the user through the grid arrive while the row is still Unchanged.
			// Rows that already hold pending or programmatic changes are skipped.
			if (e.Row.RowState != System.Data.DataRowState.Unchanged)
			{
				return;
			}

			// Raised so that aggiornaDataGrids below can rewrite the rows without this handler
			// running again.
			dataGridsInPopolamento ++;

			// datinew holds the vertex's current 3107 datum and is used to restore it; dato holds
			// the new position. Any other column leaves dato blank, and it still goes to setDato.
			DatoMgd	dato = new DatoMgd();
			DatoMgd	datinew = new DatoMgd();
			
			//Aggiorno la posizione del punto
			if (e.Column.ColumnName == "Progressiva")
			{	
				// ProposedValue is used because the row has not stored the edit yet; the other
				// coordinate is read from the row.
				datinew.tipo = 3107;
				profilo.getDato ((IVerticeMgd)e.Row["IdVert"], datinew);
				dato.tipo = 3107;
				dato.punto.X = (double)e.ProposedValue;
				dato.punto.Y = (double)e.Row["Quota"];
			}			
			else if (e.Column.ColumnName == "Quota")
			{
				datinew.tipo = 3107;
				profilo.getDato ((IVerticeMgd)e.Row["IdVert"], datinew);
				dato.tipo = 3107;
				dato.punto.X = (double)e.Row["Progressiva"];
				dato.punto.Y = (double)e.ProposedValue;				
			}
			else if (e.Column.ColumnName == "i [x100]")
			{
				// With no previous vertex, as for row 0, dato stays blank and is passed to setDato
				// anyway.
				datinew.tipo = 3107;
				profilo.getDato ((IVerticeMgd)e.Row["IdVert"], datinew);

				IVerticeMgd vertPrec = ((IVerticeMgd)e.Row["IdVert"]).getCopia();
				vertPrec.Prec();

				if (vertPrec.IsValido())
				{
					DatoMgd dato2 = new DatoMgd();
					dato2.tipo = 3107;
					profilo.getDato (vertPrec, dato2);

					dato.tipo = 3107;
					dato.punto.X = (double)e.Row["Progressiva"];
					if (comboBoxTipo.SelectedIndex == 1)
					{
						// Inverse of the slope formula: with previous (0, 10), Progressiva 200 and
						// a new slope of 1.5 %, the new Quota is 10 + 1.5 · 200 / 100 = 13.
						dato.punto.Y = dato2.punto.Y + ((double)e.ProposedValue * (dato.punto.X  - dato2.punto.X)) / 1000;
					}
					else
					{
						dato.punto.Y = dato2.punto.Y + ((double)e.ProposedValue * (dato.punto.X  - dato2.punto.X)) / 100;					
					}
				}
			}
			else if (e.Column.ColumnName == "Dislivello")
			{
				datinew.tipo = 3107;
				profilo.getDato ((IVerticeMgd)e.Row["IdVert"], datinew);
                
				IVerticeMgd vertPrec = ((IVerticeMgd)e.Row["IdVert"]).getCopia();
				vertPrec.Prec();
                
				if (vertPrec.IsValido())
				{	
					DatoMgd dato2 = new DatoMgd();
					dato2.tipo = 3107;
					profilo.getDato (vertPrec, dato2);
					dato.tipo = 3107;
					dato.punto.X = (double)e.Row["Progressiva"];
					// A new Dislivello is turned into an absolute Quota by adding it to the
					// previous vertex's Quota.
					dato.punto.Y = dato2.punto.Y + (double)e.ProposedValue;
				}
			}
			
			int retValue = 0;
			// setDato returns 1 on success and 0 on failure; for any other value the row changes
			// are neither accepted nor rejected.
			retValue = profilo.setDato ((IVerticeMgd)e.Row["IdVert"], dato);
			
			if (retValue == 1)
			{
				// The profile is checked after the write. If verifica fails, the datum read before
				// the edit is written back, so the profile and the tables stay in step.
				if (profilo.verifica())
				{
					String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
					profilo.verificaNormativa(path.ToString(), tracciatoAssociato);
					// ricarico dal profilo la tabella
					aggiornaDataGrids();
					dataTableVertici.AcceptChanges();
					dataTableRaccordi.AcceptChanges();
				}
				else
				{
					// Ripristino il dato a quello precedente
					profilo.setDato ((IVerticeMgd)e.Row["IdVert"], datinew);
					// RejectChanges throws away the user's pending edit in both tables, so the
					// grids show the old values again.
					dataTableVertici.RejectChanges();
					dataTableRaccordi.RejectChanges();
				}
			}
			else if (retValue == 0)
			{
                dataTableVertici.RejectChanges();
				dataTableRaccordi.RejectChanges();
			}
			// Cleared on every path that gets past the guards.
			dataGridsInPopolamento = 0;
		}

		// Gestore evento di modifica di una colonna della tabella dei raccordi
		private void dataTableRaccordi_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
		{
		}

		// Gestore evento di modifica di una colonna della tabella dei raccordi
		private void dataTableRaccordi_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{						
			// Controlli per evitare refresh infiniti			
			if (dataGridsInPopolamento > 0)
			{
				// Same guards as the vertex handler: skip edits caused by the form itself and rows
				// that already carry changes.
				return;
			}			
			if (e.Row.RowState != System.Data.DataRowState.Unchanged)
			{
				return;
			}
			// The early return just below comes after this increment, so an invalid vertex leaves
			// the counter raised.
			dataGridsInPopolamento ++;

			//Controllo che il vertice corrente sia valido e sia non sia il primo del
			//profilo (con questo controllo ammetto implicitamente l'esistenza del vertice precedente)
			
			IVerticeMgd vtemp = (IVerticeMgd)e.Row["IdVert"];

			if (!vtemp.IsValido())
			{
				return;
			}

			// Inserimento di un raccordo su un punto con angolo maggiore di 0.0 e che non ha gia' raccordi dichiarati

			if (!vtemp.hasRaccordo(3109))
			{
				// A vertex without a Raccordo accepts only Raggio Ver; any other column shows a
				// message and its edit is rejected.
				if (e.Column.ColumnName == "Raggio Ver")
				{
					double raggio = (double)e.ProposedValue;

					// A radius of 0 or less on a vertex without a Raccordo does nothing: no
					// insertion and no message.
					if (raggio > 0)
					{
						// The current Tipo cell picks the insertion code: "Circ" gives 3113 and
						// "Par" gives 3114. Any other text inserts nothing.
						String tipoRaccordo = e.Row["Tipo"].ToString();

						if (tipoRaccordo == "Circ")
						{
							inserisciRaccordo (vtemp, 3113, raggio);
						}
						else if (tipoRaccordo == "Par")
						{
							inserisciRaccordo (vtemp, 3114, raggio);
						}
					}
				}
				else
				{
                    System.Windows.Forms.MessageBox.Show(diz.TrMsg("Inserire un raggio maggiore di 0"));
					dataTableVertici.RejectChanges();
					dataTableRaccordi.RejectChanges();
				}

				// Cleared here because inserisciRaccordo and the rejection path finish without
				// reaching the common code below.
				dataGridsInPopolamento = 0;
				return;
			}

			//Inserimento dei nuovi dati
			DatoMgd	datonew = new DatoMgd();
			// dato keeps the value read before the edit, for restoring; datonew carries the value
			// to write. Columns not handled below leave both blank.
			DatoMgd	dato = new DatoMgd();
			
			//Aggiorno il tipo del raccordo
			if(e.Column.ColumnName == "Tipo")
			{
				// The type is kept in datum 3143, and the Tipo text is mapped to 3113 or 3114, the
				// same codes used when inserting.
				dato.tipo = 3143;
				profilo.getDato (vtemp, dato);
				datonew.tipo = 3143;
				if (e.ProposedValue.ToString() == "Circ")
				{
					datonew.intero = 3113;
				}
				else if (e.ProposedValue.ToString() == "Par")
				{
					datonew.intero = 3114;
				}
				
			}
			//Aggiorno il valore del raggio del raccordo
			else if(e.Column.ColumnName == "Raggio Ver")
			{
				double raggio = (double)e.ProposedValue;
				// Entering a radius of 0 or less removes the existing Raccordo instead of writing
				// the value.
				if (raggio <= 0)
				{
					eliminaRaccordo (vtemp);
					dataGridsInPopolamento = 0;
					return;
				}

				DatoMgd dati = new DatoMgd();
				dati.tipo = 3143;
				profilo.getDato (vtemp, dati);

				// The stored type picks the radius datum: 3113 gives 3117 and 3114 gives 3118,
				// matching how aggiornaRigaRaccordi reads the radius.
				if (dati.intero == 3113)
				{
					dato.tipo = 3117;
					datonew.tipo = 3117;
				}
				if (dati.intero == 3114)
				{
					dato.tipo = 3118;
					datonew.tipo = 3118;
				}

				profilo.getDato (vtemp, dato);
				datonew.reale = (double)e.ProposedValue;				
			}
			//Aggiorna il sorpasso
			else if(e.Column.ColumnName == "SorpDc")
			{
				dato.tipo = 1001;

				profilo.getDato (vtemp, dato);
				datonew.tipo = 1001;

				// The check box is written as an integer, 1 for ticked and 0 for unticked.
				if ((bool)e.ProposedValue)
				{
					datonew.intero = 1;
				}
				else
				{
					datonew.intero = 0;
				}		
			}
			//Aggiorna la velocità
			else if (e.Column.ColumnName == "Vel")
			{
				dato.tipo = 1000;

				profilo.getDato (vtemp, dato);
				datonew.tipo = 1000;
				datonew.reale = (double)e.ProposedValue;

				// Typing a speed also writes 1002 = 1, which aggiornaRigaRaccordi shows as Vel da
				// Trac unticked, so a typed value is not overridden by the diagram.
				DatoMgd velDiag = new DatoMgd();

				velDiag.tipo = 1002;
				velDiag.intero = 1;

				profilo.setDato ((IVerticeMgd)e.Row["IdVert"], velDiag);
			}
			//Aggiorna il campo che indica da dove deriva la Vel
			else if (e.Column.ColumnName == "Vel da Trac")
			{
				dato.tipo = 1002;
				profilo.getDato (vtemp, dato);
				datonew.tipo = 1002;

				// The values are inverted: ticked writes 0 and unticked writes 1, the same
				// convention menuItemImpostaRaccordi_Click and inserisciRaccordo use.
				if ((bool)e.ProposedValue)
				{
					datonew.intero = 0;
				}
				else
				{	 
					datonew.intero = 1;
				}
			}
					
			int retValue = 0;
			// Writes only the edited datum; a failed verifica below writes back the dato read
			// earlier.
			retValue = profilo.setDato ((IVerticeMgd)e.Row["IdVert"], datonew);
			
			//Se e' andato tutto a buon fine verifico 
			if (retValue == 1)
			{
				if (profilo.verifica())
				{
					String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
					profilo.verificaNormativa(path.ToString(), tracciatoAssociato);
					aggiornaDataGrids();
					dataTableVertici.AcceptChanges();
					dataTableRaccordi.AcceptChanges();
				}
				else
				{
					// Ripristino il dato a quello precedente
					profilo.setDato ((IVerticeMgd)e.Row["IdVert"], dato);
                    // The message is shown for any failed verifica, whatever column was edited.
                    System.Windows.Forms.MessageBox.Show(diz.TrMsg("La lunghezza della livelletta non e` sufficiente a contenere il raccordo"));
					dataTableVertici.RejectChanges();
					dataTableRaccordi.RejectChanges();
				}
			}
			else if (retValue == 0)
			{
				dataTableVertici.RejectChanges();
				dataTableRaccordi.RejectChanges();
			}
			// Cleared after the success, failure and rollback paths alike.
			dataGridsInPopolamento = 0;
		}

		//Cliccando il pulsante si apre la form relativa alle verifiche
		private void gridVertici_ButtonClick(object sender, TextButton.CellButtonClickEventArgs e)
		{
			// Row 0 is ignored because it has no previous vertex and no checks with N = 0. For row
			// r the index r matches the N given to the checks of the vertex before it.
			if (e.Row > 0)
			{
				VerificheForm verificheForm = new VerificheForm (dataViewVerticiVerifiche, e.Row);
				verificheForm.ShowDialog();
			}
		}

		//Cliccando il pulsante si apre la form relativa alle verifiche
		private void gridRaccordi_ButtonClick(object sender, TextButton.CellButtonClickEventArgs e)
		{
			// Raccordi row r is vertex r + 1, and popolaVerificheRaccordi stored its checks under
			// that same number.
			VerificheForm verificheForm = new VerificheForm (dataViewRaccordiVerifiche, e.Row + 1);
			verificheForm.ShowDialog();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
		}

		private void comboBoxTipo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Load and the other row-writing code set SelectedIndex while the counter is raised;
			// this return keeps them from opening the confirm prompt.
			if (dataGridsInPopolamento > 0)
			{
				return;
			}

			DatoMgd tipoProfilo = new DatoMgd();
			DatoMgd newTipoProfilo = new DatoMgd();

			tipoProfilo.tipo = 3144;
			// Compares the profile's current 3144 value with the value for the new index (0 gives
			// 3103, 1 gives 3105); the prompt is shown only when they differ.
			profilo.getDato (null, tipoProfilo);

			newTipoProfilo.tipo = 3144;
			// The menu is enabled or disabled before the user answers, and cambiaTipoProfilo sets
			// it again if the change goes ahead.
			if (comboBoxTipo.SelectedIndex == 0)
			{
				newTipoProfilo.intero = 3103;
				//La normativa relativa ai raccordi in fase di imposta normativa non prevede piu il raccordo parabolico.
				//Tuttavia a livello di componente il raccordo parabolico e` sempre inseribile
				menuItemImpostaRaccordi.Enabled = true;
			}
			else if (comboBoxTipo.SelectedIndex == 1)
			{
				newTipoProfilo.intero = 3105;
				menuItemImpostaRaccordi.Enabled = false;
			}

			if (newTipoProfilo.intero != tipoProfilo.intero)
			{
                String msg = diz.TrMsg("I dati della normativa corrente verranno perduti. Continuare?");
                String tit = diz.TrMsg("Attenzione");
				System.Windows.Forms.MessageBoxButtons msgButton = System.Windows.Forms.MessageBoxButtons.YesNo;

				// Answering Yes changes the profile type and resets its norm; answering No sets
				// the combo back to the stored type.
				System.Windows.Forms.DialogResult msgRes = System.Windows.Forms.MessageBox.Show(msg, tit, msgButton);

				if (msgRes == System.Windows.Forms.DialogResult.Yes)
				{
					cambiaTipoProfilo (newTipoProfilo, tipoProfilo);
				}
				else
				{
					// Setting the index back fires this handler again, but the value now equals
					// the stored type, so no second prompt appears.
					if (tipoProfilo.intero == 3103)
					{
						// Restore
						comboBoxTipo.SelectedIndex = 0;
					}
					else if (tipoProfilo.intero == 3105)
					{
						// Restore
						comboBoxTipo.SelectedIndex = 1;
					}
				}
			}		
		}

		/// <summary>
		/// When the new value differs from the previous one, writes the new 3144 value, gives the
		/// profile a norm from the factory, reruns the norm check and refreshes the grids. In every
		/// case it then syncs the SorpDc column and the Imposta Raccordi menu to the result. Always
		/// returns 1.
		/// </summary>
		private int cambiaTipoProfilo (DatoMgd tipoProfilo, DatoMgd tipoProfiloPrec)
		{
			if (tipoProfilo.intero != tipoProfiloPrec.intero)
			{
                profilo.setDato(null, tipoProfilo);
				// The result of verifica is not used here; the call only runs the geometric check
				// before a norm is set.
				profilo.verifica();
				
				// Both types use the factory from getFactory(0), asking for norm 999 for 3103 and
				// -1 for 3105. The norm is set only if the returned one is valid; otherwise the
				// profile keeps its old norm.
				INormaFactoryMgd normaStradale = INormaFactoryMgd.getFactory(0);

				if (tipoProfilo.intero == 3103)
				{
					INormaMgd normaS = (INormaMgd) normaStradale.getNorma (999);

					if (normaS.isValido ()) 
					{
						profilo.setNorma (normaS);
					}
				}
				else if (tipoProfilo.intero == 3105)
				{
					INormaMgd normaF = (INormaMgd) normaStradale.getNorma (-1);

					if (normaF.isValido ()) 
					{
						profilo.setNorma (normaF);
					}
				}

				String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
				profilo.verificaNormativa(path.ToString(), tracciatoAssociato);

				// Raised around aggiornaDataGrids so that the rewritten rows do not fire the
				// ColumnChanged handlers, then set to 0, which also clears any increment made by a
				// caller such as Load.
				dataGridsInPopolamento ++;
				aggiornaDataGrids();
				dataTableVertici.AcceptChanges();
				dataTableRaccordi.AcceptChanges();
				dataGridsInPopolamento = 0;
			}

			// Runs even when the type did not change, so Load also gets the SorpDc column width
			// right.
			DatoMgd imp = new DatoMgd();

			imp.tipo = 1003;
			profilo.getDato(null, imp);

			if (imp.booleano)
			{
				raccordiTableStyle.GridColumnStyles["SorpDc"].Width = 50;
			}
			else
			{
				raccordiTableStyle.GridColumnStyles["SorpDc"].Width = 0;
			}
			
			if (tipoProfilo.intero == 3103)
			{
				menuItemImpostaRaccordi.Enabled = true;
			}
			else if (tipoProfilo.intero == 3105)
			{
				menuItemImpostaRaccordi.Enabled = false;
			}

			return 1;
		}

		// Gestore della creazione nuovo punto: crea aggiunge un nuovo punto al profilo
		//dopo l' ultimo vertice
		private void menuItemAggiungiVertice_Click(object sender, System.EventArgs e)
		{
			CDGeomMgd.Punto3dMgd pt = new CDGeomMgd.Punto3dMgd();
			pt.X = 0;
			pt.Y = 0;
			pt.Z = 0;

			// With an empty table the new point is (0, 0). Otherwise it goes 100 beyond the last
			// row at the same Quota: last row (400, 12) gives (500, 12).
			if (dataTableVertici.Rows.Count > 0)
			{
				pt.X = ((double) dataTableVertici.Rows[dataTableVertici.Rows.Count - 1]["Progressiva"]) + 100;
				pt.Y = (double) dataTableVertici.Rows[dataTableVertici.Rows.Count - 1]["Quota"];
			}

			int	retValue = 0;

			// A null reference vertex is passed for the new point at the end of the list; the row
			// structure changes, so the grids are rebuilt in full by popolaDataGrids.
			retValue = profilo.inserisciVertice(null, pt);
			
			// Se e' andato tutto a buon fine rinfresco i dati
			if (retValue == 1)
			{
				retValue = popolaDataGrids();
			}
		}

		// Gestore della creazione nuovo punto: crea aggiunge un nuovo punto nel profilo 
		//prima di quello gia' esistente
		private void menuItemInserisciVertice_Click(object sender, System.EventArgs e)
		{
			if (dataTableVertici.Rows.Count == 0)
			{
				return;
			}


			CDGeomMgd.Punto3dMgd pt = new CDGeomMgd.Punto3dMgd();
			pt.Z = 0;

			// Between two rows the new point is their midpoint: with rows (0, 10) and (200, 14)
			// and row 1 selected, it is (100, 12).
			if (dataGridVertici.CurrentRowIndex > 0)
			{
				pt.X = ((double) dataTableVertici.Rows[dataGridVertici.CurrentRowIndex - 1]["Progressiva"] + (double) dataTableVertici.Rows[dataGridVertici.CurrentRowIndex]["Progressiva"]) / 2;
				pt.Y = ((double) dataTableVertici.Rows[dataGridVertici.CurrentRowIndex - 1]["Quota"] + (double) dataTableVertici.Rows[dataGridVertici.CurrentRowIndex]["Quota"]) / 2;
			}
			else
			{
				// On row 0 the new point goes 100 before it at the same Quota.
				pt.X = (double) dataTableVertici.Rows[dataGridVertici.CurrentRowIndex]["Progressiva"] - 100;
				pt.Y = (double) dataTableVertici.Rows[dataGridVertici.CurrentRowIndex]["Quota"] ;
			}

			int	retValue = 0;

			// The selected row's vertex is passed as the reference for inserisciVertice, and the
			// grids are rebuilt on success.
			IVerticeMgd iVert = (IVerticeMgd)dataTableVertici.Rows[dataGridVertici.CurrentRowIndex]["IdVert"];

			retValue = profilo.inserisciVertice(iVert, pt);
			
			// Se e' andato tutto a buon fine rinfresco i dati
			if (retValue == 1)
			{
				retValue = popolaDataGrids();
			}
		}
		//Gestore della cancellazione punto dovrei fare una remove sulla tableVertici
		private void menuItemEliminaVertice_Click(object sender, System.EventArgs e)
		{
			if (dataTableVertici.Rows.Count == 0)
			{
				return;
			}
			
			// The vertex of the current grid row is removed, and the grids are rebuilt only when
			// eliminaVertice returns 1.
			IVerticeMgd iVert = (IVerticeMgd)dataTableVertici.Rows[dataGridVertici.CurrentRowIndex]["IdVert"];
			int retValue = profilo.eliminaVertice (iVert);
			// Se e' andato tutto a buon fine elimino dal datagrid la riga del vertice
			// corrente del profilo
			if (retValue == 1)
			{
				retValue = popolaDataGrids();
			}
		}
		//Metodo che inizializza il "mini-form"
		private bool inizializzaImpostaRaccordiForm (ref impostaRaccordiForm impRacForm)
		{
			// Inizializza dal tracciato
			if (tracciatoAssociato.isValido())
			{
				// With a valid tracciato the settings come from the tracciato's data; otherwise
				// from the profile's valid norm. Returns false, leaving the form's defaults, when
				// neither is available.
				if (tracciatoAssociato.hasDiagrammaVelocita() == 1)
				{
					impRacForm.vpDiag = true;
				}

				DatoMgd datoVel = new DatoMgd();
	
				datoVel.tipo = 1000;
				// Datum 1000 and datum 1001 give the two ends of the range text, for example "60
				// <= Vp <= 100". vpCost takes the 1001 value.
				tracciatoAssociato.getDato(datoVel);

				DatoMgd datoCostr = new DatoMgd();

				datoCostr.tipo = 1001;
				tracciatoAssociato.getDato(datoCostr);

				impRacForm.vpCost = datoCostr.reale;
				impRacForm.intervalloVelocita = datoVel.reale.ToString() + " <= Vp <= " + datoCostr.reale.ToString();

				DatoMgd datoTipoRacc = new DatoMgd();

				datoTipoRacc.tipo = 107;
				tracciatoAssociato.getDato(datoTipoRacc);
				impRacForm.tipoRaccordo = datoTipoRacc.intero;
			
				DatoMgd datoS = new DatoMgd();
			
				datoS.tipo = 2004;
				tracciatoAssociato.getDato(datoS);
			
				// Only an integer of exactly 1 sets the check; any other value clears it.
				if (datoS.intero == 1)
				{
					impRacForm.sorpasso = true;
				}
				else
				{
					impRacForm.sorpasso = false;
				}

				DatoMgd dati = new DatoMgd();

				dati.tipo = 2002;
				tracciatoAssociato.getDato(dati);

				if (dati.intero == 1)
				{
					impRacForm.cambiamentoCorsia = true;
				}
				else
				{ 
					impRacForm.cambiamentoCorsia = false;
				}
				return true;
			}
			else if (profilo.getNorma().isValido())
			{
				// This branch reads the same tipo codes from the norm with getDato and asks isA
				// for the two flags. vpDiag is always false here, since there is no diagram
				// without a tracciato.
				INormaMgd norma = profilo.getNorma();

				impRacForm.vpDiag = false;

				DatoMgd datoVel = new DatoMgd();
				norma.getDato(1000, datoVel);
			
				DatoMgd datoCostr = new DatoMgd();
				norma.getDato(1001, datoCostr);

				impRacForm.vpCost = datoCostr.reale;

				impRacForm.intervalloVelocita = datoVel.reale.ToString() + " <= Vp <= " + datoCostr.reale.ToString();

				DatoMgd datoTipoRacc = new DatoMgd();
				norma.getDato(107, datoTipoRacc);
				impRacForm.tipoRaccordo = datoTipoRacc.intero;

				// Caso sorpasso e cambiamento corsia
				if (norma.isA(2004) == 1)
				{
					impRacForm.sorpasso = true;
				}
				else
				{
					impRacForm.sorpasso = false;
				}

				if (norma.isA(2002) == 1)
				{
					impRacForm.cambiamentoCorsia = true;
				}
				else
				{
					impRacForm.cambiamentoCorsia = false;
				}

				return true;
			}

			// Reached only when there is neither a valid tracciato nor a valid profile norm.
			return false;
		}

		// Gestore menu contestuale per aprire il mini-form
		private void menuItemImpostaRaccordi_Click(object sender, System.EventArgs e)
		{
			impostaRaccordiForm impRacForm = new impostaRaccordiForm();

			// The setup result is not checked, so the dialog opens even with the form's own
			// defaults.
			inizializzaImpostaRaccordiForm (ref impRacForm);	
		
			impRacForm.ShowDialog();

			// Se si e' premuto Ok applica i parametri dal mini-form
			if (impRacForm.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// Every change is made on imp, obtained from getCopia; the form's profilo is
				// swapped for it only after the full pass succeeds.
				IProfiloMgd imp = profilo.getCopia();

				imp.cambiaTipoTuttiRaccordi (impRacForm.tipoRaccordo);

				// If the type change fails the geometric check, profilo is left untouched and
				// nothing else is applied.
				if (!imp.verifica())
				{
					System.Windows.Forms.MessageBox.Show (diz.TrMsg("Verifica geometrica del profilo fallita!"));
					return;
				}

				DatoMgd tipoVelDa = new DatoMgd();
				tipoVelDa.tipo = 1002;
				
				// Same convention as the Vel da Trac column: following the diagram is 0 and a
				// constant speed is 1.
				if (impRacForm.vpDiag)
				{
					tipoVelDa.intero = 0;
				}
				else
				{
					tipoVelDa.intero = 1;
				}

				DatoMgd vel = new DatoMgd();
				vel.tipo = 1000;
				vel.reale = impRacForm.vpCost;

				DatoMgd tipoSorpDc = new DatoMgd();
				tipoSorpDc.tipo = 1001;

				DatoMgd tipoVertic = new DatoMgd();
				tipoVertic.tipo = 3107;

				IVerticeMgd chkVert = imp.getPrimoVertice();

				INormaMgd norma;

				// Only vertices that have a Raccordo are changed; the others are skipped.
				while (chkVert.IsValido())
				{
					if (chkVert.hasRaccordo(3109))
					{
						imp.setDato(chkVert, tipoVelDa);

						if (!impRacForm.vpDiag)
						{
							imp.setDato(chkVert, vel);
						}

						imp.getDato(chkVert, tipoVertic);

						// The norm is taken at the vertex's progressive when there is a tracciato,
						// otherwise from the profile.
						if (tracciatoAssociato.isValido())
						{
							norma = tracciatoAssociato.getNormativa (tipoVertic.punto.X);
						}
						else
						{
							norma = profilo.getNorma();
						}

						if (norma.isValido())
						{
							int esCambCorsia = norma.isA(2002);
							int esSorpasso = norma.isA(2004);
							
							// A norm that is 2002 takes the lane-change choice, and a norm that is
							// only 2004 takes the overtaking choice. When it is neither,
							// tipoSorpDc keeps whatever value it last held from an earlier vertex.
							if (esCambCorsia == 1)
							{
								if (impRacForm.cambiamentoCorsia)
								{
									tipoSorpDc.intero = 1;
								}
								else
								{
									tipoSorpDc.intero = 0;
								}
							}
							else if (esSorpasso == 1)
							{
								if (impRacForm.sorpasso)
								{
									tipoSorpDc.intero = 1;
								}
								else
								{
									tipoSorpDc.intero = 0;
								}
							}

							imp.setDato(chkVert, tipoSorpDc);
						}
					}
						
					chkVert.Next();
				}

				// liberaPtr is called on the old profile before the field is pointed at a getCopia
				// of imp, and then on imp itself, once its copy has been taken.
				profilo.liberaPtr();
				profilo = imp.getCopia();

				imp.liberaPtr();

				String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
				// The norm check is rerun on the new profile before popolaDataGrids reads its
				// results.
				profilo.verificaNormativa(path.ToString(), tracciatoAssociato);

				popolaDataGrids();				
			}
		}

		private void menuItemSelezionaTuttoVertici_Click(object sender, System.EventArgs e)
		{
			int i = 0;

			// Selects every row by index without clearing any earlier selection; the copy menu
			// then includes them all.
			for(i = 0; i < dataTableVertici.Rows.Count; i++)
				dataGridVertici.Select(i);
		}

		private void menuItemSelezionaTuttoRaccordi_Click(object sender, System.EventArgs e)
		{
			int i = 0;

			for(i = 0; i < dataTableRaccordi.Rows.Count; i++)
				dataGridRaccordi.Select(i);
		}

		private void eliminaRaccordo(IVerticeMgd iVert)
		{
			// Does nothing when the vertex has no Raccordo. The caller clears the counter
			// afterwards.
			if (iVert.hasRaccordo(3109))
			{
				profilo.eliminaRaccordo (iVert);

				// Refreshes without rerunning the norm check, so the checks shown are those left
				// by the last verificaNormativa.
				aggiornaDataGrids();
				dataTableVertici.AcceptChanges();
				dataTableRaccordi.AcceptChanges();
			}
		}

		private void inserisciRaccordo(IVerticeMgd iVert, int tipo, double raggio)
		{
			// Inserts first, then runs the geometric check; if it fails, the Raccordo is removed
			// again and the pending grid edit is rejected.
			profilo.inserisciRaccordo(iVert, tipo, raggio);

			if (!profilo.verifica())
			{
				//ripristino profilo
				profilo.eliminaRaccordo (iVert);				
				dataTableVertici.RejectChanges();
				dataTableRaccordi.RejectChanges();
				return;
			}

			//Qui metto nella configurazione del raccordo appena inserito:
			// - i dati dal mini-form
			impostaRaccordiForm impRacForm = new impostaRaccordiForm();
			
			// Its return value is ignored; with no tracciato and no valid norm, the defaults of
			// the new form supply the speed and the flag.
			inizializzaImpostaRaccordiForm (ref impRacForm);			

			DatoMgd tipoSorpDc = new DatoMgd();
			tipoSorpDc.tipo = 1001;
			tipoSorpDc.intero = 0;
			// A new Raccordo always starts with SorpDc 0 and the constant speed, whatever the norm
			// says; 1002 then records whether the diagram is to be used.
			profilo.setDato (iVert, tipoSorpDc);

			DatoMgd vel = new DatoMgd();
			vel.tipo = 1000;
			vel.reale = impRacForm.vpCost;
			profilo.setDato (iVert, vel);

			DatoMgd tipoVelDa = new DatoMgd();
			tipoVelDa.tipo = 1002;
			if (impRacForm.vpDiag)
			{
				tipoVelDa.intero = 0;
			}
			else
			{
				tipoVelDa.intero = 1;
			}
			profilo.setDato (iVert, tipoVelDa);
			String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
			// The norm check runs before aggiornaDataGrids so that the new Raccordo's checks and
			// Raggio Min are current.
			profilo.verificaNormativa(path.ToString(), tracciatoAssociato);
			
			aggiornaDataGrids();
			dataTableVertici.AcceptChanges();
			dataTableRaccordi.AcceptChanges();		
		}

		// Gestore del bottone per aprire le normative
		private void buttonImpostaNormativa_Click(object sender, System.EventArgs e)
		{
			// With a tracciato, the editing is done on a getCopia; the field is replaced only if
			// the user confirms.
			if (tracciatoAssociato.isValido())
			{
				ITracciato_0810 tracciatoTemp;

				tracciatoTemp = tracciatoAssociato.getCopia();

				PaletteNormativaTracciato.PanelNormativa tracPanel = 
					new PaletteNormativaTracciato.PanelNormativa(tracciatoTemp.getTipoTracciato());

				NormativaTracciatoForm formTracciato = new NormativaTracciatoForm();

				formTracciato.panel1.Controls.Add(tracPanel);

				// These settings are passed to the panel as given before aggiorna loads the copy.
				tracPanel.ReadOnlyDato = 516;
				tracPanel.AddPiattaformaAllowed = 1;
				tracPanel.RemovePiattaformaAllowed = 2;
				tracPanel.ChangeNormaAllowed = 6;

				tracPanel.aggiorna(tracciatoTemp);

				formTracciato.Text = tracPanel.Name;
				
				// OK puts the copy in place of the old object, after calling liberaPtr on the old
				// one; Cancel calls liberaPtr on the copy. Any other result does neither.
				System.Windows.Forms.DialogResult res = formTracciato.ShowDialog();

				if (res == System.Windows.Forms.DialogResult.OK)
				{
					tracciatoAssociato.liberaPtr();
					tracciatoAssociato = tracciatoTemp;

					String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
					profilo.verificaNormativa(path.ToString(), tracciatoAssociato);

					// Raised around the refresh so that the rewritten rows do not fire the
					// ColumnChanged handlers.
					dataGridsInPopolamento ++;

					aggiornaDataGrids();
					dataTableVertici.AcceptChanges();
					dataTableRaccordi.AcceptChanges();

					// Tells the caller that tracciatoAssociato now refers to a different object.
					_normativaTracciatoModificata = true;

					dataGridsInPopolamento = 0;
				}
				else if (res == System.Windows.Forms.DialogResult.Cancel)
				{
					tracciatoTemp.liberaPtr();
				}
			}
			else
			{
				// Without a tracciato, the profile's norm is edited by reference through the
				// factory dialog and set back only if it returns OK and the result is non-null and
				// valid.
				INormaMgd p = profilo.getNorma();

				if (Normative.ImpostaNormative.ImpostaNormativaFactory(ref p) == System.Windows.Forms.DialogResult.OK)
				{
					if (p != null && p.isValido())
					{
						profilo.setNorma (p);
						String path = ProjectManager.CDProjectManager.Utils().GetCDPath();
						profilo.verificaNormativa(path.ToString(), tracciatoAssociato);

						dataGridsInPopolamento ++;
						aggiornaDataGrids();
						dataTableVertici.AcceptChanges();
						dataTableRaccordi.AcceptChanges();
						dataGridsInPopolamento = 0;
					}
				}
			}

			// Runs a full garbage collection on every path, whichever branch was taken.
			System.GC.Collect();
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			String fileHelp = ProjectManager.CDProjectManager.Utils().GetCDPath();
			fileHelp += "Help\\CDHelp.chm";
			// The help file is looked up under the GetCDPath folder and opened at a fixed topic.
			Help.ShowHelp (this, fileHelp, "Comando_Profilo_di_Progetto_profs_.htm");
		}

        /// <summary>
        /// Builds tab-separated text from the selected rows, one line per row ending in CRLF. A
        /// column is included only if it is in the grid's first table style, has a width above 0,
        /// and is not Guid or byte[]. An empty table gives a line break followed by a marker text.
        /// </summary>
        private String TableToString(DataGrid dg, DataTable dt)
        {
            string stringa = "";
            String separatore = String.Empty;

            if (dt.Rows.Count > 0)
            {
                int iRow = 0;

                // iRow counts table rows and is passed to dg.IsSelected, so it assumes the grid
                // shows the rows in table order; both DataViews forbid sorting, which keeps that
                // order.
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    if (dg.IsSelected(iRow) == true)
                    {
                        separatore = String.Empty;
                        foreach (System.Data.DataColumn dc in dt.Columns)
                        {
                            // IdVert and IdVertPrec have no column style and are skipped; a hidden
                            // SorpDc, width 0, is skipped too. The Esito text, such as
                            // "green.bmp", is included.
                            if (dg.TableStyles[0].GridColumnStyles.Contains(dc.ColumnName) &&
                             dg.TableStyles[0].GridColumnStyles[dc.ColumnName].Width > 0 &&
                             dc.DataType != typeof(System.Guid) && dc.DataType != typeof(System.Byte[]))
                            {
                                // A DBNull value adds an empty field, so the columns stay aligned.
                                if (!System.Convert.IsDBNull(dr[dc.ColumnName]))
                                {
                                    stringa = stringa + separatore + dr[dc.ColumnName].ToString();
                                }
                                else
                                {
                                    stringa = stringa + separatore + "";
                                }
                                // The separator is reset at the start of each row, so no tab
                                // precedes the first field: a row gives, for example,
                                // "1\t100\t12\r\n".
                                separatore = "\t";

                            }
                        }
                        stringa += "\r\n";
                    }
                    iRow++;

                }
            }
            else
            {
                stringa += "\r\n" + "---> Table was empty!";
            }
            return stringa;
        }
        /// <summary>
        /// Only selected rows are copied; menuItemSelezionaTuttoVertici_Click can select them all
        /// first.
        /// </summary>
        private void menuItemCopia_Click(object sender, System.EventArgs e)
        {
            //1) Creao una stringa con il contenuto dei dataGrid 
            //2) Copio la stringa in clipboard
            System.Windows.Forms.Clipboard.SetDataObject(TableToString(this.dataGridVertici, this.dataTableVertici), true);
        }

        private void menuItemCopiaRaccordi_Click(object sender, System.EventArgs e)
        {
            //1) Creao una stringa con il contenuto dei dataGrid 
            //2) Copio la stringa in clipboard
            System.Windows.Forms.Clipboard.SetDataObject(TableToString(this.dataGridRaccordi, this.dataTableRaccordi), true);
        }

        /// <summary>
        /// Passes each designer caption through the translator as a lookup key, so the designer
        /// text must match a dictionary entry. Headers changed later, such as verticiI and DeltaI
        /// in popolaDataGrids, are translated again at that point.
        /// </summary>
        private void trForm()
        {     
            this.Text = diz.TrMsg(this.Text);
            this.buttonHelp.Text = diz.TrMsg(this.buttonHelp.Text);
            this.buttonImpostaNormativa.Text = diz.TrMsg(this.buttonImpostaNormativa.Text);
            this.buttonOk.Text = diz.TrMsg(this.buttonOk.Text);
            this.buttonSeleziona.Text = diz.TrMsg(this.buttonSeleziona.Text);
            this.checkBoxMantieniOriginale.Text = diz.TrMsg(this.checkBoxMantieniOriginale.Text);
            this.dataGridRaccordi.CaptionText = diz.TrMsg(this.dataGridRaccordi.CaptionText);
            this.dataGridVertici.CaptionText = diz.TrMsg(this.dataGridVertici.CaptionText);
            this.DeltaI.HeaderText = diz.TrMsg(this.DeltaI.HeaderText);
            this.groupBox2.Text = diz.TrMsg(this.groupBox2.Text);
            this.groupBoxCartiglio.Text = diz.TrMsg(this.groupBoxCartiglio.Text);
            this.groupBoxPolilinea.Text = diz.TrMsg(this.groupBoxPolilinea.Text);
            this.label1.Text = diz.TrMsg(this.label1.Text);
            this.label2.Text = diz.TrMsg(this.label2.Text);
            this.label3.Text = diz.TrMsg(this.label3.Text);
            this.label4.Text = diz.TrMsg(this.label4.Text);
            this.label5.Text = diz.TrMsg(this.label5.Text);
            this.label6.Text = diz.TrMsg(this.label6.Text);
            this.labelDiagrammaVelocita.Text = diz.TrMsg(this.labelDiagrammaVelocita.Text);
            this.labelDiagVel.Text = diz.TrMsg(this.labelDiagVel.Text);
            this.labelProgF.Text = diz.TrMsg(this.labelProgF.Text);
            this.labelProgI.Text = diz.TrMsg(this.labelProgI.Text);
            this.labelQuotaMax.Text = diz.TrMsg(this.labelQuotaMax.Text);
            this.labelQuotaRif.Text = diz.TrMsg(this.labelQuotaRif.Text);
            this.menuItemAggiungiVertice.Text = diz.TrMsg(this.menuItemAggiungiVertice.Text);
            this.menuItemCopia.Text = diz.TrMsg(this.menuItemCopia.Text);
            this.menuItemCopiaRaccordi.Text = diz.TrMsg(this.menuItemCopiaRaccordi.Text);
            this.menuItemEliminaVertice.Text = diz.TrMsg(this.menuItemEliminaVertice.Text);
            this.menuItemImpostaRaccordi.Text = diz.TrMsg(this.menuItemImpostaRaccordi.Text);
            this.menuItemInserisciVertice.Text = diz.TrMsg(this.menuItemInserisciVertice.Text);
            this.menuItemSelezionaTuttoRaccordi.Text = diz.TrMsg(this.menuItemSelezionaTuttoRaccordi.Text);
            this.menuItemSelezionaTuttoVertici.Text = diz.TrMsg(this.menuItemSelezionaTuttoVertici.Text);
            this.menuItemSeparaRaccordi.Text = diz.TrMsg(this.menuItemSeparaRaccordi.Text);
            this.menuItemSeparaVertici.Text = diz.TrMsg(this.menuItemSeparaVertici.Text);
            this.N.HeaderText = diz.TrMsg(this.N.HeaderText);
            this.ParzialeR.HeaderText = diz.TrMsg(this.ParzialeR.HeaderText);
            this.progF.HeaderText = diz.TrMsg(this.progF.HeaderText);
            this.progI.HeaderText = diz.TrMsg(this.progI.HeaderText);
            this.RaggioMin.HeaderText = diz.TrMsg(this.RaggioMin.HeaderText);
            this.RaggioVer.HeaderText = diz.TrMsg(this.RaggioVer.HeaderText);
            this.SorpDc.HeaderText = diz.TrMsg(this.SorpDc.HeaderText);
            this.Sviluppo.HeaderText = diz.TrMsg(this.Sviluppo.HeaderText);
            // The layer box's text is translated here, but Load replaces it with the layer name
            // before the form is shown.
            this.TextBoxLayer.Text = diz.TrMsg(this.TextBoxLayer.Text);
            this.Vel.HeaderText = diz.TrMsg(this.Vel.HeaderText);
            this.VelDaTrac.HeaderText = diz.TrMsg(this.VelDaTrac.HeaderText);
            this.verticiDislivello.HeaderText = diz.TrMsg(this.verticiDislivello.HeaderText);
            this.verticiI.HeaderText = diz.TrMsg(this.verticiI.HeaderText);
            this.verticiLunghezza.HeaderText = diz.TrMsg(this.verticiLunghezza.HeaderText);
            this.verticiLunghezzaR.HeaderText = diz.TrMsg(this.verticiLunghezzaR.HeaderText);
            this.verticiN.HeaderText = diz.TrMsg(this.verticiN.HeaderText);
            this.verticiParziale.HeaderText = diz.TrMsg(this.verticiParziale.HeaderText);
            this.verticiParzialeR.HeaderText = diz.TrMsg(this.verticiParzialeR.HeaderText);
            this.verticiProgressiva.HeaderText = diz.TrMsg(this.verticiProgressiva.HeaderText);
            this.verticiQuota.HeaderText = diz.TrMsg(this.verticiQuota.HeaderText);
        }
    }
}
