/*
 * A tool window for one point-cloud entity: it lets the user pick the entity and adjust how it is
 * drawn, and each change is sent at once to a PointCloudSetter.CSetter created in Load. The
 * adjustable settings are view mode, point and triangle colour source, dynamic zoom and the
 * maximum number of visible points. Picking an entity reads its current settings back into the
 * controls and fills the list view with its named point selections, whose check boxes decide which
 * selections are active. Load publishes the form through CRunningFormReference and registers it as
 * an observer; Closed undoes both after resetting the selection and disposing the setter. Every
 * handler that touches entitySetter relies on Load having run first.
 */
namespace PointCloudForm
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Reflection;

	using Quatania.CDTranslatorMgd;

    /// <summary>
    /// Implements IObserver and registers itself with CRunningFormReference.listViewSubject;
    /// UpdateListView is public so selection names can also be pushed in from outside the form.
    /// </summary>
    public class CSetterForm : System.Windows.Forms.Form, IObserver
	{
		/// <summary>
		/// Created in Load and disposed in Closed; all display changes and selection queries go
		/// through it.
		/// </summary>
		private PointCloudSetter.CSetter                     entitySetter;
		/// <summary>
		/// Entity name from the last non-empty SelectEntityDataMgd result; UpdateListView ignores
		/// names sent for any other model.
		/// </summary>
		private String                                       modelName;
		/// <summary>
		/// Holds the item text captured in BeforeLabelEdit, used as the old name when
		/// AfterLabelEdit renames the selection.
		/// </summary>
		private String                                       selectionName;
    
		/// <summary>
		/// Translation dictionary; every visible string is passed through diz.TrMsg with the
		/// Italian text as key.
		/// </summary>
		IDizionarioMgd diz;
		private System.Windows.Forms.RadioButton             radioButton_TrianglesLayerColor;
		private System.Windows.Forms.RadioButton             radioButton_TrianglesRGBColor;
		private System.Windows.Forms.Label                   label1;
		private System.Windows.Forms.Button                  button_OK;
		private System.Windows.Forms.Button                  button_Cancel;
		private System.Windows.Forms.CheckBox                checkBox_DynamicZoom;
		private System.Windows.Forms.RadioButton             radioButton_Tri;
		private System.Windows.Forms.RadioButton             radioButton_PointsTri;
		private System.Windows.Forms.RadioButton             radioButton_Points;
		private System.Windows.Forms.Button                  button_SelectEntity;
		private System.Windows.Forms.ListView                listView_Selection;
		private System.Windows.Forms.ColumnHeader            columnHeader1;
		private System.Windows.Forms.RadioButton             radioButton_PointsLayerColor;
		private System.Windows.Forms.RadioButton             radioButton_PointsRGBColor;
		private System.Windows.Forms.Button                  button_Help;
		private System.Windows.Forms.TextBox                 textBox_NMAXPV;
		private System.Windows.Forms.GroupBox                groupBox1;
		private System.Windows.Forms.GroupBox                groupBox2;
		private System.Windows.Forms.GroupBox                groupBox3;
		private System.Windows.Forms.Button                  button_Save_Ascii_Selection;

        private System.Windows.Forms.TextBox textBox_EntityName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSetterForm));
            this.listView_Selection = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton_TrianglesLayerColor = new System.Windows.Forms.RadioButton();
            this.radioButton_TrianglesRGBColor = new System.Windows.Forms.RadioButton();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.checkBox_DynamicZoom = new System.Windows.Forms.CheckBox();
            this.radioButton_Tri = new System.Windows.Forms.RadioButton();
            this.radioButton_PointsTri = new System.Windows.Forms.RadioButton();
            this.radioButton_Points = new System.Windows.Forms.RadioButton();
            this.button_SelectEntity = new System.Windows.Forms.Button();
            this.textBox_EntityName = new System.Windows.Forms.TextBox();
            this.radioButton_PointsLayerColor = new System.Windows.Forms.RadioButton();
            this.radioButton_PointsRGBColor = new System.Windows.Forms.RadioButton();
            this.button_Help = new System.Windows.Forms.Button();
            this.textBox_NMAXPV = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button_Save_Ascii_Selection = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_Selection
            // 
            this.listView_Selection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.listView_Selection.BackColor = System.Drawing.SystemColors.Window;
            this.listView_Selection.CheckBoxes = true;
            this.listView_Selection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1});
            this.listView_Selection.FullRowSelect = true;
            this.listView_Selection.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_Selection.LabelEdit = true;
            this.listView_Selection.Location = new System.Drawing.Point(12, 376);
            this.listView_Selection.Name = "listView_Selection";
            this.listView_Selection.Size = new System.Drawing.Size(244, 140);
            this.listView_Selection.TabIndex = 11;
            this.listView_Selection.View = System.Windows.Forms.View.Details;
            this.listView_Selection.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_Selection_AfterLabelEdit);
            this.listView_Selection.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_Selection_BeforeLabelEdit);
            this.listView_Selection.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_Selection_ItemCheck);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Lista di Selezioni di Punti";
            this.columnHeader1.Width = 240;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(84, 348);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(172, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Max. Num. Punti Visibili";
            // 
            // radioButton_TrianglesLayerColor
            // 
            this.radioButton_TrianglesLayerColor.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_TrianglesLayerColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_TrianglesLayerColor.Location = new System.Drawing.Point(16, 20);
            this.radioButton_TrianglesLayerColor.Name = "radioButton_TrianglesLayerColor";
            this.radioButton_TrianglesLayerColor.Size = new System.Drawing.Size(152, 16);
            this.radioButton_TrianglesLayerColor.TabIndex = 0;
            this.radioButton_TrianglesLayerColor.Text = "Da Layer";
            this.radioButton_TrianglesLayerColor.Click += new System.EventHandler(this.radioButton_TrianglesLayerColor_Click);
            // 
            // radioButton_TrianglesRGBColor
            // 
            this.radioButton_TrianglesRGBColor.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_TrianglesRGBColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_TrianglesRGBColor.Location = new System.Drawing.Point(16, 40);
            this.radioButton_TrianglesRGBColor.Name = "radioButton_TrianglesRGBColor";
            this.radioButton_TrianglesRGBColor.Size = new System.Drawing.Size(140, 16);
            this.radioButton_TrianglesRGBColor.TabIndex = 1;
            this.radioButton_TrianglesRGBColor.Text = "Da File";
            this.radioButton_TrianglesRGBColor.CheckedChanged += new System.EventHandler(this.radioButton_TrianglesRGBColor_CheckedChanged);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_OK.BackColor = System.Drawing.SystemColors.Control;
            this.button_OK.Location = new System.Drawing.Point(12, 568);
            this.button_OK.Name = "button_OK";
            this.button_OK.TabIndex = 5;
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.button_Cancel.Location = new System.Drawing.Point(96, 568);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.TabIndex = 6;
            this.button_Cancel.Text = "Annulla";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // checkBox_DynamicZoom
            // 
            this.checkBox_DynamicZoom.BackColor = System.Drawing.SystemColors.Control;
            this.checkBox_DynamicZoom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox_DynamicZoom.Location = new System.Drawing.Point(12, 308);
            this.checkBox_DynamicZoom.Name = "checkBox_DynamicZoom";
            this.checkBox_DynamicZoom.Size = new System.Drawing.Size(124, 24);
            this.checkBox_DynamicZoom.TabIndex = 7;
            this.checkBox_DynamicZoom.Text = "Zoom Dinamico";
            this.checkBox_DynamicZoom.CheckedChanged += new System.EventHandler(this.checkBox_Zoom_CheckedChanged);
            // 
            // radioButton_Tri
            // 
            this.radioButton_Tri.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_Tri.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_Tri.Location = new System.Drawing.Point(16, 40);
            this.radioButton_Tri.Name = "radioButton_Tri";
            this.radioButton_Tri.Size = new System.Drawing.Size(148, 16);
            this.radioButton_Tri.TabIndex = 17;
            this.radioButton_Tri.Text = "Solo Triangoli";
            this.radioButton_Tri.Click += new System.EventHandler(this.radioButton_Tri_Click);
            // 
            // radioButton_PointsTri
            // 
            this.radioButton_PointsTri.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_PointsTri.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_PointsTri.Location = new System.Drawing.Point(16, 60);
            this.radioButton_PointsTri.Name = "radioButton_PointsTri";
            this.radioButton_PointsTri.Size = new System.Drawing.Size(160, 16);
            this.radioButton_PointsTri.TabIndex = 18;
            this.radioButton_PointsTri.Text = "Punti e Triangoli";
            this.radioButton_PointsTri.Click += new System.EventHandler(this.radioButton_PointsTri_Click);
            // 
            // radioButton_Points
            // 
            this.radioButton_Points.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_Points.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_Points.Location = new System.Drawing.Point(16, 20);
            this.radioButton_Points.Name = "radioButton_Points";
            this.radioButton_Points.Size = new System.Drawing.Size(128, 16);
            this.radioButton_Points.TabIndex = 16;
            this.radioButton_Points.Text = "Solo Punti";
            this.radioButton_Points.Click += new System.EventHandler(this.radioButton_Points_Click);
            // 
            // button_SelectEntity
            // 
            this.button_SelectEntity.BackColor = System.Drawing.SystemColors.Control;
            this.button_SelectEntity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_SelectEntity.Image = ((System.Drawing.Image)(resources.GetObject("button_SelectEntity.Image")));
            this.button_SelectEntity.Location = new System.Drawing.Point(12, 12);
            this.button_SelectEntity.Name = "button_SelectEntity";
            this.button_SelectEntity.Size = new System.Drawing.Size(28, 28);
            this.button_SelectEntity.TabIndex = 14;
            this.button_SelectEntity.Click += new System.EventHandler(this.button_SelectEntity_Click);
            // 
            // textBox_EntityName
            // 
            this.textBox_EntityName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_EntityName.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_EntityName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_EntityName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBox_EntityName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox_EntityName.Location = new System.Drawing.Point(88, 12);
            this.textBox_EntityName.Name = "textBox_EntityName";
            this.textBox_EntityName.ReadOnly = true;
            this.textBox_EntityName.Size = new System.Drawing.Size(168, 13);
            this.textBox_EntityName.TabIndex = 29;
            this.textBox_EntityName.Text = "";
            // 
            // radioButton_PointsLayerColor
            // 
            this.radioButton_PointsLayerColor.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_PointsLayerColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_PointsLayerColor.Location = new System.Drawing.Point(16, 20);
            this.radioButton_PointsLayerColor.Name = "radioButton_PointsLayerColor";
            this.radioButton_PointsLayerColor.Size = new System.Drawing.Size(132, 16);
            this.radioButton_PointsLayerColor.TabIndex = 0;
            this.radioButton_PointsLayerColor.Text = "Da Layer";
            this.radioButton_PointsLayerColor.Click += new System.EventHandler(this.radioButton_PointsLayerColor_Click);
            // 
            // radioButton_PointsRGBColor
            // 
            this.radioButton_PointsRGBColor.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_PointsRGBColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioButton_PointsRGBColor.Location = new System.Drawing.Point(16, 40);
            this.radioButton_PointsRGBColor.Name = "radioButton_PointsRGBColor";
            this.radioButton_PointsRGBColor.Size = new System.Drawing.Size(124, 16);
            this.radioButton_PointsRGBColor.TabIndex = 1;
            this.radioButton_PointsRGBColor.Text = "Da File";
            this.radioButton_PointsRGBColor.Click += new System.EventHandler(this.radioButton_PointsRGBColor_Click);
            // 
            // button_Help
            // 
            this.button_Help.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button_Help.BackColor = System.Drawing.SystemColors.Control;
            this.button_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Help.Location = new System.Drawing.Point(180, 568);
            this.button_Help.Name = "button_Help";
            this.button_Help.TabIndex = 13;
            this.button_Help.Text = "?";
            this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
            // 
            // textBox_NMAXPV
            // 
            this.textBox_NMAXPV.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_NMAXPV.Location = new System.Drawing.Point(12, 344);
            this.textBox_NMAXPV.Name = "textBox_NMAXPV";
            this.textBox_NMAXPV.Size = new System.Drawing.Size(68, 20);
            this.textBox_NMAXPV.TabIndex = 0;
            this.textBox_NMAXPV.Text = "textBox1";
            this.textBox_NMAXPV.TextChanged += new System.EventHandler(this.textBox_NMAXPV_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.radioButton_PointsLayerColor,
                        this.radioButton_PointsRGBColor});
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(12, 56);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(244, 68);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Colore Punti";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.radioButton_PointsTri,
                        this.radioButton_Tri,
                        this.radioButton_Points});
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(12, 208);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(244, 88);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Visualizzazione";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.radioButton_TrianglesRGBColor,
                        this.radioButton_TrianglesLayerColor});
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(12, 132);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(244, 68);
            this.groupBox3.TabIndex = 32;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Colore Triangoli";
            // 
            // button_Save_Ascii_Selection
            // 
            this.button_Save_Ascii_Selection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Save_Ascii_Selection.Location = new System.Drawing.Point(12, 524);
            this.button_Save_Ascii_Selection.Name = "button_Save_Ascii_Selection";
            this.button_Save_Ascii_Selection.Size = new System.Drawing.Size(150, 23);
            this.button_Save_Ascii_Selection.TabIndex = 33;
            this.button_Save_Ascii_Selection.Text = "Esporta ASCII Selezioni";
            this.button_Save_Ascii_Selection.Click += new System.EventHandler(this.button_Save_Ascii_Selection_Click);
            // 
            // CSetterForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(268, 602);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.button_Save_Ascii_Selection,
                        this.groupBox3,
                        this.groupBox2,
                        this.groupBox1,
                        this.button_Help,
                        this.button_Cancel,
                        this.button_OK,
                        this.checkBox_DynamicZoom,
                        this.button_SelectEntity,
                        this.textBox_EntityName,
                        this.textBox_NMAXPV,
                        this.label1,
                        this.listView_Selection});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CSetterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gestione Entita";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CSetterForm_Load);
            this.Closed += new System.EventHandler(this.CSetterForm_Closed);
            this.Activated += new System.EventHandler(this.CSetterForm_Activated);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Returns 1 between Load, which sets setterForm, and Closed, which clears it; otherwise
		/// returns 0.
		/// </summary>
		public static int GetIfCreated()
		{
			if ( CRunningFormReference.setterForm == null )
				return 0;
			return 1;
		}

        public CSetterForm()
        {
			// diz must be assigned before StringTraduction runs, and StringTraduction needs the
			// controls InitializeComponent creates, so these three steps keep this order.
			diz = IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");

            InitializeComponent();
			StringTraduction();
        }
 
 		~CSetterForm()
        {
        }

		/// <summary>
		/// Overwrites the designer texts with translated ones; the entity-name placeholder and the
		/// tooltip are translated later, in Load.
		/// </summary>
		void StringTraduction()
		{
            // label e button
			columnHeader1.Text =  diz.TrMsg("Lista di Selezioni di Punti");
			label1.Text =  diz.TrMsg("Max. Num. Punti Visibili");
			radioButton_TrianglesLayerColor.Text = diz.TrMsg("Da Layer");
			radioButton_TrianglesRGBColor.Text = diz.TrMsg("Da File");
			checkBox_DynamicZoom.Text = diz.TrMsg("Zoom Dinamico");
			radioButton_Tri.Text = diz.TrMsg("Solo Triangoli");
			radioButton_PointsTri.Text = diz.TrMsg("Punti e Triangoli");
			radioButton_Points.Text = diz.TrMsg("Solo Punti");
			radioButton_PointsLayerColor.Text = diz.TrMsg("Da Layer");
			radioButton_PointsRGBColor.Text = diz.TrMsg("Da File");
			groupBox1.Text = diz.TrMsg("Colore Punti");
			groupBox2.Text = diz.TrMsg("Visualizzazione");
			groupBox3.Text = diz.TrMsg("Colore Triangoli");
			this.Text = diz.TrMsg("Gestione Entita");
			button_Save_Ascii_Selection.Text = diz.TrMsg("Esporta ASCII Selezioni");
		}
 
        private void CSetterForm_Load(object sender, System.EventArgs e)
        {
            // The setter is created before any control is set below, because setting the zoom
            // check box, the triangle RGB radio and the text box raises change events whose
            // handlers call entitySetter.
            entitySetter              = new PointCloudSetter.CSetter();
            CRunningFormReference.setterForm = this;
            CRunningFormReference.listViewSubject.RegisterObserver(this);


            checkBox_DynamicZoom.Checked         = true;
            radioButton_Points.Checked           = true;
            radioButton_Tri.Checked              = false;
            radioButton_PointsTri.Checked        = false;
            radioButton_PointsLayerColor.Checked = false;
            radioButton_PointsRGBColor.Checked   = true;
            radioButton_TrianglesLayerColor.Checked = false;
            radioButton_TrianglesRGBColor.Checked = true;
            // Replaces the designer text, which raises TextChanged and sends a limit of 2000 to
            // the setter.
            textBox_NMAXPV.Text                  = "2000";
            textBox_EntityName.Text              = diz.TrMsg("Nessuna Entita' Selezionata");
			//  new ToolTip
			ToolTip tooltip1 = new ToolTip();
			
			// Times are in milliseconds: the tooltip appears after 1 s, stays 5 s, and re-shows
			// after 0.5 s; ShowAlways shows it even when the form is not active.
			tooltip1.AutoPopDelay = 5000;
			tooltip1.InitialDelay = 1000;
			tooltip1.ReshowDelay = 500;
			tooltip1.ShowAlways = true;

			tooltip1.SetToolTip(this.button_SelectEntity, diz.TrMsg("Seleziona Entita'"));

        }  
          
        /// <summary>
        /// Clears any active selection and redraws before disposing the setter, then unregisters
        /// the observer and clears setterForm so GetIfCreated returns 0.
        /// </summary>
        private void CSetterForm_Closed(object sender, System.EventArgs e)
        {
            entitySetter.ResetSelectionMgd();
            entitySetter.RefreshMgd();
            entitySetter.Dispose();
            CRunningFormReference.listViewSubject.RemoveObserver(this);
            
            CRunningFormReference.setterForm = null;
        }
        
        /// <summary>
        /// Also fires when Load or button_SelectEntity_Click set Checked from code, so it echoes
        /// those values back to the setter. Like every setter handler here, it hides the form for
        /// the duration of the call.
        /// </summary>
        private void checkBox_Zoom_CheckedChanged(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetDynamicZoomMgd( checkBox_DynamicZoom.Checked );
            Visible = true;
        }

        /// <summary>
        /// Mapping of the three view radios: Points gives kNoTexture, Tri gives kNoPoints,
        /// PointsTri gives kAll. It runs only on a user click.
        /// </summary>
        private void radioButton_Points_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetPointTriModeMgd( CommonStructMgd.CloudViewMode.kNoTexture );
            Visible = true;
        }

        private void radioButton_Tri_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetPointTriModeMgd( CommonStructMgd.CloudViewMode.kNoPoints );
            Visible = true;
        }

        private void radioButton_PointsTri_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetPointTriModeMgd( CommonStructMgd.CloudViewMode.kAll );
            Visible = true;
        }

        /// <summary>
        /// Point colour from the layer; the RGB radio below selects kFromFile.
        /// </summary>
        private void radioButton_PointsLayerColor_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetPointColorMgd( CommonStructMgd.CloudColorMode.kFromLayer );
            Visible = true;
        }
    
        private void radioButton_PointsRGBColor_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetPointColorMgd( CommonStructMgd.CloudColorMode.kFromFile );
            Visible = true;
        }
    
        /// <summary>
        /// Wired to Click, so unlike its RGB partner it does not fire when the triangle colour is
        /// set from code.
        /// </summary>
        private void radioButton_TrianglesLayerColor_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            entitySetter.SetTriangleColorMgd( CommonStructMgd.CloudColorMode.kFromLayer );
            Visible = true;
        }
    
        /// <summary>
        /// Unlike the other radio buttons this one is wired to CheckedChanged, so it also fires
        /// when the triangle colour is set from code and when the button becomes unchecked. In the
        /// unchecked case it does nothing.
        /// </summary>
        private void radioButton_TrianglesRGBColor_CheckedChanged(object sender, System.EventArgs e)
        {
            if ( !radioButton_TrianglesRGBColor.Checked )
                return;
            Visible = false;
            entitySetter.SetTriangleColorMgd( CommonStructMgd.CloudColorMode.kFromFile );
            Visible = true;
        }

        /// <summary>
        /// Fires on every keystroke and on code updates, so typing 1500 sends 1, 15, 150 and then
        /// 1500.
        /// </summary>
        private void textBox_NMAXPV_TextChanged(object sender, System.EventArgs e)
        {
            Visible = false;
            try
            {
              // UInt32 cannot be negative, so the check below catches only zero. "0" gives 2000,
              // "150" gives 150, and an empty or non-numeric text throws FormatException and gives
              // 2000. "-1" or "5000000000" throws OverflowException and also gives 2000.
              UInt32 num = UInt32.Parse( textBox_NMAXPV.Text );
              if ( num <= 0 )
                entitySetter.SetMaxNumPointsInsideVportMgd( 2000 );
              else    
                entitySetter.SetMaxNumPointsInsideVportMgd( num );
            }
            catch( System.FormatException )
            {
                entitySetter.SetMaxNumPointsInsideVportMgd( 2000 );
            }
            catch( System.OverflowException )
            {
                entitySetter.SetMaxNumPointsInsideVportMgd( 2000 );
            }
            Visible = true;
        }
  
        private void button_SelectEntity_Click(object sender, System.EventArgs e)
        {
            Visible = false;
            // An empty string means no entity was picked, and then the form and modelName stay
            // unchanged.
            String entityName = entitySetter.SelectEntityDataMgd();
            if ( entityName != "" )
            {
                modelName = entityName;
                textBox_EntityName.Text = modelName;

                UInt32 nMaxPoints = entitySetter.GetMaxNumPointsInsideVportMgd();
                // Setting these controls from code raises TextChanged and CheckedChanged, so the
                // limit, the zoom and a kFromFile triangle colour are sent back to the setter
                // right after being read.
                textBox_NMAXPV.Text = nMaxPoints.ToString();
                
                bool zoomSet = entitySetter.GetDynamicZoomMgd();
                checkBox_DynamicZoom.Checked = zoomSet;

                CommonStructMgd.CloudViewMode viewMode = entitySetter.GetPointTriModeMgd();
                // A mode value other than these three leaves the radios as they were.
                if ( viewMode == CommonStructMgd.CloudViewMode.kNoTexture )
                {
                  radioButton_Points.Checked   = true;
                  radioButton_Tri.Checked      = false;
                  radioButton_PointsTri.Checked= false;
                }
                else if ( viewMode == CommonStructMgd.CloudViewMode.kNoPoints )
                {
                  radioButton_Points.Checked   = false;
                  radioButton_Tri.Checked      = true;
                  radioButton_PointsTri.Checked= false;
                }
                else if ( viewMode == CommonStructMgd.CloudViewMode.kAll )
                {
                  radioButton_Points.Checked   = false;
                  radioButton_Tri.Checked      = false;
                  radioButton_PointsTri.Checked= true;
                }

                
                CommonStructMgd.CloudColorMode pointColorMode = entitySetter.GetPointColorMgd();
                if ( pointColorMode == CommonStructMgd.CloudColorMode.kFromLayer )
                {
                  radioButton_PointsLayerColor.Checked = true;
                  radioButton_PointsRGBColor.Checked   = false;
                }
                else if ( pointColorMode == CommonStructMgd.CloudColorMode.kFromFile )
                {
                  radioButton_PointsLayerColor.Checked = false;
                  radioButton_PointsRGBColor.Checked   = true;
                }

                
                CommonStructMgd.CloudColorMode triangleColorMode = entitySetter.GetTriangleColorMgd();
                if ( triangleColorMode == CommonStructMgd.CloudColorMode.kFromLayer )
                {
                  radioButton_TrianglesLayerColor.Checked = true;
                  radioButton_TrianglesRGBColor.Checked   = false;
                }
                else if ( triangleColorMode == CommonStructMgd.CloudColorMode.kFromFile )
                {
                  radioButton_TrianglesLayerColor.Checked = false;
                  radioButton_TrianglesRGBColor.Checked   = true;
                }

                
                // modelName must already hold the new name, since UpdateListView adds nothing when
                // its argument differs from this.modelName.
                String[] selectionNameList = entitySetter.GetSelectionNameMgd( modelName );

                listView_Selection.Items.Clear();
                UpdateListView( modelName, selectionNameList );
            }
            Visible = true;
        }
        
        
        /// <summary>
        /// e.CurrentValue is the state before the click, and item.Checked still shows that old
        /// state, so the clicked item is skipped by index.
        /// </summary>
        private void listView_Selection_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            Visible = false;
            // The item is becoming checked. If no other item is checked, the selection is nulled
            // first so only this one is active; otherwise it is added. For example, with A
            // checked, checking B activates B as well.
            if ( e.CurrentValue == CheckState.Unchecked )
            {
                ListView.ListViewItemCollection itemCollection = listView_Selection.Items;
                bool atLeastOne = false;
                foreach( ListViewItem item in itemCollection )
                {
                  if ( ( item.Index != e.Index ) && ( item.Checked ) )
                      atLeastOne = true;
                }

                if ( atLeastOne == false )
                  entitySetter.SetNullSelectionMgd();

                entitySetter.ActivateSelectionMgd( listView_Selection.Items[e.Index].Text );
                entitySetter.RefreshMgd();
            }
            else if ( e.CurrentValue == CheckState.Checked )
            {
                entitySetter.SetNullSelectionMgd();

                ListView.ListViewItemCollection itemCollection = listView_Selection.Items;
                bool atLeastOne = false;
                foreach( ListViewItem item in itemCollection )
                {
                  if ( ( item.Index != e.Index ) && ( item.Checked ) )
                  {
                      entitySetter.ActivateSelectionMgd( item.Text );
                      atLeastOne = true;
                  }
                }
                if ( atLeastOne == false )
                  entitySetter.ResetSelectionMgd();
   
                entitySetter.RefreshMgd();
            }
            Visible = true;
        }

        /// <summary>
        /// Appends each non-empty name not already in the list, so with list [A] and names [A, "",
        /// B, B] only one B is added. pointsSelectionName must not be null, since foreach over null
        /// throws.
        /// </summary>
        public void UpdateListView( String modelName, String[] pointsSelectionName )
        {
            if ( this.modelName == modelName ) 
            {
				bool match;
                foreach( String name in pointsSelectionName )
                {
                    if ( name != "" )
                    {
                       match = false;
                       foreach( ListViewItem item in listView_Selection.Items )
                       {
                           if ( item.Text == name )
                           {
                              match = true;
                              break;
                           }
                       }
                       if ( match == false )
                         listView_Selection.Items.Add( name );
                    }
                }
            }
        }
    
        private void CSetterForm_Activated(object sender, System.EventArgs e)
        {
            // Re-asserts TopMost each time the form is activated.
            this.TopMost = true;
        }
    
        private void listView_Selection_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
        {
            // Records the old name before the user edits it.
            selectionName = listView_Selection.Items[e.Item].SubItems[0].Text;
        }
 
        private void listView_Selection_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
        {
            // Label is null when the edit is cancelled, so no rename is attempted.
            if ( e.Label == null )
                return;

            char[] valueChar = e.Label.ToCharArray();
            String valueStr = new String( valueChar );

            // The setter is called only when the name actually changed, passing the old and the
            // new name.
            if ( valueStr != selectionName )
                entitySetter.ModifySelectionNameMgd( selectionName, valueStr );
        }
        
        /// <summary>
        /// Settings are already applied as each control changes, so OK and Cancel both just close,
        /// which runs the Closed cleanup.
        /// </summary>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            Close();        
        }

        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    
        private void button_Help_Click(object sender, System.EventArgs e)
        {
            // The help file is looked up in a Help folder next to the executing assembly, opened
            // at the given topic page.
            String helpPath  = System.IO.Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location) + "\\Help\\CDHelp.chm";
            String helpPath2 = "Gestione_Entit_cd_pcle_.htm";
            Help.ShowHelp( this, helpPath, helpPath2 );
        }
    
        private void button_Save_Ascii_Selection_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter    = "ASCII Files (*.xyz)|*.XYZ";
            saveFileDlg.CheckFileExists = false;
        
            String fileName = "";
            // The && short-circuits, so with an empty list no dialog is shown. The file is written
            // only when the user confirms, and CheckFileExists is false so a new file name is
            // accepted.
            if ( listView_Selection.Items.Count != 0 && saveFileDlg.ShowDialog() == DialogResult.OK )
            {
                fileName = saveFileDlg.FileName;   
                entitySetter.WriteASCIISelectionMgd( fileName );
            }
        }
    }
}
