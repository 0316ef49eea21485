/*
 * Edits a StringCollection property in a modal TagsEditorForm dialog. The dialog is shown through
 * the host's IWindowsFormsEditorService, and GetEditStyle asks for modal editing whenever the grid
 * supplies an instance.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Autodesk.AutoCAD.Customization;

internal class TagsEditor : UITypeEditor
{
	private IWindowsFormsEditorService _service;

	//
	// EditValue
	//
	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		_service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
		if (_service != null)
		{
			using TagsEditorForm tagsEditorForm = new TagsEditorForm((StringCollection)value);
			// Only an OK result replaces the value with the form's Result. Cancel, or a host
			// without the editor service, hands back the incoming value unchanged.
			if (_service.ShowDialog(tagsEditorForm) == DialogResult.OK)
			{
				return tagsEditorForm.Result;
			}
		}
		return value;
	}

	//
	// GetEditStyle
	//
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context != null && context.Instance != null)
		{
			return UITypeEditorEditStyle.Modal;
		}
		return base.GetEditStyle(context);
	}
}
