/*
 * Non-generic forms of RangeBinding fixed to int, double and bool, giving XAML plain class names
 * to use as binding markup.
 */
namespace syraRio.Utils.WPF.RangeBindings
{
    public class IntBinding : RangeBinding<int>
    {
        public IntBinding() : base() { }
        public IntBinding(string path) : base(path) { }
    }

    public class DblBinding : RangeBinding<double>
    {
        public DblBinding() : base() { }
        public DblBinding(string path) : base(path) { }
    }

    public class BoolBinding : RangeBinding<bool>
    {
        public BoolBinding() : base() { }
        public BoolBinding(string path) : base(path) { }
    }

}
