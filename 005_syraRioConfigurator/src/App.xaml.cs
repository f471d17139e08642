using System.Windows;
using System.Windows.Controls;

namespace syraRio.Configurator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
