using DeviceProtocol;
using Xunit;

namespace Tests
{
    public class DeviceProtocolTests
    {
        /// <summary>Every device exchange rests on the CRC frame: it round-trips, and one bad byte empties it.</summary>
        [Fact]
        public void ChecksumFrameRoundTripsAndRejectsCorruption()
        {
            byte[] frame = DeviceDataHelpers.FrameWithChecksum("QPIGS");
            Assert.Equal(13, frame[frame.Length - 1]);
            Assert.Equal("QPIGS", DeviceDataHelpers.ExtractChecksummedText(frame));

            frame[1] ^= 0x01;
            Assert.Equal("", DeviceDataHelpers.ExtractChecksummedText(frame));
        }
    }
}
