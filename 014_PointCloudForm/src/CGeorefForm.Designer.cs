namespace PointCloudForm
{
    partial class CGeorefForm
    {
        //-----------------------------------------------------------------------
        // Required designer variable.
        //-----------------------------------------------------------------------
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridViewgeo;
        private System.Windows.Forms.TextBox cloudtbox;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripOk;
        private System.Windows.Forms.ToolStripButton toolStripCancel;
        private System.Windows.Forms.ToolStripButton toolStriphelp;
        private System.Windows.Forms.Button button_SelectEntity;
        private System.Windows.Forms.Label selectlabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn point;
        private System.Windows.Forms.DataGridViewTextBoxColumn x_coord;
        private System.Windows.Forms.DataGridViewTextBoxColumn y_coord;
        private System.Windows.Forms.DataGridViewTextBoxColumn z_coord;
        private System.Windows.Forms.Label labelSelectfile;
        private System.Windows.Forms.TextBox textBoxptfile;
        private System.Windows.Forms.Button buttonselfile;

        //-----------------------------------------------------------------------
        // Windows Form Designer generated code
        //-----------------------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CGeorefForm));
            this.dataGridViewgeo = new System.Windows.Forms.DataGridView();
            this.point = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.x_coord = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.y_coord = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.z_coord = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cloudtbox = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripOk = new System.Windows.Forms.ToolStripButton();
            this.toolStripCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStriphelp = new System.Windows.Forms.ToolStripButton();
            this.button_SelectEntity = new System.Windows.Forms.Button();
            this.selectlabel = new System.Windows.Forms.Label();
            this.labelSelectfile = new System.Windows.Forms.Label();
            this.textBoxptfile = new System.Windows.Forms.TextBox();
            this.buttonselfile = new System.Windows.Forms.Button();
            this.labelprysmquote = new System.Windows.Forms.Label();
            this.textBoxprysmelev = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewgeo)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewgeo
            // 
            this.dataGridViewgeo.AllowUserToAddRows = false;
            this.dataGridViewgeo.AllowUserToDeleteRows = false;
            this.dataGridViewgeo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewgeo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.point,
            this.x_coord,
            this.y_coord,
            this.z_coord});
            this.dataGridViewgeo.Location = new System.Drawing.Point(24, 93);
            this.dataGridViewgeo.Name = "dataGridViewgeo";
            this.dataGridViewgeo.Size = new System.Drawing.Size(460, 90);
            this.dataGridViewgeo.TabIndex = 0;
            // 
            // point
            // 
            this.point.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.point.Frozen = true;
            this.point.HeaderText = "Punti";
            this.point.Name = "point";
            this.point.ReadOnly = true;
            this.point.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // x_coord
            // 
            this.x_coord.FillWeight = 150.7174F;
            this.x_coord.HeaderText = "X";
            this.x_coord.Name = "x_coord";
            this.x_coord.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.x_coord.Width = 105;
            // 
            // y_coord
            // 
            this.y_coord.FillWeight = 4.39759F;
            this.y_coord.HeaderText = "Y";
            this.y_coord.Name = "y_coord";
            this.y_coord.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.y_coord.Width = 105;
            // 
            // z_coord
            // 
            this.z_coord.FillWeight = 12.92625F;
            this.z_coord.HeaderText = "Z";
            this.z_coord.Name = "z_coord";
            this.z_coord.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.z_coord.Width = 105;
            // 
            // cloudtbox
            // 
            this.cloudtbox.Location = new System.Drawing.Point(192, 237);
            this.cloudtbox.Name = "cloudtbox";
            this.cloudtbox.Size = new System.Drawing.Size(289, 20);
            this.cloudtbox.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOk,
            this.toolStripCancel,
            this.toolStriphelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(520, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripOk
            // 
            this.toolStripOk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOk.Image = ((System.Drawing.Image) (resources.GetObject("toolStripOk.Image")));
            this.toolStripOk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOk.Name = "toolStripOk";
            this.toolStripOk.Size = new System.Drawing.Size(23, 22);
            this.toolStripOk.Text = "Georeferenzia";
            this.toolStripOk.Click += new System.EventHandler(this.toolStripOk_Click);
            // 
            // toolStripCancel
            // 
            this.toolStripCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCancel.Image = ((System.Drawing.Image) (resources.GetObject("toolStripCancel.Image")));
            this.toolStripCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCancel.Name = "toolStripCancel";
            this.toolStripCancel.Size = new System.Drawing.Size(23, 22);
            this.toolStripCancel.Text = "Cancel";
            this.toolStripCancel.Click += new System.EventHandler(this.toolStripCancel_Click);
            // 
            // toolStriphelp
            // 
            this.toolStriphelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStriphelp.Image = ((System.Drawing.Image) (resources.GetObject("toolStriphelp.Image")));
            this.toolStriphelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStriphelp.Name = "toolStriphelp";
            this.toolStriphelp.Size = new System.Drawing.Size(23, 22);
            this.toolStriphelp.Text = "?";
            this.toolStriphelp.Click += new System.EventHandler(this.toolStriphelp_Click);
            // 
            // button_SelectEntity
            // 
            this.button_SelectEntity.Image = ((System.Drawing.Image) (resources.GetObject("button_SelectEntity.Image")));
            this.button_SelectEntity.Location = new System.Drawing.Point(120, 222);
            this.button_SelectEntity.Name = "button_SelectEntity";
            this.button_SelectEntity.Size = new System.Drawing.Size(53, 35);
            this.button_SelectEntity.TabIndex = 4;
            this.button_SelectEntity.UseVisualStyleBackColor = true;
            this.button_SelectEntity.Click += new System.EventHandler(this.button_SelectEntity_Click);
            // 
            // selectlabel
            // 
            this.selectlabel.AutoSize = true;
            this.selectlabel.Location = new System.Drawing.Point(22, 238);
            this.selectlabel.Name = "selectlabel";
            this.selectlabel.Size = new System.Drawing.Size(93, 13);
            this.selectlabel.TabIndex = 5;
            this.selectlabel.Text = "Seleziona Nuvola:";
            // 
            // labelSelectfile
            // 
            this.labelSelectfile.AutoSize = true;
            this.labelSelectfile.Location = new System.Drawing.Point(21, 53);
            this.labelSelectfile.Name = "labelSelectfile";
            this.labelSelectfile.Size = new System.Drawing.Size(66, 13);
            this.labelSelectfile.TabIndex = 6;
            this.labelSelectfile.Text = "File dei punti";
            // 
            // textBoxptfile
            // 
            this.textBoxptfile.Location = new System.Drawing.Point(107, 50);
            this.textBoxptfile.Name = "textBoxptfile";
            this.textBoxptfile.Size = new System.Drawing.Size(320, 20);
            this.textBoxptfile.TabIndex = 7;
            // 
            // buttonselfile
            // 
            this.buttonselfile.Location = new System.Drawing.Point(433, 49);
            this.buttonselfile.Name = "buttonselfile";
            this.buttonselfile.Size = new System.Drawing.Size(52, 21);
            this.buttonselfile.TabIndex = 8;
            this.buttonselfile.Text = "...";
            this.buttonselfile.UseVisualStyleBackColor = true;
            this.buttonselfile.Click += new System.EventHandler(this.buttonselfile_Click);
            // 
            // labelprysmquote
            // 
            this.labelprysmquote.AutoSize = true;
            this.labelprysmquote.Location = new System.Drawing.Point(22, 276);
            this.labelprysmquote.Name = "labelprysmquote";
            this.labelprysmquote.Size = new System.Drawing.Size(106, 13);
            this.labelprysmquote.TabIndex = 9;
            this.labelprysmquote.Text = "Diff. quota prisma [m]";
            // 
            // textBoxprysmelev
            // 
            this.textBoxprysmelev.Location = new System.Drawing.Point(191, 274);
            this.textBoxprysmelev.Name = "textBoxprysmelev";
            this.textBoxprysmelev.Size = new System.Drawing.Size(176, 20);
            this.textBoxprysmelev.TabIndex = 10;
            this.textBoxprysmelev.TextChanged += new System.EventHandler(this.textBoxprysmelev_TextChanged);
            // 
            // CGeorefForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 327);
            this.Controls.Add(this.textBoxprysmelev);
            this.Controls.Add(this.labelprysmquote);
            this.Controls.Add(this.buttonselfile);
            this.Controls.Add(this.textBoxptfile);
            this.Controls.Add(this.labelSelectfile);
            this.Controls.Add(this.selectlabel);
            this.Controls.Add(this.button_SelectEntity);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.cloudtbox);
            this.Controls.Add(this.dataGridViewgeo);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "CGeorefForm";
            this.Text = "Georeferenziazione";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CGeorefForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewgeo)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label labelprysmquote;
        private System.Windows.Forms.TextBox textBoxprysmelev;
    }
}
