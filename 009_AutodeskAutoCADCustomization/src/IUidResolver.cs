using System;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// The IUidResolver interface defines the services provided
    /// by an object that is shared ('contained') by the LiveCPanel
    /// TreeView and the AliasCPanel TreeView.   The service provider
    /// is required to find a particular item within the model by
    /// its Uid.  The implementation is required to, at least, manage
    /// the properties of the Workspace and itself.  It is required to
    /// resolve the UIDs of the item's or tool's members, but it does
    /// not manage the properties of those tools.  These responsibilities
    /// are left to the TreeView.
    /// </summary>
    public interface IUidResolver
    {
        /// <summary>
        /// Return true if this Wokspace is readonly
        /// </summary>
        bool isReadOnly();

        /// <summary>
        /// Mark the underlying Workspace as DIRTY
        /// </summary>
        void makeDirty();
        
        /// <summary>
        /// Return the name of the Menu Group
        /// associated with this RM model
        /// </summary>
        String getMenuGroupName();
        
        /// <summary>
        /// unconditionally find a Macro based on uid
        /// and return it or throw an exception if it cannot be found.
        /// </summary>
        /// <param name="macroUid">macro uid</param>
        /// <returns>return by reference the uid</returns>
        MenuMacro getMenuMacro(string macroUid);

        /// <summary>
        /// unconditionally find a Popmenu based on uid
        /// and return it or throw an exception if it cannot be found
        /// </summary>
        /// <param name="uid">popmenu uid</param>
        /// <returns>the external reference</returns>
        PopMenu getPopMenu(string uid);

        /// <summary>
        /// unconditionally find a ToolBar based on uid
        /// and return it or throw an exception if it cannot be found
        /// </summary>
        /// <param name="uid">toolbar uid</param>
        /// <returns>the external reference</returns>
        Toolbar getToolbar(String uid);

	}
}
