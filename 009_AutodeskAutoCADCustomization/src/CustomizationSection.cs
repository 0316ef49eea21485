namespace Autodesk.AutoCAD.Customization
{
  using System.Collections;
  using System.Collections.Specialized;

  /// <summary>
  /// A customization file (.cuix, .cui) under the name the newer callers use: the file wrapper CustWrap with the
  /// members they call.
  /// </summary>
  public class CustomizationSection : CustWrap, ElementBase
  {
    /// <summary>Set while the quick properties' lists are filled from the property inspector.</summary>
    public static bool IsPopulatingQuickProperties { get; set; }

    /// <summary>The host's callbacks for the model, set by the host's start.</summary>
    public static IHostServices HostServices { get; set; }

    public CustomizationSection() { }

    public CustomizationSection(string fileName) : base(fileName)
    {
      CUIOriginalFileName = fileName;
    }

    /// <summary>A new, unsaved file (fileName null) holding an empty menu group of the given name.</summary>
    public CustomizationSection(string fileName, string menuGroupName)
    {
      CUIFileName = CUIOriginalFileName = fileName;
      setMenuGroup(menuGroupName);
    }

    public CustomizationSection(string fileName, bool readOnly, bool showMsgBox) : base(fileName, showMsgBox)
    {
      CUIOriginalFileName = fileName;
      ReadOnly = readOnly;
    }

    /// <summary>The file as it was opened (a menu source keeps its own name while CUIFileName names the result).</summary>
    public string CUIOriginalFileName { get; private set; }

    public virtual string MenuGroupName
    {
      get { return getMenuGroupName(); }
      set { setMenuGroup(value); }
    }

    public MenuGroup MenuGroup => CSection.MenuGroup;

    public bool IsModified => IsDirty;

    public FileVersion CuiFileVersion => CSection.FileVersion;

    /// <summary>The partial files this file loads, by name.</summary>
    public PartialCuiFileCollection PartialCuiFiles => new PartialCuiFileCollection(this);

    public WorkspaceCollection Workspaces => new WorkspaceCollection(this);

    internal new CustomizationSection ParentCUI
    {
      get { return (CustomizationSection)base.ParentCUI; }
      set { base.ParentCUI = value; }
    }

    public void MarkAllPartsModified() => makeDirty();

    /// <summary>The file itself, as an element's CustomizationSection is the file it belongs to.</summary>
    CustomizationSection ElementBase.CustomizationSection => this;

    void ElementBase.SetIsModified() => makeDirty();

    public CustWrap GetCUI() => this;

    public void MakeDirty() => makeDirty();

    /// <summary>A copy of macro in this file: a new one when alwaysCopy, else a like macro of this file when there
    /// is one.</summary>
    public MenuMacro CloneMenuMacro(MenuMacro macro, bool alwaysCopy) =>
      alwaysCopy ? CloneMenuMacro(macro) : CloneMenuMacro(macro, MacroCloneAction.UseExist);

    /// <summary>The file's rows in the property pane: its menu group's name (editable unless the file is read-only)
    /// and its file name.</summary>
    public void FillPropertyBag(PropertyBag bag)
    {
      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "MenuGroupName", LocalResources.GetString("PROP_Name_Name"),
        typeof(string), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_MenuGroup_Name"), MenuGroupName, ReadOnly));
      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "FileName", LocalResources.GetString("PROP_Name_Filename"),
        typeof(string), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Filename"), FileName, true));
    }

    /// <summary>Starts the host's list of workspace settings; false when the file has no header to hold it.</summary>
    public new bool startWorkspaceConfigRoot() => base.startWorkspaceConfigRoot() != null;

    /// <summary>Adds or updates the host's setting of a workspace; false when it can't be made.</summary>
    public new bool UpdateWorkspaceConfig(string name, bool display, bool myWorkspace) => base.UpdateWorkspaceConfig(name, display, myWorkspace) != null;

    /// <summary>Updates (or makes) the workspace of the host's settings, with its status, navigation and menu bars
    /// (on, off, ignore; null leaves a setting) and its script.</summary>
    public Workspace UpdateWorkspace(string name, string uid, string scrollBars, string screenMenus, string layoutModelTabs,
      string startOn, string statusBar, string navigationBar, string menuBar, string script)
    {
      Workspace ws = UpdateWorkspace(name, uid, scrollBars, screenMenus, layoutModelTabs, startOn);
      if (ws == null)
        return null;
      System.ComponentModel.TypeConverter toggle = System.ComponentModel.TypeDescriptor.GetConverter(typeof(OnOffIgnoreToggle));
      if (statusBar != null)
        ws.StatusBar = (OnOffIgnoreToggle)toggle.ConvertFromInvariantString(statusBar);
      if (navigationBar != null)
        ws.NavigationBar = (OnOffIgnoreToggle)toggle.ConvertFromInvariantString(navigationBar);
      if (menuBar != null)
        ws.MenuBar = (OnOffIgnoreToggle)toggle.ConvertFromInvariantString(menuBar);
      if (script != null)
        ws.Script = script;
      return ws;
    }

    /// <summary>Saves the changes: the file is written whole.</summary>
    public bool SaveModifications() => Save();

    /// <summary>The element of the given id in this file, or null.</summary>
    public object LookupElement(string elementId) => elementId == null ? null : UIDTable[elementId];

    /// <summary>The loaded partial file of the menu group, or null.</summary>
    internal new CustomizationSection getPartialCUI(string menuGroup) => base.getPartialCUI(menuGroup) as CustomizationSection;

    /// <summary>The quick-access toolbar of the given id, or null.</summary>
    public QuickAccessToolbar getQuickAccessToolbar(string elementId)
    {
      int i = MenuGroup.QuickAccessToolbars.IndexOf(elementId);
      return i < 0 ? null : MenuGroup.QuickAccessToolbars[i];
    }

    /// <summary>Makes the workspace show toolbar (of the file source); returns the workspace's reference.</summary>
    public WorkspaceQuickAccessToolbar CreateWSQuickAccessToolbar(Workspace workspace, QuickAccessToolbar toolbar, CustomizationSection source)
    {
      workspace.WorkspaceQuickAccessToolbar = new WorkspaceQuickAccessToolbar { MenuGroup = source.MenuGroupName, ToolbarId = toolbar.ElementID };
      CustomizationCollection<WorkspaceQuickAccessToolbar>.Adopt(workspace.WorkspaceQuickAccessToolbar, workspace);
      workspace.UpdateRevision();
      makeDirty();
      return workspace.WorkspaceQuickAccessToolbar;
    }

    /// <summary>Makes each workspace of this file that shows no quick-access toolbar show toolbar (of the file source).</summary>
    public void AddWSQuickAccessToolbarToAllWorkspaces(QuickAccessToolbar toolbar, CustomizationSection source)
    {
      foreach (Workspace workspace in Workspaces)
        if (workspace.WorkspaceQuickAccessToolbar == null || workspace.WorkspaceQuickAccessToolbar.ToolbarId == null)
          CreateWSQuickAccessToolbar(workspace, toolbar, source);
    }

    /// <summary>Moves items (of source) into target before insertBefore (last when it is null or not in target), in
    /// their order, and marks the file modified.</summary>
    public void MoveItems(IList source, IList target, object insertBefore, ArrayList items)
    {
      foreach (object item in items)
        source.Remove(item);
      int index = insertBefore == null ? -1 : target.IndexOf(insertBefore);
      foreach (object item in items)
        if (index < 0)
          target.Add(item);
        else
          target.Insert(index++, item);
      makeDirty();
    }

    public void SetHeaderSectionIsModified() => makeDirty();

    public void SetWorkspacesAreModified() => makeDirty();

    /// <summary>The images changed: the file is saved again (with its images).</summary>
    public void SetMNRRebuildRequired() => makeDirty();

    /// <summary>The file's name without its folder and extension.</summary>
    public string CUIFileBaseName => System.IO.Path.GetFileNameWithoutExtension(CUIFileName ?? string.Empty);

    /// <summary>The enterprise differences shown per menu group in the property grid (vertical support): none
    /// is read into this model.</summary>
    public ArrayList mDiffs;

    /// <summary>A new file gets the parts every file has (its macro group, mouse and digitizer buttons, tablet
    /// menus); a file that has a macro group already is left as it is.</summary>
    public void EnsureMenuHasDefaults()
    {
      EnsureHeaderSection();
      if (MenuGroup.MacroGroups == null || MenuGroup.MacroGroups.Count == 0)
        EnsureDefaultDrawing();
    }

    /// <summary>
    /// Removes a partial file from the list, named by its file (with or without its folder) or by its menu group; the
    /// partial file, when given, is unlinked first.
    /// </summary>
    public bool RemovePartialMenu(string fileOrGroupName, CustomizationSection partial)
    {
      removePartialCUI(partial);
      foreach (string file in PartialCuiFiles)
        if (string.Compare(System.IO.Path.GetFileName(file), System.IO.Path.GetFileName(fileOrGroupName), true) == 0
            || System.IO.File.Exists(file) && string.Compare(new CustomizationSection(file).MenuGroupName, fileOrGroupName, true) == 0)
          return RemovePartialMenu(file);
      return RemovePartialMenu(fileOrGroupName);
    }

    /// <summary>Saves, first keeping the file as it was beside it (EXTENSION_BACKUP) when asked.</summary>
    public bool Save(bool backup)
    {
      if (backup && System.IO.File.Exists(CUIFileName))
        System.IO.File.Copy(CUIFileName, System.IO.Path.ChangeExtension(CUIFileName, EXTENSION_BACKUP), true);
      return Save();
    }
  }
}
