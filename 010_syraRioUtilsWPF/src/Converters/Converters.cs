/*
 * Value converters for XAML bindings that map ints, doubles and strings to bool and back, a bool
 * to Visibility, a string collection to a comma-separated string, and a radio button's checked
 * state to a chosen value. Each checks the value's type and the target type first and returns
 * DependencyProperty.UnsetValue on a mismatch, which WPF treats as no value rather than an error.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Linq;

namespace syraRio.Utils.WPF.Converters
{
    [ValueConversion(typeof(int), typeof(bool))]
    public sealed class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int) || !(targetType.IsAssignableFrom(typeof(bool))))
                return DependencyProperty.UnsetValue;

            // Any nonzero int, negative included, is true; ConvertBack writes 1 for true, so -3
            // round-trips to 1.
            return (int)value == 0 ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(int) || !(value is bool))
                return DependencyProperty.UnsetValue;

            return (bool)value ? 1 : 0;
        }
    }

    [ValueConversion(typeof(double), typeof(bool))]
    public sealed class DoubleToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(targetType.IsAssignableFrom(typeof(bool))) || !(value is double))
                return DependencyProperty.UnsetValue;

            string svalue = value as string;
            if (svalue != null)
            {
                if (string.IsNullOrWhiteSpace(svalue))
                    return false;

                double fresult;
                bool floatparsed = double.TryParse(svalue, System.Globalization.NumberStyles.Float,
                    culture, out fresult);

                // Nonsense/incontrovertibly illegal vs. blank/incomplete
                return floatparsed ? fresult != 0 : false;
            }

            // Nonzero is true, and NaN also counts as true because NaN != 0 holds.
            return (double)value != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(double) || !(value is bool))
                return DependencyProperty.UnsetValue;

            // The parameter, when given, is a string parsed with the binding's culture and becomes
            // the value written for true; for example "2.5" under an invariant culture gives 2.5,
            // and no parameter gives 1.
            double defaultValue = (parameter == null ? 1 : (double.Parse((string)parameter, culture)));

            return (bool)value ? defaultValue : 0;
        }
    }

    [ValueConversion(typeof(string), typeof(bool))]
    public sealed class StringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strValue = value as string;
            if (strValue == null || !(targetType.IsAssignableFrom(typeof(bool))))
                return DependencyProperty.UnsetValue;

            // Parsed with the invariant culture, not the binding's. "0" and "0.0" give false,
            // "abc" gives true because it is unparseable but not blank, and "" or "  " give false.
            double fresult;
            bool floatparsed = double.TryParse(strValue, System.Globalization.NumberStyles.Float,
                CultureInfo.InvariantCulture, out fresult);

            // Nonsense/incontrovertibly illegal vs. blank/incomplete
            return floatparsed ? fresult != 0 : !string.IsNullOrWhiteSpace(strValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? boolValue = value as bool?;
            if (targetType != typeof(string) || !boolValue.HasValue)
                return DependencyProperty.UnsetValue;
            // False writes back "0", which Convert reads as false again; true writes the
            // parameter, or nothing if none is given.
            if (!boolValue.Value)
                return "0";

            return parameter ?? DependencyProperty.UnsetValue;
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BoolToVisibilityConverter : BoolConverter<Visibility>
    {
        /// <summary>
        /// True shows the element and false collapses it so it takes no layout space; Convert needs
        /// the target type to be exactly Visibility.
        /// </summary>
        public BoolToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed) { }
    }

    [ValueConversion(typeof(ObservableCollection<string>), typeof(string))]
    public sealed class StringCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(string) || !(value is ObservableCollection<string>))
                return DependencyProperty.UnsetValue;

            return Convert((ObservableCollection<string>)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(ObservableCollection<string>) || !(value is string))
                return DependencyProperty.UnsetValue;

            return Convert((string)value);
        }

        public static string Convert(ObservableCollection<string> value)
        {
            return (value != null ? string.Join(", ", value) : string.Empty);
        }

        public static ObservableCollection<string> Convert(string value)
        {
            // Splits on commas and semicolons and trims each piece, so "a; b,c" gives a, b and c,
            // and the joined form "a, b" reads back as a and b. An empty string gives one empty
            // item.
            string[] values  = value.Split(new char[] { ',', ';' });
            return new ObservableCollection<string>(values.Select(i => i.Trim()));
        }
    }

    public sealed class RadioButtonCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A radio button's IsChecked is a nullable bool.
            if (targetType != typeof(bool) && targetType != typeof(bool?))
                return DependencyProperty.UnsetValue;

            // True only for the radio button whose parameter equals the bound value.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a button becoming checked writes its parameter; unchecking returns
            // Binding.DoNothing so a button being turned off leaves the source as it is.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
