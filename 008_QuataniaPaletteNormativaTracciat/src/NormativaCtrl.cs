using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Quatania.GenericForms;

using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDGeomMgd.DatiTable;

using CDSettingsIO.Panel;
using Quatania.CDTranslatorMgd;
using CollapsibleProjPanel;

using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd.Norma;

namespace Quatania.PaletteNormativaTracciato
{
    /// <summary>
    /// Panel that lists the platforms of the current alignment in a grid and keeps three things in
    /// step: the alignment, the list of platform iterators, and the property panels. Each change is
    /// reported to the host through the Piattaforma and Norma events.
    /// </summary>
    public class NormativaCtrl : UserControl
    {

        #region Componenti

        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.ComboBox cb_listaNorme;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.DataGridView piattaformeGrid;
        protected System.Windows.Forms.Label labelPiattaformaGrid;
        protected System.Windows.Forms.Button buttonApplica;
        private DataGridViewCDTextButtonColumn Progressiva;
        private DataGridViewComboBoxColumn Tipo;
        private DataGridViewComboBoxColumn tipoPers;

        #endregion
        
        #region Variabili

        // Dizionario
        private IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");
        
        /// <summary>
        /// Derived classes must set this before calling aggiorna, creaPanels or any method that
        /// reads the alignment type or its platforms.
        /// </summary>
        protected ITracciato_0810 trac = null;      // Tracciato corrente
        protected IObjectIdMgd tracId = null;
        private INormaMgd currNorma;                // Norma corrente
        private int currIndexNorma;                 // Norma corrente
        /// <summary>
        /// Platform shown in the property panels. Row entry, edits in the panels and the norm
        /// change all work on this iterator.
        /// </summary>
        private IPiattaformaIterator_0810 currPiatt;// Piattaforma selezionata
        
        private ArrayList listaNorme = new ArrayList();     // Lista delle norme valide
        private ArrayList listaTipi = new ArrayList();      // Lista dei tipi validi
        /// <summary>
        /// Index i of this list matches grid row i. The grid's trailing new-row line has no entry
        /// here, so every code path that adds or removes rows must keep the two aligned.
        /// </summary>
        private ArrayList listaPiattaforme = new ArrayList(); // Lista delle piattaforme del tracciato

        /// <summary>
        /// While true, RowEnter and CellEndEdit return at once. This stops grid rebuilds and
        /// programmatic edits from starting nested updates.
        /// </summary>
        private bool isInAggiornamento = false;             // Flag
        /// <summary>
        /// Set by UserAddedRow (under Mono, which raises it on entering the new row, by the
        /// CellEndEdit of the committed new row) and read by the next CellEndEdit on the chainage
        /// column, which then creates the platform on the alignment.
        /// </summary>
        private bool nuovaPiattaformaAdded = false;         // Flag
      
        private bool _readOnly = false;                     // Attributi della norma non editabili
        /// <summary>
        /// Bit mask compared against the permission flags that each platform returns for its
        /// chainage. Rows where any bit matches are locked and greyed.
        /// </summary>
        private int _readOnlyDato = 0;

        /// <summary>
        /// Permission codes passed to IParametri.isAllowed. A result of 0 turns the matching
        /// feature off in aggiorna.
        /// </summary>
        private int _addPiattaformaAllowed = 3;             // Tipo permesso : aggiungi piattaforma
        private int _removePiattaformaAllowed = 4;          // Tipo permesso : rimuovi piattaforma
        private int _changeNormaAllowed = 5;                // Tipo permesso : cambia norma

        /// <summary>
        /// Row index captured in UserDeletingRow. UserDeletedRow needs it because by then the row
        /// is gone from the grid. The value is -1 when no deletion is pending.
        /// </summary>
        private int _userDeletingRowIndex = -1;

        #endregion
        
        #region Panels

        protected DatiGeneraliPanel datiGenerali = null;
        protected InfoNormaPanel infoNorma = null;
        protected ImmaginePanel immagine = null;
        protected CorsiePanel corsie = null;
        protected PiattaformaPanel piattaforma = null;

        #endregion

        #region Eventi

        public delegate void PiattaformaEventHandler(object sender, DatiTableEventArgs args);

        public event PiattaformaEventHandler PiattaformaAdded;
        public event PiattaformaEventHandler PiattaformaRemoved;
        public event PiattaformaEventHandler PiattaformaChanged;
        public event EventHandler NormaChanged;

        #endregion

        #region Proprietà

