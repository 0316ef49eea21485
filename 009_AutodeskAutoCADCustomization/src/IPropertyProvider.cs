namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// The interface used  for creation of PropertyBags with dynamic expander titles 
    /// that match the LiveCPanel behaviors.
    /// </summary>
	public interface IPropertyProvider
	{
        /// <summary>
        /// Return the selected item's uid
        /// </summary>
        string getUid();

        /// <summary>
        /// Build a PropertyBag that represents the Property Editor
        /// for a node in the Live CPanel view.
        /// </summary>
        PropertyBag GetPropertyBag(IUidResolver resolver);

        /// <summary>
        /// Tell all views that the object has changed and they
        /// should update to reflect the new state.
        /// </summary>
        /// <param name="resolver"></param>
        void UpdateViews(IUidResolver resolver);
    }
}
