/*
 * Shows command entries in a virtual-mode list view and routes user actions on them to the parent
 * CommandListControl. AllEntries holds the full set, and repopulate copies the entries that pass a
 * CommandListFilter and the parent's text filter into _filteredEntries, sorted. Row indices, the
 * selection and RetrieveVirtualItem all index into that filtered list. A context menu is rebuilt
 * on each WM_CONTEXTMENU message, and key handling covers F2 rename, Delete, Ctrl+C, Ctrl+D and a
 * timed type-ahead search. defineColumns must run before any context menu is built, because it
 * loads the shared menu labels.
 */
using System;

using Autodesk.Internal.Windows;
using System.Drawing;
using System.Resources;

using WinF = System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public class CommandListView : ListViewEx
    {
		/// <summary>
		/// Static, so all instances share the labels that defineColumns loads the first time it
		/// runs; cmLabel indexes this array by ContextMenuEntry.
		/// </summary>
		private static string[] m_contextMenuLabels = null;
		private enum ContextMenuEntry {
			Edit=0, Reset, New,
			Rename, Delete,
			Copy, Duplicate,
			//
			Find, Replace
		};
		private static string cmLabel( ContextMenuEntry e ) { return m_contextMenuLabels[ (int)e]; }
		private Autodesk.Internal.Windows.ControlToolTip toolTip1 = new Autodesk.Internal.Windows.ControlToolTip();
		private CommandList _allEntries;
		private CommandList _filteredEntries;
		/// <summary>
		/// Entry whose tooltip was set last, so hovering again over the same row while the tooltip
		/// is open does not reset it.
		/// </summary>
		private CommandListEntry lastToolTipShowItem_;
		/// <summary>
		/// Set by OnKeyDown when it consumes a key, so that OnKeyPress also marks the following
		/// character as handled.
		/// </summary>
		private bool mKeyHandled;
		/// <summary>
		/// Previous holds the selection index captured at mouse-down, and current holds the single
		/// focused selection, or -1; OnMouseClick compares the two to start a click-to-rename.
		/// </summary>
		private int m_previousSelectedIndex=-1, m_currentSelectedIndex=-1;
		public CommandListView():base()
        {
			base.SmallImageList = BitmapCache.ImageList;
            base.SelectedIndexChanged += new EventHandler(CommandListView_SelectedIndexChanged);
			// Rows are not stored as items; they are produced on demand by
			// CommandListView_RetrieveVirtualItem from _filteredEntries.
			base.VirtualMode = true;
			base.RetrieveVirtualItem += new WinF.RetrieveVirtualItemEventHandler(CommandListView_RetrieveVirtualItem);
			_allEntries = new CommandList();
			_filteredEntries = new CommandList();
			toolTip1.SetToolTip( this, LocalResources.GetString("TT_NoCommandPointed_Tooltips"));
        }
		private bool isSingleItemSelected {
			get {
				return 1==SelectedIndices.Count;
			}
		}
		/// <summary>
		/// Returns the first selected row index, or -1 when nothing is selected.
		/// </summary>
		protected int currentIndex() {
			int n = SelectedIndices.Count;
			if( 0 >= n) {
				return -1;
			}
			return SelectedIndices[0];
		}
		protected WinF.ListViewItem currentItem() {
			int i = currentIndex();
			if( -1 >= i) {
				return null;
			}
			return Items[i];
		}
		/// <summary>
		/// In virtual mode a row index is also an index into _filteredEntries, so the entry is read
		/// from there.
		/// </summary>
		protected CommandListEntry currentEntry() {
			int i = currentIndex();
			if( -1 >= i) {
				return null;
			}
			return _filteredEntries[i];
		}
		protected MenuMacro currentMenuMacro() {
			CommandListEntry c = currentEntry();
			if( null != c) {
				return c.MenuMacro;
			}
			return null;
		}

		protected UidPair currentUidPair() {
			CommandListEntry c = currentEntry();
			if( null != c){
				return c.UidPair;
			}
			return null;
		}
		protected UidPair uidPairFor( int i) {
			CommandListEntry c = EntryFor(i);
			if( null != c ) {
				return c.UidPair;
			}
			return null;
		}
		protected MenuMacro menuMacroFor( int i){
			return EntryFor(i).MenuMacro;
		}
		protected int getItemIndexAt( int x, int y)
		{
			WinF.ListViewItem lvi = GetItemAt( x, y);
			if( null != lvi){
				return lvi.Index;
			}
			return -1;
		}
		/// <summary>
		/// Makes the row under p the only selection, deselecting the previous current row. It
		/// returns false only when p is over no row and nothing was selected.
		/// </summary>
		protected bool selectSingleItemAt( System.Drawing.Point p)
		{
			bool selectionChanged = true;
			int mouseOverIndex = getItemIndexAt( p.X, p.Y);
			int oldIndex = currentIndex();
			if( -1 == mouseOverIndex ) {
				if( -1 == oldIndex ) {
					selectionChanged = false;
				}
			} else if( mouseOverIndex != oldIndex ) {
				if( -1 != oldIndex ) {
					Items[oldIndex].Selected = false;
				}
				Items[ mouseOverIndex].Selected = true;
			}
			return selectionChanged;
		}
		/// <summary>
		/// The row to select afterwards is resolved to its UidPair before the delete, because the
		/// row indices change once entries are removed. The new selection is applied only if the
		/// parent reports success.
		/// </summary>
		private bool deleteCommands()
		{
			int indexAfterDelete = indexToSelectAfterDelete();
			UidPair uidToSelect = 0 <= indexAfterDelete
				? uidPairFor( indexAfterDelete)
				: null;
			if( Parent.CommandDelete( SelectedUids)) {
				if( null != uidToSelect) {
					ScrollToSingleUid( uidToSelect);
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// True only if every selected row is a menu macro and, outside the build environment, each
		/// one comes from a user source; an empty selection yields true.
		/// </summary>
		private bool isSelectedDeletable
		{
			get {
				bool isDeletable = true;
				foreach(	int i in SelectedIndices) {
					MenuMacro mm = menuMacroFor(i);
					if( null==mm || (!MainForm.IsBldEnv() && !mm.isUserSource()) ){
						isDeletable = false;
						break;
					}
				}
				return isDeletable;
			}
		}
		/// <summary>
		/// Replaces the shared copy buffer on the main tab with the selected entries.
		/// </summary>
		private void copyCommand()
		{
			if( 1 > SelectedIndices.Count) {
				return;
			}
			MainForm.mainTab.mCopiedItems.Clear();
			foreach(	int i in SelectedIndices) {
				MainForm.mainTab.mCopiedItems.Add( _filteredEntries[i]);
			}
		}
		/// <summary>
		/// Creates a new menu macro in the same customization section, copies the selected one into
		/// it, and adds it as a User-group entry with the copied macro type. It then selects it and
		/// raises the parent's double-click notification for it. Requires exactly one selected menu
		/// macro.
		/// </summary>
		private void duplicateCommand()
		{
			if( 1 != SelectedIndices.Count) {
				return;
			}
			if( null==currentMenuMacro()) {
				return;
			}
			CommandListEntry iSrc = currentEntry();
			//
			CustomizationSection cusEntry = iSrc.Cui;
			MenuMacro mOriginal = cusEntry.CreateNewMenuMacro();
			mOriginal.Replace( iSrc.MenuMacro);
			//
			CommandListFilter newFilter
			= new CommandListFilter( CommandListFilter.CommandGroup.User, mOriginal.macro.type);
			CommandListControl p = Parent;
			p.Entries.Add( new CommandListEntry ( cusEntry, mOriginal, newFilter));
			p.EndAdding();
			p.ScrollToSingleUid( new UidPair( cusEntry, mOriginal.ElementID));
			p.FireCommandDoubleClicked();
		}
		private void contextMenuEdit( object sender, EventArgs e) {
			Parent.CommandEdit( SelectedUid);
		}
		private void contextMenuReset( object sender, EventArgs e) {
			Parent.CommandReset( SelectedUid);
		}
		private void contextMenuNew( object sender, EventArgs e)
		{
			Parent.CommandNew();
		}
		private void contextMenuRename( object sender, EventArgs e) {
			Parent.CommandRename( SelectedUid);
		}
		private void contextMenuDelete( object sender, EventArgs e){
			deleteCommands();
		}
		private void contextMenuCopy( object sender, EventArgs e) {
			copyCommand();
		}
		private void contextMenuDuplicate( object sender, EventArgs e) {
			duplicateCommand();
		}
		private void contextMenuFind( object sender, EventArgs e) {
			Parent.CommandFind( MultipleSelection ? null : SelectedUid);
		}
		private void contextMenuReplace( object sender, EventArgs e) {
			Parent.CommandReplace( MultipleSelection ? null : SelectedUid);
		}
		/// <summary>
		/// Builds a fresh menu for the current selection. Reset appears only for a single modified
		/// macro for which isCitizenA is true. Rename and Duplicate appear only for a single menu
		/// macro, and both are disabled when that entry's customization file is read-only. New is
		/// disabled when the main customization file is read-only.
		/// </summary>
		private void createContextMenu( bool nothingSelected)
		{
			bool singleSelection = !nothingSelected;
			bool multipleSelection = MultipleSelection;
			bool isCitizen = false;
			bool isModified = false;
			bool isMenuMacro = false;
			bool isReadOnly;
			if( !multipleSelection && singleSelection) {
				MenuMacro mmc = currentMenuMacro();
				if( null != mmc) {
					isMenuMacro = true;
					isCitizen = mmc.isCitizenA();
					isModified = mmc.isModified();
					mmc.isUserSource();
				}
			}
			isReadOnly = false;
			if( currentUidPair()!=null && currentUidPair().Cui!=null){
				isReadOnly = currentUidPair().Cui.ReadOnly;
			}
			bool isModifiedCitizen = isCitizen && isModified;
			//
			WinF.ContextMenuStrip contextMenu = new WinF.ContextMenuStrip();
			if( singleSelection && !multipleSelection && isModifiedCitizen){
				contextMenu.Items.Add( cmLabel( ContextMenuEntry.Reset), null, contextMenuReset).Enabled = !isReadOnly;
				contextMenu.Items.Add("-");
			}
			contextMenu.Items.Add( cmLabel( ContextMenuEntry.New),    null, contextMenuNew).Enabled = !Document.MainCuiFile.ReadOnly;
			if( singleSelection) {
				// Tracks whether a separator is still needed before Delete; it is cleared once the
				// Rename group has added one.
				bool inverted = true;
				if( !multipleSelection && isMenuMacro ){
					contextMenu.Items.Add("-");
					inverted = false;
					contextMenu.Items.Add( cmLabel( ContextMenuEntry.Rename), null, contextMenuRename).Enabled = !isReadOnly;
				}
				if( isSelectedDeletable ) {
					if( inverted) {
						contextMenu.Items.Add("-");
					}
					contextMenu.Items.Add( cmLabel( ContextMenuEntry.Delete), null, contextMenuDelete);
				}
				contextMenu.Items.Add("-");
				contextMenu.Items.Add( cmLabel( ContextMenuEntry.Copy),       null, contextMenuCopy);
				if( !multipleSelection ){
					if( isMenuMacro ){
						contextMenu.Items.Add( cmLabel( ContextMenuEntry.Duplicate), null, contextMenuDuplicate).Enabled = !isReadOnly;
					}
				}
			}
			contextMenu.Items.Add("-");
			contextMenu.Items.Add( cmLabel( ContextMenuEntry.Find),    null, contextMenuFind);
			contextMenu.Items.Add( cmLabel( ContextMenuEntry.Replace), null, contextMenuReplace);
			ContextMenuStrip = contextMenu;
		}
		private void CommandListView_SelectedIndexChanged(object sender, EventArgs e) {
			// A left-button selection change is reported on release, by OnMouseClick, so clicks in
			// progress do not raise CommandSelected.
			if( WinF.Control.MouseButtons != WinF.MouseButtons.Left ){
				Parent.CommandSelected();
			}
			if( !MultipleSelection && currentItem() != null && Focused ) {
				m_currentSelectedIndex = currentIndex();
			} else {
				m_currentSelectedIndex = -1;
			}
		}
		// Built on the context-menu message: the press has selected the row, the menu is not shown yet.
		protected override void WndProc(ref WinF.Message m)
		{
			// The menu is rebuilt and assigned only when no modifier key is held, before
			// base.WndProc handles the message and shows the ContextMenuStrip.
			if(         (m.Msg == 0x007B) // WM_CONTEXTMENU
				&& (WinF.Control.ModifierKeys == WinF.Keys.None))
			{
				createContextMenu( false);
			}
			base.WndProc( ref m);
		}
		protected override void OnMouseClick(WinF.MouseEventArgs e)
		{
			if( e.Button == WinF.MouseButtons.Left) {
				Parent.CommandSelected();
			}
			// A second plain left click on the row that was already the single focused selection
			// starts a rename, but only when the click falls in the command-name column and the
			// entry is a menu macro.
			if(         (e.Button == WinF.MouseButtons.Left)
				&& ( WinF.Control.ModifierKeys == WinF.Keys.None)
				&& ( getItemIndexAt( e.X, e.Y) == m_previousSelectedIndex))
			{
				if(      currentItem().SubItems[1].Bounds.Contains( e.X, e.Y)
					&& currentEntry().isMenuMacro)
				{
					Parent.CommandRename( currentUidPair());
				}
			}
			base.OnMouseClick( e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			m_currentSelectedIndex = -1;
			base.OnLostFocus(e);
		}

		/// <summary>
		/// A focus gained through a left press does not record the current row, so the click that
		/// focuses the list cannot count as the second click of a click-to-rename.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			if( WinF.Control.MouseButtons != WinF.MouseButtons.Left) {
				m_currentSelectedIndex = currentIndex();
			}
			base.OnGotFocus(e);
		}
		protected override void OnMouseDown(WinF.MouseEventArgs e)
		{
			if(
				( (e.Button == WinF.MouseButtons.Left)
				  && (e.Clicks == 2))
				)
			{
				Parent.FireCommandDoubleClicked();
			}
			// Snapshot taken before the base class changes the selection for this press;
			// OnMouseClick compares the clicked row against it.
			m_previousSelectedIndex = m_currentSelectedIndex;
			base.OnMouseDown( e) ;
		}

        protected override void OnItemMouseHover(WinF.ListViewItemMouseHoverEventArgs e)
		{
			WinF.ListViewItem item = e.Item;
			CommandListEntry entry = _filteredEntries[item.Index];
			if( entry == lastToolTipShowItem_ && toolTip1.IsOpen == true){
				return;
			}
			// Menu macros show their macro command string, and other entries show their command
			// name.
			if( null != entry && entry.isMenuMacro ) {
				toolTip1.SetToolTip( this, entry.MenuMacro.macro.Command);
			}else{
				toolTip1.SetToolTip( this, entry.CommandName);
			}
			lastToolTipShowItem_ = entry;
			base.OnItemMouseHover(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if( WinF.Control.ModifierKeys == WinF.Keys.None) {
				// Converts the screen cursor position to client coordinates and reduces the
				// selection to the double-clicked row.
				selectSingleItemAt( this.PointToClient( new System.Drawing.Point( WinF.Control.MousePosition.X, WinF.Control.MousePosition.Y)));
			}
			base.OnDoubleClick(e);
		}

		protected override void OnKeyPress(WinF.KeyPressEventArgs e)
		{
			e.Handled = mKeyHandled;
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Commands that are carried out return without calling base.OnKeyDown. The same happens
		/// when F2, Delete, Ctrl+C or Ctrl+D is pressed but its condition fails.
		/// </summary>
		protected override void OnKeyDown(WinF.KeyEventArgs e)
		{
			mKeyHandled = false;
			if( e.KeyData == WinF.Keys.F2) {
				SelectedUidList suids = SelectedUids;
				if( 1 == suids.Count && currentEntry().isMenuMacro){
					Parent.CommandRename( suids[0]);
					return;
				}
			}else if( e.KeyData == WinF.Keys.Delete) { // Delete Key
				if( 1<= SelectedIndices.Count && isSelectedDeletable){
					deleteCommands();
					return;
				}
			}else if( e.KeyData == (WinF.Keys.Control | WinF.Keys.C))	// CTRL + C
			{
				if( 1 <= SelectedIndices.Count ) {
					copyCommand();
					return;
				}
			}else if( e.KeyData == (WinF.Keys.Control | WinF.Keys.D))	// CTRL + D
			{
				if( 1 == SelectedIndices.Count && currentEntry().isMenuMacro) {
					duplicateCommand();
					return;
				}
			}else{
				// Every key except the navigation keys is marked handled here, and mKeyHandled
				// carries that to the KeyPress that follows.
				if(
					   e.KeyData != WinF.Keys.End
					&& e.KeyData != WinF.Keys.Home
					&& e.KeyData != WinF.Keys.PageDown
					&& e.KeyData != WinF.Keys.PageUp
					&& e.KeyData != WinF.Keys.Up
					&& e.KeyData != WinF.Keys.Down
					) {
					mKeyHandled = e.Handled = true;
				}
				char pressedChar = (char)e.KeyValue;
				if( WinF.Control.ModifierKeys == WinF.Keys.None
					&& SelectedIndices.Count == 1)
				{
					// Restarting the timer extends the type-ahead window; one second after the
					// last key, charTimer__Tick clears findString_.
					this.charTimer_.Stop();
					this.charTimer_.Start();
					this.charTimer_.Interval = 1000;
					this.charTimer_.Tick += new EventHandler(this.charTimer__Tick);
					pressedChar = char.ToLower( pressedChar);
					int startIndex = SelectedIndices[0];
					int stopIndex  = Items.Count;
					// Repeating the same single character leaves findString_ at one character, so
					// each press jumps to the next row that starts with it. For example, "a"
					// followed by "a" stays "a", while "a" followed by "b" becomes "ab".
					if( findString_.Length != 1 || findString_[0] != pressedChar){
						findString_ += pressedChar;
					}
					// A one-character search starts after the current row, and a longer prefix
					// rechecks the current row first.
					if( 1 == findString_.Length ) {
						startIndex = SelectedIndices[0] + 1;
					}
					// The first pass searches from startIndex to the end, and the second wraps
					// around from 0 up to the original start.
					for( int ii = 1; ii <= 2; ii++){
						for( int i = startIndex; i < stopIndex; i++) {
							WinF.ListViewItem lvi = Items[i];
							WinF.ListViewItem.ListViewSubItem lvsi = lvi.SubItems[1];
							// Case-insensitive prefix match against the command-name column.
							if( 0 == string.Compare( lvsi.Text, 0, findString_, 0, findString_.Length, StringComparison.OrdinalIgnoreCase)) {
								SelectedIndices.Clear();
								lvi.EnsureVisible();
								lvi.Selected = true;
								lvi.Focused = true;
								return;
							}
						}
						stopIndex = startIndex;
						startIndex = 0;
					}
				}
				base.OnKeyDown(e);
			}
		}
		private void charTimer__Tick(object sender, EventArgs e)
		{
			findString_ = "";
			charTimer_.Enabled = false;
		}
		private string findString_ = "";
		private System.Windows.Forms.Timer charTimer_ = new System.Windows.Forms.Timer();
		//
		public CommandListControl Parent { get { return (CommandListControl)base.Parent; } }
		public bool MultipleSelection { get { return 1 < SelectedIndices.Count; } }
		public UidPair SelectedUid { get { return currentUidPair(); } }
        public SelectedUidList SelectedUids
        {
            get
            {
                SelectedUidList aRetVal = new SelectedUidList();
				UidPair uidPair;
				foreach(	int i in SelectedIndices){
					uidPair = uidPairFor( i);
					if( null != uidPair){
						aRetVal.Add( uidPair);
					}
				}
				return aRetVal;
			}
		}
		public void defineColumns( ResourceManager resources)
		{
			this.Columns.Add( LocalResources.GetString("HEADER_Icon"),    18, System.Windows.Forms.HorizontalAlignment.Left);
			this.Columns.Add( LocalResources.GetString("HEADER_Command"), 80, System.Windows.Forms.HorizontalAlignment.Left);
			this.Columns.Add( LocalResources.GetString("HEADER_Source"),  50, System.Windows.Forms.HorizontalAlignment.Left);
			if( null == m_contextMenuLabels) {
				 m_contextMenuLabels= new string[]{
					LocalResources.GetString("CM_Edit_Properties"),
					LocalResources.GetString("CM_Reset_to_Default"),
					LocalResources.GetString("CM_New_Command"),
					LocalResources.GetString("CM_Rename_F2").Replace("\\t",
						"          "),
					LocalResources.GetString("CM_Delete"),
					LocalResources.GetString("CM_Copy"),
					LocalResources.GetString("CM_Duplicate"),
					LocalResources.GetString("CM_Find"),
					LocalResources.GetString("CM_Replace"),
					LocalResources.GetString("CM_LoadFileAsPartial")
				};
			}
		}

		/// <summary>
		/// Rebuilds the filtered list from AllEntries. An entry is kept when its filter passes
		/// Matches and its lower-cased display name, or its name, contains the parent's
		/// FilterString. The list is then re-sorted using the stored column and direction.
		/// </summary>
		public void repopulate( CommandListFilter filter)
		{
			CommandList list = new CommandList();
			if( null != _allEntries && 0 < _allEntries.Count ) {
				foreach( CommandListEntry c in this._allEntries) {

					if(      filter.Matches( c.Filter)
						&&  (c.CommandDisplayName??c.CommandName).ToLower().Contains(this.Parent.FilterString))
					{
						list.Add( c);
					}
				}
			}
			VirtualListSize = list.Count;
			this._filteredEntries = list;
			sortColumn( m_column, m_ascending);
		}
		/// <summary>
		/// Column 2 sorts by source; every other column sorts by name.
		/// </summary>
		public override void sortColumn(int column, bool ascending)
		{
			CommandListEntryComparer.ColumnName columnName = CommandListEntryComparer.ColumnName.Name;
			if( column == 2) {
				columnName = CommandListEntryComparer.ColumnName.Source;
			}
			this._filteredEntries.Sort( columnName, ascending );
			resizeColumns();
		}

		/// <summary>
		/// Compares UidPairs with the == operator and returns the row's ListViewItem, or null when
		/// the pair is not in the filtered list.
		/// </summary>
		internal WinF.ListViewItem getItem(UidPair uidPair)
		{
			// Check current selection first (the most likely thing to find).
			if( currentUidPair() == uidPair) {
				return currentItem();
			}else{
				for( int i=0; i < _filteredEntries.Count; i++){
					if( _filteredEntries[i].UidPair == uidPair) {
						return Items[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns true if the pair is already the sole selection, or after making it the sole
		/// selection and scrolling it into view; returns false if it is not in the filtered list.
		/// </summary>
		public bool ScrollToSingleUid(UidPair uidPair)
		{
			if( isSingleItemSelected && currentUidPair() == uidPair) {
				return true;
			}
			WinF.ListViewItem lvi = getItem(uidPair);
			if( null!=lvi){
				SelectedIndices.Clear();
				lvi.Selected = true;
				lvi.EnsureVisible();
				return true;
			}
			return false;
		}
		internal CommandListEntry EntryFor( int i){ return _filteredEntries[i]; }
		internal CommandList AllEntries {get { return _allEntries; } set { _allEntries = value; }}

		private int _topItemIndex;

		/// <summary>
		/// Narrows the current filtered list further, using a case-insensitive substring match on
		/// the command name; only repopulate can widen it again.
		/// </summary>
		internal void SubFilterList(string filter)
		{
			if( _filteredEntries.Count < 1 ) {
				return;
			}
			BeginUpdate();
			if( null != TopItem ) {
				_topItemIndex = TopItem.Index;
			}else{
				TopItem = Items[0];
			}
			// Iterates backwards so that RemoveAt does not shift the entries still to be visited.
			for( int iItem=_filteredEntries.Count-1; iItem >= 0; iItem--) {
				if( !_filteredEntries[iItem].CommandName.ToLower().Contains( filter.ToLower())) {
					_filteredEntries.RemoveAt( iItem);
				}
			}
			VirtualListSize = _filteredEntries.Count;
			EndUpdate();
		}

		private void CommandListView_RetrieveVirtualItem( object sender, WinF.RetrieveVirtualItemEventArgs e)
		{
			if( _filteredEntries.Count == 0) {
				return;
			}
			CommandListEntry iSrc = _filteredEntries[e.ItemIndex];
			// The first column holds only the icon, so its text is empty.
			string[] itemText = { ""
				, iSrc.CommandDisplayName ?? iSrc.CommandName
				, iSrc.Source};
			var imageIndex = BitmapCache.resourceIndex( iSrc.Icon);
			e.Item = new WinF.ListViewItem( itemText, imageIndex);
		}
		public new int VirtualListSize {
			get {
				return base.VirtualListSize;
			}
			// When shrinking, a top row beyond the new last index is first moved to that last row.
			// For example, with the top row at 50 and a new size of 20, TopItem becomes Items[19].
			set {
				if(      VirtualMode && View == WinF.View.Details
					&&   null!=base.TopItem
					&&   value > 0 && base.TopItem.Index > value-1)
				{
					base.TopItem = Items[value-1];
				}
				base.VirtualListSize = value;
			}
		}
	}
}
