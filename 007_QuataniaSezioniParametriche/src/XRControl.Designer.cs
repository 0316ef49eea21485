namespace Quatania.SezioniParametriche
{
    partial class XRControl
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            comboBoxVertice = new System.Windows.Forms.ComboBox();
            comboBoxMisura = new System.Windows.Forms.ComboBox();
            comboBoxValore = new System.Windows.Forms.ComboBox();
            pictureBoxXR = new System.Windows.Forms.PictureBox();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxXR)).BeginInit();
            SuspendLayout();
            // 
            // comboBoxVertice
            // 
            comboBoxVertice.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
            comboBoxVertice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboBoxVertice.FormattingEnabled = true;
            comboBoxVertice.Location = new System.Drawing.Point(47, 126);
            comboBoxVertice.Name = "comboBoxVertice";
            comboBoxVertice.Size = new System.Drawing.Size(87, 21);
            comboBoxVertice.TabIndex = 2;
            comboBoxVertice.TextChanged += new System.EventHandler(comboBoxVertice_TextChanged);
            // 
            // comboBoxMisura
            // 
            comboBoxMisura.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
            comboBoxMisura.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxMisura.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboBoxMisura.FormattingEnabled = true;
            comboBoxMisura.Items.AddRange(new object[] { "m", "%" });
            comboBoxMisura.Location = new System.Drawing.Point(96, 3);
            comboBoxMisura.Name = "comboBoxMisura";
            comboBoxMisura.Size = new System.Drawing.Size(43, 21);
            comboBoxMisura.TabIndex = 1;
            comboBoxMisura.SelectedIndexChanged += new System.EventHandler(comboBoxMisura_SelectedIndexChanged);
            comboBoxMisura.SelectedIndexChanged += new System.EventHandler(comboBoxMisura_TextChanged);
            // 
            // comboBoxValore
            // 
            comboBoxValore.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
            comboBoxValore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboBoxValore.FormattingEnabled = true;
            comboBoxValore.Items.AddRange(new object[] { "RS", "RD", "-RS", "-RD" });
            comboBoxValore.Location = new System.Drawing.Point(3, 3);
            comboBoxValore.Name = "comboBoxValore";
            comboBoxValore.Size = new System.Drawing.Size(87, 21);
            comboBoxValore.TabIndex = 0;
            comboBoxValore.TextChanged += new System.EventHandler(comboBoxValore_TextChanged);
            // 
            // pictureBoxXR
            // 
            pictureBoxXR.BackColor = System.Drawing.SystemColors.Control;
            pictureBoxXR.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBoxXR.Image = Quatania.SezioniParametriche.Properties.Resources.XRdBitmap;
            pictureBoxXR.Location = new System.Drawing.Point(0, 0);
            pictureBoxXR.Name = "pictureBoxXR";
            pictureBoxXR.Size = new System.Drawing.Size(142, 150);
            pictureBoxXR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBoxXR.TabIndex = 0;
            pictureBoxXR.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
            label1.Location = new System.Drawing.Point(5, 130);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(38, 13);
            label1.TabIndex = 4;
            label1.Text = "Punto:";
            // 
            // XRControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(comboBoxValore);
            Controls.Add(comboBoxMisura);
            Controls.Add(comboBoxVertice);
            Controls.Add(pictureBoxXR);
            Name = "XRControl";
            Size = new System.Drawing.Size(142, 150);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxXR)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxXR;
        public System.Windows.Forms.ComboBox comboBoxVertice;
        public System.Windows.Forms.ComboBox comboBoxMisura;
        public System.Windows.Forms.ComboBox comboBoxValore;
        private System.Windows.Forms.Label label1;
    }
}
