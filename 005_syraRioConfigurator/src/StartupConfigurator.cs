/*
 * Entry point: shows the logo splash screen, which closes itself once the application has started,
 * then hands the command-line arguments to SingleInstanceApplicationWrapper to run.
 */
using System;
using System.Windows;
using System.Net.Sockets;

using WPFLocalizeExtension.Engine;

using syraRio.Configurator.ViewModels;
using syraRio;
using syraRio.Configurator.Core;

namespace syraRio.Configurator
{
    class StartupConfigurator
    {
        [STAThread]
        public static void Main(string[] args)
        {
            SplashScreen splashScreen = new SplashScreen("logo.png");
            splashScreen.Show(true);
            
            SingleInstanceApplicationWrapper wrapper = new SingleInstanceApplicationWrapper();
            wrapper.Run(args);
        }
    }
}
