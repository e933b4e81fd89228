/*
 * Reads the installed firmware version over the HID DFU library. It reconnects to the device by
 * vendor and product ID, polls for the version, and disconnects again, blocking the calling thread
 * with sleeps.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using DaltaNex.ViewModel;

namespace DaltaNex
{
    public static class Util
    {
        public static string GetInstalledFirmware(ConnectedDeviceViewModel device)
        {
            HidDfuAPI.HidDfu.hidDfuDisconnect();
            Thread.Sleep(300);

            var connectionTest = HidDfuAPI.HidDfu.hidDfuConnect(Constants.VID, device.EdgeProduct.PID, 0, 0xFF00, out _);

            int tries = 0;
            // Retries only while the result is the connection error code, up to 10 more times, 300
            // ms apart. Any other non-zero code ends the loop and leads to the empty-string
            // return.
            while (connectionTest == Constants.HIDDFU_ERROR_CONNECTION && tries < 10)
            {
                connectionTest = HidDfuAPI.HidDfu.hidDfuConnect(Constants.VID, device.EdgeProduct.PID, 0, 0xFF00, out _);
                Thread.Sleep(300);
                tries++;
            }

            if (connectionTest == Constants.HIDDFU_ERROR_NONE)
            {

                Thread.Sleep(300);
                StringBuilder productstring = new StringBuilder(19);

                tries = 0;
                while (productstring.ToString() == "" && tries < 10)
                {
                    HidDfuAPI.HidDfu.hidDfuGetFirmwareVersions(productstring, out _, 1);
                    Thread.Sleep(500);
                    tries++;
                }

                // Turns the raw reply into dotted form, so "1,2,3;" becomes "1.2.3". If polling
                // never filled the buffer, this yields an empty string.
                string rom_version = productstring.ToString().TrimEnd(';').Replace(",", ".");

                HidDfuAPI.HidDfu.hidDfuDisconnect();

                return rom_version;
            }

            return "";
        }
    }
}
