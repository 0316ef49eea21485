/*
 * Runs a topmost dialog that drives a point-cloud selector object. With it the user picks an
 * entity, defines a plane from three points, and adjusts up to three selection boxes through
 * trackbars, a range and a thickness. Load creates the selector and publishes the form through the
 * static CRunningFormReference.selectorForm. Closed switches selection off, refreshes, disposes
 * the selector and clears that reference, so the selector is only valid between these two events.
 * Most handlers hide the form, forward the active tab index and current values to the selector,
 * then show the form again. The filtering controls stay disabled until the user ticks the on/off
 * checkbox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quatania.CDTranslatorMgd;

namespace PointCloudForm
{
	//*****************************************************************************
	// Classe per la finestra di selezione dei punti.
	//
	// Il pulsante '3 Punti' consente di utilizzare la selezione di un piano
	// mediante tre punti in un modello Pointcloud. Selezionato il modello da
	// analizzare selezionare tre punti POINTCLOUD sulla scena grafica in modo da
	// identificare un piano per punti.

	/// <summary>
	/// Summary description for CSelectorForm.
	/// </summary>
	public class CSelectorForm : System.Windows.Forms.Form
	{               
		// Dichiarazione variabili e funzioni globali
		/// <summary>
		/// Modello corrente di selezione e filtro.
		/// </summary>
		private PointCloudSelector.CSelector modelSelector;
		/// <summary>
		/// Name of the last entity for which SelectEntityMgd returned a non-empty string; it stays
		/// null until then and is passed to GetSelectionNameMgd and to the list view on save.
		/// </summary>
		private string modelName;
		/// <summary>
		/// Range in metres of the active trackbar; Load sets it to 100 to match the preselected
		/// "100.0" item, and afterwards only the range combo changes it.
		/// </summary>
		private double rangeSelected;

		/// <summary>
		/// The three tab pages hold one trackbar each, and the tab order matches the box index (0,
		/// 1, 2) sent to the selector.
		/// </summary>
		private System.Windows.Forms.TabPage tabPage_Box1;
		private System.Windows.Forms.TabPage tabPage_Box2;
		private System.Windows.Forms.TabPage tabPage_Box3;
		private System.Windows.Forms.TabControl tabControl_Selection;
		/// <summary>
		/// Each trackbar runs from 0 to 1000 and starts at 500; the end labels read -Range/2 and
		/// +Range/2, so 500 is the middle position.
		/// </summary>
		private System.Windows.Forms.TrackBar trackBar_Box1;
		private System.Windows.Forms.TrackBar trackBar_Box3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox_Range;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox_Thickness;
		private System.Windows.Forms.CheckBox checkBox_OnOff;
		/// <summary>
		/// These two labels and label3 to label6 only mark the trackbar ends; no code changes them
		/// after the designer sets them.
		/// </summary>
		private System.Windows.Forms.Label label_MaxRange;
		private System.Windows.Forms.Label label_MinRange;
		private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button_Help;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.TextBox textBox_EntityName;
		private System.Windows.Forms.Button button_Selection;
		private System.Windows.Forms.Button button_3Point;
		private System.Windows.Forms.Button button_SaveSelection;
		private System.Windows.Forms.Button button_FilterOrigin;

		/// <summary>
		/// Translation dictionary obtained in the constructor; StringTraduction and the tooltips in
		/// Load read translated texts through its TrMsg.
		/// </summary>
		Quatania.CDTranslatorMgd.IDizionarioMgd diz;

		private System.Windows.Forms.TrackBar trackBar_Box2;
		private System.Windows.Forms.Button button_Color;
		/// <summary>
		/// Variabile di 'design' indispensabile.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// Esegue il dispose di tutte le risorse associate (oltre che di quelle base)
		protected override void Dispose (bool disposing)
		{
			// The container is only disposed on an explicit Dispose (disposing true); the base
			// class then disposes the child controls.
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			// The resource manager supplies the button images and the form icon loaded further
			// down.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (CSelectorForm));
			this.tabControl_Selection = new System.Windows.Forms.TabControl ();
			this.tabPage_Box1 = new System.Windows.Forms.TabPage ();
			this.label_MaxRange = new System.Windows.Forms.Label ();
			this.label_MinRange = new System.Windows.Forms.Label ();
			this.trackBar_Box1 = new System.Windows.Forms.TrackBar ();
			this.tabPage_Box2 = new System.Windows.Forms.TabPage ();
			this.label3 = new System.Windows.Forms.Label ();
			this.label4 = new System.Windows.Forms.Label ();
			this.trackBar_Box2 = new System.Windows.Forms.TrackBar ();
			this.tabPage_Box3 = new System.Windows.Forms.TabPage ();
			this.label5 = new System.Windows.Forms.Label ();
			this.label6 = new System.Windows.Forms.Label ();
			this.trackBar_Box3 = new System.Windows.Forms.TrackBar ();
			this.comboBox_Range = new System.Windows.Forms.ComboBox ();
			this.label1 = new System.Windows.Forms.Label ();
			this.textBox_Thickness = new System.Windows.Forms.TextBox ();
			this.label2 = new System.Windows.Forms.Label ();
			this.checkBox_OnOff = new System.Windows.Forms.CheckBox ();
			this.button_OK = new System.Windows.Forms.Button ();
			this.button_Cancel = new System.Windows.Forms.Button ();
			this.button_Help = new System.Windows.Forms.Button ();
			this.textBox_EntityName = new System.Windows.Forms.TextBox ();
			this.button_Selection = new System.Windows.Forms.Button ();
			this.button_3Point = new System.Windows.Forms.Button ();
			this.button_Color = new System.Windows.Forms.Button ();
			this.button_SaveSelection = new System.Windows.Forms.Button ();
			this.button_FilterOrigin = new System.Windows.Forms.Button ();
			// Layout and trackbar initialisation are suspended here and resumed in the matching
			// ResumeLayout/EndInit calls at the end, so the properties below are applied in one
			// pass.
			this.tabControl_Selection.SuspendLayout ();
			this.tabPage_Box1.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Box1)).BeginInit ();
			this.tabPage_Box2.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Box2)).BeginInit ();
			this.tabPage_Box3.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Box3)).BeginInit ();
			this.SuspendLayout ();
			//
			// tabControl_Selection
			//
			this.tabControl_Selection.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
            this.tabControl_Selection.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.tabPage_Box1,
                                                                                               this.tabPage_Box2,
                                                                                               this.tabPage_Box3});
			this.tabControl_Selection.Location = new System.Drawing.Point (184, 56);
			this.tabControl_Selection.Name = "tabControl_Selection";
			// SelectedIndex is set before SelectedIndexChanged is wired two lines below, so this
			// assignment cannot reach the handler while modelSelector is still null.
			this.tabControl_Selection.SelectedIndex = 0;
			this.tabControl_Selection.Size = new System.Drawing.Size (296, 76);
			this.tabControl_Selection.TabIndex = 0;
			this.tabControl_Selection.SelectedIndexChanged += new System.EventHandler (this.tabControl_Selection_SelectedIndexChanged);
			//
			// tabPage_Box1
			//
			this.tabPage_Box1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage_Box1.Controls.AddRange (new System.Windows.Forms.Control [] {
																						  this.label_MaxRange,
																						  this.label_MinRange,
																						  this.trackBar_Box1});
			this.tabPage_Box1.Location = new System.Drawing.Point (4, 22);
			this.tabPage_Box1.Name = "tabPage_Box1";
			this.tabPage_Box1.Size = new System.Drawing.Size (288, 50);
			this.tabPage_Box1.TabIndex = 0;
			this.tabPage_Box1.Text = "Box 1";
			//
			// label_MaxRange
			//
			this.label_MaxRange.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label_MaxRange.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label_MaxRange.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label_MaxRange.Location = new System.Drawing.Point (226, 24);
			this.label_MaxRange.Name = "label_MaxRange";
			this.label_MaxRange.Size = new System.Drawing.Size (56, 12);
			this.label_MaxRange.TabIndex = 5;
			this.label_MaxRange.Text = "+Range/2";
			this.label_MaxRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// label_MinRange
			//
			this.label_MinRange.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label_MinRange.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label_MinRange.Location = new System.Drawing.Point (8, 24);
			this.label_MinRange.Name = "label_MinRange";
			this.label_MinRange.Size = new System.Drawing.Size (52, 12);
			this.label_MinRange.TabIndex = 4;
			this.label_MinRange.Text = "-Range/2";
			this.label_MinRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// trackBar_Box1
			//
			this.trackBar_Box1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.trackBar_Box1.Dock = System.Windows.Forms.DockStyle.Fill;
			// LargeChange 1 makes a click on the track or PageUp/PageDown move the thumb by a
			// single step out of 1000.
			this.trackBar_Box1.LargeChange = 1;
			this.trackBar_Box1.Maximum = 1000;
			this.trackBar_Box1.Name = "trackBar_Box1";
			this.trackBar_Box1.Size = new System.Drawing.Size (288, 50);
			this.trackBar_Box1.TabIndex = 1;
			this.trackBar_Box1.TickStyle = System.Windows.Forms.TickStyle.None;
			// The value is set before Scroll is wired; Scroll is raised only by user moves, not by
			// code that assigns Value.
			this.trackBar_Box1.Value = 500;
			this.trackBar_Box1.Scroll += new System.EventHandler (this.trackBar_Box1_Scroll);
			//
			// tabPage_Box2
			//
			this.tabPage_Box2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage_Box2.Controls.AddRange (new System.Windows.Forms.Control [] {
            this.label3,
            this.label4,
            this.trackBar_Box2});
			this.tabPage_Box2.Location = new System.Drawing.Point (4, 22);
			this.tabPage_Box2.Name = "tabPage_Box2";
			this.tabPage_Box2.Size = new System.Drawing.Size (288, 50);
			this.tabPage_Box2.TabIndex = 1;
			this.tabPage_Box2.Text = "Box 2";
			//
			// label3
			//
			this.label3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point (226, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size (56, 12);
			this.label3.TabIndex = 7;
			this.label3.Text = "+Range/2";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// label4
			//
			this.label4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point (8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size (52, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "-Range/2";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// trackBar_Box2
			//
			this.trackBar_Box2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.trackBar_Box2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackBar_Box2.LargeChange = 1;
			this.trackBar_Box2.Maximum = 1000;
			this.trackBar_Box2.Name = "trackBar_Box2";
			this.trackBar_Box2.Size = new System.Drawing.Size (288, 50);
			this.trackBar_Box2.TabIndex = 2;
			this.trackBar_Box2.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Box2.Value = 500;
			this.trackBar_Box2.Scroll += new System.EventHandler (this.trackBar_Box2_Scroll);
			//
			// tabPage_Box3
			//
			this.tabPage_Box3.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage_Box3.Controls.AddRange (new System.Windows.Forms.Control [] {
            this.label5,
            this.label6,
            this.trackBar_Box3});
			this.tabPage_Box3.Location = new System.Drawing.Point (4, 22);
			this.tabPage_Box3.Name = "tabPage_Box3";
			this.tabPage_Box3.Size = new System.Drawing.Size (288, 50);
			this.tabPage_Box3.TabIndex = 2;
			this.tabPage_Box3.Text = "Box 3";
			//
			// label5
			//
			this.label5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label5.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point (226, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size (56, 12);
			this.label5.TabIndex = 7;
			this.label5.Text = "+Range/2";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// label6
			//
			this.label6.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label6.Location = new System.Drawing.Point (8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size (52, 12);
			this.label6.TabIndex = 6;
			this.label6.Text = "-Range/2";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// trackBar_Box3
			//
			this.trackBar_Box3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.trackBar_Box3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackBar_Box3.LargeChange = 1;
			this.trackBar_Box3.Maximum = 1000;
			this.trackBar_Box3.Name = "trackBar_Box3";
			this.trackBar_Box3.Size = new System.Drawing.Size (288, 50);
			this.trackBar_Box3.TabIndex = 2;
			this.trackBar_Box3.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Box3.Value = 500;
			this.trackBar_Box3.Scroll += new System.EventHandler (this.trackBar_Box3_Scroll);
			//
			// comboBox_Range
			//
			this.comboBox_Range.BackColor = System.Drawing.SystemColors.Window;
			// DropDownList stops the user typing, so SelectedItem is always one of the nine
			// strings below and the range handler matches one of its branches.
			this.comboBox_Range.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Range.Items.AddRange(new object[] {
                                                                "0.001",
                                                                "0.01",
                                                                "0.1",
                                                                "1.0",
                                                                "10.0",
                                                                "100.0",
                                                                "1000.0",
                                                                "10000.0",
                                                                "100000.0"});
			this.comboBox_Range.Location = new System.Drawing.Point (12, 108);
			this.comboBox_Range.Name = "comboBox_Range";
			this.comboBox_Range.Size = new System.Drawing.Size (84, 21);
			this.comboBox_Range.TabIndex = 2;
			// SelectionChangeCommitted fires only when the user commits a choice, not when Load
			// sets SelectedItem in code, which is why Load also sets rangeSelected directly.
			this.comboBox_Range.SelectionChangeCommitted += new System.EventHandler (this.comboBox_Range_SelectionChangeCommitted);
			//
			// label1
			//
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point (100, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (60, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Range [m.]";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// textBox_Thickness
			//
			this.textBox_Thickness.BackColor = System.Drawing.SystemColors.Window;
			this.textBox_Thickness.Location = new System.Drawing.Point (12, 80);
			this.textBox_Thickness.Name = "textBox_Thickness";
			this.textBox_Thickness.Size = new System.Drawing.Size (84, 20);
			this.textBox_Thickness.TabIndex = 4;
			// The empty text is assigned before TextChanged is wired on the next line, so it does
			// not reach the thickness handler during construction.
			this.textBox_Thickness.Text = "";
			this.textBox_Thickness.TextChanged += new System.EventHandler (this.textBox_Thickness_TextChanged);
			//
			// label2
			//
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point (100, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (76, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Spessore [m.]";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// checkBox_OnOff
			//
			this.checkBox_OnOff.Location = new System.Drawing.Point (12, 56);
			this.checkBox_OnOff.Name = "checkBox_OnOff";
			this.checkBox_OnOff.Size = new System.Drawing.Size (104, 16);
			this.checkBox_OnOff.TabIndex = 9;
			this.checkBox_OnOff.Text = "Attiva Filtraggio";
			this.checkBox_OnOff.CheckedChanged += new System.EventHandler (this.checkBox_OnOff_CheckedChanged);
			//
			// button_OK
			//
			this.button_OK.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom)));
			this.button_OK.BackColor = System.Drawing.SystemColors.Control;
			this.button_OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_OK.Location = new System.Drawing.Point (124, 152);
			this.button_OK.Name = "button_OK";
			this.button_OK.TabIndex = 25;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler (this.button_OK_Click);
			//
			// button_Cancel
			//
			this.button_Cancel.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom)));
			this.button_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.button_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_Cancel.Location = new System.Drawing.Point (208, 152);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.TabIndex = 24;
			this.button_Cancel.Text = "Annulla";
			this.button_Cancel.Click += new System.EventHandler (this.button_Cancel_Click);
			//
			// button_Help
			//
			this.button_Help.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom)));
			this.button_Help.BackColor = System.Drawing.SystemColors.Control;
			this.button_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_Help.Location = new System.Drawing.Point (292, 152);
			this.button_Help.Name = "button_Help";
			this.button_Help.TabIndex = 23;
			this.button_Help.Text = "?";
			this.button_Help.Click += new System.EventHandler (this.button_Help_Click);
			//
			// textBox_EntityName
			//
			this.textBox_EntityName.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			// The read-only, borderless text box with the Control background looks like a label;
			// button_Selection_Click fills it with the chosen entity name.
			this.textBox_EntityName.BackColor = System.Drawing.SystemColors.Control;
			this.textBox_EntityName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_EntityName.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_EntityName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBox_EntityName.Location = new System.Drawing.Point (312, 12);
			this.textBox_EntityName.Name = "textBox_EntityName";
			this.textBox_EntityName.ReadOnly = true;
			this.textBox_EntityName.Size = new System.Drawing.Size (168, 13);
			this.textBox_EntityName.TabIndex = 28;
			this.textBox_EntityName.Text = "";
			//
			// button_Selection
			//
			this.button_Selection.BackColor = System.Drawing.SystemColors.Control;
			this.button_Selection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_Selection.Image = ((System.Drawing.Image)(resources.GetObject ("button_Selection.Image")));
			this.button_Selection.Location = new System.Drawing.Point (12, 12);
			this.button_Selection.Name = "button_Selection";
			this.button_Selection.Size = new System.Drawing.Size (28, 28);
			this.button_Selection.TabIndex = 29;
			this.button_Selection.Click += new System.EventHandler (this.button_Selection_Click);
			//
			// button_3Point
			//
			this.button_3Point.BackColor = System.Drawing.SystemColors.Control;
			this.button_3Point.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_3Point.Image = ((System.Drawing.Image)(resources.GetObject ("button_3Point.Image")));
			this.button_3Point.Location = new System.Drawing.Point (40, 12);
			this.button_3Point.Name = "button_3Point";
			this.button_3Point.Size = new System.Drawing.Size (28, 28);
			this.button_3Point.TabIndex = 30;
			this.button_3Point.Click += new System.EventHandler (this.button_3Point_Click);
			//
			// button_Color
			//
			this.button_Color.BackColor = System.Drawing.SystemColors.Control;
			// The colour button is disabled and hidden, so the user cannot raise its empty Click
			// handler.
			this.button_Color.Enabled = false;
			this.button_Color.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_Color.Image = ((System.Drawing.Image)(resources.GetObject ("button_Color.Image")));
			this.button_Color.Location = new System.Drawing.Point (132, 12);
			this.button_Color.Name = "button_Color";
			this.button_Color.Size = new System.Drawing.Size (28, 28);
			this.button_Color.TabIndex = 31;
			this.button_Color.Visible = false;
			this.button_Color.Click += new System.EventHandler (this.button_Color_Click);
			//
			// button_SaveSelection
			//
			this.button_SaveSelection.BackColor = System.Drawing.SystemColors.Control;
			this.button_SaveSelection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_SaveSelection.Image = ((System.Drawing.Image)(resources.GetObject ("button_SaveSelection.Image")));
			this.button_SaveSelection.Location = new System.Drawing.Point (68, 12);
			this.button_SaveSelection.Name = "button_SaveSelection";
			this.button_SaveSelection.Size = new System.Drawing.Size (28, 28);
			this.button_SaveSelection.TabIndex = 32;
			this.button_SaveSelection.Click += new System.EventHandler (this.button_SaveSelection_Click);
			//
			// button_FilterOrigin
			//
			this.button_FilterOrigin.BackColor = System.Drawing.SystemColors.Control;
			this.button_FilterOrigin.Image = ((System.Drawing.Image)(resources.GetObject ("button_FilterOrigin.Image")));
			this.button_FilterOrigin.Location = new System.Drawing.Point (100, 12);
			this.button_FilterOrigin.Name = "button_FilterOrigin";
			this.button_FilterOrigin.Size = new System.Drawing.Size (28, 28);
			this.button_FilterOrigin.TabIndex = 33;
			this.button_FilterOrigin.Click += new System.EventHandler (this.button_FilterOrigin_Click);
			//
			// Form
			//
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			// The form starts centred and topmost; CSelectorForm_Activated sets TopMost again on
			// each activation.
			this.ClientSize = new System.Drawing.Size (492, 186);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.button_FilterOrigin,
                                                                          this.button_SaveSelection,
                                                                          this.button_Color,
                                                                          this.button_3Point,
                                                                          this.button_Selection,
                                                                          this.textBox_EntityName,
                                                                          this.button_OK,
                                                                          this.button_Cancel,
                                                                          this.button_Help,
                                                                          this.checkBox_OnOff,
                                                                          this.label2,
                                                                          this.textBox_Thickness,
                                                                          this.label1,
                                                                          this.comboBox_Range,
                                                                          this.tabControl_Selection});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			this.Name = "CSelectorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Selezione Punti";
			this.TopMost = true;
			// Load creates the selector, Closed disposes it, and every other handler relies on it
			// existing between the two.
			this.Load += new System.EventHandler (this.CSelectorForm_Load);
			this.Closed += new System.EventHandler (this.CSelectorForm_Closed);
			this.Activated += new System.EventHandler (this.CSelectorForm_Activated);
			this.tabControl_Selection.ResumeLayout (false);
			this.tabPage_Box1.ResumeLayout (false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Box1)).EndInit ();
			this.tabPage_Box2.ResumeLayout (false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Box2)).EndInit ();
			this.tabPage_Box3.ResumeLayout (false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Box3)).EndInit ();
			this.ResumeLayout (false);

		}
		#endregion

		/// <summary>
		/// Returns 1 while a CSelectorForm has loaded and not yet closed, and 0 otherwise, by
		/// checking the static reference that Load sets and Closed clears.
		/// </summary>
		public static int GetIfCreated ()
		{
			if (CRunningFormReference.selectorForm == null)
				return (0);
			else
				return (1);
		}


        #region Attributi e metodi di funzionamento della Form
        /// <summary>
		/// Costruttore classe CSelectorForm.
		/// </summary>
		public CSelectorForm ()
		{                       
			// The dictionary is fetched before InitializeComponent so that StringTraduction, which
			// runs right after, can use it.
			diz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");

			// inizializzazione componenti obbligatoria
			InitializeComponent ();
			// Translation must follow InitializeComponent, because it writes into controls that
			// only exist once InitializeComponent has created them.
			StringTraduction();
		}
		
		/// <summary>
		/// Distruttore classe CSelectorForm.
		/// </summary>
		~CSelectorForm ()
		{
		}

		// Inserimento stringhe tradotte
		private void StringTraduction()
		{
			// Inserimento stringhe tradotte sulla form
			label2.Text = diz.TrMsg("Spessore [m.]");			
			// Only label2, this checkbox and the title are translated here; label1, the range
			// labels and the buttons keep the text set by the designer, and the tooltips are
			// translated in Load.
			checkBox_OnOff.Text = diz.TrMsg("Attiva Filtraggio");

			// Inserimento stringhe tradotte nel titolo della form
			this.Text = diz.TrMsg("Selezione Punti");
		}

        /// <summary>
        /// The selector is created first because the Text assignment on textBox_Thickness below
        /// raises TextChanged, and that handler calls SetThicknessMgd on it.
        /// </summary>
        private void CSelectorForm_Load(object sender, System.EventArgs e)
        {
            // creo l'istanza della classe del selettore
            modelSelector = new PointCloudSelector.CSelector();

            // Inizializzazione riferimento globale
            CRunningFormReference.selectorForm = this;

            // Inizializzazione variabili globali
            comboBox_Range.SelectedItem = "100.0";
            // The combo's SelectionChangeCommitted does not fire for the assignment above, so the
            // matching numeric range is set by hand.
            rangeSelected = 100;
            // Raises textBox_Thickness_TextChanged, which parses "1.0" and sends thickness 1.0 for
            // the current tab index (0 at this point).
            textBox_Thickness.Text = "1.0";
            // The box is already unchecked, so CheckedChanged does not fire; the lines below
            // therefore apply the disabled state directly instead of through that handler.
            checkBox_OnOff.Checked = false;
            button_SaveSelection.Enabled = false;
            button_FilterOrigin.Enabled = false;
            textBox_Thickness.Enabled = false;
            comboBox_Range.Enabled = false;
            trackBar_Box1.Enabled = false;
            trackBar_Box2.Enabled = false;
            trackBar_Box3.Enabled = false;

            // Puts the selector in the same off state as the checkbox and makes box 0 active, in
            // line with the first tab being selected.
            modelSelector.SetDialogOnOffSelectionMgd(false);
            modelSelector.SetActiveBoxMgd(0);

			// Tool tips delle scorciatoie presenti sulla form
			System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
			// Tooltips show after 1 s, stay 5 s, reappear after 0.5 s between controls, and
			// ShowAlways also shows them when the form is not the active window.
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 500;
			toolTip1.ShowAlways = true;

			toolTip1.SetToolTip(this.button_Selection, diz.TrMsg("Seleziona Entita'"));
			toolTip1.SetToolTip(this.button_3Point, diz.TrMsg("Seleziona 3 Punti"));
            toolTip1.SetToolTip(this.button_Color, diz.TrMsg("Seleziona Colore Filtraggio"));
			toolTip1.SetToolTip(this.button_SaveSelection, diz.TrMsg("Salva Selezione"));
			toolTip1.SetToolTip(this.button_FilterOrigin, diz.TrMsg("Setta Nuova Origine"));
		}

        /// <summary>
        /// Runs after OK, Cancel or any other close. Selection is switched off and the scene
        /// refreshed before the selector is disposed, then the static reference is cleared so
        /// GetIfCreated returns 0 again.
        /// </summary>
        private void CSelectorForm_Closed (object sender, System.EventArgs e)
        {
            // elimino il selettore
			modelSelector.SetDialogOnOffSelectionMgd(false);
            modelSelector.RefreshMgd();
			modelSelector.Dispose();
			
			// Distruzione riferimento globale
			CRunningFormReference.selectorForm = null;
		}

		// Attivazione Scroll Box 1.
		private void trackBar_Box1_Scroll(object sender, System.EventArgs e)
		{
            // The form is hidden while the selector updates and refreshes, then shown again; the
            // same pattern is used by most handlers below.
            this.Visible = false;
            // Sends the active tab index, the raw trackbar value (0 to 1000) and the current
            // range; with range 100 and the thumb at 500, the call receives (0, 500, 100).
            modelSelector.SetTrackBarBoxMgd(tabControl_Selection.SelectedIndex, trackBar_Box1.Value, rangeSelected);
            modelSelector.RefreshMgd();
			this.Visible = true;
		}

		// Attivazione Scroll Box 2.
		private void trackBar_Box2_Scroll(object sender, System.EventArgs e)
		{
            this.Visible = false;
            // Same as the Box 1 handler, for the trackbar on the second tab; the index sent is the
            // selected tab's, which is this trackbar's tab while the user drags it.
            modelSelector.SetTrackBarBoxMgd(tabControl_Selection.SelectedIndex, trackBar_Box2.Value, rangeSelected);
            modelSelector.RefreshMgd();
			this.Visible = true;
		}

		// Attivazione Scroll Box 3.
		private void trackBar_Box3_Scroll(object sender, System.EventArgs e)
		{
            this.Visible = false;
            // Same as the Box 1 handler, for the trackbar on the third tab.
            modelSelector.SetTrackBarBoxMgd(tabControl_Selection.SelectedIndex, trackBar_Box3.Value, rangeSelected);
            modelSelector.RefreshMgd();
			this.Visible = true;
		}
	
		// Set nuova origine degli assi di coordinate
		private void button_FilterOrigin_Click(object sender, System.EventArgs e)
		{
            // Only the trackbar of the active tab is passed, and afterwards it is put back to the
            // middle. Assigning Value in code does not raise Scroll, so the reset is not sent to
            // the selector; the next drag starts from 500 relative to the origin just set.
            if (tabControl_Selection.SelectedIndex == 0)
            {
                modelSelector.SetBoxNewOriginMgd(tabControl_Selection.SelectedIndex, trackBar_Box1.Value, rangeSelected);
				trackBar_Box1.Value = 500;
			}
            else if (tabControl_Selection.SelectedIndex == 1)
            {
                modelSelector.SetBoxNewOriginMgd(tabControl_Selection.SelectedIndex, trackBar_Box2.Value, rangeSelected);
				trackBar_Box2.Value = 500;
			}
            else if (tabControl_Selection.SelectedIndex == 2)
            {
                modelSelector.SetBoxNewOriginMgd(tabControl_Selection.SelectedIndex, trackBar_Box3.Value, rangeSelected);
				trackBar_Box3.Value = 500;
			}
		}

		// Cambio valore Range
		private void comboBox_Range_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
            // Maps the committed text to its number, e.g. "0.01" gives 0.01; the list is fixed, so
            // one branch always matches.
            string tmp = comboBox_Range.SelectedItem.ToString();
            if (tmp == "0.001")
                rangeSelected = 0.001;
            else if (tmp == "0.01")
                rangeSelected = 0.01;
            else if (tmp == "0.1")
                rangeSelected = 0.1;
            else if (tmp == "1.0")
                rangeSelected = 1.0;
            else if (tmp == "10.0")
                rangeSelected = 10.0;
            else if (tmp == "100.0")
                rangeSelected = 100.0;
            else if (tmp == "1000.0")
                rangeSelected = 1000.0;
            else if (tmp == "10000.0")
                rangeSelected = 10000.0;
            else if (tmp == "100000.0")
                rangeSelected = 100000.0;

			// Only the active tab's trackbar is recentred; the other two keep their positions. The
			// selector is not called here, so it receives the new range with the next scroll or
			// origin call on that box.
			if (tabControl_Selection.SelectedIndex == 0)
				trackBar_Box1.Value = 500;
            else if (tabControl_Selection.SelectedIndex == 1)
				trackBar_Box2.Value = 500;
            else if (tabControl_Selection.SelectedIndex == 2)
				trackBar_Box3.Value = 500;
		}

		// Attiva OnOff selezione
		private void checkBox_OnOff_CheckedChanged(object sender, System.EventArgs e)
		{
            // Ticking the box enables the seven filtering controls and unticking disables them,
            // then the new state is passed to the selector and the scene is refreshed. The Load
            // code must disable the same seven controls, because the unchecked start never raises
            // this event.
            this.Visible = false;
            if (checkBox_OnOff.Checked == false)
            {
                button_SaveSelection.Enabled = false;
                button_FilterOrigin.Enabled = false;
                textBox_Thickness.Enabled = false;
                comboBox_Range.Enabled = false;
                trackBar_Box1.Enabled = false;
                trackBar_Box2.Enabled = false;
                trackBar_Box3.Enabled = false;
            }
            else
            {
                button_SaveSelection.Enabled = true;
                button_FilterOrigin.Enabled = true;
                textBox_Thickness.Enabled = true;
                comboBox_Range.Enabled = true;
                trackBar_Box1.Enabled = true;
                trackBar_Box2.Enabled = true;
                trackBar_Box3.Enabled = true;
            }
            modelSelector.SetDialogOnOffSelectionMgd(checkBox_OnOff.Checked);
            modelSelector.RefreshMgd();
            this.Visible = true;
		}

        // Cambio spessore box di selezione
        private void textBox_Thickness_TextChanged(object sender, System.EventArgs e)
        {
            this.Visible = false;
            try
            {
                double tmp;
                // Commas are turned into dots and the text is parsed with the invariant culture,
                // so "0,5" and "0.5" both give 0.5 whatever the system locale is.
                tmp = double.Parse(textBox_Thickness.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                // Zero or negative values fall back to 1.0, e.g. "-2" sends 1.0; the thickness
                // goes only to the box of the active tab.
                if (tmp <= 0)
                    modelSelector.SetThicknessMgd(tabControl_Selection.SelectedIndex, 1.0);
                else
                    modelSelector.SetThicknessMgd(tabControl_Selection.SelectedIndex, tmp);
            }
            catch (FormatException)
            {
                // Text that does not parse, including the empty string, also sends the 1.0
                // fallback.
                modelSelector.SetThicknessMgd(tabControl_Selection.SelectedIndex, 1.0);
            }
            this.Visible = true;
        }

		// attivo i box di selezione
		private void tabControl_Selection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Makes the newly selected box active, then reapplies the thickness text to it with
            // the same parsing and the same 1.0 fallback as the thickness handler, so every box
            // takes the value shown in the text box when its tab is opened. The range and trackbar
            // positions are not sent again.
            modelSelector.SetActiveBoxMgd(tabControl_Selection.SelectedIndex);
            double thickness;
            if (!double.TryParse(textBox_Thickness.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out thickness) || thickness <= 0)
                thickness = 1.0;
            modelSelector.SetThicknessMgd(tabControl_Selection.SelectedIndex, thickness);
		}

		// Selezione entita'
		private void button_Selection_Click(object sender, System.EventArgs e)
		{
            this.Visible = false;
            string tmp;
			// An empty return leaves modelName and the shown name unchanged; any other string
			// replaces both.
			tmp = modelSelector.SelectEntityMgd();
			if (tmp != "")
			{
				modelName = tmp;
				textBox_EntityName.Text = modelName;
			}
			this.Visible = true;
		}

		// Selezione 3 punti
		private void button_3Point_Click(object sender, System.EventArgs e)
		{
            this.Visible = false;
            // Plane selection by three points applies to the box of the active tab.
            modelSelector.Set3PointPlaneMgd(tabControl_Selection.SelectedIndex);
			this.Visible = true;
		}

		// Salva Selezione del Modello nel ListView
		private void button_SaveSelection_Click(object sender, System.EventArgs e)
		{
            this.Visible = false;
            // The selection is saved first, then its names are read back for the current modelName
            // and handed to the list view held in CRunningFormReference.listViewSubject.
            modelSelector.SaveSelectionMgd();
            string[] stepNames;
            stepNames = modelSelector.GetSelectionNameMgd(modelName);
            CRunningFormReference.listViewSubject.UpdateModelSelections(modelName, stepNames);
			this.Visible = true;
		}

		// Inserimento colore di filtraggio
		private void button_Color_Click(object sender, System.EventArgs e)
		{
		
		}



		// set topmost quando la form viene attivata
		private void CSelectorForm_Activated(object sender, System.EventArgs e)
		{
			// Setting TopMost on each activation keeps the dialog above other windows after it
			// regains focus.
			TopMost = true;
		}

		// Pulsante <OK>
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// OK and Cancel both just close the form; neither sets a DialogResult, and the cleanup
			// in CSelectorForm_Closed runs the same way for both.
			Close ();
		}

		// Pulsante <Annulla>
		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			Close ();
		}

		// apertura documento Help
		private void button_Help_Click(object sender, System.EventArgs e)
		{
			// The help file is looked up in a Help subfolder next to the running assembly, and the
			// page for point selection and display is opened.
			string thisExe = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			thisExe += "\\Help\\CDHelp.chm";
            System.Windows.Forms.Help.ShowHelp(this, thisExe, "Selezione_e_Visualizzazione_cd_pcls_.htm");
		}
		#endregion
	}
}
