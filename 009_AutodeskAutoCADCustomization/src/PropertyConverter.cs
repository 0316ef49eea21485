namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Text;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms.Design;

  /// <summary>
  /// Adds no entries of its own, so the drop-down offers whatever the base class puts in valueList.
  /// </summary>
  public class ControlConverter : DropdownListConvert
  {
    public ControlConverter()
    {
    }
  }//ControlConvert

  public class FlyoutStyleConverter : DropdownListConvert
  {
    public FlyoutStyleConverter()
    {
      // Entries are stored as the localized text itself, so the property holds that text rather
      // than an enumeration value.
      valueList.Add(LocalAPIResources.GetString("FlyoutStyle_Icon"));
      valueList.Add(LocalAPIResources.GetString("FlyoutStyle_IconAndText"));
      valueList.Add(LocalAPIResources.GetString("FlyoutStyle_Desc"));
      valueList.Add(LocalAPIResources.GetString("FlyoutStyle_Gallery"));
    }
  }//FlyoutStyleConverter

  public class ButtonStyleConverter : DropdownListConvert
  {
    public ButtonStyleConverter()
    {
      // Stored as localized strings, so a saved value depends on the resource strings of the
      // current language.
      valueList.Add(LocalAPIResources.GetString("ButtonStyle_Execute"));
      valueList.Add(LocalAPIResources.GetString("ButtonStyle_Expand"));
    }
  }//ButtonStyleConvert

  public class RibbonSplitButtonBehaviorConverter : DropdownListConvert
  {
    public RibbonSplitButtonBehaviorConverter()
    {
      // The list holds enumeration values; ConvertTo turns each one into its localized text for
      // display.
      valueList.Add(RibbonSplitButtonBehavior.DropDownFollow);
      valueList.Add(RibbonSplitButtonBehavior.DropDownNoFollow);
      valueList.Add(RibbonSplitButtonBehavior.SplitFollow);
      valueList.Add(RibbonSplitButtonBehavior.SplitNoFollow);
      valueList.Add(RibbonSplitButtonBehavior.SplitFollowStaticText);
    }

    /// <summary>
    /// Convert method
    /// </summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <param name="culture">Specify the culture to which the converter is applied</param>
    /// <param name="value">The value to convert</param>
    /// <param name="destinationType">The type to which the converter should convert this value</param>
    /// <returns>The localized description of the split button behavior.</returns>
    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value,
        Type destinationType)
    {
      if (destinationType == typeof(string) && value is RibbonSplitButtonBehavior)
      {
        // The resource key is "PROP_Value_" plus the member name, so SplitFollow looks up
        // "PROP_Value_SplitFollow"; renaming a member needs a matching resource.
        return LocalAPIResources.GetString("PROP_Value_" + ((RibbonSplitButtonBehavior)value).ToString());
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>Convert the localized value strings to the split button behavior enumeration.</summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <param name="culture">Specify the culture to which the converter is applied</param>
    /// <param name="value">The value to convert</param>
    /// <returns>The enumeration of the split button behavior.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value)
    {
      // Throws on a null value because GetType is called before any check.
      if (value.GetType() == typeof(String))
      {
        // Each branch must use the same key that ConvertTo builds, or a displayed value will not
        // convert back.
        if ((string)value == LocalAPIResources.GetString("PROP_Value_DropDownFollow"))
        {
          return RibbonSplitButtonBehavior.DropDownFollow;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_DropDownNoFollow"))
        {
          return RibbonSplitButtonBehavior.DropDownNoFollow;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_SplitFollow"))
        {
          return RibbonSplitButtonBehavior.SplitFollow;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_SplitNoFollow"))
        {
          return RibbonSplitButtonBehavior.SplitNoFollow;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_SplitFollowStaticText"))
        {
          return RibbonSplitButtonBehavior.SplitFollowStaticText;
        }
      }
      // Text that matches none of the five localized strings falls through to the base converter.
      return base.ConvertFrom(context, culture, value);
    }
  }//RibbonSplitButtonBehaviorConvert

  public class RibbonButtonStyleConverter : DropdownListConvert
  {
    public RibbonButtonStyleConverter()
    {
      // The order added here is the order shown in the drop-down.
      valueList.Add(RibbonButtonStyle.LargeWithText);
      valueList.Add(RibbonButtonStyle.LargeWithHorizontalText);
      valueList.Add(RibbonButtonStyle.SmallWithText);
      valueList.Add(RibbonButtonStyle.SmallWithoutText);
      valueList.Add(RibbonButtonStyle.LargeWithoutText);
    }

    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value,
        Type destinationType)
    {
      if (destinationType == typeof(string) && value is RibbonButtonStyle)
      {
        // Builds the key from the member name, e.g. SmallWithText gives
        // "PROP_Value_SmallWithText".
        return LocalAPIResources.GetString("PROP_Value_" + ((RibbonButtonStyle)value).ToString());
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>Convert the localized value strings to the ribbon button style enumeration.</summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <param name="culture">Specify the culture to which the converter is applied</param>
    /// <param name="value">The value to convert</param>
    /// <returns>The enumeration of the ribbon button style.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value)
    {
      // A null value throws here before the string check.
      if (value.GetType() == typeof(String))
      {
        // Each comparison is exact and case-sensitive, so it must match the text ConvertTo
        // produced.
        if ((string)value == LocalAPIResources.GetString("PROP_Value_LargeWithText"))
        {
          return RibbonButtonStyle.LargeWithText;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_LargeWithHorizontalText"))
        {
          return RibbonButtonStyle.LargeWithHorizontalText;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_SmallWithText"))
        {
          return RibbonButtonStyle.SmallWithText;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_SmallWithoutText"))
        {
          return RibbonButtonStyle.SmallWithoutText;
        }
        else if ((string)value == LocalAPIResources.GetString("PROP_Value_LargeWithoutText"))
        {
          return RibbonButtonStyle.LargeWithoutText;
        }
      }
      return base.ConvertFrom(context, culture, value);
    }
  }//RibbonButtonStyleConvert

  /// <summary>
  /// Fills the drop-down with every member of TEnum in the order Enum.GetValues returns them.
  /// </summary>
  public class CommonEnumConverter<TEnum> : DropdownListConvert
  {
    /// <summary>Constructor method</summary>
    public CommonEnumConverter()
      : base()
    {
      foreach (TEnum enumItem in Enum.GetValues(typeof(TEnum)))
      {
        valueList.Add(enumItem);
      }
    }

    /// <summary>Convert the value of enumeration to the UI description strings of it.</summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <param name="culture">Specify the culture to which the converter is applied</param>
    /// <param name="value">The value to convert</param>
    /// <param name="destinationType">The type to which the converter should convert this value</param>
    /// <returns>The UI descriptions.</returns>
    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value,
        Type destinationType)
    {
      if (destinationType == typeof(String) && value is TEnum)
      {
        // The field whose name matches the value's member name supplies the DescriptionAttribute
        // that holds the resource key.
        foreach (System.Reflection.MemberInfo memInfo in value.GetType().GetFields())
        {
          if (memInfo.Name == Enum.GetName(typeof(TEnum), value))
          {
            object[] arrObjs = memInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // A member without a DescriptionAttribute is shown by its own name.
            string strResult = memInfo.Name;
            if (arrObjs.Length > 0)
            {
              // The Description text is a resource key, not display text; it is looked up in the
              // localized resources.
              strResult = LocalAPIResources.GetString((arrObjs[0] as DescriptionAttribute).Description);
            }
            return strResult;
          }
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>Convert the UI description strings to enumeration.</summary>
    /// <param name="context">This class provides the context for a type converter and how it's used</param>
    /// <param name="culture">Specify the culture to which the converter is applied</param>
    /// <param name="value">The value to convert</param>
    /// <returns>The enumeration value.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value)
    {
      // A null value throws here because GetType is called first.
      if (value.GetType() == typeof(String))
      {
        string strMem = string.Empty;
        // The first field whose localized description, or whose name when it has no description,
        // equals the text wins, so two members with the same localized text both map to the
        // earlier one.
        foreach (System.Reflection.MemberInfo memInfo in typeof(TEnum).GetFields())
        {
          object[] arrObjs = memInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
          if (arrObjs.Length > 0)
          {
            // Members that have a description never match on their bare name, only on the
            // localized text.
            if (LocalAPIResources.GetString((arrObjs[0] as DescriptionAttribute).Description) != value.ToString())
            {
              continue;
            }
            strMem = memInfo.Name;
            break;
          }
          else
          {
            if (memInfo.Name == value as String)
            {
              strMem = memInfo.Name;
              break;
            }
          }
        }
        // An empty result means nothing matched, and the base converter handles the value.
        if (!string.IsNullOrEmpty(strMem))
          return Enum.Parse(typeof(TEnum), strMem);
      }
      return base.ConvertFrom(context, culture, value);
    }
  }//CommonEnumConverter
}
