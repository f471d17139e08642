using System.Windows;
using System.Reflection;

namespace syraRio.Configurator
{
	public partial class AboutWindow : Window
	{
		public AboutWindow()
		{
			InitializeComponent();
		}

		public string Copyright
		{
			get
			{
				Assembly currentAssemby = Assembly.GetExecutingAssembly();
				// Assumes the assembly declares an AssemblyCopyright attribute; without one,
				// indexing [0] throws.
				var attribute = (AssemblyCopyrightAttribute)currentAssemby.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0];
				return attribute.Copyright.ToString();
			}
		}

		public string Version
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
