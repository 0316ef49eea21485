namespace Zfscloud
{
    partial class ParamForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamForm));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripImpButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripCancButton = new System.Windows.Forms.ToolStripButton();
            this.toolStriphelpButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridViewformat = new System.Windows.Forms.DataGridView();
            this.datum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formatdata = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.textBoxtotalpix = new System.Windows.Forms.TextBox();
            this.textBoxline = new System.Windows.Forms.TextBox();
            this.textBoxpixel = new System.Windows.Forms.TextBox();
            this.labelsum = new System.Windows.Forms.Label();
            this.labellinesamp = new System.Windows.Forms.Label();
            this.labelpixsamp = new System.Windows.Forms.Label();
            this.gridfilter = new System.Windows.Forms.DataGridView();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Min = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Max = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBoxfilt = new System.Windows.Forms.CheckBox();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewformat)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridfilter)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripImpButton,
            this.toolStripCancButton,
            this.toolStriphelpButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(458, 25);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripImpButton
            // 
            this.toolStripImpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripImpButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripImpButton.Image")));
            this.toolStripImpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripImpButton.Name = "toolStripImpButton";
            this.toolStripImpButton.Size = new System.Drawing.Size(23, 22);
            this.toolStripImpButton.Text = "Importa file";
            this.toolStripImpButton.Click += new System.EventHandler(this.toolStripImpButton_Click);
            // 
            // toolStripCancButton
            // 
            this.toolStripCancButton.AutoSize = false;
            this.toolStripCancButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCancButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCancButton.Image")));
            this.toolStripCancButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCancButton.Name = "toolStripCancButton";
            this.toolStripCancButton.Size = new System.Drawing.Size(23, 22);
            this.toolStripCancButton.Text = "Esci";
            this.toolStripCancButton.Click += new System.EventHandler(this.toolStripCancButton_Click);
            // 
            // toolStriphelpButton
            // 
            this.toolStriphelpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStriphelpButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStriphelpButton.Image")));
            this.toolStriphelpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStriphelpButton.Name = "toolStriphelpButton";
            this.toolStriphelpButton.Size = new System.Drawing.Size(23, 22);
            this.toolStriphelpButton.Text = "Help";
            this.toolStriphelpButton.Click += new System.EventHandler(this.toolStriphelpButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 47);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(422, 324);
            this.tabControl1.TabIndex = 11;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridViewformat);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(414, 298);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Dati globali";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridViewformat
            // 
            this.dataGridViewformat.AllowUserToAddRows = false;
            this.dataGridViewformat.AllowUserToDeleteRows = false;
            this.dataGridViewformat.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewformat.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.datum,
            this.formatdata});
            this.dataGridViewformat.Location = new System.Drawing.Point(24, 39);
            this.dataGridViewformat.Name = "dataGridViewformat";
            this.dataGridViewformat.ReadOnly = true;
            this.dataGridViewformat.Size = new System.Drawing.Size(344, 111);
            this.dataGridViewformat.TabIndex = 6;
            // 
            // datum
            // 
            this.datum.HeaderText = "File";
            this.datum.Name = "datum";
            this.datum.ReadOnly = true;
            // 
            // formatdata
            // 
            this.formatdata.HeaderText = "Dati del formato";
            this.formatdata.MinimumWidth = 50;
            this.formatdata.Name = "formatdata";
            this.formatdata.ReadOnly = true;
            this.formatdata.Width = 200;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.textBoxtotalpix);
            this.tabPage2.Controls.Add(this.textBoxline);
            this.tabPage2.Controls.Add(this.textBoxpixel);
            this.tabPage2.Controls.Add(this.labelsum);
            this.tabPage2.Controls.Add(this.labellinesamp);
            this.tabPage2.Controls.Add(this.labelpixsamp);
            this.tabPage2.Controls.Add(this.gridfilter);
            this.tabPage2.Controls.Add(this.checkBoxfilt);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(414, 298);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Filtri";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // textBoxtotalpix
            // 
            this.textBoxtotalpix.Location = new System.Drawing.Point(162, 252);
            this.textBoxtotalpix.Name = "textBoxtotalpix";
            this.textBoxtotalpix.Size = new System.Drawing.Size(144, 20);
            this.textBoxtotalpix.TabIndex = 12;
            // 
            // textBoxline
            // 
            this.textBoxline.Location = new System.Drawing.Point(163, 226);
            this.textBoxline.Name = "textBoxline";
            this.textBoxline.Size = new System.Drawing.Size(142, 20);
            this.textBoxline.TabIndex = 11;
            this.textBoxline.TextChanged += new System.EventHandler(this.linesamp);
            // 
            // textBoxpixel
            // 
            this.textBoxpixel.Location = new System.Drawing.Point(162, 200);
            this.textBoxpixel.Name = "textBoxpixel";
            this.textBoxpixel.Size = new System.Drawing.Size(143, 20);
            this.textBoxpixel.TabIndex = 10;
            this.textBoxpixel.TextChanged += new System.EventHandler(this.pixelsamp);
            // 
            // labelsum
            // 
            this.labelsum.AutoSize = true;
            this.labelsum.Location = new System.Drawing.Point(35, 259);
            this.labelsum.Name = "labelsum";
            this.labelsum.Size = new System.Drawing.Size(59, 13);
            this.labelsum.TabIndex = 9;
            this.labelsum.Text = "Num. Punti";
            // 
            // labellinesamp
            // 
            this.labellinesamp.AutoSize = true;
            this.labellinesamp.Location = new System.Drawing.Point(34, 233);
            this.labellinesamp.Name = "labellinesamp";
            this.labellinesamp.Size = new System.Drawing.Size(94, 13);
            this.labellinesamp.TabIndex = 8;
            this.labellinesamp.Text = "Campione tra linee";
            // 
            // labelpixsamp
            // 
            this.labelpixsamp.AutoSize = true;
            this.labelpixsamp.Location = new System.Drawing.Point(35, 200);
            this.labelpixsamp.Name = "labelpixsamp";
            this.labelpixsamp.Size = new System.Drawing.Size(93, 13);
            this.labelpixsamp.TabIndex = 7;
            this.labelpixsamp.Text = "Campione su linea";
            // 
            // gridfilter
            // 
            this.gridfilter.AllowUserToAddRows = false;
            this.gridfilter.AllowUserToDeleteRows = false;
            this.gridfilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridfilter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Parameter,
            this.Min,
            this.Max});
            this.gridfilter.Location = new System.Drawing.Point(35, 59);
            this.gridfilter.Name = "gridfilter";
            this.gridfilter.Size = new System.Drawing.Size(345, 112);
            this.gridfilter.TabIndex = 6;
            // 
            // Parameter
            // 
            this.Parameter.HeaderText = "Parametri";
            this.Parameter.MinimumWidth = 50;
            this.Parameter.Name = "Parameter";
            this.Parameter.ReadOnly = true;
            // 
            // Min
            // 
            this.Min.HeaderText = "Min";
            this.Min.Name = "Min";
            // 
            // Max
            // 
            this.Max.HeaderText = "Max";
            this.Max.Name = "Max";
            // 
            // checkBoxfilt
            // 
            this.checkBoxfilt.AutoSize = true;
            this.checkBoxfilt.Location = new System.Drawing.Point(35, 25);
            this.checkBoxfilt.Name = "checkBoxfilt";
            this.checkBoxfilt.Size = new System.Drawing.Size(83, 17);
            this.checkBoxfilt.TabIndex = 0;
            this.checkBoxfilt.Text = "Applica filtro";
            this.checkBoxfilt.UseVisualStyleBackColor = true;
            // 
            // ParamForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 389);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParamForm";
            this.Text = "Dati e Filtri ZF";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewformat)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridfilter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox checkBoxfilt;
        private System.Windows.Forms.DataGridView dataGridViewformat;
        private System.Windows.Forms.ToolStripButton toolStripImpButton;
        private System.Windows.Forms.ToolStripButton toolStripCancButton;
        private System.Windows.Forms.ToolStripButton toolStriphelpButton;
        private System.Windows.Forms.DataGridView gridfilter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Min;
        private System.Windows.Forms.DataGridViewTextBoxColumn Max;
        private System.Windows.Forms.Label labellinesamp;
        private System.Windows.Forms.Label labelpixsamp;
        private System.Windows.Forms.Label labelsum;
        private System.Windows.Forms.TextBox textBoxpixel;
        private System.Windows.Forms.TextBox textBoxtotalpix;
        private System.Windows.Forms.TextBox textBoxline;
        private System.Windows.Forms.DataGridViewTextBoxColumn datum;
        private System.Windows.Forms.DataGridViewTextBoxColumn formatdata;
    }
}
