/*
 * Property-grid converters for ribbon item size, gallery control mode and gallery item size. Each
 * constructor fills the inherited valueList with the enum values offered in the drop-down.
 * ConvertTo maps a value to a localized string whose resource key is a fixed prefix plus the enum
 * name. ConvertFrom compares the incoming string against those same localized strings, and returns
 * the first exact match. Other destination types, values and strings fall through to the base
 * converter, so the localized strings must differ for a round trip to work.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Offers the three ribbon item sizes in this order: Standard, Medium, Large.
    /// </summary>
    public class SizeConverter : DropdownListConvert
    {
        public SizeConverter():base()
        {
            valueList.Add(RibbonItemSize.Standard);
            valueList.Add(RibbonItemSize.Medium);
            valueList.Add(RibbonItemSize.Large);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is RibbonItemSize)
            {
                // The key is built from the enum name, so Medium reads the resource
                // "PROP_Value_Medium".
                return LocalAPIResources.GetString("PROP_Value_" + ((RibbonItemSize)value).ToString());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison with the current localized text. A string that
        /// matches none of the three, or any non-string value, goes to the base converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                if ((string)value == LocalAPIResources.GetString("PROP_Value_Standard"))
                {
                    return RibbonItemSize.Standard;
                }
                if ((string)value == LocalAPIResources.GetString("PROP_Value_Medium"))
                {
                    return RibbonItemSize.Medium;
                }
                if ((string)value == LocalAPIResources.GetString("PROP_Value_Large"))
                {
                    return RibbonItemSize.Large;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

/// <summary>
/// Offers gallery display modes None, Window and ComboBox.
/// </summary>
public class GalleryControlModeConverter : DropdownListConvert
    {
        public GalleryControlModeConverter() : base()
        {
            valueList.Add(GalleryControlMode.None);
            valueList.Add(GalleryControlMode.Window);
            valueList.Add(GalleryControlMode.ComboBox);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is GalleryControlMode)
            {
                // The key gets a longer prefix, so Window reads
                // "PROP_Value_GalleryControlMode_Window".
                return LocalAPIResources.GetString("PROP_Value_GalleryControlMode_" + ((GalleryControlMode)value).ToString());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Matches only the current localized text of the three modes, tried in declaration order;
        /// anything else goes to the base converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                if ((string)value == LocalAPIResources.GetString("PROP_Value_GalleryControlMode_None"))
                {
                    return GalleryControlMode.None;
                }
                if ((string)value == LocalAPIResources.GetString("PROP_Value_GalleryControlMode_Window"))
                {
                    return GalleryControlMode.Window;
                }
                if ((string)value == LocalAPIResources.GetString("PROP_Value_GalleryControlMode_ComboBox"))
                {
                    return GalleryControlMode.ComboBox;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }


 /// <summary>
 /// Offers only the Standard and Large gallery item sizes.
 /// </summary>
 public class GalleryControlItemSizeConverter : DropdownListConvert
    {
        public GalleryControlItemSizeConverter() : base()
        {
            valueList.Add(Autodesk.AutoCAD.Ribbon.GalleryControlItemSize.Standard);
            valueList.Add(Autodesk.AutoCAD.Ribbon.GalleryControlItemSize.Large);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String) && value is Autodesk.AutoCAD.Ribbon.GalleryControlItemSize)
            {
                return LocalAPIResources.GetString("PROP_Value_GalleryControlItemSize_" + ((Autodesk.AutoCAD.Ribbon.GalleryControlItemSize)value).ToString());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Checks Large before Standard. The order only matters if both resources hold the same
        /// text, in which case Large wins.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                if ((string)value == LocalAPIResources.GetString("PROP_Value_GalleryControlItemSize_Large"))
                {
                    return Autodesk.AutoCAD.Ribbon.GalleryControlItemSize.Large;
                }
                if ((string)value == LocalAPIResources.GetString("PROP_Value_GalleryControlItemSize_Standard"))
                {
                    return Autodesk.AutoCAD.Ribbon.GalleryControlItemSize.Standard;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }


}
