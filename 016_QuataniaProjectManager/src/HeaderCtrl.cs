/*
 * Header strip placed above each palette control, holding a combo of selection-set entries and a
 * lock button that mirror state stored on the shared PropertyPaletteSet rather than in this
 * control. Picking an entry writes the shared combo index and raises OnComboChanged with the
 * control's Name, which PropertyPaletteSet uses as the key to refresh the matching palette.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quatania.ProjectManager
{
    public class HeaderCtrl : UserControl
    {
        #region delegates
        public delegate void ComboChangedEventHandler(string paletteName);
        #endregion
        #region events
        public event ComboChangedEventHandler OnComboChanged;
        #endregion
        #region variabili private
        private IContainer components;
        private ComboBox comboBoxSelezione;
        private Button buttonLock;
        private int _paletteIndex;
        #endregion
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBoxSelezione = new System.Windows.Forms.ComboBox();
            this.buttonLock = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxSelezione
            // 
            this.comboBoxSelezione.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxSelezione.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelezione.FormattingEnabled = true;
            this.comboBoxSelezione.Location = new System.Drawing.Point(3, 4);
            this.comboBoxSelezione.Name = "comboBoxSelezione";
            this.comboBoxSelezione.Size = new System.Drawing.Size(196, 21);
            this.comboBoxSelezione.TabIndex = 1;
            this.comboBoxSelezione.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelezione_SelectedIndexChanged);
            // 
            // buttonLock
            // 
            this.buttonLock.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLock.AutoSize = true;
            this.buttonLock.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.buttonLock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLock.Location = new System.Drawing.Point(205, 3);
            this.buttonLock.Name = "buttonLock";
            this.buttonLock.Size = new System.Drawing.Size(22, 22);
            this.buttonLock.TabIndex = 2;
            this.buttonLock.UseVisualStyleBackColor = true;
            this.buttonLock.Click += new System.EventHandler(this.buttonLock_Click);
            // 
            // HeaderCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonLock);
            this.Controls.Add(this.comboBoxSelezione);
            this.Name = "HeaderCtrl";
            this.Size = new System.Drawing.Size(230, 30);
            this.SizeChanged += new System.EventHandler(this.HeaderCtrl_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region public mehods
        public HeaderCtrl(int paletteIndex)
        {
            InitializeComponent();
            _paletteIndex = paletteIndex;
        }
        public int caricaComboSelezione(ArrayList insiemeDiSelezione, int currIndex)
        {
            comboBoxSelezione.Items.Clear();
            foreach (string s in insiemeDiSelezione)
            {
                comboBoxSelezione.Items.Add(s);
            }
            // Out-of-range indexes, including -1, leave the freshly cleared combo unselected;
            // setting a valid one raises SelectedIndexChanged.
            if (currIndex >= 0 && currIndex < comboBoxSelezione.Items.Count)
            {
                comboBoxSelezione.SelectedIndex = currIndex;
            }
            return 1;
        }
        public void setComboSelezioneIndex(int index)
        {
            comboBoxSelezione.SelectedIndex = index;
        }
        public void setLock(bool locked)
        {
            // Lock state lives on the shared palette set, so locking one header locks every
            // palette; the value is read back to pick the icon.
            CDProjectManager.getPropertyPaletteSet().Locked = locked;
            if (CDProjectManager.getPropertyPaletteSet().Locked)
            {
                comboBoxSelezione.Enabled = false;
                buttonLock.Image = Properties.Resources.lockClose.ToBitmap();
            }
            else
            {
                comboBoxSelezione.Enabled = true;
                buttonLock.Image = Properties.Resources.lockOpen.ToBitmap();
            }
        }
        #endregion
        #region Delegates
        private void comboBoxSelezione_SelectedIndexChanged(object sender, EventArgs e)
        {
            CDProjectManager.getPropertyPaletteSet().ComboIndex = comboBoxSelezione.SelectedIndex;
            OnComboChanged(Name);
        }
        private void buttonLock_Click(object sender, EventArgs e)
        {
            setLock(!(CDProjectManager.getPropertyPaletteSet().Locked));
        }
        #endregion
        private void HeaderCtrl_SizeChanged(object sender, EventArgs e)
        {
            // With default margins of 3, a width of 230 minus left 3, button 22, margin 3 and
            // button margins 6 gives 196, which puts the button at 199+3+3 = 205, the designer
            // values.
            comboBoxSelezione.Width = ClientSize.Width - comboBoxSelezione.Left - buttonLock.Width - comboBoxSelezione.Margin.Right - buttonLock.Margin.Horizontal;
            buttonLock.Left = comboBoxSelezione.Right + comboBoxSelezione.Margin.Right + buttonLock.Margin.Left;
        }
    }
}
