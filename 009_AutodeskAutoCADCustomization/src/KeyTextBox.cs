/*
 * A read-only text box that shows the key combination the user presses instead of typed
 * characters. Raw key-down messages are dropped in WndProc, so keys arrive through
 * OnPreviewKeyDown, and Escape through ProcessDialogKey. Each key is wrapped in a KeyEventArgs,
 * and OnKeyDown_ sets Text to the text KeyClassifier returns. Localized modifier names are loaded
 * once into static fields that all instances share.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public class KeyTextBox : TextBox
	{
		private static string m_kAlt = null;
		private static string m_kCtrl = null;
		private static string m_kShift = null;
        public static string kShift
        {
            get
            {
                // kShift can be read before any instance exists, so the getter loads the names
                // itself.
                if (m_kShift == null)
                    init_constants();
                return m_kShift;
            }
        }

        /// <summary>
        /// Passed to KeyClassifier; false means the box captures a temporary override key.
        /// </summary>
        public bool ForAccelerator = true;

        private bool ForOverride
        {
            get { return !ForAccelerator; }
        }
		private static void init_constants()
		{
			if (m_kAlt == null)
			{
                m_kAlt = LocalResources.GetString("JT_Key_Alt");
                m_kCtrl = LocalResources.GetString("JT_Key_Ctrl");
                m_kShift = LocalResources.GetString("JT_Key_Shift");
			}
		}

		public KeyTextBox() : base ()
		{
            init_constants();

            // Setting ReadOnly can change the background colour, so the saved colour is put back
            // afterwards.
            Color color_save = this.BackColor;
            this.ReadOnly = true;
            this.BackColor = color_save;
        }


        const int WM_KEYDOWN    = 0x100;
        const int WM_SYSKEYDOWN = 0x104;
        /// <summary>
        /// Shared by all instances and passed by ref, so KeyClassifier can update it from one key
        /// press to the next.
        /// </summary>
        private static uint m_scancode = 0;
        protected void OnKeyDown_(KeyEventArgs e)
        {
            Keys keyData = e.KeyData;

            // Enter leaves the shown combination unchanged.
            if (keyData != Keys.Enter)
            {
                this.Text = KeyClassifier.GetValidKeyText(e, this.ForAccelerator, ref m_scancode);
                
            }

            // Back and Delete update Text first, then are marked handled and skip base processing.
            if ((keyData == Keys.Back) || (keyData == Keys.Delete)) 
            {
                e.Handled = true;
                return;
            }

            // The event counts as handled only when a non-empty text was produced.
            e.Handled = 0 < this.Text.Length;

            base.OnKeyDown(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
	       // Escape is kept from normal dialog key processing and is recorded as a key instead.
	       if (keyData == Keys.Escape)
		   {
			  KeyEventArgs e = new KeyEventArgs(keyData);
	          OnKeyDown_(e);
	          return true;
		   }
	       return base.ProcessDialogKey(keyData);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs ea)
        {
            // Adding the modifier bits to the key value rebuilds a KeyData value, for example
            // Keys.A plus Keys.Control for Ctrl+A.
            KeyEventArgs e = new KeyEventArgs((Keys)ea.KeyValue + (int)ea.Modifiers);
	        OnKeyDown_(e);
        }


        protected override void WndProc(ref Message m)
        {
           // Dropping these messages stops the normal key-down path, so each key is processed only
           // once, through the preview path.
           if ( (m.Msg == WM_KEYDOWN) || (m.Msg == WM_SYSKEYDOWN))
           {
              return;
           }

           base.WndProc(ref m);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Suppresses character input, so typed characters never reach the text.
            e.Handled = true;
        }

    }
}
