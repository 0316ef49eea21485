/*
 * Shows a platform's general data in a two-column grid of description and value, reading it from
 * the platform iterator and writing user edits back to it. aggiorna must run before any edit. It
 * stores the platform, asks it for three pairs of bounds and fills the grid with one row per
 * accepted data code, recording each code in tipiDato at the same position as its row.
 * CellValueChanged sets isChanged, CellValidating rejects text that does not parse for the code's
 * range, and CellEndEdit converts the text and calls setDato. Checkbox rows are written on click
 * instead. A successful write raises OnDatiGeneraliChanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using Quatania.CDGeomMgd;
using Quatania.CDTranslatorMgd;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Tracciato;

namespace Quatania.PaletteNormativaTracciato
{
	/**
	 * Pannello che gestisce la lista dei dati della norma di una piattaforma
	 */
	public partial class DatiGeneraliPanel : UserControl
	{
        // Must be a public delegate because it’s an exported member
        public delegate void DatoChangedEventHandler(object sender, DatoEventArgs args);

        // Must be a public event because it's an exported member
        public event DatoChangedEventHandler OnDatiGeneraliChanged;

        /// <summary>
        /// Platform stored by aggiorna; every grid handler reads or writes through it, so they rely
        /// on aggiorna having run first.
        /// </summary>
        private IPiattaformaIterator_0810 piatt;

        /// <summary>
        /// Bounds read in aggiorna, one pair each for the string, integer and real ranges. The edit
        /// handlers compare a row's code against them to pick which DatoMgd field gets the new
        /// value.
        /// </summary>
        private int datoMinStr;
        private int datoMaxStr;
        private int datoMinInt;
        private int datoMaxInt;
        private int datoMinReale;
        private int datoMaxReale;
        /// <summary>
        /// Set when a cell value changes and cleared after loading and in CellEndEdit, so ending an
        /// edit without a change does not call setDato.
        /// </summary>
        private bool isChanged;
        
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");
        /// <summary>
        /// Code of each row, in row order: entry i belongs to grid row i, because the grid and this
        /// list are cleared together and filled in the same loop.
        /// </summary>
        private ArrayList tipiDato = new ArrayList();

        /// <summary>
        /// datiReadOnly locks the whole grid; per-row locks come later from the mask passed to
        /// aggiorna.
        /// </summary>
        public DatiGeneraliPanel(bool datiReadOnly)
        {
            this.InitializeComponent();

            this.dataGridViewGenerali.ReadOnly = datiReadOnly;

            traduciStringhe();
        }

        private void traduciStringhe()
        {
            Descrizione.HeaderText = _diz.TrMsg(Descrizione.HeaderText);
            Valore.HeaderText = _diz.TrMsg(Valore.HeaderText);
        }

        /**
         * Aggiorna i dati generali di una piattaforma
         */
        public int aggiorna(IPiattaformaIterator_0810 piattaforma, int readOnlyDato)
        {
            piatt = piattaforma;
            dataGridViewGenerali.Rows.Clear();
            tipiDato.Clear();

            // One DatoMgd is reused as a query: setting tipo to a negative code and calling
            // getDato leaves the answer in intero. Each pair of bounds is read just before its
            // range is loaded, so string rows come first, then integer rows, then real rows.
            DatoMgd tagliMin = new DatoMgd();
            tagliMin.tipo = -1000;
            piatt.getDato(tagliMin);
            datoMinStr = tagliMin.intero;

            tagliMin.tipo = -999;
            piatt.getDato(tagliMin);
            datoMaxStr = tagliMin.intero;

            caricaDatiGriglia(datoMinStr, datoMaxStr, readOnlyDato);

            tagliMin.tipo = -998;
            piatt.getDato(tagliMin);
            datoMinInt = tagliMin.intero;

            tagliMin.tipo = -997;
            piatt.getDato(tagliMin);
            datoMaxInt = tagliMin.intero;

            caricaDatiGriglia(datoMinInt, datoMaxInt, readOnlyDato);

            tagliMin.tipo = -996;
            piatt.getDato(tagliMin);
            datoMinReale = tagliMin.intero;

            tagliMin.tipo = -995;
            piatt.getDato(tagliMin);
            datoMaxReale = tagliMin.intero;

            caricaDatiGriglia(datoMinReale, datoMaxReale, readOnlyDato);

            return 1;
        }

        private void caricaDatiGriglia(int datoMin, int datoMax, int readOnlyDato)
        {
            //Aggiungi dati griglia
            int indiceRiga = 0;
            // The upper bound is exclusive: with datoMin 10 and datoMax 13 the codes tried are 10,
            // 11 and 12.
            for (int dato = datoMin; dato < datoMax; dato++)
            {
                DatoMgd info = new DatoMgd();
                info.tipo = dato;
                DatoMgd.RES res = (DatoMgd.RES)piatt.getDato(info);
                // A code becomes a row only when its result has bit 32 set, and code 21200 is
                // skipped whatever its result.
                if (info.tipo != 21200 && (((int)res & 32) == 32))
                {
                    string descrizione = piatt.getDescrizioneDato(dato, 1);
                    string descrizionebrev = piatt.getDescrizioneDato(dato, 4);
                    string unitaMisura = piatt.getDescrizioneDato(dato, 5);
                    string suggerimento = piatt.getDescrizioneDato(dato, 0);

                    #region Crea checkbox per campo su Norma 0810 -> parametro norma su piattaforma
                    // Bit 128 makes this a checkbox row whose tick comes from intero, where
                    // nonzero means checked. The row is built cell by cell because the Valore
                    // column itself holds text box cells.
                    if (((int)res & 128) == 128)
                    {
                        DataGridViewRow dataGridCheckBox = new DataGridViewRow();
                        DataGridViewTextBoxCell cellaDisattivata = new DataGridViewTextBoxCell();
                        DataGridViewCheckBoxCell CellaCheckBox = new DataGridViewCheckBoxCell();
                        CellaCheckBox.Value = Convert.ToBoolean(info.intero);
                        cellaDisattivata.Value = descrizione;
                        dataGridCheckBox.Cells.Add(cellaDisattivata);
                        dataGridCheckBox.Cells.Add(CellaCheckBox);
                        cellaDisattivata.ReadOnly = true;
                        indiceRiga = dataGridViewGenerali.Rows.Add(dataGridCheckBox);
                    }
                    #endregion
                    else
                    {
                        // Other rows put the text returned by getDescrizioneDato with kind 5 in
                        // the Valore column.
                        string[] riga = { descrizione, unitaMisura };
                        indiceRiga = dataGridViewGenerali.Rows.Add(riga);
                    }

                    DataGridViewCell cell = dataGridViewGenerali.Rows[indiceRiga].Cells[0];
                    cell.ToolTipText = suggerimento;

                    // Added only for rows that are shown, which keeps tipiDato aligned with the
                    // row indexes the handlers use.
                    tipiDato.Add(dato);

                    // The row is locked and greyed when its result shares any bit with
                    // readOnlyDato; for example mask 64 and result 96 give 64, which is above
                    // zero.
                    if (((int)res & readOnlyDato) > 0)
                    {
                        dataGridViewGenerali.Rows[indiceRiga].ReadOnly = true;
                        foreach (DataGridViewCell cellTemp in dataGridViewGenerali.Rows[indiceRiga].Cells)
                        {
                            cellTemp.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            // Reset after filling so that only later user edits count as changes.
            isChanged = false;
        }

        private void dataGridViewGenerali_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing is written when the value did not change during this edit.
            if (!isChanged)
            {
                return;
            }
            isChanged = false;

            // Se si passa con Alt-tab, ad un altro programma, si perde l'impostazione locale e il
            // valore torna ad essere con la virgola, mentre noi piano piano. Quindi ogni volta lo reimposto
            CultureInfo cult = null;
            // The thread culture itself is replaced, so the Convert calls below read '.' as the
            // decimal point and "2.5" becomes 2.5.
            if (!(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator).Equals("."))
            {
                cult = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                cult.NumberFormat.NumberDecimalSeparator = ".";
                Thread.CurrentThread.CurrentCulture = cult;
            }

            DatoMgd dato = new DatoMgd();
            dato.tipo = (int)tipiDato[e.RowIndex];
            // The value is read from the column named Valore, the name given to it in the
            // designer.
            DataGridViewCell cell = dataGridViewGenerali.Rows[e.RowIndex].Cells["Valore"];
            if (cell is DataGridViewTextBoxCell)
            {
                String stringaNuovoValore = (String)cell.Value;
                // The three ranges are checked in turn, and the matching one decides whether the
                // text is stored as stringa or converted to intero or reale.
                if (datoMinStr <= dato.tipo && dato.tipo <= datoMaxStr)
                {
                    dato.stringa = stringaNuovoValore;
                }
                if (datoMinInt <= dato.tipo && dato.tipo <= datoMaxInt)
                {
                    dato.intero = Convert.ToInt32(stringaNuovoValore);
                }
                if (datoMinReale <= dato.tipo && dato.tipo <= datoMaxReale)
                {
                    dato.reale = Convert.ToDouble(stringaNuovoValore);
                }

                // The change is reported to listeners only when bit 1 of the result is set.
                int res = piatt.setDato(dato, 1);
                if ((res & 1) == 1)
                {
                    DatoEventArgs args = new DatoEventArgs(dato);
                    OnDatiGeneraliChanged(this, args);
                }
            }
        }

        private void dataGridViewGenerali_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return; //intestazione di colonna
            }

            // Clicks on a locked grid or a locked row write nothing.
            if (dataGridViewGenerali.ReadOnly || dataGridViewGenerali.Rows[e.RowIndex].ReadOnly)
            {
                return;
            }

            DataGridViewCell cell = dataGridViewGenerali.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell is DataGridViewCheckBoxCell)
            {
                DatoMgd dato = new DatoMgd();
                dato.tipo = (int)tipiDato[e.RowIndex];
                // The value sent is the opposite of what the cell holds at the click: a checked
                // cell sends 0 and an unchecked one sends 1.
                if ((bool)cell.Value)
                {
                    dato.intero = 0;
                }
                else
                {
                    dato.intero = 1;
                }

                int res = piatt.setDato(dato, 1);
                if ((res & 1) == 1)
                {
                    DatoEventArgs args = new DatoEventArgs(dato);
                    OnDatiGeneraliChanged(this, args);
                }
            }
        }

        private void dataGridViewGenerali_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DatoMgd dato = new DatoMgd();
            dato.tipo = (int)tipiDato[e.RowIndex];
            DataGridViewCell cell = dataGridViewGenerali.Rows[e.RowIndex].Cells["Valore"];
            if (cell is DataGridViewTextBoxCell)
            {
                // Checks the text being committed, before it becomes the cell value.
                String stringaNuova = (String)e.FormattedValue;
                bool isGoodValue = true;
                if (datoMinStr <= dato.tipo && dato.tipo <= datoMaxStr)
                {
                    dato.stringa = stringaNuova;
                }

                // Integer codes accept only text that Int32.TryParse can read.
                if (datoMinInt <= dato.tipo && dato.tipo <= datoMaxInt)
                {
                    isGoodValue = Int32.TryParse(stringaNuova, out dato.intero);
                }

                if (datoMinReale <= dato.tipo && dato.tipo <= datoMaxReale)
                {
                    // Reals are parsed with a copy of the current culture whose decimal separator
                    // is '.', so the thread culture is left as it is.
                    CultureInfo cultVal = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                    cultVal.NumberFormat.NumberDecimalSeparator = ".";
                    isGoodValue = Double.TryParse(stringaNuova, NumberStyles.Float | NumberStyles.AllowThousands, cultVal, out dato.reale);
                }

                // Failed parsing cancels the edit, and the cell keeps its previous value.
                if (!isGoodValue)
                {
                    dataGridViewGenerali.CancelEdit();
                }
            }
        }

        private void dataGridViewGenerali_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only marks the change; the write happens in CellEndEdit.
            isChanged = true;
        }
    }
}
