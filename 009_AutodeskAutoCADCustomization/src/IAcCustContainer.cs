using System;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Defines the additional methods required by containers for uniform
    /// handling within the rest of the code and UI.
    /// </summary>
    public interface IAcCustContainer
    {
        /// <summary>
        /// Move the topmost object so it 'precedes' the insertBefore object.
        /// </summary>
        /// <param name="insertBefore">The type of the object must match the containing object</param>
        /// <param name="movedItems">An array of the type of the object to be moved; we'll use the first</param>
        /// <returns>new the same arraylist each item having been moved</returns>
        ArrayList moveItems(Object insertBefore, ArrayList movedItems);


        /// <summary>
        /// Removes the item from its container.  This needs to be
        /// overridden in at least the following cases:  macros in popmenus, macros and aux in toolbars
        /// and sub toolbars because these objects have external references to their contained types.
        /// Handle these cases by defining a deleteItem(string uid) method in these containers.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>true if the item was successfully deleted</returns>
        bool deleteElement(object item);
    }
}
