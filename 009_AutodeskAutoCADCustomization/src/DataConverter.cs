using System;
using System.Windows.Data;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Maps an integer check state to a nullable bool for a three-state check box. The value must
    /// be a boxed int, or the cast throws.
    /// </summary>
    [ValueConversion(typeof(int), typeof(bool))]
    public class DataConverter : IValueConverter
    {
        //This function converts a given state value to "checked" or "unchecked" opton
        //2 is the indeterminate state
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            int state = (int)value;
            // 2 becomes null so the box shows indeterminate. 1 is true and every other number is
            // false.
            if (state.Equals(2))
                return null;

            return (state.Equals(1));
        }

        //This function is invoked whenever the "checked" or "unchecked" option is enables.
        //If the state is not specified it will be 2. 2 is for indeterminate state.
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // Null (indeterminate) goes back as 2. Any other value is returned as the bool itself.
            if (value == null)
                return 2;

            return (bool)value;
        }
    }
}
