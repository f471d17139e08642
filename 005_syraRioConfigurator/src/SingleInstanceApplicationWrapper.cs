using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;

namespace syraRio.Configurator
{
    /// <summary>
    /// Keeps one running instance: the first start runs App, whose StartupUri opens MainWindow; a
    /// later start only brings that window forward.
    /// </summary>
    public class SingleInstanceApplicationWrapper : WindowsFormsApplicationBase
    {
        App m_app;

        public SingleInstanceApplicationWrapper()
        {
            IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            m_app = new App();
            m_app.InitializeComponent();
            m_app.Run();
            // The WPF application has ended, so no Windows Forms message loop is started.
            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            m_app.Dispatcher.BeginInvoke((Action)(() =>
            {
                var window = m_app.MainWindow;
                if (window.WindowState == WindowState.Minimized)
                    window.WindowState = WindowState.Normal;
                window.Activate();
            }));
        }
    }
}
