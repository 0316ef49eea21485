/*
 * Edits a long text value in a modal UILongString dialog, shown through the host's editor service
 * and filled with the current value; only OK returns the edited text, and any other result returns
 * the value unchanged.
 */
namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>A long macro text edited in its own dialog (UILongString); OK gives the row the text.</summary>
  internal partial class LongStringEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      IWindowsFormsEditorService service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
      // With no editor service no dialog can be shown, so the value stays unchanged.
      if (service == null)
        return value;
      using (UILongString dialog = new UILongString { LongString = value as string })
        return service.ShowDialog(dialog) == DialogResult.OK ? dialog.LongString : value;
    }
  }
}
