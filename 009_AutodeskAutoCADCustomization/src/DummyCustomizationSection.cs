namespace Autodesk.AutoCAD.Customization {
    /// <summary>
    /// Provides a placeholder for 3rd-party customizations that have not been explicitly
    /// loaded into AutoCAD.  It is different from the custom section maintained in AutoCAD's
    /// internal customization section which is not visible via API and where the method
    /// below does not necessarily return false.
    /// </summary>
    public class DummyCustomizationSection : CustomizationSection {
        private string m_menuGroupName;

        public DummyCustomizationSection(string menuGroupName) {
            this.m_menuGroupName = menuGroupName;
        }

        // This is used establish context menu options in the Tree widget.
        public bool ReadOnly => true;

        /// <summary>
        /// Only the group name is kept. The lookups below always return null, so callers get no
        /// macros, pop menus or toolbars from this section.
        /// </summary>
        public override string MenuGroupName => this.m_menuGroupName;

        // Concrete implementations.

        public override MenuMacro getMenuMacro(string macroUid) => null;
        public override PopMenu getPopMenu(string uid) => null;
        public override Toolbar getToolbar(string uid) => null;
    }
}
