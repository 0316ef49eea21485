namespace Autodesk.AutoCAD.Customization
{
  using System.Windows.Forms;
  using acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;

  /// <summary>
  /// The Customize User Interface window. So far only its command entries, which Commands.cs calls: the window
  /// itself (its customize and transfer pages) is not in this build yet, and each entry says so.
  /// </summary>
  public partial class MainForm : Form
  {
    private static void NotBuilt() => acad.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nThe Customize User Interface window is not in this build yet.\n");

    public static void CUICommand() => NotBuilt();

    public static void QUICKCUICommand() => NotBuilt();

    public static void ImportCUICommand() => NotBuilt();

    public static void ExportCUICommand() => NotBuilt();

    public static void HighlightCUICommand() => NotBuilt();
  }
}
