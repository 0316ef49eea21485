/*
 * Shows settings read from an ITracciato_0810 in three grids on a user control and writes the
 * user's edits back to it. The constructor reads everything up front: the polyline table from
 * getCartiglioProfilo, the table positions of the current project profiles, three descriptive
 * rows, and the bit list of data 22401, whose entries become checkboxes. Each checkbox click
 * re-reads the 22401 mask, sets or clears that entry's bits and writes the mask back at once. Rows
 * 3 and 4 of the 3D grid get a small button that opens a modal popup listing the polylines.
 * Picking one there updates indexP1 or indexP2 and associates both project profiles with the
 * tracciato again.
 */
#region U S I N G

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDTranslatorMgd;

#endregion
namespace Quatania.GenericForms
{
    /// <summary>
    /// Layout of the 3D grid, set by the constructor: rows 0 and 1 are checkboxes for bit-list
    /// entries 6 and 7, row 2 describes data 22402, row 3 holds the project profile and row 4 the
    /// right project profile. The event handlers rely on these row numbers.
    /// </summary>
    public class CalcRotParameters : UserControl
    {   
        #region V A R I A B L E S
		/// <summary>
		/// Dictionary used to translate the group box captions and the profile row headers.
		/// </summary>
		private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("genericforms.dll");
        /// <summary>
        /// One shared button is moved between rows 3 and 4 of the 3D grid; its ColIndex and
        /// RowIndex record which cell it currently serves.
        /// </summary>
        private buttonSelector btnSelector = new buttonSelector();
        /// <summary>
        /// Rebuilt on every button click, so it always refers to the grid shown in the current
        /// popup.
        /// </summary>
        private CDGridControl gridControl1;
        /// <summary>
        /// Zero-based positions in tablePolilineeProfilo of the project profile and the right
        /// project profile; -1 means no matching record. The popup also uses them as row numbers.
        /// </summary>
        private int indexP1 = -1;
        private int indexP2 = -1;
        private ITracciato_0810 tracciato;
        private IGestioneOggettoMgd gestioneOggetto;
        private IDatiTable tablePolilineeProfilo;
        /// <summary>
        /// The bit-list entries of data 22401; the code requires exactly 8. Entries 0–5 back the
        /// draw-options rows and entries 6–7 back rows 0–1 of the 3D grid.
        /// </summary>
        private ArrayList disegnoInUscitaValues;
        private ArrayList values = new ArrayList();
        /// <summary>
        /// Shared scratch value. The constructor fills it with the 22401 mask,
        /// getLayerNomePolilineaProgetto overwrites it, and each click handler replaces it with a
        /// fresh read.
        /// </summary>
        private DatoMgd dato;
        private CellDetailsForm cellDetailsForm = new CellDetailsForm();
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridViewGeneralData;
        private System.Windows.Forms.DataGridView dataGridView3DDrawing;
        private System.Windows.Forms.DataGridView dataGridViewDrawOptions;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewCheckBoxColumn dataGridViewDrawOptionsValue;
        private DataGridViewTextBoxColumn dataGridView3DDrawingValue;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn dataGridViewGeneralDataValue;
        
        #region B U T T O N     F U N C T I O N S
        
        /// <summary>
        /// Styles the button as a flat 16×16 transparent icon. Image 0 (up) and image 1 (down) are
        /// loaded from embedded resources, and the button starts hidden until
        /// CellEnterDataGridView3DDrawing shows it.
        /// </summary>
        private void setButton(Button btnSelector)
        {
            btnSelector.FlatStyle = FlatStyle.Flat;
            btnSelector.FlatAppearance.BorderSize = 0;
            btnSelector.Size = new Size(16, 16);
            btnSelector.ImageAlign = ContentAlignment.MiddleCenter;
            btnSelector.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnSelector.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnSelector.BackColor = Color.Transparent;

            ImageList im = new ImageList();
            System.IO.Stream myStream1;
            myStream1 = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.button-up.bmp");
            im.Images.Add(new Bitmap(myStream1));
            System.IO.Stream myStream2;
            myStream2 = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.button-down.bmp");
            im.Images.Add(new Bitmap(myStream2));

            btnSelector.ImageList = im;
            btnSelector.ImageIndex = 0;
            btnSelector.Hide();
        }
        
