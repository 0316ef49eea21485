namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;

  /// <summary>
  /// The rows (PropertySpec, pecontrol.cs) that the property pane shows for the selected element.
  /// </summary>
  public class PropertyBag
  {
    public class PropertySpecCollection : List<PropertySpec> { }

    private readonly PropertySpecCollection properties = new PropertySpecCollection();

    public PropertyBag(IUidResolver resolver)
    {
      UidResolver = resolver;
    }

    public PropertySpecCollection Properties => properties;

    public IUidResolver UidResolver { get; }
  }

  /// <summary>A bag whose rows each carry the object they edit.</summary>
  public class PropertyBagWithObjects : PropertyBag
  {
    public PropertyBagWithObjects(IUidResolver resolver) : base(resolver) { }
  }

  /// <summary>A bag for one element.</summary>
  public class PropertyBagWithObject : PropertyBagWithObjects
  {
    public PropertyBagWithObject(object obj, IUidResolver resolver) : base(resolver)
    {
      Object = obj;
    }

    public object Object { get; }
  }

  /// <summary>A bag for one element whose title is made with a format string.</summary>
  public class PropertyBagWithObjectAndFormat : PropertyBagWithObject
  {
    public PropertyBagWithObjectAndFormat(object obj, IUidResolver resolver, string format) : base(obj, resolver)
    {
      Format = format;
    }

    public string Format { get; }
  }

  /// <summary>The converter a PropertySpec row uses (mapped to a converter type in pecontrol.cs).</summary>
  public enum PropertyConverters
  {
    eNone, eStringCollection, eGroupEditor, eEnumConverter, eEnumConverterESLeftRight, eEnumConverterToolbar,
    eEnumConverterControl, eIntOnOffConverter, eNumberErrorReflector, eControlConverter, eFlyoutStyleConverter,
    eButtonStyleConverter, eOrientatonConverter, eVisibilityConverter, eRibbonSeparatorStlyeConverter,
    eRibbonPanelResizeStyleConverter, eRibbonPanelOrientConverter, eRibbonFoldPanelResizeStyleConverter,
    eRibbonFoldPanelItemSizeConverter, eRibbonFoldRowPanelResizeStyleConverter, eYesNoIgnoreToggleConverter,
    eRibbonSplitButtonListStyleConverter, eRibbonImageSizeConverter, eRibbonSplitButtonBehaviorConverter,
    eRibbonButtonStyleConverter, eGalleryDisplayModeConverter, eContextualTabDisplayTypeConverter, eUpdateTypeConverter
  }

  /// <summary>A drop-down list of the values in valueList, the only values accepted.</summary>
  public class DropdownListConvert : TypeConverter
  {
    protected ArrayList valueList = new ArrayList();

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => new StandardValuesCollection(valueList);
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Resources;

  /// <summary>The texts of the customization API (converters' values, messages).</summary>
  internal class LocalAPIResources
  {
    static ResourceManager rm_;

    public static string GetString(string name)
    {
      if (rm_ == null)
        rm_ = new ResourceManager(typeof(LocalAPIResources));
      return rm_.GetString(name);
    }
  }

  /// <summary>A yes/no value shown in the user's language.</summary>
  public class LocalizedBooleanConverter : BooleanConverter
  {
    protected static string TrueString => LocalResources.GetString("PROP_Value_Yes");

    protected static string FalseString => LocalResources.GetString("PROP_Value_No");

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && (value is bool || value is int))
        return Convert.ToBoolean(value) ? TrueString : FalseString;
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      if (value is string s && string.Compare(s.Trim(), TrueString, true, culture) == 0)
        return true;
      if (value is string f && string.Compare(f.Trim(), FalseString, true, culture) == 0)
        return false;
      return base.ConvertFrom(context, culture, value);
    }
  }

  /// <summary>Aliases shown as one comma-separated text.</summary>
  internal class AliasConverter : StringCollectionConverter { }

  /// <summary>The drop-downs of the ribbon, toolbar and workspace properties, one value an enumeration member.</summary>
  public class RibbonSeparatorStyleConverter : CommonEnumConverter<RibbonSeparatorStyle> { }
  public class RibbonSplitButtonListStyleConverter : CommonEnumConverter<RibbonSplitButtonListStyle> { }
  public class RibbonImageSizeConverter : CommonEnumConverter<RibbonImageSize> { }
  public class GalleryDisplayModeConverter : CommonEnumConverter<GalleryDisplayMode> { }
  public class ContextualTabDisplayTypeConverter : CommonEnumConverter<ContextualTabDisplayType> { }
  public class UpdateTypeConverter : CommonEnumConverter<UpdateType> { }
  public class RibbonPanelResizeStyleConverter : CommonEnumConverter<RibbonPanelResizeStyle> { }
  public class RibbonPanelOrientConverter : CommonEnumConverter<RibbonPanelOrient> { }
  public class YesNoIgnoreToggleConverter : CommonEnumConverter<YesNoIgnoreToggle> { }
  public class OrientationConverter : CommonEnumConverter<ToolbarOrient> { }
  public class VisibilityConverter : CommonEnumConverter<ToolbarVisible> { }

  public class EnumDescConverterToolbarControlType : EnumDescConverter
  {
    public EnumDescConverterToolbarControlType() : base(typeof(ToolbarControlType)) { }
  }

  public class EnumDescConverterKnownControlType : EnumDescConverter
  {
    public EnumDescConverterKnownControlType() : base(typeof(ControlType)) { }
  }

  /// <summary>The editor of a long macro text (the grid's own text editing).</summary>
  internal class LongStringEditor : UITypeEditor { }

  /// <summary>The editor of the default macro group; DefaultGroup is the group chosen last.</summary>
  internal class DefaultGroupEditor : UITypeEditor
  {
    public static string DefaultGroup;
  }
}
