/*
 * Shows a BooleanCollection as a drop-down checked list in a property grid and copies the checks
 * back into the target's fields. EditValue fills the list from the current field values and waits
 * in DropDownControl until the drop-down closes. It then writes each item's checked state by
 * index. A mouse press inside the list hooks LostFocus, so that leaving the list closes the
 * drop-down.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Autodesk.AutoCAD.Customization;

public class BooleanCollectionEditor : UITypeEditor
{
    private IWindowsFormsEditorService editorService;

    private CheckedListBox clb;

    private bool handleLostfocus;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        // Without a context instance, a provider or the editor service, the value is returned
        // untouched.
        if (context != null && context.Instance != null && provider != null)
        {
            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                clb = new CheckedListBox();
                clb.BorderStyle = BorderStyle.FixedSingle;
                clb.CheckOnClick = true;
                clb.MouseDown += OnMouseDown;
                BooleanCollection booleanCollection = (BooleanCollection)value;
                foreach (BooleanCollectionItem item in booleanCollection)
                {
                    bool memberValue = booleanCollection.GetMemberValue(item.memberName);
                    clb.Items.Add(item.label, memberValue);
                }

                // Waits here until the drop-down closes; list order matches the collection, so
                // index i writes back to the same field it was read from.
                editorService.DropDownControl(clb);
                int count2 = clb.Items.Count;
                for (int i = 0; i < count2; i++)
                {
                    bool itemChecked = clb.GetItemChecked(i);
                    booleanCollection.SetValue(i, itemChecked);
                }
            }
        }

        return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// handleLostfocus keeps later presses from attaching the LostFocus handler again.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        if (!handleLostfocus && clb.ClientRectangle.Contains(clb.PointToClient(new System.Drawing.Point(e.X, e.Y))))
        {
            clb.LostFocus += ValueChanged;
            handleLostfocus = true;
        }
    }

    private void ValueChanged(object sender, EventArgs e)
    {
        if (editorService != null)
        {
            editorService.CloseDropDown();
        }
    }
}
