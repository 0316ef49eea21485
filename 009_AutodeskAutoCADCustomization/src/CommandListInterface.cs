namespace Autodesk.AutoCAD.Customization
{	
	///<summary>
	/// A shell around CommandListControl.
	///</summary>
	public class CommandListInterface
	{
		/// <summary>
		/// The filter pairs the group with the macro type so each entry can be filtered by both.
		/// </summary>
		static private void addCommandListEntryFromMacro( CommandList commandList, CustomizationSection resolver, CommandListFilter.CommandGroup commandGroup, MenuMacro menuMacro)
		{
			MacroType macroType = menuMacro.macro.type;
			CommandListFilter filter = new CommandListFilter( commandGroup, macroType);
			CommandListEntry entry = new CommandListEntry( resolver, menuMacro, filter);
			commandList.Add( entry);
		}

		///<summary>
		/// Fill the CommandList with the macros from the supplied CUI, list in the
		/// supplied CommandListControl.
		///</summary>
		///<param name="grps">The set of MacroGroups to put into the list</param>
		///<param name="clc">The command list control to be filled with entries</param>
		///<param name="cui">The CUI that controls the resolution of entries</param>
		///<param name="commandList">The collection to fill with entries <seealso cref="CommandListEntry"/></param>
		static private void MacroGroupsPopulateHelper(MacroGroupCollection grps, CommandListControl clc, CustomizationSection cui, CommandList commandList)
		{
			CommandListFilter.CommandGroup commandGroup;
			foreach (MacroGroup macroGrp in grps)
			{
				// Only Class A groups get their own named group; every other group is listed under
				// User.
				if (macroGrp.IsClassA())
				{
					commandGroup = clc.addCommandGroup(macroGrp.Parent.Name);
				}
				else
				{
					commandGroup = CommandListFilter.CommandGroup.User;
				}

				foreach (MenuMacro menuMacro in macroGrp.MenuMacros)
				{
					Macro m = menuMacro.macro;
					addCommandListEntryFromMacro( commandList, cui, commandGroup, menuMacro);
				}
			}

			// Establish the event hookups that allow the CommandListControl to track Macro name changes via the parent's (i.e. New) button
			((MenuGroupItemsCollection)grps).Owner.MacroNameChanged += new MacroNameChangedEventHandler(clc.updateEntry);
		}

		///<summary>
		/// Fill the CommandList with the macros from the
		/// supplied CUI, and list in the supplied CommandListControl. This is called by the CuiPkt.
		///</summary>
		///<param name="clc">The CommandListControl to be filled with entries</param>
		///<param name="cui">The CUI that controls the resolution of entries</param>
		static public void PopulateFromCUI(CommandListControl clc, CustomizationSection cui)
		{
			MacroGroupCollection mgc = cui.MenuGroup.MacroGroups;
			if (null != mgc)
			{
				CommandList commandList = new CommandList();
				MacroGroupsPopulateHelper(mgc, clc, cui, commandList);
				clc.SetEntries( commandList);
			}
			
			if (cui != null)
			{
				clc.EnableNewButton( !cui.ReadOnly );
			}
			else
			{
				clc.EnableNewButton(false);
			}
		}

		///<summary>
		/// Fill the CommandList with the macros from all active CUIs, and list in the
		/// supplied CommandListControl. This is called by the CustomizeUI command.
		///</summary>
		///<param name="clc">The CommandListControl to be filled with entries</param>
		static public void PopulateFromMainCuiAndAllPartialCuis(CommandListControl clc)
		{
			// Main first, then enterprise; each is followed by its partial files, all into one
			// shared list.
			var afcui = new CustomizationSection[]{Document.MainCuiFile, Document.EnterpriseCUIFile};
			CommandList commandList = new CommandList();
			foreach( var afmaincui in afcui)
			{
				if (null != afmaincui)
				{
					MacroGroupCollection mgc = afmaincui.MenuGroup.MacroGroups;
					if (null != mgc)
					{
						MacroGroupsPopulateHelper(mgc, clc, afmaincui, commandList);
					}
					var partialCUIs = afmaincui.getPartialCUIs();
					foreach (CustomizationSection cuiPartial in partialCUIs)
					{
						mgc = cuiPartial.MenuGroup.MacroGroups;
						if (null != mgc)
						{
							MacroGroupsPopulateHelper(mgc, clc, cuiPartial, commandList);
						}
					}
				}
			};

			// Main file is preferred as the target for new commands, with enterprise as fallback.
			CustomizationSection cuiNew = null != Document.MainCuiFile ? Document.MainCuiFile : Document.EnterpriseCUIFile;
			clc.menuGroup = cuiNew.MenuGroup;
			clc.SetEntries( commandList);

			if (cuiNew != null)
			{
				clc.EnableNewButton( !cuiNew.ReadOnly );
			}
			else
			{
				clc.EnableNewButton(false);
			}
		}

		///<summary>
		/// Add a new macro to the cui and return it
		///</summary>
		///<param name="list">The CommandListControl to add the menu macro entry to</param>
		///<param name="cui">The CUI to add a new item to</param>
		///<returns>The new menu macro</returns>
		static public MenuMacro AddNew( CommandListControl list, CustomizationSection cui)
		{
			// New commands always go in the User group, then are scrolled to and opened as if
			// double-clicked.
			MenuMacro newMenuMacro = cui.CreateNewMenuMacro();
			CommandListFilter.CommandGroup cmdGrp = CommandListFilter.CommandGroup.User;
			addCommandListEntryFromMacro( list.Entries, cui, cmdGrp, newMenuMacro);
			list.UpdateGrid();
			list.ScrollToSingleUid(new UidPair(cui, newMenuMacro.ElementID));
            list.FireCommandDoubleClicked();
			return newMenuMacro;
		}
	}
}
