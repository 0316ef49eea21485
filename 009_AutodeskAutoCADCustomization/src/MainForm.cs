namespace Autodesk.AutoCAD.Customization
{
  using System.Windows.Forms;
  using acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;

  /// <summary>
  /// The Customize User Interface window. So far: its command entries, which Commands.cs calls, and the members
  /// that the customization model's files call. The window itself (its customize and transfer pages) is not in this
  /// build yet: the command entries say so, and mainTab, the open window, stays null.
  /// </summary>
  public partial class MainForm : Form
  {
    /// <summary>The open Customize window; null while none is open.</summary>
    public static MainForm mainTab;

    /// <summary>The host's main customization file: MENUNAME (the file without its extension) as a .cuix.</summary>
    public static string MainCUIPath => System.IO.Path.ChangeExtension((string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME"), CustomizationSection.EXTENSION_OPC);

    /// <summary>The host's enterprise customization file: none is set.</summary>
    public static string EnterpriseCUIPath => string.Empty;

    public static void ShowAlert(string message) => MessageBox.Show(message, Text_Title);

    private const string Text_Title = "Customize User Interface";

    public ShortcutsGroup ShortcutsGroup { get; } = new ShortcutsGroup();

    public PropertyControl CustPagePropertyControl { get; } = new PropertyControl();

    public ToolbarForm ToolbarPreview { get; } = new ToolbarForm();

    /// <summary>Shows a changed command in the command list: the list is part of the window.</summary>
    public void updateMenuMacroValuesInCommandList(IUidResolver resolver, MenuMacro macro) { }

    private static void NotBuilt() => acad.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nThe Customize User Interface window is not in this build yet.\n");

    public static void CUICommand() => NotBuilt();

    public static void QUICKCUICommand() => NotBuilt();

    public static void ImportCUICommand() => NotBuilt();

    public static void ExportCUICommand() => NotBuilt();

    public static void HighlightCUICommand() => NotBuilt();
  }
}
