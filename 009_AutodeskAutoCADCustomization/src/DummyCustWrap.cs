namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Resolver standing in for a menu group that cannot be edited: reports itself read-only and
	/// resolves no UIDs.
	/// </summary>
	public class DummyCustWrap : IUidResolver
	{
		public DummyCustWrap(string menuGroupName)
		{
			m_menuGroupName = menuGroupName;
		}		// ctor

		private string m_menuGroupName;

		#region IUidResolver Members

		public bool isReadOnly()
		{
			return true; // we are a dummy, after all
		}		// isReadOnly

		/// <summary>
		/// Nothing is written back for a read-only group, so there is no dirty state to track.
		/// </summary>
		public void makeDirty()
		{
			// not needed - NOP
		}		// makeDirty

		public string getMenuGroupName()
		{
			return m_menuGroupName;
		}		// getMenuGroupName

		public MenuMacro getMenuMacro(string macroUid)
		{
			// always return null
			return null;
		}		// getMenuMacro

		public PopMenu getPopMenu(string uid)
		{
			// always return null
			return null;
		}		// getPopMenu

		public Toolbar getToolbar(string uid)
		{
			// always return null
			return null;
		}		// getToolbar

		#endregion
	}
}
