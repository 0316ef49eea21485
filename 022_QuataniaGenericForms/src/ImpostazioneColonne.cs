/*
 * This file lets the user reorder a grid's column list and, in CHECK mode, tick which columns are
 * shown. The constructor copies each DatoMgd into colonne and puts its stringa in the list box, so
 * colonne and the list items share indexes. sposta swaps entries in both at once. The list box is
 * a CheckedListBox only for CHECK. setNewParameters casts it as one for CHECK, so it must get the
 * same tipo the constructor got.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.CDTranslatorMgd;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Column setup dialog over a grid's list of visible columns. The user moves columns up and
    /// down; with TIPO.CHECK the list holds every column and a check (the entry's booleano) says
    /// whether it is shown. The dialog works on copies; setNewParameters writes the result back.
    /// </summary>
    public class ImpostazioneColonne : Form
    {
        public enum TIPO
        {
            DATA,
            CHECK
        }

        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("genericforms.dll");
        private ArrayList colonne = new ArrayList();
        private bool buttonOkPressed = false;
        private ListBox listBoxColonne;
        private Button buttonSu;
        private Button buttonGiu;
        private Button buttonOk;
        private Button buttonAnnulla;

        public bool ButtonOkPressed
        {
            get { return buttonOkPressed; }
        }

        public ImpostazioneColonne(ArrayList colonneVisual, IParametri parametri, TIPO tipo)
        {
            InitializeComponent(tipo);
            Text = _diz.TrMsg(Text);
            buttonSu.Text = _diz.TrMsg(buttonSu.Text);
            buttonGiu.Text = _diz.TrMsg(buttonGiu.Text);
            buttonAnnulla.Text = _diz.TrMsg(buttonAnnulla.Text);
            foreach (DatoMgd d in colonneVisual)
            {
                // The dialog works on copies, so the caller's entries stay untouched until
                // setNewParameters; closing with Annulla leaves them as they were.
                DatoMgd copia = d.getCopia();
                colonne.Add(copia);
                listBoxColonne.Items.Add(copia.stringa);
                // Items.Count - 1 is the index of the item just added, so each check matches its
                // entry.
                if (tipo == TIPO.CHECK)
                    ((CheckedListBox)listBoxColonne).SetItemChecked(listBoxColonne.Items.Count - 1, copia.booleano);
            }
        }

        /// <summary>
        /// Copies the dialog's order (and, for CHECK, the checks) into colonneVisual and parametri,
        /// entry by entry through setDatoAt. Returns true when any entry changed.
        /// </summary>
        public bool setNewParameters(ArrayList colonneVisual, IParametri parametri, TIPO tipo)
        {
            bool cambiato = false;
            // The loop stops at the shorter of the two lists, so extra entries on either side are
            // ignored.
            for (int i = 0; i < colonne.Count && i < colonneVisual.Count; i++)
            {
                DatoMgd nuovo = (DatoMgd)colonne[i];
                if (tipo == TIPO.CHECK)
                    nuovo.booleano = ((CheckedListBox)listBoxColonne).GetItemChecked(i);
                DatoMgd vecchio = (DatoMgd)colonneVisual[i];
                // Only entries whose intero, stringa or booleano differ are replaced. For example,
                // swapping entries 0 and 1 rewrites both slots, while an untouched entry 2 is not
                // written.
                if (nuovo.intero != vecchio.intero || nuovo.stringa != vecchio.stringa || nuovo.booleano != vecchio.booleano)
                {
                    colonneVisual[i] = nuovo;
                    // With a null parametri, only colonneVisual is updated.
                    if (parametri != null) parametri.setDatoAt(i, nuovo);
                    cambiato = true;
                }
            }
            return cambiato;
        }

        private void sposta(int verso)
        {
            int i = listBoxColonne.SelectedIndex;
            int j = i + verso;
            // With no selection (-1) or a move past either end, nothing happens. For example, Su
            // on the first row gives j = -1 and returns.
            if (i < 0 || j < 0 || j >= colonne.Count) return;
            object dato = colonne[i];
            colonne[i] = colonne[j];
            colonne[j] = dato;
            // The check state has to be read before RemoveAt, because removing the item drops it.
            bool check = false;
            CheckedListBox checkList = listBoxColonne as CheckedListBox;
            if (checkList != null) check = checkList.GetItemChecked(i);
            listBoxColonne.Items.RemoveAt(i);
            // After the swap, colonne[j] holds the moved entry, so its text is put back at j.
            listBoxColonne.Items.Insert(j, ((DatoMgd)colonne[j]).stringa);
            if (checkList != null) checkList.SetItemChecked(j, check);
            // Reselecting the moved entry lets repeated Su or Giù presses keep moving it.
            listBoxColonne.SelectedIndex = j;
        }

        private void buttonSu_Click(object sender, EventArgs e)
        {
            sposta(-1);
        }

        private void buttonGiu_Click(object sender, EventArgs e)
        {
            sposta(1);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The form closes through buttonOk's DialogResult; this flag only records that OK was
            // the way it closed.
            buttonOkPressed = true;
        }

        private void InitializeComponent(TIPO tipo)
        {
            this.listBoxColonne = tipo == TIPO.CHECK ? new CheckedListBox() : new ListBox();
            this.buttonSu = new System.Windows.Forms.Button();
            this.buttonGiu = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAnnulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxColonne
            // 
            if (tipo == TIPO.CHECK) ((CheckedListBox)this.listBoxColonne).CheckOnClick = true;
            this.listBoxColonne.Location = new System.Drawing.Point(8, 8);
            this.listBoxColonne.Name = "listBoxColonne";
            this.listBoxColonne.Size = new System.Drawing.Size(200, 212);
            this.listBoxColonne.TabIndex = 0;
            // 
            // buttonSu
            // 
            this.buttonSu.Location = new System.Drawing.Point(216, 8);
            this.buttonSu.Name = "buttonSu";
            this.buttonSu.Size = new System.Drawing.Size(75, 23);
            this.buttonSu.TabIndex = 1;
            this.buttonSu.Text = "Su";
            this.buttonSu.Click += new System.EventHandler(this.buttonSu_Click);
            // 
            // buttonGiu
            // 
            this.buttonGiu.Location = new System.Drawing.Point(216, 37);
            this.buttonGiu.Name = "buttonGiu";
            this.buttonGiu.Size = new System.Drawing.Size(75, 23);
            this.buttonGiu.TabIndex = 2;
            this.buttonGiu.Text = "Giù";
            this.buttonGiu.Click += new System.EventHandler(this.buttonGiu_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(216, 168);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAnnulla
            // 
            this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnnulla.Location = new System.Drawing.Point(216, 197);
            this.buttonAnnulla.Name = "buttonAnnulla";
            this.buttonAnnulla.Size = new System.Drawing.Size(75, 23);
            this.buttonAnnulla.TabIndex = 4;
            this.buttonAnnulla.Text = "Annulla";
            // 
            // ImpostazioneColonne
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonAnnulla;
            this.ClientSize = new System.Drawing.Size(299, 228);
            this.Controls.Add(this.listBoxColonne);
            this.Controls.Add(this.buttonSu);
            this.Controls.Add(this.buttonGiu);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonAnnulla);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImpostazioneColonne";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Impostazione colonne";
            this.ResumeLayout(false);
        }
    }
}
