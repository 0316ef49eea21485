using System;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Supported actions
	/// </summary>
	public enum ButtonControlAction
	{
		// on select icon
		IconSelected,
		// on edit button
		EditButton,
		// on export button
		ExportButton
	};

	/// <summary>
	/// Button control event arguments
	/// </summary>
	public class ButtonControlEventArgs : EventArgs 
	{

		/// <summary>
		/// initialize with control action, resource id and section with resources
		/// </summary>
		public ButtonControlEventArgs(ButtonControlAction action, String resourceId, 
			Object macro, CustomizationSection resolver, 
			bool smallSelected, bool largeSelected)
		{
			// Values are stored as given. From ButtonControl, resourceId is an empty string when
			// nothing is selected.
			m_action = action;
			m_resourceId = resourceId;
			m_resolver = resolver;
			m_macro = macro;
			m_smallSelected = smallSelected;
			m_largeSelected = largeSelected;
		}

		/// <summary>
		/// Get event action
		/// </summary>
		public ButtonControlAction Action
		{
			get
			{
				return m_action;
			}
		}

		/// <summary>
		/// Get resource id 
		/// </summary>
		public String ResourceId
		{
			get
			{
				return m_resourceId;
			}
		}

		/// <summary>
		/// Get resolver
		/// </summary>
		public CustomizationSection Resolver
		{
			get
			{
				return m_resolver;
			}
		}

		/// <summary>
		/// Get macro
		/// </summary>
		public Object Macro
		{
			get
			{
				return m_macro;
			}
		}

		/// <summary>
		/// Get small checked
		/// </summary>
		public bool SmallSelected
		{
			get
			{
				return m_smallSelected;
			}
		}

		/// <summary>
		/// Get large checked
		/// </summary>
		public bool LargeSelected
		{
			get
			{
				return m_largeSelected;
			}
		}

		/// <summary>
		/// Generate string presentation of the object
		/// </summary>
		public override String ToString()
		{
			// Produces, for example, "IconSelected[name]", or "IconSelected[]" when no icon is
			// selected.
			return m_action.ToString() + "[" + m_resourceId + "]";
		}

		#region member variables

		private ButtonControlAction m_action; // action
		private String m_resourceId; // resource id 
		private CustomizationSection m_resolver; // resource resolver
		private object m_macro;
		/// <summary>
		/// Both flags are true when "Both" is chosen in ButtonControl.
		/// </summary>
		private bool m_smallSelected;
		private bool m_largeSelected;

		#endregion
	}

} // namespace Autodesk.AutoCAD.Customization
