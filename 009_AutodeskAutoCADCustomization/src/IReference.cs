namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// IReference provides a list of possible MenuMacros for a particular PropertyBag entry.
    /// </summary>
    public interface IReference
	{
        /// <summary>
        /// Get the Macro object that has this id.
        /// </summary>
        MenuMacro GetMenuMacro();

        /// <summary>
        /// The id of a MenuMacro that's assigned to the scoped item.
        /// </summary>
		string MacroID { get; set; }

		/// <summary>The command run, or null when the id names none.</summary>
		MenuMacro MenuMacroReference { get; }
    }
}
