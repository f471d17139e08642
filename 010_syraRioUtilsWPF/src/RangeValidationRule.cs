/*
 * Validation rule that converts a value to T with Convert.ChangeType under the given culture, then
 * checks it against optional inclusive bounds; a null bound leaves that side open.
 */
using System;
using System.Windows.Controls;
using System.Globalization;

namespace syraRio.Utils.WPF
{
    public class RangeValidationRule<T> : ValidationRule where T : struct, IComparable<T>
    {
        private T? min = null;
        private T? max = null;

        public T? Min
        {
            get { return min; }

            set
            {
                // Keeps Min no greater than Max; equal bounds are allowed.
                if (max != null && value.Value.CompareTo(max.Value) > 0)
                    throw new ArgumentException();
                min = value;
            }
        }

        public T? Max
        {
            get { return max; }

            set
            {
                if (min != null && value.Value.CompareTo(min.Value) < 0)
                    throw new ArgumentException();
                max = value;
            }
        }

        public override ValidationResult Validate(object value, CultureInfo ci)
        {
            T valueAsT;
            try
            {
                // A string such as "abc" for int fails here and returns an invalid result carrying
                // the exception message.
                valueAsT = (T)Convert.ChangeType(value, typeof(T), ci);
            }
            catch (Exception ex)
            {
                return new ValidationResult(false, "Illegal characters or " + ex.Message);
            }

            // Inclusive: with Min 1 and Max 10, both 1 and 10 pass, while 0 and 11 fail with no
            // error message.
            if (Min != null)
                if (valueAsT.CompareTo(Min.Value) <= -1)
                    return new ValidationResult(false, null);

            if (Max != null)
                if (valueAsT.CompareTo(Max.Value) >= 1)
                    return new ValidationResult(false, null);

            return new ValidationResult(true, null);
        }
    }
}
