/*
 * Runs the wizard step that lists the blocks in a block report and the properties (report columns)
 * that the checked blocks carry, so the user can pick what to extract. When the panel is parented
 * to the wizard's UI root, OnParentChanged takes the report from the DataExtractionManager, puts
 * it in filter mode, updates it, and fills the block list before the property list, because
 * RefreshPropertyList reads the checked block rows. Checking a block sets its IsSelected and
 * rebuilds the property list; checking a property sets the Selected and Checked flags on its
 * column. Next works only while some block and some property are selected, and Next and Previous
 * both rebuild the block name filter. Alias cells are edited in place, and an EditData instance
 * tracks the edit in progress and switches off validation on the wizard's Cancel button until the
 * edit ends.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Resources;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
    // This wizard panel contains the UI for letting the user change the default attribute settings.
    //
    public class SelectAttributesPanel : WizardPanelWithNavigation 
    {
        #region Constants
        /// <summary>
        /// Fixed pixel width of the checkbox column in both lists; the resize code also counts it
        /// in each list's total width.
        /// </summary>
        const int CHECK_COLUMN_WIDTH = 24;
        /// <summary>
        /// Subitem index of the block name in BlockList rows: subitem 0 is the empty checkbox cell
        /// and subitem 2 holds the alias.
        /// </summary>
        const int BLOCKNAME_COLUMN_INDEX = 1;
        /// <summary>
        /// Subitem index of the display name in AttributeList rows; subitem 2 is the alias and
        /// subitem 3 the type.
        /// </summary>
        const int ATTNAME_COLUMN_INDEX = 1;
        #endregion

        #region Data members

        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.CheckBox HideBlocksWithoutAttributesCheckBox;
        private System.Windows.Forms.CheckBox HideBlockPropertiesCheckBox;
        private Autodesk.AutoCAD.DataExtraction.ExListView BlockList;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader BlockCheck;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader BlockName;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader BlockAlias;
        private Autodesk.AutoCAD.DataExtraction.ExListView AttributeList;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader PropertyCheck;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader PropertyName;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader PropertyAlias;
        private Autodesk.AutoCAD.DataExtraction.ExColumnHeader PropertyType;
        private System.Windows.Forms.Label NoBlocksMsg;
        private System.Windows.Forms.Label NoAttributesMsg;
        private System.Windows.Forms.Label InstructionText;
        private System.Windows.Forms.PictureBox blockPreviewPictureBox;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuCheckAll;
        private System.Windows.Forms.MenuItem menuUncheckAll;
		/// <summary>
		/// Gates BlockList_ItemCheck, which does nothing until the user clicks the block list or
		/// presses Space in it. While it is false, check changes made by code do not touch
		/// IsSelected. OnParentChanged and both check-all menu handlers set it back to false.
		/// </summary>
		private bool blockListHasBeenClicked = false;
		/// <summary>
		/// Set in OnParentChanged from the DataExtractionManager and null before that.
		/// RefreshObjectList and RefreshPropertyList read it without a null test, so they must only
		/// run after it is set.
		/// </summary>
		private DxBlockDataReport m_blockReport;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuEditCell;
        private System.Windows.Forms.Button SeparatorLineButton;
        #endregion

        #region Construction

        public SelectAttributesPanel(WizardManager wManager
            , string name, string previous, string next, bool finish, bool banner)        
        : base(wManager, name, previous, next, finish, banner)
        {
            // The column headers are created here, but they are added to the list views only in
            // the next steps, with the check column first so the subitem indexes match the
            // constants above.
            InitializeComponent();

            PropertyCheck.Width = CHECK_COLUMN_WIDTH;
            AttributeList.Columns.AddRange(new ExColumnHeader[] { PropertyCheck
                , PropertyName, PropertyAlias, PropertyType });

            BlockCheck.Width = CHECK_COLUMN_WIDTH;
            BlockList.Columns.AddRange(new ExColumnHeader[] { BlockCheck
                , BlockName, BlockAlias });

            // These checkboxes start from the template's stored values, and OnParentChanged loads
            // them again each time the panel is shown.
            this.HideBlocksWithoutAttributesCheckBox.Checked =
                wizardManager.DataExtractionManager.Template.HideBlocksWithoutAttributes;
            this.HideBlockPropertiesCheckBox.Checked =
                wizardManager.DataExtractionManager.Template.HideBlockProperties;
            // EditData reads the Cancel button's CausesValidation value once, here, and puts it
            // back after every edit.
            this.m_ed = new EditData(wManager);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Enables Next only when at least one report item has IsSelected and at least one column
        /// has the Checked, Selected and ReadOnly flags all set. It also shows the "no blocks"
        /// label when the report is missing or empty or when the list holds no rows (for example,
        /// when every block is hidden), and shows the "no attributes" label when the property list
        /// is empty or the "no blocks" label is showing. Each label is moved and sized to cover its
        /// list view exactly.
        /// </summary>
        private void EnableDisableControls()
        {
			this.wizardManager.WizardBase.NavigateNext.Enabled =
				(IsAnyBlockSelected() && IsAnyPropertySelected());

			NoBlocksMsg.Visible = ((m_blockReport == null) || (m_blockReport.Items.Length == 0) ||
				(this.BlockList.Items.Count == 0));
			NoBlocksMsg.Location = this.BlockList.Location;
			NoBlocksMsg.Width = this.BlockList.Width;
			NoBlocksMsg.Height = this.BlockList.Height;

			NoAttributesMsg.Visible = ((this.AttributeList.Items.Count == 0) ||
				NoBlocksMsg.Visible);
			NoAttributesMsg.Location = this.AttributeList.Location;
			NoAttributesMsg.Width = this.AttributeList.Width;
			NoAttributesMsg.Height = this.AttributeList.Height;
        }

        /// <summary>
        /// Rebuilds BlockList from m_blockReport.BlockItems, one row per item with an empty check
        /// cell, the name and the alias. If the report has no block name column or no alias column,
        /// it returns with the list cleared and does not call EnableDisableControls.
        /// </summary>
        private void RefreshObjectList()
        {
            try 
            {
                // The finally block pairs this with EndUpdate, so the early returns below still
                // let the list redraw.
                BlockList.BeginUpdate();
                BlockList.Items.Clear();

                bool bHideBlocksWithoutAttributes = HideBlocksWithoutAttributesCheckBox.Checked;

                // The ColumnName values of these two columns are the keys used to read name and
                // alias from each item's summary.
                IDxColumn blockNameColumn = m_blockReport.GetBlockNameColumn();
                if (blockNameColumn == null)
                    return;

                IDxColumn blockAliasColumn = m_blockReport.GetBlockAliasColumn();
                if (blockAliasColumn == null)
                    return;

                DxBlockDataReportItem[] items = m_blockReport.BlockItems;
                foreach (DxBlockDataReportItem item in items)
                {
                    // In the first instance, we never want to show a block
                    // that doesn't have attribute data associated with it.
                    if (bHideBlocksWithoutAttributes)
                    {
                        // When blocks without attributes are hidden, a block stays in the list
                        // only if it has attribute columns or dynamic-block columns. The
                        // dynamic-block columns are merged into the attribute collection so that a
                        // single count covers both kinds.
                        IDxColumns tempColms = item.FindAttributeColumns(
                            PropertyFlags.None);
                        IDxColumns blockColms = item.FindSmartBlockColumns(
                            PropertyFlags.None);
                        foreach (IDxColumn smartColm in blockColms)
                            tempColms.Add(smartColm);

                        // If we don't have any pertinent columns, we
                        // want to remove this item so we don't build a
                        // list off of it
                        if ((tempColms == null)
                            || (tempColms.Count == 0))
                        {
                            //block does not have attribs
                            item.IsSelected = false;
                            // A hidden block is also deselected, so IsAnyBlockSelected no longer
                            // counts it even though it has no row.
                            continue;
                        }
                    }
                    // The summary is a Hashtable that maps column names to this block's values.
                    Hashtable tempSummary = item.GetSummary();
                    string blockName = tempSummary[blockNameColumn.ColumnName] as string;
                    string blockAlias = tempSummary[blockAliasColumn.ColumnName] as string;

                    // The first cell is left empty because column 0 is the checkbox column. The
                    // Tag links the row back to its report item for the check and property
                    // handlers.
                    ListViewItem newItem = new ListViewItem("");
                    newItem.Tag = item; // link the item into the listview
                    newItem.Checked = item.IsSelected;
                    newItem.SubItems.Add(blockName);
                    newItem.SubItems.Add(blockAlias);
                    BlockList.Items.Add(newItem);
                }

                // A default sort is applied only when none is set. A SortColumn of -1 means the
                // list has never been sorted, so a column the user picked by clicking a header
                // stays in effect across refreshes.
                if (BlockList.Sorting == SortOrder.None)
                    BlockList.Sorting = SortOrder.Ascending;
                if (BlockList.SortColumn == -1)
                {
                    BlockList.SortColumn = BLOCKNAME_COLUMN_INDEX;
                    BlockList.Sort();
                }
                // Called inside the try block so the labels and the Next state are updated before
                // drawing resumes.
                EnableDisableControls();
            } 
            finally 
            {
                BlockList.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds AttributeList from the rows currently checked in BlockList. A column is listed
        /// only if it is among the candidate columns, if at least one checked block has a value
        /// other than DBNull for it, and if it carries the ReadOnly flag. Every non-system report
        /// column that is not listed has its Selected and Checked flags cleared, so unchecking
        /// every block clears every property choice. For example, if block A has a value for "Tag1"
        /// and block B has DBNull for "Tag1" and a value for "Tag2", then "Tag1" and "Tag2" are
        /// each listed once.
        /// </summary>
        private void RefreshPropertyList()
        {
            try 
            {
                AttributeList.BeginUpdate();
                AttributeList.Items.Clear();
                // Because this reads the block list's checked rows, RefreshObjectList has to run
                // first.
                ListView.CheckedListViewItemCollection checkedItems = BlockList.CheckedItems;

                IDxColumns columns;

                // With block properties hidden, the candidates are only the attribute columns, the
                // dynamic-block columns and the block alias column. Otherwise the candidates are
                // every column in the report.
                if (this.HideBlockPropertiesCheckBox.Checked)
                {
                    // get blk attribs 
                    columns = this.m_blockReport.FindAttributeColumns(
                        PropertyFlags.None);
                    // get dynamic blk attribs (the visibility)
                    IDxColumns columnsTemp = this.m_blockReport.FindSmartBlockColumns(
                        PropertyFlags.None);

                    foreach (IDxColumn smartColumn in columnsTemp)
                    {
                        columns.Add(smartColumn);
                    }
                    // The alias column is added to the candidates so it can still pass the
                    // per-block test below.
                    columns.Add(m_blockReport.GetBlockAliasColumn()); // add block name
                }
                else
                {
                    //  default - this includes standard columns and category
                    // columns
                    columns = this.m_blockReport.Columns;
                }

                // Now there are some columns that are associated with this dataset
                // that might not be associated with the current selection, so we
                // need to refresh.

                IDxColumns reportColumns = new DxColumns(columns.Count);
                // reportColumns collects each qualifying column once, even when several checked
                // blocks share it.
                foreach (ListViewItem i in checkedItems)
                {
                    // The Tag was set to the report item in RefreshObjectList.
                    DxBlockDataReportItem item = i.Tag as DxBlockDataReportItem;
                    Hashtable tempSummary = item.GetSummary();

                    foreach (DictionaryEntry attribPair in tempSummary)
                    {
                        // There is a case where the dxblockreportitem has a column 
                        // associated with it. However, the value is null since it wasn't 
                        // found in the extractor. 
                        if (attribPair.Value is System.DBNull)
                            continue;

                        // Summary keys are column names, so the same key looks up the candidate
                        // collection and the reportColumns collection.
                        string colName = attribPair.Key as string;

                        // This value must be in the DataReport.Columns, and not already
                        // added from another block.
                        if (!columns.Contains(colName)
                            || reportColumns.Contains(colName))
                        {
                            continue;
                        }

                        // Get this from the original column collection
                        IDxColumn columnData = columns[colName];
						// If the column doesn't have this flags, then the value
						// shouldn't be displayed, or is not read-only.
                        if ((columnData.Flags & PropertyFlags.ReadOnly)
                            == PropertyFlags.ReadOnly)
                        {
							// IsAnyPropertySelected tests for the same ReadOnly bit, so a column
							// that fails here can never enable Next.
							reportColumns.Add(columnData);
                        }
                    }
                }

                // Now we can search our valid columns and update the UI.
                foreach (IDxColumn column in this.m_blockReport.Columns)
                {
                    // System columns are neither listed nor deselected, so their flags are left as
                    // they are.
                    if ((column.Flags & PropertyFlags.System) ==
                        PropertyFlags.System)
                    {
                        // this shouldn't show up in the list, but kept
                        // it there for compatibiltiy reasons.
                        continue;
                    }
                    // The loop goes over the report's own columns rather than reportColumns. That
                    // way it also reaches columns outside the candidate set and can deselect them.
                    if (!reportColumns.Contains(column.ColumnName))
                    {
                        // If this column isn't valid for this selection,
                        // just make sure it's not selected and continue.
                        //
						SetColumnSelected(column, false);
                    }
                    else
                    {
                        // The row's checkbox mirrors the column's Checked flag, and the Tag lets
                        // AttributeList_ItemCheck and the alias edit reach the column.
                        ListViewItem nItem = new ListViewItem("");
                        nItem.Tag = column;
                        nItem.Checked = ((column.Flags & PropertyFlags.Checked)
                            == PropertyFlags.Checked);
                        nItem.SubItems.Add(column.DisplayName);
                        nItem.SubItems.Add(column.DisplayNameAlias);
                        string attribType = null;
                        // The type label depends on the column's extractor: the block-attribute
                        // extractor gives the localized "Attribute" text, the
                        // dynamic-block-properties extractor gives "Dynamic", and any other
                        // extractor gives "General".
                        if (column.ExtractorName
                            == "AcDxPropName_BlockAttributes")
                        {
                            attribType =
                            LocalResources.GetString("PropType.Attribute");
                        }
                        else if (column.ExtractorName
                            == "AcDxPropName_DynamicBlockProperties")
                        {
                            attribType = 
                            LocalResources.GetString("PropType.Dynamic");
                        }
                        else
                        {
                            attribType = 
                            LocalResources.GetString("PropType.General");
                        }
                        nItem.SubItems.Add(attribType);
                        AttributeList.Items.Add(nItem);
                    }
                }
                // Same default sort as the block list, applied here by the display-name column.
                if (AttributeList.Sorting == SortOrder.None)
                    AttributeList.Sorting = SortOrder.Ascending;
                if (AttributeList.SortColumn == -1)
                {
                    AttributeList.SortColumn = ATTNAME_COLUMN_INDEX;
                    AttributeList.Sort();
                }
            } 
            finally 
            {
                AttributeList.EndUpdate();
            }
        }

        /// <summary>
        /// Looks at every report item, including blocks that are not listed; RefreshObjectList
        /// clears IsSelected on the blocks it hides.
        /// </summary>
        private bool IsAnyBlockSelected()
        {
            if (m_blockReport == null || m_blockReport.Items == null)
                return false;
            foreach (DxBlockDataReportItem item in
                m_blockReport.Items)
            {
                if (item.IsSelected)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A column counts as selected only when all three bits are set, so Checked and Selected
        /// without ReadOnly is not enough.
        /// </summary>
        private bool IsAnyPropertySelected()
        {
            if (m_blockReport == null || m_blockReport.Columns == null)
                return false;
            PropertyFlags flagsTest = PropertyFlags.Checked | PropertyFlags.Selected
                | PropertyFlags.ReadOnly;
            foreach (IDxColumn column in
                m_blockReport.Columns)
            {
                if ((column.Flags & flagsTest) == flagsTest)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Always allows moving back, after rebuilding the block name filter from the current block
        /// selections.
        /// </summary>
        public override bool TryPrevious()
        {
            // call to create block filter
            // that is based on new selections
            this.m_blockReport.BuildBlockNameFilter ();
            return true;
        }

        /// <summary>
        /// With no cell edit in progress, the wizard is allowed to cancel. During an edit, both
        /// edit boxes are closed and false is returned, so that press of Cancel only ends the edit.
        /// </summary>
        public override bool TryCancel()
        {
            if (!m_ed.isValid())
                return true;
            this.BlockList.EndEditBox();
            this.AttributeList.EndEditBox();
            m_ed.CancelEdit();
            return false;
        }

        /// <summary>
        /// Repeats the test that EnableDisableControls uses for the Next button before committing
        /// the block filter.
        /// </summary>
        public override bool TryNext()
        {
            //
			// Check to see if the value should be inserted.
			// 
			if (!IsAnyBlockSelected() || !IsAnyPropertySelected())
				return false;
			
            // call to create block filter
            // that is based on new selections
            m_blockReport.BuildBlockNameFilter();
            // Make sure Block Name is Selected for Extract
            IDxColumn blockNameColumn = m_blockReport.GetBlockNameColumn();
            // Only the Selected bit is set here, not Checked, so the block name is extracted
            // whatever its checkbox in the list shows.
            blockNameColumn.Flags |= PropertyFlags.Selected;

            return true;
        }

  		#endregion

            #region Generated Windows Form Designer code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectAttributesPanel));
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.HideBlockPropertiesCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.NoAttributesMsg = new System.Windows.Forms.Label();
            this.AttributeList = new Autodesk.AutoCAD.DataExtraction.ExListView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuCheckAll = new System.Windows.Forms.MenuItem();
            this.menuUncheckAll = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuEditCell = new System.Windows.Forms.MenuItem();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.HideBlocksWithoutAttributesCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NoBlocksMsg = new System.Windows.Forms.Label();
            this.BlockList = new Autodesk.AutoCAD.DataExtraction.ExListView();
            this.blockPreviewPictureBox = new System.Windows.Forms.PictureBox();
            this.PropertyCheck = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.PropertyName = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.PropertyAlias = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.PropertyType = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.BlockCheck = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.BlockName = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.BlockAlias = new Autodesk.AutoCAD.DataExtraction.ExColumnHeader();
            this.topPanel = new System.Windows.Forms.Panel();
            this.InstructionText = new System.Windows.Forms.Label();
            this.SeparatorLineButton = new System.Windows.Forms.Button();
            this.bottomPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.AccessibleDescription = resources.GetString("bottomPanel.AccessibleDescription");
            this.bottomPanel.AccessibleName = resources.GetString("bottomPanel.AccessibleName");
            this.bottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bottomPanel.Anchor")));
            this.bottomPanel.AutoScroll = ((bool)(resources.GetObject("bottomPanel.AutoScroll")));
            this.bottomPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("bottomPanel.AutoScrollMargin")));
            this.bottomPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("bottomPanel.AutoScrollMinSize")));
            this.bottomPanel.BackColor = System.Drawing.SystemColors.Control;
            this.bottomPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottomPanel.BackgroundImage")));
            this.bottomPanel.Controls.Add(this.rightPanel);
            this.bottomPanel.Controls.Add(this.leftPanel);
            this.bottomPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bottomPanel.Dock")));
            this.bottomPanel.Enabled = ((bool)(resources.GetObject("bottomPanel.Enabled")));
            this.bottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("bottomPanel.Font")));
            this.bottomPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bottomPanel.ImeMode")));
            this.bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("bottomPanel.Location")));
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bottomPanel.RightToLeft")));
            this.bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("bottomPanel.Size")));
            this.bottomPanel.TabIndex = ((int)(resources.GetObject("bottomPanel.TabIndex")));
            this.bottomPanel.Text = resources.GetString("bottomPanel.Text");
            this.bottomPanel.Visible = ((bool)(resources.GetObject("bottomPanel.Visible")));
            // 
            // rightPanel
            // 
            this.rightPanel.AccessibleDescription = resources.GetString("rightPanel.AccessibleDescription");
            this.rightPanel.AccessibleName = resources.GetString("rightPanel.AccessibleName");
            this.rightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rightPanel.Anchor")));
            this.rightPanel.AutoScroll = ((bool)(resources.GetObject("rightPanel.AutoScroll")));
            this.rightPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("rightPanel.AutoScrollMargin")));
            this.rightPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("rightPanel.AutoScrollMinSize")));
            this.rightPanel.BackColor = System.Drawing.SystemColors.Control;
            this.rightPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rightPanel.BackgroundImage")));
            this.rightPanel.Controls.Add(this.HideBlockPropertiesCheckBox);
            this.rightPanel.Controls.Add(this.groupBox2);
            this.rightPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rightPanel.Dock")));
            this.rightPanel.Enabled = ((bool)(resources.GetObject("rightPanel.Enabled")));
            this.rightPanel.Font = ((System.Drawing.Font)(resources.GetObject("rightPanel.Font")));
            this.rightPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rightPanel.ImeMode")));
            this.rightPanel.Location = ((System.Drawing.Point)(resources.GetObject("rightPanel.Location")));
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rightPanel.RightToLeft")));
            this.rightPanel.Size = ((System.Drawing.Size)(resources.GetObject("rightPanel.Size")));
            this.rightPanel.TabIndex = ((int)(resources.GetObject("rightPanel.TabIndex")));
            this.rightPanel.Text = resources.GetString("rightPanel.Text");
            this.rightPanel.Visible = ((bool)(resources.GetObject("rightPanel.Visible")));
            // 
            // HideBlockPropertiesCheckBox
            // 
            this.HideBlockPropertiesCheckBox.AccessibleDescription = resources.GetString("HideBlockPropertiesCheckBox.AccessibleDescription");
            this.HideBlockPropertiesCheckBox.AccessibleName = resources.GetString("HideBlockPropertiesCheckBox.AccessibleName");
            this.HideBlockPropertiesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HideBlockPropertiesCheckBox.Anchor")));
            this.HideBlockPropertiesCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("HideBlockPropertiesCheckBox.Appearance")));
            this.HideBlockPropertiesCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this.HideBlockPropertiesCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HideBlockPropertiesCheckBox.BackgroundImage")));
            this.HideBlockPropertiesCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HideBlockPropertiesCheckBox.CheckAlign")));
            this.HideBlockPropertiesCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HideBlockPropertiesCheckBox.Dock")));
            this.HideBlockPropertiesCheckBox.Enabled = ((bool)(resources.GetObject("HideBlockPropertiesCheckBox.Enabled")));
            this.HideBlockPropertiesCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("HideBlockPropertiesCheckBox.FlatStyle")));
            this.HideBlockPropertiesCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("HideBlockPropertiesCheckBox.Font")));
            this.HideBlockPropertiesCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.HideBlockPropertiesCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("HideBlockPropertiesCheckBox.Image")));
            this.HideBlockPropertiesCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HideBlockPropertiesCheckBox.ImageAlign")));
            this.HideBlockPropertiesCheckBox.ImageIndex = ((int)(resources.GetObject("HideBlockPropertiesCheckBox.ImageIndex")));
            this.HideBlockPropertiesCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HideBlockPropertiesCheckBox.ImeMode")));
            this.HideBlockPropertiesCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("HideBlockPropertiesCheckBox.Location")));
            this.HideBlockPropertiesCheckBox.Name = "HideBlockPropertiesCheckBox";
            this.HideBlockPropertiesCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HideBlockPropertiesCheckBox.RightToLeft")));
            this.HideBlockPropertiesCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("HideBlockPropertiesCheckBox.Size")));
            this.HideBlockPropertiesCheckBox.TabIndex = ((int)(resources.GetObject("HideBlockPropertiesCheckBox.TabIndex")));
            this.HideBlockPropertiesCheckBox.Text = resources.GetString("HideBlockPropertiesCheckBox.Text");
            this.HideBlockPropertiesCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HideBlockPropertiesCheckBox.TextAlign")));
            this.HideBlockPropertiesCheckBox.Visible = ((bool)(resources.GetObject("HideBlockPropertiesCheckBox.Visible")));
            this.HideBlockPropertiesCheckBox.Click += new System.EventHandler(this.HideBlockPropertiesCheckBox_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = resources.GetString("groupBox2.AccessibleDescription");
            this.groupBox2.AccessibleName = resources.GetString("groupBox2.AccessibleName");
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox2.Anchor")));
            this.groupBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox2.BackgroundImage")));
            this.groupBox2.Controls.Add(this.NoAttributesMsg);
            this.groupBox2.Controls.Add(this.AttributeList);
            this.groupBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox2.Dock")));
            this.groupBox2.Enabled = ((bool)(resources.GetObject("groupBox2.Enabled")));
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Font = ((System.Drawing.Font)(resources.GetObject("groupBox2.Font")));
            this.groupBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox2.ImeMode")));
            this.groupBox2.Location = ((System.Drawing.Point)(resources.GetObject("groupBox2.Location")));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox2.RightToLeft")));
            this.groupBox2.Size = ((System.Drawing.Size)(resources.GetObject("groupBox2.Size")));
            this.groupBox2.TabIndex = ((int)(resources.GetObject("groupBox2.TabIndex")));
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = resources.GetString("groupBox2.Text");
            this.groupBox2.Visible = ((bool)(resources.GetObject("groupBox2.Visible")));
            // 
            // NoAttributesMsg
            // 
            this.NoAttributesMsg.AccessibleDescription = resources.GetString("NoAttributesMsg.AccessibleDescription");
            this.NoAttributesMsg.AccessibleName = resources.GetString("NoAttributesMsg.AccessibleName");
            this.NoAttributesMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NoAttributesMsg.Anchor")));
            this.NoAttributesMsg.AutoSize = ((bool)(resources.GetObject("NoAttributesMsg.AutoSize")));
            this.NoAttributesMsg.BackColor = System.Drawing.SystemColors.Window;
            this.NoAttributesMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.NoAttributesMsg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NoAttributesMsg.Dock")));
            this.NoAttributesMsg.Enabled = ((bool)(resources.GetObject("NoAttributesMsg.Enabled")));
            this.NoAttributesMsg.Font = ((System.Drawing.Font)(resources.GetObject("NoAttributesMsg.Font")));
            this.NoAttributesMsg.Image = ((System.Drawing.Image)(resources.GetObject("NoAttributesMsg.Image")));
            this.NoAttributesMsg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoAttributesMsg.ImageAlign")));
            this.NoAttributesMsg.ImageIndex = ((int)(resources.GetObject("NoAttributesMsg.ImageIndex")));
            this.NoAttributesMsg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NoAttributesMsg.ImeMode")));
            this.NoAttributesMsg.Location = ((System.Drawing.Point)(resources.GetObject("NoAttributesMsg.Location")));
            this.NoAttributesMsg.Name = "NoAttributesMsg";
            this.NoAttributesMsg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NoAttributesMsg.RightToLeft")));
            this.NoAttributesMsg.Size = ((System.Drawing.Size)(resources.GetObject("NoAttributesMsg.Size")));
            this.NoAttributesMsg.TabIndex = ((int)(resources.GetObject("NoAttributesMsg.TabIndex")));
            this.NoAttributesMsg.Text = resources.GetString("NoAttributesMsg.Text");
            this.NoAttributesMsg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoAttributesMsg.TextAlign")));
            this.NoAttributesMsg.Visible = ((bool)(resources.GetObject("NoAttributesMsg.Visible")));
            // 
            // AttributeList
            // 
            this.AttributeList.AccessibleDescription = resources.GetString("AttributeList.AccessibleDescription");
            this.AttributeList.AccessibleName = resources.GetString("AttributeList.AccessibleName");
            this.AttributeList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("AttributeList.Alignment")));
            this.AttributeList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AttributeList.Anchor")));
            this.AttributeList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("AttributeList.BackgroundImage")));
            this.AttributeList.CheckBoxes = true;
            this.AttributeList.ContextMenu = this.contextMenu1;
            this.AttributeList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AttributeList.Dock")));
            this.AttributeList.DoubleClickActivation = false;
            this.AttributeList.Enabled = ((bool)(resources.GetObject("AttributeList.Enabled")));
            this.AttributeList.Font = ((System.Drawing.Font)(resources.GetObject("AttributeList.Font")));
            this.AttributeList.FullRowSelect = true;
            this.AttributeList.HeaderContextMenu = null;
            this.AttributeList.HideSelection = false;
            this.AttributeList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AttributeList.ImeMode")));
            this.AttributeList.LabelEdit = true;
            this.AttributeList.LabelWrap = ((bool)(resources.GetObject("AttributeList.LabelWrap")));
            this.AttributeList.LastRightClickedColumn = -1;
            this.AttributeList.Location = ((System.Drawing.Point)(resources.GetObject("AttributeList.Location")));
            this.AttributeList.Name = "AttributeList";
            this.AttributeList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AttributeList.RightToLeft")));
            this.AttributeList.Size = ((System.Drawing.Size)(resources.GetObject("AttributeList.Size")));
            this.AttributeList.SortColumn = -1;
            this.AttributeList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.AttributeList.SortOnColumnClick = true;
            this.AttributeList.TabIndex = ((int)(resources.GetObject("AttributeList.TabIndex")));
            this.AttributeList.Text = resources.GetString("AttributeList.Text");
            this.AttributeList.View = System.Windows.Forms.View.Details;
            this.AttributeList.Visible = ((bool)(resources.GetObject("AttributeList.Visible")));
            this.AttributeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AttributeList_KeyDown);
            this.AttributeList.AfterCellEdit += new Autodesk.AutoCAD.DataExtraction.ExListView.CellEditEventHandler(this.AttributeList_AfterCellEdit);
            this.AttributeList.ColumnRightClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnHeaderClick);
            this.AttributeList.BeforeCellEdit += new Autodesk.AutoCAD.DataExtraction.ExListView.CellEditEventHandler(this.AttributeList_BeforeCellEdit);
            this.AttributeList.Click += new System.EventHandler(this.AttributeList_Click);
            this.AttributeList.SelectedIndexChanged += new System.EventHandler(this.AttributeList_SelectedIndexChanged);
            this.AttributeList.HideCellEdit += new Autodesk.AutoCAD.DataExtraction.ExListView.CellEditEventHandler(this.AttributeList_HideCellEdit);
            this.AttributeList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.AttributeList_ItemCheck);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuCheckAll,
                                                                                          this.menuUncheckAll,
                                                                                          this.menuItem1,
                                                                                          this.menuEditCell});
            this.contextMenu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu1.RightToLeft")));
            // 
            // menuCheckAll
            // 
            this.menuCheckAll.Enabled = ((bool)(resources.GetObject("menuCheckAll.Enabled")));
            this.menuCheckAll.Index = 0;
            this.menuCheckAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuCheckAll.Shortcut")));
            this.menuCheckAll.ShowShortcut = ((bool)(resources.GetObject("menuCheckAll.ShowShortcut")));
            this.menuCheckAll.Text = resources.GetString("menuCheckAll.Text");
            this.menuCheckAll.Visible = ((bool)(resources.GetObject("menuCheckAll.Visible")));
            this.menuCheckAll.Click += new System.EventHandler(this.menuCheckAll_Click);
            // 
            // menuUncheckAll
            // 
            this.menuUncheckAll.Enabled = ((bool)(resources.GetObject("menuUncheckAll.Enabled")));
            this.menuUncheckAll.Index = 1;
            this.menuUncheckAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuUncheckAll.Shortcut")));
            this.menuUncheckAll.ShowShortcut = ((bool)(resources.GetObject("menuUncheckAll.ShowShortcut")));
            this.menuUncheckAll.Text = resources.GetString("menuUncheckAll.Text");
            this.menuUncheckAll.Visible = ((bool)(resources.GetObject("menuUncheckAll.Visible")));
            this.menuUncheckAll.Click += new System.EventHandler(this.menuUncheckAll_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Index = 2;
            this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
            this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
            // 
            // menuEditCell
            // 
            this.menuEditCell.Enabled = ((bool)(resources.GetObject("menuEditCell.Enabled")));
            this.menuEditCell.Index = 3;
            this.menuEditCell.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuEditCell.Shortcut")));
            this.menuEditCell.ShowShortcut = ((bool)(resources.GetObject("menuEditCell.ShowShortcut")));
            this.menuEditCell.Text = resources.GetString("menuEditCell.Text");
            this.menuEditCell.Visible = ((bool)(resources.GetObject("menuEditCell.Visible")));
            this.menuEditCell.Click += new System.EventHandler(this.menuEditCell_Click);
            // 
            // leftPanel
            // 
            this.leftPanel.AccessibleDescription = resources.GetString("leftPanel.AccessibleDescription");
            this.leftPanel.AccessibleName = resources.GetString("leftPanel.AccessibleName");
            this.leftPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("leftPanel.Anchor")));
            this.leftPanel.AutoScroll = ((bool)(resources.GetObject("leftPanel.AutoScroll")));
            this.leftPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("leftPanel.AutoScrollMargin")));
            this.leftPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("leftPanel.AutoScrollMinSize")));
            this.leftPanel.BackColor = System.Drawing.SystemColors.Control;
            this.leftPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftPanel.BackgroundImage")));
            this.leftPanel.Controls.Add(this.HideBlocksWithoutAttributesCheckBox);
            this.leftPanel.Controls.Add(this.groupBox1);
            this.leftPanel.Controls.Add(this.blockPreviewPictureBox);
            this.leftPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("leftPanel.Dock")));
            this.leftPanel.Enabled = ((bool)(resources.GetObject("leftPanel.Enabled")));
            this.leftPanel.Font = ((System.Drawing.Font)(resources.GetObject("leftPanel.Font")));
            this.leftPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("leftPanel.ImeMode")));
            this.leftPanel.Location = ((System.Drawing.Point)(resources.GetObject("leftPanel.Location")));
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("leftPanel.RightToLeft")));
            this.leftPanel.Size = ((System.Drawing.Size)(resources.GetObject("leftPanel.Size")));
            this.leftPanel.TabIndex = ((int)(resources.GetObject("leftPanel.TabIndex")));
            this.leftPanel.Text = resources.GetString("leftPanel.Text");
            this.leftPanel.Visible = ((bool)(resources.GetObject("leftPanel.Visible")));
            // 
            // HideBlocksWithoutAttributesCheckBox
            // 
            this.HideBlocksWithoutAttributesCheckBox.AccessibleDescription = resources.GetString("HideBlocksWithoutAttributesCheckBox.AccessibleDescription");
            this.HideBlocksWithoutAttributesCheckBox.AccessibleName = resources.GetString("HideBlocksWithoutAttributesCheckBox.AccessibleName");
            this.HideBlocksWithoutAttributesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Anchor")));
            this.HideBlocksWithoutAttributesCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Appearance")));
            this.HideBlocksWithoutAttributesCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.BackgroundImage")));
            this.HideBlocksWithoutAttributesCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.CheckAlign")));
            this.HideBlocksWithoutAttributesCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Dock")));
            this.HideBlocksWithoutAttributesCheckBox.Enabled = ((bool)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Enabled")));
            this.HideBlocksWithoutAttributesCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.FlatStyle")));
            this.HideBlocksWithoutAttributesCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Font")));
            this.HideBlocksWithoutAttributesCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Image")));
            this.HideBlocksWithoutAttributesCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.ImageAlign")));
            this.HideBlocksWithoutAttributesCheckBox.ImageIndex = ((int)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.ImageIndex")));
            this.HideBlocksWithoutAttributesCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.ImeMode")));
            this.HideBlocksWithoutAttributesCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Location")));
            this.HideBlocksWithoutAttributesCheckBox.Name = "HideBlocksWithoutAttributesCheckBox";
            this.HideBlocksWithoutAttributesCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.RightToLeft")));
            this.HideBlocksWithoutAttributesCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Size")));
            this.HideBlocksWithoutAttributesCheckBox.TabIndex = ((int)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.TabIndex")));
            this.HideBlocksWithoutAttributesCheckBox.Text = resources.GetString("HideBlocksWithoutAttributesCheckBox.Text");
            this.HideBlocksWithoutAttributesCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.TextAlign")));
            this.HideBlocksWithoutAttributesCheckBox.Visible = ((bool)(resources.GetObject("HideBlocksWithoutAttributesCheckBox.Visible")));
            this.HideBlocksWithoutAttributesCheckBox.Click += new System.EventHandler(this.HideBlocksWithoutAttributesCheckBox_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.NoBlocksMsg);
            this.groupBox1.Controls.Add(this.BlockList);
            this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
            this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
            this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
            this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
            this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
            this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
            // 
            // NoBlocksMsg
            // 
            this.NoBlocksMsg.AccessibleDescription = resources.GetString("NoBlocksMsg.AccessibleDescription");
            this.NoBlocksMsg.AccessibleName = resources.GetString("NoBlocksMsg.AccessibleName");
            this.NoBlocksMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NoBlocksMsg.Anchor")));
            this.NoBlocksMsg.AutoSize = ((bool)(resources.GetObject("NoBlocksMsg.AutoSize")));
            this.NoBlocksMsg.BackColor = System.Drawing.SystemColors.Window;
            this.NoBlocksMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.NoBlocksMsg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NoBlocksMsg.Dock")));
            this.NoBlocksMsg.Enabled = ((bool)(resources.GetObject("NoBlocksMsg.Enabled")));
            this.NoBlocksMsg.Font = ((System.Drawing.Font)(resources.GetObject("NoBlocksMsg.Font")));
            this.NoBlocksMsg.Image = ((System.Drawing.Image)(resources.GetObject("NoBlocksMsg.Image")));
            this.NoBlocksMsg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoBlocksMsg.ImageAlign")));
            this.NoBlocksMsg.ImageIndex = ((int)(resources.GetObject("NoBlocksMsg.ImageIndex")));
            this.NoBlocksMsg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NoBlocksMsg.ImeMode")));
            this.NoBlocksMsg.Location = ((System.Drawing.Point)(resources.GetObject("NoBlocksMsg.Location")));
            this.NoBlocksMsg.Name = "NoBlocksMsg";
            this.NoBlocksMsg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NoBlocksMsg.RightToLeft")));
            this.NoBlocksMsg.Size = ((System.Drawing.Size)(resources.GetObject("NoBlocksMsg.Size")));
            this.NoBlocksMsg.TabIndex = ((int)(resources.GetObject("NoBlocksMsg.TabIndex")));
            this.NoBlocksMsg.Text = resources.GetString("NoBlocksMsg.Text");
            this.NoBlocksMsg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("NoBlocksMsg.TextAlign")));
            this.NoBlocksMsg.Visible = ((bool)(resources.GetObject("NoBlocksMsg.Visible")));
            // 
            // BlockList
            // 
            this.BlockList.AccessibleDescription = resources.GetString("BlockList.AccessibleDescription");
            this.BlockList.AccessibleName = resources.GetString("BlockList.AccessibleName");
            this.BlockList.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("BlockList.Alignment")));
            this.BlockList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BlockList.Anchor")));
            this.BlockList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BlockList.BackgroundImage")));
            this.BlockList.CheckBoxes = true;
            this.BlockList.ContextMenu = this.contextMenu1;
            this.BlockList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BlockList.Dock")));
            this.BlockList.DoubleClickActivation = false;
            this.BlockList.Enabled = ((bool)(resources.GetObject("BlockList.Enabled")));
            this.BlockList.Font = ((System.Drawing.Font)(resources.GetObject("BlockList.Font")));
            this.BlockList.FullRowSelect = true;
            this.BlockList.HeaderContextMenu = null;
            this.BlockList.HideSelection = false;
            this.BlockList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BlockList.ImeMode")));
            this.BlockList.LabelEdit = true;
            this.BlockList.LabelWrap = ((bool)(resources.GetObject("BlockList.LabelWrap")));
            this.BlockList.LastRightClickedColumn = -1;
            this.BlockList.Location = ((System.Drawing.Point)(resources.GetObject("BlockList.Location")));
            this.BlockList.Name = "BlockList";
            this.BlockList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BlockList.RightToLeft")));
            this.BlockList.Size = ((System.Drawing.Size)(resources.GetObject("BlockList.Size")));
            this.BlockList.SortColumn = -1;
            this.BlockList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.BlockList.SortOnColumnClick = true;
            this.BlockList.TabIndex = ((int)(resources.GetObject("BlockList.TabIndex")));
            this.BlockList.Text = resources.GetString("BlockList.Text");
            this.BlockList.View = System.Windows.Forms.View.Details;
            this.BlockList.Visible = ((bool)(resources.GetObject("BlockList.Visible")));
            this.BlockList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BlockList_KeyDown);
            this.BlockList.AfterCellEdit += new Autodesk.AutoCAD.DataExtraction.ExListView.CellEditEventHandler(this.BlockList_AfterCellEdit);
            this.BlockList.ColumnRightClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnHeaderClick);
            this.BlockList.AfterItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.BlockList_ItemCheck);
            this.BlockList.BeforeCellEdit += new Autodesk.AutoCAD.DataExtraction.ExListView.CellEditEventHandler(this.BlockList_BeforeCellEdit);
            this.BlockList.Click += new System.EventHandler(this.BlockList_Click);
            this.BlockList.SelectedIndexChanged += new System.EventHandler(this.BlockList_SelectedIndexChanged);
            this.BlockList.HideCellEdit += new Autodesk.AutoCAD.DataExtraction.ExListView.CellEditEventHandler(this.BlockList_HideCellEdit);
            // 
            // blockPreviewPictureBox
            // 
            this.blockPreviewPictureBox.AccessibleDescription = resources.GetString("blockPreviewPictureBox.AccessibleDescription");
            this.blockPreviewPictureBox.AccessibleName = resources.GetString("blockPreviewPictureBox.AccessibleName");
            this.blockPreviewPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("blockPreviewPictureBox.Anchor")));
            this.blockPreviewPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.blockPreviewPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("blockPreviewPictureBox.BackgroundImage")));
            this.blockPreviewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.blockPreviewPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("blockPreviewPictureBox.Dock")));
            this.blockPreviewPictureBox.Enabled = ((bool)(resources.GetObject("blockPreviewPictureBox.Enabled")));
            this.blockPreviewPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("blockPreviewPictureBox.Font")));
            this.blockPreviewPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("blockPreviewPictureBox.Image")));
            this.blockPreviewPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("blockPreviewPictureBox.ImeMode")));
            this.blockPreviewPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("blockPreviewPictureBox.Location")));
            this.blockPreviewPictureBox.Name = "blockPreviewPictureBox";
            this.blockPreviewPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("blockPreviewPictureBox.RightToLeft")));
            this.blockPreviewPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("blockPreviewPictureBox.Size")));
            this.blockPreviewPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("blockPreviewPictureBox.SizeMode")));
            this.blockPreviewPictureBox.TabIndex = ((int)(resources.GetObject("blockPreviewPictureBox.TabIndex")));
            this.blockPreviewPictureBox.TabStop = false;
            this.blockPreviewPictureBox.Text = resources.GetString("blockPreviewPictureBox.Text");
            this.blockPreviewPictureBox.Visible = ((bool)(resources.GetObject("blockPreviewPictureBox.Visible")));
            // 
            // PropertyCheck
            // 
            this.PropertyCheck.AllowCellEdit = false;
            this.PropertyCheck.Tag = null;
            this.PropertyCheck.Text = resources.GetString("PropertyCheck.Text");
            this.PropertyCheck.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PropertyCheck.TextAlign")));
            this.PropertyCheck.Width = ((int)(resources.GetObject("PropertyCheck.Width")));
            // 
            // PropertyName
            // 
            this.PropertyName.AllowCellEdit = false;
            this.PropertyName.Tag = null;
            this.PropertyName.Text = resources.GetString("PropertyName.Text");
            this.PropertyName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PropertyName.TextAlign")));
            this.PropertyName.Width = ((int)(resources.GetObject("PropertyName.Width")));
            // 
            // PropertyAlias
            // 
            this.PropertyAlias.AllowCellEdit = true;
            this.PropertyAlias.Tag = null;
            this.PropertyAlias.Text = resources.GetString("PropertyAlias.Text");
            this.PropertyAlias.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PropertyAlias.TextAlign")));
            this.PropertyAlias.Width = ((int)(resources.GetObject("PropertyAlias.Width")));
            // 
            // PropertyType
            // 
            this.PropertyType.AllowCellEdit = false;
            this.PropertyType.Tag = null;
            this.PropertyType.Text = resources.GetString("PropertyType.Text");
            this.PropertyType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("PropertyType.TextAlign")));
            this.PropertyType.Width = ((int)(resources.GetObject("PropertyType.Width")));
            // 
            // BlockCheck
            // 
            this.BlockCheck.AllowCellEdit = false;
            this.BlockCheck.Tag = null;
            this.BlockCheck.Text = resources.GetString("BlockCheck.Text");
            this.BlockCheck.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BlockCheck.TextAlign")));
            this.BlockCheck.Width = ((int)(resources.GetObject("BlockCheck.Width")));
            // 
            // BlockName
            // 
            this.BlockName.AllowCellEdit = false;
            this.BlockName.Tag = null;
            this.BlockName.Text = resources.GetString("BlockName.Text");
            this.BlockName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BlockName.TextAlign")));
            this.BlockName.Width = ((int)(resources.GetObject("BlockName.Width")));
            // 
            // BlockAlias
            // 
            this.BlockAlias.AllowCellEdit = true;
            this.BlockAlias.Tag = null;
            this.BlockAlias.Text = resources.GetString("BlockAlias.Text");
            this.BlockAlias.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("BlockAlias.TextAlign")));
            this.BlockAlias.Width = ((int)(resources.GetObject("BlockAlias.Width")));
            // 
            // topPanel
            // 
            this.topPanel.AccessibleDescription = resources.GetString("topPanel.AccessibleDescription");
            this.topPanel.AccessibleName = resources.GetString("topPanel.AccessibleName");
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("topPanel.Anchor")));
            this.topPanel.AutoScroll = ((bool)(resources.GetObject("topPanel.AutoScroll")));
            this.topPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("topPanel.AutoScrollMargin")));
            this.topPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("topPanel.AutoScrollMinSize")));
            this.topPanel.BackColor = System.Drawing.SystemColors.Control;
            this.topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topPanel.BackgroundImage")));
            this.topPanel.Controls.Add(this.InstructionText);
            this.topPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("topPanel.Dock")));
            this.topPanel.Enabled = ((bool)(resources.GetObject("topPanel.Enabled")));
            this.topPanel.Font = ((System.Drawing.Font)(resources.GetObject("topPanel.Font")));
            this.topPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("topPanel.ImeMode")));
            this.topPanel.Location = ((System.Drawing.Point)(resources.GetObject("topPanel.Location")));
            this.topPanel.Name = "topPanel";
            this.topPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("topPanel.RightToLeft")));
            this.topPanel.Size = ((System.Drawing.Size)(resources.GetObject("topPanel.Size")));
            this.topPanel.TabIndex = ((int)(resources.GetObject("topPanel.TabIndex")));
            this.topPanel.Text = resources.GetString("topPanel.Text");
            this.topPanel.Visible = ((bool)(resources.GetObject("topPanel.Visible")));
            // 
            // InstructionText
            // 
            this.InstructionText.AccessibleDescription = resources.GetString("InstructionText.AccessibleDescription");
            this.InstructionText.AccessibleName = resources.GetString("InstructionText.AccessibleName");
            this.InstructionText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InstructionText.Anchor")));
            this.InstructionText.AutoSize = ((bool)(resources.GetObject("InstructionText.AutoSize")));
            this.InstructionText.BackColor = System.Drawing.SystemColors.Control;
            this.InstructionText.Cursor = System.Windows.Forms.Cursors.Default;
            this.InstructionText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InstructionText.Dock")));
            this.InstructionText.Enabled = ((bool)(resources.GetObject("InstructionText.Enabled")));
            this.InstructionText.Font = ((System.Drawing.Font)(resources.GetObject("InstructionText.Font")));
            this.InstructionText.Image = ((System.Drawing.Image)(resources.GetObject("InstructionText.Image")));
            this.InstructionText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InstructionText.ImageAlign")));
            this.InstructionText.ImageIndex = ((int)(resources.GetObject("InstructionText.ImageIndex")));
            this.InstructionText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InstructionText.ImeMode")));
            this.InstructionText.Location = ((System.Drawing.Point)(resources.GetObject("InstructionText.Location")));
            this.InstructionText.Name = "InstructionText";
            this.InstructionText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InstructionText.RightToLeft")));
            this.InstructionText.Size = ((System.Drawing.Size)(resources.GetObject("InstructionText.Size")));
            this.InstructionText.TabIndex = ((int)(resources.GetObject("InstructionText.TabIndex")));
            this.InstructionText.Text = resources.GetString("InstructionText.Text");
            this.InstructionText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InstructionText.TextAlign")));
            this.InstructionText.Visible = ((bool)(resources.GetObject("InstructionText.Visible")));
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
            this.SeparatorLineButton.TabStop = false;
            this.SeparatorLineButton.Text = resources.GetString("SeparatorLineButton.Text");
            this.SeparatorLineButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SeparatorLineButton.TextAlign")));
            this.SeparatorLineButton.Visible = ((bool)(resources.GetObject("SeparatorLineButton.Visible")));
            // 
            // SelectAttributesPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.SeparatorLineButton);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SelectAttributesPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Resize += new System.EventHandler(this.SelectAttributesPanel_Resize);
            this.bottomPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        /***************************************************************************/
        // Event Handlers
        /**************************************************************************/

        private void HideBlocksWithoutAttributesCheckBox_Click(object sender, System.EventArgs e)
        {
            // The list is refreshed from the new checkbox state first, and then the choice is
            // stored in the template so OnParentChanged can restore it later.
            RefreshObjectList();
            wizardManager.DataExtractionManager.Template.HideBlocksWithoutAttributes = 
                this.HideBlocksWithoutAttributesCheckBox.Checked;

			EnableDisableControls();
        }

        private void HideBlockPropertiesCheckBox_Click(object sender, System.EventArgs e)
        {
            // Stores the option in the template after the property list has been rebuilt for it.
            RefreshPropertyList();
            wizardManager.DataExtractionManager.Template.HideBlockProperties = 
                this.HideBlockPropertiesCheckBox.Checked;

			EnableDisableControls();
        }


        private void SelectAttributesPanel_Resize(object sender,
	        System.EventArgs e)
        {
            // Every resize of the panel recomputes the split between the two sides and the column
            // widths.
            this.ResizeListViews();
        }

        protected void ResizeListViews()
        {
            // The left side gets 48.48% of the width beyond the group box's left offset, plus that
            // offset. For example, with a panel width of 600 and an offset of 8, the width is (592
            // * 0.4848) + 8, which truncates to 295.
            int offset = this.groupBox1.Location.X;
            this.leftPanel.Size = new System.Drawing.Size(
                (int)((this.Size.Width - offset) * 0.4848 + offset),
                this.leftPanel.Height);

            // resize both ListViews' columns
            this.ResizeBlockListViewColumns();
            // The column widths are computed after the left panel is resized, so they are based on
            // the list views' new widths.
            this.ResizeAttributeListViewColumns();

            //
            // Keep the "no items" messages over their list views.
            //
            NoBlocksMsg.Location = this.BlockList.Location;
            // The "no items" labels are kept sized to cover their list views.
            NoBlocksMsg.Width = this.BlockList.Width;
            NoBlocksMsg.Height = this.BlockList.Height;

            NoAttributesMsg.Location = this.AttributeList.Location;
            NoAttributesMsg.Width = this.AttributeList.Width;
            NoAttributesMsg.Height = this.AttributeList.Height;
        }

        /// <summary>
        /// Rescales the name and alias columns to the list's width while keeping their current
        /// proportions, and resets the check column to its fixed width. Because the total includes
        /// the check column, the two shares add up to less than 1. For example, with name 100,
        /// alias 100 and check 24, the total is 224 and each share is about 0.446. A list 300 wide
        /// with no scrollbar then gets columns of 133 each; with a 17-pixel scrollbar, vScrollWidth
        /// is 21, half of that is 10 in integer division, and each column gets 123.
        /// </summary>
        protected void ResizeBlockListViewColumns()
        {
            ExListView listView = this.BlockList;
            listView.Invalidate();

            // VerticalScrollBarWidth is 17, we want it to be wider so it looks good
            // however, the columns only appear if items spill over to the second
            // column
            int vScrollWidth = (listView.IsVerticalScrollBarVisible)? 
                SystemInformation.VerticalScrollBarWidth + 4: 0;

            // Integer column widths divided by this double give fractional shares.
            double originalWidth =
                listView.Columns[1].Width
                + listView.Columns[2].Width
                + CHECK_COLUMN_WIDTH;

            double percentnonLong1 = 
                listView.Columns[1].Width / originalWidth;
            double percentnonLong2 =
                listView.Columns[2].Width / originalWidth;

            listView.Columns[0].Width = CHECK_COLUMN_WIDTH;
            listView.Columns[1].Width =
                (int)(listView.Width * percentnonLong1 - vScrollWidth/2);
            listView.Columns[2].Width =
                (int)(listView.Width * percentnonLong2 - vScrollWidth/2);
        }

        /// <summary>
        /// Works like the block version, except that the type column counts at half its width in
        /// the total and its own width is left unchanged. For example, with name 100, alias 100,
        /// type 80 and check 24, the total is 264 (80 / 2 is 40 in integer division). A list 400
        /// wide with no scrollbar then gives name and alias 151 each.
        /// </summary>
        protected void ResizeAttributeListViewColumns()
        {
            ExListView listView = this.AttributeList;
            listView.Invalidate();

            // VerticalScrollBarWidth is 17, we want it to be wider so it looks good
            // however, the columns only appear if items spill over to the second
            // column
            int vScrollWidth = (listView.IsVerticalScrollBarVisible)? 
                SystemInformation.VerticalScrollBarWidth + 4: 0;

            double originalWidth =
                listView.Columns[1].Width
                + listView.Columns[2].Width
                + listView.Columns[3].Width / 2
                + CHECK_COLUMN_WIDTH;

            double percentnonLong1 = 
                listView.Columns[1].Width / originalWidth;
            double percentnonLong2 =
                listView.Columns[2].Width / originalWidth;

            listView.Columns[0].Width = CHECK_COLUMN_WIDTH;
            listView.Columns[1].Width =
                (int)(listView.Width * percentnonLong1 - vScrollWidth/2);
            listView.Columns[2].Width =
                (int)(listView.Width * percentnonLong2 - vScrollWidth/2);
        }

        /// <summary>
        /// ItemCheck fires before the checkbox changes, so the new state comes from e.NewValue
        /// rather than from lvi.Checked. Unlike the block handler, this one has no click gate.
        /// </summary>
        public void AttributeList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem lvi = this.AttributeList.Items[e.Index];
			if (lvi == null)
				return;

            IDxColumn columnToCheck = lvi.Tag as IDxColumn;
            
            bool bSelect = (e.NewValue == CheckState.Checked);
            // If the Tag is not a column, the cast gives null and SetColumnSelected returns
            // without changing anything.
            SetColumnSelected(columnToCheck, bSelect);

			EnableDisableControls();
        }

        /// <summary>
        /// While a cell edit is in progress, a row that becomes selected is deselected at once, so
        /// the selection cannot move away from the cell being edited.
        /// </summary>
        public void AttributeList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //
            // The selected index changed, however we don't want to push the
            // user to another listviewitem when editing a cell.  So, use the
            // edit state to determine wether or not to skip
            // this event.
            //
            if (this.AttributeList.SelectedItems.Count == 1)
            {
                ListViewItem ri = this.AttributeList.SelectedItems[0];
                if (this.m_ed.isValid())
                {
                    ri.Selected = false;
                }
            }

            return;
        }

        /// <summary>
        /// Sets or clears Selected and Checked together and leaves ReadOnly and every other bit
        /// untouched. Null columns and system columns are ignored.
        /// </summary>
        private void SetColumnSelected(IDxColumn c, bool bSelect)
        {
            if (c == null)
                return;

            // If this column is a system column
            // we can't indicate that it is checked.
            if ((c.Flags & PropertyFlags.System) == PropertyFlags.System)
                return;
            PropertyFlags flag = PropertyFlags.Selected
                | PropertyFlags.Checked;
            
            if (bSelect)
                c.Flags |= flag;
            else
                c.Flags &= ~flag;
        }

        /// <summary>
        /// Wired to the list's AfterItemCheck event. It marks the report item as selected or not,
        /// and then rebuilds the property list, which may deselect columns that the new set of
        /// blocks no longer offers.
        /// </summary>
        public void BlockList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!blockListHasBeenClicked)
                return;

            ListViewItem lvi = this.BlockList.Items[e.Index];
            if (lvi == null)
                return;


            DxBlockDataReportItem item = lvi.Tag as DxBlockDataReportItem;
            // The assert reports a missing item in debug builds, and the null test that follows
            // still returns safely when the item is missing.
            DebugUtil.Assert(item != null);
            if (item == null)
                return;

            // For example, unchecking the only checked block leaves no checked rows, so
            // RefreshPropertyList lists nothing and clears every non-system column's flags, and
            // Next turns off.
            item.IsSelected = (e.NewValue == CheckState.Checked);
            RefreshPropertyList();
			EnableDisableControls();
        }

        private void HideObjectWithoutAttribBtn_CheckedChanged(object sender,
	        System.EventArgs e)
        {
            // Does the same as the click handler, but then moves focus to the block list instead
            // of updating the Next button.
            RefreshObjectList();
            wizardManager.DataExtractionManager.Template.HideBlocksWithoutAttributes = 
                this.HideBlocksWithoutAttributesCheckBox.Checked;
            this.BlockList.Focus();
        }

        private void HideObjectProps_CheckedChanged(object sender,
	        System.EventArgs e)
        {
            // Does the same as the property checkbox click handler, but then moves focus to the
            // property list.
            this.RefreshPropertyList();
            wizardManager.DataExtractionManager.Template.HideBlockProperties = 
                this.HideBlockPropertiesCheckBox.Checked;
            this.AttributeList.Focus();
        }

        private void OkBtn_Click(object sender, System.EventArgs e)
        {
            // finally, set the flags
            wizardManager.DataExtractionManager.Template.HideBlocksWithoutAttributes = 
                this.HideBlocksWithoutAttributesCheckBox.Checked;
            // Writes both checkbox states to the template.
            wizardManager.DataExtractionManager.Template.HideBlockProperties = 
                this.HideBlockPropertiesCheckBox.Checked;
        }

        private void OnColumnHeaderClick(object sender, ColumnClickEventArgs e)
        {
            // A right-click on a column header turns off the Edit menu item until a row click or
            // IsCellEditOk turns it back on.
            this.menuEditCell.Enabled = false;
        }


        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            // Setup runs only when the panel is placed under the wizard's UI root, so the lists
            // are rebuilt from the report each time this step is shown.
            if (this.Parent == wizardManager.WizardBase.UIRoot)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Resetting the gate keeps the check events raised while the list is rebuilt from
                // being treated as user choices.
                this.blockListHasBeenClicked = false;
                HideBlocksWithoutAttributesCheckBox.Checked =
                    wizardManager.DataExtractionManager.Template.HideBlocksWithoutAttributes;
                HideBlockPropertiesCheckBox.Checked =
                    wizardManager.DataExtractionManager.Template.HideBlockProperties;
                this.m_blockReport = wizardManager.DataExtractionManager.BlockReport;
                DebugUtil.Assert(m_blockReport != null);
                if (m_blockReport == null)
                    return;
                // Filter mode is set before Update, so the update runs in that mode.
                m_blockReport.Mode = DxBlockDataReport.ReportMode.Filter;
                
                // Update here to get the "Dynamic" block categories for
                // new projects
                m_blockReport.Update();
               
                RefreshObjectList();
                // Selecting the top row raises BlockList_SelectedIndexChanged, which loads that
                // block's preview image.
                if (this.BlockList.Items.Count > 0)
                    this.BlockList.TopItem.Selected = true;
                RefreshPropertyList();

		        EnableDisableControls();

                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // Redo Listviews to make sure they show up correctly.
                int width = 
                    (this.BlockList.Width - SystemInformation.VerticalScrollBarWidth
                    - CHECK_COLUMN_WIDTH) / 2;
                // Starts the block columns with equal widths. For example, a list 300 wide with a
                // 17-pixel scrollbar and the 24-pixel check column gives (300 - 17 - 24) / 2 = 129
                // for both name and alias.
                this.BlockList.Columns[BLOCKNAME_COLUMN_INDEX].Width = width;
                this.BlockList.Columns[2].Width = width;

                // The attribute list shares its space among three columns using a 2.2 divisor, and
                // the name column is 22 narrower. For example, a list 400 wide gives 359 / 2.2,
                // which truncates to 163, so name gets 141 and alias and type get 163 each.
                width = 
                    (int)((this.AttributeList.Width - SystemInformation.VerticalScrollBarWidth
                    - CHECK_COLUMN_WIDTH)/2.2);
                this.AttributeList.Columns[ATTNAME_COLUMN_INDEX].Width = width - (22);
                this.AttributeList.Columns[2].Width = width;
                this.AttributeList.Columns[3].Width = width;

				// ResizeListViews then rescales these starting widths to the current layout.
				this.ResizeListViews();
            }
        }

		/// <summary>
		/// Returns whichever list view has focus, or null after a debug assert if neither does. The
		/// menu handlers first give focus to the control the menu was opened from.
		/// </summary>
		private ExListView GetCurrentListView()
		{
			if (this.BlockList.Focused)
				return this.BlockList;
			if (this.AttributeList.Focused)
				return this.AttributeList;
			
			DebugUtil.Assert(false);
			return null;
		}

        /// <summary>
        /// Clearing the gate makes BlockList_ItemCheck ignore each row change. The report items are
        /// then all selected in one pass and the properties refreshed once. For the attribute list,
        /// each row change goes through AttributeList_ItemCheck, which updates the column flags.
        /// </summary>
        private void menuCheckAll_Click(object sender, System.EventArgs e)
        {
			this.blockListHasBeenClicked = false;

			// We need a focus change event here, otherwise the Sorting
			// may throw an exception.
			Control c = contextMenu1.SourceControl;
			c.Focus();

			ExListView lv = GetCurrentListView();
            if (lv == null)
                return;
            foreach(ListViewItem lvi in lv.Items)
            {
                lvi.Checked = true;
            }

			if (lv == this.BlockList)
			{
				// Marks every block item in the report, including blocks hidden by the
				// hide-without-attributes option.
				DxBlockDataReportItem[] items = m_blockReport.BlockItems;
				foreach (DxBlockDataReportItem item in items)
				{
					item.IsSelected = true;
				}

				RefreshPropertyList();
				EnableDisableControls();
			}
        }

        /// <summary>
        /// Mirror of menuCheckAll_Click that clears every check and every block selection instead.
        /// </summary>
        private void menuUncheckAll_Click(object sender, System.EventArgs e)
        {
			this.blockListHasBeenClicked = false;
			// We need a focus change event here, otherwise the Sorting
			// may throw an exception.
			Control c = contextMenu1.SourceControl;
			c.Focus();

			ExListView lv = GetCurrentListView();
            if (lv == null)
                return;
            foreach(ListViewItem lvi in lv.Items)
            {
                lvi.Checked = false;
            }

			if (lv == this.BlockList)
			{
				DxBlockDataReportItem[] items = m_blockReport.BlockItems;
				// Every block item in the report is deselected, including hidden ones.
				foreach (DxBlockDataReportItem item in items)
				{
					item.IsSelected = false;
				}

				RefreshPropertyList();
				EnableDisableControls();
			}
        }


		/// <summary>
		/// Gives focus to the control the menu was opened from, turns the check-all and uncheck-all
		/// items on only when that list has rows, and lets IsCellEditOk decide the Edit item.
		/// </summary>
		private void contextMenu_Popup(object sender, System.EventArgs e)
		{
			Control c = contextMenu1.SourceControl;
			c.Focus();

			ExListView lv = GetCurrentListView();
			if (lv == null)
				return;
			bool hasItems = (lv.Items.Count > 0);

			this.menuCheckAll.Enabled = hasItems;
			this.menuUncheckAll.Enabled = hasItems;
			this.menuEditCell.Enabled = IsCellEditOk();
		}


		/// <summary>
		/// As a side effect, sets the Edit menu item's enabled state: it is on only when a list has
		/// focus, has rows, and has a focused row.
		/// </summary>
		private bool IsCellEditOk()
		{
			ExListView lv = GetCurrentListView();
			this.menuEditCell.Enabled = (lv != null && lv.Items.Count != 0
				&& lv.FocusedItem != null && lv.FocusedItem.Index >= 0);
			return this.menuEditCell.Enabled;
		}

        /// <summary>
        /// Clears the preview first, so selecting nothing or several rows shows no image. During an
        /// edit, the row is deselected and no preview is loaded. Otherwise, the block name in the
        /// row is looked up in the drawing data set's block-to-image map.
        /// </summary>
        private void BlockList_SelectedIndexChanged(object sender,
		    System.EventArgs e)
        {
			this.blockPreviewPictureBox.Image = null;
            if (this.BlockList.SelectedItems.Count == 1)
            {
                ListViewItem ri = this.BlockList.SelectedItems[0];
                if (this.m_ed.isValid())
                {
                    ri.Selected = false;
                    return;
                }
                string blockNameText = ri.SubItems[BLOCKNAME_COLUMN_INDEX].Text;

                Hashtable blockHashImage =
                    wizardManager.DataExtractionManager.DrawingDataSet.BlockToImageMap;
                
                if (blockHashImage.ContainsKey(blockNameText))
                {
                    blockPreviewPictureBox.Image = blockHashImage[blockNameText] as Image;
                    // bring to the front in case the preview was covered.
                    blockPreviewPictureBox.BringToFront();
                }
            }

			//
			// Redraw the picture box.
			//
			this.blockPreviewPictureBox.Update();
        }

        //
        //  Needed in addition to the default handling so
        //  that double clicks can set the focus to the picturebox
        //  and afterwards allow the picturebox to reset the context
        //  menu / events.
        //
        // This additional focus change assures that the context menu
        // will be disabled and will not cause the wizard to crash.
        //
        private void BlockList_Click(object sender, System.EventArgs e)
        {
            // set the focus so that operations work correctly
			this.blockListHasBeenClicked = true;
			// Enables the block check handler: from now on, user check changes update IsSelected.
			this.menuEditCell.Enabled = true;
        }

        //
        //  Needed in addition to the default handling so
        //  that double clicks can set the focus to the picturebox
        //  and afterwards allow the picturebox to reset the context
        //  menu / events.
        //
        // This additional focus change assures that the context menu
        // will be disabled and will not cause the wizard to crash.
        //
        private void AttributeList_Click(object sender, System.EventArgs e)
        {
            // set the focus so that operations work correctly
			this.menuEditCell.Enabled = true;
        }

        // ********************************************************************************
        #region Editing support (F2 and right click menu)
        // ********************************************************************************

        private void AttributeList_BeforeCellEdit(object sender, ListViewCellEditEventArgs ea)
        {
            // Records the cell's text as the original and turns off validation on the Cancel
            // button until Done is called.
            m_ed.Edit(ea.Label);
        }
        private void AttributeList_HideCellEdit(object sender, ListViewCellEditEventArgs ea)
        {
            // Closing the edit box ends the edit and restores the Cancel button's validation
            // setting.
            m_ed.Done();
        }

        /// <summary>
        /// Validates a new property alias. The text is trimmed, and if it matches the original
        /// ignoring case, it is stored with no further checks. A changed alias is rejected when it
        /// is empty, or when any report column whose flags are not None already has that alias,
        /// ignoring case. For example, an original of "Tag" with " tag " typed is stored as "tag"
        /// without the duplicate check.
        /// </summary>
        private void AttributeList_AfterCellEdit(object sender, ListViewCellEditEventArgs ea)
        {
			DebugUtil.Assert(m_ed.isValid());
			if (!m_ed.isValid())
				return;

            if (ea.CancelEdit || (ea.Label == null))
            {
                m_ed.Done();
                return;
            }

            // trim leading and trailing spaces.
            string txt = ea.Label.Trim();

            // Only a real change is checked, so re-entering the same name in a different case
            // never trips the duplicate test against the column itself.
            if (String.Compare(m_ed.originalText, txt, true) != 0)
            {
                // If the name was given, it must be valid.
                if (txt.Length == 0)
                {
					MessageBox.Show(LocalResources.GetString("InvalidName") ,
						string.Format(
						LocalResources.GetString("MsgTitle"), 
						HostApplicationServices.Current.Product.ToString()),
						MessageBoxButtons.OK);
                    ea.CancelEdit = true;
                    return;
                }

                // Check for duplicates in the DxDataReport.
                foreach (IDxColumn iDxColumn in this.m_blockReport.Columns)
                {
					// And we only want to check for selected columns.  Unselected
					// columns won't be added after wizard completetion.
                    if ((iDxColumn.Flags != PropertyFlags.None)
                        && (String.Compare(iDxColumn.DisplayNameAlias, txt, true) == 0))
                    {
						MessageBox.Show(
							LocalResources.GetString("ColumnExists"),
							string.Format(
							LocalResources.GetString("MsgTitle"), 
							HostApplicationServices.Current.Product.ToString()),
							MessageBoxButtons.OK);
                        ea.CancelEdit = true;
                        return;
                    }
                }
            }

            // The trimmed text becomes the DisplayNameAlias of the column stored in the edited
            // row's Tag.
            ListViewItem rCell = AttributeList.Items[ea.RowIndex];
            IDxColumn column = rCell.Tag as IDxColumn;
            column.DisplayNameAlias = txt;

            m_ed.Done();
        }

        private void BlockList_BeforeCellEdit(object sender, ListViewCellEditEventArgs ea)
        {
            m_ed.Edit(ea.Label);
        }

        private void BlockList_HideCellEdit(object sender, ListViewCellEditEventArgs ea)
        {
            m_ed.Done();
        }

        /// <summary>
        /// Validates a block alias. Leading or trailing spaces cause a rejection rather than being
        /// trimmed. A changed alias that is empty is rejected. An accepted label is written to the
        /// cell, and the alias formatter is then rebuilt from every row. For example, typing "
        /// Door" is rejected because trimming changes it to "Door".
        /// </summary>
        private void BlockList_AfterCellEdit(object sender, ListViewCellEditEventArgs ea)
        {
			DebugUtil.Assert(m_ed.isValid());
			if (!m_ed.isValid())
				return;

            if (ea.CancelEdit || (ea.Label == null))
            {
                m_ed.Done();
                return;
            }

            // trim leading and trailing spaces. i check below if there are blanks
            // within the label
            string txt = ea.Label.Trim();

            // if the user entered leading or trailing BLANK spaces,
            //cancels edit
            //
            if (String.Compare(txt, ea.Label, true) != 0)
            {
				MessageBox.Show(LocalResources.GetString("InvalidSpace"),
					string.Format(
					LocalResources.GetString("MsgTitle"), 
					HostApplicationServices.Current.Product.ToString()),
					MessageBoxButtons.OK);
                ea.CancelEdit = true;
                return;
            }

			// If the name was given, it must be valid.
			if ((String.Compare(m_ed.originalText, ea.Label, true) != 0) && (ea.Label.Length==0))
			{
				MessageBox.Show(LocalResources.GetString("InvalidName") ,
					string.Format(
					LocalResources.GetString("MsgTitle"), 
					HostApplicationServices.Current.Product.ToString()),
					MessageBoxButtons.OK);
				ea.CancelEdit = true;
				return;
			}

            // modify value
            BlockList.Items[ea.RowIndex].SubItems[ea.ColumnIndex].Text = ea.Label;

            // Use the hash table in the field to push these changes to the
            // database.
            //
            this.ReBuildBlockAliasFormatter();

			m_ed.Done();
		}

        /// <summary>
        /// Builds a map from block name to alias, containing only the rows where the two differ
        /// according to String.CompareTo. If no row differs, the formatter is removed by setting it
        /// to null. For example, rows (Door, Door) and (Win, Window) give a map of {Win: Window}.
        /// Blocks that are not listed contribute nothing.
        /// </summary>
        private void ReBuildBlockAliasFormatter()
        {
            // enumerate through to rebuild the hashtable
            DxAliasFormatter formatter = new DxAliasFormatter();
            foreach (ListViewItem lvi in this.BlockList.Items)
            {
                string blockName = lvi.SubItems[BLOCKNAME_COLUMN_INDEX].Text;
                string blockAlias = lvi.SubItems[2].Text;
                if (blockName.CompareTo(blockAlias) != 0)
                {
                    formatter.Hashtable[blockName] = blockAlias;
                }
            }

            IDxColumn blockAliasColumn = this.m_blockReport.GetBlockAliasColumn();
            if (formatter.Hashtable.Count == 0)
            {
                blockAliasColumn.ValueFormatter = null;
            }
            else
            {
                blockAliasColumn.ValueFormatter = formatter;
            }
        }

        /// <summary>
        /// Starts an in-place edit of column 2, the alias, on the focused row of whichever list has
        /// focus.
        /// </summary>
        private void menuEditCell_Click(object sender, System.EventArgs e)
        {
			if (!IsCellEditOk())
				return;

            // We need to determine which items are selected before attempting
            // to start the cell edit operation.
            ExListView lv = GetCurrentListView();
            if (lv != null)
            {
                // The editing column index
                const int COL = 2;
                lv.EditCell(lv.FocusedItem.Index, COL);
            }
        }

        /// <summary>
        /// Space toggles a row's checkbox from the keyboard, so it enables the check handler just
        /// as a click does; F2 opens the alias editor.
        /// </summary>
        private void BlockList_KeyDown(object sender, KeyEventArgs e)
        {
			if (e.KeyCode == Keys.Space)
				this.blockListHasBeenClicked = true;
            if (e.KeyCode == Keys.F2)
                menuEditCell_Click(sender, e);
        }

        private void AttributeList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
                menuEditCell_Click(sender, e);
        }

        /// <summary>
        /// Holds the state of the cell edit in progress, shared by both lists and by TryCancel.
        /// </summary>
        private EditData m_ed;
        /// <summary>
        /// A non-null m_originalText marks an edit in progress. Edit sets it and turns off
        /// validation on the Cancel button; Done clears it and restores the setting saved at
        /// construction, not the value the button had when Edit was called.
        /// </summary>
        private class EditData
        {
            public EditData(WizardManager wManager)
            {
                this.m_wManager = wManager;
                this.m_bCancelValidation = m_wManager.WizardBase.NavigateCancel.CausesValidation;
            }

            public void Edit(string sToEdit)
            {
                // The debug assert expects a non-empty cell text when an edit begins.
                DebugUtil.Assert((sToEdit != null) && (sToEdit.Length>0));
                this.m_wManager.WizardBase.NavigateCancel.CausesValidation = false;
                this.m_originalText = sToEdit;
            }

            /// <summary>
            /// True between Edit and Done.
            /// </summary>
            public bool isValid()
            {
                if (this.m_originalText != null)
                    return true;
                return false;
            }

            public string originalText
            {
                get   
                { 
                    return this.m_originalText; 
                }
            }

            public void CancelEdit()
            {
            }

			public void Done()
			{
				// Clearing the text ends the edit state that the selection handlers and TryCancel
				// check.
				m_originalText = null;
				m_wManager.WizardBase.NavigateCancel.CausesValidation =
					this.m_bCancelValidation;
			}

            string m_originalText;
            bool m_bCancelValidation;
            WizardManager m_wManager;
        }
        #endregion

    }
}
