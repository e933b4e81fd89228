// Stand-in for the wearable devices themselves: the devices that the USB and HID DFU stand-ins
// see come from the environment variable STUB_DEVICES, read at each call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
    internal class StubDevice
    {
        public const ushort VID = 0x0A16;

        public ushort PID;
        public string Port;
        public string Version;

        /// <summary>
        /// Parses STUB_DEVICES, a ';'-separated list of PID:port:version such as "8772:5:1.2.3";
        /// unset or empty means nothing is attached.
        /// </summary>
        public static List<StubDevice> Attached()
        {
            return (Environment.GetEnvironmentVariable("STUB_DEVICES") ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(entry => entry.Trim().Split(':'))
                .Select(parts => new StubDevice { PID = ushort.Parse(parts[0]), Port = parts[1], Version = parts[2] })
                .ToList();
        }

        public static StubDevice Find(uint vid, uint pid)
        {
            return vid == VID ? Attached().FirstOrDefault(d => d.PID == pid) : null;
        }
    }
}
