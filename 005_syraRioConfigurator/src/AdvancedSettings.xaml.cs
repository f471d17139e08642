/*
 * Window over a tracker state view model that closes on Return and, on Send To, runs an optional
 * callback given by whoever opened it.
 */
using System;
using System.Windows;

using syraRio.ViewModels;

namespace syraRio.Configurator
{
    /// <summary>
    /// Логика взаимодействия для AdvancedSettings.xaml
    /// </summary>
    public partial class AdvancedSettings : System.Windows.Window
    {
		public TrackerStateViewModel ViewModel { get; set; }

		public AdvancedSettings()
		{
			InitializeComponent();
		}

		public AdvancedSettings(TrackerStateViewModel trackerVM, Action sendToAction = null)
		{
			// The view model is assigned before InitializeComponent, so it is already set while
			// the markup loads.
			ViewModel = trackerVM;

			InitializeComponent();

			m_sendToAction = sendToAction;
		}

		private void Return_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void SendTo_Click(object sender, RoutedEventArgs e)
		{
			// Without a callback, Send To does nothing; the parameterless constructor always
			// leaves it null.
			if (m_sendToAction != null)
				m_sendToAction();
		}

		private Action m_sendToAction;
	}
}
