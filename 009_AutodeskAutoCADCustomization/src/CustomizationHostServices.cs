/*
 * Supplies the customization code with host services backed by AutoCAD: DIESEL evaluation,
 * registry root, messages, file lookup, the enterprise CUI, the menu bar profile, loaded menu
 * group names and cached images. One shared instance is created with the type and handed out by
 * Instance(). Most methods forward to AutoCAD's internal utilities, the document manager or the
 * Document and MainForm state.
 */
namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Windows.Forms;
  using Autodesk.AutoCAD.Internal;
  using Autodesk.AutoCAD.DatabaseServices;
  using Autodesk.AutoCAD.Runtime;
  using acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;
  using Autodesk.AutoCAD.ApplicationServices;
  using System.Collections;
  using System.Drawing;
  using System.IO;

  public class CustomizationHostServices : IHostServices, IInternalHostServices
  {
    /// <summary>
    /// Created once when the type initializes; Instance() always returns this same object.
    /// </summary>
    internal static CustomizationHostServices customizationHostServices = new CustomizationHostServices();

    public static CustomizationHostServices Instance()
    {
      return customizationHostServices;
    }

    public string GetDieselEvalString(String dieselExpression)
    {
      return Autodesk.AutoCAD.Internal.Utils.GetDieselEvalString(dieselExpression);
    }

    public string RegistryProductRootKey()
    {
      return CUISharedUtil.HostUserProductRootKey;
    }

    public void DisplayMessage(string message, string title)
    {
      MessageBox.Show(message, title);
    }

    public void WriteMessage(string message)
    {
      // Writes to the active document's command line, so an active document must exist.
      AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(message);
    }

    public bool IsOEM()
    {
      return Autodesk.AutoCAD.Internal.Utils.IsOEM();
    }

    public int QueryMode()
    {
      return CUISharedUtil.BuildEnvironment();
    }

    public string FindFile(string fileName)
    {
      // Null or empty names return null without consulting the host.
      if (string.IsNullOrEmpty(fileName))
        return null;

      string actualFileName = null;
      try
      {
        // The host search runs only when a host application is set, and AutoCAD runtime exceptions
        // from it are ignored so the fallback can still run.
        if (HostApplicationServices.Current != null)
          actualFileName = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.Current.FindFile(fileName, null, FindFileHint.Default);
      }
      catch (Autodesk.AutoCAD.Runtime.Exception)
      {
      }
      finally
      {
        // The fallback runs only when the host found nothing and the name is relative; when
        // neither finds the file, null is returned.
        if (actualFileName == null && !Path.IsPathRooted(fileName))
        {
          // a relative 'fileName' is looked up below 'Utils.IconFilePath()'
          string completeFileName = Path.Combine(Autodesk.AutoCAD.Internal.Utils.IconFilePath(), fileName);
          if (System.IO.File.Exists(completeFileName))
          {
            actualFileName = completeFileName;
          }
        }
      }
      return actualFileName;
    }

    public CustomizationSection EnterpriseCUIFile()
    {
      return Document.EnterpriseCUIFile;
    }

    public void InsertMenuOnMenuBar(string menuGroupName, string alias)
    {
      if (HostApplicationServices.Current != null)
      {
        var config = acad.UserConfigurationManager.OpenCurrentProfile();
        IConfigurationSection menu = config.OpenSubsection("Menus");
        int cnt = 1;
        string prop = null;
        bool isContains = true;
        // Finds the first unused "popN" key starting at pop1: if pop1 and pop2 exist, the loop
        // stops with prop set to "pop3", and that key receives "group alias".
        while (isContains)
        {
          prop = "pop" + cnt;
          isContains = menu.Contains(prop);
          cnt++;
        }

        string txt = string.Format("{0} {1}", menuGroupName, alias);
        menu.WriteProperty(prop, txt);
      }
    }

    public ArrayList GetLoadedMenuGroupNames()
    {
      ArrayList loadedMenuGroupNames = new ArrayList();

      // Enterprise names come first, each main file followed by its partial CUIs in their loaded
      // order; when neither main nor enterprise CUI is loaded, the list is empty.
      if (Document.EnterpriseCUIFile != null)  
      {
        loadedMenuGroupNames.Add(Document.EnterpriseCUIFile.MenuGroupName);
        foreach(CustomizationSection sect in Document.getOrderedPartialCUIs(Document.EnterpriseCUIDoc))
          loadedMenuGroupNames.Add(sect.MenuGroupName);
      }
      if (Document.MainCuiFile != null)
      {
        loadedMenuGroupNames.Add(Document.MainCuiFile.MenuGroupName);
        foreach (CustomizationSection sect in Document.getOrderedPartialCUIs(Document.MainCuiDoc))
          loadedMenuGroupNames.Add(sect.MenuGroupName);
      }

      return loadedMenuGroupNames;
    }

    public void GeneratePropertyCollection(ObjectType ot)
    {
      quickPropertyControl.GeneratePropertyCollection(ot);
    }

    public bool LazyLoading()
    {
      // True only when the main tab exists and is currently visible.
      if (MainForm.mainTab == null)
      {
        return false;
      }
      return MainForm.mainTab.Visible;
    }

    public Bitmap GetCachedImage(string imageId, bool return_null)
    {
      return BitmapCache.GetImage(imageId, true, return_null);
    }
  }
}
