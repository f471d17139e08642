/*
 * A Binding that validates its value against a range rule and then a no-whitespace rule, and
 * raises validation errors on the target.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;

namespace syraRio.Utils.WPF
{
    public class RangeBinding<T> : Binding where T : struct, IComparable<T>
    {
        public RangeBinding()
        {
            Initialize();
        }

        public RangeBinding(string path)
          : base(path)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.NotifyOnValidationError = true;

            this.ValidationRules.Add(new RangeValidationRule<T>());
            this.ValidationRules.Add(new NoWhitespaceValidationRule());
        }

        public T Min
        {
            set
            {
                // Relies on Initialize adding the range rule first; inserting another rule before
                // it would make this cast fail. A Min above an existing Max throws
                // ArgumentException from the rule.
                RangeValidationRule<T> rangeValidationRule = (RangeValidationRule<T>)ValidationRules[0];
                rangeValidationRule.Min = value;
            }
        }

        public T Max
        {
            set
            {
                RangeValidationRule<T> rangeValidationRule = (RangeValidationRule<T>)ValidationRules[0];
                rangeValidationRule.Max = value;
            }
        }
    }
}
