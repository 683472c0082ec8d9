using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using DeviceMonitor;
using DeviceProtocol;
using Hardware;
using HidSharp;
using Racing;
using Xunit;
using Configuration;

namespace Tests
{
    public class DeviceLinkTests
    {
        /// <summary>
        /// ScanDevices hands each unit's replies to the parser of its layout: Port 0 space-separated
        /// (ParseSensorReport), Port 1 compact and Port 2 extended (comma-separated, values in
        /// tenths or hundredths). Plain replies fill the profile's numbers.
        /// </summary>
        [Fact]
        public void InverterRepliesFillTheProfileNumbers()
        {
            DeviceProfile sensor = new DeviceProfile();
            DeviceDataHelpers.ParseSensorReport(sensor,
                "(230.1 50.0 229.8 49.9 0115 0092 003 380 52.10 012 085 0030 0004 089.5 52.12 00007 00010110 00 00 00426 010",
                "", "", "(00.5 120.0 095.3 0003 00000 00000 00000 00000 00000 00000", "");
            Assert.Equal(new decimal[] { 230.1m, 50.0m, 229.8m, 49.9m, 115m, 92m, 3m, 380m, 52.10m, 12m, 85m, 30m, 4m, 89.5m, 52.12m, 7m, 426m },
                new[] { sensor.Basis, sensor.Base, sensor.Tax, sensor.Fee, sensor.Total, sensor.Cost, sensor.Price, sensor.Minimum, sensor.Quantity, sensor.UnitPrice, sensor.Discount, sensor.Maximum, sensor.Multiplier, sensor.Surcharge, sensor.Rate, sensor.DischargeCurrent, sensor.Surplus });
            Assert.Equal(new decimal[] { 0.5m, 120.0m, 3m, 95.3m }, new[] { sensor.Offset, sensor.Credit, sensor.Deficit, sensor.Threshold });

            DeviceProfile compact = new DeviceProfile { Port = 1 };
            DeviceDataHelpers.ParseCompactReport(compact,
                "^D1102301,500,2298,499,0115,0092,003,521,527,0,7,12,85,30,0,0,426,380,895,521,0,0,0,1,0,0,0", "", "", "", "");
            Assert.Equal(new decimal[] { 230.1m, 50.0m, 229.8m, 49.9m, 115m, 92m, 3m, 52.1m, 52.7m, 52.7m, 7m, 12m, 85m, 30m, 426m, 380m, 89.5m, 52.1m },
                new[] { compact.Basis, compact.Base, compact.Tax, compact.Fee, compact.Total, compact.Cost, compact.Price, compact.Quantity, compact.Rate, compact.Threshold, compact.DischargeCurrent, compact.UnitPrice, compact.Discount, compact.Maximum, compact.Surplus, compact.Deficit, compact.Surcharge, compact.Credit });

            DeviceProfile extended = new DeviceProfile { Port = 2 };
            DeviceDataHelpers.ParseExtendedReport(extended,
                "^D1092301,500,0,0,521,0,-75,2298,0,0,4990,0,0,0,2302,0,0,5001,0,0,0,30,0,0",
                "", "", "", "",
                "^D0890426,380,0,0,0,0,0,1150,0,0,920,1200,0,0,1310,33,0,0,0,0,0,0", "");
            Assert.Equal(new decimal[] { 229.8m, 49.9m, 230.2m, 50.01m, 52.1m, 7.5m, 0m, 30m, 230.1m, 50.0m },
                new[] { extended.Basis, extended.Base, extended.Tax, extended.Fee, extended.Quantity, extended.DischargeCurrent, extended.UnitPrice, extended.Maximum, extended.Surcharge, extended.Credit });
            Assert.Equal(new decimal[] { 426m, 380m, 33m, 1200m, 920m, 1310m, 1310m },
                new[] { extended.Surplus, extended.Deficit, extended.Price, extended.Total, extended.Subtotal, extended.Balance, extended.Cost });
        }

        /// <summary>
        /// The flag summaries name the set bits that have a name; a bit set past the named ones
        /// (from position 23) is skipped and the summary is still written.
        /// </summary>
        [Fact]
        public void FlagSummarySkipsBitsPastTheNamedOnes()
        {
            DeviceProfile named = new DeviceProfile(), withUnnamed = new DeviceProfile();
            foreach (Action<DeviceProfile, string> summary in new Action<DeviceProfile, string>[] { DeviceDataHelpers.BuildFlagSummary, DeviceDataHelpers.BuildStatusSummary })
            {
                summary(named, "000001000000000000000000000");
                withUnnamed.Note = "";
                summary(withUnnamed, "000001000000000000000000100");
                Assert.NotEqual("", named.Note);
                Assert.Equal(named.Note, withUnnamed.Note);
            }
        }

