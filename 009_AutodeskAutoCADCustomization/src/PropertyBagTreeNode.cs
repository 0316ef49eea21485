namespace Autodesk.AutoCAD.Customization
{
  /// <summary>The tree node of the shown element, which the pane's checks (names, fold panel sizes) look at.</summary>
  public partial class PropertyBag
  {
    public CUITreeNode TreeNode { get; private set; }

    public void SetCurrentTreeNode(CUITreeNode node)
    {
      TreeNode = node;
    }
  }
}
