/*
 * Shows seven pairs of left and right values of a norm in a three-column grid and writes edits
 * back to the norm. aggiorna stores the norm and the read-only mask, then calls AggiornaRiga once
 * per pair. AggiornaRiga reads both codes, fills or reuses one row and stores each code in its
 * cell's Tag. CellValidating and CellEndEdit use that Tag to parse codes 103 and 104 as integers
 * and all others as reals. After a successful setDato the grid is refreshed and PiattaformaChanged
 * is raised; isChanged keeps an unchanged edit from writing.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using Quatania.CDGeomMgd;

using Quatania.CDTranslatorMgd;
using Quatania.CDGeomMgd.Norma;

namespace Quatania.PaletteNormativaTracciato
{
    /**
     * Pannello che gestisce la lista dei dati della norma di una piattaforma
     */
    public class PiattaformaPanel : UserControl
    {
        /// <summary>
        /// Stored by aggiorna; the edit handlers write to it, so aggiorna must run before any edit.
        /// </summary>
        private INormaMgd norma;
        
        private bool isChanged;
        /// <summary>
        /// Mask kept so the refresh after a successful write applies the same cell locks.
        /// </summary>
        private int _readOnlyDato;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridViewPiattaforma;
        private DataGridViewTextBoxColumn Descrizione;
        private DataGridViewTextBoxColumn Sx;
        private DataGridViewTextBoxColumn Dx;
        
        IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");
 
        /// <summary>
        /// datiReadOnly locks the whole grid; cell locks from the mask are set in AggiornaRiga.
        /// </summary>
        public PiattaformaPanel(bool datiReadOnly)
        {
            InitializeComponent();

            this.dataGridViewPiattaforma.ReadOnly = datiReadOnly;
            this.dataGridViewPiattaforma.Rows.Clear();
            this.traduciStringhe();
        }

        private void traduciStringhe()
        {
            // Column headers hold dictionary keys, which are replaced by their translation once,
            // in the constructor.
            Descrizione.HeaderText = diz.TrMsg(Descrizione.HeaderText);
            Sx.HeaderText = diz.TrMsg(Sx.HeaderText);
            Dx.HeaderText = diz.TrMsg(Dx.HeaderText);
        }

        /**
         * Aggiorna la griglia dei dati della norma, nel caso in cui la piattaforma sia stata modificata
         */
        public int aggiorna(INormaMgd normaPiattaforma, int readOnlyDato)
        {
            this._readOnlyDato = readOnlyDato;
            this.norma = normaPiattaforma;

            int campoSx = 0;
            int campoDx = 0;
            string descTemp = "";
            // index is the next row to fill. AggiornaRiga advances it, so the order of the calls
            // below sets the row order.
            int index = 0;

            // Distanza tracciato da asse di rotazione
            descTemp = "Distanza tracciato asse rotazione";
            campoSx = 1012;
            campoDx = 1013;
            AggiornaRiga(campoSx, campoDx, descTemp, ref index);

            // Banchina interna
            descTemp = "Banchina interna";
            campoSx = 1018;
            campoDx = 1017;
            AggiornaRiga(campoSx, campoDx, descTemp, ref index);

            // Distanza da asse rotazione ciglio interno
            descTemp = "Distanza asse rot. ciglio interno";
            campoSx = 1010;
            campoDx = 1011;
            AggiornaRiga(campoSx, campoDx, descTemp, ref index);

            // Distanza da asse rotazione ciglio esterno
            descTemp = "Distanza asse rot. ciglio esterno";
            campoSx = 1008;
            campoDx = 1009;
            AggiornaRiga(campoSx, campoDx, descTemp, ref index);

            // Banchina esterna
            descTemp = "Banchina esterna";
            campoSx = 1016;
            campoDx = 1015;
            AggiornaRiga(campoSx, campoDx, descTemp, ref index);

            // Marciapiede
            descTemp = "Marciapiede";
            campoSx = 1020;
            campoDx = 1019;
            AggiornaRiga(campoSx, campoDx, descTemp, ref index);

            // The last row carries codes 103 and 104, the only codes validated and written as
            // integers.
            campoSx = 103;
            campoDx = 104;
            AggiornaRiga(campoSx, campoDx, "N. corsie", ref index);
            // SetValues raises CellValueChanged; a refresh is not a user edit.
            isChanged = false;

            return 1;
        }

        /**
         * Aggiorna una riga del dataGrid.
         * codSx è il codice tabella della norma per la parte sinistra
         * codDx è il codice tabella della norma per la parte destra
         * desctemp è la chiave di dizionario da tradurre nella descrizione
         */
        private void AggiornaRiga(int codSx, int codDx, string descTemp, ref int index)
        {
            DatoMgd campoSx = new DatoMgd();
            DatoMgd campoDx = new DatoMgd();
            DatoMgd.RES resSx;
            DatoMgd.RES resDx;
            string strDescrizione = diz.TrMsg(descTemp);            

            resSx = (DatoMgd.RES)norma.getDato(codSx, campoSx);
            String descrUMSx = norma.getDescrizioneDato(codSx, 5);
            String sugSx = norma.getDescrizioneDato(codSx, 0);
            
            resDx = (DatoMgd.RES)norma.getDato(codDx, campoDx);
            String descrUMDx = norma.getDescrizioneDato(codDx, 5);
            String sugDx = norma.getDescrizioneDato(codDx, 0);

            // A row is added only when index is past the last row. On an empty grid, index 0
            // exceeds -1 and a row is added; a later refresh finds seven rows and reuses them in
            // place.
            if (index > this.dataGridViewPiattaforma.Rows.Count - 1)
            {
                index = this.dataGridViewPiattaforma.Rows.Add();
            }

            // Both value cells show the text getDescrizioneDato returns with kind 5, not the
            // DatoMgd values read above.
            String[] riga = new String[3];
            riga[0] = strDescrizione;
            riga[1] = descrUMSx;
            riga[2] = descrUMDx;
            this.dataGridViewPiattaforma.Rows[index].SetValues(riga);

            // Il campo sinistro è editabile o meno
            this.dataGridViewPiattaforma["Sx", index].ToolTipText = sugSx;
            // The code stored in Tag is what the validation and end-edit handlers read to know
            // which norm field a cell edits.
            this.dataGridViewPiattaforma["Sx", index].Tag = codSx;
            // A cell is locked when its result flags share any bit with the read-only mask, for
            // example mask 4 and result 6 give 4, which is above zero. The lock is recomputed on
            // every refresh, so a cell that is no longer masked becomes editable again.
            this.dataGridViewPiattaforma["Sx", index].ReadOnly = ((int)resSx & _readOnlyDato) > 0;

            // Il campo destro è editabile o meno
            this.dataGridViewPiattaforma["Dx", index].ToolTipText = sugDx;
            this.dataGridViewPiattaforma["Dx", index].Tag = codDx;
            this.dataGridViewPiattaforma["Dx", index].ReadOnly = ((int)resDx & _readOnlyDato) > 0;

            index += 1;
        }

        private void dataGridViewPiattaforma_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            double reale = 0.0;
            int intero = 0;
            String stringaNuova = (String)e.FormattedValue;
            DataGridViewCell cell = this.dataGridViewPiattaforma[e.ColumnIndex, e.RowIndex];
            // Cells of the Descrizione column carry no Tag and are not checked.
            if (cell.Tag == null)
            {
                return;
            }
                
            int tipo = (int)cell.Tag;
            switch (tipo)
            {
                // Codes 103 and 104 must be integers. Every other code must parse as a real with
                // '.' as the decimal separator, for example "3.75". Otherwise the edit is
                // cancelled and the cell keeps its value.
                case 103:
                case 104:
                    if (!Int32.TryParse(stringaNuova, out intero))
                    {
                        dataGridViewPiattaforma.CancelEdit();
                        return;
                    }
                    break;

                default:
                    CultureInfo cultVal = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                    cultVal.NumberFormat.NumberDecimalSeparator = ".";
                    if (!Double.TryParse(stringaNuova, NumberStyles.Float | NumberStyles.AllowThousands, cultVal, out reale))
                    {
                        dataGridViewPiattaforma.CancelEdit();
                    }
                    break;
            }
        }

        private void dataGridViewPiattaforma_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Leaving a cell whose value did not change writes nothing.
            if (!isChanged)
            {
                return;
            }
            isChanged = false;

            // Se si passa con Alt-tab, ad un altro programma, si perde l'impostazione locale e il
            // valore torna ad essere con la virgola, mentre noi piano piano. Quindi ogni volta lo reimposto
            CultureInfo cult = null;
            if (!(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator).Equals("."))
            {
                cult = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                cult.NumberFormat.NumberDecimalSeparator = ".";
                Thread.CurrentThread.CurrentCulture = cult;
            }

            DatoMgd dato = new DatoMgd();
            DataGridViewCell cell = this.dataGridViewPiattaforma[e.ColumnIndex, e.RowIndex];
            // The code comes from the Tag set by AggiornaRiga, which picks the field that receives
            // the new value.
            dato.tipo = (int)cell.Tag;
            
            String stringaNuovoValore = (String)cell.Value;
            switch (dato.tipo)
            {
                case 103:
                case 104:
                    dato.intero = Convert.ToInt32(stringaNuovoValore);
                    break;

                default:
                    dato.reale = Convert.ToDouble(stringaNuovoValore);
                    break;
            }

            // Bit 1 of the result marks a successful write; on any other result the grid is not
            // refreshed and no event is raised.
            int res = norma.setDato(dato, 1);
            if ((res & 1) == 1)
            {
                // The grid is reread from the norm before listeners hear of the change, so they
                // see the values and locks the norm now reports.
                aggiorna(norma, _readOnlyDato);
                DatoEventArgs args = new DatoEventArgs(dato);
                // The event is raised only when a listener has subscribed.
                if (PiattaformaChanged != null)
                {
                    PiattaformaChanged(this, args);
                }
            }
        }

        private void dataGridViewPiattaforma_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only marks the change; CellEndEdit does the write.
            isChanged = true;
        }

        // Must be a public delegate because it’s an exported member
        public delegate void DatoChangedEventHandler(object sender, DatoEventArgs args);

        // Must be a public event because it's an exported member
        public event DatoChangedEventHandler PiattaformaChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column names Sx and Dx are the keys AggiornaRiga uses in the grid indexer, so
        /// renaming a column here breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewPiattaforma = new System.Windows.Forms.DataGridView();
            this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Dx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPiattaforma)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPiattaforma
            // 
            this.dataGridViewPiattaforma.AllowUserToAddRows = false;
            this.dataGridViewPiattaforma.AllowUserToDeleteRows = false;
            this.dataGridViewPiattaforma.AllowUserToResizeRows = false;
            this.dataGridViewPiattaforma.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewPiattaforma.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPiattaforma.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Descrizione,
            this.Sx,
            this.Dx});
            this.dataGridViewPiattaforma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPiattaforma.EnableHeadersVisualStyles = false;
            this.dataGridViewPiattaforma.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewPiattaforma.Name = "dataGridViewPiattaforma";
            this.dataGridViewPiattaforma.RowHeadersVisible = false;
            this.dataGridViewPiattaforma.Size = new System.Drawing.Size(303, 152);
            this.dataGridViewPiattaforma.TabIndex = 1;
            this.dataGridViewPiattaforma.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPiattaforma_CellValueChanged);
            this.dataGridViewPiattaforma.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewPiattaforma_CellValidating);
            this.dataGridViewPiattaforma.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPiattaforma_CellEndEdit);
            // 
            // Descrizione
            // 
            this.Descrizione.FillWeight = 158.3821F;
            this.Descrizione.HeaderText = "Descrizione";
            this.Descrizione.Name = "Descrizione";
            this.Descrizione.ReadOnly = true;
            this.Descrizione.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Sx
            // 
            this.Sx.FillWeight = 50F;
            this.Sx.HeaderText = "Sx";
            this.Sx.MinimumWidth = 10;
            this.Sx.Name = "Sx";
            this.Sx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Dx
            // 
            this.Dx.FillWeight = 50F;
            this.Dx.HeaderText = "Dx";
            this.Dx.MinimumWidth = 10;
            this.Dx.Name = "Dx";
            this.Dx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PiattaformaPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dataGridViewPiattaforma);
            this.Name = "PiattaformaPanel";
            this.Size = new System.Drawing.Size(303, 152);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPiattaforma)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
