/*
 * Runs a background loop that finds monitored units, identifies them, polls them for readings, and
 * turns those readings into per-device fields and fleet-wide totals on the shared devices list.
 * Each pass first discovers units, over HID at most every 20 seconds or over serial ports once. It
 * then polls each profile with the command set picked by its Port, hands the replies to
 * DeviceDataHelpers parsers, and writes sums, alert modes and status text back to the form's
 * fields. The stopRequested flag is checked between steps and ends the loop by throwing; other
 * exceptions are logged and start a restart thread. Two smaller helpers restart the measurement
 * cycle after a short wait and map a numeric status of a given kind to display text.
 */
using Configuration;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Strings;
using DeviceProtocol;
using Hardware;
using HidSharp;
using Utilities;

namespace DeviceMonitor
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Scan-and-poll loop for all units; runs until an exception ends it. isScanning is
		/// true only while this loop runs, and the method clears it again on the way out.
		/// </summary>
		private void ScanDevices()
		{
			isScanning = true;
			// The per-slot value arrays are indexed by device position; the polling pass below
			// sizes them to the device list, so any number of profiles fits.
			string[] values0 = new string[10];
			string[] values1 = new string[10];
			string[] values2 = new string[10];
			string[] values3 = new string[10];
			string[] values4 = new string[10];
			string[] values5 = new string[10];
			string[] values6 = new string[10];
			string[] values7 = new string[10];
			string[] values8 = new string[10];
			// Polling command sets, one for each of Port values 0, 1 and 2. The reply at position
			// n lands in values n, so the order of the Add calls decides which value reaches which
			// parser argument. Sensor and compact commands pass through FrameWithChecksum, while
			// extended commands are sent as plain ASCII bytes.
			List<byte[]> sensorCommands = new List<byte[]>();
			sensorCommands.Add(DeviceDataHelpers.FrameWithChecksum(ResourceStrings.Get(13884)));
			sensorCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100166)));
			sensorCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100197)));
			sensorCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100219)));
			sensorCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100253)));
			sensorCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100254)));
			List<byte[]> compactCommands = new List<byte[]>();
			compactCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100260)));
			compactCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100297)));
			compactCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100303)));
			compactCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100348)));
			compactCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100376)));
			compactCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100391)));
			List<byte[]> extendedCommands = new List<byte[]>();
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100407)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100437)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100480)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100491)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100526)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100567)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100576)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100599)));
			extendedCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100612)));
			// Identification sets are tried in turn on a new unit: standard first, then compact,
			// then extended. Only the first four replies are read: the id, then three text fields.
			List<byte[]> identifyCommands = new List<byte[]>();
			identifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(ResourceStrings.Get(13884)));
			identifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100629)));
			identifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(ResourceStrings.Get(13888)));
			identifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(ResourceStrings.Get(13892)));
			List<byte[]> compactIdentifyCommands = new List<byte[]>();
			compactIdentifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100634)));
			compactIdentifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100682)));
			compactIdentifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100707)));
			compactIdentifyCommands.Add(DeviceDataHelpers.FrameWithChecksum(StringTable.Lookup(100708)));
			List<byte[]> extendedIdentifyCommands = new List<byte[]>();
			extendedIdentifyCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100741)));
			extendedIdentifyCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100749)));
			extendedIdentifyCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100791)));
			extendedIdentifyCommands.Add(Encoding.ASCII.GetBytes(StringTable.Lookup(100817)));
			// Starts far in the past so the 20-second test below passes on the very first pass:
			// -100000 + 20000 = -80000, which is below any elapsed time.
			long lastHidScan = -100000L;
			// Set once the serial ports have been probed, so mode 1 discovers only once. Each HID
			// rescan clears it, so a later switch to mode 1 probes the ports again.
			bool serialScanned = false;
			// At the top of each pass, activeCount from the previous pass is copied into
			// previousActiveCount, so the count message at the end reports only changes. The first
			// pass compares with 0.
			int activeCount = 0;
			int previousActiveCount = 0;
			try
			{
				Log(StringTable.Lookup(100865));
				while (true)
				{
					previousActiveCount = activeCount;
					decimal reserveSum = default(decimal);
					decimal bufferSum = default(decimal);
					decimal balanceSum = default(decimal);
					decimal subtotalSum = default(decimal);
					decimal rebateSum = default(decimal);
					decimal marginSum = default(decimal);
					decimal carrySum = default(decimal);
					decimal adjustSum = default(decimal);
					int primaryModeCount = 0;
					int secondaryModeCount = 0;
					int pricedCount = 0;
					int firstRegionCount = 0;
					int secondRegionCount = 0;
					int thirdRegionCount = 0;
					// Discovery depends on ConnectionMode. Mode 0 scans HID, mode 1 probes serial
					// ports until serialScanned is set, and any other value keeps the current
					// device list and goes straight to polling.
					if (AppSettings.ConnectionMode == 0)
					{
						// Walks backwards so RemoveAt does not shift entries that are still to be
						// checked. In HID mode this drops every profile without a HID handle.
						for (int i = devices.Count; i > 0; i--)
						{
							if (devices[i - 1].hidDevice == null)
							{
								devices.RemoveAt(i - 1);
							}
						}
						// HID enumeration runs at most once per 20000 ms of elapsedTimer; in
						// between, passes only poll the profiles already in the list. For example,
						// a scan at 5000 ms blocks the next one until elapsed time exceeds 25000
						// ms.
						if (lastHidScan + 20000 < elapsedTimer.ElapsedMilliseconds)
						{
							lastHidScan = elapsedTimer.ElapsedMilliseconds;
							serialScanned = false;
							// HidSharp's filter here takes a vendor id and a product id; release
							// number and serial number are left open with null.
							IEnumerable<HidDevice> hidDevices = DeviceList.Local.GetHidDevices(1637, 20833, null, null);
							foreach (HidDevice device in hidDevices)
							{
								Log(StringTable.Lookup(100879) + device.DevicePath);
								// A device whose DevicePath is already held by a profile is
								// skipped, so known units are not re-identified on every rescan.
								bool alreadyKnown = false;
								foreach (DeviceProfile known in devices)
								{
									if (known.hidDevice != null && known.hidDevice.DevicePath == device.DevicePath)
									{
										alreadyKnown = true;
										break;
									}
								}
								if (alreadyKnown)
								{
									continue;
								}
								DeviceProfile profile = new DeviceProfile();
								profile.hidDevice = device;
								// Fewer than two replies means the unit did not answer the
								// identify set, and it is dropped for this scan. It is tried again
								// at the next 20-second rescan.
								List<string> replies = SendToDevice(profile, identifyCommands);
								if (replies.Count <= 1)
								{
									continue;
								}
								// A standard reply must be 9 to 19 characters long, start with one
								// required prefix and not start with a second, excluded one. A
								// unit that matches here is never sent the compact or extended
								// sets.
								if (replies[0].Length > 8 && replies[0].Length < 20 && replies[0].StartsWith(ResourceStrings.Get(10536)) && !replies[0].StartsWith(StringTable.Lookup(100911)))
								{
									string id = "";
									try
									{
										// Substring(1, 14) needs at least 15 characters. A
										// 12-character reply passes the tests but throws here, so
										// the catch leaves id as "". Such a profile can then only
										// be appended, never matched to an existing slot.
										if (replies[0].Length > 5 && replies[0].Length < 20)
										{
											id = replies[0].Substring(1, 14);
										}
									}
									catch (Exception)
									{
									}
									string label = "";
									try
									{
										// Each text field drops its first character. A missing
										// reply makes the indexer throw, which the catch turns
										// into "". A reply containing the ResourceStrings 13896
										// text is stored as blank below.
										label = replies[1].Substring(1);
									}
									catch (Exception)
									{
									}
									profile.Labels = ((!label.Contains(ResourceStrings.Get(13896))) ? label : "");
									string alias = "";
									try
									{
										alias = replies[2].Substring(1);
									}
									catch (Exception)
									{
									}
									profile.Aliases = ((!alias.Contains(ResourceStrings.Get(13896))) ? alias : "");
									string tag = "";
									try
									{
										tag = replies[3].Substring(1);
									}
									catch (Exception)
									{
									}
									profile.Tags = ((!tag.Contains(ResourceStrings.Get(13896))) ? tag : "");
									bool replaced = false;
									// An existing profile whose Category equals the new id is
									// overwritten in place and keeps its list index. Only the
									// first matching slot is replaced. Empty ids and the two
									// reserved id strings never match.
									for (int slot = 0; slot < devices.Count; slot++)
									{
										if (devices[slot].Category == id && id != "" && id != ResourceStrings.Get(13900) && id != ResourceStrings.Get(13904))
										{
											devices[slot] = profile;
											replaced = true;
											break;
										}
									}
									// The log line is written only for newly appended units; a
									// replaced slot gets no log entry here.
									if (!replaced)
									{
										WriteLog(StringTable.Lookup(100939) + id + ResourceStrings.Get(11284) + tag + ResourceStrings.Get(11284) + label + ResourceStrings.Get(11284) + alias, true);
										devices.Add(profile);
										// The Category is built after Add, so it carries the
										// 1-based position: adding to a list of 2 entries gives
										// suffix 3.
										profile.Category = StringTable.Lookup(100975) + devices.Count;
									}
									continue;
								}
								// A standard-set reply that starts with neither of these two
								// prefixes is not one of the known types, so no further sets are
								// sent.
								if (!replies[0].StartsWith(StringTable.Lookup(101019)) && !replies[0].StartsWith(ResourceStrings.Get(13908)))
								{
									continue;
								}
								replies = SendToDevice(profile, compactIdentifyCommands);
								if (replies.Count <= 1)
								{
									continue;
								}
								// A compact reply must be 13 to 29 characters long and start with
								// its own prefix. The id is taken from characters 7 to 20, so
								// replies of 13 to 20 characters make Substring throw and leave
								// the id "".
								if (replies[0].Length > 12 && replies[0].Length < 30 && replies[0].StartsWith(StringTable.Lookup(101036)))
								{
									string compactId = "";
									try
									{
										compactId = replies[0].Substring(7, 14);
									}
									catch (Exception)
									{
									}
									string compactLabel = "";
									try
									{
										// Compact and extended text fields drop the first five
										// characters rather than one.
										compactLabel = (replies[1].Contains(ResourceStrings.Get(13896)) ? "" : replies[1].Substring(5));
									}
									catch (Exception)
									{
									}
									profile.Labels = compactLabel;
									string compactAlias = "";
									try
									{
										compactAlias = (replies[2].Contains(ResourceStrings.Get(13896)) ? "" : replies[2].Substring(5));
									}
									catch (Exception)
									{
									}
									profile.Aliases = compactAlias;
									string compactTag = "";
									try
									{
										compactTag = (replies[3].Contains(ResourceStrings.Get(13896)) ? "" : replies[3].Substring(5));
									}
									catch (Exception)
									{
									}
									profile.Tags = compactTag;
									// Port 1 selects compactCommands and ParseCompactReport during
									// polling. The identity fields are fixed strings from the
									// table, not values read from the unit.
									profile.Port = 1;
									profile.Vendor = StringTable.Lookup(101061);
									profile.Product = StringTable.Lookup(101077);
									profile.Serial = StringTable.Lookup(101091);
									profile.Manufacturer = StringTable.Lookup(101110);
									profile.Description = StringTable.Lookup(101113);
									bool compactReplaced = false;
									for (int slot = 0; slot < devices.Count; slot++)
									{
										if (devices[slot].Category == compactId && compactId != "" && compactId != ResourceStrings.Get(13900) && compactId != ResourceStrings.Get(13904))
										{
											devices[slot] = profile;
											compactReplaced = true;
											break;
										}
									}
									if (!compactReplaced)
									{
										WriteLog(StringTable.Lookup(101160) + compactId + ResourceStrings.Get(11284) + compactTag + ResourceStrings.Get(11284) + compactLabel + ResourceStrings.Get(11284) + compactAlias, true);
										devices.Add(profile);
										profile.Category = StringTable.Lookup(101190) + devices.Count;
									}
									continue;
								}
								// The same prefix gate as before the compact set: only these
								// prefixes lead on to the extended set.
								if (!replies[0].StartsWith(StringTable.Lookup(101218)) && !replies[0].StartsWith(ResourceStrings.Get(13908)))
								{
									continue;
								}
								replies = SendToDevice(profile, extendedIdentifyCommands);
								// The extended set must return at least two replies, with a first
								// reply of 13 to 29 characters carrying the extended prefix.
								// Otherwise the unit is dropped for this scan.
								if (replies.Count <= 1 || replies[0].Length <= 12 || replies[0].Length >= 30 || !replies[0].StartsWith(StringTable.Lookup(101236)))
								{
									continue;
								}
								string extendedId = "";
								try
								{
									extendedId = replies[0].Substring(7, 14);
								}
								catch (Exception)
								{
								}
								string extendedLabel = "";
								try
								{
									extendedLabel = (replies[1].Contains(ResourceStrings.Get(13896)) ? "" : replies[1].Substring(5));
								}
								catch (Exception)
								{
								}
								profile.Labels = extendedLabel;
								string extendedAlias = "";
								try
								{
									// The alias is the second comma-separated field after the
									// five-character prefix. For "abcdeX,Y", Substring(5) gives
									// "X,Y" and Split yields "Y". With no comma, index 1 throws
									// and the alias stays "".
									extendedAlias = (replies[2].Contains(ResourceStrings.Get(13896)) ? "" : replies[2].Substring(5).Split(',')[1]);
								}
								catch (Exception)
								{
								}
								profile.Aliases = extendedAlias;
								string extendedTag = "";
								try
								{
									extendedTag = (replies[3].Contains(ResourceStrings.Get(13896)) ? "" : replies[3].Substring(5));
								}
								catch (Exception)
								{
								}
								profile.Tags = extendedTag;
								// Extended units are logged here on every identification, and
								// logged once more below when they are appended.
								WriteLog(StringTable.Lookup(101256) + extendedId + ResourceStrings.Get(11284) + extendedTag + ResourceStrings.Get(11284) + extendedLabel + ResourceStrings.Get(11284) + extendedAlias, true);
								profile.Port = 2;
								profile.Vendor = StringTable.Lookup(101303);
								profile.Product = StringTable.Lookup(101319);
								profile.Serial = StringTable.Lookup(101345);
								profile.Manufacturer = StringTable.Lookup(101385);
								profile.Description = StringTable.Lookup(101397);
								bool extendedReplaced = false;
								for (int slot = 0; slot < devices.Count; slot++)
								{
									// Extended profiles are matched by id plus a fixed suffix
									// string. Standard and compact profiles compare the bare id.
									if (devices[slot].Category == extendedId + ResourceStrings.Get(13912) && extendedId != "" && extendedId != ResourceStrings.Get(13900) && extendedId != ResourceStrings.Get(13904))
									{
										devices[slot] = profile;
										extendedReplaced = true;
										break;
									}
								}
								if (!extendedReplaced)
								{
									WriteLog(StringTable.Lookup(101405) + extendedId + ResourceStrings.Get(11284) + extendedTag + ResourceStrings.Get(11284) + extendedLabel + ResourceStrings.Get(11284) + extendedAlias, true);
									// One extended unit occupies three list entries: this profile
									// (Port 2) and channels 3 and 4.
									devices.Add(profile);
									profile.Category = StringTable.Lookup(101427) + devices.Count + StringTable.Lookup(101469);
									// Channel entries copy the identity fields and the HID
									// handle, so the removal pass at the top of the next HID-mode
									// pass keeps them.
									DeviceProfile channel3 = new DeviceProfile();
									channel3.Labels = profile.Labels;
									channel3.Aliases = profile.Aliases;
									channel3.Tags = profile.Tags;
									channel3.Port = 3;
									channel3.Vendor = profile.Vendor;
									channel3.Product = profile.Product;
									channel3.Serial = profile.Serial;
									channel3.Manufacturer = profile.Manufacturer;
									channel3.Description = profile.Description;
									channel3.hidDevice = profile.hidDevice;
									devices.Add(channel3);
									// Like the main profile, each channel builds its Category
									// after its own Add. A unit added to an empty list therefore
									// yields positions 1, 2 and 3 for Ports 2, 3 and 4.
									channel3.Category = StringTable.Lookup(101507) + devices.Count + StringTable.Lookup(101548);
									DeviceProfile channel4 = new DeviceProfile();
									channel4.Labels = profile.Labels;
									channel4.Aliases = profile.Aliases;
									channel4.Tags = profile.Tags;
									channel4.Port = 4;
									channel4.Vendor = profile.Vendor;
									channel4.Product = profile.Product;
									channel4.Serial = profile.Serial;
									channel4.Manufacturer = profile.Manufacturer;
									channel4.Description = profile.Description;
									channel4.hidDevice = profile.hidDevice;
									devices.Add(channel4);
									channel4.Category = StringTable.Lookup(101581) + devices.Count + StringTable.Lookup(101628);
								}
							}
							// Logged once per HID rescan with the resulting count. The 100 ms
							// sleep follows a rescan only, not normal polling passes.
							Log(StringTable.Lookup(101661) + devices.Count);
							Thread.Sleep(100);
						}
					}
					else if (AppSettings.ConnectionMode == 1 && !serialScanned)
					{
						// Serial discovery rebuilds the device list from scratch out of the ports
						// that are present.
						List<string> portList = new List<string>();
						string[] portNames = SerialPort.GetPortNames();
						// Port numbers are tried from 250 down to 1, and each found name is
						// blanked so it cannot match again. This order matters because StartsWith
						// is a prefix test. With prefix+3 and prefix+12 present, 12 is taken first
						// and blanked, so the later test for 1 cannot pick it up; the resulting
						// order is 12, then 3. The stored entry is the rebuilt prefix+number, not
						// the listed name.
						for (int portNumber = 250; portNumber > 0; portNumber--)
						{
							for (int index = 0; index < portNames.Length; index++)
							{
								if (portNames[index].StartsWith(ResourceStrings.Get(11272) + portNumber))
								{
									portList.Add(ResourceStrings.Get(11272) + portNumber);
									Log(StringTable.Lookup(101679) + portList[portList.Count - 1]);
									portNames[index] = "";
									break;
								}
							}
						}
						// Clearing here drops every profile, HID ones included, before serial
						// probing. Units that fail identification are simply absent after the
						// scan.
						devices.Clear();
						foreach (string portName in portList)
						{
							// A port is skipped if a profile already uses it as Path, or if
							// settings reserve it for an auxiliary or secondary device of the
							// matching type.
							bool skip = false;
							foreach (DeviceProfile existing in devices)
							{
								if (existing.Path == portName)
								{
									skip = true;
									break;
								}
							}
							if (AppSettings.AuxPort1 == portName && AppSettings.AuxDeviceType == 1)
							{
								skip = true;
							}
							if (AppSettings.AuxPort2 == portName && AppSettings.AuxDeviceType == 2)
							{
								skip = true;
							}
							if (AppSettings.SecondaryPort1 == portName && AppSettings.SecondaryDeviceType == 1)
							{
								skip = true;
							}
							if (AppSettings.SecondaryPort2 == portName && AppSettings.SecondaryDeviceType == 2)
							{
								skip = true;
							}
							if (skip)
							{
								continue;
							}
							DeviceProfile profile = new DeviceProfile();
							// Serial profiles carry only a Path and never a hidDevice. If
							// ConnectionMode later switches to 0, the removal pass at the top
							// drops them all.
							profile.Path = portName;
							// Serial path uses QueryDevice instead of SendToDevice. It has no
							// replace-by-id step and always appends.
							List<string> replies = QueryDevice(profile, identifyCommands);
							if (replies.Count <= 1)
							{
								continue;
							}
							// This is the same standard reply test as the HID path, but the id is
							// taken without the extra length check. A short reply still throws
							// inside the try and leaves the id "".
							if (replies[0].Length > 8 && replies[0].Length < 20 && replies[0].StartsWith(ResourceStrings.Get(10536)) && !replies[0].StartsWith(StringTable.Lookup(101726)))
							{
								string id = "";
								try
								{
									id = replies[0].Substring(1, 14);
								}
								catch (Exception)
								{
								}
								string label = "";
								try
								{
									label = replies[1].Substring(1);
								}
								catch (Exception)
								{
								}
								profile.Labels = ((!label.Contains(ResourceStrings.Get(13896))) ? label : "");
								string alias = "";
								try
								{
									alias = replies[2].Substring(1);
								}
								catch (Exception)
								{
								}
								profile.Aliases = ((!alias.Contains(ResourceStrings.Get(13896))) ? alias : "");
								string tag = "";
								try
								{
									tag = replies[3].Substring(1);
								}
								catch (Exception)
								{
								}
								profile.Tags = ((!tag.Contains(ResourceStrings.Get(13896))) ? tag : "");
								WriteLog(StringTable.Lookup(101771) + id + ResourceStrings.Get(11284) + tag + ResourceStrings.Get(11284) + label + ResourceStrings.Get(11284) + alias, true);
								devices.Add(profile);
								profile.Category = StringTable.Lookup(101801) + devices.Count;
								continue;
							}
							if (!replies[0].StartsWith(StringTable.Lookup(101847)) && !replies[0].StartsWith(ResourceStrings.Get(13908)))
							{
								continue;
							}
							// Serial compact and extended probing mirror the HID path: they read
							// the same reply positions and cut the same prefixes.
							replies = QueryDevice(profile, compactIdentifyCommands);
							if (replies.Count <= 1)
							{
								continue;
							}
							if (replies[0].Length > 12 && replies[0].Length < 30 && replies[0].StartsWith(StringTable.Lookup(101862)))
							{
								string compactId = "";
								try
								{
									compactId = replies[0].Substring(7, 14);
								}
								catch (Exception)
								{
								}
								string compactLabel = "";
								try
								{
									compactLabel = (replies[1].Contains(ResourceStrings.Get(13896)) ? "" : replies[1].Substring(5));
								}
								catch (Exception)
								{
								}
								profile.Labels = compactLabel;
								string compactAlias = "";
								try
								{
									compactAlias = (replies[2].Contains(ResourceStrings.Get(13896)) ? "" : replies[2].Substring(5));
								}
								catch (Exception)
								{
								}
								profile.Aliases = compactAlias;
								string compactTag = "";
								try
								{
									compactTag = (replies[3].Contains(ResourceStrings.Get(13896)) ? "" : replies[3].Substring(5));
								}
								catch (Exception)
								{
								}
								profile.Tags = compactTag;
								WriteLog(StringTable.Lookup(101894) + compactId + ResourceStrings.Get(11284) + compactTag + ResourceStrings.Get(11284) + compactLabel + ResourceStrings.Get(11284) + compactAlias, true);
								profile.Port = 1;
								profile.Vendor = StringTable.Lookup(101932);
								profile.Product = StringTable.Lookup(101975);
								profile.Serial = StringTable.Lookup(102023);
								profile.Manufacturer = StringTable.Lookup(102066);
								profile.Description = StringTable.Lookup(102076);
								devices.Add(profile);
								profile.Category = StringTable.Lookup(102101) + devices.Count;
								continue;
							}
							if (!replies[0].StartsWith(StringTable.Lookup(102145)) && !replies[0].StartsWith(ResourceStrings.Get(13908)))
							{
								continue;
							}
							replies = QueryDevice(profile, extendedIdentifyCommands);
							if (replies.Count <= 1 || replies[0].Length <= 12 || replies[0].Length >= 30 || !replies[0].StartsWith(StringTable.Lookup(102150)))
							{
								continue;
							}
							string extendedId = "";
							try
							{
								extendedId = replies[0].Substring(7, 14);
							}
							catch (Exception)
							{
							}
							string extendedLabel = "";
							try
							{
								extendedLabel = (replies[1].Contains(ResourceStrings.Get(13896)) ? "" : replies[1].Substring(5));
							}
							catch (Exception)
							{
							}
							profile.Labels = extendedLabel;
							string extendedAlias = "";
							try
							{
								extendedAlias = (replies[2].Contains(ResourceStrings.Get(13896)) ? "" : replies[2].Substring(5).Split(',')[1]);
							}
							catch (Exception)
							{
							}
							profile.Aliases = extendedAlias;
							string extendedTag = "";
							try
							{
								extendedTag = (replies[3].Contains(ResourceStrings.Get(13896)) ? "" : replies[3].Substring(5));
							}
							catch (Exception)
							{
							}
							profile.Tags = extendedTag;
							WriteLog(StringTable.Lookup(102160) + extendedId + ResourceStrings.Get(11284) + extendedTag + ResourceStrings.Get(11284) + extendedLabel + ResourceStrings.Get(11284) + extendedAlias, true);
							profile.Port = 2;
							profile.Vendor = StringTable.Lookup(102180);
							profile.Product = StringTable.Lookup(102205);
							profile.Serial = StringTable.Lookup(102226);
							profile.Manufacturer = StringTable.Lookup(102234);
							profile.Description = StringTable.Lookup(102264);
							devices.Add(profile);
							profile.Category = StringTable.Lookup(102299) + devices.Count + StringTable.Lookup(102340);
							DeviceProfile channel3 = new DeviceProfile();
							channel3.Labels = profile.Labels;
							channel3.Aliases = profile.Aliases;
							channel3.Tags = profile.Tags;
							channel3.Port = 3;
							channel3.Vendor = profile.Vendor;
							channel3.Product = profile.Product;
							channel3.Serial = profile.Serial;
							channel3.Manufacturer = profile.Manufacturer;
							channel3.Description = profile.Description;
							devices.Add(channel3);
							channel3.Category = StringTable.Lookup(102357) + devices.Count + StringTable.Lookup(102393);
							DeviceProfile channel4 = new DeviceProfile();
							channel4.Labels = profile.Labels;
							channel4.Aliases = profile.Aliases;
							channel4.Tags = profile.Tags;
							channel4.Port = 4;
							channel4.Vendor = profile.Vendor;
							channel4.Product = profile.Product;
							channel4.Serial = profile.Serial;
							channel4.Manufacturer = profile.Manufacturer;
							channel4.Description = profile.Description;
							devices.Add(channel4);
							channel4.Category = StringTable.Lookup(102430) + devices.Count + StringTable.Lookup(102436);
						}
						// Set even when no port answered, so an empty serial scan is not repeated
						// until a HID-mode rescan clears the flag.
						serialScanned = true;
					}
					// Reallocated every pass because discovery can change devices.Count. Index i
					// in each array matches devices[i].
					values0 = new string[devices.Count];
					values1 = new string[devices.Count];
					values2 = new string[devices.Count];
					values3 = new string[devices.Count];
					values4 = new string[devices.Count];
					values5 = new string[devices.Count];
					values6 = new string[devices.Count];
					values7 = new string[devices.Count];
					values8 = new string[devices.Count];
					for (int i = 0; i < devices.Count; i++)
					{
						// stopRequested is checked before and after each unit's exchange, so a
						// stop ends the pass within one device exchange by throwing. The catch
						// below then decides by message text what follows.
						if (stopRequested)
						{
							throw new Exception(StringTable.Lookup(102447));
						}
						List<string> readings = new List<string>();
						// Ports 3 and 4 match no branch and keep the empty readings list.
						if (devices[i].Port == 0)
						{
							readings = SendToDevice(devices[i], sensorCommands);
						}
						else if (devices[i].Port == 1)
						{
							readings = SendToDevice(devices[i], compactCommands);
						}
						else if (devices[i].Port == 2)
						{
							readings = SendToDevice(devices[i], extendedCommands);
						}
						// Revision works as a countdown. A good reply (more than four entries, the
						// first non-empty) sets it to 5, and each failed pass lowers it by one,
						// down to 0. A unit counts as active while Revision is above 0. After a
						// good pass it therefore stays active through four failing passes (4, 3,
						// 2, 1) and drops out when it reaches 0.
						if (readings.Count > 4 && readings[0] != "")
						{
							devices[i].Revision = 5;
						}
						else if (devices[i].Revision > 0)
						{
							devices[i].Revision--;
						}
						// Slots 0 to 4 are filled only when at least five readings came back;
						// slots 5 to 8 each need a reply at their own index. With exactly five
						// replies, values5 to values8 are "".
						values0[i] = ((readings.Count > 4) ? readings[0] : "");
						values1[i] = ((readings.Count > 4) ? readings[1] : "");
						values2[i] = ((readings.Count > 4) ? readings[2] : "");
						values3[i] = ((readings.Count > 4) ? readings[3] : "");
						values4[i] = ((readings.Count > 4) ? readings[4] : "");
						values5[i] = ((readings.Count > 5) ? readings[5] : "");
						values6[i] = ((readings.Count > 6) ? readings[6] : "");
						values7[i] = ((readings.Count > 7) ? readings[7] : "");
						values8[i] = ((readings.Count > 8) ? readings[8] : "");
						if (stopRequested)
						{
							throw new Exception(StringTable.Lookup(102482));
						}
					}
					// holdUpload stays true while the parsers and the totals rewrite device
					// fields. It is cleared again once the alert modes are set.
					holdUpload = true;
					for (int i = 0; i < devices.Count; i++)
					{
						// Captured before parsing so that a Category change made by the parsers
						// can be detected below.
						string previousCategory = devices[i].Category;
						if (stopRequested)
						{
							throw new Exception(StringTable.Lookup(102529));
						}
						if (devices[i].Port == 0)
						{
							// The parsers take value slots in the order 2, 0, 1, 4, 5 (plus 6 and
							// 7 for extended), not in slot order. Slot 3 goes separately to the
							// flag or status helper. Reordering the command lists above shifts
							// these arguments.
							DeviceDataHelpers.ParseSensorReport(devices[i], values2[i], values0[i], values1[i], values4[i], values5[i]);
							DeviceDataHelpers.ParseFlagBits(devices[i], values3[i]);
						}
						else if (devices[i].Port == 1)
						{
							DeviceDataHelpers.ParseCompactReport(devices[i], values2[i], values0[i], values1[i], values4[i], values5[i]);
							DeviceDataHelpers.BuildStatusSummary(devices[i], values3[i]);
						}
						else if (devices[i].Port == 2)
						{
							DeviceDataHelpers.ParseExtendedReport(devices[i], values2[i], values0[i], values1[i], values4[i], values5[i], values6[i], values7[i]);
							DeviceDataHelpers.BuildFlagSummary(devices[i], values3[i]);
						}
						else if (devices[i].Port == 3)
						{
							// Channels 3 and 4 are never polled, so their value slots are empty
							// unless a SendToDevice call writes to them, yet they still go through
							// the extended parser.
							DeviceDataHelpers.ParseExtendedReport(devices[i], values2[i], values0[i], values1[i], values4[i], values5[i], values6[i], values7[i]);
							DeviceDataHelpers.BuildFlagSummary(devices[i], values3[i]);
						}
						else if (devices[i].Port == 4)
						{
							DeviceDataHelpers.ParseExtendedReport(devices[i], values2[i], values0[i], values1[i], values4[i], values5[i], values6[i], values7[i]);
							DeviceDataHelpers.BuildFlagSummary(devices[i], values3[i]);
						}
						// A new Category longer than three characters is registered in AppSettings
						// and logged; an unchanged or shorter one is not.
						if (previousCategory != devices[i].Category && devices[i].Category.Length > 3)
						{
							AppSettings.RegisterCategory(devices[i].Category);
							Log(StringTable.Lookup(102532) + devices[i].Category);
						}
					}
					// All totals and counters restart at zero here each pass, so they reflect only
					// the current device list.
					reserveSum = default(decimal);
					bufferSum = default(decimal);
					balanceSum = default(decimal);
					subtotalSum = default(decimal);
					rebateSum = default(decimal);
					marginSum = default(decimal);
					carrySum = default(decimal);
					adjustSum = default(decimal);
					primaryModeCount = 0;
					secondaryModeCount = 0;
					pricedCount = 0;
					firstRegionCount = 0;
					secondRegionCount = 0;
					thirdRegionCount = 0;
					activeCount = 0;
					for (int i = 0; i < devices.Count; i++)
					{
						if (devices[i].Revision > 0)
						{
							activeCount++;
						}
						// Channel entries (Ports 3 and 4) are left out of these four sums. They
						// still add to the balance, subtotal, price and grid-power sums below.
						if (devices[i].Port != 3 && devices[i].Port != 4)
						{
							reserveSum += devices[i].UnitPrice - devices[i].Discount;
							bufferSum += devices[i].CalculateBatteryPower();
							marginSum += devices[i].Surplus + devices[i].Deficit;
							carrySum += devices[i].Multiplier + devices[i].Offset;
						}
						balanceSum += devices[i].Total;
						subtotalSum += devices[i].Cost;
						rebateSum += devices[i].Price;
						adjustSum += devices[i].CalculateGridPower();
						if (devices[i].Mode == ResourceStrings.Get(632))
						{
							primaryModeCount++;
						}
						if (devices[i].Mode == ResourceStrings.Get(672))
						{
							secondaryModeCount++;
						}
						if (devices[i].Price != decimal.Zero)
						{
							pricedCount++;
						}
						if (devices[i].Region == ResourceStrings.Get(544))
						{
							firstRegionCount++;
						}
						if (devices[i].Region == ResourceStrings.Get(312))
						{
							secondRegionCount++;
						}
						if (devices[i].Region == ResourceStrings.Get(596))
						{
							thirdRegionCount++;
						}
					}
					// Price is summed over every device but counted only when non-zero, so the
					// division averages over priced units: prices 10, 0 and 20 give 30 / 2 = 15.
					// With no priced unit, rebateSum stays 0 and no division happens.
					if (pricedCount > 0)
					{
						rebateSum /= pricedCount;
					}
					// Every profile receives the same fleet-wide totals.
					for (int i = 0; i < devices.Count; i++)
					{
						devices[i].Reserve = reserveSum;
						devices[i].Buffer = bufferSum;
						devices[i].Balance = balanceSum;
						devices[i].Subtotal = subtotalSum;
						devices[i].Rebate = rebateSum;
						devices[i].Margin = marginSum;
						devices[i].Carry = carrySum;
						devices[i].Adjust = adjustSum;
					}
					// alertMode is 1 when no device is in the primary mode (including an empty
					// list), 0 when some are primary and none secondary, and 2 when both modes
					// appear.
					if (primaryModeCount == 0)
					{
						alertMode = 1;
					}
					else if (secondaryModeCount == 0)
					{
						alertMode = 0;
					}
					else
					{
						alertMode = 2;
					}
					// alertSubMode names the single region present: 2 when only the third region
					// appears (or none), 1 when only the second, 0 when only the first. Any mix of
					// two or more regions gives 3.
					if (firstRegionCount == 0 && secondRegionCount == 0)
					{
						alertSubMode = 2;
					}
					else if (firstRegionCount == 0 && thirdRegionCount == 0)
					{
						alertSubMode = 1;
					}
					else if (secondRegionCount == 0 && thirdRegionCount == 0)
					{
						alertSubMode = 0;
					}
					else
					{
						alertSubMode = 3;
					}
					holdUpload = false;
					// The count message changes only when the active count rose or fell since the
					// previous pass. An unchanged count leaves the earlier message in place.
					if (activeCount > previousActiveCount)
					{
						deviceCountMessage = StringTable.Lookup(102566) + activeCount + StringTable.Lookup(102594);
					}
					else if (activeCount < previousActiveCount)
					{
						deviceCountMessage = StringTable.Lookup(102626) + activeCount + StringTable.Lookup(102672);
					}
					// Marks the end of a completed pass: the time is formatted with a table
					// string, and deviceColumnsFilled is cleared.
					lastScanTime = DateTime.Now.ToString(StringTable.Lookup(102693));
					deviceColumnsFilled = false;
					// Pauses about 500 ms between passes, split into 100 ms steps so a stop
					// request is seen within one step.
					for (int i = 0; i < 5; i++)
					{
						if (stopRequested)
						{
							throw new Exception(StringTable.Lookup(102701));
						}
						Thread.Sleep(100);
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions whose message starts with this table text end the scan quietly. Any
				// other exception is logged, sets lastError and starts WaitAndRestartScan on a new
				// thread, which begins before isScanning is cleared below.
				if (!ex.Message.StartsWith(StringTable.Lookup(102718)))
				{
					WriteLog(StringTable.Lookup(102751) + ex.Message, true);
					lastError = StringTable.Lookup(102764);
					new Thread(WaitAndRestartScan).Start();
				}
			}
			Log(StringTable.Lookup(102799));
			isScanning = false;
		}

		/// <summary>
		/// Waits about one second in 100 ms steps and returns early if a stop is requested. It then
		/// starts RunMeasurementCycle on a new thread, but only if isMeasuring is false.
		/// </summary>
		private void WaitAndRestartMeasurement()
		{
			for (int i = 0; i < 10; i++)
			{
				if (stopRequested)
				{
					return;
				}
				Thread.Sleep(100);
			}
			if (!isMeasuring)
			{
				WriteLog(StringTable.Lookup(106749), true);
				new Thread(RunMeasurementCycle).Start();
			}
		}

		/// <summary>
		/// Maps a numeric status to display text by kind. Kinds 0 and 8 each pick one of two texts
		/// by whether the value is zero, and kind 7 covers values 0 to 6. Any other kind returns
		/// the number itself, so (42, 3) gives "42".
		/// </summary>
		private string GetStatusLabel(int value, int kind)
		{
			if (kind == 0 && value == 0)
			{
				return StringTable.Lookup(149764);
			}
			if (kind == 0 && value != 0)
			{
				return StringTable.Lookup(149803);
			}
			if (kind == 7)
			{
				switch (value)
				{
				case 0:
					return ResourceStrings.Get(10792);
				case 1:
					return ResourceStrings.Get(10796);
				case 2:
					return ResourceStrings.Get(10800);
				case 3:
					return ResourceStrings.Get(10804);
				case 4:
					return ResourceStrings.Get(10808);
				case 5:
					return ResourceStrings.Get(10812);
				case 6:
					return ResourceStrings.Get(10816);
				}
				// Kind 7 values outside 0 to 6 give an empty string rather than the number.
				return "";
			}
			if (kind == 8 && value == 0)
			{
				return StringTable.Lookup(149837);
			}
			if (kind == 8 && value != 0)
			{
				return StringTable.Lookup(149874);
			}
			return Convert.ToString(value);
		}
	}
}
