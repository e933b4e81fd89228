/*
 * Holds one detected device for data binding. Each setter goes through ViewModelBase.Set, which
 * stores the new value and raises PropertyChanged only when it differs from the current one.
 */
using GalaSoft.MvvmLight;

namespace DaltaNex.ViewModel
{
    public class ConnectedDeviceViewModel : ViewModelBase
    {
        private EdgeProductViewModel _EdgeProduct;
        private string _Descriptor;
        private string _COMPort;
        private Firmware _Firmware;

        /// <summary>
        /// MainView fills this by looking up the device's PID in AllProducts; it is null when no
        /// product matches.
        /// </summary>
        public EdgeProductViewModel EdgeProduct
        {
            get => _EdgeProduct;
            set => Set(ref _EdgeProduct, value);
        }

        public string Descriptor
        {
            get => _Descriptor;
            set => Set(ref _Descriptor, value);
        }

        public string COMPort
        {
            get => _COMPort;
            set => Set(ref _COMPort, value);
        }

        public Firmware Firmware
        {
            get => _Firmware;
            set => Set(ref _Firmware, value);
        }
    }
}
