namespace Autodesk.AutoCAD.Customization
{
  using System.Collections;
  using System.Collections.Specialized;

  /// <summary>
  /// A customization file (.cuix, .cui) under the name the newer callers use: the file wrapper CustWrap with the
  /// members they call.
  /// </summary>
  public class CustomizationSection : CustWrap
  {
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

    public virtual string MenuGroupName => getMenuGroupName();

    public MenuGroup MenuGroup => CSection.MenuGroup;

    public bool IsModified => IsDirty;

    public FileVersion CuiFileVersion => CSection.FileVersion;

    /// <summary>The partial files this file loads, by name.</summary>
    public ArrayList PartialCuiFiles => CSection.Header.CommonConfiguration.CommonItems.PartialMenuFiles;

    public WorkspaceCollection Workspaces => new WorkspaceCollection(this);

    internal new CustomizationSection ParentCUI
    {
      get { return (CustomizationSection)base.ParentCUI; }
      set { base.ParentCUI = value; }
    }

    public void MarkAllPartsModified() => makeDirty();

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
