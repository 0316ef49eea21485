using System.Drawing;

using Autodesk.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    partial class UILongString
    {
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.TextBox LongStringTextBox;

        private System.ComponentModel.Container components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UILongString));
            ButtonCancel = new System.Windows.Forms.Button();
            ButtonOK = new System.Windows.Forms.Button();
            LongStringTextBox = new System.Windows.Forms.TextBox();
            base.SuspendLayout();
            ButtonCancel.AccessibleDescription = resources.GetString("ButtonCancel.AccessibleDescription");
            ButtonCancel.AccessibleName = resources.GetString("ButtonCancel.AccessibleName");
            ButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("ButtonCancel.Anchor");
            ButtonCancel.BackgroundImage = (System.Drawing.Image)resources.GetObject("ButtonCancel.BackgroundImage");
            ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ButtonCancel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("ButtonCancel.Dock");
            ButtonCancel.Enabled = (bool)resources.GetObject("ButtonCancel.Enabled");
            ButtonCancel.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("ButtonCancel.FlatStyle");
            ButtonCancel.Font = (System.Drawing.Font)resources.GetObject("ButtonCancel.Font");
            ButtonCancel.Image = (System.Drawing.Image)resources.GetObject("ButtonCancel.Image");
            ButtonCancel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("ButtonCancel.ImageAlign");
            ButtonCancel.ImageIndex = (int)resources.GetObject("ButtonCancel.ImageIndex");
            ButtonCancel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("ButtonCancel.ImeMode");
            ButtonCancel.Location = (System.Drawing.Point)resources.GetObject("ButtonCancel.Location");
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("ButtonCancel.RightToLeft");
            ButtonCancel.Size = (System.Drawing.Size)resources.GetObject("ButtonCancel.Size");
            ButtonCancel.TabIndex = (int)resources.GetObject("ButtonCancel.TabIndex");
            ButtonCancel.Text = resources.GetString("ButtonCancel.Text");
            ButtonCancel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("ButtonCancel.TextAlign");
            ButtonCancel.Visible = (bool)resources.GetObject("ButtonCancel.Visible");
            ButtonOK.AccessibleDescription = resources.GetString("ButtonOK.AccessibleDescription");
            ButtonOK.AccessibleName = resources.GetString("ButtonOK.AccessibleName");
            ButtonOK.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("ButtonOK.Anchor");
            ButtonOK.BackgroundImage = (System.Drawing.Image)resources.GetObject("ButtonOK.BackgroundImage");
            ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            ButtonOK.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("ButtonOK.Dock");
            ButtonOK.Enabled = (bool)resources.GetObject("ButtonOK.Enabled");
            ButtonOK.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("ButtonOK.FlatStyle");
            ButtonOK.Font = (System.Drawing.Font)resources.GetObject("ButtonOK.Font");
            ButtonOK.Image = (System.Drawing.Image)resources.GetObject("ButtonOK.Image");
            ButtonOK.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("ButtonOK.ImageAlign");
            ButtonOK.ImageIndex = (int)resources.GetObject("ButtonOK.ImageIndex");
            ButtonOK.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("ButtonOK.ImeMode");
            ButtonOK.Location = (System.Drawing.Point)resources.GetObject("ButtonOK.Location");
            ButtonOK.Name = "ButtonOK";
            ButtonOK.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("ButtonOK.RightToLeft");
            ButtonOK.Size = (System.Drawing.Size)resources.GetObject("ButtonOK.Size");
            ButtonOK.TabIndex = (int)resources.GetObject("ButtonOK.TabIndex");
            ButtonOK.Text = resources.GetString("ButtonOK.Text");
            ButtonOK.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("ButtonOK.TextAlign");
            ButtonOK.Visible = (bool)resources.GetObject("ButtonOK.Visible");
            LongStringTextBox.AccessibleDescription = resources.GetString("LongStringTextBox.AccessibleDescription");
            LongStringTextBox.AccessibleName = resources.GetString("LongStringTextBox.AccessibleName");
            LongStringTextBox.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("LongStringTextBox.Anchor");
            LongStringTextBox.AutoSize = (bool)resources.GetObject("LongStringTextBox.AutoSize");
            LongStringTextBox.BackgroundImage = (System.Drawing.Image)resources.GetObject("LongStringTextBox.BackgroundImage");
            LongStringTextBox.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("LongStringTextBox.Dock");
            LongStringTextBox.Enabled = (bool)resources.GetObject("LongStringTextBox.Enabled");
            LongStringTextBox.Font = (System.Drawing.Font)resources.GetObject("LongStringTextBox.Font");
            LongStringTextBox.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("LongStringTextBox.ImeMode");
            LongStringTextBox.Location = (System.Drawing.Point)resources.GetObject("LongStringTextBox.Location");
            LongStringTextBox.MaxLength = (int)resources.GetObject("LongStringTextBox.MaxLength");
            LongStringTextBox.Multiline = (bool)resources.GetObject("LongStringTextBox.Multiline");
            LongStringTextBox.Name = "LongStringTextBox";
            LongStringTextBox.PasswordChar = (char)resources.GetObject("LongStringTextBox.PasswordChar");
            LongStringTextBox.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("LongStringTextBox.RightToLeft");
            LongStringTextBox.ScrollBars = (System.Windows.Forms.ScrollBars)resources.GetObject("LongStringTextBox.ScrollBars");
            LongStringTextBox.Size = (System.Drawing.Size)resources.GetObject("LongStringTextBox.Size");
            LongStringTextBox.TabIndex = (int)resources.GetObject("LongStringTextBox.TabIndex");
            LongStringTextBox.Text = resources.GetString("LongStringTextBox.Text");
            LongStringTextBox.TextAlign = (System.Windows.Forms.HorizontalAlignment)resources.GetObject("LongStringTextBox.TextAlign");
            LongStringTextBox.Visible = (bool)resources.GetObject("LongStringTextBox.Visible");
            LongStringTextBox.WordWrap = (bool)resources.GetObject("LongStringTextBox.WordWrap");
            base.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            base.AccessibleName = resources.GetString("$this.AccessibleName");
            base.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            base.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            base.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            base.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            base.ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
            base.ControlBox = false;
            base.Controls.Add(LongStringTextBox);
            base.Controls.Add(ButtonOK);
            base.Controls.Add(ButtonCancel);
            base.Enabled = (bool)resources.GetObject("$this.Enabled");
            base.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
            base.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            base.MaximizeBox = false;
            base.MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
            base.MinimizeBox = false;
            base.MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
            base.Name = "UILongString";
            base.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
            base.ShowInTaskbar = false;
            base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            base.StartPosition = (System.Windows.Forms.FormStartPosition)resources.GetObject("$this.StartPosition");
            base.Text = resources.GetString("$this.Text");
            this.EnableDefaultAutoScale(System.Windows.Forms.AutoScaleMode.Dpi, true);
            base.ResumeLayout(false);
        }
    }
}
