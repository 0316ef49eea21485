namespace Autodesk.AutoCAD.Customization
{
  using System.Collections.Specialized;
  using System.Windows.Controls;
  using Autodesk.AutoCAD.Internal.PropertyInspector;
  using Autodesk.AutoCAD.Runtime;

  /// <summary>
  /// The quick-properties pane (WPF, hosted by quickPropertyPanel): the properties an object type can show, as the
  /// host's property inspector lists them for its class.
  /// </summary>
  public class quickPropertyControl : UserControl
  {
    /// <summary>Lists the properties and categories the inspector shows for the type's class under the type (those
    /// listed already keep their state); a class the host does not know adds none.</summary>
    public static void GeneratePropertyCollection(ObjectType ot)
    {
      if (SystemObjects.ClassDictionary.At(ot.ClassName) is RXClass rxClass)
        OpmPropertyAccess.ListProps(ot, ObjectPropertyManagerProperties.GetProperties(rxClass), new StringCollection());
    }
  }
}
