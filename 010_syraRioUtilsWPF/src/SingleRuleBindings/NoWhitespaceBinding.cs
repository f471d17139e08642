/*
 * Non-generic binding that applies NoWhitespaceValidationRule, so XAML can name it directly.
 */
namespace syraRio.Utils.WPF.SingleRuleBindings
{
    public class NoWhitespaceBinding : SingleValidationRuleBinding<NoWhitespaceValidationRule>
    {
        public NoWhitespaceBinding() : base() { }
        public NoWhitespaceBinding(string path) : base(path) { }
    }
}
