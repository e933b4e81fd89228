/*
 * USB vendor and product IDs for the two strap and two vest models, plus result codes from the HID
 * DFU calls. MainView scans these four PIDs and Util checks these codes.
 */
namespace DaltaNex
{
    public class Constants
    {
        public const ushort VID = 0x0A16; // 2578

        public const uint FIRST_GEN_STRAP_PID = 4675; //0x1243  //HID bootloader PID
        public const uint SECOND_GEN_STRAP_PID = 8771; //0x2243

        public const uint FIRST_GEN_VEST_PID = 4676; //0x1244
        public const uint SECOND_GEN_VEST_PID = 8772; //0x2244

        public const int HIDDFU_ERROR_NONE = 0;
        public const int HIDDFU_ERROR_CONNECTION = -2;
    }
}
