/*
 * Shows a fixed dialog of seven check boxes that edit a private copy of a FilterSettings object.
 * The constructor copies the caller's settings, OnLoad pushes that copy into the boxes, and
 * OnClosing reads the boxes back into it. The caller then reads the result through the
 * FilterSettings property. Layout and text come from the form's resources. The LISP box is hidden
 * when a host application is current and Utils.IsOEM() returns true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Customization
{
    public class FilterForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.CheckBox showToolbar;
        private System.Windows.Forms.CheckBox showMenus;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Owned by the form: the caller's object is never written, so edited values must be read
        /// back through FilterSettings.
        /// </summary>
        private FilterSettings mFilterSettings;
        private System.Windows.Forms.Label wsLabel;
        private System.Windows.Forms.CheckBox showShortcutMenus;
        private System.Windows.Forms.CheckBox showKeyboardShortcuts;
        private System.Windows.Forms.CheckBox showMouseButtons;
        private System.Windows.Forms.CheckBox showLispFiles;
        private System.Windows.Forms.CheckBox showLegacy;
        private System.ComponentModel.Container components = null;

        public FilterForm(FilterSettings f)
        {
            // The copy is taken here, so toggling boxes never changes the caller's f directly.
            mFilterSettings = new FilterSettings();
            mFilterSettings.CopyFrom(f);
            InitializeComponent();

            // work around a visual studio designer bug, that resets bold fonts to regular
            Font bold = new Font(wsLabel.Font, FontStyle.Bold );
            wsLabel.Font = bold;
            // The hidden box still gets the value loaded by InitValues, and GetValues writes that
            // value back unchanged.
            if (HostApplicationServices.Current != null && Utils.IsOEM())
            {
                showLispFiles.Hide();
                showLispFiles.Enabled = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad( e );
            // Boxes are filled at load, so the values of a settings object assigned through
            // FilterSettings before showing are the ones displayed.
            InitValues();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing( e );
            // Runs on every close, OK or Cancel, so the copy matches the boxes whichever button
            // closed the form.
            GetValues();
        }

        public FilterSettings FilterSettings
        {
            get { return mFilterSettings; }
            // Copies values into the existing instance rather than replacing it, so a reference
            // taken from the getter earlier sees the new values.
            set { mFilterSettings.CopyFrom(value); }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Each property is looked up under a "control.Property" resource key, so sizes, positions
        /// and captions follow the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( FilterForm ));
            this.showToolbar = new System.Windows.Forms.CheckBox();
            this.showMenus = new System.Windows.Forms.CheckBox();
            this.OK = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.wsLabel = new System.Windows.Forms.Label();
            this.showShortcutMenus = new System.Windows.Forms.CheckBox();
            this.showKeyboardShortcuts = new System.Windows.Forms.CheckBox();
            this.showMouseButtons = new System.Windows.Forms.CheckBox();
            this.showLispFiles = new System.Windows.Forms.CheckBox();
            this.showLegacy = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            //
            // showToolbar
            //
            this.showToolbar.AccessibleDescription = resources.GetString( "showToolbar.AccessibleDescription" );
            this.showToolbar.AccessibleName = resources.GetString( "showToolbar.AccessibleName" );
            this.showToolbar.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showToolbar.Anchor" ) ) );
            this.showToolbar.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showToolbar.Appearance" ) ) );
            this.showToolbar.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showToolbar.BackgroundImage" ) ) );
            this.showToolbar.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showToolbar.CheckAlign" ) ) );
            this.showToolbar.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showToolbar.Dock" ) ) );
            this.showToolbar.Enabled = ( (bool)( resources.GetObject( "showToolbar.Enabled" ) ) );
            this.showToolbar.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showToolbar.FlatStyle" ) ) );
            this.showToolbar.Font = ( (System.Drawing.Font)( resources.GetObject( "showToolbar.Font" ) ) );
            this.showToolbar.Image = ( (System.Drawing.Image)( resources.GetObject( "showToolbar.Image" ) ) );
            this.showToolbar.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showToolbar.ImageAlign" ) ) );
            this.showToolbar.ImageIndex = ( (int)( resources.GetObject( "showToolbar.ImageIndex" ) ) );
            this.showToolbar.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showToolbar.ImeMode" ) ) );
            this.showToolbar.Location = ( (System.Drawing.Point)( resources.GetObject( "showToolbar.Location" ) ) );
            this.showToolbar.Name = "showToolbar";
            this.showToolbar.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showToolbar.RightToLeft" ) ) );
            this.showToolbar.Size = ( (System.Drawing.Size)( resources.GetObject( "showToolbar.Size" ) ) );
            this.showToolbar.TabIndex = ( (int)( resources.GetObject( "showToolbar.TabIndex" ) ) );
            this.showToolbar.Text = resources.GetString( "showToolbar.Text" );
            this.showToolbar.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showToolbar.TextAlign" ) ) );
            this.showToolbar.Visible = ( (bool)( resources.GetObject( "showToolbar.Visible" ) ) );
            //
            // showMenus
            //
            this.showMenus.AccessibleDescription = resources.GetString( "showMenus.AccessibleDescription" );
            this.showMenus.AccessibleName = resources.GetString( "showMenus.AccessibleName" );
            this.showMenus.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showMenus.Anchor" ) ) );
            this.showMenus.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showMenus.Appearance" ) ) );
            this.showMenus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showMenus.BackgroundImage" ) ) );
            this.showMenus.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showMenus.CheckAlign" ) ) );
            this.showMenus.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showMenus.Dock" ) ) );
            this.showMenus.Enabled = ( (bool)( resources.GetObject( "showMenus.Enabled" ) ) );
            this.showMenus.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showMenus.FlatStyle" ) ) );
            this.showMenus.Font = ( (System.Drawing.Font)( resources.GetObject( "showMenus.Font" ) ) );
            this.showMenus.Image = ( (System.Drawing.Image)( resources.GetObject( "showMenus.Image" ) ) );
            this.showMenus.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showMenus.ImageAlign" ) ) );
            this.showMenus.ImageIndex = ( (int)( resources.GetObject( "showMenus.ImageIndex" ) ) );
            this.showMenus.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showMenus.ImeMode" ) ) );
            this.showMenus.Location = ( (System.Drawing.Point)( resources.GetObject( "showMenus.Location" ) ) );
            this.showMenus.Name = "showMenus";
            this.showMenus.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showMenus.RightToLeft" ) ) );
            this.showMenus.Size = ( (System.Drawing.Size)( resources.GetObject( "showMenus.Size" ) ) );
            this.showMenus.TabIndex = ( (int)( resources.GetObject( "showMenus.TabIndex" ) ) );
            this.showMenus.Text = resources.GetString( "showMenus.Text" );
            this.showMenus.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showMenus.TextAlign" ) ) );
            this.showMenus.Visible = ( (bool)( resources.GetObject( "showMenus.Visible" ) ) );
            //
            // OK
            //
            this.OK.AccessibleDescription = resources.GetString( "OK.AccessibleDescription" );
            this.OK.AccessibleName = resources.GetString( "OK.AccessibleName" );
            this.OK.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "OK.Anchor" ) ) );
            this.OK.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "OK.BackgroundImage" ) ) );
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "OK.Dock" ) ) );
            this.OK.Enabled = ( (bool)( resources.GetObject( "OK.Enabled" ) ) );
            this.OK.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "OK.FlatStyle" ) ) );
            this.OK.Font = ( (System.Drawing.Font)( resources.GetObject( "OK.Font" ) ) );
            this.OK.Image = ( (System.Drawing.Image)( resources.GetObject( "OK.Image" ) ) );
            this.OK.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "OK.ImageAlign" ) ) );
            this.OK.ImageIndex = ( (int)( resources.GetObject( "OK.ImageIndex" ) ) );
            this.OK.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "OK.ImeMode" ) ) );
            this.OK.Location = ( (System.Drawing.Point)( resources.GetObject( "OK.Location" ) ) );
            this.OK.Name = "OK";
            this.OK.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "OK.RightToLeft" ) ) );
            this.OK.Size = ( (System.Drawing.Size)( resources.GetObject( "OK.Size" ) ) );
            this.OK.TabIndex = ( (int)( resources.GetObject( "OK.TabIndex" ) ) );
            this.OK.Text = resources.GetString( "OK.Text" );
            this.OK.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "OK.TextAlign" ) ) );
            this.OK.Visible = ( (bool)( resources.GetObject( "OK.Visible" ) ) );
            //
            // button2
            //
            this.button2.AccessibleDescription = resources.GetString( "button2.AccessibleDescription" );
            this.button2.AccessibleName = resources.GetString( "button2.AccessibleName" );
            this.button2.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "button2.Anchor" ) ) );
            this.button2.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "button2.BackgroundImage" ) ) );
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "button2.Dock" ) ) );
            this.button2.Enabled = ( (bool)( resources.GetObject( "button2.Enabled" ) ) );
            this.button2.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "button2.FlatStyle" ) ) );
            this.button2.Font = ( (System.Drawing.Font)( resources.GetObject( "button2.Font" ) ) );
            this.button2.Image = ( (System.Drawing.Image)( resources.GetObject( "button2.Image" ) ) );
            this.button2.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "button2.ImageAlign" ) ) );
            this.button2.ImageIndex = ( (int)( resources.GetObject( "button2.ImageIndex" ) ) );
            this.button2.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "button2.ImeMode" ) ) );
            this.button2.Location = ( (System.Drawing.Point)( resources.GetObject( "button2.Location" ) ) );
            this.button2.Name = "button2";
            this.button2.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "button2.RightToLeft" ) ) );
            this.button2.Size = ( (System.Drawing.Size)( resources.GetObject( "button2.Size" ) ) );
            this.button2.TabIndex = ( (int)( resources.GetObject( "button2.TabIndex" ) ) );
            this.button2.Text = resources.GetString( "button2.Text" );
            this.button2.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "button2.TextAlign" ) ) );
            this.button2.Visible = ( (bool)( resources.GetObject( "button2.Visible" ) ) );
            //
            // wsLabel
            //
            this.wsLabel.AccessibleDescription = resources.GetString( "wsLabel.AccessibleDescription" );
            this.wsLabel.AccessibleName = resources.GetString( "wsLabel.AccessibleName" );
            this.wsLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "wsLabel.Anchor" ) ) );
            this.wsLabel.AutoSize = ( (bool)( resources.GetObject( "wsLabel.AutoSize" ) ) );
            this.wsLabel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "wsLabel.Dock" ) ) );
            this.wsLabel.Enabled = ( (bool)( resources.GetObject( "wsLabel.Enabled" ) ) );
            this.wsLabel.Font = ( (System.Drawing.Font)( resources.GetObject( "wsLabel.Font" ) ) );
            this.wsLabel.Image = ( (System.Drawing.Image)( resources.GetObject( "wsLabel.Image" ) ) );
            this.wsLabel.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "wsLabel.ImageAlign" ) ) );
            this.wsLabel.ImageIndex = ( (int)( resources.GetObject( "wsLabel.ImageIndex" ) ) );
            this.wsLabel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "wsLabel.ImeMode" ) ) );
            this.wsLabel.Location = ( (System.Drawing.Point)( resources.GetObject( "wsLabel.Location" ) ) );
            this.wsLabel.Name = "wsLabel";
            this.wsLabel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "wsLabel.RightToLeft" ) ) );
            this.wsLabel.Size = ( (System.Drawing.Size)( resources.GetObject( "wsLabel.Size" ) ) );
            this.wsLabel.TabIndex = ( (int)( resources.GetObject( "wsLabel.TabIndex" ) ) );
            this.wsLabel.Text = resources.GetString( "wsLabel.Text" );
            this.wsLabel.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "wsLabel.TextAlign" ) ) );
            this.wsLabel.Visible = ( (bool)( resources.GetObject( "wsLabel.Visible" ) ) );
            //
            // showShortcutMenus
            //
            this.showShortcutMenus.AccessibleDescription = resources.GetString( "showShortcutMenus.AccessibleDescription" );
            this.showShortcutMenus.AccessibleName = resources.GetString( "showShortcutMenus.AccessibleName" );
            this.showShortcutMenus.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showShortcutMenus.Anchor" ) ) );
            this.showShortcutMenus.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showShortcutMenus.Appearance" ) ) );
            this.showShortcutMenus.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showShortcutMenus.BackgroundImage" ) ) );
            this.showShortcutMenus.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showShortcutMenus.CheckAlign" ) ) );
            this.showShortcutMenus.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showShortcutMenus.Dock" ) ) );
            this.showShortcutMenus.Enabled = ( (bool)( resources.GetObject( "showShortcutMenus.Enabled" ) ) );
            this.showShortcutMenus.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showShortcutMenus.FlatStyle" ) ) );
            this.showShortcutMenus.Font = ( (System.Drawing.Font)( resources.GetObject( "showShortcutMenus.Font" ) ) );
            this.showShortcutMenus.Image = ( (System.Drawing.Image)( resources.GetObject( "showShortcutMenus.Image" ) ) );
            this.showShortcutMenus.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showShortcutMenus.ImageAlign" ) ) );
            this.showShortcutMenus.ImageIndex = ( (int)( resources.GetObject( "showShortcutMenus.ImageIndex" ) ) );
            this.showShortcutMenus.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showShortcutMenus.ImeMode" ) ) );
            this.showShortcutMenus.Location = ( (System.Drawing.Point)( resources.GetObject( "showShortcutMenus.Location" ) ) );
            this.showShortcutMenus.Name = "showShortcutMenus";
            this.showShortcutMenus.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showShortcutMenus.RightToLeft" ) ) );
            this.showShortcutMenus.Size = ( (System.Drawing.Size)( resources.GetObject( "showShortcutMenus.Size" ) ) );
            this.showShortcutMenus.TabIndex = ( (int)( resources.GetObject( "showShortcutMenus.TabIndex" ) ) );
            this.showShortcutMenus.Text = resources.GetString( "showShortcutMenus.Text" );
            this.showShortcutMenus.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showShortcutMenus.TextAlign" ) ) );
            this.showShortcutMenus.Visible = ( (bool)( resources.GetObject( "showShortcutMenus.Visible" ) ) );
            //
            // showKeyboardShortcuts
            //
            this.showKeyboardShortcuts.AccessibleDescription = resources.GetString( "showKeyboardShortcuts.AccessibleDescription" );
            this.showKeyboardShortcuts.AccessibleName = resources.GetString( "showKeyboardShortcuts.AccessibleName" );
            this.showKeyboardShortcuts.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showKeyboardShortcuts.Anchor" ) ) );
            this.showKeyboardShortcuts.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showKeyboardShortcuts.Appearance" ) ) );
            this.showKeyboardShortcuts.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showKeyboardShortcuts.BackgroundImage" ) ) );
            this.showKeyboardShortcuts.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showKeyboardShortcuts.CheckAlign" ) ) );
            this.showKeyboardShortcuts.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showKeyboardShortcuts.Dock" ) ) );
            this.showKeyboardShortcuts.Enabled = ( (bool)( resources.GetObject( "showKeyboardShortcuts.Enabled" ) ) );
            this.showKeyboardShortcuts.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showKeyboardShortcuts.FlatStyle" ) ) );
            this.showKeyboardShortcuts.Font = ( (System.Drawing.Font)( resources.GetObject( "showKeyboardShortcuts.Font" ) ) );
            this.showKeyboardShortcuts.Image = ( (System.Drawing.Image)( resources.GetObject( "showKeyboardShortcuts.Image" ) ) );
            this.showKeyboardShortcuts.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showKeyboardShortcuts.ImageAlign" ) ) );
            this.showKeyboardShortcuts.ImageIndex = ( (int)( resources.GetObject( "showKeyboardShortcuts.ImageIndex" ) ) );
            this.showKeyboardShortcuts.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showKeyboardShortcuts.ImeMode" ) ) );
            this.showKeyboardShortcuts.Location = ( (System.Drawing.Point)( resources.GetObject( "showKeyboardShortcuts.Location" ) ) );
            this.showKeyboardShortcuts.Name = "showKeyboardShortcuts";
            this.showKeyboardShortcuts.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showKeyboardShortcuts.RightToLeft" ) ) );
            this.showKeyboardShortcuts.Size = ( (System.Drawing.Size)( resources.GetObject( "showKeyboardShortcuts.Size" ) ) );
            this.showKeyboardShortcuts.TabIndex = ( (int)( resources.GetObject( "showKeyboardShortcuts.TabIndex" ) ) );
            this.showKeyboardShortcuts.Text = resources.GetString( "showKeyboardShortcuts.Text" );
            this.showKeyboardShortcuts.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showKeyboardShortcuts.TextAlign" ) ) );
            this.showKeyboardShortcuts.Visible = ( (bool)( resources.GetObject( "showKeyboardShortcuts.Visible" ) ) );
            //
            // showMouseButtons
            //
            this.showMouseButtons.AccessibleDescription = resources.GetString( "showMouseButtons.AccessibleDescription" );
            this.showMouseButtons.AccessibleName = resources.GetString( "showMouseButtons.AccessibleName" );
            this.showMouseButtons.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showMouseButtons.Anchor" ) ) );
            this.showMouseButtons.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showMouseButtons.Appearance" ) ) );
            this.showMouseButtons.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showMouseButtons.BackgroundImage" ) ) );
            this.showMouseButtons.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showMouseButtons.CheckAlign" ) ) );
            this.showMouseButtons.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showMouseButtons.Dock" ) ) );
            this.showMouseButtons.Enabled = ( (bool)( resources.GetObject( "showMouseButtons.Enabled" ) ) );
            this.showMouseButtons.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showMouseButtons.FlatStyle" ) ) );
            this.showMouseButtons.Font = ( (System.Drawing.Font)( resources.GetObject( "showMouseButtons.Font" ) ) );
            this.showMouseButtons.Image = ( (System.Drawing.Image)( resources.GetObject( "showMouseButtons.Image" ) ) );
            this.showMouseButtons.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showMouseButtons.ImageAlign" ) ) );
            this.showMouseButtons.ImageIndex = ( (int)( resources.GetObject( "showMouseButtons.ImageIndex" ) ) );
            this.showMouseButtons.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showMouseButtons.ImeMode" ) ) );
            this.showMouseButtons.Location = ( (System.Drawing.Point)( resources.GetObject( "showMouseButtons.Location" ) ) );
            this.showMouseButtons.Name = "showMouseButtons";
            this.showMouseButtons.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showMouseButtons.RightToLeft" ) ) );
            this.showMouseButtons.Size = ( (System.Drawing.Size)( resources.GetObject( "showMouseButtons.Size" ) ) );
            this.showMouseButtons.TabIndex = ( (int)( resources.GetObject( "showMouseButtons.TabIndex" ) ) );
            this.showMouseButtons.Text = resources.GetString( "showMouseButtons.Text" );
            this.showMouseButtons.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showMouseButtons.TextAlign" ) ) );
            this.showMouseButtons.Visible = ( (bool)( resources.GetObject( "showMouseButtons.Visible" ) ) );
            //
            // showLispFiles
            //
            this.showLispFiles.AccessibleDescription = resources.GetString( "showLispFiles.AccessibleDescription" );
            this.showLispFiles.AccessibleName = resources.GetString( "showLispFiles.AccessibleName" );
            this.showLispFiles.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showLispFiles.Anchor" ) ) );
            this.showLispFiles.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showLispFiles.Appearance" ) ) );
            this.showLispFiles.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showLispFiles.BackgroundImage" ) ) );
            this.showLispFiles.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showLispFiles.CheckAlign" ) ) );
            this.showLispFiles.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showLispFiles.Dock" ) ) );
            this.showLispFiles.Enabled = ( (bool)( resources.GetObject( "showLispFiles.Enabled" ) ) );
            this.showLispFiles.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showLispFiles.FlatStyle" ) ) );
            this.showLispFiles.Font = ( (System.Drawing.Font)( resources.GetObject( "showLispFiles.Font" ) ) );
            this.showLispFiles.Image = ( (System.Drawing.Image)( resources.GetObject( "showLispFiles.Image" ) ) );
            this.showLispFiles.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showLispFiles.ImageAlign" ) ) );
            this.showLispFiles.ImageIndex = ( (int)( resources.GetObject( "showLispFiles.ImageIndex" ) ) );
            this.showLispFiles.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showLispFiles.ImeMode" ) ) );
            this.showLispFiles.Location = ( (System.Drawing.Point)( resources.GetObject( "showLispFiles.Location" ) ) );
            this.showLispFiles.Name = "showLispFiles";
            this.showLispFiles.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showLispFiles.RightToLeft" ) ) );
            this.showLispFiles.Size = ( (System.Drawing.Size)( resources.GetObject( "showLispFiles.Size" ) ) );
            this.showLispFiles.TabIndex = ( (int)( resources.GetObject( "showLispFiles.TabIndex" ) ) );
            this.showLispFiles.Text = resources.GetString( "showLispFiles.Text" );
            this.showLispFiles.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showLispFiles.TextAlign" ) ) );
            this.showLispFiles.Visible = ( (bool)( resources.GetObject( "showLispFiles.Visible" ) ) );
            //
            // showLegacy
            //
            this.showLegacy.AccessibleDescription = resources.GetString( "showLegacy.AccessibleDescription" );
            this.showLegacy.AccessibleName = resources.GetString( "showLegacy.AccessibleName" );
            this.showLegacy.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "showLegacy.Anchor" ) ) );
            this.showLegacy.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "showLegacy.Appearance" ) ) );
            this.showLegacy.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "showLegacy.BackgroundImage" ) ) );
            this.showLegacy.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showLegacy.CheckAlign" ) ) );
            this.showLegacy.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "showLegacy.Dock" ) ) );
            this.showLegacy.Enabled = ( (bool)( resources.GetObject( "showLegacy.Enabled" ) ) );
            this.showLegacy.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "showLegacy.FlatStyle" ) ) );
            this.showLegacy.Font = ( (System.Drawing.Font)( resources.GetObject( "showLegacy.Font" ) ) );
            this.showLegacy.Image = ( (System.Drawing.Image)( resources.GetObject( "showLegacy.Image" ) ) );
            this.showLegacy.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showLegacy.ImageAlign" ) ) );
            this.showLegacy.ImageIndex = ( (int)( resources.GetObject( "showLegacy.ImageIndex" ) ) );
            this.showLegacy.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "showLegacy.ImeMode" ) ) );
            this.showLegacy.Location = ( (System.Drawing.Point)( resources.GetObject( "showLegacy.Location" ) ) );
            this.showLegacy.Name = "showLegacy";
            this.showLegacy.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "showLegacy.RightToLeft" ) ) );
            this.showLegacy.Size = ( (System.Drawing.Size)( resources.GetObject( "showLegacy.Size" ) ) );
            this.showLegacy.TabIndex = ( (int)( resources.GetObject( "showLegacy.TabIndex" ) ) );
            this.showLegacy.Text = resources.GetString( "showLegacy.Text" );
            this.showLegacy.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "showLegacy.TextAlign" ) ) );
            this.showLegacy.Visible = ( (bool)( resources.GetObject( "showLegacy.Visible" ) ) );
            //
            // FilterForm
            //
            this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
            this.AccessibleName = resources.GetString( "$this.AccessibleName" );
            this.AutoScaleBaseSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) ) );
            this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
            this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
            this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
            this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
            this.ClientSize = ( (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) ) );
            this.Controls.Add( this.button2 );
            this.Controls.Add( this.OK );
            this.Controls.Add( this.showToolbar );
            this.Controls.Add( this.showMenus );
            this.Controls.Add( this.showKeyboardShortcuts );
            this.Controls.Add( this.showLispFiles );
            this.Controls.Add( this.showMouseButtons );
            this.Controls.Add( this.showLegacy );
            this.Controls.Add( this.wsLabel );
            this.Controls.Add( this.showShortcutMenus );
            this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
            this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
            this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
            this.MaximizeBox = false;
            this.MaximumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) ) );
            this.MinimizeBox = false;
            this.MinimumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) ) );
            this.Name = "FilterForm";
            this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
            this.StartPosition = ( (System.Windows.Forms.FormStartPosition)( resources.GetObject( "$this.StartPosition" ) ) );
            this.Text = resources.GetString( "$this.Text" );
            this.ResumeLayout( false );

        }

        /// <summary>
        /// Must pair each box with the same setting as GetValues, or a value would be shown under
        /// one box and saved from another.
        /// </summary>
        private void InitValues()
        {
            showToolbar.Checked = mFilterSettings.ShowWsToolbars;
            showMenus.Checked = mFilterSettings.ShowWsMenus;
            showShortcutMenus.Checked = mFilterSettings.ShowShortCutMenus;
            showKeyboardShortcuts.Checked = mFilterSettings.ShowKeyboardShortcuts;
            showLispFiles.Checked = mFilterSettings.ShowLispFiles;
            showMouseButtons.Checked = mFilterSettings.ShowMouseButtons;
            showLegacy.Checked = mFilterSettings.ShowLegacy;
        }

        private void GetValues()
        {
            mFilterSettings.ShowWsToolbars = showToolbar.Checked;
            mFilterSettings.ShowWsMenus = showMenus.Checked;
            mFilterSettings.ShowShortCutMenus = showShortcutMenus.Checked;
            mFilterSettings.ShowKeyboardShortcuts = showKeyboardShortcuts.Checked;
            mFilterSettings.ShowLispFiles = showLispFiles.Checked;
            mFilterSettings.ShowMouseButtons = showMouseButtons.Checked;
            mFilterSettings.ShowLegacy = showLegacy.Checked;
        }
    }
}
