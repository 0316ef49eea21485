/*
 * Implements the wizard page where the user picks what data extraction reads: the current drawing,
 * block references picked in the current drawing, or a list of drawing and sheet-set files. When
 * the panel becomes the wizard's visible page, it loads its controls from the shared extraction
 * template through DoDataExchange(false), sets control states for the checked radio button in
 * EnableDisableControls, and stores a hash of its state from GetDialogState. Browsing and the
 * context menu edit the file list, while the Select Blocks button writes a block reference
 * enumerator straight into the template. On Next, TryNext writes the choices back to the template
 * and validates the file list. It runs extraction again unless data was already extracted and the
 * hashed state still equals the one taken when the page was shown.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// Summary description for SelectDrawings.
	/// </summary>
	public class SelectDrawingsPanel : WizardPanelWithNavigation
	{  
		/// <summary>
		/// Created once in the constructor and reused for every browse, so the dialog keeps its
		/// multi-select, no-URL and forced-folder flags and its dwg/dst filter across calls.
		/// </summary>
		Autodesk.AutoCAD.Windows.OpenFileDialog sdlgOpenFile;
		/// <summary>
		/// Holds the single entry for the active drawing's full path; it is shown in the
		/// current-drawing and select-objects modes.
		/// </summary>
		private ToolTipListView CurrentDrawingList;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panelDataSource;
		private System.Windows.Forms.Label ClickToBrowseLabel;
		private System.Windows.Forms.Button SelectDrawingsBtn;
		private System.Windows.Forms.RadioButton SelectObjectsRadioButton;
		private System.Windows.Forms.Button SeparatorLineButton;
		private System.Windows.Forms.RadioButton CurrentDrawingRadioBtn;
		private System.Windows.Forms.RadioButton SelectedDrawingsRadioBtn;
		private System.Windows.Forms.Label SelectBlocksLabel;
		private System.Windows.Forms.GroupBox DataSourceGroupBox;
		private ImageButton SelectBlocksBtn;
		private System.Windows.Forms.Label SourceViewLabel;
		private System.Windows.Forms.Button AdditionalSettingsBtn;
		/// <summary>
		/// Holds the user-chosen drawing paths for the selected-drawings mode; each item's Text is
		/// a full path with image index 0.
		/// </summary>
		private Autodesk.AutoCAD.DataExtractionWizard.ToolTipListView DrawingsListView;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList smallImageList1;
        private System.Windows.Forms.ImageList selectBlocksImage;
        private System.Windows.Forms.MenuItem menuRemove;
        /// <summary>
        /// Set when the panel becomes the visible page and reset to 0 after a failed or empty
        /// extraction, so that TryNext's comparison treats the page as modified unless the computed
        /// hash happens to be 0.
        /// </summary>
        int m_dlgState; //hashkey for checking if dialog has been modified.

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "EnableWindow")]
        private static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

        /// <summary>
        /// Constructor.
        /// </summary>
		public SelectDrawingsPanel(WizardManager wManager, string name, string previous, string next, bool finish, bool banner) : base(wManager, name, previous, next, finish, banner)
		{  
			InitializeComponent();
			// The Remove item starts disabled and is only enabled by
			// DrawingsListView_SelectedIndexChanged once a file is selected.
			menuRemove.Enabled = false;
			// Both list views share one context menu, but menuRemove_Click only removes items from
			// DrawingsListView.
			DrawingsListView.ContextMenu = contextMenu;
            CurrentDrawingList.ContextMenu = contextMenu;
			// The ListView columns have to added in InitializeComponent() otherwise
			// the UI designer complains.
			// We add the list view columns here instead in order to resize the column widths according to the user's resolution setting.
			DrawingsListView.Columns.Add("", DrawingsListView.Width-(SystemInformation.VerticalScrollBarWidth-smallImageList1.ImageSize.Width-5), HorizontalAlignment.Left);
			// Each list gets its single header-less column here. ResizeListViewColumns later
			// replaces these widths with ones computed from the longest entry.
			CurrentDrawingList.Columns.Add("", CurrentDrawingList.Width-(SystemInformation.VerticalScrollBarWidth-smallImageList1.ImageSize.Width-5), HorizontalAlignment.Left);
			
			// AllowMultiple lets GetFilenames return several files from one dialog; NoUrls limits
			// the picks to local or network paths.
			Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags flags =
					(Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.NoUrls
				 | Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.AllowMultiple
				 | Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.ForceDefaultFolder);

			// The browse dialog opens in the user's documents folder. A trailing backslash is
			// appended so the folder is passed as a directory path.
			string strLastDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			if(!strLastDir.EndsWith("\\"))
			   strLastDir += "\\";

			sdlgOpenFile = new Autodesk.AutoCAD.Windows.OpenFileDialog(LocalResources.GetString("Select Files"), strLastDir, "dwg;dst", "AcDxSelectDrawings", flags);
            
            // Add the current drawing.
			string strCurrentDrawingName = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("DWGNAME") as string;
            // DWGPREFIX is the folder of the active drawing and DWGNAME its file name; joining
            // them with a backslash gives the full path shown in CurrentDrawingList.
            string strCurrentDirectory = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("DWGPREFIX") as string;
            if (!strCurrentDirectory.EndsWith("\\"))
                strCurrentDirectory += "\\"; 
            // Image index 0 refers to the first icon in smallImageList1, which both list views
            // use.
            this.CurrentDrawingList.Items.Add(strCurrentDirectory + strCurrentDrawingName, 0);            

			// Loads the radio buttons and file list from the template already held by the
			// extraction manager, so a reopened wizard shows its previous choices.
			DoDataExchange(false);
		}

        /// <summary>
        /// Initializes form state for each wizard panel.
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectDrawingsPanel));
            this.SourceViewLabel = new System.Windows.Forms.Label();
            this.DataSourceGroupBox = new System.Windows.Forms.GroupBox();
            this.ClickToBrowseLabel = new System.Windows.Forms.Label();
            this.SelectDrawingsBtn = new System.Windows.Forms.Button();
            this.SelectBlocksLabel = new System.Windows.Forms.Label();
            this.SelectBlocksBtn = new ImageButton();
            this.selectBlocksImage = new System.Windows.Forms.ImageList(this.components);
            this.panelDataSource = new System.Windows.Forms.Panel();
            this.SelectObjectsRadioButton = new System.Windows.Forms.RadioButton();
            this.SelectedDrawingsRadioBtn = new System.Windows.Forms.RadioButton();
            this.CurrentDrawingRadioBtn = new System.Windows.Forms.RadioButton();
            this.smallImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.DrawingsListView = new Autodesk.AutoCAD.DataExtractionWizard.ToolTipListView();
            this.AdditionalSettingsBtn = new System.Windows.Forms.Button();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuRemove = new System.Windows.Forms.MenuItem();
            this.CurrentDrawingList = new Autodesk.AutoCAD.DataExtractionWizard.ToolTipListView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SeparatorLineButton = new System.Windows.Forms.Button();
            this.DataSourceGroupBox.SuspendLayout();
            this.panelDataSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // SourceViewLabel
            // 
            this.SourceViewLabel.AccessibleDescription = resources.GetString("SourceViewLabel.AccessibleDescription");
            this.SourceViewLabel.AccessibleName = resources.GetString("SourceViewLabel.AccessibleName");
            this.SourceViewLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SourceViewLabel.Anchor")));
            this.SourceViewLabel.AutoSize = ((bool)(resources.GetObject("SourceViewLabel.AutoSize")));
            this.SourceViewLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SourceViewLabel.Dock")));
            this.SourceViewLabel.Enabled = ((bool)(resources.GetObject("SourceViewLabel.Enabled")));
            this.SourceViewLabel.Font = ((System.Drawing.Font)(resources.GetObject("SourceViewLabel.Font")));
            this.SourceViewLabel.Image = ((System.Drawing.Image)(resources.GetObject("SourceViewLabel.Image")));
            this.SourceViewLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SourceViewLabel.ImageAlign")));
            this.SourceViewLabel.ImageIndex = ((int)(resources.GetObject("SourceViewLabel.ImageIndex")));
            this.SourceViewLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SourceViewLabel.ImeMode")));
            this.SourceViewLabel.Location = ((System.Drawing.Point)(resources.GetObject("SourceViewLabel.Location")));
            this.SourceViewLabel.Name = "SourceViewLabel";
            this.SourceViewLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SourceViewLabel.RightToLeft")));
            this.SourceViewLabel.Size = ((System.Drawing.Size)(resources.GetObject("SourceViewLabel.Size")));
            this.SourceViewLabel.TabIndex = ((int)(resources.GetObject("SourceViewLabel.TabIndex")));
            this.SourceViewLabel.Text = resources.GetString("SourceViewLabel.Text");
            this.SourceViewLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SourceViewLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.SourceViewLabel, resources.GetString("SourceViewLabel.ToolTip"));
            this.SourceViewLabel.Visible = ((bool)(resources.GetObject("SourceViewLabel.Visible")));
            // 
            // DataSourceGroupBox
            // 
            this.DataSourceGroupBox.AccessibleDescription = resources.GetString("DataSourceGroupBox.AccessibleDescription");
            this.DataSourceGroupBox.AccessibleName = resources.GetString("DataSourceGroupBox.AccessibleName");
            this.DataSourceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DataSourceGroupBox.Anchor")));
            this.DataSourceGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DataSourceGroupBox.BackgroundImage")));
            this.DataSourceGroupBox.Controls.Add(this.ClickToBrowseLabel);
            this.DataSourceGroupBox.Controls.Add(this.SelectDrawingsBtn);
            this.DataSourceGroupBox.Controls.Add(this.SelectBlocksLabel);
            this.DataSourceGroupBox.Controls.Add(this.SelectBlocksBtn);
            this.DataSourceGroupBox.Controls.Add(this.panelDataSource);
            this.DataSourceGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DataSourceGroupBox.Dock")));
            this.DataSourceGroupBox.Enabled = ((bool)(resources.GetObject("DataSourceGroupBox.Enabled")));
            this.DataSourceGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DataSourceGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("DataSourceGroupBox.Font")));
            this.DataSourceGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DataSourceGroupBox.ImeMode")));
            this.DataSourceGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("DataSourceGroupBox.Location")));
            this.DataSourceGroupBox.Name = "DataSourceGroupBox";
            this.DataSourceGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DataSourceGroupBox.RightToLeft")));
            this.DataSourceGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("DataSourceGroupBox.Size")));
            this.DataSourceGroupBox.TabIndex = ((int)(resources.GetObject("DataSourceGroupBox.TabIndex")));
            this.DataSourceGroupBox.TabStop = false;
            this.DataSourceGroupBox.Text = resources.GetString("DataSourceGroupBox.Text");
            this.toolTip1.SetToolTip(this.DataSourceGroupBox, resources.GetString("DataSourceGroupBox.ToolTip"));
            this.DataSourceGroupBox.Visible = ((bool)(resources.GetObject("DataSourceGroupBox.Visible")));
            // 
            // ClickToBrowseLabel
            // 
            this.ClickToBrowseLabel.AccessibleDescription = resources.GetString("ClickToBrowseLabel.AccessibleDescription");
            this.ClickToBrowseLabel.AccessibleName = resources.GetString("ClickToBrowseLabel.AccessibleName");
            this.ClickToBrowseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ClickToBrowseLabel.Anchor")));
            this.ClickToBrowseLabel.AutoSize = ((bool)(resources.GetObject("ClickToBrowseLabel.AutoSize")));
            this.ClickToBrowseLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ClickToBrowseLabel.Dock")));
            this.ClickToBrowseLabel.Enabled = ((bool)(resources.GetObject("ClickToBrowseLabel.Enabled")));
            this.ClickToBrowseLabel.Font = ((System.Drawing.Font)(resources.GetObject("ClickToBrowseLabel.Font")));
            this.ClickToBrowseLabel.Image = ((System.Drawing.Image)(resources.GetObject("ClickToBrowseLabel.Image")));
            this.ClickToBrowseLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ClickToBrowseLabel.ImageAlign")));
            this.ClickToBrowseLabel.ImageIndex = ((int)(resources.GetObject("ClickToBrowseLabel.ImageIndex")));
            this.ClickToBrowseLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ClickToBrowseLabel.ImeMode")));
            this.ClickToBrowseLabel.Location = ((System.Drawing.Point)(resources.GetObject("ClickToBrowseLabel.Location")));
            this.ClickToBrowseLabel.Name = "ClickToBrowseLabel";
            this.ClickToBrowseLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ClickToBrowseLabel.RightToLeft")));
            this.ClickToBrowseLabel.Size = ((System.Drawing.Size)(resources.GetObject("ClickToBrowseLabel.Size")));
            this.ClickToBrowseLabel.TabIndex = ((int)(resources.GetObject("ClickToBrowseLabel.TabIndex")));
            this.ClickToBrowseLabel.Text = resources.GetString("ClickToBrowseLabel.Text");
            this.ClickToBrowseLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ClickToBrowseLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.ClickToBrowseLabel, resources.GetString("ClickToBrowseLabel.ToolTip"));
            this.ClickToBrowseLabel.Visible = ((bool)(resources.GetObject("ClickToBrowseLabel.Visible")));
            // 
            // SelectDrawingsBtn
            // 
            this.SelectDrawingsBtn.AccessibleDescription = resources.GetString("SelectDrawingsBtn.AccessibleDescription");
            this.SelectDrawingsBtn.AccessibleName = resources.GetString("SelectDrawingsBtn.AccessibleName");
            this.SelectDrawingsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectDrawingsBtn.Anchor")));
            this.SelectDrawingsBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectDrawingsBtn.BackgroundImage")));
            this.SelectDrawingsBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectDrawingsBtn.Dock")));
            this.SelectDrawingsBtn.Enabled = ((bool)(resources.GetObject("SelectDrawingsBtn.Enabled")));
            this.SelectDrawingsBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SelectDrawingsBtn.FlatStyle")));
            this.SelectDrawingsBtn.Font = ((System.Drawing.Font)(resources.GetObject("SelectDrawingsBtn.Font")));
            this.SelectDrawingsBtn.Image = ((System.Drawing.Image)(resources.GetObject("SelectDrawingsBtn.Image")));
            this.SelectDrawingsBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectDrawingsBtn.ImageAlign")));
            this.SelectDrawingsBtn.ImageIndex = ((int)(resources.GetObject("SelectDrawingsBtn.ImageIndex")));
            this.SelectDrawingsBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectDrawingsBtn.ImeMode")));
            this.SelectDrawingsBtn.Location = ((System.Drawing.Point)(resources.GetObject("SelectDrawingsBtn.Location")));
            this.SelectDrawingsBtn.Name = "SelectDrawingsBtn";
            this.SelectDrawingsBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectDrawingsBtn.RightToLeft")));
            this.SelectDrawingsBtn.Size = ((System.Drawing.Size)(resources.GetObject("SelectDrawingsBtn.Size")));
            this.SelectDrawingsBtn.TabIndex = ((int)(resources.GetObject("SelectDrawingsBtn.TabIndex")));
            this.SelectDrawingsBtn.Text = resources.GetString("SelectDrawingsBtn.Text");
            this.SelectDrawingsBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectDrawingsBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.SelectDrawingsBtn, resources.GetString("SelectDrawingsBtn.ToolTip"));
            this.SelectDrawingsBtn.Visible = ((bool)(resources.GetObject("SelectDrawingsBtn.Visible")));
            this.SelectDrawingsBtn.Click += new System.EventHandler(this.SelectDrawingsBtn_Click);
            // 
            // SelectBlocksLabel
            // 
            this.SelectBlocksLabel.AccessibleDescription = resources.GetString("SelectBlocksLabel.AccessibleDescription");
            this.SelectBlocksLabel.AccessibleName = resources.GetString("SelectBlocksLabel.AccessibleName");
            this.SelectBlocksLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectBlocksLabel.Anchor")));
            this.SelectBlocksLabel.AutoSize = ((bool)(resources.GetObject("SelectBlocksLabel.AutoSize")));
            this.SelectBlocksLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectBlocksLabel.Dock")));
            this.SelectBlocksLabel.Enabled = ((bool)(resources.GetObject("SelectBlocksLabel.Enabled")));
            this.SelectBlocksLabel.Font = ((System.Drawing.Font)(resources.GetObject("SelectBlocksLabel.Font")));
            this.SelectBlocksLabel.Image = ((System.Drawing.Image)(resources.GetObject("SelectBlocksLabel.Image")));
            this.SelectBlocksLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectBlocksLabel.ImageAlign")));
            this.SelectBlocksLabel.ImageIndex = ((int)(resources.GetObject("SelectBlocksLabel.ImageIndex")));
            this.SelectBlocksLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectBlocksLabel.ImeMode")));
            this.SelectBlocksLabel.Location = ((System.Drawing.Point)(resources.GetObject("SelectBlocksLabel.Location")));
            this.SelectBlocksLabel.Name = "SelectBlocksLabel";
            this.SelectBlocksLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectBlocksLabel.RightToLeft")));
            this.SelectBlocksLabel.Size = ((System.Drawing.Size)(resources.GetObject("SelectBlocksLabel.Size")));
            this.SelectBlocksLabel.TabIndex = ((int)(resources.GetObject("SelectBlocksLabel.TabIndex")));
            this.SelectBlocksLabel.Text = resources.GetString("SelectBlocksLabel.Text");
            this.SelectBlocksLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectBlocksLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.SelectBlocksLabel, resources.GetString("SelectBlocksLabel.ToolTip"));
            this.SelectBlocksLabel.Visible = ((bool)(resources.GetObject("SelectBlocksLabel.Visible")));
            // 
            // SelectBlocksBtn
            // 
            this.SelectBlocksBtn.AccessibleDescription = resources.GetString("SelectBlocksBtn.AccessibleDescription");
            this.SelectBlocksBtn.AccessibleName = resources.GetString("SelectBlocksBtn.AccessibleName");
            this.SelectBlocksBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectBlocksBtn.Anchor")));
            this.SelectBlocksBtn.BackColor = System.Drawing.SystemColors.Control;
            this.SelectBlocksBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectBlocksBtn.BackgroundImage")));
            this.SelectBlocksBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectBlocksBtn.Dock")));
            this.SelectBlocksBtn.Enabled = ((bool)(resources.GetObject("SelectBlocksBtn.Enabled")));
            this.SelectBlocksBtn.Font = ((System.Drawing.Font)(resources.GetObject("SelectBlocksBtn.Font")));
            System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)resources.GetObject("SelectBlocksBtn.Image");
            System.Drawing.Bitmap Disabled = (System.Drawing.Bitmap)resources.GetObject("SelectBlocksBtn.ImageDis");
            this.SelectBlocksBtn.SetImage(bitmap, bitmap, bitmap, Disabled, bitmap);
            this.SelectBlocksBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectBlocksBtn.ImeMode")));
            this.SelectBlocksBtn.Location = ((System.Drawing.Point)(resources.GetObject("SelectBlocksBtn.Location")));
            this.SelectBlocksBtn.Name = "SelectBlocksBtn";
            this.SelectBlocksBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectBlocksBtn.RightToLeft")));
            this.SelectBlocksBtn.Size = ((System.Drawing.Size)(resources.GetObject("SelectBlocksBtn.Size")));
            this.SelectBlocksBtn.TabIndex = ((int)(resources.GetObject("SelectBlocksBtn.TabIndex")));
            this.SelectBlocksBtn.Text = resources.GetString("SelectBlocksBtn.Text");
            this.SelectBlocksBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectBlocksBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.SelectBlocksBtn, resources.GetString("SelectBlocksBtn.ToolTip"));
            this.SelectBlocksBtn.Visible = ((bool)(resources.GetObject("SelectBlocksBtn.Visible")));
            this.SelectBlocksBtn.Click += new System.EventHandler(this.SelectBlocksBtn_Click);
            // 
            // selectBlocksImage
            // 
            this.selectBlocksImage.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.selectBlocksImage.ImageSize = ((System.Drawing.Size)(resources.GetObject("selectBlocksImage.ImageSize")));
            this.selectBlocksImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("selectBlocksImage.ImageStream")));
            this.selectBlocksImage.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // panelDataSource
            // 
            this.panelDataSource.AccessibleDescription = resources.GetString("panelDataSource.AccessibleDescription");
            this.panelDataSource.AccessibleName = resources.GetString("panelDataSource.AccessibleName");
            this.panelDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDataSource.Anchor")));
            this.panelDataSource.AutoScroll = ((bool)(resources.GetObject("panelDataSource.AutoScroll")));
            this.panelDataSource.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDataSource.AutoScrollMargin")));
            this.panelDataSource.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDataSource.AutoScrollMinSize")));
            this.panelDataSource.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDataSource.BackgroundImage")));
            this.panelDataSource.Controls.Add(this.SelectObjectsRadioButton);
            this.panelDataSource.Controls.Add(this.SelectedDrawingsRadioBtn);
            this.panelDataSource.Controls.Add(this.CurrentDrawingRadioBtn);
            this.panelDataSource.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDataSource.Dock")));
            this.panelDataSource.Enabled = ((bool)(resources.GetObject("panelDataSource.Enabled")));
            this.panelDataSource.Font = ((System.Drawing.Font)(resources.GetObject("panelDataSource.Font")));
            this.panelDataSource.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDataSource.ImeMode")));
            this.panelDataSource.Location = ((System.Drawing.Point)(resources.GetObject("panelDataSource.Location")));
            this.panelDataSource.Name = "panelDataSource";
            this.panelDataSource.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDataSource.RightToLeft")));
            this.panelDataSource.Size = ((System.Drawing.Size)(resources.GetObject("panelDataSource.Size")));
            this.panelDataSource.TabIndex = ((int)(resources.GetObject("panelDataSource.TabIndex")));
            this.panelDataSource.Text = resources.GetString("panelDataSource.Text");
            this.toolTip1.SetToolTip(this.panelDataSource, resources.GetString("panelDataSource.ToolTip"));
            this.panelDataSource.Visible = ((bool)(resources.GetObject("panelDataSource.Visible")));
            // 
            // SelectObjectsRadioButton
            // 
            this.SelectObjectsRadioButton.AccessibleDescription = resources.GetString("SelectObjectsRadioButton.AccessibleDescription");
            this.SelectObjectsRadioButton.AccessibleName = resources.GetString("SelectObjectsRadioButton.AccessibleName");
            this.SelectObjectsRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectObjectsRadioButton.Anchor")));
            this.SelectObjectsRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("SelectObjectsRadioButton.Appearance")));
            this.SelectObjectsRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectObjectsRadioButton.BackgroundImage")));
            this.SelectObjectsRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectObjectsRadioButton.CheckAlign")));
            this.SelectObjectsRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectObjectsRadioButton.Dock")));
            this.SelectObjectsRadioButton.Enabled = ((bool)(resources.GetObject("SelectObjectsRadioButton.Enabled")));
            this.SelectObjectsRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SelectObjectsRadioButton.FlatStyle")));
            this.SelectObjectsRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("SelectObjectsRadioButton.Font")));
            this.SelectObjectsRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("SelectObjectsRadioButton.Image")));
            this.SelectObjectsRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectObjectsRadioButton.ImageAlign")));
            this.SelectObjectsRadioButton.ImageIndex = ((int)(resources.GetObject("SelectObjectsRadioButton.ImageIndex")));
            this.SelectObjectsRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectObjectsRadioButton.ImeMode")));
            this.SelectObjectsRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("SelectObjectsRadioButton.Location")));
            this.SelectObjectsRadioButton.Name = "SelectObjectsRadioButton";
            this.SelectObjectsRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectObjectsRadioButton.RightToLeft")));
            this.SelectObjectsRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("SelectObjectsRadioButton.Size")));
            this.SelectObjectsRadioButton.TabIndex = ((int)(resources.GetObject("SelectObjectsRadioButton.TabIndex")));
            this.SelectObjectsRadioButton.Text = resources.GetString("SelectObjectsRadioButton.Text");
            this.SelectObjectsRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectObjectsRadioButton.TextAlign")));
            this.toolTip1.SetToolTip(this.SelectObjectsRadioButton, resources.GetString("SelectObjectsRadioButton.ToolTip"));
            this.SelectObjectsRadioButton.Visible = ((bool)(resources.GetObject("SelectObjectsRadioButton.Visible")));
            this.SelectObjectsRadioButton.CheckedChanged += new System.EventHandler(this.RadioBtn_CheckedChanged);
            // 
            // SelectedDrawingsRadioBtn
            // 
            this.SelectedDrawingsRadioBtn.AccessibleDescription = resources.GetString("SelectedDrawingsRadioBtn.AccessibleDescription");
            this.SelectedDrawingsRadioBtn.AccessibleName = resources.GetString("SelectedDrawingsRadioBtn.AccessibleName");
            this.SelectedDrawingsRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SelectedDrawingsRadioBtn.Anchor")));
            this.SelectedDrawingsRadioBtn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("SelectedDrawingsRadioBtn.Appearance")));
            this.SelectedDrawingsRadioBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectedDrawingsRadioBtn.BackgroundImage")));
            this.SelectedDrawingsRadioBtn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectedDrawingsRadioBtn.CheckAlign")));
            this.SelectedDrawingsRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SelectedDrawingsRadioBtn.Dock")));
            this.SelectedDrawingsRadioBtn.Enabled = ((bool)(resources.GetObject("SelectedDrawingsRadioBtn.Enabled")));
            this.SelectedDrawingsRadioBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SelectedDrawingsRadioBtn.FlatStyle")));
            this.SelectedDrawingsRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("SelectedDrawingsRadioBtn.Font")));
            this.SelectedDrawingsRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("SelectedDrawingsRadioBtn.Image")));
            this.SelectedDrawingsRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectedDrawingsRadioBtn.ImageAlign")));
            this.SelectedDrawingsRadioBtn.ImageIndex = ((int)(resources.GetObject("SelectedDrawingsRadioBtn.ImageIndex")));
            this.SelectedDrawingsRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SelectedDrawingsRadioBtn.ImeMode")));
            this.SelectedDrawingsRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("SelectedDrawingsRadioBtn.Location")));
            this.SelectedDrawingsRadioBtn.Name = "SelectedDrawingsRadioBtn";
            this.SelectedDrawingsRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SelectedDrawingsRadioBtn.RightToLeft")));
            this.SelectedDrawingsRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("SelectedDrawingsRadioBtn.Size")));
            this.SelectedDrawingsRadioBtn.TabIndex = ((int)(resources.GetObject("SelectedDrawingsRadioBtn.TabIndex")));
            this.SelectedDrawingsRadioBtn.Text = resources.GetString("SelectedDrawingsRadioBtn.Text");
            this.SelectedDrawingsRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SelectedDrawingsRadioBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.SelectedDrawingsRadioBtn, resources.GetString("SelectedDrawingsRadioBtn.ToolTip"));
            this.SelectedDrawingsRadioBtn.Visible = ((bool)(resources.GetObject("SelectedDrawingsRadioBtn.Visible")));
            this.SelectedDrawingsRadioBtn.CheckedChanged += new System.EventHandler(this.RadioBtn_CheckedChanged);
            // 
            // CurrentDrawingRadioBtn
            // 
            this.CurrentDrawingRadioBtn.AccessibleDescription = resources.GetString("CurrentDrawingRadioBtn.AccessibleDescription");
            this.CurrentDrawingRadioBtn.AccessibleName = resources.GetString("CurrentDrawingRadioBtn.AccessibleName");
            this.CurrentDrawingRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CurrentDrawingRadioBtn.Anchor")));
            this.CurrentDrawingRadioBtn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CurrentDrawingRadioBtn.Appearance")));
            this.CurrentDrawingRadioBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CurrentDrawingRadioBtn.BackgroundImage")));
            this.CurrentDrawingRadioBtn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CurrentDrawingRadioBtn.CheckAlign")));
            this.CurrentDrawingRadioBtn.Checked = true;
            this.CurrentDrawingRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CurrentDrawingRadioBtn.Dock")));
            this.CurrentDrawingRadioBtn.Enabled = ((bool)(resources.GetObject("CurrentDrawingRadioBtn.Enabled")));
            this.CurrentDrawingRadioBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CurrentDrawingRadioBtn.FlatStyle")));
            this.CurrentDrawingRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("CurrentDrawingRadioBtn.Font")));
            this.CurrentDrawingRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("CurrentDrawingRadioBtn.Image")));
            this.CurrentDrawingRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CurrentDrawingRadioBtn.ImageAlign")));
            this.CurrentDrawingRadioBtn.ImageIndex = ((int)(resources.GetObject("CurrentDrawingRadioBtn.ImageIndex")));
            this.CurrentDrawingRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CurrentDrawingRadioBtn.ImeMode")));
            this.CurrentDrawingRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("CurrentDrawingRadioBtn.Location")));
            this.CurrentDrawingRadioBtn.Name = "CurrentDrawingRadioBtn";
            this.CurrentDrawingRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CurrentDrawingRadioBtn.RightToLeft")));
            this.CurrentDrawingRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("CurrentDrawingRadioBtn.Size")));
            this.CurrentDrawingRadioBtn.TabIndex = ((int)(resources.GetObject("CurrentDrawingRadioBtn.TabIndex")));
            this.CurrentDrawingRadioBtn.TabStop = true;
            this.CurrentDrawingRadioBtn.Text = resources.GetString("CurrentDrawingRadioBtn.Text");
            this.CurrentDrawingRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CurrentDrawingRadioBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.CurrentDrawingRadioBtn, resources.GetString("CurrentDrawingRadioBtn.ToolTip"));
            this.CurrentDrawingRadioBtn.Visible = ((bool)(resources.GetObject("CurrentDrawingRadioBtn.Visible")));
            this.CurrentDrawingRadioBtn.CheckedChanged += new System.EventHandler(this.RadioBtn_CheckedChanged);
            // 
            // smallImageList1
            // 
            this.smallImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.smallImageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("smallImageList1.ImageSize")));
            this.smallImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList1.ImageStream")));
            this.smallImageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DrawingsListView
            // 
            this.DrawingsListView.AccessibleDescription = resources.GetString("DrawingsListView.AccessibleDescription");
            this.DrawingsListView.AccessibleName = resources.GetString("DrawingsListView.AccessibleName");
            this.DrawingsListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("DrawingsListView.Alignment")));
            this.DrawingsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DrawingsListView.Anchor")));
            this.DrawingsListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DrawingsListView.BackgroundImage")));
            this.DrawingsListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DrawingsListView.Dock")));
            this.DrawingsListView.Enabled = ((bool)(resources.GetObject("DrawingsListView.Enabled")));
            this.DrawingsListView.Font = ((System.Drawing.Font)(resources.GetObject("DrawingsListView.Font")));
            this.DrawingsListView.FullRowSelect = true;
            this.DrawingsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.DrawingsListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DrawingsListView.ImeMode")));
            this.DrawingsListView.LabelWrap = ((bool)(resources.GetObject("DrawingsListView.LabelWrap")));
            this.DrawingsListView.Location = ((System.Drawing.Point)(resources.GetObject("DrawingsListView.Location")));
            this.DrawingsListView.Name = "DrawingsListView";
            this.DrawingsListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DrawingsListView.RightToLeft")));
            this.DrawingsListView.Scrollable = true;
            this.DrawingsListView.Size = ((System.Drawing.Size)(resources.GetObject("DrawingsListView.Size")));
            this.DrawingsListView.SmallImageList = this.smallImageList1;
            this.DrawingsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.DrawingsListView.TabIndex = ((int)(resources.GetObject("DrawingsListView.TabIndex")));
            this.DrawingsListView.Text = resources.GetString("DrawingsListView.Text");
            this.toolTip1.SetToolTip(this.DrawingsListView, resources.GetString("DrawingsListView.ToolTip"));
            this.DrawingsListView.View = System.Windows.Forms.View.Details;
            this.DrawingsListView.Visible = ((bool)(resources.GetObject("DrawingsListView.Visible")));
            this.DrawingsListView.SelectedIndexChanged += new System.EventHandler(this.DrawingsListView_SelectedIndexChanged);
            // 
            // AdditionalSettingsBtn
            // 
            this.AdditionalSettingsBtn.AccessibleDescription = resources.GetString("AdditionalSettingsBtn.AccessibleDescription");
            this.AdditionalSettingsBtn.AccessibleName = resources.GetString("AdditionalSettingsBtn.AccessibleName");
            this.AdditionalSettingsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AdditionalSettingsBtn.Anchor")));
            this.AdditionalSettingsBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("AdditionalSettingsBtn.BackgroundImage")));
            this.AdditionalSettingsBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AdditionalSettingsBtn.Dock")));
            this.AdditionalSettingsBtn.Enabled = ((bool)(resources.GetObject("AdditionalSettingsBtn.Enabled")));
            this.AdditionalSettingsBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("AdditionalSettingsBtn.FlatStyle")));
            this.AdditionalSettingsBtn.Font = ((System.Drawing.Font)(resources.GetObject("AdditionalSettingsBtn.Font")));
            this.AdditionalSettingsBtn.Image = ((System.Drawing.Image)(resources.GetObject("AdditionalSettingsBtn.Image")));
            this.AdditionalSettingsBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AdditionalSettingsBtn.ImageAlign")));
            this.AdditionalSettingsBtn.ImageIndex = ((int)(resources.GetObject("AdditionalSettingsBtn.ImageIndex")));
            this.AdditionalSettingsBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AdditionalSettingsBtn.ImeMode")));
            this.AdditionalSettingsBtn.Location = ((System.Drawing.Point)(resources.GetObject("AdditionalSettingsBtn.Location")));
            this.AdditionalSettingsBtn.Name = "AdditionalSettingsBtn";
            this.AdditionalSettingsBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AdditionalSettingsBtn.RightToLeft")));
            this.AdditionalSettingsBtn.Size = ((System.Drawing.Size)(resources.GetObject("AdditionalSettingsBtn.Size")));
            this.AdditionalSettingsBtn.TabIndex = ((int)(resources.GetObject("AdditionalSettingsBtn.TabIndex")));
            this.AdditionalSettingsBtn.Text = resources.GetString("AdditionalSettingsBtn.Text");
            this.AdditionalSettingsBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AdditionalSettingsBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.AdditionalSettingsBtn, resources.GetString("AdditionalSettingsBtn.ToolTip"));
            this.AdditionalSettingsBtn.Visible = ((bool)(resources.GetObject("AdditionalSettingsBtn.Visible")));
            this.AdditionalSettingsBtn.Click += new System.EventHandler(this.AdditionalSettingsBtn_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuRemove});
            this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
            // 
            // menuRemove
            // 
            this.menuRemove.Enabled = ((bool)(resources.GetObject("menuRemove.Enabled")));
            this.menuRemove.Index = 0;
            this.menuRemove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuRemove.Shortcut")));
            this.menuRemove.ShowShortcut = ((bool)(resources.GetObject("menuRemove.ShowShortcut")));
            this.menuRemove.Text = resources.GetString("menuRemove.Text");
            this.menuRemove.Visible = ((bool)(resources.GetObject("menuRemove.Visible")));
            this.menuRemove.Click += new System.EventHandler(this.menuRemove_Click);
            // 
            // CurrentDrawingList
            // 
            this.CurrentDrawingList.AccessibleDescription = resources.GetString("CurrentDrawingList.AccessibleDescription");
            this.CurrentDrawingList.AccessibleName = resources.GetString("CurrentDrawingList.AccessibleName");
            this.CurrentDrawingList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("CurrentDrawingList.Alignment")));
            this.CurrentDrawingList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CurrentDrawingList.Anchor")));
            this.CurrentDrawingList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CurrentDrawingList.BackgroundImage")));
            this.CurrentDrawingList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CurrentDrawingList.Dock")));
            this.CurrentDrawingList.Enabled = ((bool)(resources.GetObject("CurrentDrawingList.Enabled")));
            this.CurrentDrawingList.Font = ((System.Drawing.Font)(resources.GetObject("CurrentDrawingList.Font")));
            this.CurrentDrawingList.FullRowSelect = true;
            this.CurrentDrawingList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.CurrentDrawingList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CurrentDrawingList.ImeMode")));
            this.CurrentDrawingList.LabelWrap = ((bool)(resources.GetObject("CurrentDrawingList.LabelWrap")));
            this.CurrentDrawingList.Location = ((System.Drawing.Point)(resources.GetObject("CurrentDrawingList.Location")));
            this.CurrentDrawingList.Name = "CurrentDrawingList";
            this.CurrentDrawingList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CurrentDrawingList.RightToLeft")));
            this.CurrentDrawingList.Size = ((System.Drawing.Size)(resources.GetObject("CurrentDrawingList.Size")));
            this.CurrentDrawingList.SmallImageList = this.smallImageList1;
            this.CurrentDrawingList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.CurrentDrawingList.TabIndex = ((int)(resources.GetObject("CurrentDrawingList.TabIndex")));
            this.CurrentDrawingList.Text = resources.GetString("CurrentDrawingList.Text");
            this.toolTip1.SetToolTip(this.CurrentDrawingList, resources.GetString("CurrentDrawingList.ToolTip"));
            this.CurrentDrawingList.View = System.Windows.Forms.View.Details;
            this.CurrentDrawingList.Visible = ((bool)(resources.GetObject("CurrentDrawingList.Visible")));
            // 
            // SeparatorLineButton
            // 
            this.SeparatorLineButton.AccessibleDescription = resources.GetString("SeparatorLineButton.AccessibleDescription");
            this.SeparatorLineButton.AccessibleName = resources.GetString("SeparatorLineButton.AccessibleName");
            this.SeparatorLineButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SeparatorLineButton.Anchor")));
            this.SeparatorLineButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SeparatorLineButton.BackgroundImage")));
            this.SeparatorLineButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SeparatorLineButton.Dock")));
            this.SeparatorLineButton.Enabled = ((bool)(resources.GetObject("SeparatorLineButton.Enabled")));
            this.SeparatorLineButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SeparatorLineButton.FlatStyle")));
            this.SeparatorLineButton.Font = ((System.Drawing.Font)(resources.GetObject("SeparatorLineButton.Font")));
            this.SeparatorLineButton.Image = ((System.Drawing.Image)(resources.GetObject("SeparatorLineButton.Image")));
            this.SeparatorLineButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SeparatorLineButton.ImageAlign")));
            this.SeparatorLineButton.ImageIndex = ((int)(resources.GetObject("SeparatorLineButton.ImageIndex")));
            this.SeparatorLineButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SeparatorLineButton.ImeMode")));
            this.SeparatorLineButton.Location = ((System.Drawing.Point)(resources.GetObject("SeparatorLineButton.Location")));
            this.SeparatorLineButton.Name = "SeparatorLineButton";
            this.SeparatorLineButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SeparatorLineButton.RightToLeft")));
            this.SeparatorLineButton.Size = ((System.Drawing.Size)(resources.GetObject("SeparatorLineButton.Size")));
            this.SeparatorLineButton.TabIndex = ((int)(resources.GetObject("SeparatorLineButton.TabIndex")));
            this.SeparatorLineButton.Text = resources.GetString("SeparatorLineButton.Text");
            this.SeparatorLineButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SeparatorLineButton.TextAlign")));
            this.toolTip1.SetToolTip(this.SeparatorLineButton, resources.GetString("SeparatorLineButton.ToolTip"));
            this.SeparatorLineButton.Visible = ((bool)(resources.GetObject("SeparatorLineButton.Visible")));
            this.SeparatorLineButton.TabStop = false;
            // 
            // SelectDrawingsPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.SeparatorLineButton);
            this.Controls.Add(this.CurrentDrawingList);
            this.Controls.Add(this.AdditionalSettingsBtn);
            this.Controls.Add(this.DrawingsListView);
            this.Controls.Add(this.DataSourceGroupBox);
            this.Controls.Add(this.SourceViewLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SelectDrawingsPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Resize += new System.EventHandler(this.SelectDrawingsPanel_Resize);
            this.DataSourceGroupBox.ResumeLayout(false);
            this.panelDataSource.ResumeLayout(false);
            this.ResumeLayout(false);

		} 

        /// <summary>
        /// Invoked when the parent of <see cref="T:System.Windows.Forms.Control"/>
        /// has changed.
        /// </summary>
		protected override void OnParentChanged(EventArgs e) 
		{  
			// The wizard reparents this panel when pages change. Control states are refreshed on
			// every parent change, but the template reload and state snapshot happen only when the
			// panel is placed under the wizard's UI root.
			base.OnParentChanged(e);
			EnableDisableControls();
			if(Parent != wizardManager.WizardBase.UIRoot)
				return;

			// Reloading before the second EnableDisableControls call matters because
			// DoDataExchange may change which radio button is checked.
			DoDataExchange(false);
			EnableDisableControls();
            // Snapshot taken after loading. TryNext compares against it to decide whether the
            // existing extraction result can be reused.
            m_dlgState = GetDialogState();
		}

        /// <summary>
        /// Called when one of the Source Radio buttons state is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioBtn_CheckedChanged(object sender, EventArgs e)
		{    
			// All three source radio buttons share this handler; it fires for both the button
			// being unchecked and the one being checked.
			EnableDisableControls();
		}

        /// <summary>
        /// Enables and disables buttons for editting the "Drawings to Extract" list.
        /// </summary>
		private void EnableDisableControls()
		{
			// Select-objects mode shows the current drawing, enables only the Select Blocks
			// controls and leaves the Next button unchanged. SelectBlocksBtn_Click sets that
			// button's state once a pick is made.
			if (SelectObjectsRadioButton.Checked)
			{  
				DrawingsListView.Visible = false;
		        this.CurrentDrawingList.Visible = true;
				SourceViewLabel.Text = LocalResources.GetString("DrawingListLabelText");
				SelectBlocksLabel.Enabled = SelectBlocksBtn.Enabled = true;
				ClickToBrowseLabel.Enabled = SelectDrawingsBtn.Enabled = false;
                this.CurrentDrawingList.Enabled = true;
				DrawingsListView.Enabled = false;
			}
			else if (SelectedDrawingsRadioBtn.Checked)
			{  
				// In selected-drawings mode the Next button follows the list: for example, with 0
				// files it is disabled and with 1 or more it is enabled.
				DrawingsListView.Visible = true;
				DrawingsListView.Scrollable = true;
		        this.CurrentDrawingList.Visible = false;
				SelectBlocksLabel.Enabled = SelectBlocksBtn.Enabled = false;
				SourceViewLabel.Text = LocalResources.GetString("DrawingListLabelText");
				ClickToBrowseLabel.Enabled = SelectDrawingsBtn.Enabled = true;
				wizardManager.WizardBase.NavigateNext.Enabled = DrawingsListView.Items.Count > 0; 
				this.CurrentDrawingList.Enabled = false;
				DrawingsListView.Enabled = true;
			}
			else if (CurrentDrawingRadioBtn.Checked)
			{  
				// Current-drawing mode needs no further input, so the Next button is always
				// enabled here.
				DrawingsListView.Visible = false;
                this.CurrentDrawingList.Visible = true;
				SourceViewLabel.Text = LocalResources.GetString("DrawingListLabelText");
				SelectBlocksLabel.Enabled = SelectBlocksBtn.Enabled = false;
				ClickToBrowseLabel.Enabled = SelectDrawingsBtn.Enabled = false;
				wizardManager.WizardBase.NavigateNext.Enabled = true;
                this.CurrentDrawingList.Enabled = true;
				DrawingsListView.Enabled = false;
			}
			// The visible list may have changed, so column widths are recomputed for both lists.
			ResizeListViewColumns();
		}

        /// <summary>
        /// Invoked when the "Select Drawings Button" in the "Drawings to Extract" list
        /// is clicked. Allows the user to select drawings to be added to the list of 
        /// drawings to be extracted.
        /// </summary>
        private void SelectDrawingsBtn_Click(object sender, EventArgs e)
        {
            // The loop repeats only when an error path below re-shows the dialog and the user
            // confirms again with OK. A Cancel on the first or any later dialog ends the loop.
            DialogResult result = sdlgOpenFile.ShowDialog();
            while (result == DialogResult.OK)
            {
                System.Globalization.CultureInfo info = System.Globalization.CultureInfo.InvariantCulture;
                // Lower-cased copies of the listed paths, using the invariant culture, give a
                // case-insensitive first filter so that files already listed are skipped without
                // touching the disk.
                System.Collections.Specialized.StringCollection alreadyProcessed = new System.Collections.Specialized.StringCollection();
                foreach (ListViewItem item in DrawingsListView.Items)
                {
                    alreadyProcessed.Add(item.Text.ToLower(info));
                }

                // Receives the sheet set's drawings as keys. The table is reused and cleared
                // before each file so results from one sheet set do not carry over to the next.
                System.Collections.Hashtable drawings = new System.Collections.Hashtable();
                foreach (string filename in sdlgOpenFile.GetFilenames())
                {
                    // Because each file resets result, the outer loop repeats only if the re-shown
                    // dialog came from the last file handled in this batch.
                    result = DialogResult.None;
                    if (!alreadyProcessed.Contains(filename.ToLower(info)))
                    {
                        // Missing files are reported one at a time, and the dialog is reopened
                        // right after each report.
                        if (File.Exists(filename))
                        {
                            drawings.Clear();
                            string ext = Path.GetExtension(filename);
                            // The comparison ignores case, so an extension such as ".DST"
                            // is also treated as a sheet set.
                            if (string.Compare(ext, ".dst", true, info) == 0)
                            {
                                // Each drawing path in the sheet set is added only if it exists on
                                // disk and AddDwgIfNew does not find it already in the list.
                                AcSmUtils.GetDrawingsFromSheetSet(filename, drawings);
                                foreach (System.Collections.DictionaryEntry pair in drawings)
                                {
                                    string dwgFilename = pair.Key as string;
                                    if (File.Exists(dwgFilename))
                                    {
                                        if (AddDwgIfNew(dwgFilename))
                                            alreadyProcessed.Add(dwgFilename.ToLower(info));
                                    }
                                }
                                // An empty result means the sheet set named no drawings, so the
                                // user is told and asked to pick again.
                                if (drawings.Count == 0)
                                {
                                    MessageBox.Show(string.Format(LocalResources.GetString("NoDwgsFoundInSheetSet"), filename), LocalResources.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    result = sdlgOpenFile.ShowDialog();
                                }
                            }
                            else
                            {
                                // Any file that is not a sheet set is added directly as a drawing.
                                // AddDwgIfNew's stricter same-file test can still reject it.
                                if (AddDwgIfNew(filename))
                                    alreadyProcessed.Add(filename.ToLower(info));
                            }
                            // Widens the column after each file so long paths stay fully visible.
                            ResizeListViewColumns();
                        }
                        else
                        {
                            MessageBox.Show(string.Format(LocalResources.GetString("FileNotFound"), filename), LocalResources.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            result = sdlgOpenFile.ShowDialog();
                        }
                    }
                }
                // Updated after each batch so the Next button reflects the list, which may now be
                // non-empty.
                wizardManager.WizardBase.NavigateNext.Enabled = DrawingsListView.Items.Count > 0;
            }
            // Reapplies every tooltip from the resources after the modal dialog sequence ends.
            ResetToolTips();
        }

        /// <summary>
        /// Adds the drawing specified by the strFile parameter to the 
        /// "Drawings to Extract" list if it is not already listed.
        /// </summary>
        /// <param name="strFile"></param>
        private bool AddDwgIfNew(string strFile)
        {
           // Uses AcSmUtils.IsSameFile rather than a plain text comparison, so this check can
           // catch matches that the lower-cased text filter in the caller lets through. Returns
           // true only when the path was actually added.
           foreach (ListViewItem item in DrawingsListView.Items)
                if (AcSmUtils.IsSameFile(strFile, item.Text))
                    return false;

            DrawingsListView.Items.Add(strFile, 0);
            return true;
        }

        /// <summary>
        /// Only moves keyboard focus back to the drawing list; it removes nothing.
        /// </summary>
        private void DeleteBtn_Click(object sender, System.EventArgs e)
        {    
            DrawingsListView.Focus();
        }

        /// <summary>
        /// Invoked when the "Next" button is clicked.
        /// </summary>
        public override bool TryNext() 
		{
			// The prompt is only a warning. DoDataExchange(true) then returns false for an empty
			// list, which keeps the wizard on this page.
			if(SelectedDrawingsRadioBtn.Checked && DrawingsListView.Items.Count < 1)
			{
				MessageBox.Show(ParentForm,  LocalResources.GetString("SelectDrawingFilesPrompt"), LocalResources.GetString("AppName"),
					                         MessageBoxButtons.OK, MessageBoxIcon.Stop); 
			}
            if (!DoDataExchange(true))
                return false;
            
            // The template settings written by DoDataExchange just above are read back from the
            // same data set here.
            DrawingDataSet dds = wizardManager.DataExtractionManager.DrawingDataSet;
			if(dds.Template.ExtractSettings.Drawings.CurrentDwgOnly == false)
            {
                // Only a multi-drawing setup is validated. Any entries returned are listed in an
                // error dialog, and the wizard stays on this page.
                System.Collections.ArrayList arrUnverified = wizardManager.DataExtractionManager.ValidateDrawingList();
                if(arrUnverified.Count > 0)
                {
                    UpdateErrorDlg errDlg = new UpdateErrorDlg();
                    errDlg.MessageFooter = LocalResources.GetString("Template.FilesNotFound.Footer");
                    errDlg.FileList.Items.AddRange(arrUnverified.ToArray());
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(null, errDlg, false);

                    m_dlgState = 0; //force dataextraction next time

                    return false;
                }
            }
            // Any difference in flags, radio choice, file list or selected block ids changes the
            // hash and counts as a modification.
            bool bModified = (GetDialogState() != m_dlgState);

            //page not dirty - just move to next wizard page.
            if(dds.Extracted && !bModified)
            {
                // Data already extracted from an unchanged page is reused without running
                // extraction again.
                return true;
            }
            else if(dds.Extracted)
            {
                // A changed page over existing data marks the template as new before extraction
                // runs again.
                if(bModified)
                    wizardManager.DataExtractionManager.DrawingDataSet.Template.IsNew = true;
            }

            // Extraction runs synchronously on the UI thread, so a wait cursor is shown for its
            // duration.
            Cursor.Current = Cursors.WaitCursor;
			bool bSuccess = wizardManager.DoExtraction(); 
            Cursor.Current = Cursors.Default;

            // An extraction that produced no key table rows is treated as failure even if
            // DoExtraction reported success.
            if(wizardManager.DataExtractionManager.DrawingDataSet.KeyTable.Rows.Count < 1)
            {
                MessageBox.Show(ParentForm, LocalResources.GetString("NoBlocksInSelectedFilesErrorText"), LocalResources.GetString("AppName"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Stop); 
                m_dlgState = 0; //force dataextraction next time
                return false;
            }

            Cursor.Current = Cursors.WaitCursor;
            // The snapshot is only cleared on failure. On success it keeps the value taken when
            // the page was shown.
            if (!bSuccess)
                m_dlgState = 0; //force dataextraction next time
            return bSuccess;
		}


        /// <summary>
        /// Invoked when the "Previous" button is clicked.
        /// </summary>
		public override bool TryPrevious() 
		{
            // Writes the choices to the template but ignores a false result, so going back is
            // always allowed, even with an empty file list.
            DoDataExchange(true);
			return true;
		}

        /// <summary>
        /// Called when the dialog is initialized or when the next/previous buttons are clicked.
        /// </summary>
        /// <param name="bSave"></param>
        /// <returns></returns>
		private bool DoDataExchange(bool bSave)
		{    
			Template template = wizardManager.DataExtractionManager.DrawingDataSet.Template;
            IDxDrawingList drawings = template.ExtractSettings.Drawings;
			// Load direction: the template decides which radio button is checked and, for a
			// multi-drawing setup, fills the list.
			if (!bSave)
			{  
				// This is when the dialog is initialized. The dds is filled 
				// with the saved template data(xml doc).
				if(drawings.CurrentDwgOnly == true)
				{
                    SelectedDrawingsRadioBtn.Checked = false;
					// A current-drawing-only template is shown as select-objects mode only when
					// IsSelectObjectsMode finds a single picked-objects enumerator; otherwise it
					// is shown as current-drawing mode.
					SelectObjectsRadioButton.Checked = IsSelectObjectsMode();
                    CurrentDrawingRadioBtn.Checked = !SelectObjectsRadioButton.Checked;
				}
				else if (((System.Collections.ICollection)drawings).Count > 0)
				{  
					// Checking this button raises RadioBtn_CheckedChanged before the list is
					// filled, which is why EnableDisableControls runs again after the loop.
					SelectedDrawingsRadioBtn.Checked = true;
					DrawingsListView.Items.Clear();
					foreach(object o in (System.Collections.IEnumerable)drawings)
					{
						string file = null;
						// The template's drawing set can hold plain paths or open drawing
						// databases, and both are shown as file paths.
						if (o is string)
						{
						    file = o as string;
						}
                        else if (o is Autodesk.AutoCAD.DatabaseServices.Database)
						{
                            file = Util.GetDatabaseFilename(o as Autodesk.AutoCAD.DatabaseServices.Database);
						}
                        else
						    Autodesk.AutoCAD.Internal.DebugUtil.Assert(false, "invalid data in template dwgList");

                        // Entries that resolve to no file name are skipped rather than added as
                        // blank rows.
                        if(file != null)
						    this.DrawingsListView.Items.Add(file, 0);
					}
					EnableDisableControls();
				}
				else
				{  
					// With no drawings and no current-only flag, no radio button is set here. The
					// designer's default choice stays checked, but the Next button stays disabled.
					wizardManager.WizardBase.NavigateNext.Enabled = false;
				}
			}
			else
			{  
				// The code below occurs when the user clicks on the next button in this dialog. 
				// The drawing list in this dialog needs to be saved in the current XML template
				// data before page transition.
                drawings.CurrentDwgOnly = !SelectedDrawingsRadioBtn.Checked;
                // Current-drawing mode replaces the template's enumerators with a default block
                // reference enumerator. Select-objects mode keeps the enumerator that
                // SelectBlocksBtn_Click stored.
                if (CurrentDrawingRadioBtn.Checked || SelectObjectsRadioButton.Checked)
                {
                    if (!SelectObjectsRadioButton.Checked)
                    {
                        template.ExtractSettings.DwgObjectEnumerators.Clear();
                        DxBlockReferenceEnumerator enumerator = new DxBlockReferenceEnumerator();
                        template.ExtractSettings.DwgObjectEnumerators.Add(enumerator);
                    }
                }
                else if (SelectedDrawingsRadioBtn.Checked)
                {
                    // Returning false here writes nothing more and makes TryNext stay on the page.
                    if (DrawingsListView.Items.Count < 1)
                        return false;

                    // The drawings mode always restarts from one default block reference
                    // enumerator, so a previous block pick is discarded.
                    template.ExtractSettings.DwgObjectEnumerators.Clear();
                    DxBlockReferenceEnumerator enumerator = new DxBlockReferenceEnumerator();
                    template.ExtractSettings.DwgObjectEnumerators.Add(enumerator);

                    // Get currently open drawings and save them in their database format
                    // if they are part of the DrawingsListView.Items list.
                    System.Collections.Hashtable hashDbases = Util.GetOpenDrawings();
                    ((IDxSet)drawings).Clear();
                    foreach (ListViewItem lvi in DrawingsListView.Items)
                    {
                        // Paths are lower-cased to match the keys of the open-drawings table. A
                        // listed file that is already open is stored as its database object
                        // instead of its path.
                        string strFilename = lvi.Text.ToLower();
                        if (hashDbases.Contains(strFilename))
                        {
                            ((IDxSet)drawings).Add(hashDbases[strFilename]);
                        }
                        else
                        {
                            drawings.Add(lvi.Text);
                        }
                    }
                }
			}
			// Every path other than the empty drawing list reports success.
			return true;
		}

        /// <summary>
        /// Invoked when the DrawingsListView item is selected.
        /// </summary>
        private void DrawingsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The Remove menu item is enabled only while at least one drawing is selected.
			menuRemove.Enabled = (DrawingsListView.SelectedItems.Count > 0) && (DrawingsListView.Items.Count > 0);
		}

        /// <summary>
        ///  Invoked when the "Select Blocks Button" is clicked.
        /// </summary>
		private void SelectBlocksBtn_Click(object sender, System.EventArgs e)
		{            
			// The template is fetched before the pick, so the enumerators below are replaced
			// whatever the user selects.
			Template template = wizardManager.DataExtractionManager.DrawingDataSet.Template;
            // Extract block references only.
            Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection blockRefIds = ExtractionManager.SelectBlocks();

            // Clearing first means a cancelled or empty pick leaves no enumerator at all, and the
            // Next button is then disabled.
            template.ExtractSettings.DwgObjectEnumerators.Clear();
            if (blockRefIds != null && blockRefIds.Count > 0)
            {
                // We assume that the ObjectIds are block references.
                DxBlockReferenceEnumerator enumerator = new DxBlockReferenceEnumerator(blockRefIds);
                template.ExtractSettings.DwgObjectEnumerators.Add(enumerator);
                wizardManager.WizardBase.NavigateNext.Enabled = true;
            }
            else
            {
                wizardManager.WizardBase.NavigateNext.Enabled = false;
            }
			ResizeListViewColumns();
		}

        /// <summary>
        /// Invoked when the "Additional Settings" button is clicked.
        /// </summary>
		private void AdditionalSettingsBtn_Click(object sender, System.EventArgs e)
		{  
			// Open the "Additional Settings" dialog modally.
			AdditionalSettingsDialog addSettingDlg = new AdditionalSettingsDialog(wizardManager.DataExtractionManager.Template);
			// The dialog edits the template in place. Its extract flags are part of
			// GetDialogState, so a change there causes extraction to run again on Next.
			Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(this.ParentForm, addSettingDlg);
		}

        /// <summary>
        /// Invoked when the "Remove Menu Item" is clicked.
        /// </summary>
		private void menuRemove_Click(object sender, System.EventArgs e)
		{  
			// Walks the selection backwards because each removal shrinks SelectedItems. For
			// example, with 3 selected items the indices 2, 1 and 0 stay valid in turn.
			for(int i = DrawingsListView.SelectedItems.Count - 1; i >= 0; i--)
			{	
				DrawingsListView.Items.Remove(DrawingsListView.SelectedItems[i]);
				// Once the list is empty the Next button is disabled, since selected-drawings mode
				// needs at least one file.
				if (DrawingsListView.Items.Count <= 0)
				{	
					wizardManager.WizardBase.NavigateNext.Enabled = false;
				}
			}
			// Selects the focused item again so the list keeps a selection after a removal.
			if (DrawingsListView.Items.Count > 0 && DrawingsListView.FocusedItem != null)
			{
				DrawingsListView.FocusedItem.Selected = true;
			}
			ResizeListViewColumns();
		}

        /// <summary>
        /// Invoked when the SelectDrawingsPanel is resized.
        /// </summary>
		private void SelectDrawingsPanel_Resize(object sender, EventArgs e)
		{
			// Both list columns are recomputed whenever the panel changes size.
			ResizeListViewColumns();
		}
        /// <summary>
        /// Resizes the width of the listview column according to the user's resolution setting.
        /// </summary>
		private void ResizeListViewColumns()
		{   
			// Width equals the widest cell text plus the icon width plus a 5-pixel margin. For
			// example, a 240-pixel path with 16-pixel icons gives 261.
			this.DrawingsListView.Columns[0].Width = DrawingsListView.GetMaxCellWidth(0, false) + smallImageList1.ImageSize.Width + 5;
			this.CurrentDrawingList.Columns[0].Width = CurrentDrawingList.GetMaxCellWidth(0, false) + smallImageList1.ImageSize.Width + 5;
		}
        /// <summary>
        /// Reloads the tool tips from the resources.
        /// </summary>
		private void ResetToolTips()
		{
			// Reads the same resource keys InitializeComponent used. CurrentDrawingList and
			// SeparatorLineButton are not reset here.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectDrawingsPanel));
			toolTip1.SetToolTip(this.SourceViewLabel, resources.GetString("SourceViewLabel.ToolTip"));
			toolTip1.SetToolTip(this.DataSourceGroupBox, resources.GetString("DataSourceGroupBox.ToolTip"));
			toolTip1.SetToolTip(this.ClickToBrowseLabel, resources.GetString("ClickToBrowseLabel.ToolTip"));
			toolTip1.SetToolTip(this.SelectDrawingsBtn, resources.GetString("SelectDrawingsBtn.ToolTip"));
			toolTip1.SetToolTip(this.SelectBlocksLabel, resources.GetString("SelectBlocksLabel.ToolTip"));
			toolTip1.SetToolTip(this.SelectBlocksBtn, resources.GetString("SelectBlocksBtn.ToolTip"));
			toolTip1.SetToolTip(this.panelDataSource, resources.GetString("panelDataSource.ToolTip"));
            toolTip1.SetToolTip(this.SelectObjectsRadioButton, resources.GetString("SelectObjectsRadioButton.ToolTip"));
			toolTip1.SetToolTip(this.SelectedDrawingsRadioBtn, resources.GetString("SelectedDrawingsRadioBtn.ToolTip"));
			toolTip1.SetToolTip(this.CurrentDrawingRadioBtn, resources.GetString("CurrentDrawingRadioBtn.ToolTip"));
			toolTip1.SetToolTip(this.DrawingsListView, resources.GetString("DrawingsListView.ToolTip"));
			toolTip1.SetToolTip(this.AdditionalSettingsBtn, resources.GetString("AdditionalSettingsBtn.ToolTip"));
			toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			
		}

        /// <summary>
        /// Determines if the "Select Blocks" mode was used to extract data in the current session.
        /// </summary>
		private bool IsSelectObjectsMode()
		{	
			// The template counts as select-objects mode only when it has at most one enumerator
			// and that enumerator is a block reference enumerator flagged as picked objects. A
			// null list, zero enumerators or several enumerators all give false.
			Template template = wizardManager.DataExtractionManager.DrawingDataSet.Template;
			if(template.ExtractSettings.DwgObjectEnumerators == null)
				return false;
            
			if(template.ExtractSettings.DwgObjectEnumerators.Count > 1)
				return false;

			foreach(IDxDwgObjectEnumerator enumerator in template.ExtractSettings.DwgObjectEnumerators)
			{
				if (enumerator is DxBlockReferenceEnumerator)
				{	
					DxBlockReferenceEnumerator blockRefEnumerator = enumerator as DxBlockReferenceEnumerator;
					if (blockRefEnumerator.IsSelectedObjectsMode == true)
						return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Retrieves a collection of block references that have been selected
        /// via the "Select Blocks" button. 
        /// </summary>
		private Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection GetSelectedBlockReferenceIds()
		{   
			// This function retrieves selected blockreference object ids.
			Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection objIds = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();
			// An empty collection, not null, is returned when no objects were picked, so callers
			// can iterate over it without checking.
			if(!IsSelectObjectsMode())
				return objIds;

            Template template = wizardManager.DataExtractionManager.DrawingDataSet.Template;
			foreach(IDxDwgObjectEnumerator enumerator in template.ExtractSettings.DwgObjectEnumerators)
			{
				if (enumerator is DxBlockReferenceEnumerator)
				{	
					DxBlockReferenceEnumerator blockRefEnumerator = enumerator as DxBlockReferenceEnumerator;
                    if (blockRefEnumerator.IsSelectedObjectsMode == true)
                    {
                        // Reset rewinds the shared enumerator before reading, so an earlier pass
                        // does not leave it at the end; only the first matching enumerator is
                        // read.
                        blockRefEnumerator.Reset();
                        while (blockRefEnumerator.MoveNext())
                        {
                            objIds.Add((Autodesk.AutoCAD.DatabaseServices.ObjectId)blockRefEnumerator.Current);
                        }
                        break;
                    }
				}
			}
			return objIds;
		}

        /// <summary>
        /// Returns a unique identifier that represents the current state of the dialog.
        /// </summary>
        private int GetDialogState()
        {
            // Builds one text line per setting and hashes the whole text. Two dialog states
            // compare equal when these texts produce the same hash.
            System.Text.StringBuilder data = new System.Text.StringBuilder(10000);
            const string cr = "\n";

            //these are 4 options in the dialog
            //--------------------------------------
            data.Append(wizardManager.DataExtractionManager.DrawingDataSet.Template.ExtractSettings.ExtractFlags.ToString() + cr); //check additional settings dialog..
            // In current-drawing mode with an empty list, the text starts with the flags line
            // followed by False, True, False, and then False for the select-objects check.
            data.Append(SelectObjectsRadioButton.Checked.ToString() + cr);
            data.Append(CurrentDrawingRadioBtn.Checked.ToString() + cr);
            data.Append(SelectedDrawingsRadioBtn.Checked.ToString() + cr);


            //look for modification on list of dwgs
            //--------------------------------------
            System.Globalization.CultureInfo info = System.Globalization.CultureInfo.InvariantCulture;
            // Paths are lower-cased with the invariant culture, so a change only in letter case
            // does not count as a modification.
            foreach (ListViewItem item in DrawingsListView.Items)
            {
                data.Append(item.Text.ToLower(info) + cr);
            }

            
            //look for modification on selected blocks
            //---------------------------------------
            bool bSelectObjects = IsSelectObjectsMode();
            // The mode flag is written even when no ids follow, so switching between a plain block
            // enumerator and picked objects still changes the hash.
            data.Append(bSelectObjects.ToString() + cr); //needs to be added to hash incase _datarefresh occured
            if(bSelectObjects)
            {
                Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection blockIds = GetSelectedBlockReferenceIds();
                foreach(Autodesk.AutoCAD.DatabaseServices.ObjectId id in blockIds)
                {
                    data.Append(id.ToString() + cr);
                }
            }

            // The result is the string hash of the built text, and TryNext compares it against
            // m_dlgState.
            return data.ToString().GetHashCode();
        }




	}
}
