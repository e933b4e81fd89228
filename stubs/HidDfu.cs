// Stand-in for the device's HID DFU library (HidDfuAPI): connects to a simulated device of
// STUB_DEVICES, reports its firmware version and runs a simulated firmware upgrade.
using System.IO;
using System.Text;
using Stubs;

namespace HidDfuAPI
{
    public static class HidDfu
    {
        private const int ERROR_NONE = 0;
        private const int ERROR_CONNECTION = -2;
        private const int ERROR_UPGRADE = -3;

        private static StubDevice connected;
        private static int progress = 100;
        private static int result = ERROR_UPGRADE;

        public static int hidDfuConnect(ushort vid, ushort pid, ushort usage, ushort usagePage, out ushort firmwareVersion)
        {
            firmwareVersion = 0;
            connected = StubDevice.Find(vid, pid);
            return connected != null ? ERROR_NONE : ERROR_CONNECTION;
        }

        public static int hidDfuDisconnect()
        {
            connected = null;
            return ERROR_NONE;
        }

        /// <summary>
        /// Appends the raw version reply, such as "1,2,3;".
        /// </summary>
        public static int hidDfuGetFirmwareVersions(StringBuilder versions, out int length, int count)
        {
            length = 0;
            if (connected == null)
                return ERROR_CONNECTION;
            versions.Append(connected.Version.Replace('.', ',') + ";");
            length = versions.Length;
            return ERROR_NONE;
        }

        public static int hidDfuUpgradeBin(string path)
        {
            if (connected == null || !File.Exists(path))
            {
                progress = 100;
                result = ERROR_UPGRADE;
                return result;
            }
            progress = 0;
            result = ERROR_UPGRADE;
            return ERROR_NONE;
        }

        /// <summary>
        /// Climbs by 10 at each read while an upgrade runs; the upgrade succeeds on reaching 100.
        /// </summary>
        public static int hidDfuGetProgress()
        {
            if (progress < 100)
            {
                progress += 10;
                if (progress == 100)
                    result = ERROR_NONE;
            }
            return progress;
        }

        public static int hidDfuGetResult()
        {
            return result;
        }
    }
}
