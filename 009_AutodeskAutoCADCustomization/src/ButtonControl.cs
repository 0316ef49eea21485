/*
 * Shows a scrollable grid of button images next to a preview. The user picks one image, and each
 * pick or Edit/Export click is reported through OnEvent. A grid click travels from the
 * ImageSelector's ItemClick through OnItemClicked and selectItem to triggerEvent. triggerEvent
 * packs the selected resource id, the stored macro and resolver, and the size radio buttons into a
 * ButtonControlEventArgs. SetCurrent and SetNewImage look ids up in m_resourceIds, and only
 * SetImageList assigns it here. The last constructed instance is kept in a static field, exposed
 * by Instance and cleared in Dispose.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Autodesk.AutoCAD.Runtime;
using System.ComponentModel;
using System.Resources;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Customize Button Tab contents control
    /// </summary>
    public class ButtonControl : System.Windows.Forms.UserControl
    {
        #region Events

        /// <summary>
        /// Raised by triggerEvent for icon selection, Edit and Export. Nothing is raised while no
        /// handler is attached.
        /// </summary>
        public event ButtonControlEventHandler OnEvent;

        #endregion

        #region internal members
        
        /// <summary>
        /// Written by each constructor and reset to null in Dispose, so Instance returns null after
        /// disposal.
        /// </summary>
        private static ButtonControl m_instance;

        private Autodesk.Internal.Windows.ControlToolTip toolTip1 = new Autodesk.Internal.Windows.ControlToolTip();

        /// <summary>
        /// Stored by the four-argument SetCurrent and passed unchanged into every event raised
        /// afterwards, together with m_resolver.
        /// </summary>
        private object m_macro;
        private CustomizationSection m_resolver;

        /// <summary>
        /// Index into m_resourceIds and the matching image list position, or -1 when nothing is
        /// selected.
        /// </summary>
        private int m_selected; // selected picture

        private ImageList m_imageList;
        /// <summary>
        /// Parallel to the image list shown in the grid, so grid index i names resource id i.
        /// getImageName and selectedResourceId depend on this pairing.
        /// </summary>
        private ArrayList m_resourceIds;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Create instance of the object
        /// </summary>
        public ButtonControl()
        {
            // Set before InitializeComponent, so Instance is already available while the child
            // controls are being built.
            m_instance = this;

            InitializeComponent();

            // events
            imageSelectorScroll.ImageSelector.ItemClick += new ImageSelectorEventHandler(OnItemClicked);

            // Starting at -1 makes selectedResourceId return an empty string until something is
            // picked.
            m_selected = -1;
            pictureBox.BackColor = BitmapManipulator.BackgroundColor;

            // tooltips

            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ButtonControl));
            // One shared tooltip text is attached to the group box and to each of its three radio
            // buttons.
            String toolTip = componentResourceManager.GetString("groupBox.Tooltip");
            toolTip1.SetToolTip(groupBox1, toolTip);
            toolTip1.SetToolTip(radioButtonLarge, toolTip);
            toolTip1.SetToolTip(radioButtonSmall, toolTip);
            toolTip1.SetToolTip(radioButtonBoth, toolTip);
        }
        public static ButtonControl Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Cleanup routine for the object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_instance = null;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.RadioButton radioButtonBoth;
        private System.Windows.Forms.Label nameName;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Label nameLabel;

        /// <summary>
        /// Initialize the control objects
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonControl));
            this.radioButtonBoth = new System.Windows.Forms.RadioButton();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.radioButtonSmall = new System.Windows.Forms.RadioButton();
            this.radioButtonLarge = new System.Windows.Forms.RadioButton();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.nameName = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.nameLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.imageSelectorScroll = new Autodesk.AutoCAD.Customization.ImageSelectorScroll();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonBoth
            // 
            this.radioButtonBoth.Checked = true;
            resources.ApplyResources(this.radioButtonBoth, "radioButtonBoth");
            this.radioButtonBoth.Name = "radioButtonBoth";
            this.radioButtonBoth.TabStop = true;
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabStop = false;
            // 
            // radioButtonSmall
            // 
            resources.ApplyResources(this.radioButtonSmall, "radioButtonSmall");
            this.radioButtonSmall.Name = "radioButtonSmall";
            // 
            // radioButtonLarge
            // 
            resources.ApplyResources(this.radioButtonLarge, "radioButtonLarge");
            this.radioButtonLarge.Name = "radioButtonLarge";
            this.radioButtonLarge.TabStop = true;
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // nameName
            // 
            resources.ApplyResources(this.nameName, "nameName");
            this.nameName.Name = "nameName";
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoEllipsis = true;
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.MaximumSize = new System.Drawing.Size(155, 70);
            this.nameLabel.Name = "nameLabel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonLarge);
            this.groupBox1.Controls.Add(this.radioButtonSmall);
            this.groupBox1.Controls.Add(this.radioButtonBoth);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // imageSelectorScroll
            // 
            resources.ApplyResources(this.imageSelectorScroll, "imageSelectorScroll");
            this.imageSelectorScroll.Cursor = System.Windows.Forms.Cursors.Default;
            this.imageSelectorScroll.ImageList = null;
            this.imageSelectorScroll.Name = "imageSelectorScroll";
            // 
            // ButtonControl
            // 
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.nameName);
            this.Controls.Add(this.imageSelectorScroll);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.buttonEdit);
            this.Name = "ButtonControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // clear internals
        private void clearItem()
        {
            // With no image selected, Edit and Export are disabled so they cannot raise events for
            // an empty id.
            pictureBox.Image = null;
            nameLabel.Text = "";
            m_selected = -1;

            buttonEdit.Enabled = false;
            buttonExport.Enabled = false;
        }

        // select item
        private void selectItem(int i)
        {
            m_selected = i;

            // The preview comes from BitmapCache by resource id. Edit and Export are enabled only
            // when the cache returns an image.
            Image bitmap = BitmapCache.GetImage(selectedResourceId(), true, false);
            if (bitmap != null)
            {
                buttonEdit.Enabled = true;
                buttonExport.Enabled = true;
            }

            pictureBox.Image = bitmap;

            // The label shows the raw resource id of the selection.
            nameLabel.Text = selectedResourceId();
        }


        /// <summary>
        /// Bounds-checked lookup used by the ImageSelector tooltip. It returns null for an index
        /// past the end, such as an empty grid cell.
        /// </summary>
        internal String getImageName(int index)
        {
            if (index >= 0 && index < m_resourceIds.Count)
                return (string)m_resourceIds[index];
            return null;
        }


        #endregion

        // selected resource id
        private string selectedResourceId()
        {
            // Returns String.Empty rather than null when nothing is selected, so event args always
            // carry a string.
            if (-1 != m_selected)
                return (string)m_resourceIds[m_selected];
            return String.Empty;
        }

        // trigger events
        private void triggerEvent(ButtonControlAction action)
        {
            if (OnEvent != null)
            {
                // "Both" counts as small and as large. For example, with Small checked the event
                // carries small=true and large=false.
                bool small = radioButtonBoth.Checked || radioButtonSmall.Checked;
                bool large = radioButtonBoth.Checked || radioButtonLarge.Checked;

                OnEvent(this, new ButtonControlEventArgs(action, selectedResourceId(),
                m_macro, m_resolver, small, large));
            }
        }

        // on icon selection
        private void OnItemClicked(object sender, ImageSelectorEventArgs e)
        {
            // The selection is updated first so the handler reads the newly picked id in the event
            // args.
            selectItem(e.SelectedItem);
            triggerEvent(ButtonControlAction.IconSelected);
        }

        // edit
        private void buttonEdit_Click(object sender, System.EventArgs e)
        {
            triggerEvent(ButtonControlAction.EditButton);
        }

        // export
        private void buttonExport_Click(object sender, System.EventArgs e)
        {
            triggerEvent(ButtonControlAction.ExportButton);
        }


        /// <summary>
        /// Set image list and resource ids shown in the image selector
        /// </summary>
        public void SetImageList(ImageList imageList, ArrayList resourceIds)
        {
            m_imageList = imageList;
            m_resourceIds = resourceIds;
            imageSelectorScroll.ImageList = m_imageList;
        }

        /// <summary>
        /// Set current macro and select its image
        /// </summary>
        public void SetCurrent(CustomizationSection resolver, Object macro, String resourceIdSmall, String resourceIdLarge)
        {
            // initialize image set in cause if it wasn't initialized
            MainForm.mainTab.InitializeButtonControlImages();

            // The id matching the current size preference (MainForm.IsUsingSmallImage) is tried
            // first, then the other size. Example: when using small images and resourceIdSmall is
            // not found, resourceIdLarge is tried; if neither is found, clearItem leaves nothing
            // selected.
            m_macro = macro;
            m_resolver = resolver;

            if (!SetCurrent(resolver, 
                MainForm.IsUsingSmallImage ? resourceIdSmall : resourceIdLarge))
            {
                // Set it since it was not there
                SetCurrent(resolver,
                    MainForm.IsUsingSmallImage ? resourceIdLarge : resourceIdSmall);
            }
        }

        /// <summary>
        /// Looks for the exact id first, then for the name returned by MainForm.decoratedName when
        /// a resolver is given. If both are absent, it clears the selection and returns false.
        /// </summary>
        public bool SetCurrent(CustomizationSection resolver, string resourceId)
        {
            // initialize image set in cause if it wasn't initialized
            MainForm.mainTab.InitializeButtonControlImages();

            int selectedIndex = m_resourceIds.IndexOf(resourceId);
            if (-1 < selectedIndex)
            {
                selectItem(selectedIndex);
                return true;
            }

            if (resolver != null)
            {
                selectedIndex = m_resourceIds.IndexOf(
                    MainForm.decoratedName(resourceId, resolver));
                if (-1 < selectedIndex)
                {
                    selectItem(selectedIndex);
                    return true;
                }
            }
            clearItem();

            return false;
        }

        /// <summary>
        /// Selects the path and raises IconSelected only if it is already among the resource ids.
        /// Otherwise the current selection is kept and no event fires.
        /// </summary>
        public void SetNewImage(string path)
        {
            int selectedIndex = m_resourceIds.IndexOf(path);
            if (-1 < selectedIndex)
            {
                selectItem(selectedIndex);
                triggerEvent(ButtonControlAction.IconSelected);
            }
        }
        //get selected size values
        public bool Small
        { 
            get
            {
                // Same rule triggerEvent uses: "Both" implies small.
                return (radioButtonSmall.Checked || radioButtonBoth.Checked);
            }
        }
        public bool Large
        { 
            get
            {
                return (radioButtonLarge.Checked || radioButtonBoth.Checked);
            }
        }

        /// <summary>
        /// Can override the enabled state that selectItem and clearItem set, until the next
        /// selection change.
        /// </summary>
        public void enableEditButton(bool enable)
        {
            buttonEdit.Enabled = enable;
        }

        #region member variables

        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.RadioButton radioButtonLarge;
        private System.Windows.Forms.RadioButton radioButtonSmall;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.ComponentModel.IContainer components;

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private ImageSelectorScroll imageSelectorScroll;
    }
}
