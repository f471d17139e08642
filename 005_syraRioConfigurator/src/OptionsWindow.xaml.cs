/*
 * OK applies and saves the settings before closing. Defaults resets them and Reset reloads the
 * last saved values, and neither is saved until OK.
 */
using System.Windows;
using System.Windows.Controls;
using syraRio.Configurator.Properties;
using WPFLocalizeExtension;
using WPFLocalizeExtension.Engine;
using System.Windows.Markup;

namespace syraRio.Configurator
{
	public partial class OptionsWindow : Window
	{
		public OptionsWindow()
		{
			InitializeComponent();
		}

		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			// Apply runs before Save, so the new culture and style take effect at once.
			Options.Apply();
			Settings.Default.Save();

			Close();
		}

		private void Defaults_Click(object sender, RoutedEventArgs e)
		{
			Settings.Default.Reset();
		}

		private void Reset_Click(object sender, RoutedEventArgs e)
		{
			Settings.Default.Reload();
		}
	}
}
