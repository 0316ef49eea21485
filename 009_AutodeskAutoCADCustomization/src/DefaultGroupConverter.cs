/*
 * Type converter that allows no conversion in either direction; its ToString returns the shared
 * DefaultGroupEditor.DefaultGroup value.
 */
using System;
using System.ComponentModel;

namespace Autodesk.AutoCAD.Customization;

internal class DefaultGroupConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return false;
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        return false;
    }

    public override string ToString()
    {
        return DefaultGroupEditor.DefaultGroup;
    }
}
