namespace Quatania.SezioniParametriche
{
    partial class LeggiParametricheControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripParametri = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemMin = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripParametroMin = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBoxMin = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemMax = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripParametroMax = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBoxMax = new System.Windows.Forms.ToolStripTextBox();
            this.panelLeggi = new System.Windows.Forms.Panel();
            this.panelDisegnoLegge = new System.Windows.Forms.Panel();
            this.toolStripLeggi = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSeleziona = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDisegna = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSalva = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLeggi = new System.Windows.Forms.ToolStripComboBox();
            this.tabControlParametri = new System.Windows.Forms.TabControl();
            this.tabPageTerrSx = new System.Windows.Forms.TabPage();
            this.tabPageParametri = new System.Windows.Forms.TabPage();
            this.tabPageTerrDx = new System.Windows.Forms.TabPage();
            this.tabControlSezione = new System.Windows.Forms.TabControl();
            this.elMargSx = new System.Windows.Forms.TabPage();
            this.elCent = new System.Windows.Forms.TabPage();
            this.elMargDx = new System.Windows.Forms.TabPage();
            this.textBoxMessaggi = new System.Windows.Forms.TextBox();
            this.contextMenuStripParametri.SuspendLayout();
            this.contextMenuStripParametroMin.SuspendLayout();
            this.contextMenuStripParametroMax.SuspendLayout();
            this.panelLeggi.SuspendLayout();
            this.toolStripLeggi.SuspendLayout();
            this.tabControlParametri.SuspendLayout();
            this.tabControlSezione.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripParametri
            // 
            this.contextMenuStripParametri.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMin,
            this.toolStripMenuItemMax});
            this.contextMenuStripParametri.Name = "contextMenuStripParametri";
            this.contextMenuStripParametri.ShowImageMargin = false;
            this.contextMenuStripParametri.Size = new System.Drawing.Size(81, 48);
            // 
            // toolStripMenuItemMin
            // 
            this.toolStripMenuItemMin.DropDown = this.contextMenuStripParametroMin;
            this.toolStripMenuItemMin.Name = "toolStripMenuItemMin";
            this.toolStripMenuItemMin.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemMin.Text = "Min";
            // 
            // contextMenuStripParametroMin
            // 
            this.contextMenuStripParametroMin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxMin});
            this.contextMenuStripParametroMin.Name = "contextMenuStripMin";
            this.contextMenuStripParametroMin.OwnerItem = this.toolStripMenuItemMin;
            this.contextMenuStripParametroMin.ShowImageMargin = false;
            this.contextMenuStripParametroMin.Size = new System.Drawing.Size(96, 27);
            // 
            // toolStripTextBoxMin
            // 
            this.toolStripTextBoxMin.Name = "toolStripTextBoxMin";
            this.toolStripTextBoxMin.Size = new System.Drawing.Size(60, 21);
            // 
            // toolStripMenuItemMax
            // 
            this.toolStripMenuItemMax.DropDown = this.contextMenuStripParametroMax;
            this.toolStripMenuItemMax.Name = "toolStripMenuItemMax";
            this.toolStripMenuItemMax.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItemMax.Text = "Max";
            // 
            // contextMenuStripParametroMax
            // 
            this.contextMenuStripParametroMax.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxMax});
            this.contextMenuStripParametroMax.Name = "contextMenuStripParametroMax";
            this.contextMenuStripParametroMax.OwnerItem = this.toolStripMenuItemMax;
            this.contextMenuStripParametroMax.ShowImageMargin = false;
            this.contextMenuStripParametroMax.Size = new System.Drawing.Size(96, 27);
            // 
            // toolStripTextBoxMax
            // 
            this.toolStripTextBoxMax.Name = "toolStripTextBoxMax";
            this.toolStripTextBoxMax.Size = new System.Drawing.Size(60, 21);
            // 
            // panelLeggi
            // 
            this.panelLeggi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLeggi.BackColor = System.Drawing.SystemColors.Control;
            this.panelLeggi.Controls.Add(this.panelDisegnoLegge);
            this.panelLeggi.Controls.Add(this.toolStripLeggi);
            this.panelLeggi.Location = new System.Drawing.Point(306, 3);
            this.panelLeggi.Name = "panelLeggi";
            this.panelLeggi.Size = new System.Drawing.Size(285, 213);
            this.panelLeggi.TabIndex = 2;
            // 
            // panelDisegnoLegge
            // 
            this.panelDisegnoLegge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDisegnoLegge.BackColor = System.Drawing.SystemColors.Control;
            this.panelDisegnoLegge.Location = new System.Drawing.Point(0, 27);
            this.panelDisegnoLegge.Name = "panelDisegnoLegge";
            this.panelDisegnoLegge.Size = new System.Drawing.Size(285, 182);
            this.panelDisegnoLegge.TabIndex = 1;
            // 
            // toolStripLeggi
            // 
            this.toolStripLeggi.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLeggi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSeleziona,
            this.toolStripButtonDisegna,
            this.toolStripButtonSalva,
            this.toolStripButtonHelp,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripComboBoxLeggi});
            this.toolStripLeggi.Location = new System.Drawing.Point(0, 0);
            this.toolStripLeggi.Name = "toolStripLeggi";
            this.toolStripLeggi.Size = new System.Drawing.Size(285, 25);
            this.toolStripLeggi.TabIndex = 0;
            this.toolStripLeggi.Text = "toolStrip1";
            this.toolStripLeggi.MouseEnter += new System.EventHandler(this.toolStripLeggi_MouseEnter);
            // 
            // toolStripButtonSeleziona
            // 
            this.toolStripButtonSeleziona.CheckOnClick = true;
            this.toolStripButtonSeleziona.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSeleziona.Image = global::Quatania.SezioniParametriche.Properties.Resources.select;
            this.toolStripButtonSeleziona.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSeleziona.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonSeleziona.Name = "toolStripButtonSeleziona";
            this.toolStripButtonSeleziona.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSeleziona.Text = "< Sel. Blocco";
            this.toolStripButtonSeleziona.ToolTipText = "Seleziona un blocco sezione";
            this.toolStripButtonSeleziona.Click += new System.EventHandler(this.toolStripButtonSeleziona_Click);
            // 
            // toolStripButtonDisegna
            // 
            this.toolStripButtonDisegna.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDisegna.Image = global::Quatania.SezioniParametriche.Properties.Resources.disegna;
            this.toolStripButtonDisegna.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.toolStripButtonDisegna.Name = "toolStripButtonDisegna";
            this.toolStripButtonDisegna.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDisegna.Text = "toolStripButton1";
            this.toolStripButtonDisegna.ToolTipText = "Aggiorna nel disegno i blocchi sezione selezionati";
            this.toolStripButtonDisegna.Click += new System.EventHandler(this.toolStripButtonDisegna_Click);
            // 
            // toolStripButtonSalva
            // 
            this.toolStripButtonSalva.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSalva.Image = global::Quatania.SezioniParametriche.Properties.Resources.save;
            this.toolStripButtonSalva.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSalva.Name = "toolStripButtonSalva";
            this.toolStripButtonSalva.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSalva.Text = "toolStripButtonSalva";
            this.toolStripButtonSalva.ToolTipText = "Salva i blocchi sezione come DWG";
            this.toolStripButtonSalva.Click += new System.EventHandler(this.toolStripButtonSalva_Click);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHelp.Image = global::Quatania.SezioniParametriche.Properties.Resources.aiuto;
            this.toolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonHelp.Text = "toolStripButton1";
            this.toolStripButtonHelp.ToolTipText = "Aiuto";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(40, 22);
            this.toolStripLabel1.Text = "Legge:";
            // 
            // toolStripComboBoxLeggi
            // 
            this.toolStripComboBoxLeggi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxLeggi.Items.AddRange(new object[] {
            "XY",
            "V",
            "PAD",
            "PPAD",
            "P2P",
            "POP",
            "ET"});
            this.toolStripComboBoxLeggi.Name = "toolStripComboBoxLeggi";
            this.toolStripComboBoxLeggi.Size = new System.Drawing.Size(80, 25);
            this.toolStripComboBoxLeggi.ToolTipText = "Legge corrente";
            this.toolStripComboBoxLeggi.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLeggi_SelectedIndexChanged);
            // 
            // tabControlParametri
            // 
            this.tabControlParametri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlParametri.Controls.Add(this.tabPageTerrSx);
            this.tabControlParametri.Controls.Add(this.tabPageParametri);
            this.tabControlParametri.Controls.Add(this.tabPageTerrDx);
            this.tabControlParametri.Location = new System.Drawing.Point(595, 3);
            this.tabControlParametri.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlParametri.Name = "tabControlParametri";
            this.tabControlParametri.Padding = new System.Drawing.Point(0, 0);
            this.tabControlParametri.SelectedIndex = 0;
            this.tabControlParametri.Size = new System.Drawing.Size(243, 319);
            this.tabControlParametri.TabIndex = 3;
            this.tabControlParametri.SelectedIndexChanged += new System.EventHandler(this.tabControlParametri_SelectedIndexChanged);
            // 
            // tabPageTerrSx
            // 
            this.tabPageTerrSx.Location = new System.Drawing.Point(4, 22);
            this.tabPageTerrSx.Name = "tabPageTerrSx";
            this.tabPageTerrSx.Size = new System.Drawing.Size(235, 293);
            this.tabPageTerrSx.TabIndex = 0;
            this.tabPageTerrSx.Text = "Terreno Sx";
            this.tabPageTerrSx.UseVisualStyleBackColor = true;
            // 
            // tabPageParametri
            // 
            this.tabPageParametri.Location = new System.Drawing.Point(4, 22);
            this.tabPageParametri.Name = "tabPageParametri";
            this.tabPageParametri.Size = new System.Drawing.Size(235, 293);
            this.tabPageParametri.TabIndex = 1;
            this.tabPageParametri.Text = "Parametri";
            this.tabPageParametri.UseVisualStyleBackColor = true;
            // 
            // tabPageTerrDx
            // 
            this.tabPageTerrDx.Location = new System.Drawing.Point(4, 22);
            this.tabPageTerrDx.Name = "tabPageTerrDx";
            this.tabPageTerrDx.Size = new System.Drawing.Size(235, 293);
            this.tabPageTerrDx.TabIndex = 2;
            this.tabPageTerrDx.Text = "Terreno Dx";
            this.tabPageTerrDx.UseVisualStyleBackColor = true;
            // 
            // tabControlSezione
            // 
            this.tabControlSezione.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlSezione.Controls.Add(this.elMargSx);
            this.tabControlSezione.Controls.Add(this.elCent);
            this.tabControlSezione.Controls.Add(this.elMargDx);
            this.tabControlSezione.ItemSize = new System.Drawing.Size(90, 21);
            this.tabControlSezione.Location = new System.Drawing.Point(3, 3);
            this.tabControlSezione.Name = "tabControlSezione";
            this.tabControlSezione.SelectedIndex = 0;
            this.tabControlSezione.Size = new System.Drawing.Size(300, 316);
            this.tabControlSezione.TabIndex = 4;
            this.tabControlSezione.SelectedIndexChanged += new System.EventHandler(this.tabControlSezione_SelectedIndexChanged);
            // 
            // elMargSx
            // 
            this.elMargSx.Location = new System.Drawing.Point(4, 25);
            this.elMargSx.Name = "elMargSx";
            this.elMargSx.Size = new System.Drawing.Size(292, 287);
            this.elMargSx.TabIndex = 0;
            this.elMargSx.Text = "Elem. Marginale Sx";
            this.elMargSx.UseVisualStyleBackColor = true;
            // 
            // elCent
            // 
            this.elCent.Location = new System.Drawing.Point(4, 25);
            this.elCent.Name = "elCent";
            this.elCent.Size = new System.Drawing.Size(292, 287);
            this.elCent.TabIndex = 1;
            this.elCent.Text = "Sez. Centrale";
            this.elCent.UseVisualStyleBackColor = true;
            // 
            // elMargDx
            // 
            this.elMargDx.Location = new System.Drawing.Point(4, 25);
            this.elMargDx.Name = "elMargDx";
            this.elMargDx.Size = new System.Drawing.Size(292, 287);
            this.elMargDx.TabIndex = 2;
            this.elMargDx.Text = "Elem. Marginale Dx";
            this.elMargDx.UseVisualStyleBackColor = true;
            // 
            // textBoxMessaggi
            // 
            this.textBoxMessaggi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMessaggi.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMessaggi.Location = new System.Drawing.Point(305, 218);
            this.textBoxMessaggi.Multiline = true;
            this.textBoxMessaggi.Name = "textBoxMessaggi";
            this.textBoxMessaggi.ReadOnly = true;
            this.textBoxMessaggi.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMessaggi.Size = new System.Drawing.Size(286, 97);
            this.textBoxMessaggi.TabIndex = 5;
            // 
            // LeggiParametricheControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabControlSezione);
            this.Controls.Add(this.tabControlParametri);
            this.Controls.Add(this.panelLeggi);
            this.Controls.Add(this.textBoxMessaggi);
            this.Name = "LeggiParametricheControl";
            this.Size = new System.Drawing.Size(838, 322);
            this.contextMenuStripParametri.ResumeLayout(false);
            this.contextMenuStripParametroMin.ResumeLayout(false);
            this.contextMenuStripParametroMin.PerformLayout();
            this.contextMenuStripParametroMax.ResumeLayout(false);
            this.contextMenuStripParametroMax.PerformLayout();
            this.panelLeggi.ResumeLayout(false);
            this.panelLeggi.PerformLayout();
            this.toolStripLeggi.ResumeLayout(false);
            this.toolStripLeggi.PerformLayout();
            this.tabControlParametri.ResumeLayout(false);
            this.tabControlSezione.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelLeggi;
        private System.Windows.Forms.ToolStrip toolStripLeggi;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxLeggi;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panelDisegnoLegge;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripParametri;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMin;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMax;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripParametroMin;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxMin;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripParametroMax;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxMax;
        private System.Windows.Forms.TabControl tabControlParametri;
        private System.Windows.Forms.TabPage tabPageTerrSx;
        private System.Windows.Forms.TabPage tabPageParametri;
        private System.Windows.Forms.TabPage tabPageTerrDx;
        private System.Windows.Forms.TabControl tabControlSezione;
        private System.Windows.Forms.TabPage elMargSx;
        private System.Windows.Forms.TabPage elCent;
        private System.Windows.Forms.TabPage elMargDx;
        private System.Windows.Forms.ToolStripButton toolStripButtonSeleziona;
        private System.Windows.Forms.ToolStripButton toolStripButtonDisegna;
        private System.Windows.Forms.TextBox textBoxMessaggi;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSalva;
    }
}
