using System;
using System.Text;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// RootNodeTag - stores node data for root nodes (partial
    ///  CUI files and menu groups)
    /// </summary>
    public class RootNodeTag : IPropertyProvider
    {
        /// <summary>
        /// The tree node owning this tag; its file object carries the stored group name.
        /// </summary>
        private CUITreeNode m_node;
        private String m_menuGroupName;

        /// <summary>
        /// RootNodeTag constructor.
        /// </summary>
        /// <param name="node"></param>
        public RootNodeTag(CUITreeNode node)
        {
            m_node = node;
            // Without a loaded file the node's text stands in as the group name, though the other
            // members still read the file.
            m_menuGroupName = (m_node.CUIFile != null)?
                m_node.CUIFile.getMenuGroupName():node.Text;
        }

        #region IPropertyProvider Members

        /// <summary>
        /// Required by IPropertyProvider, but not used here.
        /// </summary>
        /// <returns></returns>
        public string getUid()
        {
            return null;
        }

        /// <summary>
        /// Gathers properties from the selected object (node)
        /// and presents them to the property grid.
        /// </summary>
        /// <param name="resolver"></param>
        /// <returns></returns>
        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            // Groups loaded from partial customization files show their name read-only, so only
            // the main file's group can be renamed from the grid.
            bool m_readOnly = (m_node is CUIPartialCUIFileNode)?true:false;

            PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);

            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this,
                "MenuGroupName", LocalResources.GetString("PROP_Name_Name"),
                typeof(String), Util.PROP_CAT_General,
                LocalResources.GetString("PROP_Description_MenuGroup_Name"),
                MenuGroupName, m_readOnly));

            // The file name is always read-only and is read from the file object itself, not from
            // this tag.
            if (m_node.CUIFile != null)
            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(
                m_node.CUIFile, "FileName",
                LocalResources.GetString("PROP_Name_Filename"),
                typeof(String), Util.PROP_CAT_General,
                LocalResources.GetString("PROP_Description_Filename"),
                m_node.CUIFile.FileName, true));

            return bag;
        }

        /// <summary>
        /// Updates the tree view when change notifications
        /// are passed from a property grid.
        /// </summary>
        /// <param name="resolver"></param>
        public void UpdateViews(IUidResolver resolver)
        {
            // tree views are case-sensitive, so make sure this
            // name is uppercase for comparison operations...
            m_menuGroupName = m_menuGroupName.ToUpper();

            // did the name actually change?
            if (m_menuGroupName == m_node.CUIFile.getMenuGroupName())
                return;

            // The duplicate check runs on the uppercased name, so names that differ only in case
            // count as the same group.
            CustWrap dupe = m_node.cuiFileFromGroup(m_menuGroupName);

            if (null != dupe)
            {
                // message = "A/An {0} named "{1}" already exists."
                string msg = LocalResources.GetString("MSG_DuplicateElement");
                // replace {0} with item type/name
                string arg1 = LocalResources.GetString("MSG_MenuGroupName");
                // The uppercased candidate is shown, so the alert may differ in case from what the
                // user typed.
                string arg2 = m_menuGroupName;
                string warning = String.Format(msg, arg1, arg2);
                MainForm.ShowAlert(warning);
                // restore the original name...
                m_menuGroupName = m_node.CUIFile.getMenuGroupName();
                // The grid edit is undone by restoring the stored name; nothing is renamed and the
                // command grid is not refreshed.
                return;
            }

            // update the CCWrap object...
            m_node.CUIFile.RenameMenuGroup(m_menuGroupName);

            // tell the grid to update its views
            MainForm.mainTab.CustPageCmdListCtrl.UpdateGrid();
        }
        #endregion

        // BEGIN property accessors...

        /// <summary>
        /// Allows the Filename property to be displayed in the grid
        /// </summary>
        public string Filename
        {
            get
            {
                return m_node.CUIFile.FileName;
            }
        }

        /// <summary>
        /// Allows the MenuGroupName property to be displayed as editable
        /// in the grid.
        /// </summary>
        public string MenuGroupName
        {
            set
            {
                m_menuGroupName = value;
            }

            get
            {
                return m_menuGroupName;
            }
        }

    }
}
