/*
 * Keeps a list of the COM ports of USB trackers that match a fixed vendor and product id, and
 * raises attach and detach events for ports that appear or vanish. A WPF window's message loop is
 * hooked so that the watcher receives device-change messages. When the watcher reports an arrival
 * or a removal, the matching devices are listed again and compared with the snapshot in
 * m_last_avail. Events only flow after a window has been registered. Unregistering removes the
 * hook and clears the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using syraRio.Interfaces;
using syraRio.Configurator.Core;
using USBClassLibrary;

namespace syraRio.Configurator.WPF
{
    public class UsbTrackerConnectionManager : ITrackerConnectionManager
    {
        public const UInt16 syraRio_USB_VID = 0xeb03;
        public const UInt16 syraRio_USB_PID = 0x920;

        /// <summary>
        /// Holds the COM port names from the last listing; both handlers replace it after
        /// comparing.
        /// </summary>
        private IEnumerable<String> m_last_avail = Enumerable.Empty<String>();
        HwndSource m_hwnd = null;
        UsbWatcher m_usbWatcher = new UsbWatcher();


        public UsbTrackerConnectionManager()
        {
            m_usbWatcher.DeviceAttached += new System.EventHandler<USBDeviceEventArgs>(m_usbWatcher_USBDeviceAttached);
            m_usbWatcher.DeviceRemoved += new System.EventHandler<USBDeviceEventArgs>(m_usbWatcher_USBDeviceRemoved);
        }

        public void BindToWindowLifetime(Window wnd)
        {
            // Before Loaded, the window may have no HwndSource yet, so registration is deferred
            // until then.
            if (wnd.IsLoaded)
                RegisterAtWindow(wnd);
            else
                wnd.Loaded += (s, a) => { RegisterAtWindow(wnd); };
            wnd.Closed += (s, a) => { UnregisterFromWindow(); };
        }

        public void RegisterAtWindow(Window wnd)
        {
            m_hwnd = PresentationSource.FromVisual(wnd) as HwndSource;
            m_hwnd.AddHook(WndProc);
            m_usbWatcher.RegisterForDeviceChange(m_hwnd.Handle);
            // Calling the attach handler with null arguments does a first listing, so trackers
            // already plugged in raise TrackerAttached.
            m_usbWatcher_USBDeviceAttached(null, null);
        }

        public void UnregisterFromWindow()
        {
            m_hwnd.RemoveHook(WndProc);
            m_usbWatcher.UnregisterFromDeviceChange();
            m_hwnd = null;
            m_last_avail = Enumerable.Empty<String>();
        }

        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            m_usbWatcher.ProcessWindowsMessage(msg, wParam, lParam, ref handled);
            // Returns zero and lets the watcher set handled, so the message is not consumed here
            // unless the watcher says so.
            return IntPtr.Zero;
        }

        void m_usbWatcher_USBDeviceAttached(object sender, USBDeviceEventArgs e)
        {
            // Without subscribers the snapshot is left unchanged, so present devices are reported
            // once a handler exists.
            if (TrackerAttached == null)
                return;
            var next_avail = (from c in UsbWatcher.GetUsbDeviceList(syraRio_USB_VID, syraRio_USB_PID, true)
                              select c.COMPort).ToList();
            // For example, a previous list of {COM3} and a new list of {COM3, COM5} raise an event
            // for COM5 only.
            var just_added = next_avail.Except(m_last_avail);
            foreach (var new_id in just_added)
                TrackerAttached(this, new TrackerConnectionEventArgs(new_id));
            m_last_avail = next_avail;
        }

        void m_usbWatcher_USBDeviceRemoved(object sender, USBDeviceEventArgs e)
        {
            if (TrackerDetached == null)
                return;
            var next_avail = (from c in UsbWatcher.GetUsbDeviceList(syraRio_USB_VID, syraRio_USB_PID, true)
                              select c.COMPort).ToList();
            var just_removed = m_last_avail.Except(next_avail);
            foreach (var old_id in just_removed)
                TrackerDetached(this, new TrackerConnectionEventArgs(old_id));
            m_last_avail = next_avail;
        }

        #region ITrackerConnectionManager Members

        /// <summary>
        /// Returns a new list on each read, so callers get a copy of the snapshot.
        /// </summary>
        public IEnumerable<string> AvailableTrackers { get { return m_last_avail.ToList(); } }
        public event EventHandler<TrackerConnectionEventArgs> TrackerAttached;
        public event EventHandler<TrackerConnectionEventArgs> TrackerDetached;

        /// <summary>
        /// Each call opens its own connection; the manager does not keep track of it.
        /// </summary>
        public ITrackerConnection Connect(string id)
        {
            var conn = new UsbTrackerConnection();
            conn.Connect(id);
            return conn;
        }
        #endregion
    }
}
