namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Settings of elements to display or hide in this Workspace from this filter.
    /// </summary>
    public class FilterSettings
    {
        /// <summary>
        /// Every flag defaults to true in the constructor, so a new filter hides nothing until a
        /// property is set to false.
        /// </summary>
        private bool mShowWSToolbars;
        private bool mShowWSMenus;
        private bool mShowShortCutMenus;
        private bool mShowKeyboardShortcuts;
        private bool mShowLispFiles;
        private bool mShowLegacy;
        private bool mShowMouseButtons;

        /// <summary>
        /// This constructor initialises all settings to visible and the properties
        /// can be used to hide them.
        /// </summary>
		public FilterSettings()
        {
            // A new filter starts with all seven element kinds visible; clearing a property is the
            // only way to hide one.
            mShowWSToolbars = true;
            mShowWSMenus = true;
            mShowShortCutMenus = true;
            mShowKeyboardShortcuts = true;
            mShowLispFiles = true;
            mShowLegacy = true;
            mShowMouseButtons = true;
        }

        /// <summary>
        /// This property indicates that WS toolbars are displayed.
        /// </summary>
        public bool ShowWsToolbars
        {
            get { return mShowWSToolbars; }
            set { mShowWSToolbars = value; }
        }

		/// <summary>
		/// This property indicates that WS menu items are displayed.
		/// </summary>
		public bool ShowWsMenus
		{
			get { return mShowWSMenus; }
			set { mShowWSMenus = value; }
		}

		/// <summary>
		/// This property indicates that ShortCut Menu items are displayed.
		/// </summary>
		public bool ShowShortCutMenus
		{
			get { return mShowShortCutMenus; }
			set { mShowShortCutMenus = value; }
		}

		/// <summary>
		/// This property indicates that Keyboard shortcuts are displayed.
		/// </summary>
		public bool ShowKeyboardShortcuts
		{
			get { return mShowKeyboardShortcuts; }
			set { mShowKeyboardShortcuts = value; }
		}

		/// <summary>
		/// This property indicates that Lisp files are displayed.
		/// </summary>
		public bool ShowLispFiles
		{
			get { return mShowLispFiles; }
			set { mShowLispFiles = value; }
		}

		/// <summary>
		/// This property indicates that legacy items are displayed.
		/// </summary>
		public bool ShowLegacy
		{
			get { return mShowLegacy; }
			set { mShowLegacy = value; }
		}

		/// <summary>
		/// This property indicates that Mouse Buttons are displayed.
		/// </summary>
		public bool ShowMouseButtons
		{
			get { return mShowMouseButtons; }
			set { mShowMouseButtons = value; }
		}

        /// <summary>
        /// Copy the settings from another filter setting object.
        /// </summary>
        /// <param name="f">the source filter set to be copied</param>
        public void CopyFrom(FilterSettings f)
        {
            // The private fields of f are read directly, so f must not be null. Any new flag field
            // needs its own copy line here, or CopyFrom will leave it at this object's old value.
            this.mShowWSToolbars = f.mShowWSToolbars;
            this.mShowWSToolbars = f.mShowWSToolbars;
            this.mShowWSMenus = f.mShowWSMenus;
            this.mShowShortCutMenus = f.mShowShortCutMenus; 
            this.mShowKeyboardShortcuts = f.mShowKeyboardShortcuts;
            this.mShowLispFiles = f.mShowLispFiles;
            this.mShowLegacy = f.mShowLegacy;
            this.mShowMouseButtons = f.mShowMouseButtons;
        }

    }
}
