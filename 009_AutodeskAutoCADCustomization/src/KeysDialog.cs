/*
 * A dialog for choosing a key combination for a command. A KeyTextBox captures the keys, and each
 * change of its text looks the combination up in KeyToCommandMap to show which command already
 * uses it. On OK, if the label names another command, the user is asked to confirm, and declining
 * clears the captured key. The caller reads the result through Key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Windows.Forms;

using System.Resources;

namespace Autodesk.AutoCAD.Customization
{
	public class KeysDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Holds the label's initial text, which serves as the "no command assigned" marker. It is
        /// static, so the most recently constructed dialog sets it.
        /// </summary>
        private static string kUnassigned;

        private string m_commandName;
        private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelAssignedTo;
        private KeyTextBox textBox1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        internal string Key
        {
            get
            {
                return textBox1.Text;
            }
        }

        public KeysDialog(bool forAccelerator, string commandName, string keyString)
		{
            m_commandName = commandName;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must come after InitializeComponent, because the label's text is applied from
            // resources there.
            kUnassigned = labelAssignedTo.Text;
            ResourceManager LocRM1 = new System.Resources.ResourceManager(typeof (KeysDialog));

            textBox1.ForAccelerator = forAccelerator;
            // Set before the handler is attached, so this initial text doesn't update the
            // assigned-command label.
            textBox1.Text = keyString;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
		}

        /// <summary>
        /// This method scales the main content
        /// based on the client's scaling factor
        /// Do not use <see cref="Autodesk.Windows.Form.EnableDefaultAutoScale"/>
        /// to Autoscale the dialog controls, instead you must
        /// explcitly call this method in <see cref="Form.ScaleControl"/>.
        /// </summary>
        /// <param name="factor">The scaling factor</param>
        /// <param name="specified">indicates which bounds will be scaled</param>
        protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            this.OnScaleControl(factor);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeysDialog));
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelAssignedTo = new System.Windows.Forms.Label();
			this.textBox1 = new KeyTextBox();
			this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelAssignedTo
            // 
            resources.ApplyResources(this.labelAssignedTo, "labelAssignedTo");
            this.labelAssignedTo.Name = "labelAssignedTo";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // KeysDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.labelAssignedTo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KeysDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.EnableDefaultAutoScale(System.Windows.Forms.AutoScaleMode.Dpi, true);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        public static bool acceptKeyAssignedWarning2(
            string keyString, 
            string otherCommand, 
            string thisCommand
        )
        {
		    // Button2, Cancel, is the default button, so confirming the prompt with Enter keeps
		    // the existing assignment.
		    DialogResult result = 
                MainForm.ShowMessageBox(
                    string.Format(
                        LocalResources.GetString("MSG_Key_Combination_Already_Assigned_Prompt"),
                        keyString,
                        otherCommand
                    ),
                    MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2);

		    // Any result other than Cancel counts as accepting the reassignment.
		    return result != DialogResult.Cancel;

        }
        private bool acceptKeyAssignedWarning(string keyString)
        {
            string otherCommand = labelAssignedTo.Text;
            // Short-circuits, so no prompt appears when the label shows the unassigned text.
            return (otherCommand == kUnassigned || 
                     acceptKeyAssignedWarning2(
                         keyString, 
                         otherCommand, 
                         m_commandName));
        }

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            string key = textBox1.Text;
            // Empty text skips the lookup, and a missing or empty command name shows the
            // unassigned text.
            key = (0 < key.Length) ? KeyToCommandMap.getCommandForKey(key) : null;
            labelAssignedTo.Text = ((key != null) && 0 < key.Length) ? key : kUnassigned;
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
			// The OK button still closes the dialog with DialogResult.OK; declining only empties
			// the key, so the caller then sees an empty Key.
			if (!acceptKeyAssignedWarning(this.textBox1.Text))
			{
				this.textBox1.Text = "";
			}
        }

	}
}
