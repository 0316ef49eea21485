/*
 * Turns the user's localized true/false text into the integers 1 and 0, and passes input that is
 * not a string to the inherited boolean conversion.
 */
namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.ComponentModel;

  /// <summary>Convert between the user friendly(local) boolean value and xml boolean value.</summary>
  public class LocalizedBooleanIntConverter : LocalizedBooleanConverter
  {
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      if (value is string)
      {
        // Trimming lets padded input such as " " + TrueString + " " still match.
        string strValue = ((string)value).Trim();
        // The comparison ignores case under the given culture; text that matches neither word
        // throws a FormatException.
        if (string.Compare(strValue, TrueString, true, culture) == 0)
        {
          return 1;
        }
        else if (string.Compare(strValue, FalseString, true, culture) == 0)
        {
          return 0;
        }
        else
        { throw new FormatException(LocalResources.GetString("MSG_InvalidBooleanValue")); }
      }
      return base.ConvertFrom(context, culture, value);
    }
  }
}
