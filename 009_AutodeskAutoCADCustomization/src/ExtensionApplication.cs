namespace Autodesk.AutoCAD.Customization
{
  using Autodesk.AutoCAD.Runtime;

  /// <summary>
  /// The part's start in the host: at Initialize it hands the host the bridge through which the host loads and
  /// unloads partial customization files, converts menus and renames or deletes workspaces, and gives the model
  /// its host callbacks.
  /// </summary>
  public class ExtensionApplication : IExtensionApplication
  {
    /// <summary>The host's main customization file.</summary>
    public static string MainCUIPath => MainForm.MainCUIPath;

    public void Initialize()
    {
      Autodesk.AutoCAD.ApplicationServices.Application.CustomizationBridge = new CustomizationAPI.CustomizationBridge();
      CustomizationSection.HostServices = CustomizationHostServices.Instance();
    }

    public void Terminate() { }
  }

  /// <summary>The host's callbacks that the model calls.</summary>
  public interface IHostServices
  {
    /// <summary>The full name of a file found on the host's search path, or null.</summary>
    string FindFile(string fileName);
  }

  /// <summary>The host's callbacks that only the host's own customization code calls (none so far).</summary>
  public interface IInternalHostServices
  {
  }
}
