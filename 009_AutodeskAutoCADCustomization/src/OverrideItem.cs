/*
 * Stores one macro assignment of a temporary override, the key state it applies to and the UID of
 * its menu macro, under a parent Override. The key state is serialized as "up" or "down". A change
 * to the macro UID is passed on as a revision of the parent. The macro itself is looked up by UID
 * in the customization's table.
 */
using System.Xml.Serialization;
using System.Drawing.Design;


namespace Autodesk.AutoCAD.Customization
{
	[XmlType()]
	public class OverrideItem : PostProcessable, IReference
	{
		public OverrideKeyState KeyState
		{
			get { return m_keyState; }
		}
		public string SerializedKeyState
		{
			get 
			{ 
				// Down, and any other value, is written as "down".
				switch(m_keyState)
				{
					case OverrideKeyState.Up:
						return "up";
					case OverrideKeyState.Down:
					default:
						return "down";
				}
			}
			set
			{
				// Reading is case-sensitive, and any value other than "up" falls back to Down, so
				// "Up" or an empty string reads as Down.
				switch(value)
				{
					case "up":
						m_keyState = OverrideKeyState.Up;
						break;
					case "down":
						m_keyState = OverrideKeyState.Down;
						break;
					default:
						m_keyState = OverrideKeyState.Down;
						break;
				}
			}
		}

		[XmlIgnore]
		public new Override Parent
		{
			get { return (Override)base.Parent; }
			set { base.Parent = value; }
		}

		private string m_macroID;
		public string MacroID
		{
			get { return m_macroID; }
			set
			{
				// The revision is only bumped when the UID actually changes.
				if(m_macroID!=value)
				{
					m_macroID = value;
					UpdateRevision();
				}
			}
		}

		// ctors
		// default contstructor for Xml Serialization
		public OverrideItem() : base(null) {}
		public OverrideItem(string macroID, OverrideKeyState keyState, Override par)
			: base(par)
		{
			m_macroID = macroID;
			m_keyState = keyState;
			// The macro must already be registered under macroID, since its type is set to
			// Overrides through the UID table lookup here.
			this.GetMenuMacro().macro.type = MacroType.Overrides;
		}
		
		// methods
		public override void PostProcess(PostProcessable par)
		{
			base.PostProcess((Override)par);
		}

		[XmlAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		private OverrideKeyState m_keyState = OverrideKeyState.Down;

		/// <summary>
		/// Without a parent there is nothing to mark, so the change is only stored.
		/// </summary>
		private void UpdateRevision()
		{
			if(this.Parent != null)
				Parent.UpdateRevision();
		}

		[XmlIgnore]
		public MenuMacro MenuMacroReference => MacroID == null ? null : GetMenuMacro();

		public MenuMacro GetMenuMacro()
		{
			return (MenuMacro)GetCUI().UIDTable[this.MacroID];
		}
	}
}
