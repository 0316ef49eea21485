using System;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Autodesk.AutoCAD.Internal.Forms;
using Autodesk.AutoCAD.Internal;
using System.Resources;
using Autodesk.Internal.Windows;
namespace Autodesk.AutoCAD.Customization
{
	public class CommandListControl : UserControl
	{
		private const string kRegistrySubKeySuffix = "CommandListControl";

		private System.ComponentModel.IContainer components;
		private Autodesk.AutoCAD.Customization.CategorySelector categorySelector;
		private Autodesk.AutoCAD.Customization.CommandListViewDragDrop listView1;
		private Autodesk.Internal.Windows.ControlToolTip toolTip1 = new Autodesk.Internal.Windows.ControlToolTip();
		private System.Windows.Forms.ToolStrip CommandListToolBar;
		private System.Windows.Forms.ToolStripButton NewButton;
		private System.Windows.Forms.TextBox searchBox;
		private System.Windows.Forms.ToolStripButton FindButton;
		private System.Windows.Forms.ToolStrip CommandListToolBarSearch;
		private System.Windows.Forms.ToolStripButton searchButton;
		private System.Windows.Forms.ToolStripButton clearButton;
		private string m_prevFilterStr = "";

		private MenuGroup m_menuGroup;

		private bool _controlsAddedToCommandList = false;
		private bool mAdding = false;

