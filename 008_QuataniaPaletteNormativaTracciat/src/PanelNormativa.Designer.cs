namespace Quatania.PaletteNormativaTracciato
{
    partial class PanelNormativa
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Liberare le risorse in uso.
        /// </summary>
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
        /// Metodo necessario per il supporto della finestra di progettazione: non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelImmagine = new System.Windows.Forms.Label();
            this.labelInfoNorma = new System.Windows.Forms.Label();
            this.labelDatiGenerali = new System.Windows.Forms.Label();
            this.labelPiattaforma = new System.Windows.Forms.Label();
            this.labelCorsie = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cb_listaNorme
            // 
            this.cb_listaNorme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_listaNorme.Size = new System.Drawing.Size(242, 21);
            // 
            // labelPiattaformaGrid
            // 
            this.labelPiattaformaGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPiattaformaGrid.Location = new System.Drawing.Point(0, 34);
            this.labelPiattaformaGrid.Size = new System.Drawing.Size(292, 20);
            // 
            // buttonApplica
            // 
            this.buttonApplica.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonApplica.Enabled = false;
            this.buttonApplica.Location = new System.Drawing.Point(830, 8);
            this.buttonApplica.Visible = false;
            // 
            // labelImmagine
            // 
            this.labelImmagine.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelImmagine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelImmagine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelImmagine.Location = new System.Drawing.Point(0, 233);
            this.labelImmagine.Name = "labelImmagine";
            this.labelImmagine.Size = new System.Drawing.Size(292, 20);
            this.labelImmagine.TabIndex = 5;
            this.labelImmagine.Text = "Immagine";
            this.labelImmagine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInfoNorma
            // 
            this.labelInfoNorma.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelInfoNorma.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelInfoNorma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelInfoNorma.Location = new System.Drawing.Point(596, 10);
            this.labelInfoNorma.Name = "labelInfoNorma";
            this.labelInfoNorma.Size = new System.Drawing.Size(292, 20);
            this.labelInfoNorma.TabIndex = 6;
            this.labelInfoNorma.Text = "Dati Normativa";
            this.labelInfoNorma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDatiGenerali
            // 
            this.labelDatiGenerali.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelDatiGenerali.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDatiGenerali.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelDatiGenerali.Location = new System.Drawing.Point(298, 10);
            this.labelDatiGenerali.Name = "labelDatiGenerali";
            this.labelDatiGenerali.Size = new System.Drawing.Size(292, 20);
            this.labelDatiGenerali.TabIndex = 7;
            this.labelDatiGenerali.Text = "Dati Generali";
            this.labelDatiGenerali.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPiattaforma
            // 
            this.labelPiattaforma.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelPiattaforma.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPiattaforma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelPiattaforma.Location = new System.Drawing.Point(298, 99);
            this.labelPiattaforma.Name = "labelPiattaforma";
            this.labelPiattaforma.Size = new System.Drawing.Size(292, 20);
            this.labelPiattaforma.TabIndex = 10;
            this.labelPiattaforma.Text = "Piattaforma Stradale";
            this.labelPiattaforma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCorsie
            // 
            this.labelCorsie.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelCorsie.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelCorsie.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCorsie.Location = new System.Drawing.Point(298, 280);
            this.labelCorsie.Name = "labelCorsie";
            this.labelCorsie.Size = new System.Drawing.Size(292, 20);
            this.labelCorsie.TabIndex = 11;
            this.labelCorsie.Text = "Corsie (da interno ad esterno)";
            this.labelCorsie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PIATTAFORME
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.labelCorsie);
            this.Controls.Add(this.labelPiattaforma);
            this.Controls.Add(this.labelDatiGenerali);
            this.Controls.Add(this.labelInfoNorma);
            this.Controls.Add(this.labelImmagine);
            this.Name = "PIATTAFORME";
            this.Size = new System.Drawing.Size(891, 400);
            this.Controls.SetChildIndex(this.labelImmagine, 0);
            this.Controls.SetChildIndex(this.cb_listaNorme, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.labelPiattaformaGrid, 0);
            this.Controls.SetChildIndex(this.buttonApplica, 0);
            this.Controls.SetChildIndex(this.labelInfoNorma, 0);
            this.Controls.SetChildIndex(this.labelDatiGenerali, 0);
            this.Controls.SetChildIndex(this.labelPiattaforma, 0);
            this.Controls.SetChildIndex(this.labelCorsie, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Label labelImmagine;
        private System.Windows.Forms.Label labelInfoNorma;
        private System.Windows.Forms.Label labelDatiGenerali;
        private System.Windows.Forms.Label labelPiattaforma;
        private System.Windows.Forms.Label labelCorsie;
    }
}
