/*
 * A Binding that creates one validation rule of type T through its parameterless constructor and
 * turns on validation-error notification. Rule reads or replaces the entry at index 0 rather than
 * adding one.
 */
using System.Windows.Data;
using System.Windows.Controls;

namespace syraRio.Utils.WPF
{
    public class SingleValidationRuleBinding<T> : Binding where T : ValidationRule, new()
    {
        public SingleValidationRuleBinding()
        {
            Initialize();
        }

        public SingleValidationRuleBinding(string path)
          : base(path)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.NotifyOnValidationError = true;
            this.ValidationRules.Add(new T());
        }

        public T Rule
        {
            get { return (T)ValidationRules[0]; }
            set { ValidationRules[0] = value; }
        }
    }
}
