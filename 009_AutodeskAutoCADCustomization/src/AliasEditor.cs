/*
 * Provides a collection editor that edits a string array of command aliases in one multiline text
 * box instead of the usual item list. CreateCollectionForm supplies AliasEditorForm. Each time the
 * form gets a new edit value, it writes the current items to the box upper-cased, one per line,
 * and removes them from the shared ExistingAliases list so they are not seen as duplicates of
 * themselves. On OK the lines are normalized and checked against ExistingAliases. They are written
 * back as the new items only if they differ from the old ones.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

internal class AliasEditor : CollectionEditor
{
    protected class AliasEditorForm : CollectionEditor.CollectionForm
    {
        private Button btnOK;

        private Button btnCancel;

        private Label label1;

        private TextBox textEntry;

        private System.ComponentModel.Container components;

        public AliasEditorForm(CollectionEditor ed)
            : base(ed)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Nearly every layout property is read from resources keyed "control.Property", with
        /// "$this" for the form, so sizes and texts follow the localized resource set; only names,
        /// the dialog buttons and a few form flags are fixed in code.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(AliasEditor));
            btnOK = new Button();
            btnCancel = new Button();
            label1 = new Label();
            textEntry = new TextBox();
            ((Control)(object)this).SuspendLayout();
            ((Control)(object)btnOK).AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            ((Control)(object)btnOK).AccessibleName = resources.GetString("btnOK.AccessibleName");
            ((Control)(object)btnOK).Anchor = (AnchorStyles)resources.GetObject("btnOK.Anchor");
            btnOK.BackgroundImage = (Image)resources.GetObject("btnOK.BackgroundImage");
            ((Control)(object)btnOK).Dock = (DockStyle)resources.GetObject("btnOK.Dock");
            ((Control)(object)btnOK).Enabled = (bool)resources.GetObject("btnOK.Enabled");
            btnOK.FlatStyle = (FlatStyle)resources.GetObject("btnOK.FlatStyle");
            ((Control)(object)btnOK).Font = (Font)resources.GetObject("btnOK.Font");
            ((ButtonBase)(object)btnOK).Image = (Image)resources.GetObject("btnOK.Image");
            ((ButtonBase)(object)btnOK).ImageAlign = (ContentAlignment)resources.GetObject("btnOK.ImageAlign");
            ((ButtonBase)(object)btnOK).ImageIndex = (int)resources.GetObject("btnOK.ImageIndex");
            ((ButtonBase)(object)btnOK).ImeMode = (ImeMode)resources.GetObject("btnOK.ImeMode");
            ((Control)(object)btnOK).Location = (Point)resources.GetObject("btnOK.Location");
            ((Control)(object)btnOK).Name = "btnOK";
            ((Control)(object)btnOK).RightToLeft = (RightToLeft)resources.GetObject("btnOK.RightToLeft");
            ((Control)(object)btnOK).Size = (Size)resources.GetObject("btnOK.Size");
            ((Control)(object)btnOK).TabIndex = (int)resources.GetObject("btnOK.TabIndex");
            ((Control)(object)btnOK).Text = resources.GetString("btnOK.Text");
            ((ButtonBase)(object)btnOK).TextAlign = (ContentAlignment)resources.GetObject("btnOK.TextAlign");
            ((Control)(object)btnOK).Visible = (bool)resources.GetObject("btnOK.Visible");
            ((Control)(object)btnOK).Click += btnOk_Click;
            ((Control)(object)btnCancel).AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            ((Control)(object)btnCancel).AccessibleName = resources.GetString("btnCancel.AccessibleName");
            ((Control)(object)btnCancel).Anchor = (AnchorStyles)resources.GetObject("btnCancel.Anchor");
            btnCancel.BackgroundImage = (Image)resources.GetObject("btnCancel.BackgroundImage");
            btnCancel.DialogResult = DialogResult.Cancel;
            ((Control)(object)btnCancel).Dock = (DockStyle)resources.GetObject("btnCancel.Dock");
            ((Control)(object)btnCancel).Enabled = (bool)resources.GetObject("btnCancel.Enabled");
            btnCancel.FlatStyle = (FlatStyle)resources.GetObject("btnCancel.FlatStyle");
            ((Control)(object)btnCancel).Font = (Font)resources.GetObject("btnCancel.Font");
            ((ButtonBase)(object)btnCancel).Image = (Image)resources.GetObject("btnCancel.Image");
            ((ButtonBase)(object)btnCancel).ImageAlign = (ContentAlignment)resources.GetObject("btnCancel.ImageAlign");
            ((ButtonBase)(object)btnCancel).ImageIndex = (int)resources.GetObject("btnCancel.ImageIndex");
            ((ButtonBase)(object)btnCancel).ImeMode = (ImeMode)resources.GetObject("btnCancel.ImeMode");
            ((Control)(object)btnCancel).Location = (Point)resources.GetObject("btnCancel.Location");
            ((Control)(object)btnCancel).Name = "btnCancel";
            ((Control)(object)btnCancel).RightToLeft = (RightToLeft)resources.GetObject("btnCancel.RightToLeft");
            ((Control)(object)btnCancel).Size = (Size)resources.GetObject("btnCancel.Size");
            ((Control)(object)btnCancel).TabIndex = (int)resources.GetObject("btnCancel.TabIndex");
            ((Control)(object)btnCancel).Text = resources.GetString("btnCancel.Text");
            ((ButtonBase)(object)btnCancel).TextAlign = (ContentAlignment)resources.GetObject("btnCancel.TextAlign");
            ((Control)(object)btnCancel).Visible = (bool)resources.GetObject("btnCancel.Visible");
            ((Control)(object)label1).AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            ((Control)(object)label1).AccessibleName = resources.GetString("label1.AccessibleName");
            ((Control)(object)label1).Anchor = (AnchorStyles)resources.GetObject("label1.Anchor");
            ((Control)(object)label1).AutoSize = (bool)resources.GetObject("label1.AutoSize");
            ((Control)(object)label1).Dock = (DockStyle)resources.GetObject("label1.Dock");
            ((Control)(object)label1).Enabled = (bool)resources.GetObject("label1.Enabled");
            ((Control)(object)label1).Font = (Font)resources.GetObject("label1.Font");
            label1.Image = (Image)resources.GetObject("label1.Image");
            label1.ImageAlign = (ContentAlignment)resources.GetObject("label1.ImageAlign");
            label1.ImageIndex = (int)resources.GetObject("label1.ImageIndex");
            label1.ImeMode = (ImeMode)resources.GetObject("label1.ImeMode");
            ((Control)(object)label1).Location = (Point)resources.GetObject("label1.Location");
            ((Control)(object)label1).Name = "label1";
            ((Control)(object)label1).RightToLeft = (RightToLeft)resources.GetObject("label1.RightToLeft");
            ((Control)(object)label1).Size = (Size)resources.GetObject("label1.Size");
            ((Control)(object)label1).TabIndex = (int)resources.GetObject("label1.TabIndex");
            ((Control)(object)label1).Text = resources.GetString("label1.Text");
            label1.TextAlign = (ContentAlignment)resources.GetObject("label1.TextAlign");
            ((Control)(object)label1).Visible = (bool)resources.GetObject("label1.Visible");
            ((Control)(object)textEntry).AccessibleDescription = resources.GetString("textEntry.AccessibleDescription");
            ((Control)(object)textEntry).AccessibleName = resources.GetString("textEntry.AccessibleName");
            ((Control)(object)textEntry).Anchor = (AnchorStyles)resources.GetObject("textEntry.Anchor");
            ((Control)(object)textEntry).AutoSize = (bool)resources.GetObject("textEntry.AutoSize");
            textEntry.BackgroundImage = (Image)resources.GetObject("textEntry.BackgroundImage");
            ((Control)(object)textEntry).Dock = (DockStyle)resources.GetObject("textEntry.Dock");
            ((Control)(object)textEntry).Enabled = (bool)resources.GetObject("textEntry.Enabled");
            ((Control)(object)textEntry).Font = (Font)resources.GetObject("textEntry.Font");
            ((Control)(object)textEntry).ImeMode = (ImeMode)resources.GetObject("textEntry.ImeMode");
            ((Control)(object)textEntry).Location = (Point)resources.GetObject("textEntry.Location");
            textEntry.MaxLength = (int)resources.GetObject("textEntry.MaxLength");
            textEntry.Multiline = (bool)resources.GetObject("textEntry.Multiline");
            textEntry.AcceptsReturn = true;
            ((Control)(object)textEntry).Name = "textEntry";
            textEntry.PasswordChar = (char)resources.GetObject("textEntry.PasswordChar");
            ((Control)(object)textEntry).RightToLeft = (RightToLeft)resources.GetObject("textEntry.RightToLeft");
            textEntry.ScrollBars = (ScrollBars)resources.GetObject("textEntry.ScrollBars");
            ((Control)(object)textEntry).Size = (Size)resources.GetObject("textEntry.Size");
            ((Control)(object)textEntry).TabIndex = (int)resources.GetObject("textEntry.TabIndex");
            ((Control)(object)textEntry).Text = resources.GetString("textEntry.Text");
            textEntry.TextAlign = (HorizontalAlignment)resources.GetObject("textEntry.TextAlign");
            ((Control)(object)textEntry).Visible = (bool)resources.GetObject("textEntry.Visible");
            textEntry.WordWrap = (bool)resources.GetObject("textEntry.WordWrap");
            ((Form)(object)this).AcceptButton = btnOK;
            ((Control)(object)this).AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            ((Control)(object)this).AccessibleName = resources.GetString("$this.AccessibleName");
            ((ContainerControl)(object)this).AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            ((ScrollableControl)(object)this).AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
            ((ScrollableControl)(object)this).AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
            ((Control)(object)this).BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            ((Form)(object)this).CancelButton = btnCancel;
            ((Form)(object)this).ClientSize = (Size)resources.GetObject("$this.ClientSize");
            ((Form)(object)this).ControlBox = false;
            ((Control)(object)this).Controls.Add(textEntry);
            ((Control)(object)this).Controls.Add(label1);
            ((Control)(object)this).Controls.Add(btnCancel);
            ((Control)(object)this).Controls.Add(btnOK);
            ((Control)(object)this).Enabled = (bool)resources.GetObject("$this.Enabled");
            ((Control)(object)this).Font = (Font)resources.GetObject("$this.Font");
            ((Form)(object)this).Icon = (Icon)resources.GetObject("$this.Icon");
            ((Control)(object)this).ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
            ((Control)(object)this).Location = (Point)resources.GetObject("$this.Location");
            ((Form)(object)this).MaximizeBox = false;
            ((Control)(object)this).MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
            ((Control)(object)this).MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
            ((Control)(object)this).Name = "AliasEditorForm";
            ((Control)(object)this).RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
            ((Form)(object)this).ShowInTaskbar = false;
            ((Form)(object)this).StartPosition = FormStartPosition.CenterScreen;
            ((Control)(object)this).Text = resources.GetString("$this.Text");
            ((Form)(object)this).SizeGripStyle = SizeGripStyle.Hide;
            ((Form)(object)this).StartPosition = FormStartPosition.CenterScreen;
            Autodesk.Windows.Forms.FormExtensions.EnableDefaultAutoScale(this, AutoScaleMode.Dpi, true);
            ((Control)(object)this).ResumeLayout(performLayout: false);
        }

        /// <summary>
        /// Fills the text box from base.Items, skipping non-string entries and putting CRLF between
        /// lines; for example, items "ls" and "dir" give "LS\r\nDIR".
        /// </summary>
        protected override void OnEditValueChanged()
        {
            object[] items = base.Items;
            string text = string.Empty;
            int num = items.Length;
            for (int i = 0; i < num; i++)
            {
                if (items[i] is string)
                {
                    string text2 = (items[i] as string).ToUpper();
                    // Removing the item's own aliases here keeps btnOk_Click from reporting them
                    // as duplicates when they are kept unchanged.
                    if (AliasEditor.ExistingAliases != null && AliasEditor.ExistingAliases.Contains(text2))
                    {
                        AliasEditor.ExistingAliases.Remove(text2);
                    }

                    text += text2;
                    if (i != num - 1)
                    {
                        text += "\r\n";
                    }
                }
            }

            ((Control)(object)textEntry).Text = text;
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            Autodesk.Windows.Forms.ContainerExtensions.OnScaleControl(this, factor);
        }

        /// <summary>
        /// Turns the text back into items; the dialog closes only through the DialogResult set
        /// here, and an entry with no usable alias keeps it open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Splitting on '\n' leaves a trailing '\r' from each Windows line end, which the Trim
            // below removes.
            string[] array = ((Control)(object)textEntry).Text.Split('\n');
            int num = array.Length;
            int num2 = 0;
            int num3;
            for (num3 = 0; num3 < num; num3++)
            {
                // Example: "ab c\r" becomes "AB_C", while a blank line becomes "" and is dropped
                // when the result is built.
                array[num3] = array[num3].Trim('\r', ' ').Replace(' ', '_').ToUpper();
                // A duplicate is reported and blanked, so it is left out of the result rather than
                // blocking the whole edit.
                if (AliasEditor.ExistingAliases != null && AliasEditor.ExistingAliases.Contains(array[num3]))
                {
                    MainForm.ShowAlert(string.Format(LocalResources.GetString("DLG_DuplicateAlias"), array[num3]));
                    array[num3] = "";
                }

                if (array[num3].Length > 0)
                {
                    num2++;
                }
            }

            // Refuses to leave the item with no alias at all; Activate brings the dialog back to
            // the front after the alert.
            if (num2 < 1)
            {
                MainForm.ShowAlert(LocalResources.GetString("DLG_NullAlias"));
                ((Form)(object)this).Activate();
                return;
            }

            bool flag = true;
            object[] items = base.Items;
            // If the count and every string match in the same order, the edit closes as Cancel, so
            // the customization is not marked dirty.
            if (num == items.Length)
            {
                for (num3 = 0; num3 < num && !(array[num3] != (string)items[num3]); num3++)
                {
                }

                if (num3 == num)
                {
                    flag = false;
                }
            }

            if (!flag)
            {
                ((Form)(object)this).DialogResult = DialogResult.Cancel;
                return;
            }

            // num2 counts the non-empty lines, so the new array holds exactly the kept aliases in
            // the order typed.
            object[] value = new object[num2];
            int num4 = 0;
            for (int i = 0; i < num; i++)
            {
                if (0 < array[i].Length)
                {
                    value[num4++] = array[i];
                }
            }

            base.Items = value;
            ((Form)(object)this).DialogResult = DialogResult.OK;
            PropertyControl.MarkDirtyAndUpdate();
        }
    }

    /// <summary>
    /// Aliases already in use, compared against upper-cased text; null turns duplicate checking
    /// off, and the form removes entries from this shared list as it loads items.
    /// </summary>
    public static StringCollection ExistingAliases;

    public AliasEditor()
        : base(typeof(string[]))
    {
    }

    /// <summary>
    /// Items added through the editor start as the localized default alias text.
    /// </summary>
    protected override object CreateInstance(Type itemType)
    {
        return LocalResources.GetString("PROP_New_Alias");
    }

    protected override Type CreateCollectionItemType()
    {
        return typeof(string);
    }

    protected override CollectionEditor.CollectionForm CreateCollectionForm()
    {
        return new AliasEditorForm(this);
    }
}
