namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The members of the Customize window that the host bridge (CustomizationAPI.CustomizationBridge) calls: the open
  /// files by menu group, their toolbars and quick-access toolbars, and the window's launches for a toolbar, the tool
  /// palettes and the quick properties (the window on its customize page).
  /// </summary>
  public partial class MainForm
  {
    /// <summary>The open customization file (main, its partial files, enterprise) of the menu group; null when none.</summary>
    public static CustomizationSection GetCUIFileFromGroup(string menuGroupName)
    {
      foreach (Document doc in new[] { Document.MainCuiDoc, Document.EnterpriseCUIDoc })
      {
        if (doc == null)
          continue;
        if (string.Compare(doc.CUIFile.MenuGroupName, menuGroupName, true) == 0)
          return doc.CUIFile;
        foreach (CustomizationSection partial in Document.getOrderedPartialCUIs(doc))
          if (string.Compare(partial.MenuGroupName, menuGroupName, true) == 0)
            return partial;
      }
      return null;
    }

    /// <summary>The toolbar of the menu group with that alias; null when none.</summary>
    public static Toolbar FindToolbar(string groupName, string toolbarId)
    {
      return GetCUIFileFromGroup(groupName)?.MenuGroup.MenuRoot.ToolbarRoot.FindToolbarWithAlias(toolbarId);
    }

    /// <summary>Shows the changed toolbar in the window's preview: the preview is part of the window.</summary>
    public static void updateToolbarPreview(Toolbar tb) { }

    public static void InitForCustomizeToolbar(string menuGroupName, string toolbarId) => CUICommand();

    public static void InitForCustomizeToolpalettes() => CUICommand();

    public static void InitForCustomizeQuickProperties(string objectClassName, string objectDisplayName, string subtypeDisplayName, string subtypeGUID) => CUICommand();

    public static void HandleDropToolbarButtons(string groupName, string toolbarId, int index) =>
      Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nDropping buttons on a toolbar of the host is not in this build (the host shows no toolbars).\n");

    /// <summary>
    /// The destination workspace shows the quick-access toolbar of the source workspace (in the file of the handle);
    /// returns the commands left out of the copy: none, the whole toolbar is shown.
    /// </summary>
    public static string CopyQATForWorkSpace(IntPtr ipCustWrap, string srcWorkspace, string desWorkspace)
    {
      CustomizationSection cs = (CustomizationSection)((GCHandle)ipCustWrap).Target;
      Workspace src = cs.getWorkspace(srcWorkspace), des = cs.getWorkspace(desWorkspace);
      if (src?.WorkspaceQuickAccessToolbar == null || des == null)
        return string.Empty;
      des.WorkspaceQuickAccessToolbar = new WorkspaceQuickAccessToolbar { MenuGroup = src.WorkspaceQuickAccessToolbar.MenuGroup, ToolbarId = src.WorkspaceQuickAccessToolbar.ToolbarId };
      cs.MarkAllPartsModified();
      return string.Empty;
    }

    /// <summary>A new, empty quick-access toolbar of the menu group, shown by the workspace; returns the commands left
    /// out: none.</summary>
    public static string CreateQATForWorkspace(string groupName, string workspaceName)
    {
      CustomizationSection cs = GetCUIFileFromGroup(groupName);
      Workspace ws = cs?.getWorkspace(workspaceName);
      if (ws == null)
        return string.Empty;
      QuickAccessToolbar qat = new QuickAccessToolbar(cs.MenuGroup) { Name = workspaceName };
      cs.MenuGroup.QuickAccessToolbars.Add(qat);
      ws.WorkspaceQuickAccessToolbar = new WorkspaceQuickAccessToolbar { MenuGroup = cs.MenuGroupName, ToolbarId = qat.ElementID };
      cs.MarkAllPartsModified();
      return string.Empty;
    }
  }
}
