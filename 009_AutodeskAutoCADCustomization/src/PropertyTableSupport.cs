using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.Customization
{
	// Converter classes required for property editing
	
	/// <summary>
	/// Converter class to allow edit of enum (find the corresponding
	/// description, provide the list of possible values
	/// </summary>
	public class EnumDescConverter : EnumConverter
	{
		/// <summary>
		/// Instance ctor
		/// </summary>
		/// <param name="type"></param>
		public EnumDescConverter(Type type)
			: base(type)
		{
		}		// EnumDescConverter ctor

		/// <summary>
		/// Helper class for returning description of enumerations
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string GetEnumDescription(Type type, Enum value)
		{
			// Looks up by the member name, so a combined flags value whose name has no single
			// field is not handled here.
			return GetEnumDescription(type, value.ToString());
		}		// GetEnumDescription
		public static string GetEnumDescription(Type type, string name)
		{
			// The name must match a public field of type, otherwise fi is null.
			System.Reflection.FieldInfo fi = type.GetField(name);
			DescriptionAttribute[] attributes =
				(DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
			// The attribute holds a resource key, not display text; it is localized before being
			// returned.
			if(attributes.Length > 0)
				return LocalResources.GetString(attributes[0].Description);
			else
				return name;
		}		// GetEnumDescription

		/// <summary>
		/// Helper routine to find the value corresponding to a
		/// given description
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static object GetEnumValue(Type type, string description, object defaultResult)
		{
			System.Reflection.FieldInfo[] fields = type.GetFields();
			foreach(System.Reflection.FieldInfo fi in fields)
			{
				DescriptionAttribute[] attributes =
					(DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
				// Matching is case-sensitive against the localized text, so descriptions from
				// another UI language will not match.
				if(attributes.Length > 0 &&
					String.Compare(LocalResources.GetString(attributes[0].Description),
						description, false) == 0)
					return fi.GetValue(fi.Name);

				// also accept the enum name itself
				if(fi.Name == description)
					return fi.GetValue(fi.Name);
			}
			// Callers pass the input itself as default, so unknown text comes back unchanged
			// rather than failing.
			return defaultResult;
		}		// GetEnumValue

		/// <summary>
		/// Override to determine how the value of the enum is
		/// to be converted into a string...
		/// In this case, we use the description string if
		/// one exists
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// String values are passed through GetEnumDescription too, so a member name is shown
			// as its description.
			if(destinationType == typeof(string))
			{
				if(value is System.Enum)
					return GetEnumDescription(
						EnumType, (System.Enum)value);
				else if(value is string)
					return GetEnumDescription(
						EnumType, (string)value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}		// ConvertTo

		public override object
			ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture,
			System.Object value)
		{
			if(value is string)
				return GetEnumValue(EnumType, (string)value, value);
			// An enum value arriving here is turned into its description string, not kept as an
			// enum.
			if(value is Enum)
				return GetEnumDescription(EnumType, (Enum)value);
			return base.ConvertFrom(context, culture, value);
		}		// ConvertFrom

	}		// class EnumDescConverter


	/// <summary>
	/// Converter for ESWOrient Left/Right style items
	/// </summary>
	public class EnumDescConverterESWOrientLeftRight : EnumDescConverter
	{
		// ESWOrient items are actually declared with
		// 2 styles - left/right and upside down/normal
		// We need to be able to display all 4 options, but some
		// style types should disallow some of the left/right
		// options...
		public enum ESWOrientLeftRightIgnore
		{
			/// <summary>
			/// Numbers must match the ESWOrient members they stand for, because they are cast to
			/// ESWOrient below.
			/// </summary>
			floating = 1,
			left = 4,
			right = 5,
			ignore = 6,
		};

		public EnumDescConverterESWOrientLeftRight(Type type)
			: base(type)
		{
		}		// ctor

		/// <summary>
		/// ESWOrient items use values 1-6; we really only
		/// want to offer alternative 1, 4, 5, 6 ... so we
		/// override here
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override TypeConverter.StandardValuesCollection
			GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Values is the base converter's cache, so this list is built once and then reused.
			if(Values == null)	// cache active until a new one comes along
			{
				// The list is built from this local enum's values so that only the four permitted
				// orientations are offered.
				ESWOrient[] values = new ESWOrient[Enum.GetValues(typeof(ESWOrientLeftRightIgnore)).Length];
				Array array = Enum.GetValues(typeof(ESWOrientLeftRightIgnore));
				for(int i = 0; i < array.Length; i++)
					values[i] = (ESWOrient)array.GetValue(i);
				IComparer comparer = Comparer;
				if(comparer != null)
					Array.Sort(values, 0, values.Length, comparer);
				Values = new TypeConverter.StandardValuesCollection(values);
			}
			return Values;
		}		// GetStandardValues
	}		// class EnumDescConverterESWOrientLeftRight
}		// namespace Autodesk.AutoCAD.Customization
