/*
 * Turns a bool into one of two values of type T and back, for WPF bindings; a derived class fixes
 * the pair through the constructor. Both directions return DependencyProperty.UnsetValue when the
 * types do not match, which the binding treats as no value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Collections.Generic;

namespace syraRio.Utils.WPF
{
    public class BoolConverter<T> : IValueConverter
    {
        public BoolConverter(T trueValue, T falseValue)
        {
            True    = trueValue;
            False   = falseValue;
        }

        public T True { get; set; }
        public T False { get; set; }

        public virtual object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof (T) || !(value is bool))
            {
                return DependencyProperty.UnsetValue;
            }
            return (bool) value ? True : False;
        }

        public virtual object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (!targetType.IsAssignableFrom(typeof (bool)) || !(value is T))
            {
                return DependencyProperty.UnsetValue;
            }

            // True is tested first, so if True and False are equal, that value converts back to
            // true.
            if (EqualityComparer<T>.Default.Equals((T) value, True))
                return true;
            if (EqualityComparer<T>.Default.Equals((T) value, False))
                return false;

            return DependencyProperty.UnsetValue;
        }
    }
}
