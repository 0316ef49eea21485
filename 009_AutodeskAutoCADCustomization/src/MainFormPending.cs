// TEMPORARY (until MainForm.Window.cs is in the build, with the editor's panes of issue 20): the members of the
// window that the customization model's files call, over the stand-ins of EditorPending.cs. Nothing here runs while
// the window is not built. This file goes together with EditorPending.cs when MainForm.Window.cs comes in.
namespace Autodesk.AutoCAD.Customization
{
  public partial class MainForm
  {
    public ShortcutsGroup ShortcutsGroup { get; } = new ShortcutsGroup();

    public PropertyControl CustPagePropertyControl { get; } = new PropertyControl();

    public ToolbarForm ToolbarPreview { get; } = new ToolbarForm();

    /// <summary>Shows a changed command in the command list: the list is part of the window.</summary>
    public void updateMenuMacroValuesInCommandList(IUidResolver resolver, MenuMacro macro) { }
  }
}
