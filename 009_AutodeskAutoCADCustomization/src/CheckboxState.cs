namespace Autodesk.AutoCAD.Customization
{
	/// <summary>A node's check box in the editor's tree, as the tree's state image: Hidden shows none.</summary>
	public enum CheckboxState
	{
		Hidden
	}
}
