/*
 * Main window that tracks which supported devices are plugged in. USB attach and remove events,
 * plus one scan at startup, trigger a rescan of the four strap and vest product IDs. The results
 * become ConnectedDeviceViewModel items, which are handed to the locator's Main view model.
 * Device-change notices arrive as window messages, so they are routed through WndProc into
 * USBPort.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using DaltaNex.ViewModel;
using USBClassLibrary;
using System.Diagnostics;
using static USBClassLibrary.USBClass;

namespace DaltaNex.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {
        private List<DeviceProperties> USBDevices = new List<DeviceProperties>();

        private USBClass USBPort;

        public MainView()
        {
            InitializeComponent();

            // Releases the view models through the locator when the window closes normally.
            Closing += (s, e) => ViewModelLocator.Cleanup();

            USBPort = new USBClass();
            USBPort.USBDeviceAttached += USBDeviceAttached;
            USBPort.USBDeviceRemoved += USBDeviceRemoved;
        }

        /// <summary>
        /// Registration is done here rather than in the constructor because the window handle only
        /// exists once the HwndSource is created.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            var source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(WndProc);

            USBPort.RegisterForDeviceChange(true, source.Handle);

            USBTryMyDeviceConnection();
        }

        private void USBDeviceRemoved(object sender, USBDeviceEventArgs e)
        {
            this.USBTryMyDeviceConnection();
        }

        private void USBDeviceAttached(object sender, USBDeviceEventArgs e)
        {
            this.USBTryMyDeviceConnection();
        }

        private void USBTryMyDeviceConnection()
        {
            // The list is rebuilt from scratch for every attach or remove event, so it always
            // reflects the current set of devices, not just the device that changed.
            var connectedDevices = new uint[] { 
                Constants.FIRST_GEN_STRAP_PID, 
                Constants.FIRST_GEN_VEST_PID,
                Constants.SECOND_GEN_STRAP_PID, 
                Constants.SECOND_GEN_VEST_PID,
            }.SelectMany(p => GetConnectedDevices(Constants.VID, p)).ToList();

            // This assumes the XAML declares a resource keyed "locator" of type ViewModelLocator.
            var locator = this.Resources["locator"] as ViewModelLocator;

            locator.Main.USBDevicesChanged(connectedDevices);
        }

        private List<ConnectedDeviceViewModel> GetConnectedDevices(uint vid, uint pid)
        {
            // SingleOrDefault gives null if no product in AllProducts has this PID, and throws if
            // more than one does, so product PIDs must stay unique.
            return ListDevices(vid, pid)
                .Select(props =>
                new ConnectedDeviceViewModel()
                {
                    COMPort = props.COMPort,
                    EdgeProduct = EdgeProductViewModel.AllProducts.SingleOrDefault(x => x.PID == pid),
                })
                .ToList();
        }

        private List<DeviceProperties> ListDevices(uint VID, uint PID)
        {
            List<DeviceProperties> deviceProperties = new List<DeviceProperties>();
            // A failed lookup gives an empty list, so the PID simply contributes no devices.
            if (!GetUSBDevice(VID, PID, ref deviceProperties, false))
            {
                return new List<DeviceProperties>();
            }

            for (int i = 0; i < deviceProperties.Count; i++)
            {
                // The COM port is taken from the last piece of the device path. For example, a
                // path ending in "USB(5)" splits into pieces whose last one is "5", giving "COM5".
                // The other properties are copied across unchanged.
                deviceProperties[i] = new DeviceProperties()
                {
                    COMPort = "COM" + deviceProperties[i].DevicePath.Split(new string[] { "USB(", ")" }, StringSplitOptions.RemoveEmptyEntries).Last(),

                    DeviceLocation = deviceProperties[i].DeviceLocation,
                    DevicePath = deviceProperties[i].DevicePath,
                    DeviceClass = deviceProperties[i].DeviceClass,
                    DeviceDescription = deviceProperties[i].DeviceDescription,
                    DeviceManufacturer = deviceProperties[i].DeviceManufacturer,
                    DevicePhysicalObjectName = deviceProperties[i].DevicePhysicalObjectName,
                    DeviceType = deviceProperties[i].DeviceType,
                    FriendlyName = deviceProperties[i].FriendlyName,
                };
            }
          
            return deviceProperties;
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // USBPort reads the device-change messages and raises the attach and remove events.
            // Returning zero leaves the decision about other messages to the handled flag.
            this.USBPort.ProcessWindowsMessage(msg, wParam, lParam, ref handled);
            return IntPtr.Zero;
        }

        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the window be dragged by this panel. DragMove only works while the left mouse
            // button is held down.
            this.DragMove();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // Ends the process immediately rather than closing the window.
            Process.GetCurrentProcess().Kill();
        }

        private void Minimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
    }
}
