/*
 * Describes which commands a list should show, and tags each list entry with the same three
 * properties: a command group, a set of control-element bits and a macro type. One instance acts
 * as the selector, built from a combo-box position or from explicit values, and Matches tests
 * another instance, an entry's own filter, against it. The parameterless constructor and
 * initNoControls give macro-only entries of any group, while initAny also admits ribbon and
 * toolbar elements.
 */
using System;

namespace Autodesk.AutoCAD.Customization
{
	public class CommandListFilter
    {
		/// <summary>
		/// Any is 0 and User is 1, so Vertical0 has value 2 and Vertical N has value N + 2;
		/// verticalCommandGroup depends on this layout.
		/// </summary>
		public enum CommandGroup
		{
			Any = 0,
			User,
			Vertical0,
			Vertical1,
			Vertical2,
			Vertical3,
			Vertical4,
			Vertical5,
			Vertical6,
			Vertical7,
			Vertical8,
			Vertical9,
			Vertical10,
			Vertical11,
			Vertical12,
			Vertical13,
			Vertical14,
			Vertical15,
			Vertical16,
			Vertical17,
			Vertical18,
			Vertical19,
		};
		[Flags]
		public enum ControlElement
		{
			Macro   = 0x01,
			Ribbon  = 0x02,
			Toolbar = 0x04,
		};
		//
		private CommandGroup m_commandGroup;
		/// <summary>
		/// Holds a combination of ControlElement bits stored as an int; Matches needs at least one
		/// bit shared between selector and entry.
		/// </summary>
		private int //ControlElement
					m_controlElementFlags;
		private MacroType m_macroType;
									   //
		private void initAny()
		{
			m_commandGroup = CommandGroup.Any;
			m_controlElementFlags = (int)ControlElement.Macro | (int)ControlElement.Ribbon | (int)ControlElement.Toolbar;
			m_macroType = 0; // 0 = anything
		}
		private void initNoControls()
		{
			m_commandGroup = CommandGroup.Any;
			m_controlElementFlags = (int)ControlElement.Macro;
			m_macroType = 0; // 0 = anything
		}
		public CommandListFilter()
		{
			initNoControls();
		}
		public CommandListFilter( CommandListFilter.ControlElement controlElement )
		{
			initAny();
			m_controlElementFlags = (int)controlElement;
		}
		public CommandListFilter( CommandListFilter.CommandGroup command, MacroType mt )
		{
			m_commandGroup = command;
			m_controlElementFlags = (int)ControlElement.Macro;
			m_macroType = mt;
		}
		/// <summary>
		/// Maps a zero-based vertical index to its group by numeric value: i = 3 becomes 5, which
		/// parses to Vertical3.
		/// </summary>
		public static CommandGroup verticalCommandGroup( int i)
		{
			i += 2;// CommandGroup.Vertical0
			return (CommandGroup)Enum.Parse( typeof( CommandGroup), i.ToString() );
		}
		/// <summary>
		/// Turns a combo-box position into a selector. Positions from firstVerticalIndex through
		/// the next nVerticals items select a vertical group. Later positions are shifted down by
		/// nVerticals so the fixed cases keep their numbers. For example, with firstVerticalIndex
		/// 14 and nVerticals 2, position 15 gives Vertical1 and position 19 becomes 16, which
		/// selects Action. Positions that match no case keep the macro-only, any-group state.
		/// </summary>
		public CommandListFilter( int comboBoxSelection, int firstVerticalIndex, int nVerticals )
		{
			initNoControls();
			if( firstVerticalIndex <= comboBoxSelection && comboBoxSelection < firstVerticalIndex + nVerticals ) {// it's a Vertical#N
				//  (firstVerticalIndex, firstVerticalIndex + nVerticals - 1) <==> (CommandGroup.Vertical0, CommandGroup.Vertical19 )
				m_commandGroup = verticalCommandGroup( comboBoxSelection - firstVerticalIndex ); return;
			}
			if( firstVerticalIndex + nVerticals <= comboBoxSelection ) {
				comboBoxSelection -= nVerticals;
			}
			switch( comboBoxSelection ) {
				case 1://All
					initAny(); break;
				case 2:// User Command
					m_commandGroup = CommandGroup.User; break;
				case 3:// Controls only
					m_controlElementFlags = (int)ControlElement.Toolbar; break;
				case 4:// Controls only
					m_controlElementFlags = (int)ControlElement.Ribbon; break;
				case 5:// Menu Macros
					m_macroType = MacroType.MenuMacro; break;
				case 6:// Aliases, no macro
					m_macroType = MacroType.Alias; break;
				case 7:// Keyboard Shortcuts
					m_macroType = MacroType.KeyboardShortcut; break;
				case 8:// Mouse Buttons
					m_macroType = MacroType.MouseButton; break;
				case 9:// Menu Bar
					m_macroType = MacroType.MenuBarMacro; break;
				case 10:// Screen menu
					m_macroType = MacroType.ScreenMenu; break;
				case 11:// Manufacturer Menu
					m_macroType = MacroType.ManufacturerMenu; break;
				case 12:// Context Menus
					m_macroType = MacroType.ContextMenu; break;
				case 13:
					m_macroType = MacroType.TemporaryOverride; break;
				default:
					break;
				case 16:// Legacy
					m_macroType = MacroType.Action; break;
			};
		}
		/// <summary>
		/// Tests an entry's filter against this selector. The groups must agree unless this
		/// selector's group is Any, and the control bits must overlap. The macro types must either
		/// be equal, or this selector's type must be MacroType.Any, which admits every entry type
		/// except Action and DialogControl.
		/// </summary>
		public bool Matches( CommandListFilter clEntry )
		{
			if( m_commandGroup != clEntry.m_commandGroup
				&& CommandGroup.Any != m_commandGroup )
			{
				return false;
			}
			if(0 == ( m_controlElementFlags & clEntry.m_controlElementFlags ) ) {
				return false;
			}
			return m_macroType == clEntry.m_macroType
				|| ( (MacroType.Any) == m_macroType
					&& MacroType.Action != clEntry.m_macroType
					&& MacroType.DialogControl != clEntry.m_macroType
				);
		}
		public MacroType MacroType { get { return m_macroType; } }
		public bool IsLegacy { get { return MacroType.Action == m_macroType; } }
		/// <summary>
		/// True when the Toolbar or Ribbon bit is set; the Macro bit on its own does not count.
		/// </summary>
		public bool IncludesAnyControls { get { return 0 != (m_controlElementFlags & ((int)ControlElement.Toolbar|(int)ControlElement.Ribbon) );}}
	}
}
