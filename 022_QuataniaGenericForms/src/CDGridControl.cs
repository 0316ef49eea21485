/*
 * Shows the records of an IDatiTable in a DataGridView and writes the user's edits back into those
 * records. Each data column comes from a field descriptor returned by getCodiciRecord, and a
 * hidden last column named "record" holds each row's IDatiRecord. setDatiTable, or the table
 * constructor followed by aggiorna, runs creaColonne and then aggiornaRighe, which rebuilds the
 * rows in table order and drops those the filter expressions reject. Typed, pasted and cleared
 * values all go through verificaDato, which parses them by column type and calls setDato on the
 * row's record. The host is told of row changes and paste start and end through the public events.
 * The fields arrayCols, arrayRows, currentRecord, gridReload and newCellValue are shared by the
 * handlers, and grid column i always describes arrayCols[i].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.DatoViewProperty;
using Quatania.CDTranslatorMgd;
using DgvFilterPopup;
using System.Drawing.Printing;

namespace Quatania.GenericForms
{
    /// <summary>
    /// The grid and its context menu are built in InitializeComponent, so both constructors call it
    /// before touching any menu item. The parameterless constructor leaves dataTable null, so
    /// setDatiTable must run before aggiorna, the paste and delete commands, or the print commands.
    /// </summary>
    [ToolboxBitmap(typeof(CDGridControl))]
    public class CDGridControl : UserControl
    {
        /// <summary>
        /// Field descriptors of the column layout the user can configure. creaColonne clears and
        /// refills this list from parametri on every rebuild. The column-settings dialog edits it,
        /// and dragging a column swaps its entries when allCodici is set.
        /// </summary>
        private ArrayList colonneVisual = new ArrayList();
        /// <summary>
        /// Passed to getCodiciRecord so the table can decide which field descriptors and parameters
        /// it returns.
        /// </summary>
        private CDCommand command;
        /// <summary>
        /// Output of the most recent verificaDato call. On success it holds the accepted text; on
        /// failure it holds the record's current text. CellValidated copies it into a cell that is
        /// still empty once validation has passed.
        /// </summary>
        private string newCellValue;
        /// <summary>
        /// Set only by a successful CellValidating and cleared by the CellValidated that follows
        /// it. The pair lets CellValidated know that newCellValue belongs to the cell it is
        /// handling.
        /// </summary>
        private bool cellValidating = false;
        /// <summary>
        /// True when the configurable list came from getAllCodici because getCodici returned none.
        /// In that case the settings dialog opens in CHECK mode, and dragging a column swaps
        /// entries in ColonneVisual and parametri.
        /// </summary>
        private bool allCodici = false;
        /// <summary>
        /// Set when parametri.isAllowed(5) returns 0. Columns built afterwards become read-only,
        /// paste returns at once, clearing selected cells is skipped, and the checklist popup is
        /// disabled.
        /// </summary>
        private bool dataGridView1ReadOnly = false;
        /// <summary>
        /// Backing delegates for the public events. Each is invoked only after a null check, except
        /// progToChangeHandler in CDTextButtonEditCtrl_ButtonClick.
        /// </summary>
        private DatiTableEventHandler rowChangedHandler = null;
        private DatiTableEventHandler progToChangeHandler = null;
        private DatiTableEventHandler initChangeHandler = null;
        private DatiTableEventHandler endChangeHandler = null;
        private DatiTableEventHandler endEditHandler = null;
        /// <summary>
        /// Filter expressions that isRowValid checks against each record. Only the first expression
        /// with a given column name is used for that column. A null or empty list lets every record
        /// through.
        /// </summary>
        private List<CFilterExpression> filterExpressionList = null;
        /// <summary>
        /// The record of the grid row the user is on. SelectionChanged, setCurrentRecord and
        /// dataGridView1_UserAddedRow set it. setDatiTable and row deletion reset it to null, so
        /// the next selection counts as a change.
        /// </summary>
        private IDatiRecord currentRecord = null;
        private IDatiTable dataTable = null;
        /// <summary>
        /// Holds every record of the table in enumeration order, including those the filter hides,
        /// so its indexes do not follow grid rows. Paste adds the records it appends to it.
        /// </summary>
        private ArrayList arrayRows = new ArrayList();
        /// <summary>
        /// One DatoMgd per data column, in grid order. stringa is the header and column name,
        /// intero is the field code passed to getDato and getDescrizioneDato, and tipo selects the
        /// column kind. The hidden "record" column sits at index arrayCols.Count.
        /// </summary>
        private ArrayList arrayCols = new ArrayList();
        /// <summary>
        /// Built once per table with the table's type and no record. pasteFromClipboard passes it
        /// to the init-change and end-change handlers.
        /// </summary>
        private DatiTableEventArgs dataGridEvent;
        /// <summary>
        /// Filled by getCodiciRecord, or left null. While it is null, no permission checks switch
        /// features off, column settings stay disabled, and the keyboard paste shortcut does
        /// nothing.
        /// </summary>
        private IParametri parametri = null;
        /// <summary>
        /// Marks a pending row rebuild after an accepted edit, or after a landing on the new-row
        /// line while a record is current. The next real row change, in SelectionChanged or
        /// setCurrentRecord, runs aggiornaRighe and clears the flag.
        /// </summary>
        private Boolean gridReload = false;
        /// <summary>
        /// Translation dictionary used by TraduciStringhe for the context-menu texts.
        /// </summary>
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("genericforms.dll"); 
        /// <summary>
        /// Created at most once per control, by the table constructor or by the first setDatiTable,
        /// and bound to this control.
        /// </summary>
        private DgvFilterManager dgvFilterManager = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip DataGridView1MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DataGridView1MenuCopia;
        private System.Windows.Forms.ToolStripMenuItem DataGridView1MenuIncolla;
        private System.Windows.Forms.ToolStripMenuItem cancellaRigaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ImpostaPaginaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AnteprimaDiStampaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StampaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem impostazioneColonneToolStripMenuItem;

        /// <summary>
        /// Returns the live list, not a copy, so changes made by a caller show up in the dialog and
        /// in the column-swap logic.
        /// </summary>
        public ArrayList ColonneVisual
        {
            get { return colonneVisual; }
        }

        /// <summary>
        /// Raised with the newly current record when the user moves to another row
        /// (SelectionChanged) or when setCurrentRecord moves the grid. Add and remove are
        /// synchronized on the control instance.
        /// </summary>
        public event DatiTableEventHandler CDGridControlCurrentRowChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { rowChangedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { rowChangedHandler -= value; }
        }

        /// <summary>
        /// Raised when the button of a text-button column of type 2, 3 or 7 is pressed. It carries
        /// the current record and a DatoMgd whose reale starts as NaN.
        /// </summary>
        public event DatiTableEventHandler CDGridControlCurrentProgToChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { progToChangeHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { progToChangeHandler -= value; }
        }

        /// <summary>
        /// Raised once before a paste starts writing values into records.
        /// </summary>
        public event DatiTableEventHandler CDGridControlInitChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { initChangeHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { initChangeHandler -= value; }
        }

        /// <summary>
        /// Raised once after all pasted values have been written and before the rows are rebuilt,
        /// so handlers see the records already changed but not the refreshed grid.
        /// </summary>
        public event DatiTableEventHandler CDGridControlEndChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { endChangeHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { endChangeHandler -= value; }
        }
        public event DatiTableEventHandler CDGridControlEndEdit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { endEditHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { endEditHandler -= value; }
        }

        /// <summary>
        /// Assigning a list does not refresh the grid. Call aggiornaRighe or aggiorna so the new
        /// filter takes effect.
        /// </summary>
        public List<CFilterExpression> FilterExpressionList
        {
            get { return filterExpressionList; }
            set { filterExpressionList = value; }
        }

        public IDatiRecord CurrentRecord
        {
            get { return currentRecord; }
        }

        public IDatiTable DataTable
        {
            get { return dataTable; }
        }

        /// <summary>
        /// Live list rebuilt by aggiornaRighe. Indexes follow table enumeration order, not grid
        /// rows.
        /// </summary>
        public ArrayList ArrayRows
        {
            get { return arrayRows; }
        }

        /// <summary>
        /// Live list of column descriptors. creaColonne clears and refills it, so a caller's
        /// reference stays valid but its contents change on every rebuild.
        /// </summary>
        public ArrayList ArrayCols
        {
            get { return arrayCols; }
        }

        /// <summary>
        /// Each menu text is passed to TrMsg as its own lookup key and replaced by the result. Both
        /// constructors call this once after InitializeComponent; a second call would look up texts
        /// that are already translated.
        /// </summary>
        public void TraduciStringhe()
        {
            DataGridView1MenuCopia.Text = _diz.TrMsg(DataGridView1MenuCopia.Text);
            DataGridView1MenuIncolla.Text = _diz.TrMsg(DataGridView1MenuIncolla.Text);
            cancellaRigaToolStripMenuItem.Text = _diz.TrMsg(cancellaRigaToolStripMenuItem.Text);
            ImpostaPaginaToolStripMenuItem.Text = _diz.TrMsg(ImpostaPaginaToolStripMenuItem.Text);
            AnteprimaDiStampaToolStripMenuItem.Text = _diz.TrMsg(AnteprimaDiStampaToolStripMenuItem.Text);
            StampaToolStripMenuItem.Text = _diz.TrMsg(StampaToolStripMenuItem.Text);
            impostazioneColonneToolStripMenuItem.Text = _diz.TrMsg(impostazioneColonneToolStripMenuItem.Text);
        }

        /// <summary>
        /// Gives a grid with no table and no filter manager. setDatiTable supplies both.
        /// </summary>
        public CDGridControl()
        {
            InitializeComponent();
            TraduciStringhe();
        }

        /// <summary>
        /// Constructor. Initialize and populate DataGridView with DatiRecords.
        /// </summary>
        /// <param name="table">The DatiTable containing records</param>
        /// <param name="_command">Command flag for tables</param>
        public CDGridControl(IDatiTable table, CDCommand _command)
        {
            InitializeComponent();
            TraduciStringhe();
            dataTable = table;
            int tipoEvento = dataTable.getTipo();
            // Stored once for the paste events; setDatiTable builds it again when the table
            // changes.
            dataGridEvent = new DatiTableEventArgs(tipoEvento, null, null);
            command = _command;
            // Rows and columns are not built here. The caller must run aggiorna, as the
            // image-button popup does for its nested grid.
            if (dgvFilterManager == null)
            {
                dgvFilterManager = new DgvFilterManager(this, true);
            }
        }

        /// <summary>
        /// Clears the old rows and columns and the current record first, so no handler sees a
        /// record of the previous table. It then rebuilds everything through aggiorna and always
        /// returns true.
        /// </summary>
        public Boolean setDatiTable(IDatiTable table, CDCommand _command)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            currentRecord = null;
            dataTable = table;
            int tipoEvento = dataTable.getTipo();
            dataGridEvent = new DatiTableEventArgs(tipoEvento, null, null);
            command = _command;
            if (dgvFilterManager == null)
            {
                dgvFilterManager = new DgvFilterManager(this, true);
            }
            aggiorna();
            return (true);
        }

        /// <summary>
        /// Calls the other two methods
        /// </summary>
        public Boolean aggiorna()
        {
            // Columns must exist before rows: aggiornaRiga writes cells by arrayCols index and
            // into the "record" column, and both are created by creaColonne. The control and the
            // grid are then resized to the grid's preferred width. The first row is selected,
            // which is the new-row line when no record passes the filter and adding is allowed.
            creaColonne();
            aggiornaRighe(false);
            Width = dataGridView1.PreferredSize.Width;
            dataGridView1.Width = dataGridView1.PreferredSize.Width;
            if (dataGridView1.Rows.Count > 0) dataGridView1.Rows[0].Selected = true;
            return (true);
        }

        /// <summary>
        /// Create DatiTable columns
        /// </summary>
        private Boolean creaColonne()
        {
            // Iniziallizza condizioni per personalizzazione colonne e impedisco il lancio evento selectionchanged
            // durante creazione colonne
            dataGridView1.SelectionChanged -= new System.EventHandler(this.dataGridView1_SelectionChanged);
            dataGridView1.Columns.Clear();
            // Mono's grid fails to size a column added while its new-row line lacks that column's
            // cell, so the columns are added unsized and sized together at the end.
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            // Both are reset before getCodiciRecord fills them, so descriptors and permissions
            // from an earlier table or layout do not carry over.
            arrayCols.Clear();
            parametri = null;
            dataTable.getCodiciRecord(arrayCols, ref parametri, command);
            if (parametri != null)
            {
                // isAllowed returning 0 turns off, in order: adding rows (3), deleting rows and
                // the delete menu item (4), and editing (5). A nonzero result leaves the grid
                // setting as it already was.
                if (parametri.isAllowed(3) == 0)
                {
                    dataGridView1.AllowUserToAddRows = false;
                }
                if (parametri.isAllowed(4) == 0)
                {
                    cancellaRigaToolStripMenuItem.Enabled = false;
                    dataGridView1.AllowUserToDeleteRows = false;
                }
                if (parametri.isAllowed(5) == 0)
                {
                    dataGridView1ReadOnly = true;
                }

                IParametri localParameters = null;
                // The list is filled afresh on each reload, as arrayCols is.
                ColonneVisual.Clear();
                // getCodici supplies the configured subset. Only when it returns 0 does the code
                // fall back to getAllCodici and enter allCodici mode, which changes how the
                // settings dialog and column dragging behave.
                int numColonneVisual = parametri.getCodici(ColonneVisual, ref localParameters);
                if (numColonneVisual == 0)
                {
                    numColonneVisual = parametri.getAllCodici(ColonneVisual, ref localParameters);
                    if (numColonneVisual != 0)
                    {
                        allCodici = true;
                    }
                }
                if (numColonneVisual != 0)
                {
                    // Column settings and column reordering are offered only when some
                    // configurable list exists.
                    impostazioneColonneToolStripMenuItem.Enabled = true;
                    DataGridView1.AllowUserToOrderColumns = true;
                }
            }

            // Each descriptor adds exactly one grid column, in arrayCols order, which keeps grid
            // column indexes and arrayCols indexes aligned for every handler that maps one to the
            // other.
            foreach (DatoMgd colonna in arrayCols)
            {
                DataGridViewColumn dgvColonna = null;



                // tipo 1 gives a checkbox column; 6 a text column, or a text-button column; 9 an
                // image column, or an image-button column; every other type a combo column when
                // cdObj is an ICombo, otherwise a text column. A button variant is chosen when
                // getDato(0) on cdObj has bit 1 set in its result and returns booleano true.
                switch (colonna.tipo)
                {
                    #region tipo = FLAG

                    case 1:
                        {
                            DataGridViewCheckBoxColumn boolColonna = new DataGridViewCheckBoxColumn();
                            // Two-state checkboxes with bool values, so the cell holds only true
                            // or false and never an indeterminate state.
                            boolColonna.ThreeState = false;
                            dgvColonna = boolColonna;
                            dgvColonna.CellTemplate = new DataGridViewCheckBoxCell();
                            dgvColonna.CellTemplate.ValueType = typeof(bool);
                            if (dataGridView1ReadOnly) dgvColonna.ReadOnly = true;
                            break;
                        }

                    #endregion tipo = FLAG

                    #region tipo = INT

                    case 6:
                        {
                            if (colonna.cdObj != null)
                            {
                                if (colonna.cdObj is IText)
                                {
                                    DatoMgd button = new DatoMgd();
                                    IText intColonna = (IText)colonna.cdObj;
                                    if ((intColonna.getDato(0, button) & 1) == 1)
                                        if (button.booleano)
                                        {
                                            DataGridViewCDTextButtonColumn intButtonColonna = new DataGridViewCDTextButtonColumn();
                                            // For type 6 the value is chosen in the checklist
                                            // popup opened by the button, which
                                            // CDTextButtonEditCtrl_ButtonClick returns through
                                            // e.InputValue.
                                            intButtonColonna.TextBoxEditingReadOnly = true;
                                            dgvColonna = intButtonColonna;
                                        }
                                        else
                                            dgvColonna = new DataGridViewTextBoxColumn();
                                    else
                                        dgvColonna = new DataGridViewTextBoxColumn();
                                }
                                else
                                    dgvColonna = new DataGridViewTextBoxColumn();
                            }
                            else
                                dgvColonna = new DataGridViewTextBoxColumn();
                            dgvColonna.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            // Integer value type for type-6 cells. aggiornaRiga still writes text
                            // from getDescrizioneDato into them.
                            dgvColonna.CellTemplate.ValueType = typeof(int);
                            if (dataGridView1ReadOnly) dgvColonna.ReadOnly = true;
                            break;
                        }

                    #endregion tipo = INT

                    #region tipo = IMAGE

                    case 9:
                        {
                            if (colonna.cdObj != null)
                            {
                                if (colonna.cdObj is IImage)
                                {
                                    DatoMgd dButton = new DatoMgd();
                                    IImage iImageColonna = (IImage)colonna.cdObj;
                                    if ((iImageColonna.getDato(0, dButton) & 1) == 1)
                                    {
                                        if (dButton.booleano)
                                        {
                                            DataGridViewCDImageButtonColumn imgButtonColonna = new DataGridViewCDImageButtonColumn();
                                            dgvColonna = imgButtonColonna;
                                        }
                                        else
                                            dgvColonna = new DataGridViewImageColumn();
                                    }
                                    else
                                        dgvColonna = new DataGridViewImageColumn();
                                }
                                else
                                    dgvColonna = new DataGridViewImageColumn();
                            }
                            else
                                dgvColonna = new DataGridViewImageColumn();
                            // Image columns are not made read-only here. Their cells receive
                            // status bitmaps from aggiornaRiga, and their button opens the
                            // nested-table popup.
                            dgvColonna.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            break;
                        }

                    #endregion tipo = IMAGE

                    #region default

                    default:
                        {
                            if (colonna.cdObj != null)
                            {
                                if (colonna.cdObj is ICombo)
                                {
                                    DataGridViewComboBoxColumn comboColonna = new DataGridViewComboBoxColumn();
                                    // The drop-down button is hidden until the cell is edited. The
                                    // item list is then filled from getLista, one entry per
                                    // stringa.
                                    comboColonna.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                                    dgvColonna = comboColonna;
                                    comboColonna.Items.Clear();
                                    ICombo iCombo = (ICombo)colonna.cdObj;
                                    ArrayList arrayList = new ArrayList();
                                    iCombo.getLista(arrayList);
                                    DatoMgd disp = new DatoMgd();
                                    iCombo.getDato(0, disp);
                                    int iTypeDisp = disp.intero;
                                    // When getDato(0) on the combo source returns intero 2, the
                                    // column's Tag gets an edit-data object. EditingControlShowing
                                    // and CellValidating treat a non-null Tag as permission to
                                    // type values that are not in the list.
                                    if (iTypeDisp == 2) comboColonna.Tag = new DataGridViewComboBoxColumnEditData();
                                    foreach (DatoMgd val in arrayList)
                                    {
                                        comboColonna.Items.Add(val.stringa);
                                    }
                                }
                                else if (colonna.cdObj is IText)
                                {
                                    DatoMgd button = new DatoMgd();
                                    IText textColonna = (IText)colonna.cdObj;
                                    if ((textColonna.getDato(0, button) & 1) == 1)
                                        if (button.booleano)
                                        {
                                            DataGridViewCDTextButtonColumn textButtonColonna = new DataGridViewCDTextButtonColumn();
                                            dgvColonna = textButtonColonna;
                                            // Text-button columns do not autosize themselves; the
                                            // grid-wide AllCells mode set after the loop sizes
                                            // them.
                                            dgvColonna.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                                        }
                                        else
                                        {
                                            dgvColonna = new DataGridViewTextBoxColumn();
                                            dgvColonna.CellTemplate = new DataGridViewTextBoxCell();
                                            dgvColonna.CellTemplate.ValueType = typeof(string);
                                        }
                                    else
                                    {
                                        dgvColonna = new DataGridViewTextBoxColumn();
                                        dgvColonna.CellTemplate = new DataGridViewTextBoxCell();
                                        dgvColonna.CellTemplate.ValueType = typeof(string);
                                    }
                                }
                            }
                            else
                            {
                                dgvColonna = new DataGridViewTextBoxColumn();
                                dgvColonna.CellTemplate = new DataGridViewTextBoxCell();
                                dgvColonna.CellTemplate.ValueType = typeof(string);
                            }
                            if (dataGridView1ReadOnly) dgvColonna.ReadOnly = true;
                            break;
                        }

                    #endregion default
                }

                // Setto le proprieta' colonne regardless of type
                dgvColonna.HeaderText = colonna.stringa;
                dgvColonna.Name = colonna.stringa;
                dgvColonna.DataPropertyName = colonna.stringa;
                dgvColonna.SortMode = DataGridViewColumnSortMode.NotSortable;

                // The format affects only cells holding numbers, such as the double written by
                // setValueAt. Text from getDescrizioneDato is shown as given. For a number, "N2"
                // renders 1234.5 as 1,234.50 in an English culture, and "N0" renders it as 1,235.
                switch (colonna.tipo)
                {
                    case 3: //reale
                        dgvColonna.DefaultCellStyle.Format = "N2";
                        break;
                    case 7: //importo
                        dgvColonna.DefaultCellStyle.Format = "N2";
                        break;
                    case 2: //intero
                        dgvColonna.DefaultCellStyle.Format = "N0";
                        break;
                    default:
                        break;
                }

                dataGridView1.Columns.Add(dgvColonna);
            }

            #region colonna invisibile

            // Added after all data columns, so its index is arrayCols.Count and it never takes
            // part in arrayCols lookups. Each row's IDatiRecord is kept here; validation, paste,
            // deletion, selection and setValueAt use it to get from a grid row back to its record.
            DataGridViewTextBoxColumn record = new DataGridViewTextBoxColumn();
            record.Visible = false;
            record.HeaderText = "record";
            record.Name = "record";
            record.DataPropertyName = "record";
            dataGridView1.Columns.Add(record);
            // Column autosizing comes back only once every column, including the hidden one, is in
            // place.
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            #endregion colonna invisibile

            // Inizializza il glyph a none
            foreach (DataGridViewColumn dgvColonna in dataGridView1.Columns)
            {
                dgvColonna.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            // Riabilito l'handler per intervenire all'escita dalla riga
            // mostrando i dettagli
            dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);

            return (true);
        }

        /// <summary>
        /// Linear search for the first filter expression with this column name. Its index is
        /// returned through the out parameter. Example: with expressions for columns A and B,
        /// looking up B gives true and 1, while looking up C gives false and 2, which is the list
        /// count. With a null list it gives false and 0.
        /// </summary>
        private Boolean colonnaIsInFiltro(string columnName, out int iFilterExpressionList)
        {
            Boolean bRes = false;
            iFilterExpressionList = 0;
            if (filterExpressionList != null)
            {
                while (iFilterExpressionList < filterExpressionList.Count && !bRes)
                {
                    if (filterExpressionList[iFilterExpressionList].ColumnName == columnName)
                    {
                        bRes = true;
                    }
                    else
                    {
                        iFilterExpressionList++;
                    }
                }
            }
            return (bRes);
        }

        /// <summary>
        /// Starts from true and returns false only when the expression rules the value out. Text
        /// (type 4) is compared case-insensitively. Numeric types 2, 3 and 7 compare as doubles
        /// parsed in the current culture, and if either side fails to parse, the row passes.
        /// Example: "&gt;" with ColumnValue "10" keeps "12" and drops "8". Types 1, 8, 9 and any
        /// operation not listed never filter.
        /// </summary>
        private Boolean valoreInFiltro(CFilterExpression filterExpression, string value, int tipo)
        {
            Boolean bRes = true;

            switch (tipo)
            {
                case 4: //CHar
                    switch (filterExpression.ColumnOperation)
                    {
                        // "= Ø" keeps only empty text and "<> Ø" keeps only non-empty text;
                        // ColumnValue is not read for these two operations.
                        case "= Ø":
                            if (!value.ToString().ToLower().Equals(""))
                            {
                                bRes = false;
                            }
                            break;
                        case "<> Ø":
                            if (value.ToString().ToLower().Equals(""))
                            {
                                bRes = false;
                            }
                            break;
                        case "=":
                            if (!value.ToString().ToLower().Equals(filterExpression.ColumnValue.ToLower()))
                            {
                                bRes = false;
                            }
                            break;
                        case "<>":
                            if (value.ToString().ToLower().Equals(filterExpression.ColumnValue.ToLower()))
                            {
                                bRes = false;
                            }
                            break;
                        // The three pattern operations are contains, starts-with and ends-with,
                        // all on lower-cased text. Example: "xxx.." with ColumnValue "ab" keeps
                        // "Abc" and drops "cab".
                        case "..xxx..":
                            if (!value.ToString().ToLower().Contains(filterExpression.ColumnValue.ToLower()))
                            {
                                bRes = false;
                            }
                            break;
                        case "xxx..":
                            if (!value.ToString().ToLower().StartsWith(filterExpression.ColumnValue.ToLower()))
                            {
                                bRes = false;
                            }
                            break;
                        case "..xxx":
                            if (!value.ToString().ToLower().EndsWith(filterExpression.ColumnValue.ToLower()))
                            {
                                bRes = false;
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                case 2: //INT
                case 3: //Real
                case 7: //Importo
                    switch (filterExpression.ColumnOperation)
                    {
                        case "=":
                            double valoreValue;
                            double valoreColumnValue;
                            if (double.TryParse(value.ToString(), out valoreValue) && double.TryParse(filterExpression.ColumnValue.ToString(), out valoreColumnValue))
                            {
                                if (valoreValue != valoreColumnValue)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        case "<>":
                            double valoreValue2;
                            double valoreColumnValue2;
                            if (double.TryParse(value.ToString(), out valoreValue2) && double.TryParse(filterExpression.ColumnValue.ToString(), out valoreColumnValue2))
                            {
                                if (valoreValue2 == valoreColumnValue2)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        case ">":
                            double valoreValue3;
                            double valoreColumnValue3;
                            if (double.TryParse(value.ToString(), out valoreValue3) && double.TryParse(filterExpression.ColumnValue.ToString(), out valoreColumnValue3))
                            {
                                if (valoreValue3 <= valoreColumnValue3)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        case "<":
                            double valoreValue4;
                            double valoreColumnValue4;
                            if (double.TryParse(value.ToString(), out valoreValue4) && double.TryParse(filterExpression.ColumnValue.ToString(), out valoreColumnValue4))
                            {
                                if (valoreValue4 >= valoreColumnValue4)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        case "<=":
                            double valoreValue5;
                            double valoreColumnValue5;
                            if (double.TryParse(value.ToString(), out valoreValue5) && double.TryParse(filterExpression.ColumnValue.ToString(), out valoreColumnValue5))
                            {
                                if (valoreValue5 > valoreColumnValue5)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        case ">=":
                            double valoreValue6;
                            double valoreColumnValue6;
                            if (double.TryParse(value.ToString(), out valoreValue6) && double.TryParse(filterExpression.ColumnValue.ToString(), out valoreColumnValue6))
                            {
                                if (valoreValue6 < valoreColumnValue6)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        case "= Ø":
                            if (!value.ToString().Equals(""))
                            {
                                bRes = false;
                            }
                            break;
                        case "<> Ø":
                            if (value.ToString().Equals(""))
                            {
                                bRes = false;
                            }
                            break;
                        // Inclusive range from ColumnValue to ColumnValue1. Example: with 1 and 5,
                        // the value 5 is kept and 5.5 is dropped. If any of the three strings does
                        // not parse, the row is kept.
                        case "[...]":
                            double value1;
                            double value2;
                            double valoreValue7;
                            if (double.TryParse(value.ToString(), out valoreValue7) && double.TryParse(filterExpression.ColumnValue.ToString(), out value1) && double.TryParse(filterExpression.ColumnValue1.ToString(), out value2))
                            {
                                if (valoreValue7 < value1 || valoreValue7 > value2)
                                {
                                    bRes = false;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                case 1: //Time
                    break;

                case 8: //Data e ora
                    break;

                case 9: //Image
                    break;
            }

            return (bRes);
        }

        /// <summary>
        /// Update gridview rows with DatiTable records
        /// </summary>
        public Boolean aggiornaRighe(Boolean update)
        {
            int i = 0;
            // The snapshot is taken before the loop, so records added to the table by handlers
            // during the rebuild do not change this pass.
            arrayRows.Clear();
            foreach (IDatiRecord record in dataTable)
            {
                arrayRows.Add(record);
            }
            // SelectionChanged is detached while rows are added, rewritten and removed, so the
            // host never sees a row change for a half-filled grid; UserAddedRow too, which Mono raises
            // when it moves the current cell off a removed row onto the new-row placeholder. Both must
            // be re-attached exactly once at the end, or the handler would run twice per change.
            dataGridView1.SelectionChanged -= new System.EventHandler(this.dataGridView1_SelectionChanged);
            dataGridView1.UserAddedRow -= new DataGridViewRowEventHandler(this.dataGridView1_UserAddedRow);

            foreach (IDatiRecord record in arrayRows)
            {
                Boolean isValid = isRowValid(i, record);
                if (isValid == true)
                {
                    // With the new-row line present, Rows.Count - 1 is the number of data rows, so
                    // a row is added only when index i has none yet. Rows.Add inserts above the
                    // new-row line. Any row added beyond the last record is removed by the trim
                    // loop below.
                    if ((dataGridView1.Rows.Count - 1) <= i)
                    {
                        dataGridView1.Rows.Add();
                    }

                    aggiornaRiga(i, record);
                    i++;
                }
            }

            int rowCount = dataGridView1.Rows.Count;
            // The new-row line cannot be removed, so it is left out of the count the trim loop
            // starts from.
            if (dataGridView1.AllowUserToAddRows == true)
            {
                --rowCount;
            }
            for (int iRow = rowCount - 1; iRow >= i; --iRow)
            {
                dataGridView1.Rows.RemoveAt(iRow);
            }
            dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            dataGridView1.UserAddedRow += new DataGridViewRowEventHandler(this.dataGridView1_UserAddedRow);

            return (true);
        }

        /// <summary>
        /// Applies the filter with AND over the columns and stops at the first rejecting
        /// expression. Each arrayCols entry is paired with the grid column at the same index, whose
        /// DataPropertyName is looked up in the filter list. Values are read as the same
        /// description text the cells show.
        /// </summary>
        private Boolean isRowValid(int rowIndex, IDatiRecord record)
        {
            Boolean isValid = true;
            // Qui filtro i record
            if (FilterExpressionList != null)
            {
                if (FilterExpressionList.Count > 0)
                {
                    for (int column = 0; column < arrayCols.Count && isValid != false; column++)
                    {
                        DatoMgd colonna = ((DatoMgd)arrayCols[column]);
                        string value1 = record.getDescrizioneDato(colonna.intero, 5);
                        Boolean isCol = false;
                        int iFilterExpressionList = 0;
                        if (colonnaIsInFiltro(dataGridView1.Columns[column].DataPropertyName, out iFilterExpressionList))
                        {
                            isCol = true;
                        }
                        if (isCol)

                        {
                            isValid = valoreInFiltro(FilterExpressionList[iFilterExpressionList],
                                                                  value1, colonna.tipo);
                        }
                    }
                }
            }
            return (isValid);
        }

        /// <summary>
        /// Update a single row with a DatiTable record
        /// </summary>
        /// <param name="rowIndex">The row to update</param>
        /// <param name="record">The record to update with</param>
        private int aggiornaRiga(int rowIndex, IDatiRecord record)
        {
            int index = 0;

            while (index < arrayCols.Count)
            {
                DatoMgd campo = (DatoMgd)arrayCols[index];
                switch (campo.tipo)
                {
                    case 6:
                        dataGridView1[index, rowIndex].Value =
                        record.getDescrizioneDato(campo.intero, 5);
                        break;

                    // Status image: when getDato's result has bit 1 set, intero selects an
                    // embedded bitmap (0 red, 1 green, 2 or 3 yellow, anything else grey). When
                    // getDato fails, the cell keeps whatever the reused row held before.
                    case 9:
                        System.IO.Stream myStream = null;
                        DatoMgd valoreColonna = new DatoMgd();
                        if ((record.getDato(campo.intero, valoreColonna) & 1) == 1)
                        {
                            switch (valoreColonna.intero)
                            {
                                case 2: //Giallo
                                    myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.yellow.bmp");
                                    break;
                                case 0: //Rosso
                                    myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.red.bmp");
                                    break;
                                case 1: // Verde
                                    myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.green.bmp");
                                    break;
                                case 3: // Giallo
                                    myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.yellow.bmp");
                                    break;
                                default: // Grigio
                                    myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.grey.bmp");
                                    break;
                            }
                        }
                        if (myStream != null)
                        {
                            dataGridView1[index, rowIndex].Value = new Bitmap(myStream);
                        }
                        break;

                    default:
                        string descri =
                        record.getDescrizioneDato(campo.intero, 5);
                        // A combo cell whose value is not in its column's items cannot be
                        // displayed by the grid, so any description missing from the list is added
                        // first.
                        if (DataGridView1.Columns[index].GetType() == typeof(DataGridViewComboBoxColumn))
                        {
                            DataGridViewComboBoxColumn colonna = (DataGridViewComboBoxColumn)DataGridView1.Columns[index];
                            if (!colonna.Items.Contains(descri))
                            {
                                colonna.Items.Add(descri);
                            }
                        }
                        dataGridView1[index, rowIndex].Value = descri;

                        break;
                }
                index++;
            }
            dataGridView1["record", rowIndex].Value = record;
            return index;
        }
        /// <summary>
        /// Paste from clipboard a range of values with a maximum dimension of
        /// number of records in the DatiTable X number of columns in the DatiTable
        /// </summary>
        private void pasteFromClipboard()
        {
            if (DataGridView1.ReadOnly || dataGridView1ReadOnly) return;
            // First retrieve data from the clipboard and parse it
            string s = Clipboard.GetText();
            if (s == "") return;
            // Only CRLF separates lines, and empty lines are dropped. The first line fixes
            // numCols, which is then clipped against the columns left to the right of the paste
            // position.
            string[] lines = s.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            int numRows = lines.Length;
            string[] values = lines[0].Split('\t');
            int numCols = values.Length;

            // retrieve where to paste the values
            DataGridViewSelectedCellCollection cellsInput = dataGridView1.SelectedCells;
            if (cellsInput.Count == 0) return;
            // Starting values sit above any row or column index the loop can meet, so the first
            // selected cell always sets both minimums.
            int startColumn = 9999;
            int startRow = 9999;

            foreach (DataGridViewCell oneSelectedCellbypathe in cellsInput)
            {
                if (oneSelectedCellbypathe.ColumnIndex < startColumn)
                {
                    startColumn = oneSelectedCellbypathe.ColumnIndex;
                }
                if (oneSelectedCellbypathe.RowIndex < startRow)
                {
                    startRow = oneSelectedCellbypathe.RowIndex;
                }
            }

            if (initChangeHandler != null)
            {
                initChangeHandler(this, dataGridEvent);				// Evento Init Change
            }

            for (int row = 0; row < numRows; row++)
            {
                values = lines[row].Split('\t');
                // If the row number involved in the paste action are greater than the actual rows
                // shown in the grid then add a record to the structure and copy the values
                if ((row + startRow) > (dataGridView1.Rows.Count - (dataGridView1.AllowUserToAddRows ? 1 : 0) - 1))
                {
                    // The new record is written directly through verificaDato. Its grid row gets
                    // no hidden record value here; the closing aggiornaRighe rebuilds all rows and
                    // their links.
                    IDatiRecord dataRecord = dataTable.addNew();
                    arrayRows.Add(dataRecord);
                    dataGridView1.Rows.Add();
                    // Paste the row of data into the current selected cell for the number of cols revrieved from the clipboard
                    // However check that the total number of columns in the datatable haven't been exceeded
                    if ((numCols + startColumn) > (arrayCols.Count - 1)) numCols = (arrayCols.Count - startColumn);
                    for (int col = 0; col < numCols && col < values.Length; col++)
                    {
                        string values1 = values[col];
                        // A rejected value leaves the cell unchanged. The record kept its old
                        // value because setDato was not reached or refused the value.
                        if (verificaDato((DatoMgd)arrayCols[col + startColumn], dataRecord, values1, out newCellValue)) dataGridView1[col + startColumn, row + startRow].Value = newCellValue;
                    }
                }
                else
                {
                    // Paste the row of data into the current selected cell for the number of cols revrieved from the clipboard
                    // However check that the total number of columns in the datatable haven't been exceeded
                    if ((numCols + startColumn) > (arrayCols.Count - 1)) numCols = (arrayCols.Count - startColumn);
                    for (int col = 0; col < numCols && col < values.Length; col++)
                    {
                        string values1 = values[col];
                        if (verificaDato((DatoMgd)arrayCols[col + startColumn], (IDatiRecord)dataGridView1["record", row + startRow].Value, values1, out newCellValue)) dataGridView1[col + startColumn, row + startRow].Value = newCellValue;
                    }
                }
            }
            if (endChangeHandler != null)
            {
                endChangeHandler(this, dataGridEvent);				// Evento End Change
            }
            aggiornaRighe(true);

        }

        /// <summary>
        /// Event fires when a new row is added by the user in the DataGridView.
        /// A new record is to be added to the DatiTable.
        /// </summary>
        private void dataGridView1_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Only while a value is typed: Mono also raises it whenever the current cell lands on the
            // new row, so CellValidating calls it when a value is committed there.
            if (dataGridView1.IsCurrentCellInEditMode == false) return;
            // The record the grid row stands for is the one addNew just appended. arrayRows is
            // rebuilt from the table, and its last entry is taken as that record. It becomes
            // current and is stored in the row's hidden column, so validation writes the typed
            // value into it.
            dataTable.addNew();
            arrayRows.Clear();
            foreach (IGroupIterator record in dataTable)
            {
                arrayRows.Add(record);
            }
            currentRecord = (IDatiRecord)arrayRows[arrayRows.Count - 1];//Do it here to ensure new record is selected
            dataGridView1["record", e.Row.Index].Value = currentRecord;
        }

        /// <summary>
        /// Event fires when a user deletes a row in the DataGridView
        /// </summary>
        private void dataGridView1_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // The grid has already dropped the row. Rebuilding makes the grid match the table
            // again and applies the filter.
            aggiornaRighe(true);
        }

        /// <summary>
        /// Event fires when a user requests a row be deleted in the DataGridView
        /// The DatiTable is to be updated
        /// </summary>
        private void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The record is removed before the grid drops the row, while the row's hidden cell can
            // still be read. Clearing currentRecord makes the next SelectionChanged treat whatever
            // row follows as a change and notify the host.
            dataTable.Remove((IDatiRecord)dataGridView1["record", e.Row.Index].Value);
            currentRecord = null;
        }

        /// <summary>
        /// Verify data with the type of the column to deal with errors.
        /// Also removes datagridview error
        /// </summary>
        /// <param name="colonna">The column receiving the data</param>
        /// <param name="value">The data to be verified</param>
        /// <param name="dato">The data that has been substituted based on type</param>
        /// <returns></returns>
        private Boolean verificaTipo(DatoMgd colonna, string value, ref DatoMgd dato)
        {
            switch (colonna.tipo)
            {
                case 4:
                    dato.stringa = value;
                    break;

                case 2:
                    if (int.TryParse(value, out dato.intero) == false)
                    {
                        return (false);
                    }
                    break;

                case 3:
                    if (double.TryParse(value, out dato.reale) == false)
                    {
                        return (false);
                    }
                    break;

                case 7:
                    if (double.TryParse(value, out dato.reale) == false)
                    {
                        return (false);
                    }
                    break;

                case 1:
                    if (bool.TryParse(value, out dato.booleano) == false)
                    {
                        return (false);
                    }
                    break;

                case 6:
                    if (int.TryParse(value, out dato.intero) == false)
                    {
                        return (false);
                    }
                    break;

                default:
                    return (false);
            }

            return (true);
        }

        /// <summary>
        /// Verifies and updates a record based on type.
        /// Will call verificatipo. As an out variable it will also sent a parsed data value 
        /// for use in updating a datagridview cell (for changing to valid input) 
        /// </summary>
        /// <param name="colonna"></param>
        /// <param name="riga"></param>
        /// <param name="valueIn"></param>
        /// <param name="valueOut"></param>
        /// <returns>If validation succeeds</returns>
        private Boolean verificaDato(DatoMgd colonna, IDatiRecord riga, string valueIn, out string valueOut)
        {
            if (riga != null)
            {
                DatoMgd tmpDato = new DatoMgd();
                // tmpDato is tagged with the column's field code; setDato receives it that way.
                tmpDato.tipo = colonna.intero;
                if (valueIn == "")
                {
                    switch (colonna.tipo)
                    {
                        case 2:
                            valueIn = "0";
                            break;

                        case 3:
                        case 7:
                            valueIn = "0.00";
                            break;
                    }
                }
                valueOut = valueIn;
                if (!verificaTipo(colonna, valueIn, ref tmpDato))
                {
                    valueOut = riga.getDescrizioneDato(colonna.intero, 5);
                    return (false);
                }
                else if (riga.setDato(tmpDato) != 1)
                {
                    valueOut = riga.getDescrizioneDato(colonna.intero, 5);
                    return (false);
                }
                return (true);
            }
            valueOut = valueIn;
            return (false);
        }

        /// <summary>
        /// Event call when cell is validating
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Any error text left from an earlier attempt is cleared before this value is judged.
            dataGridView1.Rows[e.RowIndex].ErrorText = String.Empty;

            // The new-row placeholder gets its record when a value is typed into it; left empty, it
            // is not validated.
            if (dataGridView1.Rows[e.RowIndex].IsNewRow == true)
            {
                if (e.FormattedValue.ToString() == "") return;
                dataGridView1_UserAddedRow(sender, new DataGridViewRowEventArgs(dataGridView1.Rows[e.RowIndex]));
            }
            
            string value = e.FormattedValue.ToString();

            // An unchanged value returns before the record is touched. On the new-row line the
            // record has already been created above by then.
            if (dataGridView1[e.ColumnIndex, e.RowIndex].Value != null)
                if (dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString() == value) return;
            
            // e.ColumnIndex indexes arrayCols directly. The hidden record column is invisible and
            // cannot be edited, so every index that reaches here lies inside arrayCols.
            DatoMgd colonna = (DatoMgd)arrayCols[e.ColumnIndex];
            // Mono reads the new row's cells as empty until it commits the row: its record is the current one.
            IDatiRecord riga = (IDatiRecord)dataGridView1["record", e.RowIndex].Value ?? currentRecord;


            Boolean verDato = verificaDato(colonna, riga, value, out newCellValue);
            // On success, CellValidated fills the cell if it is still empty, and the rows are
            // rebuilt at the next row change. On failure, e.Cancel keeps the editor open on the
            // typed text.
            if (verDato)
            {
                cellValidating = true;
                gridReload = true;
            }
            else
            {
                e.Cancel = true;
                // A refused value takes back the new row's record, so the value typed next makes it once.
                if (dataGridView1.Rows[e.RowIndex].IsNewRow == true) dataTable.Remove(riga);
            }

            // Professional editing to include new values in combobox columns 
            DataGridViewCell cell = dataGridView1[e.ColumnIndex, e.RowIndex];
            // Only a column with edit data in its Tag accepts a typed value missing from its
            // items. The value is added to this cell's items and kept in the Tag until
            // CellValidated commits it.
            if (cell.GetType() == typeof(DataGridViewComboBoxCell))
            {
                DataGridViewComboBoxCell combCell = (DataGridViewComboBoxCell)cell;
                if (combCell.Items.Contains(e.FormattedValue) == false)
                {
                    if (dataGridView1.Columns[e.ColumnIndex].Tag != null)
                    {
                        combCell.Items.Add(e.FormattedValue);
                        combCell.Value = e.FormattedValue;
                        DataGridViewComboBoxColumnEditData data = (DataGridViewComboBoxColumnEditData)dataGridView1.Columns[e.ColumnIndex].Tag;
                        data._editData = e.FormattedValue;
                    }
                }
            }

        }

        #region dataGridView events

        /// <summary>
        /// Fires when settings are made to copy row or cell values from the
        /// gridview to the clipboard
        /// </summary>
        private void copyToClipboard()
        {
            DataObject o = dataGridView1.GetClipboardContent();
            Clipboard.SetDataObject(o);
        }

        /// <summary>
        /// Event to trap key strokes in the gridview for copy and paste
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Control C o Control Insert
            if ((e.Control && e.KeyCode == Keys.C) || (e.Control && e.KeyCode == Keys.Insert))
            {
                copyToClipboard();
                e.Handled = true;
                return;
            }
            // Control V o Shift Insert
            if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
            {
                if (parametri != null)
                {
                    if (parametri.isAllowed(5) != 0)
                    {
                        pasteFromClipboard();
                    }
                }
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        ///  Event for copying values to the clipboard.
        /// </summary>
        public void DataGridView1Copia(System.Object sender, EventArgs e)
        {
            copyToClipboard(); //L'ho portato in una funzione per utilizzarlo anche poi altrove
        }

        /// <summary>
        ///  Event for paste values from clipboard into gridview.
        /// </summary>
        public void DataGridView1Incolla(System.Object sender, EventArgs e)
        {
            pasteFromClipboard(); //L'ho portato in una funzione per utilizzarlo anche poi altrove
        }

        /// <summary>
        /// When whole rows are selected, their records are removed and the rows rebuilt. Otherwise
        /// each selected cell is cleared through verificaDato with empty text, so numeric cells
        /// become zero, text becomes empty, and types that reject empty text keep their value.
        /// Either way the selection moves to the first row.
        /// </summary>
        private void DataGridView1CancellaRiga(System.Object sender, EventArgs e)
        {
            ArrayList SelectedRows = new ArrayList();
            DataGridViewSelectedRowCollection rowsInput = dataGridView1.SelectedRows;
            if (rowsInput.Count != 0)
            {
                // All row indexes are collected first. Removing records from the table does not
                // change the grid until aggiornaRighe runs, so every index still points at its
                // original row while the records are removed.
                foreach (DataGridViewRow rowbybathe in rowsInput)  //per ogni riga
                {
                    int columnIndex = rowbybathe.Index;
                    if (SelectedRows.Contains(columnIndex) == false)
                    {
                        SelectedRows.Add(columnIndex);
                    }
                }
                for (int i = 0; i < SelectedRows.Count; i++)
                {
                    dataTable.Remove((IDatiRecord)dataGridView1["record", (int)SelectedRows[i]].Value);
                }
                aggiornaRighe(false);  
                dataGridView1.ClearSelection();
                if (dataGridView1.Rows.Count > 0) dataGridView1.Rows[0].Selected = true;
            }
            else
            {
                DataGridViewSelectedCellCollection cellsInput = dataGridView1.SelectedCells;

                if (cellsInput.Count != 0 && !dataGridView1ReadOnly)
                {
                    foreach (DataGridViewCell oneSelectedCellbypathe in cellsInput)
                    {
                        string value = "";
                        DataGridViewCell cell = (DataGridViewCell)oneSelectedCellbypathe;

                        DatoMgd colonna = (DatoMgd)arrayCols[cell.ColumnIndex];
                        IDatiRecord riga = (IDatiRecord)dataGridView1["record", cell.RowIndex].Value;

                        Boolean verDato = verificaDato(colonna, riga, value, out newCellValue);
                        if (verDato)
                        {
                            gridReload = true;
                            dataGridView1[cell.ColumnIndex, cell.RowIndex].Value = newCellValue;
                        }
                    }
                    // Rows are rebuilt only if at least one cell was accepted, and the
                    // pending-reload flag is cleared here so SelectionChanged does not rebuild
                    // again.
                    if (gridReload)
                    {
                        aggiornaRighe(false);
                        gridReload = false;
                    }
                    dataGridView1.ClearSelection();
                    if (dataGridView1.Rows.Count > 0) dataGridView1.Rows[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Event for PageSetup. Cambia disposizione pagina per stampa.
        /// </summary>
        public void DataGridView1ImpostaPagina(System.Object sender, EventArgs e)
        {
            // Page setup works on print settings only and needs no grid or table.
            PrintDGV.Page_Setup_DataGridView();
        }

        /// <summary>
        /// Event for PrintPreview. Anteprima di stampa della gridview.
        /// </summary>
        public void DataGridView1AnteprimaDiStampa(System.Object sender, EventArgs e)
        {
            // Preview and print both receive the grid and the text returned by the table's
            // getDescrizioneTipo.
            PrintDGV.Print_Preview_DataGridView(dataGridView1,dataTable.getDescrizioneTipo());
        }

        /// <summary>
        /// Event for Printing DataGridView. Stampa la gridview.
        /// </summary>
        public void DataGridView1Stampa(System.Object sender, EventArgs e)
        {
            PrintDGV.Print_DataGridView(dataGridView1,dataTable.getDescrizioneTipo());
        }

        /// <summary>
        /// Returns the grid's content size packed into a Point. X is the row-header width plus all
        /// visible column widths, so the hidden record column is excluded. Y is the header height
        /// plus every row height, including the new-row line. Example: header 25 plus columns of 80
        /// and 120 gives X = 225. The image-button popup sizes its nested grid from this.
        /// </summary>
        public Point getDataGridViewSize()
        {
            Point _size = new Point(0, 0);
            _size.X = dataGridView1.RowHeadersWidth;
            for (int i = 0; i < dataGridView1.Columns.Count; ++i)
            {
                if (dataGridView1.Columns[i].Visible)
                    _size.X += dataGridView1.Columns[i].Width;
            }

            _size.Y = dataGridView1.ColumnHeadersHeight;
            for (int i = 0; i < dataGridView1.Rows.Count; ++i)
            {
                _size.Y += dataGridView1.Rows[i].Height;
            }

            return _size;
        }

        /// <summary>
        /// Opens the modal column-settings dialog on ColonneVisual and parametri. It opens in CHECK
        /// mode for the full list and in DATA mode otherwise. Only when the user confirms and
        /// setNewParameters reports a change are columns and rows rebuilt through aggiorna.
        /// </summary>
        public void DataGridView1ImpostazioneColonne(System.Object sender, EventArgs e)
        {
            if (ColonneVisual.Count > 0)
            {
                ImpostazioneColonne.TIPO tipo = ImpostazioneColonne.TIPO.DATA;
                if (allCodici)
                {
                    tipo = ImpostazioneColonne.TIPO.CHECK;
                }
                ImpostazioneColonne impCol = new ImpostazioneColonne(ColonneVisual, parametri, tipo);
                impCol.ShowDialog(); //modale
                if (impCol.ButtonOkPressed)
                {
                    if (impCol.setNewParameters(ColonneVisual, parametri, tipo)) aggiorna();
                }
            }
        }

        /// <summary>
        /// In allCodici mode, a dragged column swaps its ColonneVisual entry, found by header text,
        /// with the entry at its new display position. The same swap is applied in parametri.
        /// Example: [A, B, C] with C dragged to position 0 becomes [C, B, A]. This is a swap, not a
        /// shift. The bound check keeps the new position inside the list.
        /// </summary>
        private void dataGridView1_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!allCodici) return;
            int i = 0;
            bool found = false;
            while (!found && i < ColonneVisual.Count)
            {
                if (((DatoMgd)ColonneVisual[i]).stringa == DataGridView1.Columns[e.Column.Name].HeaderText) found = true;
                else i++;
            }
            if (found && e.Column.DisplayIndex < ColonneVisual.Count)
            {
                DatoMgd d = new DatoMgd();
                d = ((DatoMgd)ColonneVisual[i]);
                DatoMgd d1 = new DatoMgd();
                d1 = ((DatoMgd)ColonneVisual[e.Column.DisplayIndex]);
                if (parametri != null)
                {
                    parametri.setDatoAt(e.Column.DisplayIndex, d);
                    parametri.setDatoAt(i, d1);
                }
                ColonneVisual[i] = d1;
                ColonneVisual[e.Column.DisplayIndex] = d;
            }
        }

        #endregion dataGridView events

        /// <summary>
        /// Invoked by TableForm to update grid values while it is in 'Next Previous Reload mode'
        /// </summary>
        /// <param name="newValue">New value to enter in grid cell</param>
        /// <param name="record">The record to update</param>
        /// <param name="column">The column to update</param>
        public void setValueAt(double newValue, IDatiRecord record, int column)
        {
            int i = 0;
            bool getout = false;
            while (i < DataGridView1.RowCount - 1 && !getout)
            {
                if (record == (IDatiRecord)dataGridView1["record", i].Value)
                {
                    dataGridView1[column, i].Value = newValue;
                    getout = true;
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Invoked by TableForm to set the current grid record
        /// </summary>
        /// <param name="newCurrentRecord">The new record to be the current</param>
        public void setCurrentRecord(IDatiRecord newCurrentRecord)
        {
            int i = 0;
            Boolean trovato = false;
            while (i < DataGridView1.RowCount && trovato == false)
            {
                if ((IDatiRecord)dataGridView1["record", i].Value == newCurrentRecord)
                {
                    trovato = true;
                    if (currentRecord != (IDatiRecord)dataGridView1["record", i].Value)
                    {
                        DataGridView1.CurrentCell = DataGridView1[0, i];
                        DataGridView1.Refresh();
                        currentRecord = (IDatiRecord)dataGridView1["record", DataGridView1.CurrentRow.Index].Value;
                        if (rowChangedHandler != null)
                        {
                            int tipoEvento = dataTable.getTipo();
                            DatiTableEventArgs current = new DatiTableEventArgs(tipoEvento, currentRecord, null);
                            object sender = new object();	
                            rowChangedHandler(sender, current);
                        }
                        if (gridReload)
                        {
                            aggiornaRighe(false);
                            gridReload = false;
                        }
                    }
                }
                if (!trovato) i++;
            }
        }

        /// <summary>
        /// Called by the current table form to update the datagris current record
        /// </summary>
        /// <returns> True if success</returns>
        public Boolean updateCurrentRecord()
        {
            int rowIndex = DataGridView1.CurrentCell.RowIndex;
            int colIndex = 0;
            foreach (DatoMgd colonna in arrayCols)
            {
                if (colonna.tipo == 4 || colonna.tipo == 3 ||
                    colonna.tipo == 2 || colonna.tipo == 7)
                {
                    dataGridView1[colIndex, rowIndex].Value =
                    currentRecord.getDescrizioneDato(colonna.intero, 5);
                }
                else if (colonna.tipo == 1)
                {
                    dataGridView1[colIndex, rowIndex].Value =
                    currentRecord.getDescrizioneDato(colonna.intero, 5);
                }
                else if (colonna.tipo == 6)
                {
                    dataGridView1[colIndex, rowIndex].Value =
                    currentRecord.getDescrizioneDato(colonna.intero, 5);
                }
                else if (colonna.tipo == 9)
                {
                    System.IO.Stream myStream = null;
                    DatoMgd dato = new DatoMgd();
                    if ((currentRecord.getDato(colonna.intero, dato) & 1) == 1)
                    {
                        switch (dato.intero)
                        {
                            case 2: //Giallo
                                myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.yellow.bmp");
                                break;
                            case 0: // Rosso
                                myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.red.bmp");
                                break;
                            case 1: // Verde
                                myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.green.bmp");
                                break;
                            case 3: // Giallo
                                myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.yellow.bmp");
                                break;
                            default: // Grigio
                                myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.grey.bmp");
                                break;
                        }
                        if (myStream != null)
                            dataGridView1[colIndex, rowIndex].Value =
                            new Bitmap(myStream);
                    }
                }
                colIndex++;
            }
            return (true);
        }

        private void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // After a successful validation the grid may still hold no value for the cell, as on a
            // freshly added row. In that case the accepted text is written in, and the flag is
            // then reset for the next edit.
            if (cellValidating == true && dataGridView1[e.ColumnIndex, e.RowIndex].Value == null)
            {
                dataGridView1[e.ColumnIndex, e.RowIndex].Value = newCellValue;
            }
            cellValidating = false;


            // Professional editing to include new values in combobox columns and close the edit controll
            if (dataGridView1.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
            {
                DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (dataGridView1.Columns[e.ColumnIndex].Tag != null)
                {
                    DataGridViewComboBoxColumnEditData data = (DataGridViewComboBoxColumnEditData)dataGridView1.Columns[e.ColumnIndex].Tag;
                    if (data._editData != null)
                    {
                        cell.Value = data._editData;
                        data._editData = null;
                    }
                }
            }
        }

        /// <summary>
        /// For a type-9 column, when getDato's result has bit 1024 set and the value's cdObj is an
        /// IDatiTable, the sub-table is shown in a nested grid inside a modal popup placed at the
        /// cell's screen position. The nested grid is built with aggiorna and then sized to its
        /// content plus 3 pixels, and the popup adds room for its button.
        /// </summary>
        private void CDImageButtonEditCtrl_ButtonClick(object sender, DataGridViewCDImageButtonCellEventArgs e)
        {
            DatoMgd colonna = (DatoMgd)arrayCols[e.ColumnIndex];
            if (colonna.cdObj != null)
            {
                switch (colonna.tipo)
                {
                    case 9: // immagine tabella
                        IDatiRecord record = (IDatiRecord)dataGridView1["record", e.RowIndex].Value;
                        DatoMgd valoreColonna = new DatoMgd();
                        if ((record.getDato(((DatoMgd)arrayCols[e.ColumnIndex]).intero, valoreColonna) & 1024) == 1024)
                        {
                            if (valoreColonna.cdObj is IDatiTable)
                            {
                                CellDetailsForm details = new CellDetailsForm();
                                // This local name hides the dataTable field, so the nested grid
                                // receives the sub-table and not this grid's table.
                                IDatiTable dataTable = (IDatiTable)valoreColonna.cdObj;
                                CDGridControl grid = new CDGridControl(dataTable, CDCommand.TABLEANDINDEX);
                                grid.Height = 100;
                                details.Controls.Add(grid);
                                System.Drawing.Rectangle relMouseLocation = dataGridView1.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                                Point location = new Point(relMouseLocation.X, relMouseLocation.Y);
                                grid.aggiorna();
                                int widthDataGridView = grid.getDataGridViewSize().X;
                                int heightDataGridView = grid.getDataGridViewSize().Y;
                                grid.Width = widthDataGridView + 3;
                                grid.Height = heightDataGridView + 3;
                                details.Width = grid.Width;
                                details.Height = grid.Height + details.Button1.Height+2;
                                details.Location = dataGridView1.PointToScreen(location);
                                details.ShowDialog();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Supplies the value for a text-button cell through e.InputValue. Types 4 and 5 do
        /// nothing, and types 2, 3 and 7 ask the host. Type 6 opens a checklist popup that starts
        /// from the cell's edited text read as an integer, so "5" starts it at 5. The popup is
        /// shown only when setBits accepts currentRecord and the column, and its final value comes
        /// back as integer text.
        /// </summary>
        private void CDTextButtonEditCtrl_ButtonClick(object sender, DataGridViewCDTextButtonCellEventArgs e)
        {
            DatoMgd colonna = (DatoMgd)arrayCols[e.ColumnIndex];
            switch (colonna.tipo)
            {
                case 2: // collocare
                case 3: // quantita'
                case 7: // importo
                    DatoMgd dato = new DatoMgd();
                    dato.reale = double.NaN;
                    // For types 2, 3 and 7 the host fills dato through
                    // CDGridControlCurrentProgToChange, and its reale, when set, becomes the input. The event
                    // is raised without a null check, so such columns need a subscriber.
                    DatiTableEventArgs gridEvent = new DatiTableEventArgs(dataTable.getTipo(), currentRecord, dato);
                    progToChangeHandler(sender, gridEvent);
                    if (!double.IsNaN(dato.reale)) e.InputValue = dato.reale.ToString();
                    break;
                case 4: // descrizionebreve, codicearticolofornitore, descrizioneestesa
                case 5:
                    break;
                case 6:
                    // Dialogo che imposta la variabile di uscita e.InputValue
                    CellDetailsForm details = new CellDetailsForm();
                    CDCheckedListBox cdCheckListBox = new CDCheckedListBox();
                    cdCheckListBox.CDCheckListBoxValue = 0;
                    int outValue;
                    if (dataGridView1[e.ColumnIndex, e.RowIndex].Value != null)
                        if (int.TryParse(dataGridView1[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString(), out outValue) == true)
                            cdCheckListBox.CDCheckListBoxValue = outValue;
                    if (cdCheckListBox.setBits(currentRecord, colonna))
                    {
                        if (dataGridView1ReadOnly) cdCheckListBox.Enabled = false;
                        details.Controls.Add(cdCheckListBox);
                        System.Drawing.Rectangle relMouseLocation = dataGridView1.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                        Point location = new Point(relMouseLocation.X, relMouseLocation.Y);
                        details.Location = dataGridView1.PointToScreen(location);
                        details.Width = cdCheckListBox.Width;
                        details.Height = cdCheckListBox.Height + details.Button1.Height;
                        details.ShowDialog();
                        e.InputValue = cdCheckListBox.CDCheckListBoxValue.ToString();
                    }
                    break;
            }
        }

        #region DataGridView methods

        public DataGridView DataGridView1
        {
            get { return dataGridView1; }
            set { dataGridView1 = value; }
        }

        #endregion DataGridView methods

        #region EventManagement

        /// <summary>
        /// Evento attached on selection change
        /// </summary>
        /// <param name="sender">DataGridView sending the event</param>
        /// <param name="e">EventArgs</param>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (DataGridView1.CurrentRow == null) return;
            if (arrayRows.Count != 0)
            {
                if (dataGridView1.Rows[DataGridView1.CurrentRow.Index].IsNewRow == true)
                {
                    if (currentRecord == null) return;
                    gridReload = true;
                    return;
                }
                if (currentRecord != (IDatiRecord)dataGridView1["record", DataGridView1.CurrentRow.Index].Value)
                {
                    currentRecord = (IDatiRecord)dataGridView1["record", DataGridView1.CurrentRow.Index].Value;
                    if (rowChangedHandler != null)
                    {
                        int tipoEvento = dataTable.getTipo();
                        DatiTableEventArgs current = new DatiTableEventArgs(tipoEvento, currentRecord, null);
                        rowChangedHandler(sender, current);
                    }
                    if (gridReload)
                    {
                        aggiornaRighe(false);
                        gridReload = false;
                    }
                }
            }
            return;
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // For combo columns that carry edit data, the editor becomes DropDown, so the user can
            // type text that is not in the list. CellValidating then adds that text to the items.
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                if (dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].Tag != null)
                {
                        ComboBox comboBox = (ComboBox)e.Control;
                        comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                }
            }
            else if (e.Control is DataGridViewCDTextButtonEditingControl)
            {
                DataGridViewCDTextButtonEditingControl editCtrl = e.Control as DataGridViewCDTextButtonEditingControl;
                // The grid reuses its editing controls from one edit to the next. ButtonClick is
                // subscribed only when IsButtonClickHandled reports false, so one click raises the
                // handler once.
                if (editCtrl.IsButtonClickHandled() == false)
                {
                    editCtrl.ButtonClick += new DataGridViewCDTextButtonEditingControl.DataGridViewCDTextButtonCellEventHandler(CDTextButtonEditCtrl_ButtonClick);
                }
            }
            else if (e.Control is DataGridViewCDImageButtonEditingControl)
            {
                DataGridViewCDImageButtonEditingControl editCtrl = e.Control as DataGridViewCDImageButtonEditingControl;
                if (editCtrl.IsButtonClickHandled() == false)
                {
                    editCtrl.ButtonClick += new DataGridViewCDImageButtonEditingControl.DataGridViewCDImageButtonCellEventHandler(CDImageButtonEditCtrl_ButtonClick);
                }
            }
        }


        #endregion EventManagement

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and its context menu. ClipboardCopyMode without headers sets the text
        /// format that copy produces and paste reads back, and user resizing of rows and columns is
        /// off. All grid handlers are wired here; creaColonne and aggiornaRighe later detach
        /// SelectionChanged and UserAddedRow and attach them again. The Italian menu texts set here
        /// are the keys TraduciStringhe looks up, and the column-settings item starts disabled
        /// until creaColonne finds a configurable list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.DataGridView1MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DataGridView1MenuCopia = new System.Windows.Forms.ToolStripMenuItem();
            this.DataGridView1MenuIncolla = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cancellaRigaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ImpostaPaginaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AnteprimaDiStampaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StampaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.impostazioneColonneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.DataGridView1MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridView1.ContextMenuStrip = this.DataGridView1MenuStrip;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 25;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.Size = new System.Drawing.Size(693, 296);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridView1_UserDeletingRow);
            this.dataGridView1.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_UserAddedRow);
            this.dataGridView1.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValidated);
            this.dataGridView1.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnDisplayIndexChanged);
            this.dataGridView1.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_UserDeletedRow);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // DataGridView1MenuStrip
            // 
            this.DataGridView1MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataGridView1MenuCopia,
            this.DataGridView1MenuIncolla,
            this.toolStripSeparator1,
            this.cancellaRigaToolStripMenuItem,
            this.toolStripSeparator2,
            this.ImpostaPaginaToolStripMenuItem,
            this.AnteprimaDiStampaToolStripMenuItem,
            this.StampaToolStripMenuItem,
            this.toolStripSeparator3,
            this.impostazioneColonneToolStripMenuItem});
            this.DataGridView1MenuStrip.Name = "DataGridView1MenuStrip";
            this.DataGridView1MenuStrip.Size = new System.Drawing.Size(203, 198);
            // 
            // DataGridView1MenuCopia
            // 
            this.DataGridView1MenuCopia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DataGridView1MenuCopia.Name = "DataGridView1MenuCopia";
            this.DataGridView1MenuCopia.Size = new System.Drawing.Size(202, 22);
            this.DataGridView1MenuCopia.Text = "Copia";
            this.DataGridView1MenuCopia.Click += new System.EventHandler(this.DataGridView1Copia);
            // 
            // DataGridView1MenuIncolla
            // 
            this.DataGridView1MenuIncolla.Name = "DataGridView1MenuIncolla";
            this.DataGridView1MenuIncolla.Size = new System.Drawing.Size(202, 22);
            this.DataGridView1MenuIncolla.Text = "Incolla";
            this.DataGridView1MenuIncolla.Click += new System.EventHandler(this.DataGridView1Incolla);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(199, 6);
            // 
            // cancellaRigaToolStripMenuItem
            // 
            this.cancellaRigaToolStripMenuItem.Name = "cancellaRigaToolStripMenuItem";
            this.cancellaRigaToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.cancellaRigaToolStripMenuItem.Text = "Cancella selezione";
            this.cancellaRigaToolStripMenuItem.Click += new System.EventHandler(this.DataGridView1CancellaRiga);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(199, 6);
            // 
            // ImpostaPaginaToolStripMenuItem
            // 
            this.ImpostaPaginaToolStripMenuItem.Name = "ImpostaPaginaToolStripMenuItem";
            this.ImpostaPaginaToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.ImpostaPaginaToolStripMenuItem.Text = "Imposta pagina...";
            this.ImpostaPaginaToolStripMenuItem.Click += new System.EventHandler(this.DataGridView1ImpostaPagina);
            // 
            // AnteprimaDiStampaToolStripMenuItem
            // 
            this.AnteprimaDiStampaToolStripMenuItem.Name = "AnteprimaDiStampaToolStripMenuItem";
            this.AnteprimaDiStampaToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.AnteprimaDiStampaToolStripMenuItem.Text = "Anteprima di stampa";
            this.AnteprimaDiStampaToolStripMenuItem.Click += new System.EventHandler(this.DataGridView1AnteprimaDiStampa);
            // 
            // StampaToolStripMenuItem
            // 
            this.StampaToolStripMenuItem.Name = "StampaToolStripMenuItem";
            this.StampaToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.StampaToolStripMenuItem.Text = "Stampa...";
            this.StampaToolStripMenuItem.Click += new System.EventHandler(this.DataGridView1Stampa);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(199, 6);
            // 
            // impostazioneColonneToolStripMenuItem
            // 
            this.impostazioneColonneToolStripMenuItem.Enabled = false;
            this.impostazioneColonneToolStripMenuItem.Name = "impostazioneColonneToolStripMenuItem";
            this.impostazioneColonneToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.impostazioneColonneToolStripMenuItem.Text = "Impostazione Colonne...";
            this.impostazioneColonneToolStripMenuItem.Click += new System.EventHandler(this.DataGridView1ImpostazioneColonne);
            // 
            // CDGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "CDGridControl";
            this.Size = new System.Drawing.Size(693, 296);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.DataGridView1MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
