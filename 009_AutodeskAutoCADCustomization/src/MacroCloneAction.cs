namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Specify macro action when clone macro
	/// </summary>
	public enum MacroCloneAction {
		/// <summary>
		/// How cloning a macro handles a macro that already exists.
		/// </summary>
		Replace,
		Rename,
		UseExist,
		Check
	}
}
