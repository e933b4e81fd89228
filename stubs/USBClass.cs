// Stand-in for the Windows USB enumeration library (USBClassLibrary): lists the simulated
// devices of STUB_DEVICES and turns WM_DEVICECHANGE messages into attach and remove events.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace USBClassLibrary
{
    public class USBClass
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        public class DeviceProperties
        {
            public string FriendlyName;
            public string DeviceDescription;
            public string DeviceType;
            public string DeviceManufacturer;
            public string DeviceClass;
            public string DeviceLocation;
            public string DevicePath;
            public string DevicePhysicalObjectName;
            public string COMPort;
        }

        public class USBDeviceEventArgs : EventArgs
        {
        }

        public event EventHandler<USBDeviceEventArgs> USBDeviceAttached;
        public event EventHandler<USBDeviceEventArgs> USBDeviceRemoved;

        public bool RegisterForDeviceChange(bool register, IntPtr windowHandle)
        {
            // Always returns true and registers nothing, whereas the library asks Windows for
            // device-change notifications for the window.
            return true;
        }

        public void ProcessWindowsMessage(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_DEVICECHANGE)
                return;
            if (wParam.ToInt32() == DBT_DEVICEARRIVAL)
                USBDeviceAttached?.Invoke(this, new USBDeviceEventArgs());
            else if (wParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE)
                USBDeviceRemoved?.Invoke(this, new USBDeviceEventArgs());
        }

        /// <summary>
        /// Fills the list with the attached devices of that VID and PID; true when any was found.
        /// </summary>
        public static bool GetUSBDevice(uint VID, uint PID, ref List<DeviceProperties> list, bool getCOMPort)
        {
            // This stub fills only DevicePath and ignores getCOMPort; the library also reads the
            // other properties and, when asked, the COM port.
            list = StubDevice.Attached()
                .Where(d => VID == StubDevice.VID && d.PID == PID)
                .Select(d => new DeviceProperties
                {
                    DevicePath = $@"USB\VID_{VID:X4}&PID_{PID:X4}\USB({d.Port})",
                })
                .ToList();
            return list.Count > 0;
        }
    }
}
