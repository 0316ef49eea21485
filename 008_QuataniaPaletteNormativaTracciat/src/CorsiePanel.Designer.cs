namespace Quatania.PaletteNormativaTracciato
{
  partial class CorsiePanel
  {
    /// <summary> 
    /// Variabile di progettazione necessaria.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.DataGridView dataGridViewCorsie;
    private System.Windows.Forms.DataGridViewTextBoxColumn Descrizione;
    private System.Windows.Forms.DataGridViewTextBoxColumn Sx;
    private System.Windows.Forms.DataGridViewTextBoxColumn Dx;

    #region Codice generato da Progettazione componenti

    /// <summary> 
    /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
    /// il contenuto del metodo con l'editor di codice.
    /// </summary>
    private void InitializeComponent()
    {
      this.dataGridViewCorsie = new System.Windows.Forms.DataGridView();
      this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Sx = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Dx = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCorsie)).BeginInit();
      this.SuspendLayout();
      // 
      // dataGridViewCorsie
      // 
      this.dataGridViewCorsie.AllowUserToAddRows = false;
      this.dataGridViewCorsie.AllowUserToDeleteRows = false;
      this.dataGridViewCorsie.AllowUserToResizeRows = false;
      this.dataGridViewCorsie.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dataGridViewCorsie.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewCorsie.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Descrizione,
            this.Sx,
            this.Dx});
      this.dataGridViewCorsie.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dataGridViewCorsie.EnableHeadersVisualStyles = false;
      this.dataGridViewCorsie.Location = new System.Drawing.Point(0, 0);
      this.dataGridViewCorsie.Name = "dataGridViewCorsie";
      this.dataGridViewCorsie.RowHeadersVisible = false;
      this.dataGridViewCorsie.Size = new System.Drawing.Size(316, 93);
      this.dataGridViewCorsie.TabIndex = 2;
      this.dataGridViewCorsie.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCorsie_CellValueChanged);
      this.dataGridViewCorsie.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewCorsie_CellValidating);
      this.dataGridViewCorsie.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCorsie_CellEndEdit);
      // 
      // Descrizione
      // 
      this.Descrizione.HeaderText = "Descrizione";
      this.Descrizione.Name = "Descrizione";
      this.Descrizione.ReadOnly = true;
      this.Descrizione.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Sx
      // 
      this.Sx.HeaderText = "Sx";
      this.Sx.Name = "Sx";
      this.Sx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // Dx
      // 
      this.Dx.HeaderText = "Dx";
      this.Dx.Name = "Dx";
      this.Dx.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // CorsiePanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.dataGridViewCorsie);
      this.Name = "CorsiePanel";
      this.Size = new System.Drawing.Size(316, 93);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCorsie)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
