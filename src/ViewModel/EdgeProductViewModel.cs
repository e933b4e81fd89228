/*
 * Catalog of the supported strap and vest models, keyed by USB product ID. MainView matches each
 * detected device to one entry by PID.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace DaltaNex.ViewModel
{
    public class EdgeProductViewModel : ViewModelBase
    {
        public const ushort VID = 0x0A16; // 2578

        /// <summary>
        /// These are the same IDs as in Constants but typed as ushort. MainView compares them
        /// against uint PIDs, which works through implicit widening.
        /// </summary>
        public const ushort FIRST_GEN_STRAP_PID = 0x1243; //HID bootloader PID
        public const ushort SECOND_GEN_STRAP_PID = 0x2243;

        public const ushort FIRST_GEN_VEST_PID = 0x1244;
        public const ushort SECOND_GEN_VEST_PID = 0x2244;

        public string FirmwareName { get; set; } //For updating. For example "StrapFirstGen"
        public string DisplayName { get; set; } //To display on UI. For example "Ellevo Strap Edge Gen 2"
        public string FilenamePrefix { get; set; } //For firmware matching. For example "FG_Strap" or "SG_vest"

        public ushort PID { get; set; }

        /// <summary>
        /// A shared static list with exactly one entry per PID. The lookup in MainView uses
        /// SingleOrDefault, so adding a duplicate PID would make it throw. Both generations of each
        /// model share a DisplayName, so only PID, FirmwareName and FilenamePrefix tell the
        /// generations apart.
        /// </summary>
        public static List<EdgeProductViewModel> AllProducts = new List<EdgeProductViewModel>
        {
            new EdgeProductViewModel
            {
                PID = FIRST_GEN_STRAP_PID,
                FirmwareName = "StrapFirstGen",
                FilenamePrefix = "FG_Strap",
                DisplayName = "Ellevo Strap Edge",
            },
            new EdgeProductViewModel
            {
                PID = SECOND_GEN_STRAP_PID,
                FirmwareName = "StrapSecondGen",
                FilenamePrefix = "SG_Strap",
                DisplayName = "Ellevo Strap Edge",
            },
            new EdgeProductViewModel
            {
                PID = FIRST_GEN_VEST_PID,
                FirmwareName = "VestFirstGen",
                FilenamePrefix = "FG_Vest",
                DisplayName = "Ellevo Vest Edge",
            },
            new EdgeProductViewModel
            {
                PID = SECOND_GEN_VEST_PID,
                FirmwareName = "VestSecondGen",
                FilenamePrefix = "SG_Vest",
                DisplayName = "Ellevo Vest Edge",
            },
        };
    }
}
