/*
 * Checks firmware handling against the stubs: STUB_DEVICES decides which simulated device answers,
 * the server list is read from JSON and ranked by version, and each scanned PID must map to one
 * product.
 */
using System;
using System.Linq;
using DaltaNex;
using DaltaNex.ViewModel;
using Newtonsoft.Json;
using Xunit;

namespace DaltaNex.Tests
{
    public class DaltaNexTests
    {
        /// <summary>
        /// Single throws unless exactly one product has this PID, so a missing or doubled PID fails
        /// the calling test here.
        /// </summary>
        private static ConnectedDeviceViewModel Device(uint pid) => new ConnectedDeviceViewModel
        {
            EdgeProduct = EdgeProductViewModel.AllProducts.Single(p => p.PID == pid),
        };

        [Fact]
        public void InstalledFirmwareIsReadInDottedFormOrEmptyWhenNothingAnswers()
        {
            // Only PID 8772 is attached; the stub replies "1,2,3;" and Util is expected to return
            // "1.2.3".
            Environment.SetEnvironmentVariable("STUB_DEVICES", "8772:5:1.2.3");
            Assert.Equal("1.2.3", Util.GetInstalledFirmware(Device(Constants.SECOND_GEN_VEST_PID)));
            // No attached entry has this PID, so connecting fails and an empty string is expected.
            Assert.Equal("", Util.GetInstalledFirmware(Device(Constants.FIRST_GEN_STRAP_PID)));
        }

        [Fact]
        public void ServerFirmwareListIsReadAndRankedOnItsWholeVersion()
        {
            var root = JsonConvert.DeserializeObject<FirmwareJsonRoot>(
                "{\"EdgeFirmwares\":[{\"Name\":\"VestSecondGen\",\"Version\":\"1.7.0\",\"Url\":\"http://127.0.0.1:8000/SG_Vest_1.7.0.bin\"}," +
                "{\"Name\":\"StrapSecondGen\",\"Version\":\"2.7.5\",\"Url\":\"http://127.0.0.1:8000/SG_Strap_2.7.5.bin\"}]}");
            var vest = root.EdgeFirmwares[0];
            var strap = root.EdgeFirmwares[1];

            Assert.Equal("VestSecondGen 1.7.0", vest.ToString());
            Assert.True(vest.CompareTo(strap) < 0);
            // Both majors are 1, so only the last part, 0 against 5, can rank vest lower.
            strap.Version = "1.7.5";
            Assert.True(vest.CompareTo(strap) < 0);
            // A one-part version is expected to throw rather than rank.
            strap.Version = "9";
            Assert.ThrowsAny<Exception>(() => vest.CompareTo(strap));
        }

        [Fact]
        public void EachScannedPidResolvesToExactlyOneProduct()
        {
            foreach (var pid in new[] { Constants.FIRST_GEN_STRAP_PID, Constants.FIRST_GEN_VEST_PID, Constants.SECOND_GEN_STRAP_PID, Constants.SECOND_GEN_VEST_PID })
                Assert.Single(EdgeProductViewModel.AllProducts, p => p.PID == pid);
        }
    }
}
