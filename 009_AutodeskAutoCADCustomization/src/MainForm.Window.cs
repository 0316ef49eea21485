namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Data;
  using System.IO;
  using System.Windows.Forms;
  using acad = Autodesk.AutoCAD.ApplicationServices.Application;

  /// <summary>
  /// The window of MainForm: the customize page (the tree of the open files over the command list on the left; the
  /// workspace contents, the button image, the shortcut keys and the properties on the right) and the transfer page
  /// (two files side by side, nodes dragged from one to the other). OK and Apply save the changed files through
  /// Document; Cancel closes them unsaved.
  /// </summary>
  public partial class MainForm
  {
    private TabControl tabControl;
    private TabPage customizeTab;
    private TabPage transferTab;
    private CustomizeTreeView customizeTreeView;
    private CommandListControl commandListControl;
    private CollapsiblePanel workspacePanel;
    private WorkspaceTreeView workspaceTreeView;
    private CollapsiblePanel buttonPanel;
    private ButtonControl buttonControl;
    private CollapsiblePanel shortcutsPanel;
    private ShortcutsGroup shortcutsGroup;
    private CollapsiblePanel propertiesPanel;
    private PropertyControl propertyControl;
    private SplitContainer customizeSplit;
    private TransferTreeView leftTransferTreeView;
    private TransferTreeView rightTransferTreeView;
    private ToolbarForm toolbarPreview;
    private CUITreeNode mCurrentNode;
    private bool mButtonImagesLoaded;
    private readonly ArrayList mDelayedUnloads = new ArrayList();

    /// <summary>The tree nodes or command list entries last copied, for a paste.</summary>
    public ArrayList mCopiedItems = new ArrayList();

    private MainForm(bool quick)
    {
      mainTab = this;
      InitializeComponent();
      if (quick)
      {
        // QUICKCUI: only the tree of the open files and the command list
        tabControl.TabPages.Remove(transferTab);
        customizeSplit.Panel2Collapsed = true;
        Width = Width / 2;
      }
    }

    private void InitializeComponent()
    {
      tabControl = new TabControl { Dock = DockStyle.Fill, Name = "tabControl" };
      customizeTab = new TabPage(Texts.GetString("customizeTab.Text")) { Name = "customizeTab" };
      transferTab = new TabPage(Texts.GetString("transferTab.Text")) { Name = "transferTab" };
      tabControl.TabPages.AddRange(new[] { customizeTab, transferTab });
      tabControl.SelectedIndexChanged += (sender, e) => { if (SelectedTab == TabPageIndex.TransferTab) OpenTransferFiles(false); };

      // the customize page: the files and the commands on the left, the panes of the selection on the right
      customizeTreeView = new CustomizeTreeView { Dock = DockStyle.Fill, Name = "customizeTreeView" };
      commandListControl = new CommandListControl { Dock = DockStyle.Fill };
      workspaceTreeView = new WorkspaceTreeView { Dock = DockStyle.Fill, Name = "workspaceTreeView" };
      buttonControl = new ButtonControl { Dock = DockStyle.Fill, Name = "buttonControl" };
      shortcutsGroup = new ShortcutsGroup { Dock = DockStyle.Fill, Name = "shortcutsGroup" };
      propertyControl = new PropertyControl { Dock = DockStyle.Fill, Name = "propertyControl" };
      SplitContainer leftSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
      leftSplit.Panel1.Controls.Add(NewPanel("filesPanel", customizeTreeView, DockStyle.Fill, false));
      leftSplit.Panel2.Controls.Add(NewPanel("commandsPanel", commandListControl, DockStyle.Fill, false));
      propertiesPanel = NewPanel("propertiesPanel", propertyControl, DockStyle.Fill, false);
      shortcutsPanel = NewPanel("shortcutsPanel", shortcutsGroup, DockStyle.Top, true);
      buttonPanel = NewPanel("buttonPanel", buttonControl, DockStyle.Top, true);
      workspacePanel = NewPanel("workspacePanel", workspaceTreeView, DockStyle.Top, true);
      customizeSplit = new SplitContainer { Dock = DockStyle.Fill, Name = "customizeSplit" };
      customizeSplit.Panel1.Controls.Add(leftSplit);
      // docked last to first: the properties fill what the others leave
      customizeSplit.Panel2.Controls.AddRange(new Control[] { propertiesPanel, shortcutsPanel, buttonPanel, workspacePanel });
      customizeTab.Controls.Add(customizeSplit);

      // the transfer page: a file on each side
      leftTransferTreeView = new TransferTreeView { Dock = DockStyle.Fill, Name = "leftTransferTreeView", TransferLeftToRight = true };
      rightTransferTreeView = new TransferTreeView { Dock = DockStyle.Fill, Name = "rightTransferTreeView", TransferLeftToRight = false };
      SplitContainer transferSplit = new SplitContainer { Dock = DockStyle.Fill };
      transferSplit.Panel1.Controls.Add(leftTransferTreeView);
      transferSplit.Panel2.Controls.Add(rightTransferTreeView);
      transferTab.Controls.Add(transferSplit);

      Button okButton = new Button { Name = "okButton", Text = Texts.GetString("okButton.Text"), DialogResult = DialogResult.OK };
      Button cancelButton = new Button { Name = "cancelButton", Text = Texts.GetString("cancelButton.Text"), DialogResult = DialogResult.Cancel };
      Button applyButton = new Button { Name = "applyButton", Text = Texts.GetString("applyButton.Text") };
      applyButton.Click += (sender, e) => Apply();
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
      buttons.Controls.AddRange(new Control[] { applyButton, cancelButton, okButton });

      Controls.Add(tabControl);
      Controls.Add(buttons);
      AcceptButton = okButton;
      CancelButton = cancelButton;
      Name = "MainForm";
      Text = Texts.GetString("$this.Text");
      Size = new System.Drawing.Size(1000, 700);
      StartPosition = FormStartPosition.CenterScreen;
      ShowInTaskbar = false;

      customizeTreeView.TreeViewControl.ItemSelected += TreeViewControl_ItemSelected;
      customizeTreeView.TreeViewControl.MenuItemToggled += customizeTreeView.TreeViewControl.treeViewControl_ShowEmptyRibbonTabSelectorChanged;
      commandListControl.EventHandler += CommandListControl_Event;
      buttonControl.OnEvent += ButtonControl_Event;
      shortcutsGroup.ShortcutsGroupEvent += ShortcutsGroup_Event;
    }

    private static CollapsiblePanel NewPanel(string name, Control content, DockStyle dock, bool hidden)
    {
      CollapsiblePanel panel = new CollapsiblePanel { Name = name, HeaderText = Texts.GetString(name + ".HeaderText"), Dock = dock, Visible = !hidden, Collapsible = hidden };
      panel.DockPadding.Top = 28;
      if (dock == DockStyle.Top)
        panel.Height = 220;
      panel.Controls.Add(content);
      return panel;
    }

    /// <summary>Opens the main file (with its partial files) and the enterprise file, then shows the window.</summary>
    static void OpenWindow(TabPageIndex page, bool quick, bool export)
    {
      using (MainForm form = new MainForm(quick))
      {
        try
        {
          form.OpenFiles();
          if (page == TabPageIndex.TransferTab)
            form.OpenTransferFiles(!export);
          form.tabControl.SelectedIndex = (int)page;
          if (acad.ShowModalDialog(form) == DialogResult.OK)
            form.Apply();
        }
        finally
        {
          Document.CloseAll();
          WSCURRENT = null;
          mainTab = null;
        }
      }
    }

    private void OpenFiles()
    {
      Document main = Document.OpenMainCUIFile();
      Document.OpenEnterpriseCUIFile();
      if (main != null)
      {
        string folder = Path.GetDirectoryName(main.CUIFile.CUIFileName);
        foreach (string name in main.CUIFile.PartialCuiFiles)
        {
          string path = Path.IsPathRooted(name) ? name : Path.Combine(folder, name);
          Document partial = File.Exists(path) ? Document.OpenFileForPartial(path, false) : null;
          if (partial != null)
            main.CUIFile.addPartialCUI(partial.CUIFile);
        }
      }
      initWSCURRENT();
      if (Document.MainCuiFile != null || Document.EnterpriseCUIFile != null)
        PopulateCustomizeTabCommandListForAllPartialCuis();
    }

    /// <summary>
    /// The files of the transfer page, when it is first shown: CUIIMPORT the main file on the right and a new file on
    /// the left, where the user opens the file to import from; otherwise the main file on the left and a new file on
    /// the right.
    /// </summary>
    private void OpenTransferFiles(bool import)
    {
      if (leftTransferTreeView.Document != null)
        return;
      TransferTreeView mainSide = import ? rightTransferTreeView : leftTransferTreeView;
      TransferTreeView otherSide = import ? leftTransferTreeView : rightTransferTreeView;
      mainSide.OnOpenMainCUI();
      otherSide.OnNewFile();
    }

    /// <summary>Saves every changed file (a new one under a name the user picks) and makes the chosen workspace the
    /// host's current one.</summary>
    private void Apply()
    {
      foreach (Document doc in new ArrayList(Document.Documents))
      {
        if (!doc.CUIFile.ReadOnly && doc.IsModified)
          doc.Save();
      }
      foreach (TransferTreeView side in new[] { leftTransferTreeView, rightTransferTreeView })
      {
        if (side.Document != null && side.Document.IsNewFile && side.Document.IsModified)
          SaveDocument(side.Document, true);
      }
      if (WSCURRENT != null)
        acad.SetSystemVariable("WSCURRENT", WSCURRENT.Name);
      mDelayedUnloads.Clear();
    }

    public TabPageIndex SelectedTab => tabControl.SelectedTab == transferTab ? TabPageIndex.TransferTab : TabPageIndex.CustomizeTab;

    public CustomizeTreeView TheCustomizeTreeView => customizeTreeView;

    public TreeViewControl TreeViewControl => customizeTreeView.TreeViewControl;

    public CommandListControl CustPageCmdListCtrl => commandListControl;

    public PropertyControl CustPagePropertyControl => propertyControl;

    public ButtonControl ButtonControl => buttonControl;

    public ShortcutsGroup ShortcutsGroup => shortcutsGroup;

    /// <summary>The preview of the toolbar being edited; it shows once a toolbar is opened in it.</summary>
    public ToolbarForm ToolbarPreview => toolbarPreview ?? (toolbarPreview = new ToolbarForm());

    public TransferTreeView getLeftTransferTreeView => leftTransferTreeView;

    public TransferTreeView getRightTransferTreeView => rightTransferTreeView;

    public CustomizationSection TransferLeftMainCUIFile => leftTransferTreeView.Document?.CUIFile;

    public CustomizationSection TransferRightMainCUIFile => rightTransferTreeView.Document?.CUIFile;

    #region the customize page

    private void TreeViewControl_ItemSelected(object sender, TVCItemSelectedArgs e)
    {
      if (e.TreeNodes.Count == 1)
        ShowNode(e.TreeNodes[0] as CUITreeNode);
      else
        propertyControl.Clear();
    }

    /// <summary>The panes of a selected node: its properties (or the help text of a node without any), its button
    /// image, the contents of a workspace, the shortcut keys.</summary>
    private void ShowNode(CUITreeNode node)
    {
      mCurrentNode = node;
      if (node == null)
        return;
      if (node is CUIWorkspaceNode workspaceNode && !workspaceTreeView.InPopulateWorkspaceMode)
        workspaceTreeView.PopulateWorkspace(workspaceNode);
      workspacePanel.Visible = node is CUIWorkspaceNode || workspaceTreeView.InPopulateWorkspaceMode;
      shortcutsPanel.Visible = node is CUIKeyboardCommonNode;
      if (shortcutsPanel.Visible)
        ShowShortcuts(node is CUIShortcutKeysNode ? ShortcutsGroup.Type.Accelerator : node is CUITemporaryOverridesNode ? ShortcutsGroup.Type.TemporaryOverride : ShortcutsGroup.Type.All);

      MenuMacro macro = node.Tag as MenuMacro ?? (node.Tag as CustomizationReference)?.MenuMacroReference;
      ShowButtonImage(node.CUIFile, macro);
      if (node.Tag is CustomizationElement element)
        propertyControl.SetProperties(element, node);
      else if (node.Tag is CustomizationSection section)
        propertyControl.SetCustomizationSectionProperties(section, node);
      else
      {
        InformationRetriever info = new InformationRetriever(node);
        if (info.HasInformation)
          propertyControl.SetTextPane(info.Header, info.Body, info.LinkText, info.HelpfileName, info.TopicId);
        else
          propertyControl.Clear();
      }
    }

    private void ShowButtonImage(CustomizationSection cui, MenuMacro macro)
    {
      buttonPanel.Visible = macro != null;
      if (macro != null)
        buttonControl.SetCurrent(cui, macro.macro, macro.macro.SmallImage, macro.macro.LargeImage);
    }

    /// <summary>The shortcut keys and temporary overrides of the open files in the shortcut list, of the kind given.</summary>
    private void ShowShortcuts(ShortcutsGroup.Type type)
    {
      shortcutsGroup.SetEntries(new ShortcutsList(), type);
      foreach (CustomizationSection cui in GetCustomizationSections())
      {
        if (cui.MenuGroup.Accelerators != null)
          foreach (MenuAccelerator accelerator in cui.MenuGroup.Accelerators)
            ShortcutsInterface.updateAcceleratorValues(shortcutsGroup, cui, accelerator);
        if (cui.MenuGroup.TemporaryOverrides != null)
          foreach (Override temporaryOverride in cui.MenuGroup.TemporaryOverrides)
            ShortcutsInterface.updateOverrideValues(shortcutsGroup, cui, temporaryOverride);
      }
    }

    /// <summary>A shortcut chosen in the shortcut list shows its properties.</summary>
    private void ShortcutsGroup_Event(object sender, ShortcutsGroupEventArgs e)
    {
      if (e.Action == ShortcutsGroupAction.Select && e.Entry.Element is CustomizationElement element)
      {
        mCurrentNode = TreeViewControl.FindTreeNodeTag(element);
        propertyControl.SetProperties(element, mCurrentNode);
      }
    }

    /// <summary>Shows the properties of the node selected again, after its element changed.</summary>
    public void DisplayGeneralProperties() => ShowNode(mCurrentNode);

    private void CommandListControl_Event(object from, CommandListEventArgs args)
    {
      switch (args.Action)
      {
        case EventAction.New:
          CommandListInterface.AddNew(commandListControl, Document.MainCuiFile ?? Document.EnterpriseCUIFile);
          break;
        case EventAction.Delete:
          foreach (UidPair deleted in args.Selected)
          {
            MenuMacro gone = deleted.Cui.getMenuMacro(deleted.Uid);
            gone.Parent.MenuMacros.Remove(gone);
            gone.SetIsModified();
          }
          commandListControl.Remove(args.Selected);
          break;
        case EventAction.Reset:
        case EventAction.Rename:
          MenuMacro changed = args.SelectedSingle.Cui.getMenuMacro(args.SelectedSingle.Uid);
          if (args.Action == EventAction.Reset)
            changed.ResetToDefault();
          changed.UpdateViews(args.SelectedSingle.Cui);
          goto case EventAction.Selected;
        case EventAction.Selected:
        case EventAction.DoubleClick:
        case EventAction.Edit:
          UidPair uid = args.Selected != null && args.Selected.Count == 1 ? args.SelectedSingle : null;
          MenuMacro macro = uid != null && !uid.IsDummy ? uid.Cui.getMenuMacro(uid.Uid) : null;
          if (macro == null)
            break;
          mCurrentNode = null;
          ShowButtonImage(uid.Cui, macro);
          propertyControl.SetProperties(macro, null);
          if (args.Action != EventAction.Selected)
            propertyControl.PropertyGrid.Focus();
          break;
        case EventAction.Find:
        case EventAction.Replace:
          new FindReplaceInterface(commandListControl, null, propertyControl, args.SelectedSingle, args.Action == EventAction.Replace, false, true);
          break;
      }
    }

    /// <summary>An image picked in the button image pane becomes the command's small and/or large image.</summary>
    private void ButtonControl_Event(object sender, ButtonControlEventArgs e)
    {
      if (e.Action != ButtonControlAction.IconSelected || !(e.Macro is Macro macro))
        return;
      if (e.SmallSelected)
        macro.SmallImage = e.ResourceId;
      if (e.LargeSelected)
        macro.LargeImage = e.ResourceId;
      propertyControl.Refresh2();
    }

    /// <summary>Fills the image cache with the images of the commands of the open files, once, and shows them in the
    /// button image pane.</summary>
    public void InitializeButtonControlImages()
    {
      if (mButtonImagesLoaded)
        return;
      mButtonImagesLoaded = true;
      foreach (CustomizationSection cui in GetCustomizationSections())
      {
        if (cui.MenuGroup.MacroGroups == null)
          continue;
        foreach (MacroGroup group in cui.MenuGroup.MacroGroups)
          foreach (MenuMacro menuMacro in group.MenuMacros)
          {
            string image = IsUsingSmallImage ? menuMacro.macro.SmallImage : menuMacro.macro.LargeImage;
            if (Util.IsEmpty(image) || BitmapCache.HasResourceId(image))
              continue;
            System.Drawing.Bitmap bitmap = Autodesk.AutoCAD.Internal.Utils.CUIBitmapGet(cui.CUIFileName, image, IsUsingSmallImage);
            if (bitmap != null)
              BitmapCache.AddImage(bitmap, image);
          }
      }
      buttonControl.SetImageList(BitmapCache.ImageList, BitmapCache.ResourceIds);
    }

    /// <summary>The command list of the main and enterprise files and of their partial files.</summary>
    public void PopulateCustomizeTabCommandListForAllPartialCuis()
    {
      CommandListInterface.PopulateFromMainCuiAndAllPartialCuis(commandListControl);
    }

    /// <summary>Shows a changed command in the command list.</summary>
    public void updateMenuMacroValuesInCommandList(IUidResolver resolver, MenuMacro macro)
    {
      commandListControl.updateEntry(macro.macro);
    }

    /// <summary>Find or replace in the tree from its context menu.</summary>
    public void doFindReplace2(TreeView treeView, bool isReplace)
    {
      new FindReplaceInterface(commandListControl, treeView, propertyControl, null, isReplace, false, false);
    }

    /// <summary>A panel header was clicked: every right-hand panel may be expanded or collapsed.</summary>
    public bool checkRightPanel(CollapsiblePanel panel) => true;

    /// <summary>A partial file of a project that the user removed: it is out of the main file already (saved by OK or
    /// Apply); the host stand-in keeps no loaded menus to unload, so the name is only kept until then.</summary>
    public void MarkPartialCUIForDelayedUnload(string fileName, ProjectSourceType source)
    {
      mDelayedUnloads.Add(fileName);
    }

    /// <summary>Populate workspace mode: the workspace's contents on the right, the elements to add on the left.</summary>
    public void PopulateWorkspaceMode(CUIWorkspaceNode workspaceNode)
    {
      workspacePanel.Visible = true;
      workspaceTreeView.EnterPopulateWorkspaceMode(workspaceNode);
    }

    public void PopulateWorkspaceMode()
    {
      if (workspaceTreeView.WorkspaceNode != null)
        PopulateWorkspaceMode(workspaceTreeView.WorkspaceNode);
    }

    public void PopuplateWorkspaceModeDone()
    {
      workspaceTreeView.ExitPopulateWorkspaceMode();
    }

    // The object types of the quick properties and rollover tooltips are edited in a WPF pane, which does not run
    // under Mono: after a change the property pane is shown again.
    public void UpdateObjectTypesView() => DisplayGeneralProperties();

    public void resetAllLoadedCUIsObjectTypeList(bool isRolloverTooltip) { }

    public void updateObjectTypeCollectionTreeForOverrides(ObjectTypeCollection objectTypes) { }

    public void SetObjectTypeAsCurrentSelection(ObjectType objectType) { }

    #endregion

    #region the transfer page

    public void PopulateTransferLeftPanelFromCUI(Document doc)
    {
      leftTransferTreeView.TreeViewControl.PopulateAsTransferCUIFile(doc.CUIFile);
    }

    public void PopulateTransferRightPanelFromCUI(Document doc)
    {
      rightTransferTreeView.TreeViewControl.PopulateAsTransferCUIFile(doc.CUIFile);
    }

    /// <summary>Closes a file of the transfer page, asking first whether to save it when promptSave; false when the
    /// user cancels.</summary>
    public bool CloseTransferDocument(Document doc, bool promptSave)
    {
      if (doc == null)
        return true;
      if (promptSave && !SaveDocument(doc, true))
        return false;
      doc.Close();
      return true;
    }

    /// <summary>A new, empty file on one side of the transfer page.</summary>
    public Document NewTransferDocument(bool left)
    {
      Document doc = new Document();
      doc.CUIFile.EnsureMenuHasDefaults();
      if (left)
        PopulateTransferLeftPanelFromCUI(doc);
      else
        PopulateTransferRightPanelFromCUI(doc);
      return doc;
    }

    #endregion

    #region the recent-files lists of the transfer page

    /// <summary>Puts a file first in the list, keeping at most max files.</summary>
    public static void AddMRUFile(ArrayList mruFiles, Document doc, int max)
    {
      for (int i = mruFiles.Count - 1; i >= 0; i--)
      {
        if (string.Compare((string)mruFiles[i], doc.Filename, StringComparison.OrdinalIgnoreCase) == 0)
          mruFiles.RemoveAt(i);
      }
      mruFiles.Insert(0, doc.Filename);
      while (mruFiles.Count > max)
        mruFiles.RemoveAt(mruFiles.Count - 1);
    }

    /// <summary>
    /// Fills a file list: rows of a title and a file name. The recent files (and an untitled file first), then, after
    /// a separator, the commands New, Open and Save As (titles without a file name).
    /// </summary>
    public static void InitMRUDropDownList(ComboBox list, bool addNew, bool addOpen, ArrayList mruFiles, bool addAllFiles, bool untitled)
    {
      DataTable rows = new DataTable();
      rows.Columns.Add("Title", typeof(string));
      rows.Columns.Add("FileName", typeof(string));
      if (addAllFiles)
        rows.Rows.Add(LocalResources.GetString("DLG_AllCustomizationFiles"), string.Empty);
      if (untitled)
        rows.Rows.Add(Texts.GetString("Untitled"), string.Empty);
      foreach (string file in mruFiles)
        rows.Rows.Add(Path.GetFileName(file), file);
      int files = rows.Rows.Count;
      if (addNew)
        rows.Rows.Add(LocalResources.GetString("DLG_New"), string.Empty);
      if (addOpen)
        rows.Rows.Add(LocalResources.GetString("DLG_Open"), string.Empty);
      rows.Rows.Add(LocalResources.GetString("DLG_SaveAs"), string.Empty);
      list.DataSource = rows.DefaultView;
      list.DisplayMember = "Title";
      if (list is SeparatorComboBox separated)
      {
        separated.ClearSeparators();
        separated.SetSeparator(files - 1);
      }
    }

    /// <summary>Selects the row of a file; the untitled row for a file with no name.</summary>
    public static void SelectMRU(ComboBox list, string fileName)
    {
      string title = string.IsNullOrEmpty(fileName) ? Texts.GetString("Untitled") : null;
      for (int i = 0; i < list.Items.Count; i++)
      {
        DataRow row = ((DataRowView)list.Items[i]).Row;
        if (title != null ? (string)row[0] == title : string.Compare((string)row[1], fileName, StringComparison.OrdinalIgnoreCase) == 0)
        {
          list.SelectedIndex = i;
          return;
        }
      }
    }

    /// <summary>Removes the row of the untitled file.</summary>
    public static void RemoveMRUEmptyDoc(ComboBox list)
    {
      DataView rows = list.DataSource as DataView;
      if (rows == null)
        return;
      for (int i = rows.Count - 1; i >= 0; i--)
      {
        if ((string)rows[i][0] == Texts.GetString("Untitled"))
          rows.Delete(i);
      }
    }

    #endregion
  }
}