        // Definisce se la piattaforma può essere modificata o no
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // The norm combo and the grid follow the flag. The property panels take their
                // read-only state only when they are created in creaPanels, so set this before
                // creaPanels for it to reach them.
                _readOnly = value;              // Proprietà dei componenti grafici
                cb_listaNorme.Enabled = !_readOnly;
                piattaformeGrid.ReadOnly = _readOnly;
            }
        }
        
        public int ReadOnlyDato
        {
            get { return _readOnlyDato; }
            set { 
                _readOnlyDato = value; 
            }
        }
        
        // Indica il tipo di permesso per l'aggiunta di piattaforme
        public int AddPiattaformaAllowed
        {
            get { return _addPiattaformaAllowed; }
            set { _addPiattaformaAllowed = value; }
        }

        // Indica il tipo di permesso per la rimozione di piattaforme
        public int RemovePiattaformaAllowed
        {
            get { return _removePiattaformaAllowed; }
            set { _removePiattaformaAllowed = value; }
        }

        // Indica il tipo di permesso per il cambiamento delle norma
        public int ChangeNormaAllowed
        {
            get { return _changeNormaAllowed; }
            set { _changeNormaAllowed = value; }
        }

        #endregion

        /// <summary>
        /// Releases the designer container. The fields holding alignment and platform references
        /// are not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato dalla finestra di progettazione componenti

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cb_listaNorme = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelPiattaformaGrid = new System.Windows.Forms.Label();
            this.buttonApplica = new System.Windows.Forms.Button();
            this.piattaformeGrid = new System.Windows.Forms.DataGridView();
            this.Progressiva = new Quatania.GenericForms.DataGridViewCDTextButtonColumn();
            this.Tipo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tipoPers = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.piattaformeGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cb_listaNorme
            // 
            this.cb_listaNorme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_listaNorme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_listaNorme.FormattingEnabled = true;
            this.cb_listaNorme.Location = new System.Drawing.Point(50, 9);
            this.cb_listaNorme.Name = "cb_listaNorme";
            this.cb_listaNorme.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cb_listaNorme.Size = new System.Drawing.Size(177, 21);
            this.cb_listaNorme.TabIndex = 0;
            this.cb_listaNorme.SelectionChangeCommitted += new System.EventHandler(this.cb_listaNorme_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Norma:";
            // 
            // labelPiattaformaGrid
            // 
            this.labelPiattaformaGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPiattaformaGrid.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelPiattaformaGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPiattaformaGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelPiattaformaGrid.Location = new System.Drawing.Point(0, 37);
            this.labelPiattaformaGrid.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.labelPiattaformaGrid.Name = "labelPiattaformaGrid";
            this.labelPiattaformaGrid.Size = new System.Drawing.Size(294, 17);
            this.labelPiattaformaGrid.TabIndex = 2;
            this.labelPiattaformaGrid.Text = "Piattaforme Tracciato";
            this.labelPiattaformaGrid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonApplica
            // 
            this.buttonApplica.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApplica.Location = new System.Drawing.Point(233, 8);
            this.buttonApplica.Name = "buttonApplica";
            this.buttonApplica.Size = new System.Drawing.Size(61, 23);
            this.buttonApplica.TabIndex = 1;
            this.buttonApplica.Text = "Applica";
            this.buttonApplica.UseVisualStyleBackColor = true;
            this.buttonApplica.Click += new System.EventHandler(this.buttonApplica_Click);
            // 
            // piattaformeGrid
            // 
            this.piattaformeGrid.AllowUserToResizeRows = false;
            this.piattaformeGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.piattaformeGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.piattaformeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.piattaformeGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Progressiva,
            this.Tipo,
            this.tipoPers});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.piattaformeGrid.DefaultCellStyle = dataGridViewCellStyle5;
            this.piattaformeGrid.EnableHeadersVisualStyles = false;
            this.piattaformeGrid.Location = new System.Drawing.Point(0, 54);
            this.piattaformeGrid.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.piattaformeGrid.Name = "piattaformeGrid";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.piattaformeGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.piattaformeGrid.RowHeadersWidth = 21;
            this.piattaformeGrid.Size = new System.Drawing.Size(294, 129);
            this.piattaformeGrid.TabIndex = 3;
            this.piattaformeGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.piattaformeGrid_CellValueChanged);
            this.piattaformeGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.piattaformeGrid_RowsRemoved);
            this.piattaformeGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.piattaformeGrid_UserDeletingRow);
            this.piattaformeGrid.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.piattaformeGrid_UserAddedRow);
            this.piattaformeGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.piattaformeGrid_RowEnter);
            this.piattaformeGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.piattaformeGrid_UserDeletedRow);
            this.piattaformeGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.piattaformeGrid_KeyDown);
            this.piattaformeGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.piattaformeGrid_CellValidating);
            this.piattaformeGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.piattaformeGrid_RowsAdded);
            this.piattaformeGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.piattaformeGrid_CellEndEdit);
            this.piattaformeGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.piattaformeGrid_EditingControlShowing);
            this.piattaformeGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.piattaformeGrid_DataError);
            // 
            // Progressiva
            // 
            this.Progressiva.HeaderText = "Prog.";
            this.Progressiva.Name = "Progressiva";
            this.Progressiva.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Progressiva.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Progressiva.TextBoxEditingReadOnly = false;
            this.Progressiva.CellTemplate.ValueType = typeof(double);
            this.Progressiva.ToolTipText = "Progressiva";
            // 
            // Tipo
            // 
            this.Tipo.DisplayStyleForCurrentCellOnly = true;
            this.Tipo.HeaderText = "Tipo";
            this.Tipo.Name = "Tipo";
            this.Tipo.ToolTipText = "Tipo Strada";
            // 
            // tipoPers
            // 
            this.tipoPers.DisplayStyleForCurrentCellOnly = true;
            this.tipoPers.HeaderText = "Tipo Pers.";
            this.tipoPers.Name = "tipoPers";
            this.tipoPers.ToolTipText = "Tipo di strada personalizzato";
            // 
            // NormativaCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.buttonApplica);
            this.Controls.Add(this.labelPiattaformaGrid);
            this.Controls.Add(this.piattaformeGrid);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_listaNorme);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "NormativaCtrl";
            this.Size = new System.Drawing.Size(294, 533);
            this.SizeChanged += new System.EventHandler(this.NormativaCtrl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.piattaformeGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Metodi

        public NormativaCtrl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because it translates the designer texts that
            // InitializeComponent sets.
            traduciStringhe();
        }

        ~NormativaCtrl()
        {
        }

        /// <summary>
        /// Traduce le stringhe degli oggetti grafici
        /// </summary>
        private void traduciStringhe()
        {
            buttonApplica.Text = diz.TrMsg(buttonApplica.Text);
            label1.Text = diz.TrMsg(label1.Text);
            labelPiattaformaGrid.Text = diz.TrMsg(labelPiattaformaGrid.Text);
            Progressiva.HeaderText = diz.TrMsg(Progressiva.HeaderText);
            Progressiva.ToolTipText = diz.TrMsg(Progressiva.ToolTipText);
            Tipo.HeaderText = diz.TrMsg(Tipo.HeaderText);
            Tipo.ToolTipText = diz.TrMsg(Tipo.ToolTipText);
            tipoPers.HeaderText = diz.TrMsg(tipoPers.HeaderText);
            tipoPers.ToolTipText = diz.TrMsg(tipoPers.ToolTipText);
        }

        /// <summary>
        /// Prepara i dati del controllo prima di aggiornare (usato esternamente).
        /// </summary>
        protected void aggiorna()
        {
            // An invalid alignment leaves the whole panel as it was, including the previous norm
            // and grid.
            if (trac == null || !trac.isValido())
                return;

            // Se il tracciato è valido aggiorna il pannello normativa
            this.Name = ((IPiattaformaIterator_0810)trac.getPiattaformaIterator()).getDescrizioneTipo();

            // Guards the rebuild below against RowEnter and CellEndEdit, which fire as the grid
            // rows are filled.
            isInAggiornamento = true;

            // The iterator starts at the first platform. Its norm copy decides which entry of the
            // norm combo is selected.
            currPiatt = trac.getPiattaformaIterator() as IPiattaformaIterator_0810;
            currNorma = currPiatt.getCopiaNorma();    // La norma della piattaforma iniziale            

            // Order matters: the norm list must exist before aggiornaComboNorma looks up the
            // current norm's code in it.
            caricaListaNorme();                     // Carica lista delle norme
            aggiornaComboNorma();                   // Aggiorna la comboNorma

            // Imposta i permessi per l'input dei valori
            ArrayList listaPerm = new ArrayList();
            IParametri permessi = null;
            currPiatt.getCodici(listaPerm, ref permessi);

            DatoMgd dato = new DatoMgd();
            // Permissions can only turn features off here; nothing in this method turns them back
            // on. A permission denied once stays in force for later calls on the same control.
            if (permessi != null)
            {
                if (permessi.isAllowed(AddPiattaformaAllowed) == 0)
                    piattaformeGrid.AllowUserToAddRows = false;

                if (permessi.isAllowed(RemovePiattaformaAllowed) == 0)
                    piattaformeGrid.AllowUserToDeleteRows = false;

                if (permessi.isAllowed(ChangeNormaAllowed) == 0)
                    cb_listaNorme.Enabled = false;
            }

            isInAggiornamento = false;

            // disattiva applica
            buttonApplica.Enabled = false;
        }

        /// <summary>
        /// Crea i pannelli del controllo normativa a seconda del tracciato selezionato.
        /// </summary>
        /// <param name="tipoTracciato">ITracciato_0810.SEZIONE o ITracciato_0810.STRADALE</param>
        protected void creaPanels(int tipoTracciato)
        {
            // Il pannello dei dati generali non varia in base al tipo di piattaforma (sezione o strada)
            datiGenerali = new DatiGeneraliPanel(_readOnly);
            // Must be called before aggiorna, since aggiornaCollapsibleCtrl dereferences these
            // panels without a null check. Type 2 is the road alignment, and only it gets the
            // platform and lane panels.
            datiGenerali.OnDatiGeneraliChanged += new DatiGeneraliPanel.DatoChangedEventHandler(datiGenerali_OnDatiGeneraliChanged);

            // Pannelli speciali della strada:
            if (tipoTracciato == 2)
            {
                // Piattaforma
                piattaforma = new PiattaformaPanel(_readOnly);
                piattaforma.PiattaformaChanged += new PiattaformaPanel.DatoChangedEventHandler(piattaforma_PiattaformaChanged);

                // Corsie
                corsie = new CorsiePanel(_readOnly);
                corsie.CorsieChanged += new CorsiePanel.DatoChangedEventHandler(corsie_CorsieChanged);
            }

            // Righe dei dati modificate
            // I pannelli affetti dal cambio di valori sono: cfr. DatiGenerali.xml
            infoNorma = new InfoNormaPanel(_readOnly);
            infoNorma.OnNormaChanged += new InfoNormaPanel.DatoChangedEventHandler(infoNorma_OnNormaChanged);

            // Immagine della norma selezionata
            immagine = new ImmaginePanel();
        }

        /// <summary>
        /// Aggiorna la combobox con la norma selezionata.
        /// </summary>
        private void aggiornaComboNorma()
        {
            // Aggiorna la combo delle norme
            cb_listaNorme.Items.Clear();

            // If no norm in the list has this code, currIndexNorma keeps its previous value (0 on
            // the first call). The combo then selects that earlier entry.
            int codNorma = currNorma.getCodNorma();// Recupera il codice della norma corrente
            foreach(DatoMgd norma in listaNorme)
            {
                cb_listaNorme.Items.Add(norma.stringa); // Aggiunge la norma alla combo
                if (norma.intero == codNorma)
                {
                    currIndexNorma = cb_listaNorme.Items.Count - 1;
                }
            }
            cb_listaNorme.SelectedIndex = currIndexNorma;

            // Aggiorna la combo dei tipi di norme
            caricaListaTipi();
            // The list of types must be loaded first, because the grid fills its Tipo column from
            // it.
            aggiornaPiattaformeGrid();

            // Aggiorna i collapsibili delle proprietà
            aggiornaCollapsibleCtrl(trac.getPiattaformaIterator() as IPiattaformaIterator_0810);
        }

        /// <summary>
        /// Recupera la lista delle norme in base tipo di piattaforme.
        /// </summary>
        private void caricaListaNorme()
        {
            // Recupera il tipo del tracciato       
            listaNorme.Clear();
            // Type 2 loads road norms and type 0 loads railway norms. Any other type leaves the
            // list empty, since it was cleared above.
            int tipTracciato = trac.getTipoTracciato();
            if (tipTracciato == 2) // Picchetti Pk
            {// Recupera la lista delle norme valide deciso dall'utente
                listaNorme = INormaFactoryMgd.LeggiElencoNormeStradali();
            }
            else if (tipTracciato == 0)  // Picchetti Pm
            {
                listaNorme = INormaFactoryMgd.LeggiElencoNormeFerrovie();
            }           
        }

        /// <summary>
        /// Aggiorna la lista dei tipi strada
        /// </summary>
        private void caricaListaTipi()
        {
            // Takes the types from the first platform's norm. The Tipo combo and the index lookups
            // in CellEndEdit therefore follow that norm.
            listaTipi = ((IPiattaformaIterator_0810)trac.getPiattaformaIterator()).getNorma().getLISTATIPI();
        }

        /// <summary>
        /// Aggiorna la griglia delle piattaforme del tracciato.
        /// </summary>
        private void aggiornaPiattaformeGrid()
        {
            // Rebuilds the grid from the alignment in place. Existing rows are reused, rows past
            // the end are added, and listaPiattaforme is overwritten or extended to match row
            // order.
            piattaformeGrid.SuspendLayout();            

            // Dato dell'iteratore piattaforme da ricercare
            DatoMgd dato = new DatoMgd();
            // Data codes: 21200 is the chainage, 101 the road type code, and 5 the custom type
            // string. The same codes are used in CellEndEdit.
            dato.tipo = 21200;
            DatoMgd nomeStrada = new DatoMgd();
            nomeStrada.tipo = 101;
            DatoMgd tipStrada = new DatoMgd();
            tipStrada.tipo = 5;

            IPiattaformaIterator_0810 iter = trac.getPiattaformaIterator() as IPiattaformaIterator_0810;
            
            // Aggiorna la cbColumnTipo della griglia piattaforme
            Tipo.Items.Clear();
            foreach(DatoMgd tipo in listaTipi)
            {
                Tipo.Items.Add(tipo.stringa);
            }

            // Aggiorna la griglia delle piattaforme
            if (piattaformeGrid.Rows.Count == 0)
                piattaformeGrid.Rows.Add();            
            // Row 0 always exists, even before the first platform is read, so its chainage cell
            // can take the double type.
            piattaformeGrid.Rows[0].Cells["Progressiva"].ValueType = typeof(double);  // Forza il valore della cella piattaforma iniziale

            int i = 0;
            while (iter.isValido())
            {
                // Recupera il valore della progressiva della piattaforma corrente
                DatoMgd.RES permessi = (DatoMgd.RES)iter.getDato(dato);

                // Rows.Count - 1 skips the trailing new-row line. Example: with 3 rows (2
                // platforms plus the new row), platform i = 2 gets a fresh row. Add returns that
                // row's index, which becomes i.
                if (i >= piattaformeGrid.Rows.Count - 1)
                {
                    i = piattaformeGrid.Rows.Add();

                    // Controlla i permessi per la riga corrente e, a seconda di come è specificato, applica il colore alle celle
                    if ((permessi & (DatoMgd.RES)_readOnlyDato) > 0 )
                    {
                        piattaformeGrid.Rows[i].ReadOnly = true;
                        foreach (DataGridViewCell cella in piattaformeGrid.Rows[i].Cells)
                        {
                            cella.Style.ForeColor = Color.Gray;
                        }
                    } 
                 
                    // New rows append a copy, while reused rows replace their entry. This keeps
                    // index i of the list on grid row i.
                    listaPiattaforme.Add(iter.getCopia());      // Aggiunge l'iteratore all'elenco solo se non c'è già
                }
                else
                {
                    listaPiattaforme[i] = iter.getCopia();
                }

                // setta la progressiva 
                piattaformeGrid.Rows[i].Cells["Progressiva"].Value = dato.reale;
                // setta il tipo
                iter.getNorma().getDato(2, nomeStrada);
                piattaformeGrid.Rows[i].Cells["Tipo"].Value = nomeStrada.stringa;
              
                // setta il tipo
                aggiornaComboTipoPers(iter.getNorma(), i);

                iter.next();
                i++;
            }
            // attiva applica
            buttonApplica.Enabled = true;
            piattaformeGrid.ResumeLayout();
        }

        /// <summary>
        /// Recupera la lista dei tipi di strada di una norma e li inserisce nelle celle corrispondenti
        /// </summary>
        /// <param name="norma">norma di cui recuperare i tipi</param>
        /// <param name="rowIndex">indice della riga da aggiornare</param>
        private void aggiornaComboTipoPers(INormaMgd norma, int rowIndex)
        {
            DatoMgd dato = new DatoMgd();
            // The custom types offered depend on the road type code (101) of this platform's norm.
            norma.getDato(101, dato);
           
            // crea lista tipi personalizzati
            ArrayList tipiPersonalizzati = norma.getLISTATIPIPersonalizzati(dato.intero);

            // recupera la cella corrispondente
            DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)piattaformeGrid.Rows[rowIndex].Cells["tipoPers"];
            cb.Items.Clear();
            
            // popola cbColumn e cella corrente
            cb.Items.Add("Standard");

            foreach(DatoMgd tipoPers in tipiPersonalizzati)
            {
                cb.Items.Add(tipoPers.stringa);
            }

            // seleziona valore attuale
            DatoMgd tipo = new DatoMgd();
            norma.getDato(5, tipo);

            // A combo cell whose Value is not among its Items makes the grid raise DataError. The
            // current custom type is therefore added if the norm did not list it.
            if (!cb.Items.Contains(tipo.stringa))
            {
                cb.Items.Add(tipo.stringa);
            }            
            cb.Value = tipo.stringa;
        }

        /// <summary>
        /// Aggiorna i collapsibili delle proprietà.
        /// </summary>
        private void aggiornaCollapsibleCtrl(IPiattaformaIterator_0810 piatt)
        {
            datiGenerali.aggiorna(piatt, _readOnlyDato);
            infoNorma.aggiorna(piatt.getNorma(), _readOnlyDato);

            // Pannelli speciali della strada
            int tipo = trac.getTipoTracciato();
            // The lane and platform panels exist only for type 2, matching creaPanels.
            if (tipo == 2)
            {                
                corsie.aggiorna(piatt.getNorma(), _readOnlyDato);
                piattaforma.aggiorna(piatt.getNorma(), _readOnlyDato);
            }

            // Immagine della norma
            immagine.aggiorna(piatt.getNorma());
        }

        #endregion

        #region Eventi

        /// <summary>
        /// Errori interni alla datagridview, mostra un messaggio all'utente.
        /// </summary>
        private void piattaformeGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Any grid data error cancels the edit and clears the selection, after the user sees
            // the message.
            MessageBox.Show(diz.TrMsg("Inserire un valore valido"), diz.TrMsg("Errore"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            piattaformeGrid.CancelEdit();
            piattaformeGrid.ClearSelection();
        }

        /// <summary>
        /// Aggiunta di una riga alla griglia delle piattaforme,
        /// si forza il tipo della cella.
        /// </summary>
        private void piattaformeGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Every new row gets a double type on its chainage cell (the trailing new-row line,
            // which Mono adds after a commit without this event, has it from the cell template).
            // This makes the grid parse the text as a number and raise DataError when it can't.
            piattaformeGrid.Rows[e.RowIndex].Cells["Progressiva"].ValueType = typeof(double);
        }

        /// <summary>
        /// Evento di termine editing all'interno di una cella,
        /// legge il valore della cella e setta il dato corrispondente in quella piattaforma.
        /// </summary>
        private void piattaformeGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (isInAggiornamento)
                return;

            // Mono's grid commits a new row typed into only after CellEndEdit, then raises UserAddedRow for the
            // next new row: handle it once committed, as an added row
            if (piattaformeGrid.Rows[e.RowIndex].IsNewRow)
            {
                BeginInvoke((MethodInvoker)delegate { if (!piattaformeGrid.Rows[e.RowIndex].IsNewRow) { nuovaPiattaformaAdded = true; piattaformeGrid_CellEndEdit(sender, e); } });
                return;
            }

            // Controlla evitare l'inserimento nell'ultima celle
            if (e.RowIndex == (piattaformeGrid.Rows.Count - 1))
                return;

            // Controlla evitare editing non valido
            if (!buttonApplica.Enabled)
                return;

            // Aggiorna il tutto
            isInAggiornamento = true;

            // Sistema il problema del ritorno a capo quando s'inseriscono i dati con la virgola
            CultureInfo cultureInfo;
            // Forces "." as the decimal separator on the UI thread's culture so chainage text
            // parses the same way everywhere. The change is not undone, so it affects all later
            // formatting and parsing on this thread.
            if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
            {
                cultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
                Thread.CurrentThread.CurrentCulture = cultureInfo;
            }

            // prende il valore della cella modificata
            DataGridViewCell cell = piattaformeGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            DatoMgd dato = new DatoMgd();
            
            // inserisco la prima piattaforma
            if (e.ColumnIndex == 0 && nuovaPiattaformaAdded)
            {               
                IPiattaformaIterator_0810 nuovaPiatt = (IPiattaformaIterator_0810)IPiattaformaFactoryMgd.getFactory(0).getCopiaPiattaforma(currPiatt); // setta comunque un valore di default.
                // setta la progressiva
                double newProg = (double)cell.Value;
                dato.tipo = 21200;
                dato.reale = newProg;
                int result = nuovaPiatt.setDato(dato);
                // Bit 1 of the setDato result means the value was accepted. The same test is used
                // for every write below.
                if ((result & 1) == 1)
                {
                    // aggiunge la piattaforma al tracciato
                    trac.AggiungiAggiornaPiattaforma(nuovaPiatt);
                    // listaPiattaforme is filled again in full by the rebuild that follows, which
                    // reuses and extends rows.
                    listaPiattaforme.Add(nuovaPiatt.getCopia());

                    aggiornaPiattaformeGrid();
                    // evento aggiunta piattaforma
                    OnPiattaformaAdded(nuovaPiatt);
                }
                // Cleared even when the chainage was refused, so a failed add is not retried on
                // the next edit.
                nuovaPiattaformaAdded = false;
            }
            // The row index doubles as the list index, which relies on the grid and the list being
            // in the same order.
            if (e.RowIndex >= listaPiattaforme.Count)
            {
                isInAggiornamento = false;
                return;
            }
            IPiattaformaIterator_0810 piatt = listaPiattaforme[e.RowIndex] as IPiattaformaIterator_0810;
            // aggiorno le col di piattaforma corrente
            switch (e.ColumnIndex)
            {
                // col progressiva
                case 0:
                    // se la progressiva è vuota metto 0
                    double prog = 0;
                    // An empty cell writes chainage 0. Otherwise the cell already holds a double
                    // because of its ValueType.
                    if (cell.Value.ToString() != "")
                        prog = (double)cell.Value; // recupero il valore della progressiva

                    dato.tipo = 21200;
                    dato.reale = prog;
                    
                    // The second argument is 1 here and in the other writes that commit. In case
                    // 2, 0 is used first to test the road type.
                    int ris = piatt.setDato(dato, 1);
                    if ((ris & 1) == 1)
                    {
                        aggiornaPiattaformeGrid();
                        // lancia l'evento
                        OnPiattaformaChanged(piatt, dato);
                    }
                    break;

                // col tipo
                case 1:
                    // recupero il valore della cella    
                    string tipo = (string)cell.Value;
                    DataGridViewComboBoxCell tipoCell = cell as DataGridViewComboBoxCell;
                    // The position in the combo items equals the position in listaTipi, since the
                    // Tipo items were filled from listaTipi in the same order.
                    int index = tipoCell.Items.IndexOf(tipo);
                    // setta il tipo di strada nella piattaforma
                   
                    dato.tipo = 101;
                    dato.intero = ((DatoMgd)listaTipi[index]).intero;
                    int res = piatt.getNorma().setDato(dato, 1);
                    if ((res & 1) == 1)
                    {
                        aggiornaPiattaformeGrid();
                        // lancia l'evento
                        OnPiattaformaChanged(piatt, dato);
                    }
                    break;

                // col tipoPers
                case 2:
                    // prende il tipo di norma dalle cella nella stessa riga della progressiva e non dalla corrente
                    DataGridViewCell tempCell = piattaformeGrid.Rows[e.RowIndex].Cells["Tipo"];
                    // Uses the road type of this row's Tipo cell, not the cell being edited, to
                    // find the base type code.
                    string nomeTipo = (string)tempCell.Value;
                    DataGridViewComboBoxCell textTipo = tempCell as DataGridViewComboBoxCell;                  
                    // ricava l'indice del tipo di norma dalla selezione
                    int indexTipo = textTipo.Items.IndexOf(nomeTipo);

                    // recupero il valore della cella
                    string valore = (string)cell.Value;
                    
                    //verifico il permesso del tipo base di norma
                    dato.tipo = 101;
                    dato.intero = ((DatoMgd)listaTipi[indexTipo]).intero;
                    // The base type is checked with flag 0, and only if it passes is the custom
                    // type string (code 5) written.
                    if ((piatt.getNorma().setDato(dato, 0) & 1) == 1)
                    { 
                        // inserisco nuovo tipo nel dato della piattaforma                    
                        dato.tipo = 5;
                        dato.stringa = valore;
                        int result = piatt.getNorma().setDato(dato, 1);
                        if ((result & 1) == 1)
                        {
                            buttonApplica.Enabled = true;
                            // lancia l'evento
                            OnPiattaformaChanged(piatt, dato);
                        }
                    }


                    break;                              
            }
            // aggiorno pannelli
            aggiornaCollapsibleCtrl(piatt);
            isInAggiornamento = false;
        }

        /// <summary>
        /// Permette di aggiornare il tracciato e il resto dei pannelli con
        /// la nuova norma dalla Combobox delle norme.
        /// </summary>
        private void cb_listaNorme_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // non fare nulla se la norma è la stessa della piattaforma corrente
            if (currIndexNorma == cb_listaNorme.SelectedIndex)
                return;

            if (MessageBox.Show(diz.TrMsg("I dati della norma associati alle piattaforme verranno eliminati. Vuoi continuare?"),
                            diz.TrMsg("Attenzione!"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                // Cancelling puts the combo back on the norm actually in use.
                cb_listaNorme.SelectedIndex = currIndexNorma;
                return;
            }

            // Recupera la norma selezionata
            currIndexNorma = cb_listaNorme.SelectedIndex;
            // New norm built from the code of the chosen list entry.
            currNorma = (INormaMgd)INormaFactoryMgd.getFactory(0).getNorma((listaNorme[currIndexNorma] as DatoMgd).intero);

            // aggiorna la norma in tutte le piattaforme del tracciato
            for (int i = 0; i < listaPiattaforme.Count; i++)
            {
                IPiattaformaIterator_0810 piatt = (IPiattaformaIterator_0810)listaPiattaforme[i];

                // Each platform gets its own copy, so later edits to one platform's norm don't
                // reach the others.
                piatt.setNorma((INormaMgd)currNorma.getCopia());
            }

            // aggiorna i tipi della norma selezionata
            caricaListaTipi();
            // aggiorna la griglia delle piattaforme
            aggiornaPiattaformeGrid();

            // Aggiorna i collapsibili delle proprietà
            aggiornaCollapsibleCtrl(currPiatt);
            // lancia evento cambio norma
            OnNormaChanged();
        }

        /// <summary>
        /// Cambio piattaforma da selezionare
        /// </summary>
        private void piattaformeGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped during rebuilds, when row entry comes from code rather than the user.
            if (isInAggiornamento)
                return;
            
            // Controlla che l'indice sia valido
            if (e.RowIndex > listaPiattaforme.Count - 1)
                return;

            // Recupera la piattaforma e aggiorna il pannello delle proprietà
            currPiatt = (IPiattaformaIterator_0810)listaPiattaforme[e.RowIndex];

            aggiornaCollapsibleCtrl(currPiatt);
        }

        // Modifica di un parametro della piattaforma o della corsia
        private void infoNorma_OnNormaChanged(object sender, DatoEventArgs datoArg)
        {
            // in caso di strade aggiorna
            int tipoTracciato = trac.getTipoTracciato();
            // Platform and lane values hang on other norm data, so for roads both panels are
            // refreshed.
            if (tipoTracciato == 2)
            {
                piattaforma.aggiorna(currPiatt.getNorma(), _readOnlyDato);
                corsie.aggiorna(currPiatt.getNorma(), _readOnlyDato);
                buttonApplica.Enabled = true;
            }

            OnPiattaformaChanged(currPiatt, datoArg.Dato); // lancia l'evento: modificato un parametro della norma della piattaforma
        }

        // Modifica di un parametro della piattaforma o della corsia
        private void corsie_CorsieChanged(object sender, DatoEventArgs args)
        {
            // aggiorna il tutto
            piattaforma.aggiorna(currPiatt.getNorma(), _readOnlyDato);
            // A lane change alters platform data, so the platform panel and the norm grid are both
            // refreshed.
            infoNorma.aggiornaDatiGriglia();
            buttonApplica.Enabled = true;

            OnPiattaformaChanged(currPiatt, args.Dato);

        }

        // Modifica di un parametro della piattaforma o della corsia
        private void piattaforma_PiattaformaChanged(object sender, DatoEventArgs args)
        {
            // aggiorna il tutto
            corsie.aggiorna(currPiatt.getNorma(), _readOnlyDato);
            // A platform change alters lane data, so the lane panel and the norm grid are both
            // refreshed.
            infoNorma.aggiornaDatiGriglia();
            buttonApplica.Enabled = true;

            OnPiattaformaChanged(currPiatt, args.Dato);
        }

        // modifica di un valore nella piattaforma corrente
        private void datiGenerali_OnDatiGeneraliChanged(object sender, DatoEventArgs datoArg)
        {
            buttonApplica.Enabled = true;
            OnPiattaformaChanged(currPiatt, datoArg.Dato); // lancia l'evento: modificato un parametro
        }

        /// <summary>
        /// Valida le celle per determinati valori, se non sono validi
        /// viene messo il valore di default..
        /// </summary>
        private void piattaformeGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validation looks at the chainage of the same row, whatever column is being left.
            DataGridViewCell cell = piattaformeGrid.Rows[e.RowIndex].Cells["Progressiva"];

            // Leaving any other column while the row has no chainage cancels the edit. A platform
            // can't get a type before it has a chainage.
            if (e.ColumnIndex > 0)
            {
                DataGridViewCell currCell = piattaformeGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // se la prima piattaforma di default non ha valore viene terminato e resettato.
                if (cell.Value == null)
                {
                    piattaformeGrid.CancelEdit();
                    piattaformeGrid.ClearSelection();
                    return;
                }
            }
            else if (!piattaformeGrid.Rows[e.RowIndex].IsNewRow)
            {
                // se il valore della prima cella della nuova riga è vuoto e la progressiva sconosciuta
                if (e.FormattedValue.ToString() == "")
                {
                    // An empty chainage on an existing row with no stored value cancels the edit
                    // instead of writing an empty value.
                    if (cell.Value == null)
                    {
                        // termino l'editing della riga...
                        piattaformeGrid.CancelEdit();
                        piattaformeGrid.ClearSelection();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Evento attivato quando viene aggiunta una piattaforma dall'utente.
        /// </summary>
        private void piattaformeGrid_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            nuovaPiattaformaAdded = true;
        }

        /// <summary>
        /// Evento di cancellazione di piattaforme dalla griglia.
        /// </summary>
        private void piattaformeGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // In read-only mode, rows can never be deleted by the user.
            if (_readOnly)
            {
                e.Cancel = true;
                return;
            }

            // non fare nulla se c'è solo un valore nella griglia
            if (piattaformeGrid.Rows.Count <= 2) // se 2 o meno non vale la pena permettere l'eliminazione
                e.Cancel = true;

            // Recorded even when the deletion was cancelled above. A cancelled delete raises no
            // UserDeletedRow, so the value stays unused until it is overwritten.
            _userDeletingRowIndex = e.Row.Index; // Serve per pescare il valore da eliminare dalla lista
        }

        private void piattaformeGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            
        }

        /// <summary>
        /// Override del button Applica: non fa niente aldrilà di gestire la disabilitazione del pulsante stesso
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonApplica_Click(object sender, System.EventArgs e)
        {
            // Applica only toggles the button here. Derived classes override it to do the actual
            // apply.
            buttonApplica.Enabled = false;
        }

        private void piattaformeGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Attiva il pulsante applica (sarà disattivato quando si faranno modifiche ai singoli attributi)
            buttonApplica.Enabled = true;
        }

        /// <summary>
        /// Restituisce al programma chiamante l'evento di aggiunta piattaforma
        /// </summary>
        private void OnPiattaformaAdded(IPiattaformaIterator_0810 newPiatt)
        {
            // With no subscribers, no data record is built.
            if (PiattaformaAdded != null)
            {
                // The record type is the table type reported to the host along with the record.
                IDatiRecord record = newPiatt.getDatiRecord();
                DatiTableEventArgs arg = new DatiTableEventArgs(record.getTipo(), record, null);
                PiattaformaAdded(this, arg);
            }
        }

        /// <summary>
        /// Restituisce al programma chiamante l'evento di rimozione piattaforma
        /// </summary>
        private void OnPiattaformaRemoved(int tipoTable)
        {
            if (PiattaformaRemoved != null)                                   
            {
                // Only the table type is reported. The removed record has already left the
                // alignment.
                DatiTableEventArgs arg = new DatiTableEventArgs(tipoTable, null, null);
                PiattaformaRemoved(this, arg);
            }
        }

        /// <summary>
        /// Restituisce al programma chiamante l'evento di modifica piattaforma
        /// </summary>
        private void OnPiattaformaChanged(IPiattaformaIterator_0810 piatt, DatoMgd dato)
        {
            if (PiattaformaChanged != null)
            {
                IDatiRecord record = piatt.getDatiRecord();
                DatiTableEventArgs arg = new DatiTableEventArgs(record.getTipo(), record, dato);
                PiattaformaChanged(this, arg);
            }
        }

        /// <summary>
        /// Lancia al programma chiamatnte l'evento di modifica norma
        /// </summary>
        private void OnNormaChanged()
        {
            if (NormaChanged != null)
                NormaChanged(this, new EventArgs());
        }

        /// <summary>
        /// Editing di una cella: Solo per celle di tipo Text Button, si sottoscrive l'evento del lancio dialog path
        /// </summary>
        private void piattaformeGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing controls. IsButtonClickHandled stops the handler from
            // being attached again each time a cell enters edit mode.
            if (e.Control is DataGridViewCDTextButtonEditingControl)
            {
                DataGridViewCDTextButtonEditingControl textButtonCtrl = (DataGridViewCDTextButtonEditingControl)e.Control;
                if (!textButtonCtrl.IsButtonClickHandled())
                    textButtonCtrl.ButtonClick +=
                        new DataGridViewCDTextButtonEditingControl.DataGridViewCDTextButtonCellEventHandler(piattaformeGrid_textButtonCtrl_ButtonClick);
            }

        }

        /// <summary>
        /// Evento del button per aprire il dialog di selezione punto
        /// </summary>
        private void piattaformeGrid_textButtonCtrl_ButtonClick(object sender, DataGridViewCDTextButtonCellEventArgs e)
        {
            // The text starts with a line break, so the prompt begins on its own line.
            string message = diz.TrMsg("\nSeleziona un punto vicino al tracciato:");
            
            IPoint3DMgd pt = null;
            // lancia dialog...
            OnProgPiattaformaButtonClick(message, out pt);

            double pk = 0;
            // Calcola la progressiva e la setta nel button
            if (pt != null && trac.getDatiSuPunto(pt, ref pk) == 1)
                e.InputValue = pk.ToString();            
        }

        /// <summary>
        /// Shootto l'evento di voler sezionare un punto su macchina cad
        /// </summary>
        protected virtual void OnProgPiattaformaButtonClick(string msg, out IPoint3DMgd pnt)
        {
            // The base version only creates an empty point and shows no prompt. Derived classes
            // override it to let the user pick a point in the drawing.
            CADFactoryClass fabbrica = CADFactoryClass.GetFactory(0);
            pnt = fabbrica.GetNewCADPoint3D();
        }

        protected virtual void NormativaCtrl_SizeChanged(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Evento di cancellazione di un tipo di piattaforma 
        /// dopo che si è confermato l'azione con applica.
        /// </summary>
        private void piattaformeGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
          nuovaPiattaformaAdded = false; // Mono raises it also when the new row is left untyped
          if(trac != null 
            && currPiatt != null 
            && _userDeletingRowIndex >= 0 && _userDeletingRowIndex < listaPiattaforme.Count) // -1: none pending (Mono raises UserDeletedRow when an edit of the new row is cancelled)
            {
                // The type is read before deletion, because it is reported after the platform is
                // gone.
                int tipo = currPiatt.getDatiRecord().getTipo();

                IPiattaformaIterator_0810 piattToDelete = listaPiattaforme[_userDeletingRowIndex] as IPiattaformaIterator_0810;
            
                // The event is raised only when the alignment confirms the deletion with 1.
                // Otherwise the grid is rebuilt so the kept platform gets its row back.
                if(trac.EliminaAggiornaPiattaforma(piattToDelete) == 1)
                {
                    listaPiattaforme.RemoveAt(_userDeletingRowIndex);
                    _userDeletingRowIndex = -1;
                    aggiornaPiattaformeGrid();
                    OnPiattaformaRemoved(tipo);
                }
                else
                {
                    listaPiattaforme.RemoveAt(_userDeletingRowIndex);
                    _userDeletingRowIndex = -1;
                    aggiornaPiattaformeGrid();
                }
            }
        }

        /// <summary>
        /// Mono's grid removes the selected rows on Delete without raising UserDeletingRow and
        /// UserDeletedRow: they are raised here, as the .NET grid does, and the selection cleared
        /// so that the grid removes nothing more.
        /// </summary>
        private void piattaformeGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || !piattaformeGrid.AllowUserToDeleteRows || piattaformeGrid.IsCurrentCellInEditMode)
                return;
            foreach (DataGridViewRow row in new ArrayList(piattaformeGrid.SelectedRows))
            {
                DataGridViewRowCancelEventArgs arg = new DataGridViewRowCancelEventArgs(row);
                if (row.IsNewRow || row.Index < 0)
                    continue;
                piattaformeGrid_UserDeletingRow(piattaformeGrid, arg);
                if (arg.Cancel)
                    continue;
                piattaformeGrid.Rows.Remove(row);
                piattaformeGrid_UserDeletedRow(piattaformeGrid, new DataGridViewRowEventArgs(row));
            }
            piattaformeGrid.ClearSelection();
        }

        /// <summary>
        /// Clears the grid and all three lists, leaving the panels and current objects in place.
        /// </summary>
        protected void resetAll()
        {
            piattaformeGrid.Rows.Clear();
            listaPiattaforme.Clear();
            listaNorme.Clear();
            listaTipi.Clear();
        }

        #endregion
    }
}
