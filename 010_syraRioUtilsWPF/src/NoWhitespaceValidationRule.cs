/*
 * Fails any value with leading or trailing whitespace, so " a" is invalid and "a b" is valid; a
 * null or non-string value throws inside the try and is reported as invalid with the exception's
 * message.
 */
using System.Windows.Controls;
using System.Globalization;
using System;

namespace syraRio.Utils.WPF
{
    public class NoWhitespaceValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo ci)
        {
            try
            {
                if (((string)value).Trim() != (string)value)
                    return new ValidationResult(false, null);
            }
            catch(Exception ex)
            {
                return new ValidationResult(false, "Illegal characters or " + ex.Message);
            }

            return new ValidationResult(true, null);
        }
    }
}
