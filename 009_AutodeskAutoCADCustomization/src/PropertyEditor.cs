namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Windows.Markup;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using System.ComponentModel;
  using System.Drawing.Design;
  using Autodesk.AutoCAD.Interop;
  using Autodesk.AutoCAD.Windows;
  using Autodesk.AutoCAD.ApplicationServices;

  using Xml = System.Xml;
  using OpenFileDialog = Autodesk.AutoCAD.Windows.OpenFileDialog;
  using System.Windows;

  /// <summary>Local help file property editor</summary>
  internal class ExtendedHelpFileEditor : UITypeEditor
  {
    private IWindowsFormsEditorService _Service;

    /// <summary>Get the style of the item of local extended help file property.</summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <returns>The style of the item of the property.</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // Without a component instance the base style is used and no dialog is offered.
      if (context != null && context.Instance != null)
      {
        return UITypeEditorEditStyle.Modal;
      }
      return base.GetEditStyle(context);
    }

    /// <summary>Display the file select dialogm and parse the xaml format file to the customized view.</summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <param name="provider">An object that this editor can use to obtain services.</param>
    /// <param name="value">The value to be edited.</param>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      Cursor preCur = null;
      try
      {
        _Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        if (_Service != null)
        {
          OpenFileDialog fileDlg = new OpenFileDialog(
              LocalAPIResources.GetString("DLG_Select_Extended_Help_File"), "*.xaml", "XAML", "",
              OpenFileDialog.OpenFileDialogFlags.SearchPath);
          if (DialogResult.OK != fileDlg.ShowDialog())
          {
            // Cancelling the file dialog leaves the property value unchanged.
            return base.EditValue(context, provider, value);
          }
          // The previous cursor is kept so that the finally block can restore it if loading fails.
          preCur = System.Windows.Forms.Cursor.Current;
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          string FileName = fileDlg.Filename;
          Uri FileUri = new Uri(FileName);
          // DTD processing is prohibited while the chosen XAML file is read.
          ResourceDictionary ResDict =
              XamlReader.Load(new Xml.XmlTextReader(FileName) { DtdProcessing = Xml.DtdProcessing.Prohibit }) as ResourceDictionary;
          if (ResDict != null)
          {
            UIExtendedHelpFile HelpDlg =
                new UIExtendedHelpFile(ResDict, ResDict.Keys);
            // Restores the cursor before the topic dialog opens, and clears preCur so that finally
            // does not restore it again.
            System.Windows.Forms.Cursor.Current = preCur;
            preCur = null;
            if (DialogResult.OK == Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(HelpDlg))
            {
              // The stored value has the form "file:topic", e.g. "C:\help.xaml:Topic1".
              return FileName + ":" + HelpDlg.HelpId;
            }
          }
          else
          {
            // A file that is not a ResourceDictionary is stored as the bare file name with no
            // topic.
            return FileName;
          } 
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        // preCur is non-null only when the wait cursor is still active, for example after an
        // exception.
        if (preCur != null)
        {
          System.Windows.Forms.Cursor.Current = preCur;
        }
      }
      // Any exception or cancelled topic dialog ends here and returns the original value.
      return base.EditValue(context, provider, value);
    }
  }//ExtendedHelpFileEditor

  public class KeysEditor : UITypeEditor
  {
    public static string ShortcutName = null;

    public override UITypeEditorEditStyle
    GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(
        ITypeDescriptorContext context,
        IServiceProvider provider,
        object value)
    {
      // The keys pressed in KeysDialog replace the shortcut's keys; Cancel or no key leaves them.
      using (KeysDialog dialog = new KeysDialog(value is AccelKeyCombo, ShortcutName, value?.ToString()))
      {
        if (dialog.ShowDialog() != DialogResult.OK || Util.IsEmpty(dialog.Key))
          return value;
        return value is OverrideKey ? (object)new OverrideKey(dialog.Key) : new AccelKeyCombo(dialog.Key);
      }
    }
  }//KeysEditor
}
