/*
 * Offers one polyline name, chosen from a preset list or typed, and turns it into the X law text.
 * Every text change is trimmed and then reported through LeggeChanged with the text from
 * getStringa. XYControl shows this panel as the horizontal part of its law.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
    /// <summary>
    /// Summary description for XControl.
    /// </summary>
    public class XControl : System.Windows.Forms.UserControl,ILeggeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pictureBoxX;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The drop-down style is left at the editable default, so names outside the preset list
        /// can be typed.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxPolilinea;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxX = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxPolilinea = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxX)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxX
            // 
            this.pictureBoxX.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxX.Image = global::Quatania.SezioniParametriche.Properties.Resources.XBitmap;
            this.pictureBoxX.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxX.Name = "pictureBoxX";
            this.pictureBoxX.Size = new System.Drawing.Size(300, 195);
            this.pictureBoxX.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxX.TabIndex = 0;
            this.pictureBoxX.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.label1.Location = new System.Drawing.Point(166, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Nome Polilinea:";
            // 
            // comboBoxPolilinea
            // 
            this.comboBoxPolilinea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.comboBoxPolilinea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxPolilinea.FormattingEnabled = true;
            this.comboBoxPolilinea.Items.AddRange(new object[] {
            "CDX",
            "CSX",
            "ADX",
            "ASX",
            "BDX",
            "BSX",
            "CIDX",
            "CISX",
            "AEDX",
            "AESX",
            "AISX",
            "AIDX",
            "BIDX",
            "BISX",
            "MDX",
            "MSX"});
            this.comboBoxPolilinea.Location = new System.Drawing.Point(169, 135);
            this.comboBoxPolilinea.Name = "comboBoxPolilinea";
            this.comboBoxPolilinea.Size = new System.Drawing.Size(90, 21);
            this.comboBoxPolilinea.TabIndex = 0;
            this.comboBoxPolilinea.TextChanged += new System.EventHandler(this.comboBoxPolilinea_TextChanged);
            // 
            // XControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxPolilinea);
            this.Controls.Add(this.pictureBoxX);
            this.Name = "XControl";
            this.Size = new System.Drawing.Size(300, 195);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        /// <summary>
        /// This builds the X rule panel: one polyline name, which becomes the string X(name).
        /// </summary>
        public XControl()
        {
            InitializeComponent();
            // This runs after InitializeComponent because the designer caption of label1 is the
            // key looked up in the dictionary.
            traduciStringhe();
        }
        
        private void traduciStringhe()
        {
            IDizionarioMgd dizionario=IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
            this.label1.Text=dizionario.TrMsg(this.label1.Text);
        }

        private void comboBoxVertice_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if(e.Data.GetDataPresent(DataFormats.StringFormat))
                e.Effect=DragDropEffects.Copy;
            else 
                e.Effect=DragDropEffects.None;
        }
        private void comboBoxVertice_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string text=(string)e.Data.GetData(DataFormats.StringFormat);
        }

       #region ILeggeControl Members

        public event LeggeControlEventHandler LeggeChanged;

        private void OnLeggeChanged()
        {
            // The text is built even when nobody listens; the event is raised only if a handler is
            // attached.
            LeggeControlEventArgs args=new LeggeControlEventArgs(this.getStringa());
            if(LeggeChanged!=null)
            {
                LeggeChanged(this,args);
            }
        }

        public string getStringa()
        {
            // "CDX" gives X(CDX), and empty text gives X().
            string returnValue="X("+this.comboBoxPolilinea.Text+")";
            return returnValue;
        }

        private void comboBoxPolilinea_TextChanged(object sender, System.EventArgs e)
        {
            // When trimming changes the text, the assignment re-raises TextChanged and this
            // handler runs again with nothing left to trim. The event therefore goes out twice
            // with the same trimmed name.
            this.comboBoxPolilinea.Text=this.comboBoxPolilinea.Text.Trim();
            OnLeggeChanged();
        }
        #endregion

    }
}
