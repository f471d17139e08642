/*
 * Relays the window's menu and button clicks to the view model's TCC object, which does the device
 * work: sending updates, changing the UID, flashing firmware, rebooting, and loading, saving or
 * sending configuration files. File dialogs pick the streams that are handed to TCC. ConfigPath
 * remembers the last configuration opened or saved, so SendCfg_Click can reload it and the log
 * save can suggest a name beside it. The constructor also subscribes to the tracker log so the log
 * grid follows new entries.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Reflection;
using System.Net.Sockets;
using System.IO;

using Microsoft.Win32;

using WPFLocalizeExtension.Engine;

using syraRio.Configurator.ViewModels;
using syraRio;
using syraRio.Configurator.Core;

namespace syraRio.Configurator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public ConfiguratorViewModel ViewModel { get; protected set; }

        public MainWindow()
        {
            // The view model is created, and Options.Apply runs, before InitializeComponent, so
            // ViewModel is already set while the XAML loads.
            ViewModel = new ConfiguratorViewModel(this);
            Options.Apply();
            InitializeComponent();
            // The subscription comes after InitializeComponent because the handler uses
            // LogsDataGrid, which exists only once the XAML has loaded.
            ViewModel.TrackerVM.Tracker.Log.CollectionChanged += Logs_CollectionChanged;
        }

        private void Logs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions scroll, and the grid goes to the last added item at NewStartingIndex
            // + Count - 1. For example, three entries added from index 10 scroll to item 12. This
            // relies on the grid's Items matching the log's order.
            if (e.Action == NotifyCollectionChangedAction.Add)
                LogsDataGrid.ScrollIntoView(LogsDataGrid.Items[e.NewStartingIndex + e.NewItems.Count - 1]);
        }

        private void AdvancedSettings_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets a callback that runs SendTo_Click, so it sends updates through the
            // same path as the main window.
            AdvancedSettings dlg = new AdvancedSettings(ViewModel.TrackerVM, () => SendTo_Click(this, null));
            dlg.ShowDialog();
        }

        private void Logo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The logo opens the context menu of the StackPanel that raised the event on any mouse
            // button, not only on a right click.
            var sp = sender as StackPanel;
            sp.ContextMenu.IsOpen = true;
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            new AboutWindow().ShowDialog();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Options_Click(object sender, RoutedEventArgs e)
        {
            OptionsWindow window = new OptionsWindow();
            window.ShowDialog();
            // Channels are refreshed after the options dialog closes, so the view reflects any
            // settings changed there.
            ViewModel.TrackerVM.Channels.Refresh();
        }


        /// <summary>
        /// The key is resolved through WPFLocalizeExtension. An unresolved key is put into
        /// keyNotFoundFormat, so a missing "Foo" gives "[localisation error] Foo" rather than an
        /// empty result.
        /// </summary>
        public static string GetLocString(string key, string keyNotFoundFormat = "[localisation error] {0}")
        {
            string value;
            var loc = new WPFLocalizeExtension.Extensions.LocExtension(key);
            if (!loc.ResolveLocalizedValue<string>(out value))
            {
                return string.Format(keyNotFoundFormat, key);
            }

            return value;
        }

        private void SendTo_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.TCC.SendUpdates();
        }

        private void ChangeUID_Click(object sender, RoutedEventArgs e)
        {
            // The dialog starts with the current DEVICE_ID value. UpdateUID runs only on a true
            // result (OK or Enter), because Escape or closing the window leaves DialogResult
            // unset.
            TextInputBox box = new TextInputBox(ViewModel.TrackerVM.Tracker.Params["DEVICE_ID"].Value, this);

            if (box.ShowDialog() == true)
                ViewModel.TCC.UpdateUID(box.Text);
        }

        private void UpdateFirmware_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Firmware file (*.bin)|*.bin";
            if (dlg.ShowDialog(this) == true)
            {
                ViewModel.TCC.UpdateFirmware(dlg.OpenFile());
            }
        }

        private void Reboot_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.TCC.Reboot();
        }

        private void OpenCfg_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Configuration file (*.cgc)|*.cgc";
            if (dlg.ShowDialog(this) == true)
            {
                // ConfigPath is set before loading, so it names the chosen file even if
                // LoadConfiguration throws.
                ViewModel.ConfigPath = dlg.FileName;
                ViewModel.TCC.LoadConfiguration(dlg.OpenFile());
            }
        }

        private void SaveCfg_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Configuration file (*.cgc)|*.cgc";
            dlg.FileName = "syraRio_config.cgc";
            if (dlg.ShowDialog(this) == true)
            {
                // ConfigPath changes only after SaveConfiguration returns, so a save that throws
                // keeps the previous path.
                ViewModel.TCC.SaveConfiguration(dlg.OpenFile());
                ViewModel.ConfigPath = dlg.FileName;
            }
        }

        private void SendCfg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reloads the file at ConfigPath and sends it. Any failure, including no path
                // chosen yet, is shown in a message box.
                FileStream file = new FileStream(ViewModel.ConfigPath, FileMode.Open);
                ViewModel.TCC.LoadConfiguration(file);
                ViewModel.TCC.SendUpdates();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        private void SaveLogToFile_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Log text file (*.txt)|*.txt";
            // Beside an open configuration the log takes its name with .txt, so the configuration
            // itself is not suggested; ConfigPath keeps naming the configuration.
            dlg.FileName = string.IsNullOrWhiteSpace(ViewModel.ConfigPath) ? "syraRio Log.txt" : Path.ChangeExtension(ViewModel.ConfigPath, ".txt");

            if (dlg.ShowDialog(this) == true)
            {
                ViewModel.TCC.SaveTrackerState(dlg.OpenFile());
            }
        }

        private void PerformCoreDump_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SaveCoreDump_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ViewCommands_Click(object sender, RoutedEventArgs e)
        {
            // TCC's pending commands are shown as text in a modal window.
            TextWindow win = new TextWindow(ViewModel.TCC.GetPendingCommands());
            win.ShowDialog();
        }

        public string Version
        {
            get
            {
                // The number comes from the executing assembly, so it is this program's own
                // assembly version.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
    }
}
