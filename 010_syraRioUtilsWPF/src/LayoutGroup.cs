/*
 * A StackPanel that is a shared-size scope, so grid columns with the same SharedSizeGroup inside
 * it line up.
 */
using System.Windows.Controls;

namespace syraRio.Utils.WPF
{
    public class LayoutGroup : StackPanel
    {
        public LayoutGroup()
        {
            Grid.SetIsSharedSizeScope(this, true);
        }
    }
}
