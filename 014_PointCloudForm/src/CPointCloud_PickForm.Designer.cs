namespace PointCloudForm
{
    partial class CPointCloud_PickForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPointCloud_PickForm));
            this.buttonselfile = new System.Windows.Forms.Button();
            this.textBoxptfile = new System.Windows.Forms.TextBox();
            this.labelSelectfile = new System.Windows.Forms.Label();
            this.radioBut_matrixfile = new System.Windows.Forms.RadioButton();
            this.radioBut_selpc = new System.Windows.Forms.RadioButton();
            this.textBoxgeofile = new System.Windows.Forms.TextBox();
            this.groupBoxmatrix = new System.Windows.Forms.GroupBox();
            this.but_selgeofile = new System.Windows.Forms.Button();
            this.textBoxprysmelev = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cloudtbox = new System.Windows.Forms.TextBox();
            this.button_SelectEntity = new System.Windows.Forms.Button();
            this.radioButPoint = new System.Windows.Forms.RadioButton();
            this.radioButLine = new System.Windows.Forms.RadioButton();
            this.buttonexit = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonCreateBmp = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.userControlImg1 = new UserControlImg();
            this.labelzoom = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.buttonhelp = new System.Windows.Forms.Button();
            this.radioButvertex = new System.Windows.Forms.RadioButton();
            this.buttonclosepoly = new System.Windows.Forms.Button();
            this.textBox_ximg = new System.Windows.Forms.TextBox();
            this.textBox_yimg = new System.Windows.Forms.TextBox();
            this.label_pix = new System.Windows.Forms.Label();
            this.label_line = new System.Windows.Forms.Label();
            this.label_xyz = new System.Windows.Forms.Label();
            this.textBox_xyz = new System.Windows.Forms.TextBox();
            this.but_erasedraw = new System.Windows.Forms.Button();
            this.groupBoxmatrix.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonselfile
            // 
            this.buttonselfile.Location = new System.Drawing.Point(395, 22);
            this.buttonselfile.Name = "buttonselfile";
            this.buttonselfile.Size = new System.Drawing.Size(49, 21);
            this.buttonselfile.TabIndex = 11;
            this.buttonselfile.Text = "...";
            this.buttonselfile.UseVisualStyleBackColor = true;
            this.buttonselfile.Click += new System.EventHandler(this.buttonselfile_Click);
            // 
            // textBoxptfile
            // 
            this.textBoxptfile.Location = new System.Drawing.Point(69, 23);
            this.textBoxptfile.Name = "textBoxptfile";
            this.textBoxptfile.Size = new System.Drawing.Size(320, 20);
            this.textBoxptfile.TabIndex = 10;
            // 
            // labelSelectfile
            // 
            this.labelSelectfile.AutoSize = true;
            this.labelSelectfile.Location = new System.Drawing.Point(26, 26);
            this.labelSelectfile.Name = "labelSelectfile";
            this.labelSelectfile.Size = new System.Drawing.Size(39, 13);
            this.labelSelectfile.TabIndex = 9;
            this.labelSelectfile.Text = "File zfs";
            // 
            // radioBut_matrixfile
            // 
            this.radioBut_matrixfile.AutoSize = true;
            this.radioBut_matrixfile.Location = new System.Drawing.Point(5, 85);
            this.radioBut_matrixfile.Name = "radioBut_matrixfile";
            this.radioBut_matrixfile.Size = new System.Drawing.Size(88, 17);
            this.radioBut_matrixfile.TabIndex = 12;
            this.radioBut_matrixfile.TabStop = true;
            this.radioBut_matrixfile.Text = "File punti geo";
            this.radioBut_matrixfile.UseVisualStyleBackColor = true;
            this.radioBut_matrixfile.CheckedChanged += new System.EventHandler(this.radioBut_matrixfile_CheckedChanged);
            // 
            // radioBut_selpc
            // 
            this.radioBut_selpc.AutoSize = true;
            this.radioBut_selpc.Location = new System.Drawing.Point(5, 29);
            this.radioBut_selpc.Name = "radioBut_selpc";
            this.radioBut_selpc.Size = new System.Drawing.Size(78, 17);
            this.radioBut_selpc.TabIndex = 13;
            this.radioBut_selpc.TabStop = true;
            this.radioBut_selpc.Text = "Sel. nuvola";
            this.radioBut_selpc.UseVisualStyleBackColor = true;
            this.radioBut_selpc.CheckedChanged += new System.EventHandler(this.radioBut_selpc_CheckedChanged);
            // 
            // textBoxgeofile
            // 
            this.textBoxgeofile.Location = new System.Drawing.Point(103, 70);
            this.textBoxgeofile.Name = "textBoxgeofile";
            this.textBoxgeofile.Size = new System.Drawing.Size(270, 20);
            this.textBoxgeofile.TabIndex = 14;
            // 
            // groupBoxmatrix
            // 
            this.groupBoxmatrix.Controls.Add(this.but_selgeofile);
            this.groupBoxmatrix.Controls.Add(this.textBoxprysmelev);
            this.groupBoxmatrix.Controls.Add(this.label1);
            this.groupBoxmatrix.Controls.Add(this.cloudtbox);
            this.groupBoxmatrix.Controls.Add(this.button_SelectEntity);
            this.groupBoxmatrix.Controls.Add(this.textBoxgeofile);
            this.groupBoxmatrix.Controls.Add(this.radioBut_selpc);
            this.groupBoxmatrix.Controls.Add(this.radioBut_matrixfile);
            this.groupBoxmatrix.Location = new System.Drawing.Point(29, 60);
            this.groupBoxmatrix.Name = "groupBoxmatrix";
            this.groupBoxmatrix.Size = new System.Drawing.Size(464, 127);
            this.groupBoxmatrix.TabIndex = 16;
            this.groupBoxmatrix.TabStop = false;
            this.groupBoxmatrix.Text = "Sist. di riferimento";
            // 
            // but_selgeofile
            // 
            this.but_selgeofile.Location = new System.Drawing.Point(379, 68);
            this.but_selgeofile.Name = "but_selgeofile";
            this.but_selgeofile.Size = new System.Drawing.Size(49, 23);
            this.but_selgeofile.TabIndex = 22;
            this.but_selgeofile.Text = "...";
            this.but_selgeofile.UseVisualStyleBackColor = true;
            this.but_selgeofile.Click += new System.EventHandler(this.but_selgeofile_Click);
            // 
            // textBoxprysmelev
            // 
            this.textBoxprysmelev.Location = new System.Drawing.Point(164, 99);
            this.textBoxprysmelev.Name = "textBoxprysmelev";
            this.textBoxprysmelev.Size = new System.Drawing.Size(158, 20);
            this.textBoxprysmelev.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(102, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Diff. quota";
            // 
            // cloudtbox
            // 
            this.cloudtbox.Location = new System.Drawing.Point(103, 28);
            this.cloudtbox.Name = "cloudtbox";
            this.cloudtbox.Size = new System.Drawing.Size(270, 20);
            this.cloudtbox.TabIndex = 17;
            // 
            // button_SelectEntity
            // 
            this.button_SelectEntity.Image = ((System.Drawing.Image)(resources.GetObject("button_SelectEntity.Image")));
            this.button_SelectEntity.Location = new System.Drawing.Point(379, 27);
            this.button_SelectEntity.Name = "button_SelectEntity";
            this.button_SelectEntity.Size = new System.Drawing.Size(49, 23);
            this.button_SelectEntity.TabIndex = 16;
            this.button_SelectEntity.UseVisualStyleBackColor = true;
            this.button_SelectEntity.Click += new System.EventHandler(this.button_SelectEntity_Click);
            // 
            // radioButPoint
            // 
            this.radioButPoint.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.radioButPoint.AutoSize = true;
            this.radioButPoint.Checked = true;
            this.radioButPoint.Location = new System.Drawing.Point(370, 487);
            this.radioButPoint.Name = "radioButPoint";
            this.radioButPoint.Size = new System.Drawing.Size(49, 17);
            this.radioButPoint.TabIndex = 17;
            this.radioButPoint.TabStop = true;
            this.radioButPoint.Text = "Punti";
            this.radioButPoint.UseVisualStyleBackColor = true;
            this.radioButPoint.CheckedChanged += new System.EventHandler(this.radioButPoint_CheckedChanged);
            // 
            // radioButLine
            // 
            this.radioButLine.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.radioButLine.AutoSize = true;
            this.radioButLine.Location = new System.Drawing.Point(370, 515);
            this.radioButLine.Name = "radioButLine";
            this.radioButLine.Size = new System.Drawing.Size(81, 17);
            this.radioButLine.TabIndex = 18;
            this.radioButLine.Text = "3D Polilinea";
            this.radioButLine.UseVisualStyleBackColor = true;
            this.radioButLine.CheckedChanged += new System.EventHandler(this.radioButLine_CheckedChanged);
            // 
            // buttonexit
            // 
            this.buttonexit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.buttonexit.Location = new System.Drawing.Point(721, 512);
            this.buttonexit.Name = "buttonexit";
            this.buttonexit.Size = new System.Drawing.Size(72, 21);
            this.buttonexit.TabIndex = 21;
            this.buttonexit.Text = "Esci";
            this.buttonexit.UseVisualStyleBackColor = true;
            this.buttonexit.Click += new System.EventHandler(this.buttonexit_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(18, 23);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(779, 453);
            this.tabControl1.TabIndex = 22;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttonCreateBmp);
            this.tabPage1.Controls.Add(this.textBoxptfile);
            this.tabPage1.Controls.Add(this.labelSelectfile);
            this.tabPage1.Controls.Add(this.buttonselfile);
            this.tabPage1.Controls.Add(this.groupBoxmatrix);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(771, 427);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Impostazioni";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // buttonCreateBmp
            // 
            this.buttonCreateBmp.Location = new System.Drawing.Point(29, 226);
            this.buttonCreateBmp.Name = "buttonCreateBmp";
            this.buttonCreateBmp.Size = new System.Drawing.Size(135, 24);
            this.buttonCreateBmp.TabIndex = 21;
            this.buttonCreateBmp.Text = "Crea Immagine";
            this.buttonCreateBmp.UseVisualStyleBackColor = true;
            this.buttonCreateBmp.Click += new System.EventHandler(this.buttonCreateBmp_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.userControlImg1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(771, 427);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "ZF";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // userControlImg1
            // 
            this.userControlImg1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userControlImg1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.userControlImg1.DeleteDraw = false;
            this.userControlImg1.DrawPoint = false;
            this.userControlImg1.IsPickpoint = false;
            this.userControlImg1.Location = new System.Drawing.Point(6, 6);
            this.userControlImg1.Name = "userControlImg1";
            this.userControlImg1.Newline = true;
            this.userControlImg1.ScalaDisegno = 1F;
            this.userControlImg1.Size = new System.Drawing.Size(759, 411);
            this.userControlImg1.TabIndex = 0;
            this.userControlImg1.XOriginImg = 0F;
            this.userControlImg1.XTarget = -1;
            this.userControlImg1.YOriginImg = 0F;
            this.userControlImg1.YTarget = -1;
            this.userControlImg1.Zfbmp = null;
            this.userControlImg1.EventLeftButtonClick += new UserControlImg.LeftButtonClick(this.userControlImg1_EventLeftButtonClick);
            this.userControlImg1.EventMouseImgWheel += new UserControlImg.MouseImgWheel(this.userControlImg1_EventMouseImgWheel);
            this.userControlImg1.EventMouseMove += new UserControlImg.MouseMoveimg(this.userControlImg1_EventMouseMove);
            // 
            // labelzoom
            // 
            this.labelzoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.labelzoom.AutoSize = true;
            this.labelzoom.Location = new System.Drawing.Point(23, 505);
            this.labelzoom.Name = "labelzoom";
            this.labelzoom.Size = new System.Drawing.Size(34, 13);
            this.labelzoom.TabIndex = 24;
            this.labelzoom.Text = "Zoom";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.numericUpDown1.DecimalPlaces = 1;
            this.numericUpDown1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown1.Location = new System.Drawing.Point(62, 502);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(55, 20);
            this.numericUpDown1.TabIndex = 23;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // buttonhelp
            // 
            this.buttonhelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.buttonhelp.Location = new System.Drawing.Point(721, 486);
            this.buttonhelp.Name = "buttonhelp";
            this.buttonhelp.Size = new System.Drawing.Size(72, 21);
            this.buttonhelp.TabIndex = 25;
            this.buttonhelp.Text = "?";
            this.buttonhelp.UseVisualStyleBackColor = true;
            this.buttonhelp.Click += new System.EventHandler(this.buttonhelp_Click);
            // 
            // radioButvertex
            // 
            this.radioButvertex.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.radioButvertex.AutoSize = true;
            this.radioButvertex.Location = new System.Drawing.Point(461, 487);
            this.radioButvertex.Name = "radioButvertex";
            this.radioButvertex.Size = new System.Drawing.Size(54, 17);
            this.radioButvertex.TabIndex = 26;
            this.radioButvertex.Text = "Vertici";
            this.radioButvertex.UseVisualStyleBackColor = true;
            this.radioButvertex.CheckedChanged += new System.EventHandler(this.radioButvertex_CheckedChanged);
            // 
            // buttonclosepoly
            // 
            this.buttonclosepoly.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonclosepoly.Location = new System.Drawing.Point(457, 511);
            this.buttonclosepoly.Name = "buttonclosepoly";
            this.buttonclosepoly.Size = new System.Drawing.Size(101, 23);
            this.buttonclosepoly.TabIndex = 27;
            this.buttonclosepoly.Text = "Termina polilinea";
            this.buttonclosepoly.UseVisualStyleBackColor = true;
            this.buttonclosepoly.Click += new System.EventHandler(this.buttonclosepoly_Click);
            // 
            // textBox_ximg
            // 
            this.textBox_ximg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.textBox_ximg.Location = new System.Drawing.Point(170, 487);
            this.textBox_ximg.Name = "textBox_ximg";
            this.textBox_ximg.ReadOnly = true;
            this.textBox_ximg.Size = new System.Drawing.Size(65, 20);
            this.textBox_ximg.TabIndex = 28;
            // 
            // textBox_yimg
            // 
            this.textBox_yimg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.textBox_yimg.Location = new System.Drawing.Point(270, 487);
            this.textBox_yimg.Name = "textBox_yimg";
            this.textBox_yimg.ReadOnly = true;
            this.textBox_yimg.Size = new System.Drawing.Size(65, 20);
            this.textBox_yimg.TabIndex = 29;
            // 
            // label_pix
            // 
            this.label_pix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.label_pix.AutoSize = true;
            this.label_pix.Location = new System.Drawing.Point(140, 487);
            this.label_pix.Name = "label_pix";
            this.label_pix.Size = new System.Drawing.Size(29, 13);
            this.label_pix.TabIndex = 30;
            this.label_pix.Text = "Pixel";
            // 
            // label_line
            // 
            this.label_line.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.label_line.AutoSize = true;
            this.label_line.Location = new System.Drawing.Point(241, 487);
            this.label_line.Name = "label_line";
            this.label_line.Size = new System.Drawing.Size(27, 13);
            this.label_line.TabIndex = 31;
            this.label_line.Text = "Line";
            // 
            // label_xyz
            // 
            this.label_xyz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.label_xyz.AutoSize = true;
            this.label_xyz.Location = new System.Drawing.Point(141, 519);
            this.label_xyz.Name = "label_xyz";
            this.label_xyz.Size = new System.Drawing.Size(39, 13);
            this.label_xyz.TabIndex = 32;
            this.label_xyz.Text = "xyz [m]";
            // 
            // textBox_xyz
            // 
            this.textBox_xyz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.textBox_xyz.Location = new System.Drawing.Point(180, 513);
            this.textBox_xyz.Name = "textBox_xyz";
            this.textBox_xyz.ReadOnly = true;
            this.textBox_xyz.Size = new System.Drawing.Size(155, 20);
            this.textBox_xyz.TabIndex = 33;
            // 
            // but_erasedraw
            // 
            this.but_erasedraw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.but_erasedraw.Location = new System.Drawing.Point(586, 487);
            this.but_erasedraw.Name = "but_erasedraw";
            this.but_erasedraw.Size = new System.Drawing.Size(129, 23);
            this.but_erasedraw.TabIndex = 34;
            this.but_erasedraw.Text = "Cancella entita su vista";
            this.but_erasedraw.UseVisualStyleBackColor = true;
            this.but_erasedraw.Click += new System.EventHandler(this.but_erasedraw_Click);
            // 
            // CPointCloud_PickForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(828, 546);
            this.Controls.Add(this.but_erasedraw);
            this.Controls.Add(this.textBox_xyz);
            this.Controls.Add(this.label_xyz);
            this.Controls.Add(this.label_line);
            this.Controls.Add(this.label_pix);
            this.Controls.Add(this.textBox_yimg);
            this.Controls.Add(this.textBox_ximg);
            this.Controls.Add(this.buttonclosepoly);
            this.Controls.Add(this.radioButvertex);
            this.Controls.Add(this.buttonhelp);
            this.Controls.Add(this.labelzoom);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.radioButLine);
            this.Controls.Add(this.buttonexit);
            this.Controls.Add(this.radioButPoint);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CPointCloud_PickForm";
            this.Text = "Restituzione Entità";
            this.TopMost = true;
            this.groupBoxmatrix.ResumeLayout(false);
            this.groupBoxmatrix.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonselfile;
        private System.Windows.Forms.TextBox textBoxptfile;
        private System.Windows.Forms.Label labelSelectfile;
        private System.Windows.Forms.RadioButton radioBut_matrixfile;
        private System.Windows.Forms.RadioButton radioBut_selpc;
        private System.Windows.Forms.TextBox textBoxgeofile;
        private System.Windows.Forms.GroupBox groupBoxmatrix;
        private System.Windows.Forms.RadioButton radioButPoint;
        private System.Windows.Forms.RadioButton radioButLine;
        private System.Windows.Forms.Button buttonexit;
        private System.Windows.Forms.TextBox cloudtbox;
        private System.Windows.Forms.Button button_SelectEntity;
        private System.Windows.Forms.TextBox textBoxprysmelev;
        private System.Windows.Forms.Label label1;
        private PointCloudSetter.CSetter _entitySetter;
        private string _modelName;
        private Dizfs_namespaceMgd.IDizf _idizf;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private UserControlImg userControlImg1;
        private Quatania.CDTranslatorMgd.IDizionarioMgd _diz;
        private System.Windows.Forms.Button buttonCreateBmp;
        private System.Windows.Forms.Label labelzoom;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Button buttonhelp;
        private CmdType _entType;
        private System.Windows.Forms.RadioButton radioButvertex;
        private System.Windows.Forms.Button buttonclosepoly;
        private System.Windows.Forms.Button but_selgeofile;
        private System.Windows.Forms.TextBox textBox_ximg;
        private System.Windows.Forms.TextBox textBox_yimg;
        private System.Windows.Forms.Label label_pix;
        private System.Windows.Forms.Label label_line;
        private System.Windows.Forms.Label label_xyz;
        private System.Windows.Forms.TextBox textBox_xyz;
        private System.Windows.Forms.Button but_erasedraw;
        private ApplyRoTraMatrix _applymatrix;
        private double _prysmelev;
        private bool _inEditpoly;
        public double Prysmelev
        {
            set { _prysmelev = value; }
            get { return _prysmelev; }
        }


    }
}
