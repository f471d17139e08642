/*
 * Window showing a given string; Text is set before InitializeComponent so it is present while the
 * markup loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace syraRio.Configurator
{
	public partial class TextWindow : Window
	{
		public string Text { get; private set; }

		public TextWindow(string text)
		{
			Text = text;
			InitializeComponent();
		}

	}
}
