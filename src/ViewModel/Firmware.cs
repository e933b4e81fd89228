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
            // Compares only the second dotted part as an integer, so "1.7.0" and "2.7.5" rank
            // equal; the version needs at least two numeric parts or this throws.
            return int.Parse(Version.Split('.')[1]).CompareTo(int.Parse(((Firmware)other).Version.Split('.')[1]));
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
