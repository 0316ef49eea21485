/*
 * Shows the images held by each loaded customization document in a dialog, lets the user import,
 * export and delete them, and applies the staged changes when OK is pressed. For each document, a
 * PerDocData object copies the loose-image cache and the packaged-image table into its own
 * hashtables, so imports and deletions edit only that sandbox copy. InitCombo builds these objects
 * and binds them to the combo box. Choosing an entry sets the active document, and Populate then
 * rebuilds the list view from both tables. Import and delete write CachedImage entries marked
 * Create or Remove into the sandbox, and buttonOK_Click calls SyncLooseImageCache on every
 * document to push those marks into the real cache, the bitmap cache and the macro image
 * references, while Cancel closes without that step.
 */
namespace Autodesk.AutoCAD.Customization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Autodesk.Windows.Forms;

    using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;


    /// <summary>
    /// Keeps one PerDocData for each document in the combo box's data table; _activeDocument is the
    /// one whose images are listed and edited.
    /// </summary>
    class ImageManager : Form
    {
        #region Embedded Classes

        /// <summary>
        /// Holds the working state for one document; both tables are shallow copies taken at
        /// construction, so adding or replacing keys here does not change the document's own cache
        /// until SyncLooseImageCache runs.
        /// </summary>
        class PerDocData
        {
            public PerDocData(Document doc)
            {
                // Every property dereferences Document, so a null document is rejected here rather
                // than failing later.
                if (doc ==null)
                    throw new ArgumentNullException();
                this.Document = doc;
                // The copy holds the same CachedImage objects as the real cache, so only key
                // assignments are isolated; the import and delete handlers therefore always store
                // new CachedImage objects instead of editing existing ones.
                this.LooseImagesSandbox = new Hashtable(doc.CUIFile.GetCUI().LooseImageCache);
                // Nothing in this file writes to this table; ContainsImage and Populate only read
                // it.
                this.PackageImages = new Hashtable(doc.CUIFile.GetCUI().PackagedImages);
            }

            public Document Document { get; private set; }
            public Hashtable LooseImagesSandbox { get; private set; }
            public Hashtable PackageImages { get; private set; }
            /// <summary>
            /// Text shown in the combo box, built from a localized format string with the menu
            /// group name as argument 0 and the file name as argument 1.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    String fileName = Path.GetFileName(this.Document.Filename);
                    String groupName = this.Document.CUIFile.MenuGroup.Name;
                    return
                        string.Format(
                            LocalAPIResources.GetString("IM_COMBO_ITEM_NAME"), groupName, fileName);
                }
            }

            /// <summary>
            /// The enterprise document counts as read-only whatever its file attributes are;
            /// otherwise the file's read-only flag decides. The Import and Delete buttons are
            /// enabled from this value.
            /// </summary>
            public bool ReadOnly
            {
                get
                {
                    if (this.Document == Document.EnterpriseCUIDoc)
                        return true;

                    return new FileInfo(this.Document.Filename).IsReadOnly;
                }
            }
            /// <summary>
            /// Selects which tables ContainsImage searches: Package only the packaged images, Cache
            /// only the sandbox, Both each of them.
            /// </summary>
            public enum ImageType
            {
                Package,
                Cache,
                Both
            }

            /// <summary>
            /// Returns false for a null or empty name. The sandbox lookup is a Hashtable key match,
            /// while packaged names are scanned one by one and compared ignoring case. Sandbox
            /// entries marked Remove still count as present, so a name deleted in this session
            /// still blocks an import under that name.
            /// </summary>
            public bool ContainsImage(string image, ImageType t)
            {
                if (string.IsNullOrEmpty(image))
                    return false;
                // Search sandbox
                if (t != ImageType.Package)
                {
                    if (this.LooseImagesSandbox.ContainsKey(image))
                        return true;
                }
                // Search Package files.
                if (t != ImageType.Cache)
                {
                    if (PackageImages != null)
                    {
                        foreach (MenuPackage.ImageInfo info in this.PackageImages.Values)
                        {
                            if (string.Compare(info.Name, image, StringComparison.OrdinalIgnoreCase) == 0)
                                return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Strips any directory with FileInfo.Name, so a path ending in a.bmp matches macros
            /// whose SmallImage or LargeImage is a.bmp, ignoring case. Only the first macro group
            /// is searched. The result is null only for a null or empty name; otherwise it is a
            /// list that may be empty.
            /// </summary>
            public ArrayList GetReferencedMacrosForImage(string image)
            {
                if (string.IsNullOrEmpty(image))
                    return null;

                FileInfo imageFileInfo = new FileInfo(image);
                image = imageFileInfo.Name;

                ArrayList retval = new ArrayList();

                foreach (MenuMacro macroItem in this.Document.CUIFile.MenuGroup.MacroGroups[0].MenuMacros)
                {
                    if (string.Compare(image, macroItem.macro.SmallImage, StringComparison.OrdinalIgnoreCase) == 0
                        || string.Compare(image, macroItem.macro.LargeImage, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        retval.Add(macroItem);
                    }
                }
                return retval;
            }

            /// <summary>
            /// Merges the sandbox into the real cache: an existing key gets its Action overwritten
            /// when it differs, and a missing key gets the sandbox object inserted. The Remove or
            /// Create step then runs for every sandbox entry, including entries that already
            /// matched the real cache. The dirty flag, rebuild request and image-list refresh
            /// happen only when the cache table itself changed.
            /// </summary>
            internal void SyncLooseImageCache()
            {
                Hashtable actualCache = this.Document.CUIFile.GetCUI().LooseImageCache;
                Hashtable sandboxCache = this.LooseImagesSandbox;

                bool IsModified = false;

                foreach (string key in sandboxCache.Keys)
                {
                    CustWrap.CachedImage sandbox_item = sandboxCache[key] as CustWrap.CachedImage;
                    if (actualCache.ContainsKey(key))
                    {
                        CustWrap.CachedImage cache_item = actualCache[key] as CustWrap.CachedImage;
                        // Only the Action is copied onto the existing entry; its name, path and
                        // bitmap stay as they were.
                        if (cache_item.Action != sandbox_item.Action)
                        {
                            IsModified = true;
                            cache_item.Action = sandbox_item.Action;
                        }
                    }
                    else
                    {
                        IsModified = true;
                        actualCache[key] = sandbox_item;
                    }

                    if (sandbox_item.Action == CustWrap.CachedImage.ActionType.Remove)
                    {
                        // Each macro's image slots are checked separately, so a macro that uses
                        // the image only as its large image keeps its small image.
                        ArrayList macros = GetReferencedMacrosForImage(key);
                        if (macros != null)
                        {
                            foreach (MenuMacro macroItem in macros)
                            {
                                if (string.Compare(macroItem.macro.SmallImage, key, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    macroItem.macro.SmallImage = null;
                                }
                                if (string.Compare(macroItem.macro.LargeImage, key, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    macroItem.macro.LargeImage = null;
                                }
                            }
                        }
                        // The bitmap is dropped from the shared bitmap cache only when an image
                        // with this id is present.
                        if (BitmapCache.HasResourceId(key))
                        {
                            BitmapCache.RemoveImage(key);
                        }
                    }
                    else if (sandbox_item.Action == CustWrap.CachedImage.ActionType.Create)
                    {
                        // A bitmap held by the entry is preferred; otherwise the file at PathName
                        // is loaded. A load failure is swallowed, so an unreadable file leaves
                        // only that image out of the bitmap cache.
                        if (!BitmapCache.HasResourceId(key))
                        {
                            Bitmap bitmap = sandbox_item.Bitmap;
                            if (bitmap == null)
                            {
                                try
                                {
                                    bitmap = new Bitmap(sandbox_item.PathName);
                                }
                                catch (Exception)
                                {
                                    bitmap = null;
                                }
                            }
                            if (bitmap != null)
                                BitmapCache.AddImage(bitmap, key);
                        }
                    }
                }

                // IsModified is set only by changes to the cache table, not by the bitmap or macro
                // steps above.
                if (IsModified)
                {
                    this.Document.CUIFile.SetHeaderSectionIsModified();
                    this.Document.CUIFile.SetMNRRebuildRequired();

                    // Passes the updated image list and resource ids to the button control so its
                    // images match the new cache.
                    ButtonControl.Instance.SetImageList(BitmapCache.ImageList, BitmapCache.ResourceIds);
                }
            }
        }

        #endregion

        #region Member Variables

        // Component Designer
        private IContainer components = null;
        private SeparatorComboBox _comboBoxMenus;
        private ListView _imageListView;
        private ColumnHeader _columnIcons;
        private ColumnHeader _columnDimension;
        private ColumnHeader _columnName;
        private ColumnHeader _columnReference;
        private Button _buttonImport;
        private Button _buttonExport;
        private Button _buttonDelete;
        private Button _buttonHelp;
        private Button _buttonCancel;
        private Button _buttonOK;
        private ContextMenuStrip _contextMenu;
        private ToolStripMenuItem _exportToolStripMenuItem;
        private ToolStripMenuItem _deleteToolStripMenuItem;
        private GroupBox _groupPreview;
        /// <summary>
        /// The PerDocData of the selected combo entry; null until ImageListView_HandleCUIChange
        /// assigns it from the bound row.
        /// </summary>
        PerDocData _activeDocument ;

        #endregion


        #region Constructor, Destructor

        /// <summary>
        /// InitializeComponent creates the controls and wires SelectedIndexChanged before InitCombo
        /// runs, so the binding and selection done in InitCombo reach ImageListView_HandleCUIChange
        /// and fill the list.
        /// </summary>
        public ImageManager(Document docToDisplay)
        {
            InitializeComponent();
            _imageListView.EnableAutoScaleColumnHeader(this);
            InitCombo(docToDisplay);
        }

        #endregion

        #region Overridden Methods & Properties
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            this.OnScaleControl(factor);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageManager));
            this._imageListView = new System.Windows.Forms.ListView();
            this._columnIcons = new System.Windows.Forms.ColumnHeader();
            this._columnName = new System.Windows.Forms.ColumnHeader();
            this._columnDimension = new System.Windows.Forms.ColumnHeader();
            this._columnReference = new System.Windows.Forms.ColumnHeader();
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._buttonImport = new System.Windows.Forms.Button();
            this._buttonExport = new System.Windows.Forms.Button();
            this._buttonDelete = new System.Windows.Forms.Button();
            this._buttonHelp = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._comboBoxMenus = new Autodesk.AutoCAD.Customization.SeparatorComboBox();
            this._groupPreview = new System.Windows.Forms.GroupBox();
            this._contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _imageListView
            // 
            this._imageListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._imageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnIcons,
            this._columnName,
            this._columnDimension,
            this._columnReference});
            this._imageListView.ContextMenuStrip = this._contextMenu;
            this._imageListView.FullRowSelect = true;
            this._imageListView.HideSelection = false;
            this._imageListView.Location = new System.Drawing.Point(13, 41);
            this._imageListView.Name = "_imageListView";
            this._imageListView.Size = new System.Drawing.Size(457, 265);
            this._imageListView.ListViewItemSorter = new ListItemComparer();
            this._imageListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._imageListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.imageListView_HandleColumnClick);
            this._imageListView.TabIndex = 2;
            this._imageListView.ShowItemToolTips = true;
            this._imageListView.UseCompatibleStateImageBehavior = false;
            this._imageListView.View = System.Windows.Forms.View.Details;
            this._imageListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.imageListView_HandleListViewItemSelectionChanged);
            // 
            // _columnIcons
            // 
            this._columnIcons.Text = "";
            this._columnIcons.Width = 25;
            // 
            // _columnName
            // 
            this._columnName.Text = LocalResources.GetString("IM_LV_Col_Name");
            this._columnName.Width = 140;
            // 
            // _columnDimension
            // 
            this._columnDimension.Text = LocalResources.GetString("IM_LV_Col_Dimensions");
            this._columnDimension.Width = 70;
            // 
            // _columnReference
            // 
            this._columnReference.Text = LocalResources.GetString("IM_LV_Col_ReferencedBy");
            this._columnReference.Width = 200;
            // 
            // _contextMenu
            // 
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._exportToolStripMenuItem,
            this._deleteToolStripMenuItem});
            this._contextMenu.Name = "_contextMenu";
            this._contextMenu.Size = new System.Drawing.Size(117, 48);
            // 
            // _exportToolStripMenuItem
            // 
            this._exportToolStripMenuItem.Name = "_exportToolStripMenuItem";
            this._exportToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._exportToolStripMenuItem.Text = LocalResources.GetString("IM_Export");
            this._exportToolStripMenuItem.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // _deleteToolStripMenuItem
            // 
            this._deleteToolStripMenuItem.Name = "_deleteToolStripMenuItem";
            this._deleteToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._deleteToolStripMenuItem.Text = LocalResources.GetString("IM_Delete");
            this._deleteToolStripMenuItem.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // _buttonImport
            // 
            this._buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonImport.Location = new System.Drawing.Point(476, 12);
            this._buttonImport.Name = "_buttonImport";
            this._buttonImport.Size = new System.Drawing.Size(75, 26);
            this._buttonImport.TabIndex = 3;
            this._buttonImport.Text = LocalResources.GetString("IM_Import");
            this._buttonImport.UseVisualStyleBackColor = true;
            this._buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // _buttonExport
            // 
            this._buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonExport.Location = new System.Drawing.Point(476, 44);
            this._buttonExport.Name = "_buttonExport";
            this._buttonExport.Size = new System.Drawing.Size(75, 26);
            this._buttonExport.TabIndex = 4;
            this._buttonExport.Text = LocalResources.GetString("IM_Export");
            this._buttonExport.UseVisualStyleBackColor = true;
            this._buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // _buttonDelete
            // 
            this._buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonDelete.Location = new System.Drawing.Point(476, 76);
            this._buttonDelete.Name = "_buttonDelete";
            this._buttonDelete.Size = new System.Drawing.Size(75, 26);
            this._buttonDelete.TabIndex = 5;
            this._buttonDelete.Text = LocalResources.GetString("IM_Delete");
            this._buttonDelete.UseVisualStyleBackColor = true;
            this._buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // _buttonHelp
            // 
            this._buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonHelp.Location = new System.Drawing.Point(476, 312);
            this._buttonHelp.Name = "_buttonHelp";
            this._buttonHelp.Size = new System.Drawing.Size(75, 26);
            this._buttonHelp.TabIndex = 8;
            this._buttonHelp.Text = LocalResources.GetString("IM_Help");
            this._buttonHelp.UseVisualStyleBackColor = true;
            this._buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.Location = new System.Drawing.Point(395, 312);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 26);
            this._buttonCancel.TabIndex = 7;
            this._buttonCancel.Text = LocalResources.GetString("IM_Cancel");
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // _buttonOK
            // 
            this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOK.Location = new System.Drawing.Point(314, 312);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 26);
            this._buttonOK.TabIndex = 6;
            this._buttonOK.Text = LocalResources.GetString("IM_OK");
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // _comboBoxMenus
            // 
            this._comboBoxMenus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._comboBoxMenus.FormattingEnabled = true;
            this._comboBoxMenus.Location = new System.Drawing.Point(13, 12);
            this._comboBoxMenus.Name = "_comboBoxMenus";
            this._comboBoxMenus.Size = new System.Drawing.Size(457, 21);
            this._comboBoxMenus.TabIndex = 1;
            this._comboBoxMenus.SelectedIndexChanged += new System.EventHandler(this.ImageListView_HandleCUIChange);
            // 
            // _groupPreview
            // 
            this._groupPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._groupPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._groupPreview.Location = new System.Drawing.Point(476, 109);
            this._groupPreview.Name = "_groupPreview";
            this._groupPreview.Size = new System.Drawing.Size(75, 89);
            this._groupPreview.TabIndex = 9;
            this._groupPreview.TabStop = false;
            this._groupPreview.Text = LocalResources.GetString("IM_Preview");
            // 
            // ImageManager
            // 
            this.ClientSize = new System.Drawing.Size(563, 347);
            this.Controls.Add(this._comboBoxMenus);
            this.Controls.Add(this._buttonDelete);
            this.Controls.Add(this._buttonOK);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonHelp);
            this.Controls.Add(this._buttonExport);
            this.Controls.Add(this._buttonImport);
            this.Controls.Add(this._imageListView);
            this.Controls.Add(this._groupPreview);
            this.Icon = global::Autodesk.AutoCAD.Customization.MainForm.mainTab.Icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(579, 383);
            this.Name = "ImageManager";
            this.Text = LocalResources.GetString("IM_Form_Name");
            this.EnableDefaultAutoScale(System.Windows.Forms.AutoScaleMode.Dpi, true);
            this._contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// A null argument falls back to the main customization document. The main document is
        /// inserted at index 0 and the rest follow in Document.Documents order, so the main
        /// document is the first entry whenever it is in that collection.
        /// </summary>
        private void InitCombo(Document docToDisplay)
        {
            // Default to currently loaded cui document
            if (docToDisplay == null)
                docToDisplay = Document.MainCuiDoc;

             // Create document list
            string currName = Path.GetFileName(docToDisplay.Filename);

            ArrayList documents = new ArrayList();

            foreach(Document doc in Document.Documents)
            {
                if (ReferenceEquals(Document.MainCuiDoc, doc))
                {
                    documents.Insert(0, new PerDocData(doc));
                }
                else
                {
                    documents.Add(new PerDocData(doc));
                }
            }

            // With no documents the method returns before binding, and the combo box stays empty.
            if (documents.Count == 0)
            {
                return ;
            }else
            {
                // Cleared so the selection handler sets the active document from whichever row
                // ends up selected.
                _activeDocument = null;
            }

            // Column 0 holds the display text and column 1 holds the PerDocData object itself;
            // other handlers read it back through ItemArray[1].
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(new DataColumn("Display", typeof(string)));
            dataTable.Columns.Add(new DataColumn("PerDocData", typeof(PerDocData)));
            int rowIndex=0;
            foreach(PerDocData doc in documents)
            {
                dataTable.Rows.Add(dataTable.NewRow());
                dataTable.Rows[rowIndex][0] = doc.DisplayName;
                dataTable.Rows[rowIndex][1] = doc;
                ++rowIndex;
            }

            _comboBoxMenus.DataSource = dataTable;
            _comboBoxMenus.DisplayMember = "Display";
            _comboBoxMenus.ValueMember = "PerDocData";
            
            bool isSelected = false;
            // Once bound to a DataTable, the combo's items are DataRowView objects. The match
            // compares Document references, not file names.
            foreach (DataRowView rowView in _comboBoxMenus.Items)
            {
                if (ReferenceEquals(((PerDocData)rowView.Row.ItemArray[1]).Document, docToDisplay))
                {
                    isSelected = true;
                    _comboBoxMenus.SelectedItem = rowView;
                    break;
                }
                
            }
            // When the requested document is not in the list, the first row is selected, which is
            // the main document when it is present.
            if (!isSelected)
                _comboBoxMenus.SelectedIndex = 0;
        }
        /// <summary>
        /// Ignores any selection that is not a DataRowView, such as null, and keeps the previous
        /// active document.
        /// </summary>
        private void ImageListView_HandleCUIChange(object sender, EventArgs e)
        {
            DataRowView rowView = this._comboBoxMenus.SelectedItem as DataRowView;
            if (rowView == null)
                return ;

            _activeDocument = rowView.Row.ItemArray[1] as PerDocData;

            Populate(this._activeDocument);
        }

        /// <summary>
        /// Rebuilds the icons and rows in two passes. The first pass builds an ImageList keyed by
        /// image name from the packaged images, then handles the sandbox: entries marked Remove
        /// take their key out of the ImageList, and the others are loaded and appended to items.
        /// The second pass adds one row per name. For example, if the package holds Open.bmp and
        /// the sandbox marks Open.bmp for removal, its icon is removed and its row is skipped.
        /// </summary>
        private void Populate(PerDocData doc)
        {
            if (doc == null)
                return ;

            // Clear and disable butons
            _buttonDelete.Enabled = false ;
            _buttonExport.Enabled = false;
            _buttonImport.Enabled = !_activeDocument.ReadOnly ;

            // Clear ListView and Preview
            _imageListView.Items.Clear();
            _groupPreview.BackgroundImage = null;

            ArrayList items = new ArrayList(doc.PackageImages.Values);


            if (items == null)
                items = new ArrayList();

            ImageList imageList = new ImageList();
            // The ImageList size is scaled by the form's absolute scale factor, and each icon goes
            // through MakeTransparentBitmapCopy at that size.
            imageList.Scale(this.GetAbsoluteScaleFactor());

            foreach(MenuPackage.ImageInfo item in items)
            {
                // Packaged images without a bitmap get no icon but still get a row in the second
                // pass.
                if (item.Bitmap != null)
                {
                    Bitmap transparentImage = BitmapManipulator.MakeTransparentBitmapCopy(item.Bitmap, imageList.ImageSize);
                    imageList.Images.Add(item.Name, transparentImage);
                }
            }

            foreach (CustWrap.CachedImage item in doc.LooseImagesSandbox.Values)
            {
                if (item.Action == CustWrap.CachedImage.ActionType.Remove)
                {
                    imageList.Images.RemoveByKey(item.Name);
                }
                else
                {
                    // The shared bitmap cache is tried first and the file at PathName second. If
                    // the file cannot be loaded, the image is skipped and gets no row, because it
                    // is never added to items.
                    Bitmap cacheImage = BitmapCache.GetImage(item.Name, true, true);
                    if (cacheImage == null)
                    {
                        try
                        {
                            cacheImage = new Bitmap(item.PathName);
                        }
                        catch (Exception)
                        {
                            cacheImage = null;
                            continue;
                        }
                    }
                    Bitmap transparentImage = BitmapManipulator.MakeTransparentBitmapCopy(cacheImage, imageList.ImageSize);
                    imageList.Images.Add(item.Name, transparentImage);
                    // The ImageInfo keeps the original bitmap rather than the resized copy, so the
                    // preview and export use its full size.
                    items.Add(new MenuPackage.ImageInfo(item.Name, cacheImage));
                }
            }
            
            _imageListView.SmallImageList = imageList;

            foreach(MenuPackage.ImageInfo item in items)
            {
                // Entries marked Remove stay in the sandbox until OK is pressed but disappear from
                // the list at once.
                if (doc.LooseImagesSandbox.ContainsKey(item.Name))
                {
                    if (((CustWrap.CachedImage)doc.LooseImagesSandbox[item.Name]).Action == CustWrap.CachedImage.ActionType.Remove)
                    {
                        continue ;
                    }
                }
                
                bool redundancy = false;

                // Compares each name with every row already added, ignoring case, so the first
                // occurrence in items wins. Packaged images come before sandbox images there, so a
                // packaged image hides a sandbox image with the same name.
                foreach(ListViewItem alreadyInList in _imageListView.Items)
                {
                    if (string.Compare(((MenuPackage.ImageInfo)alreadyInList.Tag).Name, item.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        redundancy = true;
                }

                if (!redundancy)
                {
                    // Built as a comma-separated list of the referencing macro names, for example
                    // Line, Circle.
                    string references = string.Empty;
                
                    ArrayList referencedMacros = doc.GetReferencedMacrosForImage(item.Name);
                    if (referencedMacros != null && referencedMacros.Count > 0)
                    {
                        foreach(MenuMacro macroItem in referencedMacros)
                        {
                            references = string.IsNullOrEmpty(references) ? macroItem.macro.Name : references + ", " + macroItem.macro.Name;
                        }
                    }

                    // The first column's text is empty because that column shows the icon, found
                    // in SmallImageList by the image key item.Name; the Tag holds the ImageInfo
                    // that selection, export, delete and sorting read back.
                    ListViewItem addMe = new ListViewItem(new string[]{"", item.Name, item.Dimension, references}, item.Name );
                    addMe.Tag = item;
                    _imageListView.Items.Add(addMe);
                }
            }
            _imageListView.Focus();
        }

        /// <summary>
        /// Resets the preview and buttons on every selection event, then enables them again for the
        /// item passed in. The preview is the bitmap resized to its own size multiplied by the
        /// form's scale factor.
        /// </summary>
        private void imageListView_HandleListViewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            _groupPreview.BackgroundImage = null;
            _buttonDelete.Enabled = false;
            _buttonExport.Enabled = false;
            _buttonImport.Enabled = !_activeDocument.ReadOnly;

            if (e.Item == null)
                return ;

            if (e.Item.Tag == null)
                return ;

            MenuPackage.ImageInfo info = e.Item.Tag as MenuPackage.ImageInfo;

            if (info == null)
                return ;

            if (info.Bitmap != null)
                _groupPreview.BackgroundImage = BitmapManipulator.MakeTransparentBitmapCopy(info.Bitmap, this.GetAbsoluteScaleFactor().Scale(info.Bitmap.Size));

            _buttonDelete.Enabled = !_activeDocument.ReadOnly;
            _buttonExport.Enabled = true;
        }

        /// <summary>
        /// Syncs every document in the combo box, not only the active one, so edits made under any
        /// entry are applied.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            foreach (DataRowView rowView in _comboBoxMenus.Items)
            {
                ((PerDocData)rowView.Row.ItemArray[1]).SyncLooseImageCache();
            }

            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the help topic named by the localized IM_HELPTOPIC resource.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            string helpName = LocalAPIResources.GetString("IM_HELPTOPIC");
            AcadApp.InvokeHelp(null, helpName);
        }

        /// <summary>
        /// Accepts several files. Only existing files with a .bmp extension are staged; other
        /// selected files are passed over without a message.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();

            // Set the properties of the dialog.
            openDialog.Title = LocalAPIResources.GetString("IM_DLG_ImortImage_Title");
            openDialog.Filter = "Images(*.bmp,*.png)|*.bmp;*.png";
            openDialog.Multiselect = true;
            openDialog.RestoreDirectory = true;
            openDialog.InitialDirectory = Autodesk.AutoCAD.Internal.Utils.IconFilePath();

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in openDialog.FileNames)
                {
                    FileInfo currFileInfo = new FileInfo(fileName);

                    if (currFileInfo.Exists && string.Compare(currFileInfo.Extension,".bmp",StringComparison.OrdinalIgnoreCase)==0)
                    {
                        string image_name = currFileInfo.Name;

                        // A name clash is checked against both the sandbox and the packaged
                        // images. Cancel skips this file, 1001 picks a new name, and any other
                        // result keeps the name, so the new entry replaces the sandbox entry with
                        // that key.
                        if (_activeDocument.ContainsImage(image_name, PerDocData.ImageType.Both))
                        {
                            Dictionary<string, string> variables = new Dictionary<string, string>();
                            variables.Add("ImageName", image_name);

                            int result = Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), "CUI.ImageNameAlreadyExist", variables).Show(this.Handle);

                            if (result == (int)DialogResult.Cancel)
                                continue;

                            if (result == 1001) // Rename
                            {
                                // The first candidate is the localized copy-of format applied to
                                // the name. While that name is taken, a new name is built from the
                                // first candidate's base name and a counter 1, 2, 3 and so on, and
                                // the original extension is added back. Each retry starts again
                                // from the first candidate, not from the previous retry.
                                string copyName = string.Format(LocalAPIResources.GetString("TV_CopyOf"), image_name);
                                string copyPath = copyName;
                                int copyNumber = 1;
                                while (_activeDocument.ContainsImage(copyName, PerDocData.ImageType.Both))
                                {
                                    FileInfo copyFileInfo = new FileInfo(copyPath);
                                    string copyExtension = copyFileInfo.Extension;
                                    copyName = string.Format(LocalAPIResources.GetString("IM_Import_DupName_Format"), copyFileInfo.Name.Replace(copyFileInfo.Extension, ""), copyNumber++.ToString());
                                    copyName += copyExtension;
                                }
                                image_name = copyName;

                            }
                        }
                        // Only the full path is stored; Populate and SyncLooseImageCache load the
                        // bitmap from it later.
                        CustWrap.CachedImage image = new CustWrap.CachedImage(image_name, currFileInfo.FullName, CustWrap.CachedImage.ActionType.Create);
                        _activeDocument.LooseImagesSandbox[image_name] = image;
                    }
                }
                // The list is rebuilt once, after all chosen files are staged.
                this.Populate(_activeDocument);
            }
        }

        /// <summary>
        /// Saves each selected row's bitmap into the chosen folder under its image name. An
        /// existing read-only file is reported and skipped, while an ExternalException stops the
        /// remaining exports and shows its message.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection itemList = _imageListView.SelectedItems;
            if (itemList == null || itemList.Count == 0)
                return;

            FolderBrowserDialog fileDialog = new FolderBrowserDialog();
            // The initial path gets a trailing separator appended before the dialog opens.
            fileDialog.SelectedPath = Autodesk.AutoCAD.Internal.Utils.IconFilePath() + Path.DirectorySeparatorChar;
            fileDialog.Description = LocalAPIResources.GetString("IM_EXPORT_FOLDERDLG_Description");

            if (DialogResult.OK == fileDialog.ShowDialog())
            {
                DirectoryInfo dirInfo = new DirectoryInfo(fileDialog.SelectedPath);
                try
                {
                    foreach(ListViewItem item in itemList)
                    {
                        MenuPackage.ImageInfo imageInfo = item.Tag as MenuPackage.ImageInfo;
                        FileInfo exportFile = new FileInfo(Path.Combine(dirInfo.FullName, imageInfo.Name));
                        if (exportFile.Exists && exportFile.IsReadOnly)
                        {
                            MainForm.ShowAlert(String.Format(LocalAPIResources.GetString("DLG_Alert_Cannot_Save_ReadOnly"), exportFile.Name));
                        }
                        else
                        {
                            new Bitmap((item.Tag as MenuPackage.ImageInfo).Bitmap).Save(exportFile.FullName);
                        }
                    }
                }
                 catch (System.Runtime.InteropServices.ExternalException ex)
                {
                    MainForm.ShowAlert(ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows a confirmation dialog for each selected row, using the referenced-image dialog
        /// when any macro uses the image.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (_activeDocument.ReadOnly)
                return ;

            ListView.SelectedListViewItemCollection itemList = _imageListView.SelectedItems;
            if (itemList == null || itemList.Count == 0)
                return;

            if (_activeDocument == null)
                return;

            foreach(ListViewItem item in itemList)
            {
                MenuPackage.ImageInfo currImage = item.Tag as MenuPackage.ImageInfo;
                ArrayList macros = _activeDocument.GetReferencedMacrosForImage(currImage.Name);
                Autodesk.Windows.TaskDialog taskDialog = null;
                Dictionary<string,string> vars = new Dictionary<string,string>() ;
                vars.Add("ImageName", currImage.Name);

                int result = -1;
                if (macros == null || macros.Count== 0)
                {
                    // No macros referencing this button
                    taskDialog = Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), "CUI.DeleteUnreferencedImage", vars);
                }
                else
                {
                    string macro_list = string.Empty;
                    int i = 0;
                    foreach (MenuMacro macroItem in macros)
                    {
                        // Lists at most four macro names. With five or more macros, the fifth line
                        // is the localized etc text and the loop stops, because i reaches 5.
                        macro_list = (i++ < 4) ? string.Format("{0}\r\n  -  {1}", macro_list, macroItem.macro.Name) : string.Format("{0}\r\n  -  {1}", macro_list, LocalAPIResources.GetString("IM_ETC")) ;
                        if (i >= 5)
                            break;
                    }
                    
                    vars.Add("CommandList", macro_list);
                    taskDialog = Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), "CUI.DeleteReferencedImage", vars);
                }
                
                result = taskDialog.Show(this.Handle);
                
               if (result != (int)DialogResult.Cancel)
               {
                    // Only result 1001 stages the removal; any other result that is not Cancel
                    // just rebuilds the list.
                    if (result == 1001)
                    {
                        // Add image to LooseImageCache and mark for removal.  Leave it in loose image cache because
                        // the count of loose images is no longer accessible and we may need to
                        // remark this image for creation.
                        if (_activeDocument.LooseImagesSandbox.ContainsKey(currImage.Name))
                        {
                            // The new Remove entry keeps the existing entry's image source, its
                            // bitmap when it has one and otherwise its path.
                            CustWrap.CachedImage existing = (CustWrap.CachedImage)_activeDocument.LooseImagesSandbox[currImage.Name];
                            _activeDocument.LooseImagesSandbox[currImage.Name] = existing.Bitmap != null
                                ? new CustWrap.CachedImage(currImage.Name, existing.Bitmap, CustWrap.CachedImage.ActionType.Remove)
                                : new CustWrap.CachedImage(currImage.Name, existing.PathName, CustWrap.CachedImage.ActionType.Remove);
                        }
                        else
                        {
                            // For a packaged image or an image not yet in the sandbox, the Remove
                            // entry takes the row's bitmap.
                            _activeDocument.LooseImagesSandbox[currImage.Name] = new CustWrap.CachedImage(currImage.Name, currImage.Bitmap, CustWrap.CachedImage.ActionType.Remove);
                        }
                    }
                    Populate(_activeDocument);
               }
            }
        }

        /// <summary>
        /// Column 1 sorts by name, 2 by dimension, 3 by reference, and the icon column falls back
        /// to name. Clicking the current sort column flips the order, while a different column
        /// keeps it. For example, after sorting by name ascending, clicking Name gives descending,
        /// and clicking Dimension next sorts by dimension still descending.
        /// </summary>
        private void imageListView_HandleColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListItemComparer comparer = this._imageListView.ListViewItemSorter as ListItemComparer;
            if (comparer == null)
                return ;

            ListItemComparer.SortBy oldTag = comparer.SortTag;

            switch(e.Column)
            {
                case 1:
                    comparer.SortTag = ListItemComparer.SortBy.Name;
                    break;
                case 2:
                    comparer.SortTag = ListItemComparer.SortBy.Dimension;
                    break;
                case 3:
                    comparer.SortTag = ListItemComparer.SortBy.Reference;
                    break;
                default:
                    comparer.SortTag = ListItemComparer.SortBy.Name;
                    break;
            }

            bool sameSortTag = oldTag == comparer.SortTag;

            switch(this._imageListView.Sorting)
            {
                case SortOrder.Ascending:
                    if (sameSortTag)
                        this._imageListView.Sorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                   if (sameSortTag)
                       this._imageListView.Sorting = SortOrder.Ascending;
                    break;            
            }

            // The comparer applies the order itself, so it has to get the new value before Sort
            // runs.
            comparer.Order = this._imageListView.Sorting;
            this._imageListView.Sort();
        }

        /// <summary>
        /// Orders rows by the text of sub-item 1 for name or sub-item 3 for references, ignoring
        /// case, or by the bitmap size in the ImageInfo tag for dimension. A null item sorts before
        /// a non-null one, and objects that are not ListViewItems compare equal.
        /// </summary>
        class ListItemComparer : IComparer
        {
            public enum SortBy
            {
                Name,
                Dimension,
                Reference
            }

            public ListItemComparer()
            {
                this.SortTag = SortBy.Name;
            }
            public int Compare(object x, object y)
            {
                if (x == null && y == null)
                    return 0;

                if (x == null || y == null)
                {
                    if (x != null)
                        return 1;
                    return -1;
                }

                if (x is ListViewItem && y is ListViewItem)
                {
                    int compareResult = 0;
                    ListViewItem listItemX = x as ListViewItem;
                    ListViewItem listItemY = y as ListViewItem;
                    
                    if (this.SortTag == SortBy.Name)
                    {
                        compareResult = string.Compare(listItemX.SubItems[1].Text, listItemY.SubItems[1].Text, System.StringComparison.OrdinalIgnoreCase);
                    }
                    else if (this.SortTag == SortBy.Dimension)
                    {
                        // A row without an ImageInfo tag sorts first. Width is compared before
                        // height, so 16x32 comes before 32x16, and if either bitmap is null the
                        // rows compare equal.
                        MenuPackage.ImageInfo imageInfoX = listItemX.Tag as MenuPackage.ImageInfo;
                        MenuPackage.ImageInfo imageInfoY = listItemY.Tag as MenuPackage.ImageInfo;
                        if (imageInfoX == null && imageInfoY == null)
                        {
                            compareResult = 0;
                        }
                        else if (imageInfoX == null || imageInfoY == null)
                        {
                            compareResult = (imageInfoX == null) ? -1 : 1;
                        }
                        else
                        {
                            Bitmap imageX = imageInfoX.Bitmap;
                            Bitmap imageY = imageInfoY.Bitmap;
                            if (imageX!= null && imageY != null)
                            {
                                if (imageX.Width > imageY.Width)
                                    compareResult = 1;
                                else if (imageX.Width < imageY.Width)
                                    compareResult = -1;
                                else if (imageX.Height > imageY.Height)
                                    compareResult = 1;
                                else if (imageX.Height < imageY.Height)
                                    compareResult = -1;
                                else
                                    compareResult = 0;
                            }
                        }
                    }
                    else if (this.SortTag == SortBy.Reference)
                    {
                        compareResult = string.Compare(listItemX.SubItems[3].Text, listItemY.SubItems[3].Text, System.StringComparison.OrdinalIgnoreCase);
                    }

                    // Descending order is produced by negating the ascending result.
                    return (this.Order == SortOrder.Ascending) ? compareResult : compareResult*-1 ;
                }

                return 0;
            }

            public SortBy SortTag { get; set; }

            public SortOrder Order { get; set; }
        }
    }
}
