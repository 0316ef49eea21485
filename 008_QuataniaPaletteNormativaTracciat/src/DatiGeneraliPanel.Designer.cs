namespace Quatania.PaletteNormativaTracciato
{
    partial class DatiGeneraliPanel
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dataGridViewGenerali;
        private System.Windows.Forms.DataGridViewTextBoxColumn Descrizione;
        private System.Windows.Forms.DataGridViewTextBoxColumn Valore;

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
            this.dataGridViewGenerali = new System.Windows.Forms.DataGridView();
            this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGenerali)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewGenerali
            // 
            this.dataGridViewGenerali.AllowUserToAddRows = false;
            this.dataGridViewGenerali.AllowUserToDeleteRows = false;
            this.dataGridViewGenerali.AllowUserToResizeRows = false;
            this.dataGridViewGenerali.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewGenerali.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGenerali.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Descrizione,
            this.Valore});
            this.dataGridViewGenerali.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewGenerali.EnableHeadersVisualStyles = false;
            this.dataGridViewGenerali.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewGenerali.Name = "dataGridViewGenerali";
            this.dataGridViewGenerali.RowHeadersVisible = false;
            this.dataGridViewGenerali.Size = new System.Drawing.Size(287, 74);
            this.dataGridViewGenerali.TabIndex = 0;
            this.dataGridViewGenerali.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGenerali_CellValueChanged);
            this.dataGridViewGenerali.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewGenerali_CellValidating);
            this.dataGridViewGenerali.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGenerali_CellEndEdit);
            this.dataGridViewGenerali.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGenerali_CellContentClick);
            // 
            // Descrizione
            // 
            this.Descrizione.HeaderText = "Descrizione";
            this.Descrizione.Name = "Descrizione";
            this.Descrizione.ReadOnly = true;
            this.Descrizione.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Valore
            // 
            this.Valore.HeaderText = "Valore";
            this.Valore.Name = "Valore";
            this.Valore.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DatiGeneraliPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewGenerali);
            this.Name = "DatiGeneraliPanel";
            this.Size = new System.Drawing.Size(287, 74);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGenerali)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
