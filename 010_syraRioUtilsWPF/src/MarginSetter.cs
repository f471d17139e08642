/*
 * An attached Margin that, set on a Panel, is copied onto the Margin of each FrameworkElement
 * child when the panel loads, giving all children the same spacing. Setting it on anything other
 * than a Panel has no effect.
 */
using System.Windows;
using System.Windows.Controls;

namespace syraRio.Utils.WPF
{
    public class MarginSetter
    {
        public static readonly DependencyProperty MarginProperty;

        public static Thickness GetMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(MarginProperty);
        }

        public static void SetMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(MarginProperty, value);
        }

        static MarginSetter()
        {
            MarginProperty = DependencyProperty.RegisterAttached("Margin", typeof(Thickness),
                typeof(MarginSetter), new UIPropertyMetadata(new Thickness(),
                    new PropertyChangedCallback(MarginChangedCallback)));
        }

        public static void MarginChangedCallback(object sender, DependencyPropertyChangedEventArgs e)
        {
            Panel panel = sender as Panel;
            if (panel == null)
                return;

            // Applied at Loaded rather than now, since the children may not be added yet; the
            // handler reads the value current at load time.
            panel.Loaded += new RoutedEventHandler(panel_Loaded);
        }

        static void panel_Loaded(object sender, RoutedEventArgs e)
        {
            Panel panel = sender as Panel;
            // Children added after Loaded keep their own margins.
            foreach (var child in panel.Children)
            {
                FrameworkElement element = child as FrameworkElement;
                if (element != null)
                    element.Margin = GetMargin(panel);
            }
        }
    }
}
