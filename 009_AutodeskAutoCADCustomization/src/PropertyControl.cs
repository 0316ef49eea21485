/*
 * Shows customization elements in a property grid through PropertyBag objects and checks each edit
 * before it is applied. The grid sits under a tool strip for sort order, the description pane and
 * a reset-defaults request, and a read-only rich text pane can take the grid's place.
 * SetProperties and SetCustomizationSectionProperties build a bag, store it with its element in
 * static fields and pass it to SetProperties2, which selects it in the grid. Selecting a bag
 * raises SelectedObjectsChanged, whose handler attaches validators chosen by the types and
 * writable properties in the bag. Those BeforeSetValue validators reject input by setting Invalid
 * and showing a message. The internal-value handlers map revision and vertical-support properties
 * onto the current element.
 */
namespace Autodesk.AutoCAD.Customization
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Autodesk.AutoCAD.Interop;
    using Autodesk.AutoCAD.Internal;
    using Autodesk.Internal.Windows;
    using Autodesk.Windows;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.Internal.DatabaseServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using System.ComponentModel;
    using System.Runtime.ConstrainedExecution;
    using Autodesk.AutoCAD.Ribbon;
    using System.Collections.Generic;
    using System.Text;
    using System.Diagnostics;

    /// <summary>
    /// The instance, element and bag fields are static, so every instance shares them, and the
    /// static MarkDirtyAndUpdate reaches the bag without an instance.
    /// </summary>
    public class PropertyControl : UserControl
    {
        /// <summary>
        /// Each constructor overwrites this and any Dispose sets it to null, so Instance returns
        /// the most recently built control, or null once any instance has been disposed.
        /// </summary>
        static PropertyControl m_instance = null;
        /// <summary>
        /// Raised through OnEvent; in this code it carries only the ResetDefaults request.
        /// </summary>
        public event EventDelegate EventHandler;
        public delegate void EventDelegate(object from, PropertyEventArgs args);
        Autodesk.Internal.Windows.ControlToolTip toolTip1 = new Autodesk.Internal.Windows.ControlToolTip();
        /// <summary>
        /// The element whose bag is shown. SetCustomizationSectionProperties sets it to null, which
        /// keeps the reset button hidden and stops the reset event.
        /// </summary>
        static CustomizationElement m_obj = null;
        /// <summary>
        /// The bag currently shown, replaced on every SetProperties,
        /// SetCustomizationSectionProperties and SetProperties2 call.
        /// </summary>
        static PropertyBag m_bag = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton buttonCategorized;
        private System.Windows.Forms.ToolStripButton buttonAlphabetical;
        private System.Windows.Forms.ToolStripButton buttonResetDefaults;

        public PropertyControl()
        {
            // Required for Windows Form Designer support
            m_instance = this;
            // Must run before the lines below, because it creates toolStrip and components, which
            // they use.
            InitializeComponent();

            // The images are listed in the order of the ImageIndex values 0 to 3 given to the
            // buttons, and toolStrip_ItemClicked dispatches on those indexes, so reordering them
            // changes what each button does.
            toolStrip.ImageList = GlobalResources.GetImageList(components, "CUI_Properties_Sort Categories", "CUI_Properties_Sort Alphabet", "CUI_Properties_Description", "CUI_Properties_Reset");
            toolStrip.Renderer = Autodesk.AutoCAD.Internal.Forms.ToolStripDefaultRenderer.Dialog;

            // Only buttons get tooltips, so the separator is skipped. ShowItemToolTips is false on
            // the strip, so the strip shows no tooltips of its own.
            foreach (var helpButton in toolStrip.Items)
            {
                if (helpButton is ToolStripButton)
                {
                    toolTip1.SetToolTip(helpButton);
                }
            }

            // Shows the tool strip only while the grid is shown, so it hides when SetTextPane
            // swaps in the text pane.
            this.propertyGrid.VisibleChanged +=
                delegate(object _, EventArgs _)
                    {
                        this.toolStrip.Visible = this.propertyGrid.Visible;
                    };

            // InitializeComponent sets the sort before it subscribes the sort handler, so this
            // call sets the buttons' checked state for the starting Categorized sort.
            propertyGrid_PropertySortChanged(null, null);

            // The reset button stays hidden until UpdateResetDefaultsButton finds a single
            // MenuMacro selected.
            displayResetDefaultsButton(false, false);
        }

        /// <summary>
        /// Returns the system ANSI code page, which SetTextPane writes into the RTF header as the
        /// ansicpg value.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern int GetACP();


        public static PropertyControl Instance { get { return m_instance; } }

        public PropertyGrid PropertyGrid { get { return propertyGrid; } }

        /// <summary>
        /// Clears the shared static fields so the last element and bag are not held after the
        /// control goes away.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_instance = null;
            m_obj = null;
            m_bag = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The grid's own toolbar is hidden and toolStrip takes its place. Its buttons are told
        /// apart by ImageIndex, not by field, when clicked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyControl));
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStrip.AllowClickThrough = true;
            this.buttonResetDefaults = new System.Windows.Forms.ToolStripButton();
            this.buttonCategorized = new System.Windows.Forms.ToolStripButton();
            this.buttonAlphabetical = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripButton buttonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertySortChanged += new System.EventHandler(this.propertyGrid_PropertySortChanged);
            this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonCategorized,
            this.buttonAlphabetical,
            toolStripSeparator1,
            buttonHelp,
            this.buttonResetDefaults});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.ShowItemToolTips = false;
            this.toolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(toolStrip_ItemClicked);
            // 
            // buttonResetDefaults
            // 
            this.buttonResetDefaults.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonResetDefaults.ImageIndex = 3;
            this.buttonResetDefaults.Name = "buttonResetDefaults";
            resources.ApplyResources(this.buttonResetDefaults, "buttonResetDefaults");
            // 
            // buttonCategorized
            // 
            this.buttonCategorized.ImageIndex = 0;
            this.buttonCategorized.Name = "buttonCategorized";
            resources.ApplyResources(this.buttonCategorized, "buttonCategorized");
            // 
            // buttonAlphabetical
            // 
            this.buttonAlphabetical.ImageIndex = 1;
            this.buttonAlphabetical.Name = "buttonAlphabetical";
            resources.ApplyResources(this.buttonAlphabetical, "buttonAlphabetical");
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // buttonHelp
            // 
            buttonHelp.ImageIndex = 2;
            buttonHelp.Name = "buttonHelp";
            resources.ApplyResources(buttonHelp, "buttonHelp");
            // 
            // PropertyControl
            // 
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.richTextBox1);
            this.Name = "PropertyControl";
            resources.ApplyResources(this, "$this");
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Raises EventHandler only when at least one subscriber is attached.
        /// </summary>
        protected virtual void OnEvent(PropertyEventArgs args)
        {
            if (EventHandler != null)
                EventHandler(this, args);
        }

        /// <summary>
        /// Tests the Categorized flag bitwise. Categorized|NoSort (from button 0) and
        /// Categorized|Alphabetical (from mnemonic 'D') both check the categorized button, and any
        /// other value checks the alphabetical one.
        /// </summary>
        private void propertyGrid_PropertySortChanged(object sender, EventArgs e)
        {
            buttonCategorized.Checked = (propertyGrid.PropertySort & PropertySort.Categorized) != 0;
            buttonAlphabetical.Checked = !buttonCategorized.Checked;
        }

        private void toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // 0 sorts by category, 1 sorts alphabetically, 2 toggles the description area and 3
            // requests a reset. The separator has no ImageIndex set, so clicking it matches no
            // case.
            switch (e.ClickedItem.ImageIndex)
            {
                case 0: propertyGrid.PropertySort = (PropertySort.Categorized | PropertySort.NoSort); break;
                case 1: propertyGrid.PropertySort = PropertySort.Alphabetical; break;
                case 2: propertyGrid.HelpVisible = !propertyGrid.HelpVisible; break;
                case 3: triggerResetDefaultsEvent(); break;
            }
        }

        /// <summary>
        /// Returns true only when the reset button is both visible and enabled, so the 'R' mnemonic
        /// counts as handled only then. The event also needs a current element and carries the
        /// bag's section with that element's ID.
        /// </summary>
        bool triggerResetDefaultsEvent()
        {
            bool wasTriggered = (buttonResetDefaults.Visible && buttonResetDefaults.Enabled);
            if (wasTriggered)
            {
                CustomizationElement element = m_obj;
                if (element != null)
                    OnEvent(new PropertyEventArgs(PropertyEventAction.ResetDefaults, m_bag.UidResolver, element.ElementID));
            }
            return wasTriggered;
        }

        void displayResetDefaultsButton(bool visible, bool enabled)
        {
            buttonResetDefaults.Visible = visible;
            buttonResetDefaults.Enabled = enabled;
        }

        /// <summary>
        /// Visible only when exactly one object is selected and the current element is a MenuMacro.
        /// Enabled also needs isCitizenA and isModified to be true. For example, an unmodified
        /// MenuMacro shows the button disabled.
        /// </summary>
        void UpdateResetDefaultsButton()
        {
            bool visible = false;

            bool enabled = false;

            if (propertyGrid.SelectedObjects.Length == 1)
            {
                MenuMacro custMacro = m_obj as MenuMacro;
                if (custMacro != null)
                {
                    visible = true;

                    enabled = (custMacro.isCitizenA() && custMacro.isModified());
                }
            }

            displayResetDefaultsButton(visible, enabled);
        }

        /// <summary>
        /// Subscribed to each new bag, so every committed edit re-evaluates the reset button, which
        /// is how it becomes enabled once a macro is modified.
        /// </summary>
        void BagOnAfterSetValue(object sender, PropertySpecEventArgs e)
        {
            UpdateResetDefaultsButton();
        }

        /// <summary>
        /// Returns true only for keys it handles, so other mnemonics go unhandled. 'z' and 'd'
        /// match lowercase only. 'D' selects Categorized together with Alphabetical, which still
        /// checks the categorized button.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            // Process UserControl mnemonics only.
            bool ret = false;
            switch (charCode)
            {
                case 'r':
                case 'R':
                    ret = triggerResetDefaultsEvent();
                    break;

                case 'o':
                case 'O':
                    propertyGrid.HelpVisible = !propertyGrid.HelpVisible;
                    ret = true;
                    break;

                case 'z':
                    propertyGrid.PropertySort = PropertySort.Alphabetical;
                    ret = true;
                    break;

                case 'd':
                    propertyGrid.PropertySort = PropertySort.Categorized;
                    ret = true;
                    break;

                case 'D':
                    propertyGrid.PropertySort = (PropertySort.Categorized | PropertySort.Alphabetical);
                    ret = true;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// True for a string of one or more characters; false for null or empty.
        /// </summary>
        static bool isNonEmpty(string s)
        {
            return (s != null) && (0 < s.Length);
        }

        /// <summary>
        /// The link data is the "helpfile | topic" string built in SetTextPane. It is split on '|'
        /// and trimmed to drop the spaces. When a host services object exists, only the topic ID is
        /// passed to help; otherwise both parts are shown in a message box.
        /// </summary>
        private void linklabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string[] linkData = e.Link.LinkData.ToString().Split('|');
            string helpFile = linkData[0].Trim();
            string helpTopicId = linkData[1].Trim();
            string msg = string.Format("Help file '{0}'\nTopic ID '{1}'", helpFile, helpTopicId);
            if (null != HostApplicationServices.Current)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(null, helpTopicId);
            }
            else
            {
                MessageBox.Show(this, msg, "Help Link Clicked");
            }
        }

        /// <summary>
        /// Removes the first LinkLabel found and stops at once, since changing Controls would break
        /// the enumeration. SetTextPane removes the old label before adding one, so at most one
        /// exists.
        /// </summary>
        void removeLinkLabel()
        {
            foreach (Control control in this.Controls)
            {
                if (control is LinkLabel)
                {
                    this.Controls.Remove(control);
                    break;
                }
            }
        }

        /// <summary>
        /// Redraws the grid and re-evaluates the reset button, for changes made outside the grid.
        /// </summary>
        public void Refresh2()
        {
            this.propertyGrid.Refresh();
            UpdateResetDefaultsButton();
        }

        /// <summary>
        /// Only clears the grid's selection. m_obj and m_bag keep their values, and the selection
        /// handler returns early on null.
        /// </summary>
        public void Clear()
        {
            this.propertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Shows a fresh bag for the changed workspace toolbar. It leaves m_obj unchanged and does
        /// not subscribe BagOnAfterSetValue.
        /// </summary>
        public void WSToolbarChangedRefresh(object sender, WSToolbarChangedEventArgs eventArgs)
        {
            PropertyBag bag = new PropertyBagWithObjects(eventArgs.WorkspaceToolbarChanged.CustomizationSection);
            eventArgs.WorkspaceToolbarChanged.FillPropertyBag(bag);
            SetProperties2(bag);
        }

        /// <summary>
        /// Selecting the bag raises SelectedObjectsChanged, which attaches the validators, so any
        /// ReadOnly flags must be set before this call. With no default property, collapsing and
        /// then expanding leaves every grid item expanded.
        /// </summary>
        public void SetProperties2(PropertyBag propertyBag)
        {
            this.richTextBox1.Visible = false;
            this.propertyGrid.Visible = true;
            this.propertyGrid.SelectedObject = m_bag = propertyBag;
            if (m_bag.DefaultProperty == null || m_bag.DefaultProperty.Length == 0)
            {
                propertyGrid.CollapseAllGridItems();
                propertyGrid.ExpandAllGridItems();
            }
        }

        /// <summary>
        /// Order matters. The bag is filled and marked read-only before SetProperties2 selects it,
        /// because the selection handler attaches the numeric, ElementID and Name validators only
        /// to writable properties. A read-only section therefore gets none of them.
        /// </summary>
        public void SetProperties(CustomizationElement item, CUITreeNode node)
        {
            removeLinkLabel();

            m_obj = item;
            m_bag = new PropertyBagWithObjects(item.CustomizationSection);
            item.FillPropertyBag(m_bag);

            // Every property is locked when the element's section is read-only.
            if (item.CustomizationSection.ReadOnly)
            {
                foreach (PropertySpec pSpec in m_bag.Properties)
                    pSpec.ReadOnly = true;
            }

            // Attach the bag to its tree node, so it can refer back to the
            // menu customization object.
            m_bag.SetCurrentTreeNode(node);

            SetProperties2(m_bag);

            // Each call builds a new bag, so this handler is attached once per bag.
            m_bag.AfterSetValue += this.BagOnAfterSetValue;

            UpdateResetDefaultsButton();
        }

        /// <summary>
        /// Same flow as SetProperties, but for a whole section with no element. Properties are also
        /// locked when the tree node is an unresolved file.
        /// </summary>
        public void SetCustomizationSectionProperties(CustomizationSection cs, CUITreeNode node)
        {
            removeLinkLabel();
            m_obj = null;
            m_bag = new PropertyBagWithObjects(cs);
            cs.FillPropertyBag(m_bag);

            if (cs.ReadOnly || node.NodeType.Equals(NodeTypes.UnresolvedCUIFile))
            {
                foreach (PropertySpec pSpec in m_bag.Properties)
                    pSpec.ReadOnly = true;
            }

            // Attach the bag to its tree node, so it can refer back to the
            // menu customization object.
            m_bag.SetCurrentTreeNode(node);

            SetProperties2(m_bag);

            m_bag.AfterSetValue += this.BagOnAfterSetValue;

            UpdateResetDefaultsButton();
        }

        /// <summary>
        /// Static and uses the shared bag, so it needs a bag set by an earlier call.
        /// </summary>
        public static void MarkDirtyAndUpdate()
        {
            m_bag.markDirtyAndUpdate(m_obj);
        }

        /// <summary>
        /// Hides the reset button first. With an empty body nothing else changes and the grid stays
        /// visible. Otherwise the RTF uses the system code page and the control's font, red, green
        /// and blue color entries, and margins of 100 twips. The header is bold at \fs30 (15 pt)
        /// and the body at \fs20 (10 pt).
        /// </summary>
        public void SetTextPane(string header, string body, string link, string helpfile, string helpTopicId)
        {
            displayResetDefaultsButton(false, false);
            richTextBox1.BackColor = System.Drawing.SystemColors.Control;
           
            if (isNonEmpty(body))
            {
                string fontName = Font.FontFamily.Name;
                string codePage = "ansicpg" + GetACP().ToString();
                string rtf = @"{\rtf1\ansi\" + codePage + @"\deff0 {\fonttbl {\f0 " + fontName + @";}} \f0";
                rtf += @"{\colortbl;\red255\green0\blue0;\red0\green255\blue0;\red0\green0\blue255;} ";
                rtf += string.Format(@"\li{0} \ri{1} ", 100, 100); // left and right margin - 100 ought to be enough.
                if (isNonEmpty(header))
                {
                    rtf += @"\fs30 \b \par " + header + @"\b0";
                }
                // Each newline becomes two paragraph breaks, so "a\nb" shows a blank line between
                // a and b.
                rtf += @"\fs20 \par \par " + body.Replace("\n", "\\par \\par ");
                rtf += @"}";

                richTextBox1.Rtf = rtf;

                this.propertyGrid.Visible = false;
                this.richTextBox1.Visible = true;
                this.richTextBox1.ReadOnly = true;
                this.richTextBox1.ScrollBars = RichTextBoxScrollBars.None;
                this.richTextBox1.BorderStyle = BorderStyle.None;

                // Drops any earlier link before a new one may be added.
                removeLinkLabel();
                if (isNonEmpty(link))
                {
                    LinkLabel linkLabel1 = new LinkLabel();
                    linkLabel1.LinkColor = System.Drawing.Color.Blue;
                    // The link spans the whole label text, and its data is the string
                    // linklabel_LinkClicked splits on '|'.
                    linkLabel1.Links.Add(0, link.Length, helpfile + " | " + helpTopicId);
                    linkLabel1.Text = link;
                    linkLabel1.AutoSize = true;
                    linkLabel1.LinkClicked +=linklabel_LinkClicked;
                    this.Controls.Add(linkLabel1);
                    this.AutoScroll = true;
                    // The label sits at the text box's left edge, 1.5 font heights below the last
                    // character's top. The text box's Left and Top are added to turn its
                    // coordinates into this control's.
                    System.Drawing.Point pStart = richTextBox1.GetPositionFromCharIndex(0);
                    System.Drawing.Point pEnd = richTextBox1.GetPositionFromCharIndex(richTextBox1.TextLength - 1);
                    linkLabel1.Location = new System.Drawing.Point(
                        pStart.X + richTextBox1.Left,
                        pEnd.Y + richTextBox1.Top + (int)(richTextBox1.SelectionFont.Height * 1.5));
                    // Brought to front so the text box does not cover it.
                    linkLabel1.BringToFront();
                }

            }
        }

        /// <summary>
        /// Each handler is removed and then added, so selecting the same bag again, for example by
        /// WSESW_AfterSetValue, still leaves a single subscription.
        /// </summary>
        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            if (this.propertyGrid.SelectedObject == null)
                return;

            PropertyBag bag = this.propertyGrid.SelectedObject as PropertyBag;
            if (bag == null)
                return;

            // Handlers are added every time a bag is selected. A bag selected again, for example
            // by WSESW_AfterSetValue, has them removed first so each is attached only once.
            bag.AfterGetInternalValue -= CUI_AfterGetInternalValue;
            bag.AfterGetInternalValue += CUI_AfterGetInternalValue;
            bag.AfterSetInternalValue -= CUI_AfterSetInternalValue;
            bag.AfterSetInternalValue += CUI_AfterSetInternalValue;

            // Dockable window bags get the transparency validator and the handler that locks or
            // unlocks TransparencyAmount.
            if (bag.BagContainsType(typeof(WorkspaceDockableWindow)))
            {
                bag.AfterSetValue -= WSESW_AfterSetValue;
                bag.AfterSetValue += WSESW_AfterSetValue;
                bag.BeforeSetValue -= WSESW_BeforeSetValue;
                bag.BeforeSetValue += WSESW_BeforeSetValue;
            }

            if (bag.BagContainsType(typeof(ScreenMenu)))
            {
                bag.BeforeSetValue -= ScreenMenuLines_BeforeSetValue;
                bag.BeforeSetValue += ScreenMenuLines_BeforeSetValue;
            }

            if (bag.BagContainsType(typeof(TabletMenu)))
            {
                bag.BeforeSetValue -= TabletMenuLines_BeforeSetValue;
                bag.BeforeSetValue += TabletMenuLines_BeforeSetValue;
            }

            // Workspace bags get name validation and renaming. The ScreenMenus property is dropped
            // when the SCREENMENU command is not defined.
            if (bag.BagContainsType(typeof(Workspace)))
            {
                bag.BeforeSetValue -= Workspace_BeforeSetValue;
                bag.BeforeSetValue += Workspace_BeforeSetValue;
                bag.SetValue -= Workspace_SetValue;
                bag.SetValue += Workspace_SetValue;

                if (!Utils.IsCommandDefined("SCREENMENU"))
                {
                    PropertySpec defProp = bag.Properties.GetProperty("ScreenMenus");
                    if (defProp != null)
                        bag.Properties.Remove(defProp);
                }
            }

            // verify positive integer in property fields
            string[] Non_Negative_List = { "StartLine", "XCoordinate", "YCoordinate", "Height", "Width", "Columns", "Rows" };
            
            // One handler covers the whole list, so the loop stops at the first writable match.
            // The handler checks the member name itself on each edit.
            for (int i = 0; i < Non_Negative_List.Length; i++)
            {
                int p1 = bag.Properties.IndexOfMemberName(Non_Negative_List[i]);
                if (-1 < p1 && !bag.Properties[p1].ReadOnly)
                {
                    bag.BeforeSetValue -= positiveInteger_BeforeSetValue;
                    bag.BeforeSetValue += positiveInteger_BeforeSetValue;
                    break; // found one!
                }
            }

            // The ElementID uniqueness check is attached only when that property is writable.
            int p2 = bag.Properties.IndexOfMemberName("ElementID");
            if (p2 >= 0 && !bag.Properties[p2].ReadOnly)
            {
                bag.BeforeSetValue -= UID_BeforeSetValue;
                bag.BeforeSetValue += UID_BeforeSetValue;
            }


            // Name_BeforeSetValue also truncates KeyTip, so KeyTip is truncated only in bags with
            // a writable Name property.
            int p3 = bag.Properties.IndexOfMemberName("Name");
            if (p3 >= 0 && !bag.Properties[p3].ReadOnly)
            {
                bag.BeforeSetValue -= Name_BeforeSetValue;
                bag.BeforeSetValue += Name_BeforeSetValue;
            }

        }

        /// <summary>
        /// Returns early when the section has no modification list, so UpdateVersion and UpdateType
        /// keep their stored values then. A MenuMacro's revision is read from its macro. A null
        /// revision gives 0 or the default UpdateType. Other names are matched against modification
        /// display names, and the first match takes the element's vertical support for that group.
        /// </summary>
        private void CUI_AfterGetInternalValue(object sender, PropertySpecEventArgs e)
        {
            // Since we're doing custom value pocessing on these property values,
            // group them all into the bag's AfterGetInternalValue event.

            CustomizationSection cs = e.Bag.UidResolver;

            if (cs.mDiffs == null)
                return;

            if (e.Property.Name == "UpdateVersion")
            {
                if(m_obj.GetType() == typeof(MenuMacro))
                {
                    MenuMacro temp = m_obj as MenuMacro;
                    e.Value = (temp.macro.Revision == null) ? (int)0 : temp.macro.Revision.UpdateVersion;
                }
                else
                    e.Value = (m_obj.Revision == null) ? (int)0 : m_obj.Revision.UpdateVersion;

                return;
            }

            if (e.Property.Name == "UpdateType")
            {
                if(m_obj.GetType() == typeof(MenuMacro))
                {
                    MenuMacro temp = m_obj as MenuMacro;
                    e.Value = (temp.macro.Revision == null) ? default(UpdateType) : temp.macro.Revision.UpdateType;
                }
                else
                    e.Value = (m_obj.Revision == null) ? default(UpdateType) : m_obj.Revision.UpdateType;

                return;
            }

            foreach (CustomizationModification mod in cs.mDiffs)
            {
                if (mod.MenuGroupDisplayName == e.Property.Name)
                {
                    e.Value = m_obj.GetVerticalSupport(mod.MenuGroupName);
                    break;
                }
            }
        }

        /// <summary>
        /// Mirrors CUI_AfterGetInternalValue for writes. Revision fields change only when a
        /// revision exists, and each change calls SetIsModified so the element counts as edited. An
        /// unmatched property is left alone.
        /// </summary>
        private void CUI_AfterSetInternalValue(object sender, PropertySpecEventArgs e)
        {
            // Since we are doing custom processing of property values, group
            // any related property values here.

            CustomizationSection cs = e.Bag.UidResolver;
            
            if (cs.mDiffs == null)
                return;

            if (e.Property.Name == "UpdateVersion")
            {
                if(m_obj.GetType() == typeof(MenuMacro))
                {
                    MenuMacro temp = m_obj as MenuMacro;

                    if (temp.macro.Revision != null)
                    {
                        // This writes through temp.macro.Revision, the same revision the null
                        // check is on.
                        temp.macro.Revision.UpdateVersion = (int)e.Value;
                        m_obj.SetIsModified();
                    }
                }
                else if (m_obj.Revision != null)
                {
                    m_obj.Revision.UpdateVersion = (int)e.Value;
                    m_obj.SetIsModified();
                }
                return;
            }

            if (e.Property.Name == "UpdateType")
            {
                if(m_obj.GetType() == typeof(MenuMacro))
                {
                    MenuMacro temp = m_obj as MenuMacro;
                    if (temp.macro.Revision != null)
                    {
                        temp.macro.Revision.UpdateType = (UpdateType)e.Value;
                        m_obj.SetIsModified();
                    }
                }
                else if(m_obj.Revision != null)
                {
                    m_obj.Revision.UpdateType = (UpdateType)e.Value;
                    m_obj.SetIsModified();
                }
                return;
            }

            foreach (CustomizationModification mod in cs.mDiffs)
            {
                if (mod.MenuGroupDisplayName == e.Property.Name)
                {
                    m_obj.SetVerticalSupport(mod.MenuGroupName, (bool)e.Value);
                    break;
                }
            }
        }

        /// <summary>
        /// Makes TransparencyAmount read-only unless UseTransparency is yes, then selects the bag
        /// again so the grid redraws with the new lock state.
        /// </summary>
        private void WSESW_AfterSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = e.Property as PropertySpecWithMemberName;
            if (p == null)
                return;

            if (p.MemberName == "UseTransparency")
            {
                YesNoIgnoreToggle val = (YesNoIgnoreToggle)e.Value;
                // Find the property's sibling of interest
                PropertySpec pSpec = e.Bag.Properties.GetProperty("TransparencyAmount");
                if (pSpec != null)
                {
                    pSpec.ReadOnly = !(val == YesNoIgnoreToggle.yes);
                    propertyGrid.SelectedObject = e.Bag;
                }
            }
        }

        /// <summary>
        /// Accepts TransparencyAmount from 0 to 100. A value that fails the int conversion is
        /// rejected with the invalid-number message, and val stays 0 so no range message follows.
        /// For example, 150 is rejected with the message formatted for 0 and 100.
        /// </summary>
        private void WSESW_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = e.Property as PropertySpecWithMemberName;
            if (p == null)
                return;

            if (p.MemberName == "TransparencyAmount")
            {
                int val = 0;
                if (e.Value is int)
                {
                    val = (int)e.Value;
                }
                else
                {
                    try
                    {
                        val = (int)e.Value;
                    }
                    catch
                    {
                        e.Invalid = true;
                        showErrorResourceMessage("MSG_InvalidNumber");
                    }
                }

                if (val < 0 || val > 100)
                {
                    e.Invalid = true;
                    string msg = LocalResources.GetString("MSG_InvalidValue");
                    showErrorMessage(String.Format(msg, 0, 100));
                }
            }
        }

        /// <summary>
        /// Rejects an ElementID that is already used by a different element in the same section.
        /// Keeping the element's own ID passes, and no message is shown.
        /// </summary>
        private void UID_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberNameAndObject p = (PropertySpecWithMemberNameAndObject)e.Property;
            if (p.MemberName == "ElementID")
            {
                object other = ((CustomizationElement)p.Obj).CustomizationSection.LookupElement((string)e.Value);
                if ((other != null) && (p.Obj != other))
                {
                    e.Invalid = true;
                }
            }
        }

        /// <summary>
        /// Trims the new name. When the bag has a tree node, duplicates are checked only for Panel,
        /// ToolPanel, PopMenu and Toolbar, against their own collection, and the message is
        /// formatted with the tree's element name and the new name. Any other accepted name is
        /// stored trimmed. A ribbon KeyTip is cut to three characters, so "ABCD" becomes "ABC".
        /// </summary>
        private void Name_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberNameAndObject p = (PropertySpecWithMemberNameAndObject)e.Property;
            if (p.MemberName == "Name")
            {
                string newName = e.Value as string;  // newName is guaranteed to be a string so no need to null check
                newName = newName.Trim();
                if (e.Bag.TreeNode != null)
                {
                    string type = e.Bag.TreeNode.MSTreeView.getElementName(e.Bag.TreeNode);
                    string errorMessage = LocalResources.GetString("MSG_DuplicateElement"); 
                    if (p.Obj is Panel)
                    {
                        if (!e.Bag.UidResolver.MenuGroup.DashboardPanelSet.Panels.IsNameFree(newName))
                        {
                            e.Invalid = true;
                            errorMessage = string.Format(errorMessage, type, newName);
                        }
                    }
                    else if (p.Obj is ToolPanel)
                    {
                        if (!e.Bag.UidResolver.MenuGroup.ToolPanels.IsNameFree(newName))
                        {
                            e.Invalid = true;
                            errorMessage = string.Format(errorMessage, type, newName);
                        }
                    }
                    else if (p.Obj is PopMenu)
                    {
                        if (!e.Bag.UidResolver.MenuGroup.PopMenus.IsNameFree(newName))
                        {
                            e.Invalid = true;
                            errorMessage = string.Format(errorMessage, type, newName);
                        }
                    }
                    else if (p.Obj is Toolbar)
                    {
                        if (!e.Bag.UidResolver.MenuGroup.Toolbars.IsNameFree(newName))
                        {
                            e.Invalid = true;
                            errorMessage = string.Format(errorMessage, type, newName);
                        }
                    }
                    if (e.Invalid)
                    {
                        showErrorMessage(errorMessage);
                    }
                    else
                    {
                        e.Value = newName;
                    }
                }
                else
                {
                    e.Value = newName;
                }
            }
            else if (p.Obj is RibbonItem && p.MemberName == "KeyTip")
            {
                string value = e.Value as string; // keyTip is guaranteed to be a string so no need to null check
                if (value.Length > 3)
                {
                    e.Value = value.Remove(3);
                }
            }
        }

        /// <summary>
        /// Accepts NumLines from 0 to 200 and returns after a range error. A value below the
        /// property's default asks for confirmation, and Cancel rejects the edit. A failed
        /// conversion leaves val at 0, which then goes through the default comparison.
        /// </summary>
        private void ScreenMenuLines_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = e.Property as PropertySpecWithMemberName;
            if (p == null)
                return;

            if (p.MemberName == "NumLines")
            {
                int val = 0;
                if (e.Value is int)
                {
                    val = (int)e.Value;
                }
                else
                {
                    try
                    {
                        val = (int)e.Value;
                    }
                    catch
                    {
                        e.Invalid = true;
                        showErrorResourceMessage("MSG_InvalidNumber");
                    }
                }
                if (val < 0 || val > 200)
                {
                    e.Invalid = true;
                    string msg = LocalResources.GetString("MSG_InvalidValue");
                    showErrorMessage(string.Format(msg, 0, 200));                    
                    return;
                }
                
                int defVal = (int)((PropertySpecWithMemberName)e.Property).DefaultValue;
                if (val < defVal)
                {
                    string msg = LocalResources.GetString("MSG_ScreenMenuLinesReduced");
                    if (MessageBox.Show(Form.ActiveForm, LocalResources.GetString("MSG_ScreenMenuLinesReduced"), LocalResources.GetString("Partial_CUI_Load_Title"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        e.Invalid = true;
                    }
                }
            }
        }

        /// <summary>
        /// Trims the name and rejects it if empty. A name used by another workspace is also
        /// rejected. The comparison ignores case and skips the workspace's current name, so
        /// renaming "Work" to "WORK" passes. Names with any of the listed punctuation are rejected
        /// as well. Each rejection shows its own task dialog.
        /// </summary>
        private void Workspace_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = e.Property as PropertySpecWithMemberName;
            if (p == null)
                return;

            if (p.MemberName == "Name")
            {
                string name = e.Value as string; // name is guaranteed to be a string so no need to null check
                if (name == null) return;
                
                name = name.Trim();
                if (name.Length == 0)
                {
                    AcadTaskDialogs.ShowInvalidNameEmptyNameTD(LocalResources.GetString("MSG_WORKSPACE_TD_NAME"), LocalResources.GetString("MSG_TD_NAME"), IntPtr.Zero);
                    e.Invalid = true;
                }
                else
                {
                    Workspace ws = (e.Bag.TreeNode != null) ? e.Bag.TreeNode.Tag as Workspace : null;
                    string currentName = (ws != null) ? ws.Name : string.Empty;
                    if (string.Compare(name, currentName, StringComparison.OrdinalIgnoreCase) != 0 && CUITreeNode.workspaceExists(name, e.Bag.UidResolver))
                    {
                        AcadTaskDialogs.ShowDuplicateNameErrorTD(LocalResources.GetString("MSG_WORKSPACE_TD_NAME"), name, IntPtr.Zero);
                        e.Invalid = true;
                    }
                    else if (name.IndexOfAny(new char[]{'<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`'}) != -1)
                    {
                        AcadTaskDialogs.ShowInvalidNameUnsupportedCharactersTD(LocalResources.GetString("MSG_WORKSPACE_TD_NAME"), LocalResources.GetString("MSG_TD_NAME"), IntPtr.Zero);
                        e.Invalid = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the trimmed name back into the value and passes the workspace's Name, as read
        /// here, with the trimmed new name to renameWorkspaceConfig.
        /// </summary>
        private void Workspace_SetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = e.Property as PropertySpecWithMemberName;
            if (p == null)
                return;

            if (p.MemberName == "Name" && e.Bag.TreeNode != null)
            {
                Workspace ws = e.Bag.TreeNode.Tag as Workspace;
                if (ws != null)
                {
                    string name = e.Value as string; // name is guaranteed to be a string so no need to null check
                    name = name.Trim();
                    e.Value = name;
                    e.Bag.UidResolver.renameWorkspaceConfig(ws.Name, name);
                }
            }
        }

        /// <summary>
        /// Runs only when Rows or Columns changes on a TabletMenu. The product is computed in
        /// double so it is compared with 32766 without int wraparound. For example, 4000 rows by 10
        /// columns gives 40000 and is rejected.
        /// </summary>
        private void TabletMenuLines_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = e.Property as PropertySpecWithMemberName;
            if (p == null)
                return;

            if (p.MemberName == "Rows" || p.MemberName == "Columns")
            {
                int val = 0;
                if (e.Value is int)
                {
                    val = (int)e.Value;
                }
                else
                {
                    try
                    {
                        val = (int)e.Value;
                    }
                    catch
                    {
                        e.Invalid = true;
                        return;
                    }
                }
                TabletMenu tm = m_obj as TabletMenu;
                if (tm != null)
                {
                    // If new Columns*Rows (total number of tablet menu items) > 32766
                    double newVal;
                    int diff;
                    if (p.MemberName == "Rows" && tm.Rows != val)
                    {
                        newVal = (double)val * tm.Columns;
                        diff = val * tm.Columns;
                    }
                    else if (p.MemberName == "Columns" & tm.Columns != val)
                    {
                        newVal = (double)val * tm.Rows;
                        diff = val * tm.Rows;
                    }
                    else
                    {
                        return;
                    }
                    if (newVal > 32766)
                    {
                        MainForm.ShowAlert(LocalResources.GetString("MSG_Too_Many_Tablet_Items"));
                        e.Invalid = true;
                        return;
                    }
                    // Asks for confirmation only when the new item count is below both TabletArea
                    // and the current item count. For example, 3 rows by 10 columns gives 30,
                    // below an area of 40 and 50 items, so it prompts, and Cancel rejects the
                    // edit.
                    if (diff < tm.TabletArea && diff < tm.TabletMenuItems.Count)
                    {
                        if (MainForm.ShowMessageBox(LocalResources.GetString("MSG_Too_Few_Tablet_Items"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            e.Invalid = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attached once for the whole list, so it first checks that this member is listed. Zero is
        /// accepted and only negative values are rejected: -5 shows the positive-integer message. A
        /// value that fails the int conversion shows the invalid-number message and returns.
        /// </summary>
        private void positiveInteger_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            PropertySpecWithMemberName p = (PropertySpecWithMemberName)e.Property;
            string[] Non_Negative_List = { "StartLine", "XCoordinate", "YCoordinate", "Height", "Width", "Columns", "Rows" };

            bool isProperty = false;
            for (int i = 0; i < Non_Negative_List.Length; i++)
            {
                if (Non_Negative_List[i] == p.MemberName)
                {
                    isProperty = true;
                }
            }

            if (!isProperty)
                return;

            int val = -1;
            if (e.Value is int)
            {
                val = (int)e.Value;
            }
            else
            {
                try
                {
                    val = (int)e.Value;
                }
                catch
                {
                    e.Invalid = true;
                    showErrorResourceMessage("MSG_InvalidNumber");
                    return;
                }
            }

            if (val < 0)
            {
                e.Invalid = true;
                showErrorResourceMessage("MSG_InvalidPositiveInteger");
            }
        }

        /// <summary>
        /// After the alert, selects the grid item again so the edited property keeps the selection.
        /// </summary>
        public void showErrorMessage(string msg)
        {
            MainForm.ShowAlert(msg);
            propertyGrid.SelectedGridItem.Select();
        }

        public void showErrorResourceMessage(string resId)
        {
            string msg = LocalResources.GetString(resId);
            showErrorMessage(msg);
        }

    }

}
