/*
 * Combines a quote entry and a sopraelevazione choice into a "Y(...)" string while keeping a
 * second picture in step with the chosen side. The constructor selects "-", adds the project layer
 * read from DEFAULTSETTINGS.INI to the quote list and translates both labels. The sopraelevazione
 * box is wired to two handlers in order: the first shows, hides or mirrors the picture using
 * _selectedIndex, and the second raises LeggeChanged. Quote edits are trimmed and raise it as
 * well.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
    /// <summary>
    /// Summary description for YControl.
    /// </summary>
    public class YControl : System.Windows.Forms.UserControl, ILeggeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pictureBoxY;
        private System.Windows.Forms.PictureBox pictureBoxYH;
        public System.Windows.Forms.ComboBox comboBoxSopraelevazione;
        public System.Windows.Forms.ComboBox comboBoxQuote;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Holds 0 until a side is picked; after that the picture handler stores only 1 or 2.
        /// </summary>
        private int _selectedIndex;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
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
            this.comboBoxSopraelevazione = new System.Windows.Forms.ComboBox();
            this.comboBoxQuote = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBoxYH = new System.Windows.Forms.PictureBox();
            this.pictureBoxY = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxY)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxSopraelevazione
            // 
            this.comboBoxSopraelevazione.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.comboBoxSopraelevazione.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSopraelevazione.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxSopraelevazione.FormattingEnabled = true;
            this.comboBoxSopraelevazione.Items.AddRange(new object[] {
            "-",
            "+HS",
            "+HD",
            "-HS",
            "-HD"});
            this.comboBoxSopraelevazione.Location = new System.Drawing.Point(81, 83);
            this.comboBoxSopraelevazione.Name = "comboBoxSopraelevazione";
            this.comboBoxSopraelevazione.Size = new System.Drawing.Size(57, 21);
            this.comboBoxSopraelevazione.TabIndex = 1;
            this.comboBoxSopraelevazione.SelectedIndexChanged += new System.EventHandler(this.comboBoxSopraelevazione_SelectedIndexChanged);
            this.comboBoxSopraelevazione.SelectedIndexChanged += new System.EventHandler(this.comboBoxSopraelevazione_TextChanged);
            // 
            // comboBoxQuote
            // 
            this.comboBoxQuote.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.comboBoxQuote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxQuote.FormattingEnabled = true;
            this.comboBoxQuote.Location = new System.Drawing.Point(42, 3);
            this.comboBoxQuote.Name = "comboBoxQuote";
            this.comboBoxQuote.Size = new System.Drawing.Size(96, 21);
            this.comboBoxQuote.TabIndex = 0;
            this.comboBoxQuote.TextChanged += new System.EventHandler(this.comboBoxQuote_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Quote:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(3, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Sopraelevaz.:";
            // 
            // pictureBoxYH
            // 
            this.pictureBoxYH.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxYH.Image = global::Quatania.SezioniParametriche.Properties.Resources.YHBitmap;
            this.pictureBoxYH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxYH.Location = new System.Drawing.Point(0, 75);
            this.pictureBoxYH.Name = "pictureBoxYH";
            this.pictureBoxYH.Size = new System.Drawing.Size(141, 75);
            this.pictureBoxYH.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxYH.TabIndex = 1;
            this.pictureBoxYH.TabStop = false;
            // 
            // pictureBoxY
            // 
            this.pictureBoxY.Image = global::Quatania.SezioniParametriche.Properties.Resources.YBitmap;
            this.pictureBoxY.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxY.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxY.Name = "pictureBoxY";
            this.pictureBoxY.Size = new System.Drawing.Size(141, 75);
            this.pictureBoxY.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxY.TabIndex = 0;
            this.pictureBoxY.TabStop = false;
            // 
            // YControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxQuote);
            this.Controls.Add(this.comboBoxSopraelevazione);
            this.Controls.Add(this.pictureBoxYH);
            this.Controls.Add(this.pictureBoxY);
            this.Name = "YControl";
            this.Size = new System.Drawing.Size(141, 151);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public YControl()
        {
            InitializeComponent();
            // Selecting index 0 runs both handlers, so the picture is hidden and LeggeChanged is
            // built before any subscriber can exist.
            this.comboBoxSopraelevazione.SelectedIndex=this._selectedIndex;
            // The file name is appended directly to the returned path, with no separator inserted
            // here.
            string cdIniPath=ProjectManager.CDProjectManager.Utils().GetCDPath()+@"DEFAULTSETTINGS.INI";
            SettingsIO.ISettingsIO settings=new SettingsIO.Ini(cdIniPath);
            // Lettura indicazione layer progetto da DEFAULTSETTINGS
            string layerProgetto=(string)settings.GetValue("LAYER","PROGETTO");
            // The layer is offered only as a list item; the quote text stays empty until the user
            // picks or types one.
            this.comboBoxQuote.Items.Add(layerProgetto);
            traduciStringhe();
        }

        private void traduciStringhe()
        {
            IDizionarioMgd dizionario=IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
            this.label1.Text=dizionario.TrMsg(this.label1.Text);
            this.label2.Text=dizionario.TrMsg(this.label2.Text);
        }

        private void comboBoxSopraelevazione_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // _selectedIndex records the picture state: 0 is no side chosen yet, 1 follows +HS or
            // -HS, and 2 follows +HD or -HD. "-" hides the picture and keeps the side, so the
            // bitmap's mirroring stays matched to it.
            switch(this.comboBoxSopraelevazione.SelectedIndex)
            {
                case 0:
                    this.pictureBoxYH.Visible=false;
                    break;
                case 1:
                case 3:
                    if(this._selectedIndex==2)
                    {
                        // RotateFlip mirrors the picture's bitmap in place without repainting. It
                        // therefore runs only on a switch between 1 and 2, and Invalidate
                        // follows it.
                        this.pictureBoxYH.Image.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
                        this.pictureBoxYH.Invalidate();
                    }
                    this.pictureBoxYH.Visible=true;
                    this._selectedIndex=1;
                    break;
                case 2:
                case 4:
                    // This mirrors the branch above: the bitmap is flipped only when coming from
                    // side 1, so a first pick of +HD or -HD from state 0 shows the image as
                    // loaded.
                    if(this._selectedIndex==1)
                    {
                        this.pictureBoxYH.Image.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
                        this.pictureBoxYH.Invalidate();
                    }
                    this.pictureBoxYH.Visible=true;
                    this._selectedIndex=2;
                    break;
            }
        }
        
        #region ILeggeControl Members

        public event LeggeControlEventHandler LeggeChanged;

        private void OnLeggeChanged()
        {
            LeggeControlEventArgs args=new LeggeControlEventArgs(this.getStringa());
            if(LeggeChanged!=null)
            {
                LeggeChanged(this,args);
            }
        }

        public string getStringa()
        {
            string sopraElevazione="";
            // Se l'utente ha selezionato il segno aggiungilo alla stringa di sopraelevazione
            if(this.comboBoxSopraelevazione.Text!="-")
            {
                sopraElevazione=this.comboBoxSopraelevazione.Text;
            }
            // For quote "Q1" with "+HS" this gives "Y(Q1+HS)"; with "-" it gives "Y(Q1)", and an
            // empty quote with "+HS" gives "Y(+HS)".
            string returnValue="Y("+this.comboBoxQuote.Text+sopraElevazione+")";
            return returnValue;
        }

        private void comboBoxQuote_TextChanged(object sender, System.EventArgs e)
        {
            // Assigning the trimmed text re-enters this handler when it differs, so a padded entry
            // reports LeggeChanged twice with the same trimmed string.
            this.comboBoxQuote.Text=this.comboBoxQuote.Text.Trim();
            OnLeggeChanged();
        }

        private void comboBoxSopraelevazione_TextChanged(object sender, System.EventArgs e)
        {
            // Subscribed after the picture handler, so it runs once the picture and _selectedIndex
            // are already updated.
            OnLeggeChanged();
        }
        #endregion

    }
}