		public CommandListControl()
		{
			InitializeComponent();
			// The column layout is read under the same key that StoreToRegistry writes. That key
			// is also the control's Name.
			LoadFromRegistry();

			ResourceManager resources = new ResourceManager(typeof(CommandListControl));
			listView1.defineColumns(resources);
			searchButton.ToolTipText = LocalResources.GetString("TT_CommandList_SearchButton");
			searchBox.Text = LocalResources.GetString("MSG_CommandList_Search");
			searchBox.LostFocus += new EventHandler( searchBox_LostFocus );
			searchBox.GotFocus += new EventHandler( searchBox_GotFocus );
			clearButton.Visible = false;
			searchButton.Visible = true;
			CommandListToolBar.ImageList = CommandListToolBarSearch.ImageList = GlobalResources.GetImageList( components, new string[]{ "CreateNewCommand_16",
				"FindCommandOrText_16", "FilterCommands_16", "CancelSearch_16" } );
			CommandListToolBar.Renderer =  CommandListToolBarSearch.Renderer = ToolStripDefaultRenderer.Dialog;
			listView1.HideSelection = false;
			listView1.SubItemEndEditing += new SubItemEndEditingEventHandler(listView1_SubItemEndEditing);
			// Add tool tip
			toolTip1.SetToolTip(categorySelector, resources.GetString("categorySelector.ToolTip"));
			toolTip1.SetToolTipForChildItems(CommandListToolBarSearch);
			toolTip1.SetToolTipForChildItems(CommandListToolBar);
		}
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
		}
		protected override void Dispose(bool disposing)
		{
			// CommandListControl is the top level user control.  It contains the
			// the category filter combo at the top, and the CommandListViewDragDrop
			// at the bottom. The instance of that control that contains the locally-
			// created searchBox is destroyed first. At that time it is removed from
			// the Controls collection of its parent (CommandListControl). Thereafter
			// CommandListControl is destroyed, and disposes of all its controls.
			// Any outstanding control would also be destroyed, and would alert this
			// user control via the RemovedFromControlCollection() method. To avoid a
			// double-dispose situation we set this reference to null as suggested by
			// the Remarks area of MSDN help for the Dispose() method.
			searchBox = null;
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandListControl));
			this.categorySelector = new CategorySelector();
			this.CommandListToolBar = new System.Windows.Forms.ToolStrip();
			this.CommandListToolBar.AllowClickThrough = true;
			this.FindButton = new System.Windows.Forms.ToolStripButton();
			this.NewButton = new System.Windows.Forms.ToolStripButton();
			this.searchBox = new System.Windows.Forms.TextBox();
			this.listView1 = new CommandListViewDragDrop();
			this.CommandListToolBarSearch = new System.Windows.Forms.ToolStrip();
			this.CommandListToolBarSearch.AllowClickThrough = true;
			this.searchButton = new System.Windows.Forms.ToolStripButton();
			this.clearButton = new System.Windows.Forms.ToolStripButton();
			this._controlsAddedToCommandList = false;
			this.SuspendLayout();
			// 
			// categorySelector
			// 
			resources.ApplyResources(this.categorySelector, "categorySelector");
			this.categorySelector.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.categorySelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.categorySelector.Items.AddRange(new object[] {
															   resources.GetString("categorySelector.AllCommands"),
															   resources.GetString("categorySelector.AllCommandsAndControls"),
															   resources.GetString("categorySelector.Custom"),
															   resources.GetString("categorySelector.ToolbarControls"),
															   resources.GetString("categorySelector.RibbonControls"),
															   resources.GetString("categorySelector.Items3"),
															   resources.GetString("categorySelector.Items4"),
															   resources.GetString("categorySelector.Items5"),
															   resources.GetString("categorySelector.Items6"),
															   resources.GetString("categorySelector.Items7"),
															   resources.GetString("categorySelector.Items8"),
															   resources.GetString("categorySelector.Items9"),
															   resources.GetString("categorySelector.Items10"),
															   resources.GetString("categorySelector.Items11"),
															   resources.GetString("categorySelector.Items12"),
															   resources.GetString("categorySelector.Items13"),
															   resources.GetString("categorySelector.Items14")});
			this.categorySelector.Name = "categorySelector";
			this.categorySelector.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// CommandListToolBar
			// 
			resources.ApplyResources(this.CommandListToolBar, "CommandListToolBar");
			this.CommandListToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								this.FindButton,
																								this.NewButton});
			this.CommandListToolBar.Name = "CommandListToolBar";
			this.CommandListToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.CommandListToolBar.BackColor = System.Drawing.Color.Transparent;
			this.CommandListToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.CommandListToolBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CommandListToolBar_ButtonClick);
			// 
			// FindButton
			// 
			resources.ApplyResources(this.FindButton, "FindButton");
			this.FindButton.Name = "FindButton";
			// 
			// NewButton
			// 
			resources.ApplyResources(this.NewButton, "NewButton");
			this.NewButton.Name = "NewButton";
			// 
			// searchBox
			// 
			resources.ApplyResources(this.searchBox, "searchBox");
			this.searchBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.searchBox.Name = "searchBox";
			this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged);
			// 
			// listView1
			// 
			this.listView1.AllowDrop = true;
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.AutoArrange = false;
			this.listView1.DoubleClickActivation = false;
			this.listView1.FullRowSelect = true;
			this.listView1.Name = "listView1";
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.VirtualMode = true;
			// 
			// CommandListToolBarSearch
			// 
			resources.ApplyResources(this.CommandListToolBarSearch, "CommandListToolBarSearch");
			this.CommandListToolBarSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									  this.searchButton,
																									  this.clearButton});
			this.CommandListToolBarSearch.Name = "CommandListToolBarSearch";
			this.CommandListToolBarSearch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.CommandListToolBarSearch.BackColor = System.Drawing.Color.Transparent;
			this.CommandListToolBarSearch.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.CommandListToolBarSearch.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CommandListToolBarSearch_ButtonClick);
			// 
			// searchButton
			// 
			resources.ApplyResources(this.searchButton, "searchButton");
			this.searchButton.Name = "searchButton";
			// 
			// clearButton
			// 			
			resources.ApplyResources(this.clearButton,"clearButton");
			this.clearButton.Name = "clearButton";

			// 
			// CommandListControl
			// 
			this.Controls.Add(CommandListToolBarSearch);
			this.Controls.Add(this.searchBox);
			this.Controls.Add(this.CommandListToolBar);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.categorySelector);
			this.Name = kRegistrySubKeySuffix;
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public delegate void EventDelegate(object from, CommandListEventArgs args);
		public event EventDelegate EventHandler;

		protected virtual void OnEvent(CommandListEventArgs args)
		{
			// With no subscribers, actions are dropped silently.
			if (EventHandler != null)
				EventHandler(this, args);
		}

		public void CommandEdit(UidPair uidPair)
		{
			OnEvent(new CommandListEventArgs(EventAction.Edit, uidPair));
		}

		public void CommandReset(UidPair uidPair)
		{
			OnEvent(new CommandListEventArgs(EventAction.Reset, uidPair));
		}

		public void CommandNew()
		{
			OnEvent(new CommandListEventArgs(EventAction.New));
		}

		public bool CommandRename(UidPair uidPair)
		{
			// Note the use of a temporary TextBox. We must do this so that we can use the
			// tab key to move across the three columns of the grid. The TextBox algorithm
			// in the .NET grid control automatically calls Parent.ProcessKeyEvent(), at
			// which time it does not get the Tab. Instead, we set our own local textbox
			// to have this user control as its parent, and supply our own handling of
			// the Tab key accordingly.
			TextBox tempTextBox = new TextBox();
			tempTextBox.Parent = this;
			// Column 1 is the name column, the same sub-item updateEntryHelper writes to.
			listView1.StartEditing(tempTextBox, listView1.getItem(uidPair), 1);

			return true;
		}

		// Delete the commands and controls provided
		public bool CommandDelete(SelectedUidList commandUids)
		{
			OnEvent(new CommandListEventArgs(EventAction.Delete, commandUids));
			return true;
		}

		public void CommandDropped(CommandList commandList)
		{
			SelectedUidList selectedUids = new SelectedUidList();

			// Only add new entries that are not already in the entries list.
			foreach (CommandListEntry entry in commandList)
			{
				// A dropped entry whose UidPair is already listed is skipped. If every entry is a
				// duplicate, no Dropped event is raised and the grid is left alone.
				if (-1 == indexOfUid(entry.UidPair, false))
				{
					selectedUids.Add(entry.UidPair);
					this.Entries.Add(entry);
				}
			}
			
			if (0 < selectedUids.Count)
			{
				OnEvent(new CommandListEventArgs(EventAction.Dropped, selectedUids));
				UpdateGrid();
			}
		}

		public void CommandSelected()
		{
			OnEvent(new CommandListEventArgs(EventAction.Selected, listView1.SelectedUids));
		}

		public void FireCommandDoubleClicked()
		{
			OnEvent(new CommandListEventArgs(EventAction.DoubleClick, listView1.SelectedUids));
		}

		public void CommandFind(UidPair uidPair)
		{
			OnEvent(new CommandListEventArgs(EventAction.Find, uidPair));
		}

		public void CommandReplace(UidPair uidPair)
		{
			OnEvent(new CommandListEventArgs(EventAction.Replace, uidPair));
		}

		// Because UidTreeIndexes may not currently be enabled, make certain that
		// the Uids and CommandNames are unique. Names are stored separately
		// from the TreeIndex in the above scenario.
		// Also check the Source of these records to make certain they cross-reference
		// with the set of CUIs.
		private bool allRecordsAreValid(CommandList entries)
		{
			Hashtable uniqueUids = new Hashtable();
			Hashtable uniqueNames = new Hashtable();
			foreach (CommandListEntry entry in entries)
			{
				string uid = entry.Uid;
				if (!uniqueUids.ContainsKey(uid))
					uniqueUids.Add(uid, 1);

				string commandName = entry.CommandName;
				if (!uniqueNames.ContainsKey(commandName))
					uniqueNames.Add(commandName, 1);
				
				string source = entry.Source;
				if (("ACAD" != source) && ("Enterprise" != source) && ("Custom" != source))
				{
					Regex r = new Regex(@"Partial ([^)]+)");
					Match m = r.Match(source);
					bool matchSuccessful = m.Success;
					if (!matchSuccessful)
					{
						break;
					}
				}
			}

			// The list is valid only when every Uid and every CommandName appears once. With 3
			// entries and two sharing a name, the name table holds 2 keys and the result is false.
			return (uniqueUids.Keys.Count == entries.Count && uniqueNames.Keys.Count == entries.Count);
		}

		// Return the index of the item that matches the supplied uid.
		// Note that we do not check the uid's resolver, but just the 
		// uid string itself. This is because the resolver might not be
		// in our loaded set - particularly if the entry is read-only.
		private int indexOfUid(UidPair uidPairToFind, bool required)
		{
			// With no entry list set yet, the count is 0, so every lookup returns -1.
			int count = (null == listView1.AllEntries ? 0 : Entries.Count);
			for (int i = 0; i < count; i++)
				if (Entries[i].UidPair == uidPairToFind)
					return i;

			return -1;
		}

		public void StoreToRegistry()
		{
			listView1.StoreToRegistry(kRegistrySubKeySuffix);
		}

		private void LoadFromRegistry()
		{
			listView1.LoadFromRegistry(kRegistrySubKeySuffix);
		}

		public void ExitEmptyMode()
		{
			categorySelector.Enabled = true;
		}

		public void EnterEmptyMode()
		{
			categorySelector.Enabled = false;
		}

		public void UpdateGrid()
		{
			CommandListFilter filter = categorySelector.filter();
			listView1.repopulate(filter);
		}
		internal void EnableNewButton(bool enable)
		{
			NewButton.Enabled = enable;
		}
		public CommandListEntry entryForUid(UidPair uidPair)
		{
			return Entries[indexOfUid(uidPair, true)];
		}
		public CommandList entriesForUids(SelectedUidList selectedUids)
		{
			CommandList entries = new CommandList();
			foreach (UidPair uidPair in selectedUids)
				entries.Add(entryForUid(uidPair));

			return entries;
		}

		#region Public Properties
		// MainForm.mainTab.CurrentMenu
		public MenuGroup menuGroup
		{
			get {return m_menuGroup;}
			set {m_menuGroup = value;}
		}
		public void EndAdding()
		{
			// categorySelector.Reset() can raise SelectedIndexChanged. mAdding keeps that handler
			// from repopulating, so the grid is rebuilt once, by the UpdateGrid below.
			mAdding = true;
			categorySelector.Reset();
			ExitEmptyMode();
			UpdateGrid();
			mAdding = false;
		}

		// Set the entries to be displayed in the table
		public void SetEntries(CommandList entries)
		{
			// The list view owns the entry list. Entries and every index lookup read it from
			// there.
			listView1.AllEntries = entries;
			EndAdding();
		}

		// Remove the commands and controls provided
		public void Remove(SelectedUidList commandUids)
		{
			// Each index is looked up again after every removal, because RemoveAt shifts the later
			// entries down.
			foreach (UidPair commandUid in commandUids)
				Entries.RemoveAt(indexOfUid(commandUid, true));

			UpdateGrid();
		}

		// The entries displayed in the table
		public CommandList Entries
		{
			get {return listView1.AllEntries;}
		}

		public void updateEntry(object sender, MacroNameChangedEventArgs e)
		{
			UidPair uidPair = new UidPair(e.MacroChanged.CustomizationSection, e.MacroChanged.Parent.ElementID);
			updateEntryHelper(uidPair, e.MacroChanged.Name);
		}

		public void updateEntry(Macro macro)
		{
			UidPair uidPair = new UidPair(macro.Parent.CustomizationSection, macro.Parent.ElementID);
			updateEntryHelper(uidPair, macro.Name);
		}

		private void updateEntryHelper(UidPair uidPair, string name)
		{
			int index = indexOfUid(uidPair, false);

			// We will receive barrage of events for all renames of all IMenuMacros
			// so we can get events to which we do not care. Bail on those if not
			// already in our table.
			if (-1 < index)
			{
				CommandListEntry entry = Entries[index];
				entry.CommandName = name;
				ListViewItem item = listView1.getItem(uidPair);
				if (null != item)
				{
					item.SubItems[1].Text = name;
					item.ImageIndex = BitmapCache.resourceIndex(entry.Icon);

					UpdateGrid();
					
					// The control is repainted at once, so the new name and icon show without
					// waiting for a paint message.
					this.Invalidate(true); 	//repaint control instead of wait for WM_Paint
					this.Update();			//immediately complete the paint.
				}

				// Reposition selection to item being changed
				// Logic mimics CommandListEventArgs( EventAction action, UidPair uidPair )
				ScrollToSingleUid(uidPair);
			}
		}

		public bool ScrollToSingleUid(UidPair uidPair)
		{
			if (null == uidPair)
				return false;

			// If the item is hidden by the current category or search, the view is reset to the
			// default category and searched once more.
			if (!listView1.ScrollToSingleUid(uidPair))
			{
				// Scrolling within a filtered list may not find the item - so reset
				// the control view.
				categorySelector.Reset();
				listView1.repopulate( categorySelector.filter() );

				// Do not check for return false here. Sometimes what is being scrolled
				// to just does not exist in a the parent project's filter, (maybe only
				// in the enterprise). Let the user see the rest of what's in the project.
				return listView1.ScrollToSingleUid(uidPair);
			}
			return true;
		}

		public bool ScrollToSingleUid2(UidPair uidPair, bool isLegacy)
		{
			if (null == uidPair)
				return false;

			// Because guids rather than indexes are used, legacy UID of the legacy name
			// of the non-legacy command is not actually different, but kept for legacy
			// command support if need be (e.g., selection required from a legacy menu).
			MacroType legacyFilterMacroType = isLegacy ? MacroType.kLegacyOnly : MacroType.kNonLegacy;
			// The view is reset only when the current filter's legacy mode differs from the one
			// requested. Otherwise the user's category stays as it is.
			if (categorySelector.filter().MacroType != legacyFilterMacroType)
			{
				// Scrolling within a filtered list may not find the item - so reset
				// the control view.
				if (isLegacy)
					categorySelector.SetToLegacy();
				else
					categorySelector.Reset();
				listView1.repopulate( categorySelector.filter() );
			}

			return listView1.ScrollToSingleUid(uidPair);
		}
		
		public CommandListFilter.CommandGroup addCommandGroup(string verticalName)
		{
			return categorySelector.addCommandGroup(verticalName);
		}

		#endregion Public Properties


		/********************************************************************************/
		/******************************** Event Handlers ********************************/
		/********************************************************************************/
		private void OnNewCommand()
		{
			// Clear any previous search string only. We will leave
			// the category filter in place, due to the following:
			//
			// First if the user has isolated a specific category of
			// commands, they are potentially working in a group.  E.g.,
			// creating side menu commands. They are not likely to change
			// this unless they are creating a new lowermenu item, like a
			// toolbar. (If they create a toolbar they are certainly not
			// going to go back to side menus.)
			//
			// Second, MacroType category filters that are selected at the
			// moment represent the exact filter they must use to save the
			// command. If the user created a new command under a different
			// filter, say (toolbar commands), it would fail to save, and
			// they would not know why.
			//
			// Both of the above scenarios led to content being added but
			// we did not switch to the filter. The user also thought it
			// was just not saved. So likely frustration is minimized by
			// not switching the category filter at all.
			//
			// The search string must be cleared however, because if they
			// do filter on side menus and the search string is "toolbar",
			// the named items will be filtered out. When the add succeeds
			// this newly-selected row will not be scrolled into view.
			clearButton_Click(null, null);

			// Implement method of same name in CategorySelector to
			// be used when user invokes New Command by the main UI.
			categorySelector.Reset();

			// The new command is raised only after the search is cleared. That keeps the new row
			// from being filtered out of view.
			CommandNew();
			// Select the Name cell
			GridItem item = MainForm.mainTab.CustPagePropertyControl.PropertyGrid.SelectedGridItem;
			// When the property grid has a selection, its Name row is selected and the grid gets
			// focus, so the user can type the name straight away.
			if (item != null)
			{
				string name = LocalResources.GetString("PROP_Name_Name");
				foreach (GridItem gridItem in item.GridItems)
				{
					if (gridItem.Label == name)
					{
						gridItem.Select();
						break;
					}
				}
				MainForm.mainTab.CustPagePropertyControl.PropertyGrid.Focus();
			}
		}

		private void listView1_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
		{
			if (!(e.Cancel))
			{
				CommandListEntry entry = listView1.EntryFor(e.Item.Index);
				// The edited name is trimmed. An empty result is ignored, and so is an unchanged
				// name, so Rename fires only on a real change.
				string name = e.DisplayText.Trim();
				if (0 < name.Length)
				{
					if (entry.CommandName != name)
					{
						entry.CommandName = name;
						OnEvent(new CommandListEventArgs(EventAction.Rename, entry.UidPair));
						UpdateGrid();
						ScrollToSingleUid(entry.UidPair);
					}
				}
			}
		}

		//	Resets the search tooltip if it got focus and the search box is empty.
		private void searchBox_GotFocus(object sender, System.EventArgs e)
		{
			base.OnGotFocus(e);
			if (searchBox.Font.Italic && this.searchBox.Text.Equals( LocalResources.GetString("MSG_CommandList_Search")))
			{
				// The handler is detached while the placeholder is cleared, so the grid is not
				// refiltered for this text swap.
				this.searchBox.TextChanged -= new System.EventHandler(this.searchBox_TextChanged); // avoid infinate loop
				this.searchBox.Text = "";
				this.searchBox.Font = new System.Drawing.Font( this.searchBox.Font, FontStyle.Regular );
				this.searchBox.ForeColor = System.Drawing.SystemColors.WindowText;
				this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged); // avoid infinate loop
			}
		}
		private void searchBox_LostFocus(object sender, System.EventArgs e)
		{
			if (Util.IsEmpty(this.searchBox.Text))
			{
				// The handler is detached so that putting the placeholder back does not refilter
				// the grid with the placeholder as the search string.
				this.searchBox.TextChanged -= new System.EventHandler(this.searchBox_TextChanged); // avoid infinate loop
				this.searchBox.Text = LocalResources.GetString( "MSG_CommandList_Search" );
				this.searchBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
				this.searchBox.Font = new System.Drawing.Font( this.searchBox.Font, FontStyle.Italic );
				this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged); // avoid infinate loop
			}
		}
		private void searchBox_TextChanged(object sender, System.EventArgs e)
		{
			UpdateGrid();
			m_prevFilterStr = this.FilterString;
			if ( !Util.IsEmpty(this.searchBox.Text))
			{
				this.searchButton.Visible = false;
				this.clearButton.Visible = true;
			}
			else
			{
				this.searchButton.Visible = true;
				this.clearButton.Visible = false;
			}
		}
 		private void clearButton_Click(object sender, System.EventArgs e)
		{
			this.searchBox.Text = "";
			this.searchBox.Focus();
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Control entries are added to the shared list only once, the first time a category
			// that includes controls is chosen. mAdding stops the grid from being repopulated
			// partway through that load.
			if (!_controlsAddedToCommandList && categorySelector.ControlsIncludedInFilter)
			{
				mAdding = true;
				listView1.AllEntries.populateControlElements( menuGroup );
				mAdding = false;
				_controlsAddedToCommandList = true;
			}

			// During EndAdding or the control load, the caller refreshes the grid itself. That
			// avoids a second repopulate.
			if (!mAdding)
				UpdateGrid();
		}

		private void CommandListToolBar_ButtonClick(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			if( e.ClickedItem == FindButton )
			{
				// With several rows selected, Find is raised with a null uid and so carries no
				// selection.
				CommandFind( (listView1.MultipleSelection)? null : listView1.SelectedUid );
			}
			else if (e.ClickedItem == NewButton)
			{
				OnNewCommand();
			}
		}
		internal UidPair SelectedSingleUid
		{
			get
			{
				if (!listView1.MultipleSelection)
					return listView1.SelectedUid;

				return null;
			}
		}
		public Autodesk.AutoCAD.Customization.CommandListViewDragDrop ListView
		{
			get {return listView1;}
		}
		public System.Windows.Forms.TextBox SearchBox
		{
			get {return searchBox;}
		}
		internal string FilterString
		{
			get
			{
				// The placeholder text is treated as an empty filter, but only while the box is
				// italic. That way a user who really types the placeholder words still filters on
				// them. Real text is trimmed and lower-cased, so "  Line " becomes "line".
				if ((null == this.searchBox.Text)
					|| (	this.searchBox.Font.Italic
						 && this.searchBox.Text.Equals( LocalResources.GetString("MSG_CommandList_Search"))
						)
					)
					return "";
				else
					return this.searchBox.Text.Trim().ToLower();
			}
		}

		private void CommandListToolBarSearch_ButtonClick(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			// Focus is moved to the strip first, so the clicked button does not keep the focus and
			// set off filtering again.
			this.CommandListToolBarSearch.Focus();	//Workaround to a bug in VS2005: avoid infinate loop as Toolstrip immediately gives
													//the focus to the button on which you've just clicked. This triggers infilter 
													//filtering which causes an infinate loop
			
			if( e.ClickedItem == this.clearButton)
			{
				this.clearButton_Click(sender, e);
			}
			else if( e.ClickedItem == this.searchButton)
			{
				// The search button just applies the lost-focus logic, which restores the
				// placeholder when the box is empty.
				this.searchBox_LostFocus(sender, e);
			} 
		}
	}

	public class CommandListEntry
	{
		private CustomizationSection	m_resolver;
		private object					m_menuMacroOrControlName;
		private CommandListFilter		m_filter;

		private string					m_controlDisplayName;	//only used for ribbon and toolbars controls

		public CommandListEntry(CustomizationSection resolver, MenuMacro menuMacro, CommandListFilter filter)
		{
			m_resolver				= resolver;
			m_menuMacroOrControlName	= menuMacro;
			m_filter				= filter;
			m_controlDisplayName	= null;
		}

		public CommandListEntry(CustomizationSection resolver, string controlName, CommandListFilter filter, string controlDisplayName )
		{
			m_resolver				= resolver;
			m_menuMacroOrControlName	= controlName;
			m_filter				= filter;
			m_controlDisplayName	= controlDisplayName;
		}

		public bool IsDummyCui {get {return (m_resolver is DummyCustomizationSection);}}
		public CustomizationSection Cui {get {return m_resolver;}}
		public bool isMenuMacro {get {return (m_menuMacroOrControlName is MenuMacro);}}
		public MenuMacro MenuMacro {get {return (isMenuMacro) ? (MenuMacro)m_menuMacroOrControlName : null;}}
		/// <summary>
		/// For a macro this is its ElementID. For a control it is the stored control name string.
		/// </summary>
		public string Uid { get { return (isMenuMacro) ? ((MenuMacro)m_menuMacroOrControlName).ElementID : (string)m_menuMacroOrControlName; } }
		public UidPair UidPair {
				// The order of these checks matters. Ribbon comes first, and an entry that matches
				// none of the kinds is NotAControl.
				get{ UidPair.ControlInterfaceType type = UidPair.ControlInterfaceType.NotAControl; 
					if( IsRibbonControl )
					{
						type = UidPair.ControlInterfaceType.Ribbon;
					}
					else if( IsToolbarControl )
					{
						type = UidPair.ControlInterfaceType.Toolbar;
					}
					else if( IsDashboardControl )
					{
						type = UidPair.ControlInterfaceType.Dashboard;
					}
					return new UidPair((CustomizationSection)m_resolver, Uid, type);}}

		public string Icon
		{
			get
			{
				if (!isMenuMacro)
					return "";

				string macroImage = (MainForm.IsUsingSmallImage) ? this.MenuMacro.macro.SmallImage : this.MenuMacro.macro.LargeImage;
				if (!Util.IsEmpty(macroImage))
				{
					// The order is a cached id, then the cui-decorated id, then loading from the
					// CUI file. If the image cannot be loaded, the undecorated name is still
					// returned.
					if (BitmapCache.isValidResourceId(macroImage))
						return macroImage;

					CustomizationSection cui = Cui;
					if (null != cui)
					{
						// Must be something of the form "cuiFileId:imageId", else
						// it is not in the cache yet. The former occurs for images
						// already loaded.
						string decoratedName = MainForm.decoratedName(macroImage, cui);
						if (BitmapCache.isValidResourceId(decoratedName))
							return decoratedName;

						// Load the image and add to cache.
						Bitmap bitmap = Utils.CUIBitmapGet(cui.CUIFileName, macroImage, MainForm.IsUsingSmallImage);
						if (null != bitmap)
							BitmapCache.AddImage(bitmap, macroImage);
						return macroImage;
					}
				}

				return "";
			}
		}

		// Don't permit the rich names magic to take place. Instead return the
		// actual Display Name of MenuMacros and control names. (UI is localized
		// at the top of this function)
		public string CommandName
		{
			get
			{
				string name = string.Empty;

				if (isMenuMacro && this.MenuMacro != null)
				{
					// This refers to menu macros
					name = this.MenuMacro.macro.Name;
				}
				else if (m_menuMacroOrControlName != null)
				{
					// This refers to toolbar and ribbon control items
					name = LocalResources.GetString("PROP_Value_" + m_menuMacroOrControlName.ToString());
					// Controls show their localized "PROP_Value_" name when one exists. Otherwise
					// they fall back to the raw control name.
					if (string.IsNullOrEmpty(name))
						name = m_menuMacroOrControlName.ToString();
				}
				if (!string.IsNullOrEmpty(name))
				{
					return name;
				}
        
				return string.Empty;
			}
			set
			{
				// Currently this function is called only for IMenuMacro's Name, not for Control Name.
				if (isMenuMacro)
				{
					this.MenuMacro.macro.Name = value;
				}
				else
					m_menuMacroOrControlName = value;
			}
		}

		// To be used for toolbar controls and ribbon controls
		public string CommandDisplayName
		{
			get
			{
				return m_controlDisplayName;
			}

			set
			{
				m_controlDisplayName = value;
			}
		}

		public string Source { get { return m_resolver.MenuGroupName; } }
		public bool Readonly { get { return m_resolver.ReadOnly; } }
		public CommandListFilter Filter { get { return m_filter; } }
		public bool IsLegacy {get {return m_filter.IsLegacy;}}
		private bool TryGetControlType(ref ControlType type){
			if ( isMenuMacro )
			{
				return false;
			}
			try
			{
				// Names that are not ControlType members return false instead of throwing from
				// Enum.Parse.
				if ( !Enum.IsDefined( typeof(ControlType),m_menuMacroOrControlName ) ) 
				{
					return false;
				}
				type =  (ControlType) Enum.Parse( typeof(ControlType), (string) m_menuMacroOrControlName );
			}
			catch (System.ArgumentException ) 
			{
				return false;
			}
			return true;

		}
		public bool IsToolbarControl { get {
				// Ribbon entries are also stored by control name, so they are excluded first. That
				// stops a ribbon name that parses as a ControlType from counting as a toolbar
				// control.
				if ( isMenuMacro || IsRibbonControl)
					return false;
				ControlType type = ControlType.Unset;
				if ( !TryGetControlType(ref type) )
				{
					return false;
				}
				// Toolbar and dashboard controls are told apart by ControlType order. Values below
				// DashboardColor are toolbar controls, and values from DashboardColor up are
				// dashboard controls. The two checks must stay complementary.
				return (type < ControlType.DashboardColor );
			}
		}
		public bool IsDashboardControl {
			get {
				if ( isMenuMacro || IsRibbonControl )
					return false;
				ControlType type = ControlType.Unset;
				if ( !TryGetControlType(ref type) )
				{
					return false;
				}
				return (type >= ControlType.DashboardColor );
			}
		}
		public bool IsRibbonControl { get {
				if ( isMenuMacro )
					return false;
				if (String.IsNullOrEmpty(Source))
					return false;
				return (Source == CommandList.kRibbonControl);
			}
		}
	}//end class CommandListEntry

	public class CommandListEventArgs : EventArgs
	{
		EventAction				m_action;
		SelectedUidList	m_selected;

		public CommandListEventArgs(EventAction action, SelectedUidList selected)
		{
			m_action = action;
			m_selected = selected;
		}

		public CommandListEventArgs(EventAction action, UidPair uidPair)
		{
			m_action = action;
			// A null uidPair gives a null list, not an empty one. Listeners must check Selected
			// for null.
			if (null == uidPair)
			{
				m_selected = null;
			}
			else
			{
				m_selected = new SelectedUidList();
				m_selected.Add(uidPair);
			}
		}

		public CommandListEventArgs(EventAction action)
		{
			m_action = action;
			m_selected = null;
		}

		public EventAction Action { get { return m_action; } }

		/// <summary>
		/// This is the first selected uid, or null when nothing was passed.
		/// </summary>
		public UidPair SelectedSingle { get { return (null == m_selected) ? null : m_selected[0]; } }
		public SelectedUidList Selected { get { return m_selected; } }

		public override string ToString()
		{
			string selection = (null == m_selected ? "<none>" : m_selected.ToString());
			string description = "Action '" + m_action.ToString() +
								"', Selection '" + selection;
			return description + "'.";
		}
	} //end class CommandListEventArgs
}
