/*
 * Builds a "YR(vertex;value...)" string from a vertex name, a value and a unit choice of metres or
 * percent, with a picture that follows the unit. The constructor selects metres first, which sets
 * the picture and runs the unit handler, and then translates the label. A value edit that matches
 * a preset entry switches the unit to percent. Whether a value edit raises LeggeChanged is then
 * left to the GestioneComboBox check for the current unit, while unit and vertex changes raise it
 * unconditionally.
 */
using System;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// Summary description for YRControl.
	/// </summary>
	public class YRControl : System.Windows.Forms.UserControl,ILeggeControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBoxYR;
        public System.Windows.Forms.ComboBox comboBoxVertice;
        public System.Windows.Forms.ComboBox comboBoxValore;
        public System.Windows.Forms.ComboBox comboBoxMisura;
        private System.Windows.Forms.Label label1;
		public YRControl()
		{
			InitializeComponent();
            // Setting index 0 fires both unit handlers, so the metres picture is set and
            // LeggeChanged is built before any subscriber exists.
            this.comboBoxMisura.SelectedIndex=0;
            traduciStringhe();
		}

        private void traduciStringhe()
        {
            IDizionarioMgd dizionario=IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
            this.label1.Text=dizionario.TrMsg(this.label1.Text);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YRControl));
            this.comboBoxVertice = new System.Windows.Forms.ComboBox();
            this.comboBoxValore = new System.Windows.Forms.ComboBox();
            this.comboBoxMisura = new System.Windows.Forms.ComboBox();
            this.pictureBoxYR = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYR)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxVertice
            // 
            this.comboBoxVertice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            resources.ApplyResources(this.comboBoxVertice, "comboBoxVertice");
            this.comboBoxVertice.FormattingEnabled = true;
            this.comboBoxVertice.Name = "comboBoxVertice";
            this.comboBoxVertice.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
            // 
            // comboBoxValore
            // 
            this.comboBoxValore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            resources.ApplyResources(this.comboBoxValore, "comboBoxValore");
            this.comboBoxValore.FormattingEnabled = true;
            this.comboBoxValore.Items.AddRange(new object[] {
            resources.GetString("comboBoxValore.Items"),
            resources.GetString("comboBoxValore.Items1"),
            resources.GetString("comboBoxValore.Items2"),
            resources.GetString("comboBoxValore.Items3")});
            this.comboBoxValore.Name = "comboBoxValore";
            this.comboBoxValore.TextUpdate += new System.EventHandler(this.comboBoxValore_TextUpdate);
            this.comboBoxValore.TextChanged += new System.EventHandler(this.comboBoxValore_TextChanged);
            // 
            // comboBoxMisura
            // 
            this.comboBoxMisura.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.comboBoxMisura.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMisura, "comboBoxMisura");
            this.comboBoxMisura.FormattingEnabled = true;
            this.comboBoxMisura.Items.AddRange(new object[] {
            resources.GetString("comboBoxMisura.Items"),
            resources.GetString("comboBoxMisura.Items1")});
            this.comboBoxMisura.Name = "comboBoxMisura";
            this.comboBoxMisura.SelectedIndexChanged += new System.EventHandler(this.comboBoxMisura_SelectedIndexChanged);
            this.comboBoxMisura.SelectedIndexChanged += new System.EventHandler(this.comboBoxMisura_TextChanged);
            // 
            // pictureBoxYR
            // 
            resources.ApplyResources(this.pictureBoxYR, "pictureBoxYR");
            this.pictureBoxYR.Image = global::Quatania.SezioniParametriche.Properties.Resources.YRdBitmap;
            this.pictureBoxYR.Name = "pictureBoxYR";
            this.pictureBoxYR.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(214)))));
            this.label1.Name = "label1";
            // 
            // YRControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxMisura);
            this.Controls.Add(this.comboBoxValore);
            this.Controls.Add(this.comboBoxVertice);
            this.Controls.Add(this.pictureBoxYR);
            this.Name = "YRControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
        
        private void comboBoxMisura_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 shows the metres picture and 1 the percent one; any other index, such as -1,
            // keeps the current image.
            switch(this.comboBoxMisura.SelectedIndex)
            {
                case 0:
                    this.pictureBoxYR.Image=Properties.Resources.YRdBitmap;
                    break;
                case 1:
                    this.pictureBoxYR.Image=Properties.Resources.YRpBitmap;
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
            // In caso di pendenza aggiunge il % dopo il valore
            string percentuale=GestioneComboBox.percSimbol(this.comboBoxMisura, this.comboBoxValore);
            // Vertex and value are joined by ";" and the suffix from percSimbol follows the value,
            // so vertex "V1" and value "2" give "YR(V1;2", then that suffix, then ")".
            string returnValue="YR("+this.comboBoxVertice.Text+";"+this.comboBoxValore.Text+percentuale+")";
            return returnValue;
        }
        
        private void comboBoxValore_TextUpdate(object sender, System.EventArgs e)
        {
        }
        
        protected void comboBoxValore_TextChanged(object sender, System.EventArgs e)
        {
            if(this.comboBoxValore.Items.Contains(this.comboBoxValore.Text))    //se aggiorno un combo della Z passo da [m] a [%]
            {
                // If the unit was metres, this assignment runs both unit handlers, which swap in
                // the percent picture and already raise LeggeChanged; the check below may raise it
                // a second time.
                this.comboBoxMisura.SelectedIndex=1;
            }
            switch(this.comboBoxMisura.SelectedIndex)
            {
                case 0:     //metri
                    if(GestioneComboBox.distanzaChanged(this.comboBoxValore))
                    {
                        OnLeggeChanged();
                    }
                    break;
                case 1:  //percento 
                    if(GestioneComboBox.pendenzaChanged(this.comboBoxValore))
                    {
                        OnLeggeChanged();
                    }
                    break;
            }
        }

        private void comboBoxMisura_TextChanged(object sender, System.EventArgs e)
        {
            if(this.comboBoxMisura.SelectedIndex==0 && this.comboBoxValore.Items.Contains(this.comboBoxValore.Text))
            {
                // Clearing the text re-enters comboBoxValore_TextChanged before the event below is
                // raised, so a preset percent value does not carry over into metres.
                this.comboBoxValore.Text="";
            }
            OnLeggeChanged();
        }

        private void comboBoxVertice_TextChanged(object sender, System.EventArgs e)
        {
            // Assigning the trimmed text re-enters this handler when it differs, so a padded
            // vertex name raises the event twice with the same string.
            this.comboBoxVertice.Text=this.comboBoxVertice.Text.Trim();
            OnLeggeChanged();
        }
        #endregion

    }
}
