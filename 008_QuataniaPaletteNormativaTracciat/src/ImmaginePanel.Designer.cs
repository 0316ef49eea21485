namespace Quatania.PaletteNormativaTracciato
{
    partial class ImmaginePanel
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pictureBoxNorma;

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
            this.pictureBoxNorma = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNorma)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxNorma
            // 
            this.pictureBoxNorma.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxNorma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxNorma.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxNorma.Name = "pictureBoxNorma";
            this.pictureBoxNorma.Size = new System.Drawing.Size(228, 204);
            this.pictureBoxNorma.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxNorma.TabIndex = 0;
            this.pictureBoxNorma.TabStop = false;
            // 
            // ImmaginePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxNorma);
            this.Name = "ImmaginePanel";
            this.Size = new System.Drawing.Size(228, 204);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNorma)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
