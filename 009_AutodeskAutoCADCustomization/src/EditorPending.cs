// TEMPORARY (until the editor compiles, issue 20): the editor members that the customization model's own files call.
// The model's files (pecontrol.cs and the element classes through AliasEditor/TagsEditorForm, CustWrap through
// Document.cs) name these editor classes, whose own files (PropertyControl.cs, AcCustomize.CUIDoubleClickActionsNode.cs)
// need the editor's whole tree to compile, or whose own file can't compile yet (ToolbarForm.cs). Nothing here runs
// while the Customize window is not built: the property pane and the toolbar preview are parts of that window
// (MainForm.mainTab), and each member says what it leaves undone.
// Issue 20 deletes this file as it brings those files and classes in.
namespace Autodesk.AutoCAD.Customization
{
  /// <summary>The property pane of the Customize window (PropertyControl.cs, not built yet).</summary>
  public class PropertyControl : System.Windows.Forms.UserControl
  {
    /// <summary>Marks the shown element's file modified and refreshes the pane: no pane is open.</summary>
    public static void MarkDirtyAndUpdate() { }

    public static PropertyControl Instance { get; } = new PropertyControl();

    public void showErrorMessage(string message) => System.Windows.Forms.MessageBox.Show(message);

    public void showErrorResourceMessage(string resourceName) => showErrorMessage(LocalResources.GetString(resourceName));

    /// <summary>Shows the rows of the bag: no pane is open.</summary>
    public void SetProperties2(PropertyBag propertyBag) { }
  }

  /// <summary>The double-click actions node of the Customize window's tree (not built yet).</summary>
  internal class CUIDoubleClickActionsNode
  {
    /// <summary>Refreshes the icons of the tree's double-click nodes: no tree is open.</summary>
    internal static void OnDxfNameChange(object sender, DoubleClickDxfNameChangedEventArgs eventArgs) { }
  }

  /// <summary>The toolbar preview of the Customize window (no file holds it yet).</summary>
  public class ToolbarForm : System.Windows.Forms.Form
  {
    public void setTitle(string title) { }
  }
}
