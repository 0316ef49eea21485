/*
 * Converts string collections to and from one comma-separated line for property display and
 * editing. ConvertTo joins the items with ", ". ConvertFrom splits on commas, trims each part and
 * drops empty ones, returning a string array. Other values and target types fall back to
 * CollectionConverter.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.ComponentModel;

namespace Autodesk.AutoCAD.Customization;

internal class StringCollectionConverter : CollectionConverter
{
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string) && value is ICollection collection)
        {
            StringBuilder stringBuilder = new StringBuilder(collection.Count * 10);
            // Every element must be a string, since the foreach casts each one.
            foreach (string item in collection)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }

                stringBuilder.Append(item);
            }

            return stringBuilder.ToString();
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string text)
        {
            // Example: " a, ,b," splits into four parts and yields ["a","b"]; an empty string
            // yields an empty array.
            string[] array = text.Split(',');
            int num = 0;
            for (int i = 0; i < array.Length; i++)
            {
                string text2 = array[i].Trim();
                if (text2.Length > 0)
                {
                    array[i] = text2;
                    num++;
                }
                else
                {
                    // Blank parts are marked null so the second pass can size and fill the result
                    // without a list.
                    array[i] = null;
                }
            }

            string[] array2 = new string[num];
            num = 0;
            for (int j = 0; j < array.Length; j++)
            {
                if (array[j] != null)
                {
                    array2[num] = array[j];
                    num++;
                }
            }

            return array2;
        }

        return base.ConvertFrom(context, culture, value);
    }
}
