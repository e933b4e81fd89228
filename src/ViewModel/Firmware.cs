using System;
using System.Collections.Generic;

namespace DaltaNex.ViewModel
{
    public class Firmware : IComparable
    {
        public string Name { get; set; } //Including "Gen 2" for the 2nd gen
        public string Version { get; set; }
        public string Url { get; set; }

        public int CompareTo(object other)
        {
            // Compares the whole dotted version; it needs at least two numeric parts or this throws.
            return new System.Version(Version).CompareTo(new System.Version(((Firmware)other).Version));
        }

        public override string ToString()
        {
            return Name + " " + Version;
        }
    }

    /// <summary>
    /// Deserialisation target for a JSON object whose EdgeFirmwares array holds the available
    /// firmware entries.
    /// </summary>
    public class FirmwareJsonRoot
    {
        public List<Firmware> EdgeFirmwares { get; set; }
    }
}