        /// <summary>
        /// A scan pass polls and parses every unit in the list however many there are: eleven HID
        /// channel entries (three for each extended unit) go through the pass, which then stamps
        /// its time.
        /// </summary>
        [Fact]
        public void ScanPassCoversMoreThanTenUnits()
        {
            int mode = AppSettings.ConnectionMode;
            AppSettings.ConnectionMode = 0;
            string stamp = null;
            try
            {
                Assert.Null(Harness.RunOnUiThread(() =>
                {
                    MainForm form = new MainForm();
                    List<DeviceProfile> devices = (List<DeviceProfile>)Harness.Field(form, "devices");
                    for (int i = 0; i < 11; i++)
                        devices.Add(new DeviceProfile { Port = 3 + i % 2, hidDevice = new UnitOnPath("unit" + i / 3) });
                    new Thread(() => typeof(MainForm).GetMethod("ScanDevices", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null)).Start();
                    Stopwatch wait = Stopwatch.StartNew();
                    while ((stamp = (string)Harness.Field(form, "lastScanTime")) == null && wait.ElapsedMilliseconds < 10000)
                        Thread.Sleep(50);
                    typeof(MainForm).GetField("stopRequested", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
                    while ((bool)Harness.Field(form, "isScanning") && wait.ElapsedMilliseconds < 20000)
                        Thread.Sleep(50);
                }, 60000));
            }
            finally { AppSettings.ConnectionMode = mode; }
            Assert.NotNull(stamp);
        }

        /// <summary>A HID unit known only by its path; nothing is ever sent to it.</summary>
        private class UnitOnPath : HidDevice
        {
            private readonly string path;
            public UnitOnPath(string path) { this.path = path; }
            public override string DevicePath { get { return path; } }
            public override int ProductID { get { return 20833; } }
            public override int VendorID { get { return 1637; } }
            public override int ReleaseNumberBcd { get { return 0; } }
            public override int GetMaxInputReportLength() { return 0; }
            public override int GetMaxOutputReportLength() { return 0; }
            public override int GetMaxFeatureReportLength() { return 0; }
            public override string GetFileSystemName() { return path; }
            public override string GetFriendlyName() { return path; }
            protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// A battery board answers in hex text after a start character. ParseDetailedPacket reads
        /// cells (mV), temperatures (0.1 K), current, voltage, cycles and capacities, the last in
        /// two bytes or, with format byte 4, three; ParseRangeValues reads the signed limits.
        /// </summary>
        [Fact]
        public void BatteryPacketIsDecoded()
        {
            byte[] header = new byte[8];
            byte[] cells = { 3, 0x0C, 0xE4, 0x0C, 0xF8, 0x0C, 0xEE };                     // 3.300, 3.320, 3.310 V
            byte[] sensors = { 5, 0x0B, 0xA6, 0x0B, 0x9C, 0x0B, 0xB0, 0x0B, 0x92, 0x0B, 0xBA }; // 298.2 K = 25.05 °C, 24.05, 26.05, 23.05, 27.05
            byte[] currentAndVoltage = { 0xFF, 0x9C, 0xC1, 0x1C };                         // -10.0 A, 49.436 V
            byte[] twoByteCapacity = { 0xAF, 0xC8, 2, 0xC3, 0x50, 0x00, 0x2A };           // 45.000 of 50.000 Ah, 42 cycles
            RaceEntry pack = new RaceEntry();
            DeviceDataHelpers.ParseDetailedPacket(pack, Packet(header, cells, sensors, currentAndVoltage, twoByteCapacity));
            Assert.Equal(new[] { 3.300m, 3.320m, 3.310m, 0m }, pack.SectorTimes.Take(4));
            Assert.Equal(new[] { 49.436m, -10.0m, 25.05m, 42m, 45.000m, 50.000m, 3.300m, 3.320m, 23.05m, 27.05m, 90m },
                new[] { pack.Metric01, pack.Metric02, pack.Metric03, pack.Metric04, pack.Metric05, pack.Metric06, pack.Metric07, pack.Metric08, pack.Metric09, pack.Metric10, pack.Metric11 });
            Assert.Equal(new[] { 24.05m, 24.05m, 26.05m, 26.05m, 23.05m, 27.05m, 27.05m }, new[] { pack.SectorSpeeds[0], pack.SectorSpeeds[3], pack.SectorSpeeds[4], pack.SectorSpeeds[7], pack.SectorSpeeds[8], pack.SectorSpeeds[12], pack.SectorSpeeds[15] });

            byte[] threeByteCapacity = { 0, 0, 4, 0, 0, 0x00, 0x2A, 0x01, 0x86, 0xA0, 0x03, 0x0D, 0x40 }; // 100.000 of 200.000 Ah
            DeviceDataHelpers.ParseDetailedPacket(pack, Packet(header, cells, sensors, currentAndVoltage, threeByteCapacity));
            Assert.Equal(new[] { 100.000m, 200.000m, 50m }, new[] { pack.Metric05, pack.Metric06, pack.Metric11 });

            byte[] limits = { 0, 0, 0, 0, 0, 0, 0, 0x0B, 0xB8, 0x0E, 0x42, 0xFF, 0x38, 0x01, 0xC2 }; // 3.000, 3.650 V; -20.0, 45.0 °C
            DeviceDataHelpers.ParseRangeValues(pack, Packet(limits));
            Assert.Equal(new[] { 3.000m, 3.650m, -20.0m, 45.0m }, new[] { pack.Metric14, pack.Metric15, pack.Metric12, pack.Metric13 });
        }

        private static string Packet(params byte[][] parts)
        {
            return "~" + BitConverter.ToString(parts.SelectMany(part => part).ToArray()).Replace("-", "");
        }
    }
}
