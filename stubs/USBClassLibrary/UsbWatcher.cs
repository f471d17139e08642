// Stand-in for USBClassLibrary's UsbWatcher, outside code that no package registry serves. Only the
// members the program calls: it raises DeviceAttached or DeviceRemoved on the window's
// WM_DEVICECHANGE arrival or removal messages, and lists one device for each serial port the
// system has (it cannot read a port's USB VID and PID, so it does not filter by them).
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace USBClassLibrary
{
    public class UsbWatcher
    {
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        IntPtr m_windowHandle = IntPtr.Zero;

        public event EventHandler<USBDeviceEventArgs> DeviceAttached;
        public event EventHandler<USBDeviceEventArgs> DeviceRemoved;

        public class DeviceProperties
        {
            public string COMPort { get; set; }
        }

        public void RegisterForDeviceChange(IntPtr windowHandle)
        {
            m_windowHandle = windowHandle;
        }

        public void UnregisterFromDeviceChange()
        {
            m_windowHandle = IntPtr.Zero;
        }

        public void ProcessWindowsMessage(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_DEVICECHANGE || m_windowHandle == IntPtr.Zero) return;

            var handler = wParam.ToInt32() == DBT_DEVICEARRIVAL ? DeviceAttached
                        : wParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE ? DeviceRemoved
                        : null;
            if (handler != null) handler(this, new USBDeviceEventArgs());
        }

        public static List<DeviceProperties> GetUsbDeviceList(ushort vid, ushort pid, bool presentOnly)
        {
            return SerialPort.GetPortNames().Select(port => new DeviceProperties { COMPort = port }).ToList();
        }
    }
}