        #endregion
        
        #region F O R M   F U N C T I O N S
        /// <summary>
        /// Finds the table record whose 22500 and 22501 strings both equal those of the polyline,
        /// and returns its position in enumeration order. It returns -1 when the polyline or table
        /// is null, when either read on the polyline fails, or when no record matches.
        /// </summary>
        private int getIndexPolilineaProgetto(IPolilinea p)
        {
            if(p == null || tablePolilineeProfilo == null)
                return -1;

            String profileName;
            String profileLayerName;
            DatoMgd dato = new DatoMgd();
            ICDObjectMgd o = (ICDObjectMgd)p;
            int retVal = o.getDato(22500, dato);
            // Across this file, bit 1 of a getDato result is treated as a successful value read.
            if ((retVal & 1) != 1)
                return -1;
            profileName = dato.stringa;
            retVal = o.getDato(22501, dato);
            if ((retVal & 1) != 1)
                return -1;
            profileLayerName = dato.stringa;

            int i = 0;
            foreach (IDatiRecord rc in tablePolilineeProfilo)
            {
                retVal = rc.getDato(22500, dato);
                String tablePolilineaNome = (dato.stringa);
                retVal = rc.getDato(22501, dato);
                String tablePolilineaLayerNome = (dato.stringa);

                if (tablePolilineaNome == profileName && tablePolilineaLayerNome == profileLayerName)
                    return i;
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Walks the table to the given position and returns the object in data 22651 only when bit
        /// 1024 is set. An index of -1 or past the end yields null, so an unset profile reaches
        /// AssociaProfiliProgetto as null.
        /// </summary>
        private IPolilinea getIPolilineaProgettoFromIndex(int index)
        {
            int i = 0;
            foreach (IDatiRecord rc in tablePolilineeProfilo)
            {
                if (i == index)
                {
                    DatoMgd d = new DatoMgd();
                    int retVal = rc.getDato(22651, d);
                    if ((retVal & 1024) == 1024)
                    {
                        return (IPolilinea)d.cdObj;
                    }
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Returns the 22500 string of the record at the given position. It returns an empty string
        /// when the position is not found or when either the 22500 or the 22501 read fails. It
        /// writes into the shared dato field.
        /// </summary>
        private String getLayerNomePolilineaProgetto(int index)
        {
            int i = 0;
            foreach (IDatiRecord rc in tablePolilineeProfilo)
            {
                if (i == index)
                {
                    int retVal = rc.getDato(22500, dato);
                    if ((retVal & 1) != 1)
                        return "";
                    String layername = dato.stringa;
                    retVal = rc.getDato(22501, dato);
                    if ((retVal & 1) != 1)
                        return "";
                    String profilename = dato.stringa;
                    return layername;
                }
                i++;
            }
            return "";
        }
        #endregion

        #region C o n s t r u c t o r
        /// <summary>
        /// The steps here run in a fixed order. The table and indices are read before
        /// InitializeComponent, the grids are filled after it, and sizing comes last. The early
        /// returns below skip all later rows and the grid sizing.
        /// </summary>
        public CalcRotParameters(ITracciato_0810 _tracciato)
        {
            dato = new DatoMgd();
            tracciato = _tracciato;

            #region R e a d     T a b l e
            if (gestioneOggetto == null)
            {
                // The table is read only when the returned object reports itself valid. Otherwise
                // tablePolilineeProfilo stays null and both indices come out as -1.
                gestioneOggetto = tracciato.getCartiglioProfilo();
                if (gestioneOggetto.isValido())
                {
                    tablePolilineeProfilo = gestioneOggetto.GetGruppoICPolilinee();
                }
            }

            IPolilinea profiloReale = null;
            IPolilinea profiloRealeDx = null;
            tracciato.getCopiaProfiliProgetto(ref profiloReale, ref profiloRealeDx, null);
            indexP1 = getIndexPolilineaProgetto(profiloReale);
            indexP2 = getIndexPolilineaProgetto(profiloRealeDx);
            
            #endregion

            InitializeComponent();
			traduciStringhe();
            #region B U T T O N S

            setButton(btnSelector);
            dataGridView3DDrawing.Controls.Add(btnSelector);
            btnSelector.Click += new EventHandler(btnSelector_Click);
            btnSelector.MouseDown += new MouseEventHandler(btnSelector_MouseDown);
            btnSelector.MouseUp += new MouseEventHandler(btnSelector_MouseUp);
            #endregion

            #region D A T A   G R I D   1     V A L U E S

            // Fills three read-only rows for data 22400, 22153 and 22154. Each value comes from
            // description kind 5 and each header from kind 1. Rows 1 and 2 also append kind 4 to
            // the header.
            for (int i = 0; i < 3; ++i)
            {
                int tpData = -1;
                DataGridViewTextBoxCell row = new DataGridViewTextBoxCell();
                DataGridViewRow dgvr = new DataGridViewRow();

                switch (i)
                {
                    case 0: tpData = 22400; break;
                    case 1: tpData = 22153; break;
                    case 2: tpData = 22154; break;
                }
                if (tpData != -1)
                {
                    row.Value =  tracciato.getDescrizioneDato(tpData, 5);
                    dgvr.HeaderCell.Value = tracciato.getDescrizioneDato(tpData, 1);
                    if (i > 0)
                        dgvr.HeaderCell.Value = dgvr.HeaderCell.Value + tracciato.getDescrizioneDato(tpData, 4);
                }
                dgvr.Cells.Add(row);
                this.dataGridViewGeneralData.Rows.Add(dgvr);
            }

            #endregion

            #region  D A T A    G R I D   2      V A L U E S
            
            dato.tipo = 22401;
            // Without a readable 22401 value, the draw-options and 3D grids stay empty.
            if ((tracciato.getDato(dato) & 1) != 1)
                return;

            disegnoInUscitaValues = new ArrayList();

            DatoMgd dm = new DatoMgd();
            dm.tipo = 22401;
            if ((tracciato.getDato(dm) & 1024) == 1024 && dm.cdObj is IBitDato)
            {
                IBitDato bitdato = (IBitDato)dm.cdObj;
                int ret = bitdato.getListaBit(disegnoInUscitaValues);
                // The row layout below needs exactly 8 entries; any other count leaves both grids
                // empty.
                if (ret != 8)
                    return;
                for (int i = 0; i < 6; ++i)
                {
                    DataGridViewRow dgvrDisegnoInuscita = new DataGridViewRow();
                    dgvrDisegnoInuscita.HeaderCell.Value = ((DatoMgd)disegnoInUscitaValues[i]).stringa;
                    DataGridViewCheckBoxCell row = new DataGridViewCheckBoxCell();
                    // A box is checked only when all of the entry's bits are in the mask. Example:
                    // entry 4 with mask 6 gives 4 & 6 = 4, so it is checked; with mask 3 it gives
                    // 0, so it is unchecked.
                    if ((((DatoMgd)disegnoInUscitaValues[i]).intero & dato.intero) == ((DatoMgd)disegnoInUscitaValues[i]).intero)
                    {
                        row.Value = true;
                    }
                    else
                    {
                        row.Value = false;
                    }
                    dgvrDisegnoInuscita.Cells.Add(row);
                    this.dataGridViewDrawOptions.Rows.Add(dgvrDisegnoInuscita);
                }
                
                // Entries 6 and 7 become rows 0 and 1 of the 3D grid;
                // dataGridView3DDrawingCellContentClick maps them back with +6.
                for (int i = 6; i < 8; ++i)
                {
                    DataGridViewRow dgvrDisegnoInuscita = new DataGridViewRow();
                    dgvrDisegnoInuscita.HeaderCell.Value = ((DatoMgd)disegnoInUscitaValues[i]).stringa;
                    DataGridViewCheckBoxCell row = new DataGridViewCheckBoxCell();
                    row.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if ((((DatoMgd)disegnoInUscitaValues[i]).intero & dato.intero) == ((DatoMgd)disegnoInUscitaValues[i]).intero)
                    {
                        row.Value = true;
                    }
                    else
                    {
                        row.Value = false;
                    }
                    dgvrDisegnoInuscita.Cells.Add(row);
                    this.dataGridView3DDrawing.Rows.Add(dgvrDisegnoInuscita);
                }
                #endregion

                #region D A T A    G R I D   3      V A L U E S
                // This loop must stay after the checkbox loops. getLayerNomePolilineaProgetto
                // overwrites dato, which until here holds the mask those loops compare against.
                for (int i = 0; i < 3; ++i)
                {
                    DataGridViewRow dgvrDisegnoInuscita = new DataGridViewRow();
                    DataGridViewTextBoxCell row = new DataGridViewTextBoxCell();
                    switch (i)
                    {
                        case 0: dgvrDisegnoInuscita.HeaderCell.Value = tracciato.getDescrizioneDato(22402, 1) + " " + tracciato.getDescrizioneDato(22402, 4); row.Value = tracciato.getDescrizioneDato(22402, 5); dgvrDisegnoInuscita.Cells.Add(row); break;
                        case 1: dgvrDisegnoInuscita.HeaderCell.Value = _diz.TrMsg("Profilo di progetto"); if (indexP1 != -1)row.Value = getLayerNomePolilineaProgetto(indexP1); dgvrDisegnoInuscita.Cells.Add(row); break;
                        case 2: dgvrDisegnoInuscita.HeaderCell.Value = _diz.TrMsg("Profilo di progetto dx"); if (indexP2 != -1)row.Value = getLayerNomePolilineaProgetto(indexP2); dgvrDisegnoInuscita.Cells.Add(row); break;
                    }
                    
                    this.dataGridView3DDrawing.Rows.Add(dgvrDisegnoInuscita);
                }
            }
            #endregion

            #region S I Z E   O F    A L L    D A T A   G R I D   V I E W

            Point formSize = new Point();
            // Width is the summed size plus 2, and height is the summed size minus 20. Example:
            // row headers 180 plus one 50-wide column gives a width of 232.
            formSize = this.getDataGridViewSize(dataGridViewGeneralData);
            dataGridViewGeneralData.Width = formSize.X + 2;
            dataGridViewGeneralData.Height = formSize.Y - 20;

            formSize = this.getDataGridViewSize(dataGridViewDrawOptions);
            dataGridViewDrawOptions.Width = formSize.X + 2;
            dataGridViewDrawOptions.Height = formSize.Y - 20;

            formSize = this.getDataGridViewSize(dataGridView3DDrawing);
            dataGridView3DDrawing.Width = formSize.X + 2;
            dataGridView3DDrawing.Height = formSize.Y - 20;
            #endregion
        }
        #endregion

        #region D E S T R U C T O R
        /// <summary>
        /// Replaces each group box caption with its dictionary translation. It must run after
        /// InitializeComponent has set the captions.
        /// </summary>
        private void traduciStringhe()
        {
            groupBox1.Text = _diz.TrMsg(groupBox1.Text);
			groupBox2.Text = _diz.TrMsg(groupBox2.Text);
			groupBox3.Text = _diz.TrMsg(groupBox3.Text);
        }
        /// <summary>
        /// Releases the object obtained from getCartiglioProfilo when the control is finalized.
        /// </summary>
        ~CalcRotParameters()
        {
            if (gestioneOggetto != null)
                gestioneOggetto.liberaPtr();
        }
        #endregion
        #region E V E N T S
        /// <summary>
        /// Header cells report -1 and are ignored. EditedFormattedValue is read because, while this
        /// event runs, the checkbox's new state has not yet been committed to Value. The row index
        /// selects the matching entry in disegnoInUscitaValues.
        /// </summary>
        private void dataGridViewDrawOptionsCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
                return;

            if (dataGridViewDrawOptions[e.ColumnIndex, e.RowIndex].GetType() == typeof(DataGridViewCheckBoxCell))
            {
                DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)dataGridViewDrawOptions[e.ColumnIndex, e.RowIndex];

                DataGridViewRow row = dataGridViewDrawOptions.Rows[e.RowIndex];

                // The mask is read fresh from tracciato on each click, so changes made elsewhere
                // are kept. The entry bits are then set or cleared. Example: mask 5 and entry
                // 2 now checked gives 7.
                dato = new DatoMgd();
                dato.tipo = 22401;
                if ((tracciato.getDato(dato) & 1) != 1)
                    return;

                if ((bool)row.Cells[e.ColumnIndex].EditedFormattedValue)
                {
                    dato.intero |= ((DatoMgd)disegnoInUscitaValues[e.RowIndex]).intero;
                }
                else
                {
                    // Clearing removes every bit of the entry. Example: mask 7 with entry 2
                    // unchecked gives 7 & ~2 = 5.
                    dato.intero &= ~((DatoMgd)disegnoInUscitaValues[e.RowIndex]).intero;
                }
                tracciato.setDato(dato, 0);
            }
        }

        private void dataGridView3DDrawingCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
                return;
            // Only rows 0 and 1 are checkboxes; text rows 2–4 fall through the switch without
            // effect.
            switch (e.RowIndex)
            {
                case 0:
                case 1:
                    {
                        if (dataGridViewDrawOptions[e.ColumnIndex, e.RowIndex].GetType() == typeof(DataGridViewCheckBoxCell))
                        {
                            DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)dataGridViewDrawOptions[e.ColumnIndex, e.RowIndex];

                            DataGridViewRow row = dataGridView3DDrawing.Rows[e.RowIndex];

                            dato = new DatoMgd();
                            dato.tipo = 22401;
                            if ((tracciato.getDato(dato) & 1) != 1)
                                return;

                            if ((bool)row.Cells[e.ColumnIndex].EditedFormattedValue)
                            {
                                // Row 0 maps to entry 6 and row 1 to entry 7, matching how the
                                // constructor built these rows.
                                dato.intero |= ((DatoMgd)disegnoInUscitaValues[e.RowIndex + 6]).intero;
                            }
                            else
                            {
                                dato.intero &= ~((DatoMgd)disegnoInUscitaValues[e.RowIndex + 6]).intero;
                            }
                            tracciato.setDato(dato, 0);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Shows the selector button only on the profile rows 3 and 4. It is placed at the cell's
        /// right edge and centred vertically. Example: rect.X 160, width 100, height 22 puts it at
        /// (244, rect.Y + 3).
        /// </summary>
        private void CellEnterDataGridView3DDrawing(object sender, DataGridViewCellEventArgs e) 
        {
            if (e.ColumnIndex == 0)
            {

                if (e.RowIndex == 3 || e.RowIndex == 4)
                {
                    Rectangle rect = dataGridView3DDrawing.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                    int w = dataGridView3DDrawing.CurrentCell.Size.Width, h = dataGridView3DDrawing.CurrentCell.Size.Height;
                    btnSelector.ColIndex = e.ColumnIndex;
                    btnSelector.RowIndex = e.RowIndex;
                    btnSelector.Location = new Point(rect.X + w - 16, rect.Y + (h - 16) / 2);
                    btnSelector.Show();
                }
            }
        }
        /// <summary>
        /// Hides the button and popup when the cell is left, but keeps them while the button itself
        /// holds focus.
        /// </summary>
        private void CellLeaveDataGridView3DDrawing(object sender, DataGridViewCellEventArgs e) 
        {
            if (!btnSelector.Focused)
            {
                btnSelector.Hide();
                cellDetailsForm.Hide();
            }
        }
        /// <summary>
        /// Switches back to the up image loaded by setButton.
        /// </summary>
        private void btnSelector_MouseUp(object sender, MouseEventArgs e)
        {
            btnSelector.ImageIndex = 0;
        }
        private void btnSelector_MouseDown(object sender, MouseEventArgs e)
        {
            btnSelector.ImageIndex = 1;
        }
        /// <summary>
        /// Returns the full content extent without scrolling. X is the row header width plus every
        /// column width, and Y is the column header height plus every row height.
        /// </summary>
        public Point getDataGridViewSize(DataGridView gridView)
        {
            Point size = new Point(0, 0);
            size.X = gridView.RowHeadersWidth;
            for (int i = 0; i < gridView.Columns.Count; ++i)
            {
                size.X += gridView.Columns[i].Width;
            }
            size.Y = gridView.ColumnHeadersHeight;
            for (int i = 0; i < gridView.Rows.Count; ++i)
            {
                size.Y += gridView.Rows[i].Height;
            }
            return size;
        }
        /// <summary>
        /// Builds a fresh grid over the polyline table on each click and sizes the popup around it.
        /// It then preselects the current profile and shows the popup modally; the choice is
        /// handled in DataGridView1_CellClick.
        /// </summary>
        private void btnSelector_Click(object sender, EventArgs e)
        {
            cellDetailsForm.Controls.Clear();
            gridControl1 = new CDGridControl(tablePolilineeProfilo, (CDCommand)Constants.CDC_BASESTRUCT);
            cellDetailsForm.Controls.Add(gridControl1);

            Rectangle rect = dataGridView3DDrawing.GetCellDisplayRectangle(btnSelector.ColIndex, btnSelector.RowIndex, false);
            Point location = new Point(rect.X, rect.Y);
            gridControl1.aggiorna();
            
            int width = 0, height = 0;
            width = gridControl1.getDataGridViewSize().X;
            height = gridControl1.getDataGridViewSize().Y;
            // The computed height is replaced by a fixed 100, so the inner grid is 120 high, the
            // grid control 130 and the form 127. Widths follow the data: for width W they are
            // W+17, W+25 and W+22.
            height = 100;
            gridControl1.DataGridView1.Width = width + 2 + 15;
            gridControl1.DataGridView1.Height = height + 20;
            gridControl1.Width = width + 10 + 15;
            gridControl1.Height = height + 10 + 20;
            
            cellDetailsForm.Width = width + 2 + 20;
            cellDetailsForm.Height = height + 2 + 25;
            // Keeps the popup within the grid's content extent by aligning its far edge with the
            // cell's far edge. Example: cell at X 160, column 100 wide, popup 300 wide, extent 260
            // gives X = 160 + 100 − 300 = −40.
            if ((location.X + cellDetailsForm.Width) > this.getDataGridViewSize(this.dataGridView3DDrawing).X)
                location.X = location.X + dataGridView3DDrawing.Columns[btnSelector.ColIndex].Width - cellDetailsForm.Width;
            if ((location.Y + cellDetailsForm.Height) > this.getDataGridViewSize(this.dataGridView3DDrawing).Y)
                location.Y = location.Y + dataGridView3DDrawing.Rows[btnSelector.RowIndex].Height - cellDetailsForm.Height;

            // The position is relative to the grid, so it is converted to screen coordinates for
            // the separate form.
            cellDetailsForm.Location = dataGridView3DDrawing.PointToScreen(location);

            // Scrolls the stored profile's row to the top, then makes it current and selected;
            // with no stored profile, nothing is selected.
            if (btnSelector.RowIndex == 3)
            {
                if (indexP1 != -1)
                {
                    gridControl1.DataGridView1.FirstDisplayedScrollingRowIndex = indexP1;
                    gridControl1.DataGridView1.Refresh();
                    gridControl1.DataGridView1.CurrentCell = gridControl1.DataGridView1.Rows[indexP1].Cells[0];
                    gridControl1.DataGridView1.Rows[indexP1].Selected = true;
                }
                else
                    gridControl1.DataGridView1.ClearSelection();
            }
            if (btnSelector.RowIndex == 4)
            {
                if (indexP2 != -1)
                {
                    gridControl1.DataGridView1.FirstDisplayedScrollingRowIndex = indexP2;
                    gridControl1.DataGridView1.Refresh();
                    gridControl1.DataGridView1.CurrentCell = gridControl1.DataGridView1.Rows[indexP2].Cells[0];
                    gridControl1.DataGridView1.Rows[indexP2].Selected = true;
                }
                else
                    gridControl1.DataGridView1.ClearSelection();
            }
            // The handler is attached to the grid created in this call, before ShowDialog blocks
            // until the popup closes.
            gridControl1.DataGridView1.CellClick += 
                    new DataGridViewCellEventHandler(DataGridView1_CellClick);
            cellDetailsForm.ShowDialog();
        }
        /// <summary>
        /// Ignores header clicks. It copies the clicked row's first cell into the selector's cell.
        /// When the record's 22651 object is a polyline, it stores the row as the new index, shows
        /// that record's 22500 string instead, and passes both profiles to AssociaProfiliProgetto.
        /// The popup closes only when 22651 yields an object.
        /// </summary>
        private void DataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            DatoMgd d = new DatoMgd();
            dataGridView3DDrawing[btnSelector.ColIndex, btnSelector.RowIndex].Value = gridControl1.DataGridView1.Rows[e.RowIndex].Cells[0].Value;
            if ((((IDatiRecord)gridControl1.ArrayRows[e.RowIndex]).getDato(22651, d) & 1024) == 1024)
            {
                if (d.cdObj is IPolilinea)
                {
                    if (btnSelector.RowIndex == 3)
                    {
                        indexP1 = e.RowIndex;
                        dataGridView3DDrawing[0, btnSelector.RowIndex].Value = getLayerNomePolilineaProgetto(indexP1);
                    }
                    if (btnSelector.RowIndex == 4)
                    {
                        indexP2 = e.RowIndex;
                        dataGridView3DDrawing[0, btnSelector.RowIndex].Value = getLayerNomePolilineaProgetto(indexP2);
                    }
                    // Both profiles are re-read so that choosing one keeps the other. An unset
                    // index of -1 yields null.
                    IPolilinea p = getIPolilineaProgettoFromIndex(indexP1);
                    IPolilinea pDx = getIPolilineaProgettoFromIndex(indexP2);

                    tracciato.AssociaProfiliProgetto(p, pDx);
                }
                cellDetailsForm.Hide();
            }
        }
        /// <summary>
        /// Closes the popup when focus leaves the 3D grid, unless it moved to the selector button.
        /// </summary>
        private void DataGridView3DDrawing_Leave(object sender, EventArgs e)
        {
            if (!btnSelector.Focused)
            {
                cellDetailsForm.Hide();
            }
        }
        #endregion
        #region D E S I G N E R
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three grids with hidden column headers, no scroll bars, fixed row header
        /// widths and no user-added rows. Only the draw-options and 3D grids get event handlers
        /// here. The general-data grid is added to the control itself before groupBox1, so it sits
        /// in front of that box rather than inside it.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewGeneralData = new System.Windows.Forms.DataGridView();
            this.dataGridViewGeneralDataValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView3DDrawing = new System.Windows.Forms.DataGridView();
            this.dataGridView3DDrawingValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewDrawOptions = new System.Windows.Forms.DataGridView();
            this.dataGridViewDrawOptionsValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            // Mono checks SelectionMode against the columns' sort mode at once rather than at EndInit.
            this.dataGridViewGeneralDataValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridView3DDrawingValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGeneralData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3DDrawing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDrawOptions)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewGeneralData
            // 
            this.dataGridViewGeneralData.AllowUserToAddRows = false;
            this.dataGridViewGeneralData.AllowUserToDeleteRows = false;
            this.dataGridViewGeneralData.AllowUserToResizeColumns = false;
            this.dataGridViewGeneralData.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewGeneralData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewGeneralData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGeneralData.ColumnHeadersVisible = false;
            this.dataGridViewGeneralData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewGeneralDataValue});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewGeneralData.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewGeneralData.Location = new System.Drawing.Point(11, 31);
            this.dataGridViewGeneralData.Name = "dataGridViewGeneralData";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewGeneralData.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewGeneralData.RowHeadersWidth = 180;
            this.dataGridViewGeneralData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewGeneralData.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridViewGeneralData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.dataGridViewGeneralData.Size = new System.Drawing.Size(265, 152);
            this.dataGridViewGeneralData.TabIndex = 0;
            this.dataGridViewGeneralData.TabStop = false;
            // 
            // dataGridViewGeneralDataValue
            // 
            this.dataGridViewGeneralDataValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewGeneralDataValue.HeaderText = "Valore";
            this.dataGridViewGeneralDataValue.Name = "dataGridViewGeneralDataValue";
            this.dataGridViewGeneralDataValue.ReadOnly = true;
            this.dataGridViewGeneralDataValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewGeneralDataValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridView3DDrawing
            // 
            this.dataGridView3DDrawing.AllowUserToAddRows = false;
            this.dataGridView3DDrawing.AllowUserToDeleteRows = false;
            this.dataGridView3DDrawing.AllowUserToResizeColumns = false;
            this.dataGridView3DDrawing.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView3DDrawing.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView3DDrawing.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3DDrawing.ColumnHeadersVisible = false;
            this.dataGridView3DDrawing.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridView3DDrawingValue});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView3DDrawing.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView3DDrawing.Location = new System.Drawing.Point(9, 23);
            this.dataGridView3DDrawing.Name = "dataGridView3DDrawing";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView3DDrawing.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridView3DDrawing.RowHeadersWidth = 160;
            this.dataGridView3DDrawing.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView3DDrawing.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridView3DDrawing.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.dataGridView3DDrawing.Size = new System.Drawing.Size(265, 152);
            this.dataGridView3DDrawing.TabIndex = 1;
            this.dataGridView3DDrawing.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellLeaveDataGridView3DDrawing);
            this.dataGridView3DDrawing.Leave += new System.EventHandler(this.DataGridView3DDrawing_Leave);
            this.dataGridView3DDrawing.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.CellEnterDataGridView3DDrawing);
            this.dataGridView3DDrawing.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView3DDrawingCellContentClick);
            // 
            // dataGridView3DDrawingValue
            // 
            this.dataGridView3DDrawingValue.HeaderText = "Value";
            this.dataGridView3DDrawingValue.Name = "dataGridView3DDrawingValue";
            this.dataGridView3DDrawingValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView3DDrawingValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewDrawOptions
            // 
            this.dataGridViewDrawOptions.AllowUserToAddRows = false;
            this.dataGridViewDrawOptions.AllowUserToDeleteRows = false;
            this.dataGridViewDrawOptions.AllowUserToResizeColumns = false;
            this.dataGridViewDrawOptions.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDrawOptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewDrawOptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDrawOptions.ColumnHeadersVisible = false;
            this.dataGridViewDrawOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewDrawOptionsValue});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewDrawOptions.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewDrawOptions.Location = new System.Drawing.Point(7, 23);
            this.dataGridViewDrawOptions.Name = "dataGridViewDrawOptions";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDrawOptions.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewDrawOptions.RowHeadersWidth = 180;
            this.dataGridViewDrawOptions.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewDrawOptions.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridViewDrawOptions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.dataGridViewDrawOptions.Size = new System.Drawing.Size(265, 152);
            this.dataGridViewDrawOptions.TabIndex = 2;
            this.dataGridViewDrawOptions.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDrawOptionsCellContentClick);
            // 
            // dataGridViewDrawOptionsValue
            // 
            this.dataGridViewDrawOptionsValue.HeaderText = "Value";
            this.dataGridViewDrawOptionsValue.Name = "dataGridViewDrawOptionsValue";
            this.dataGridViewDrawOptionsValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewDrawOptionsValue.Width = 50;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(3, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 190);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dati generali";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dataGridViewDrawOptions);
            this.groupBox2.Location = new System.Drawing.Point(293, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(278, 190);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Opzioni disegno";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dataGridView3DDrawing);
            this.groupBox3.Location = new System.Drawing.Point(577, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 190);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Disegno 3D";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Value";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 130;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Parameter";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Parametro";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Valore";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "Valore";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CalcRotParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewGeneralData);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Name = "CalcRotParameters";
            this.Size = new System.Drawing.Size(873, 296);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGeneralData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3DDrawing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDrawOptions)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
