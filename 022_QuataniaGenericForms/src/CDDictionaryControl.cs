/*
 * Shows the data items of an ICDObjectMgd as a two-column grid of label and value, and sends the
 * user's edits back to that object. setCDObjectMgd stores the object and the requester, then
 * aggiorna and caricaGrid fetch the item codes into _codici. For each item they read its status
 * bits and build or reuse a row whose value cell matches the item's kind: slider, checkbox,
 * traffic-light image, combo or text. Grid events then write edits back through setDato, and they
 * use e.RowIndex as an index into _codici, so grid rows must stay in the same order as that list.
 * Editable combo cells carry a DataGridViewComboBoxCellEditData tag that holds a typed value
 * between CellValidating and CellValidated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quatania.DgvFilterPopup;

using Quatania.CDGeomMgd;
using Quatania.CDTranslatorMgd;
using Norma = Quatania.CDGeomMgd.Norma;
using DatoViewProperty = Quatania.CDGeomMgd.DatoViewProperty;


namespace Quatania.GenericForms
{
    public partial class CDDictionaryControl: UserControl
    {
        #region campi e proprietà

        /// <summary>
        /// Starting value only: the constructor replaces it with the grid template's row height.
        /// caricaGrid applies it to every row it fills, so a new RowsHeight shows only on the next
        /// load.
        /// </summary>
        int _rowsHeight = 22;
        public int RowsHeight
        {
            get { return _rowsHeight; }
            set { _rowsHeight = value; }
        }

        /// <summary>
        /// Requester value passed to getCodici on each load.
        /// </summary>
        int _richiedente;
        /// <summary>
        /// The bound object, or null when nothing is loaded. The event handlers call it without a
        /// null check.
        /// </summary>
        ICDObjectMgd _cdObj;
        #region variabili di lavoro per CDObjects
        /// <summary>
        /// DatoMgd entries filled by getCodici. Entry i belongs to grid row i: its intero is the
        /// item code, and its tipo chooses how edited text is parsed.
        /// </summary>
        private System.Collections.ArrayList _codici;
        /// <summary>
        /// Passed by ref to getCodici on every load and kept between loads.
        /// </summary>
        private IParametri _parametri;

        #endregion
        #endregion

        #region Costruttore e SET
        public CDDictionaryControl()
        {
            // Must run first, because _grid is created here and its RowTemplate height is read
            // just below.
            InitializeComponent();
            _codici = new System.Collections.ArrayList();
            _rowsHeight = _grid.RowTemplate.Height;
        }

        /// <returns>1 se caricata correttamente, 0 Per errore di caricamento, -1 Per errore di tipo Object</returns>
        public int setCDObjectMgd(ICDObjectMgd obj, int richiedente)
        {
            
            _cdObj = obj;
            _richiedente = richiedente;
            
            // If the first load returns 0, resetta clears the grid and nulls _cdObj before
            // aggiorna runs again. With no object bound, aggiorna returns 0, so after a failed
            // load the grid is empty and the result stays 0. A result of -1 is returned as it is,
            // with no reset.
            int res = aggiorna();
            if (res == 0)
            {
                resetta();
                res = aggiorna();
            }
            return res;
        }

        /// <summary>
        /// Drops the bound object and every row; _codici keeps its entries until the next load.
        /// </summary>
        public void resetta()
        {
            _cdObj = null;
            
            _grid.Rows.Clear();
        }

        /// <summary>
        /// Returns 0 when no object is bound; otherwise the result of caricaGrid (1 loaded, 0
        /// getCodici failed, -1 row type mismatch).
        /// </summary>
        public int aggiorna()
        {
            int res = 0;
            if (_cdObj != null)
            {
                res = caricaGrid();
            }
            return res;
        }

        #endregion

        /// <summary>
        /// True only when every bit of the mask is set in num. For example, num 6 with bit 2 gives
        /// 6 &amp; 2 = 2, so true; num 6 with bit 1 gives 0, so false.
        /// </summary>
        private bool hasBit(int num, DatoMgd.RES bit)
        {
            if ((num & (int)bit) == (int)bit) return true;
            return false;
        }

        #region Caricamento griglia
        /// <summary>
        /// restituisce -1 Per errore di tipo
        /// </summary>
        private int caricaGrid()
        {
            // Cleared first so the list holds only this load's codes, which the event handlers
            // index by row.
            _codici.Clear();
            int res = _cdObj.getCodici(_codici, ref _parametri, _richiedente);
            // Any result from getCodici other than 1 is reported to the caller as 0.
            if(res != 1) return 0;

            DatoMgd dato = new DatoMgd();
            // Counts the rows filled so far. Rows left from an earlier load are reused in place
            // rather than rebuilt.
            int nRow = 0;
            foreach (DatoMgd d in _codici)
            {
                
                
                int stato = _cdObj.getDato(d.intero, dato);
                // Kind bits are tested in this order, so if stato carries more than one, the first
                // match wins (HASICRANGE before YESNO, ISSEMAFORO and HASICCOMBO).
                if(hasBit(stato, DatoMgd.RES.HASICRANGE))
                {
                    // A new row is added only when the grid has no row at this index yet. A reused
                    // row must already hold the same cell type in column 1, or the load stops with
                    // -1, leaving earlier rows updated and later ones untouched.
                    if (_grid.Rows.Count <= nRow)
                    {
                        _grid.Rows.Add(newRow(DatoMgd.RES.HASICRANGE));
                    }
                    else
                    {
                        if (_grid[1,nRow] is DataGridViewCDSliderCell == false)
                        {
                            return -1;
                        }
                    }

                    _grid[0, nRow].Value = d.stringa;
                    _grid[0, nRow].ToolTipText = _cdObj.getDescrizioneDato(d.intero, 0);
                    // Description index 0 fills the label tooltip and index 5 the value text;
                    // every branch below follows this pattern.
                    _grid[1, nRow].Value = _cdObj.getDescrizioneDato(d.intero, 5);
                }
                    
                else if(hasBit(stato, DatoMgd.RES.YESNO))
                {
                   
                    if (_grid.Rows.Count <= nRow)
                    {
                        _grid.Rows.Add(newRow(DatoMgd.RES.YESNO));
                    }
                    else
                    {
                        if (_grid[1,nRow] is DataGridViewCheckBoxCell == false)
                        {
                            return -1;
                        }
                    }
                    _grid[0, nRow].Value = d.stringa;
                    _grid[0, nRow].ToolTipText = _cdObj.getDescrizioneDato(d.intero, 0);
                    _grid[1, nRow].Value = dato.booleano;
                }else if (hasBit(stato, DatoMgd.RES.ISSEMAFORO))
                {
                    // The bitmaps are loaded the first time a traffic-light item appears and kept
                    // for the life of the control.
                    if (_semaforo == null)
                    {
                        creaSemaforo();
                    }
                    if (_grid.Rows.Count <= nRow)
                    {
                        _grid.Rows.Add(newRow(DatoMgd.RES.ISSEMAFORO));
                    }else
                    {
                        if (_grid[1, nRow] is DataGridViewImageCell == false)
                        {
                            return -1;
                        }
                    }
                    _grid[0, nRow].Value = d.stringa;
                    _grid[0, nRow].ToolTipText = _cdObj.getDescrizioneDato(d.intero, 0);
                    // dato.intero is cast to TIPO_RISULTATO; a value with no mapped colour leaves
                    // the image cell empty.
                    _grid[1, nRow].Value = getBitmapSemaforo((CDGeomMgd.Norma.VerificaMgd.TIPO_RISULTATO)(dato.intero));

                }
                else if(hasBit(stato, DatoMgd.RES.HASICCOMBO))
                {
                    if (_grid.Rows.Count <= nRow)
                    {
                        _grid.Rows.Add(newRow(DatoMgd.RES.HASICCOMBO));
                    }
                    else
                    {
                        if (_grid[1, nRow] is DataGridViewComboBoxCell == false)
                        {
                            return -1;
                        }
                    }
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)_grid[1, nRow];
                    // Hides the drop-down button while the cell is not being edited.
                    cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    // A reused combo cell's items are rebuilt on every load.
                    cell.Items.Clear();
                    DatoViewProperty.ICombo combo = (DatoViewProperty.ICombo)dato.cdObj;
                    System.Collections.ArrayList lista = new System.Collections.ArrayList();
                    combo.getLista(lista);
                    DatoMgd datoStampa = new DatoMgd();
                    // Entry 0 of the combo object decides whether users may type free text. When
                    // its intero is 2 the cell gets an edit-data tag, which EditingControlShowing
                    // and CellValidating check.
                    combo.getDato(0, datoStampa);
                    int comboStampaEditabile = datoStampa.intero;

                    if (comboStampaEditabile == 2)
                    {
                        cell.Tag = new DataGridViewComboBoxCellEditData();
                    }

                    _grid[0, nRow].Value = d.stringa;
                    _grid[0, nRow].ToolTipText = _cdObj.getDescrizioneDato(d.intero, 0);
                    
                    // For tipo 10 the items stay empty and no value is set. Otherwise the list is
                    // filled, and the current value is added if missing, so the cell's Value is
                    // always one of its Items, which a DataGridViewComboBoxCell needs to display
                    // it.
                    switch (d.tipo)
                    {
                        case 10:
                            break;
                        default:
                            foreach (DatoMgd cmbValue in lista)
                            {
                                cell.Items.Add(cmbValue.stringa);
                            }
                            string valore = _cdObj.getDescrizioneDato(d.intero, 5);
                            if (cell.Items.Contains(valore) == false)
                            {
                                cell.Items.Add(valore);
                            }
                            _grid[1, nRow].Value = _cdObj.getDescrizioneDato(d.intero, 5);
                            break;
                    }
                    
                }
                else
                {
                    if (_grid.Rows.Count <= nRow)
                    {
                        // Added as plain strings, so the grid creates the cells from the column
                        // templates, which are text box cells.
                        string[] row = new string[2] { "", "" };
                        _grid.Rows.Add(row);
                    }else
                    {
                        if (_grid[1, nRow] is DataGridViewTextBoxCell == false)
                        {
                            return -1;
                        }
                    }
                    _grid[0, nRow].Value = d.stringa;
                    _grid[0, nRow].ToolTipText = _cdObj.getDescrizioneDato(d.intero, 0);
                    _grid[1, nRow].Value = _cdObj.getDescrizioneDato(d.intero, 5);
                }


                // ReadOnly is set both ways because a reused cell may still carry the flag from a
                // previous load.
                if ((stato & 4) == 4) //bit READONLY
                {
                    _grid[1, nRow].ReadOnly = true;
                }
                else
                {
                    _grid[1, nRow].ReadOnly = false;
                }


                //aggiorna l'altezza della riga
                _grid.Rows[nRow].Height = _rowsHeight;
                nRow++;
            }


            int numRows = _grid.Rows.Count;
            // Extra rows left from a longer earlier list are removed from the end backward, so the
            // indexes still to be removed don't shift. For example, with 5 old rows and 3 items,
            // rows 4 and then 3 are removed.
            for (int i = numRows - 1; i >= nRow; i--)
            {
                _grid.Rows.RemoveAt(i);
            }
            return 1;
        }

        #endregion

        private void _grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {


            DatoMgd dato = new DatoMgd();
            int codice = (_codici[e.RowIndex] as DatoMgd).intero;
            // The item's status is read again when editing starts. Without READWRITE the method
            // only returns; blocking edits relies on the ReadOnly flag set during loading.
            int stato = _cdObj.getDato(codice, dato);



            //verificare editabile

            if (hasBit(stato, DatoMgd.RES.READWRITE) == false) return;        
            DataGridViewCell cella = (DataGridViewCell)_grid[e.ColumnIndex, e.RowIndex];
            

            //verificare il tipo di dato 
            if (hasBit(stato, DatoMgd.RES.HASICRANGE))//bit SLIDERI BAR
            {
                // Both checks are needed: the item's object must expose the range, and the cell
                // must be the slider that receives it.
                if (dato.cdObj is Quatania.CDGeomMgd.DatoViewProperty.IRange
                    && cella is DataGridViewCDSliderCell)
                {
                    DataGridViewCDSliderCell sliderBar = (DataGridViewCDSliderCell)cella as DataGridViewCDSliderCell;
                    DatoViewProperty.IRange range = (DatoViewProperty.IRange)dato.cdObj;




                    CDGeomMgd.DatoMgd min = new DatoMgd();
                    // getDato indices 2, 1 and 3 give min, max and step count; CellEndEdit writes
                    // them back under the same indices.
                    range.getDato(2, min);
                    CDGeomMgd.DatoMgd max = new DatoMgd();
                    range.getDato(1, max);
                    CDGeomMgd.DatoMgd nstep = new DatoMgd();
                    range.getDato(3, nstep);

                    sliderBar.Min = min.reale;
                    sliderBar.Max = max.reale;
                    sliderBar.NStep = nstep.intero;
                }
                
            }

        }
        /// <summary>
        /// After a slider edit, copies the slider's Min, Max and NStep back to the range object,
        /// matching what CellBeginEdit read. The value itself is sent while typing, by the slider
        /// text-change handler.
        /// </summary>
        private void _grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DatoMgd dato = new DatoMgd();
            int codice = (_codici[e.RowIndex] as DatoMgd).intero;
            int stato = _cdObj.getDato(codice, dato);



            //verificare editabile

            if (hasBit(stato, DatoMgd.RES.READWRITE) == false) return;//deve essere modificabile
            
            DataGridViewCell cella = (DataGridViewCell)_grid[e.ColumnIndex, e.RowIndex];
            

            //verificare il tipo di dato 
            if (hasBit(stato, DatoMgd.RES.HASICRANGE))//bit SLIDER
            {
                if (dato.cdObj is Quatania.CDGeomMgd.DatoViewProperty.IRange 
                    && cella is DataGridViewCDSliderCell)
                {
                    DataGridViewCDSliderCell sliderBar = (DataGridViewCDSliderCell)cella as DataGridViewCDSliderCell;
                    DatoViewProperty.IRange range = (DatoViewProperty.IRange)dato.cdObj;

                    DatoMgd min = new DatoMgd(2);
                    min.reale = sliderBar.Min;
                    range.setDato(min);
                    DatoMgd max = new DatoMgd(1);
                    max.reale = sliderBar.Max;
                    range.setDato(max);
                    DatoMgd nstep = new DatoMgd(3);
                    nstep.intero = sliderBar.NStep;
                    range.setDato(nstep);
                }
                

            }
        }
        /// <summary>
        /// Builds a read-only label cell plus a value cell of the kind asked for. It returns null
        /// for any other kind; caricaGrid calls it only with the four kinds handled here.
        /// </summary>
        private DataGridViewRow newRow(DatoMgd.RES tipoDato)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewTextBoxCell labelCell = new DataGridViewTextBoxCell();
            DataGridViewCell cell = null;
            row.Cells.Add(labelCell);
            labelCell.ReadOnly = true;

            switch (tipoDato)
            {
                case DatoMgd.RES.YESNO: //BIT
                    DataGridViewCheckBoxCell cellCheck = new DataGridViewCheckBoxCell();
                    cell = cellCheck;
                    row.Cells.Add(cell);
                    break;
                case DatoMgd.RES.HASICRANGE: //Slider
                    DataGridViewCDSliderCell cellSlider = new DataGridViewCDSliderCell();
                    cell = cellSlider;
                    row.Cells.Add(cell);
                    break;
                case DatoMgd.RES.ISSEMAFORO: //Immagine
                    DataGridViewImageCell cellImg = new DataGridViewImageCell();
                    cell = cellImg;
                    row.Cells.Add(cell);     
                    break;
                case DatoMgd.RES.HASICCOMBO: //Combo
                    DataGridViewComboBoxCell cellCombo = new DataGridViewComboBoxCell();
                    cell = cellCombo;
                    row.Cells.Add(cell);
                    break;
                default:
                    return null;
            }
            
            return row;
        }
        private void _grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Slider text changes are sent to the object while the user edits, not only when the
            // edit ends.
            if (e.Control is CDSliderEditingControl)
            {
                CDSliderEditingControl currentcell = (CDSliderEditingControl)e.Control;
                currentcell.CDSliderEditingControlTextChanged += new CDSliderEditingControl.DataGridViewCDSliderEditingControlEventHandler(sliderCtrl_CDSliderEditingControlTextChanged);
            }else if( e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                // Only tagged, editable combos switch to DropDown style, so the user can type a
                // value that is not in the list.
                if (_grid.CurrentCell.Tag != null)
                {
                    ComboBox cmb = (ComboBox)e.Control;
                    cmb.DropDownStyle = ComboBoxStyle.DropDown;
                }
            }
        }

        private void sliderCtrl_CDSliderEditingControlTextChanged(object sender, DataGridViewCDSliderEditingControlEventArgs e)
        {
            
            //inviare il nuovo valore
            DatoMgd d = new DatoMgd();
            // The outgoing DatoMgd carries the item code in tipo, the same pattern used when
            // validating cells and clicking checkboxes.
            d.tipo = (_codici[e.RowIndex] as DatoMgd).intero;
            // Text that does not parse as a double under the current culture is not sent;
            // setDato's result is not checked here.
            if (double.TryParse(e.Text, out d.reale))
            {
                _cdObj.setDato(d);
            }
 
        }

        private void _grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //prima di uscire dalla cella, devo validare l'oggetto

            DataGridViewCell cella = (DataGridViewCell)_grid[e.ColumnIndex, e.RowIndex];

            // Only cells in edit mode whose formatted text differs from the current value go on to
            // setDato; unchanged text returns early.
            if (!cella.IsInEditMode) return;
            string valoreOld = "";
            if (cella.Value != null) valoreOld = cella.Value.ToString();
            string valore = e.FormattedValue.ToString();
            if (valoreOld == valore) return;



            //inviare valore e verificare se è stato accettato
            DatoMgd dato = new DatoMgd();
            dato.tipo = (_codici[e.RowIndex] as DatoMgd).intero;
            // The stored entry's tipo picks the parse: 3 as double, 2 and 6 as int, 4 as string.
            // Other types send only the code. A parse failure cancels the edit and the cell
            // returns to its old value.
            switch ((_codici[e.RowIndex] as DatoMgd).tipo)
            {
                case 3:
                    if (double.TryParse((string)e.FormattedValue, out dato.reale) == false)
                    {
                        _grid.CancelEdit();
                        return;
                    }
                    break;
                case 2:
                case 6:
                    if (int.TryParse((string)e.FormattedValue, out dato.intero) == false)
                    {
                        _grid.CancelEdit();
                        return;
                    }
                    break;
                case 4:
                    
                    dato.stringa = (string)e.FormattedValue;
                    break;
                default:
                    break;
            }

            // setDato's returned status decides whether the object accepted the value; without
            // READWRITE the edit is cancelled.
            int stato = _cdObj.setDato(dato);
            if (hasBit(stato, DatoMgd.RES.READWRITE) == false)
            {
                _grid.CancelEdit();
                return;
            }
            
            if(cella.GetType() == typeof(DataGridViewComboBoxCell))
            {
                DataGridViewComboBoxCell cmb = (DataGridViewComboBoxCell)cella;
                //inserisce un valore editabile
                if (!cmb.Items.Contains(e.FormattedValue) && cmb.Tag != null)
                {
                    cmb.Items.Add(e.FormattedValue);
                    
                    cmb.Value = e.FormattedValue;
                    DataGridViewComboBoxCellEditData dataEdit = (DataGridViewComboBoxCellEditData)cmb.Tag;
                    dataEdit._editData = e.FormattedValue;

                }


            }

            
        }

        /// <summary>
        /// Checkbox clicks are sent at once: the opposite of the current value goes to setDato, and
        /// the cell changes only if the returned status has READWRITE. A negative row index means a
        /// header click and is ignored.
        /// </summary>
        private void _grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //modifica l'attivazione in caso di _grid.editmode == onclick 
            
                if (e.RowIndex < 0) return;
                if (_grid.ReadOnly) return;
                DataGridViewCell cella = (DataGridViewCell)_grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cella is DataGridViewCheckBoxCell)
                {
                    DatoMgd d = new DatoMgd();
                    d.tipo = (_codici[e.RowIndex] as DatoMgd).intero;
                    // The cast needs a bool Value; caricaGrid sets one on every checkbox cell from
                    // dato.booleano.
                    d.booleano = !((bool)cella.Value);
                    int stato = _cdObj.setDato(d);
                    if (hasBit(stato, DatoMgd.RES.READWRITE))
                    {
                        cella.Value = d.booleano;
                    }
                }
            
        }
        /// <summary>
        /// Traffic-light bitmaps keyed by colour name, created on first use by caricaGrid.
        /// </summary>
        Dictionary<string, Bitmap> _semaforo;
        private void creaSemaforo()
        {
            _semaforo = new Dictionary<string, Bitmap>();

            System.IO.Stream myStream = null;
            

            // Each colour is built from an image embedded in this control's assembly.
            myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.yellow.bmp");
            _semaforo.Add("yellow", new Bitmap(myStream));

            myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.red.bmp");
            _semaforo.Add("red", new Bitmap(myStream));

            myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.green.bmp");
            _semaforo.Add("green", new Bitmap(myStream));

            myStream = this.GetType().Assembly.GetManifestResourceStream("Quatania.GenericForms.grey.bmp");
            _semaforo.Add("grey", new Bitmap(myStream));

        }
        /// <summary>
        /// LIMITE and SCONSIGLIATO share yellow. Any other value returns null. The dictionary must
        /// already exist, which caricaGrid makes sure of.
        /// </summary>
        private Bitmap getBitmapSemaforo(Norma.VerificaMgd.TIPO_RISULTATO res)
        {
            switch (res)
            {
                case Norma.VerificaMgd.TIPO_RISULTATO.SCONOSCIUTO:
                    return _semaforo["grey"];
                case Norma.VerificaMgd.TIPO_RISULTATO.NO: 
                    return _semaforo["red"];
                case Norma.VerificaMgd.TIPO_RISULTATO.OK: 
                    return _semaforo["green"];
                case Norma.VerificaMgd.TIPO_RISULTATO.LIMITE: 
                case Norma.VerificaMgd.TIPO_RISULTATO.SCONSIGLIATO: 
                    return _semaforo["yellow"];
                default:
                    return null;
            }
        }
        /// <summary>
        /// Its presence as a combo cell's Tag marks the cell as editable; _editData holds a typed
        /// value waiting to be applied.
        /// </summary>
        private class DataGridViewComboBoxCellEditData
        {
            public object _editData;
            public DataGridViewComboBoxCellEditData()
            {
            }
        }

        private void _grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Checks the current cell's type, then the validated cell's tag. A waiting value is
            // applied once and then cleared, so later validations don't apply it again.
            if (_grid.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
            {
                DataGridViewCell cell = (DataGridViewCell)(_grid.Rows[e.RowIndex].Cells[e.ColumnIndex]);
                if (cell.Tag != null)
                {
                    DataGridViewComboBoxCellEditData e2 = (DataGridViewComboBoxCellEditData)cell.Tag;
                    if (e2._editData != null)
                    {
                        cell.Value = e2._editData;
                        e2._editData = null;
                    }
                }
            }
        }
    }
}
