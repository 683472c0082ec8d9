/*
 * Static helpers that add and check a 16-bit CRC on ASCII command text, convert between hex
 * strings and bytes, and turn device replies into DeviceProfile and RaceEntry fields. Text replies
 * are split on spaces, commas, '\r' or '\n' and read by fixed position, and ParseDecimal turns
 * unreadable values into zero. Most text parsers wrap each reply in its own try block, so a short
 * or malformed reply leaves the fields set before the failure and does not stop the next reply.
 * Binary parsers call HexToBytes on the packet minus its first character and move an offset
 * through count-prefixed blocks of big-endian 16-bit values. Almost every parser first checks
 * ResourceStrings.IsSet with its own number: some run their body only when it returns true, others
 * return early when it does. The hardware-ID methods read WMI values, cut them to a set length and
 * hex-encode them, and InitializeSessionKey builds on GetDeviceId to set AppSettings.fu.
 */
using Configuration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Text;
using Hardware;
using Racing;
using Utilities;

namespace DeviceProtocol
{
	/// <summary>
	/// Holds no instance state. Only the two flag-name tables and the two WMI strings filled by the
	/// static constructor are shared between calls.
	/// </summary>
	public static class DeviceDataHelpers
	{
		/// <summary>
		/// Read by BuildFlagSummary and BuildStatusSummary, where a '1' at text index i selects
		/// entry i - 5. Each entry is read as a one-character prefix, a two-character suffix and
		/// the display text from index 3, so every entry needs at least three characters.
		/// </summary>
		private static string[] compactFlagNames;

		/// <summary>
		/// Read by ParseFlagBits, where a '1' at position i selects entry i - 1. Entries use the
		/// same prefix, suffix and text layout as compactFlagNames.
		/// </summary>
		private static string[] flagNames;

		/// <summary>
		/// First part of the WMI object path that ReadWmiProperty builds.
		/// </summary>
		private static string wmiObjectPrefix;

		/// <summary>
		/// Name of the WMI property whose value ReadWmiProperty returns.
		/// </summary>
		private static string wmiPropertyName;

		/// <summary>
		/// Runs once before the first use of the class. When ResourceStrings.IsSet(608) is true,
		/// all four static fields stay null.
		/// </summary>
		static DeviceDataHelpers()
		{
			if (ResourceStrings.IsSet(608)) {
				return;
			}
			// 18 entries, indexed from bit position 5 of the cleaned flag text.
			compactFlagNames = new string[]{
				ResourceStrings.bdu(18236),
				ResourceStrings.bdu(18240),
				ResourceStrings.bdu(18244),
				ResourceStrings.bdu(18248),
				ResourceStrings.bdu(18252),
				ResourceStrings.bdu(18256),
				ResourceStrings.bdu(18260),
				ResourceStrings.bdu(18264),
				ResourceStrings.bdu(18268),
				ResourceStrings.bdu(18272),
				ResourceStrings.bdu(18276),
				ResourceStrings.bdu(18280),
				ResourceStrings.bdu(18284),
				ResourceStrings.bdu(18288),
				ResourceStrings.bdu(18292),
				ResourceStrings.bdu(18296),
				ResourceStrings.bdu(18300),
				ResourceStrings.bdu(18304)
			};
			// 36 entries. Several resource ids are shared with compactFlagNames, and two adjacent
			// entries use the same id, so both bit positions produce the same text.
			flagNames = new string[]{
				ResourceStrings.bdu(18308),
				ResourceStrings.bdu(18236),
				ResourceStrings.bdu(18312),
				ResourceStrings.bdu(18316),
				ResourceStrings.bdu(18320),
				ResourceStrings.bdu(18240),
				ResourceStrings.bdu(18324),
				ResourceStrings.bdu(18328),
				ResourceStrings.bdu(18332),
				ResourceStrings.bdu(18248),
				ResourceStrings.bdu(18252),
				ResourceStrings.bdu(18256),
				ResourceStrings.bdu(18260),
				ResourceStrings.bdu(18336),
				ResourceStrings.bdu(18264),
				ResourceStrings.bdu(18340),
				ResourceStrings.bdu(18268),
				ResourceStrings.bdu(18272),
				ResourceStrings.bdu(18276),
				ResourceStrings.bdu(18344),
				ResourceStrings.bdu(18348),
				ResourceStrings.bdu(18352),
				ResourceStrings.bdu(18304),
				ResourceStrings.bdu(18356),
				ResourceStrings.bdu(18360),
				ResourceStrings.bdu(18364),
				ResourceStrings.bdu(18368),
				ResourceStrings.bdu(18372),
				ResourceStrings.bdu(18376),
				ResourceStrings.bdu(18380),
				ResourceStrings.bdu(18384),
				ResourceStrings.bdu(18388),
				ResourceStrings.bdu(18388),
				ResourceStrings.bdu(18392),
				ResourceStrings.bdu(18396),
				ResourceStrings.bdu(18400)
			};
			// Both strings are joined with the drive argument in ReadWmiProperty.
			wmiObjectPrefix = ResourceStrings.bdu(18404);
			wmiPropertyName = ResourceStrings.bdu(18408);
		}

		/// <summary>
		/// Expects the frame layout written by FrameWithChecksum: ASCII text, the CRC high byte,
		/// the CRC low byte, then one trailing byte. It recomputes ComputeCrc16 over the text part
		/// and returns that text only if both stored CRC bytes match. Otherwise, or when there are
		/// fewer than 4 bytes, it returns an empty string. Example: FrameWithChecksum("AB") gives 5
		/// bytes, so payload holds bytes 0–1 and bytes 2 and 3 are compared with the CRC.
		/// </summary>
		public static string ExtractChecksummedText(byte[] data)
		{
			byte[] payload = null;
			if (!ResourceStrings.IsSet(524)) {
				if (data.Length < 4) {
					return "";
				}
				// Leaves out the last three bytes: the two CRC bytes and the terminator.
				payload = new byte[data.Length - 3];
			}
			int i = 0;
			while (i < payload.Length)
			{
				payload[i] = data[i];
				i++;
			}
			ushort crc = ComputeCrc16(payload);
			byte high = (byte)(crc >> 8 & byte.MaxValue);
			byte low = (byte)(crc & byte.MaxValue);
			// The high byte comes first, in the same order that FrameWithChecksum and
			// AppendChecksumChars write them.
			if (data[data.Length - 3] != high || data[data.Length - 2] != low)
			{
				return "";
			}
			// Decodes the same range that went into the CRC, so the returned text is exactly what
			// was checked.
			return Encoding.ASCII.GetString(data, 0, data.Length - 3);
		}

		/// <summary>
		/// Runs the WMI query from bdu(18000) and keeps the first non-empty value of property
		/// bdu(18004). Any exception, or an empty result, falls back to bdu(18008). The value is
		/// cut to 10 characters, its ASCII bytes are hex-encoded by BytesToHexString, and every
		/// bdu(11212) that BytesToHexString placed between pairs is removed. Example: a
		/// 16-character value is cut to 10 and yields 20 hex digits.
		/// </summary>
		public static string GetSystemIdHex()
		{
			string text = "";
			try
			{
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceStrings.bdu(18000));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (ManagementObject managementObject in managementObjectCollection)
				{
					// Later objects are still enumerated, but only the first non-empty value is
					// kept.
					if (text == "")
					{
						text = ToStringOrEmpty(managementObject.Properties[ResourceStrings.bdu(18004)].Value);
					}
				}
				managementObjectCollection.Dispose();
				managementObjectCollection = null;
				managementObjectSearcher.Dispose();
				managementObjectSearcher = null;
				// Trimming happens after the loop, so a value of only whitespace ends up empty and
				// triggers the fallback below.
				text = text.Trim();
			}
			catch (Exception)
			{
			}
			if (text == "")
			{
				text = ResourceStrings.bdu(18008);
			}
			if (text.Length > 10)
			{
				text = text.Substring(0, 10);
			}
			return BytesToHexString(Encoding.ASCII.GetBytes(text)).Replace(ResourceStrings.bdu(11212), "");
		}

		/// <summary>
		/// Builds the object path from wmiObjectPrefix, the drive text and two resource fragments,
		/// then calls Get to load the object before reading wmiPropertyName. Exceptions, for
		/// example for an unknown drive, reach the caller; GetDeviceId catches them.
		/// </summary>
		public static string ReadWmiProperty(string drive)
		{
			ManagementObject managementObject = new ManagementObject(wmiObjectPrefix + ResourceStrings.bdu(18012) + drive + ResourceStrings.bdu(18016));
			managementObject.Get();
			string value = managementObject[wmiPropertyName].ToString();
			managementObject.Dispose();
			return value;
		}

		/// <summary>
		/// When IsSet(528) is false, the bytes are XORed with AppSettings.hc, the last byte is
		/// dropped and the rest is returned as ASCII. sum starts at 38 minus the last byte minus 4,
		/// in byte arithmetic, and grows by each of the first 13 bytes after they are XORed. From
		/// index 13 on, a byte is left as it is, without moving keyIndex, whenever sum has reached
		/// zero. Example: a last byte of 30 gives a start of 4, and unmasked first bytes summing to
		/// 252 mod 256 bring sum to 0.
		/// </summary>
		public static string UnmaskHexPayload(string hex)
		{
			byte sum = 0;
			byte[] array = null;
			int keyIndex = 0;
			byte stopValue = 0;
			int j = 0;
			bool resumed = ResourceStrings.IsSet(528);
			if (!resumed) {
				sum = 38;
				array = HexToBytes(hex);
				sum -= array[array.Length - 1];
				sum -= 4;
			}
			for (; resumed || j < array.Length; j++)
			{
				if (!resumed) {
					if (j >= 13 && sum == stopValue) {
						continue;
					}
					array[j] ^= AppSettings.hc[keyIndex];
				}
				resumed = false;
				// keyIndex goes back to 0 while it is below AppSettings.hb.Length, and also once
				// it reaches AppSettings.hc.Length. Either check can reset it.
				keyIndex++;
				if (keyIndex < AppSettings.hb.Length) {
					keyIndex = 0;
				}
				if (keyIndex >= AppSettings.hc.Length) {
					keyIndex = 0;
				}
				// Only the first 13 bytes count toward sum, and they are added after their XOR, so
				// sum tracks the unmasked values.
				if (j < 13) {
					sum += array[j];
				}
			}
			return Encoding.ASCII.GetString(array, 0, array.Length - 1);
		}

		/// <summary>
		/// Searches the '\r'-separated lines for those that start with the index text followed by
		/// bdu(11204). Each match is split on spaces and written over the same entry, so the last
		/// matching line wins. Any exception, such as a line with fewer than 13 fields, ends the
		/// whole parse and keeps whatever was already assigned.
		/// </summary>
		public static void ParseIndexedReading(RaceEntry entry, string text, int index)
		{
			if (ResourceStrings.IsSet(532)) {
				return;
			}
			try {
				string[] lines = text.Split(new char[]{'\r'});
				for (int i = 0; i < lines.Length; i++)
				{
					if (lines[i].StartsWith(index.ToString() + ResourceStrings.bdu(11212)))
					{
						string[] fields = lines[i].Split(new char[]{' '});
						// Position is 0 only when field 1 equals bdu(11004) exactly. That same
						// field is still parsed into Metric01 below.
						if (fields[1] == ResourceStrings.bdu(11004)) {
							entry.Position = 0;
						} else {
							entry.Position = 1;
						}
						// Values arrive in thousandths. Example: "12345" becomes 12.345. Metric11
						// in field 12 is stored unscaled.
						entry.Metric01 = ParseDecimal(fields[1]) / 1000m;
						entry.Metric02 = ParseDecimal(fields[2]) / 1000m;
						entry.Metric03 = ParseDecimal(fields[3]) / 1000m;
						entry.Metric09 = ParseDecimal(fields[4]) / 1000m;
						entry.Metric10 = ParseDecimal(fields[5]) / 1000m;
						entry.Metric07 = ParseDecimal(fields[6]) / 1000m;
						entry.Metric08 = ParseDecimal(fields[7]) / 1000m;
						entry.Metric11 = ParseDecimal(fields[12]);
					}
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Returns early when IsSet(536) is true or the text is null or empty. It removes
		/// bdu(13452) and replaces bdu(11280) with bdu(11212) six times, so each pass works on the
		/// text the previous pass produced. It then splits on '\n' and looks for the first line
		/// from index 36 to 47 that contains bdu(18020). The text after that line's first ':'
		/// becomes Metric04, unscaled. With fewer than 37 lines, the indexer throws and nothing is
		/// set.
		/// </summary>
		public static void ParseLimitLine(RaceEntry entry, string text)
		{
			if (ResourceStrings.IsSet(536)) {
				return;
			}
			if (text == null || text == "") {
				return;
			}
			try {
				string[] lines = text.Replace(ResourceStrings.bdu(13452), "").Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Split(new char[]{'\n'});
				for (int i = 36; i < 48; i++)
				{
					if (lines[i].Contains(ResourceStrings.bdu(18020))) {
						entry.Metric04 = ParseDecimal(lines[i].Split(new char[]{':'})[1]);
						break;
					}
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Appends the two CRC bytes as chars, high then low, each from 0 to 255. Example: CRC
		/// 0x1234 appends (char)0x12 and (char)0x34.
		/// </summary>
		public static string AppendChecksumChars(string text)
		{
			ushort crc = ComputeCrc16(Encoding.ASCII.GetBytes(text));
			int high = crc >> 8 & byte.MaxValue;
			int low = crc & byte.MaxValue;
			return text + ((char)high).ToString() + ((char)low).ToString();
		}

		/// <summary>
		/// Frame is the ASCII text, CRC high byte, CRC low byte and 13, so its length is text
		/// length + 3, which is what ExtractChecksummedText expects. ComputeCrc16 never returns a
		/// byte equal to 13, so neither CRC byte can look like the trailing 13.
		/// </summary>
		public static byte[] FrameWithChecksum(string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			ushort crc = ComputeCrc16(bytes);
			byte high = (byte)(crc >> 8 & byte.MaxValue);
			byte low = (byte)(crc & byte.MaxValue);
			List<byte> frame = new List<byte>();
			frame.AddRange(bytes);
			frame.Add(high);
			frame.Add(low);
			frame.Add(13);
			return frame.ToArray();
		}

		/// <summary>
		/// Formats with bdu(552), then inserts bdu(10568) after the first two characters. A
		/// formatted result shorter than two characters makes Substring throw.
		/// </summary>
		public static string FormatWithSeparator(int value)
		{
			string text = value.ToString(ResourceStrings.bdu(552));
			return text.Substring(0, 2) + ResourceStrings.bdu(10568) + text.Substring(2);
		}

		/// <summary>
		/// Returns 0 for null, and for any value Convert.ToInt64 rejects, including overflow.
		/// </summary>
		public static long ToInt64Safe(object value)
		{
			if (value == null) {
				return 0L;
			}
			long result = 0L;
			try {
				result = Convert.ToInt64(value);
			} catch (Exception) {
			}
			return result;
		}

		/// <summary>
		/// Removes every bdu(11212), then parses two characters at a time. An odd trailing
		/// character is ignored because the loop stops at Length - 1. Example: "ABC" gives the
		/// single byte 0xAB. A non-hex pair makes byte.Parse throw to the caller. Empty text gives
		/// an empty array.
		/// </summary>
		public static byte[] HexToBytes(string hex)
		{
			List<byte> list = new List<byte>();
			string text = hex.Replace(ResourceStrings.bdu(11212), "");
			for (int i = 0; i < text.Length - 1; i += 2)
			{
				list.Add(byte.Parse(text.Substring(i, 2), NumberStyles.HexNumber));
			}
			return list.ToArray();
		}

		/// <summary>
		/// BitConverter.ToString gives upper-case pairs joined by '-' (for example "41-42"), and
		/// every bdu(11004) is then replaced by bdu(11212).
		/// </summary>
		public static string BytesToHexString(byte[] data)
		{
			return BitConverter.ToString(data).Replace(ResourceStrings.bdu(11004), ResourceStrings.bdu(11212));
		}

		/// <summary>
		/// Does its work only when IsSet(540) is true. Summary, model, mode, status and region
		/// replies each have their own try block and are skipped when they contain bdu(13896). The
		/// summary has two layouts. The short one has fewer than 15 fields, a five-character field
		/// 1 and bdu(13360) in field 4. The full one reads fields 0 to 20 by position and builds
		/// Title from single characters.
		/// </summary>
		public static void ParseSensorReport(DeviceProfile profile, string summary, string model, string mode, string status, string regionData)
		{
			if (ResourceStrings.IsSet(540)) {
				try {
					if (!summary.Contains(ResourceStrings.bdu(13896)) && summary.Length > 50) {
						string[] fields = summary.Split(new char[]{' '});
						if (fields.Length < 15 && fields[1].Length == 5 && fields[4].Contains(ResourceStrings.bdu(13360))) {
							// Substring(1) drops the first character of field 0 before parsing.
							profile.Surcharge = ParseDecimal(fields[0].Substring(1));
							profile.Quantity = ParseDecimal(fields[1]);
							profile.UnitPrice = ParseDecimal(fields[2]);
							profile.Surplus = ParseDecimal(fields[5]);
							try {
								// Its own try block means a bad field 6 leaves Maximum unchanged
								// and still lets Title be set. A leading bdu(11004) negates the
								// parsed value, for example 5 becomes -5.
								profile.Maximum = ParseDecimal(fields[6].Substring(1));
								if (fields[6].StartsWith(ResourceStrings.bdu(11004))) {
									profile.Maximum *= decimal.MinusOne;
								}
							} catch (Exception) {
							}
							profile.Title = ResourceStrings.bdu(18024);
						} else {
							profile.Basis = ParseDecimal(fields[0].Substring(1));
							profile.Base = ParseDecimal(fields[1]);
							profile.Tax = ParseDecimal(fields[2]);
							profile.Fee = ParseDecimal(fields[3]);
							profile.Total = ParseDecimal(fields[4]);
							profile.Cost = ParseDecimal(fields[5]);
							profile.Price = ParseDecimal(fields[6]);
							profile.Minimum = ParseDecimal(fields[7]);
							profile.Quantity = ParseDecimal(fields[8]);
							profile.UnitPrice = ParseDecimal(fields[9]);
							profile.Discount = ParseDecimal(fields[10]);
							try {
								profile.Maximum = ParseDecimal(fields[11]);
							} catch (Exception) {
							}
							profile.Multiplier = ParseDecimal(fields[12]);
							profile.Surcharge = ParseDecimal(fields[13]);
							profile.Rate = ParseDecimal(fields[14]);
							profile.DischargeCurrent = ParseDecimal(fields[15]);
							// Title briefly holds raw field 16 so its characters can be tested
							// below. It is then replaced by the composed text. If the raw field is
							// too short for one of the Substring calls, the exception leaves the
							// raw field in Title.
							profile.Title = fields[16];
							profile.Surplus = ParseDecimal(fields[19]);
							profile.Label = fields[20].Substring(0, 3);
							string text = "";
							// The composed title takes one piece from Label character 1, one from
							// Title character 3, one from Title character 5 or characters 6–7, and
							// an optional last piece when Title character 5 and Label character 0
							// both equal bdu(312).
							if (profile.Label.Substring(1, 1) == ResourceStrings.bdu(312)) {
								text = ResourceStrings.bdu(18028);
							} else {
								text = ResourceStrings.bdu(18032);
							}
							if (profile.Title.Substring(3, 1) == ResourceStrings.bdu(312)) {
								text += ResourceStrings.bdu(18028);
							} else {
								text += ResourceStrings.bdu(18032);
							}
							if (profile.Title.Substring(5, 1) == ResourceStrings.bdu(544)) {
								text += ResourceStrings.bdu(18036);
							} else if (profile.Title.Substring(6, 2) == ResourceStrings.bdu(12044)) {
								text += ResourceStrings.bdu(12660);
							} else if (profile.Title.Substring(6, 2) == ResourceStrings.bdu(13496)) {
								text += ResourceStrings.bdu(18040);
							} else if (profile.Title.Substring(6, 2) == ResourceStrings.bdu(13652)) {
								text += ResourceStrings.bdu(18044);
							} else if (profile.Title.Substring(6, 2) == ResourceStrings.bdu(13652)) {
								text += ResourceStrings.bdu(13276);
							}
							if (profile.Title.Substring(5, 1) == ResourceStrings.bdu(312) && profile.Label.Substring(0, 1) == ResourceStrings.bdu(312)) {
								text += ResourceStrings.bdu(18048);
							}
							profile.Title = text;
						}
					}
				} catch (Exception) {
				}
				try {
					// The trimmed model reply must pass the 6 < length < 20 check, and
					// Substring(1, 14) also needs at least 15 characters. A shorter reply throws
					// and leaves Category unchanged.
					string text2 = model.Trim();
					if (!text2.Contains(ResourceStrings.bdu(13896)) && text2.Length > 6 && text2.Length < 20) {
						string text3 = text2.Substring(1, 14);
						// For the two model ids, Category gets a device suffix. With a HID device,
						// the suffix is the second '&' part of the third '#' segment of its path.
						// Example: "a#b#c&d&e" gives "d". Without a HID device, profile.Path is
						// used.
						if (text3 == ResourceStrings.bdu(13900) || text3 == ResourceStrings.bdu(13904)) {
							if (profile.hidDevice != null) {
								try {
									string[] pathParts = profile.hidDevice.DevicePath.Split(new char[]{'#'})[2].Split(new char[]{'&'});
									profile.Category = text3 + ResourceStrings.bdu(11004) + pathParts[1];
								} catch (Exception) {
								}
							} else {
								profile.Category = text3 + ResourceStrings.bdu(11004) + profile.Path;
							}
						} else {
							profile.Category = text3;
						}
					}
				} catch (Exception) {
				}
				try {
					// A mode reply shorter than 4 characters gives Mode its second character. A
					// reply of 0 or 1 character throws and is ignored.
					if (!mode.Contains(ResourceStrings.bdu(13896)) && mode.Length < 4) {
						profile.Mode = mode.Substring(1, 1);
					}
				} catch (Exception) {
				}
				try {
					// Combined with the inner checks, only replies without bdu(13896) are parsed.
					// Those of 51–100 characters read four fields, with Threshold from field 2 and
					// Deficit from field 3. Those of 11–50 characters read three fields, with
					// Deficit from field 2.
					if (status.Contains(ResourceStrings.bdu(13896)) || status.Length <= 100) {
						if (!status.Contains(ResourceStrings.bdu(13896)) && status.Length > 50) {
							string[] array3 = status.Split(new char[]{' '});
							profile.Offset = ParseDecimal(array3[0].Substring(1));
							profile.Credit = ParseDecimal(array3[1]);
							profile.Deficit = ParseDecimal(array3[3]);
							profile.Threshold = ParseDecimal(array3[2]);
						} else if (!status.Contains(ResourceStrings.bdu(13896)) && status.Length > 10) {
							string[] array4 = status.Split(new char[]{' '});
							profile.Offset = ParseDecimal(array4[0].Substring(1));
							profile.Credit = ParseDecimal(array4[1]);
							profile.Deficit = ParseDecimal(array4[2]);
						}
					}
				} catch (Exception) {
				}
				try {
					// Region and Code come from space-separated fields 16 and 17, so the reply
					// needs at least 18 fields.
					if (!regionData.Contains(ResourceStrings.bdu(13896)) && regionData.Length > 50) {
						string[] array5 = regionData.Split(new char[]{' '});
						profile.Region = ToStringOrEmpty(array5[16]);
						profile.Code = ToStringOrEmpty(array5[17]);
					}
				} catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Values 1 to 4 have their own names. Every other value, including 0 and negatives,
		/// returns bdu(18068), the same fallback that GetModeName uses.
		/// </summary>
		public static string GetStatusName(int value)
		{
			if (value == 1) {
				return ResourceStrings.bdu(18052);
			}
			if (value == 2) {
				return ResourceStrings.bdu(18056);
			}
			if (value == 3) {
				return ResourceStrings.bdu(18060);
			}
			if (value == 4) {
				return ResourceStrings.bdu(18064);
			}
			return ResourceStrings.bdu(18068);
		}

		/// <summary>
		/// Returns 0 for null and for any value Convert.ToInt32 rejects, including values outside
		/// the int range.
		/// </summary>
		public static int ToInt32Safe(object value)
		{
			if (value == null) {
				return 0;
			}
			int result = 0;
			try {
				result = Convert.ToInt32(value);
			} catch (Exception) {
			}
			return result;
		}

		/// <summary>
		/// Runs only when IsSet(544) is true and the flag text is 20–50 characters without
		/// bdu(13896). After removing bdu(276), each '1' from index 5 on selects compactFlagNames[i
		/// - 5]. The entry's suffix decides whether only its text plus bdu(18080) is appended, or
		/// its text with prefix and suffix. flag is never set here, so a bdu(18008) prefix always
		/// becomes bdu(10336). Note is replaced even when no bit is set.
		/// </summary>
		public static void BuildFlagSummary(DeviceProfile profile, string flags)
		{
			if (ResourceStrings.IsSet(544)) {
				if (flags.Contains(ResourceStrings.bdu(13896)) || flags.Length > 50 || flags.Length < 20) {
					return;
				}
				try {
					bool flag = false;
					string text = flags.Replace(ResourceStrings.bdu(276), "");
					StringBuilder stringBuilder = new StringBuilder();
					for (int i = 5; i < text.Length; i++) {
						// Bits past the end of compactFlagNames have no name and are skipped.
						if (text[i] == '1' && i - 5 < compactFlagNames.Length) {
							string entry = compactFlagNames[i - 5];
							string prefix = entry.Substring(0, 1);
							string suffix = entry.Substring(1, 2);
							entry = entry.Substring(3);
							if (prefix == ResourceStrings.bdu(18008)) {
								prefix = (flag ? ResourceStrings.bdu(648) : ResourceStrings.bdu(10336));
							}
							// bdu(18072) is treated like bdu(18076), so both suffixes take the
							// short form below.
							if (suffix == ResourceStrings.bdu(18072)) {
								suffix = ResourceStrings.bdu(18076);
							}
							if (suffix == ResourceStrings.bdu(18076)) {
								stringBuilder.Append(entry + ResourceStrings.bdu(18080));
							} else {
								stringBuilder.Append(entry + ResourceStrings.bdu(10536) + prefix + suffix + ResourceStrings.bdu(18084));
							}
						}
					}
					profile.Note = stringBuilder.ToString();
				} catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Returns defaultValue for null and value.ToString() for anything else.
		/// </summary>
		public static string ToStringOrDefault(object value, string defaultValue)
		{
			if (value == null) {
				return defaultValue;
			}
			return value.ToString();
		}

		/// <summary>
		/// Joins name, style and point size, the size formatted with bdu(11288), using resource
		/// separators. A null font throws.
		/// </summary>
		public static string DescribeFont(Font font)
		{
			return font.Name + ResourceStrings.bdu(11212) + font.Style.ToString() + ResourceStrings.bdu(11284) + font.SizeInPoints.ToString(ResourceStrings.bdu(11288)) + ResourceStrings.bdu(11292);
		}

		/// <summary>
		/// XORs only the first 13 bytes with AppSettings.hc, looping back to index 0 when the key
		/// runs out. Later bytes are kept unchanged and, unlike UnmaskHexPayload, the last byte
		/// stays in the result. Example: a 20-byte input has bytes 0–12 XORed and bytes 13–19
		/// copied as they are.
		/// </summary>
		public static string DecodeXorHex(string hex)
		{
			byte[] array = HexToBytes(hex);
			int keyIndex = 0;
			for (int i = 0; i < array.Length; i++)
			{
				if (i >= 13) {
					break;
				}
				array[i] ^= AppSettings.hc[keyIndex];
				keyIndex++;
				if (keyIndex >= AppSettings.hc.Length) {
					keyIndex = 0;
				}
			}
			return Encoding.ASCII.GetString(array);
		}

		/// <summary>
		/// Values 1 to 5 have their own names. Anything else returns the shared fallback
		/// bdu(18068).
		/// </summary>
		public static string GetModeName(int value)
		{
			if (value == 1) {
				return ResourceStrings.bdu(18088);
			}
			if (value == 2) {
				return ResourceStrings.bdu(18092);
			}
			if (value == 3) {
				return ResourceStrings.bdu(18096);
			}
			if (value == 4) {
				return ResourceStrings.bdu(18100);
			}
			if (value == 5) {
				return ResourceStrings.bdu(18104);
			}
			return ResourceStrings.bdu(18068);
		}

		/// <summary>
		/// Writes each character code with format bdu(18108), each followed by bdu(11212), then the
		/// CRC high and low bytes. Only the final low byte has no trailing separator. The CRC is
		/// computed over the ASCII bytes of the text, while the loop formats the UTF-16 char codes.
		/// </summary>
		public static string EncodeHexWithSeparators(string text)
		{
			ushort crc = 0;
			string result = null;
			if (!ResourceStrings.IsSet(548)) {
				crc = ComputeCrc16(Encoding.ASCII.GetBytes(text));
				result = "";
			}
			int i = 0;
			while (i < text.Length) {
				int code = text[i];
				result = result + code.ToString(ResourceStrings.bdu(18108)) + ResourceStrings.bdu(11212);
				i++;
			}
			int high = crc >> 8 & byte.MaxValue;
			int low = crc & byte.MaxValue;
			result = result + high.ToString(ResourceStrings.bdu(18108)) + ResourceStrings.bdu(11212);
			return result + low.ToString(ResourceStrings.bdu(18108));
		}

		public static bool ParseMeasurementLines(RaceEntry entry, string text)
		{
			bool result = false;
			try {
				string[] lines = text.Replace(ResourceStrings.bdu(13452), "").Replace(ResourceStrings.bdu(11212), "").Split(new char[]{'\n'});
				// When there are 22 or more lines, the && stops before lines[13] is read.
				if (lines.Length < 22 && lines[13].Contains(ResourceStrings.bdu(18112))) {
					entry.Metric34 = ParseDecimal(lines[13].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18116), "")) / 1000m;
					entry.Metric35 = ParseDecimal(lines[14].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18116), "")) / 1000m;
					result = true;
				} else {
					entry.Metric21 = ParseDecimal(lines[19].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18120), "")) / 1000m;
					entry.Metric19 = ParseDecimal(lines[17].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18120), "")) / 1000m;
					entry.Metric20 = ParseDecimal(lines[18].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18120), "")) / 1000m;
					entry.Metric27 = ParseDecimal(lines[10].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18124), "")) / 1000m;
					entry.Metric26 = ParseDecimal(lines[11].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18124), "")) / 1000m;
					entry.Metric30 = ParseDecimal(lines[13].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(10352), ""));
					// The second pair of Metric34/Metric35 lines sits at 22–23 when there are
					// fewer than 28 lines, and at 26–27 otherwise.
					if (lines.Length < 28) {
						if (lines[22].Contains(ResourceStrings.bdu(18112))) {
							entry.Metric34 = ParseDecimal(lines[22].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18116), "")) / 1000m;
							entry.Metric35 = ParseDecimal(lines[23].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18116), "")) / 1000m;
						}
					} else if (lines[26].Contains(ResourceStrings.bdu(18112))) {
						entry.Metric34 = ParseDecimal(lines[26].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18116), "")) / 1000m;
						entry.Metric35 = ParseDecimal(lines[27].Split(new char[]{':'})[1].Replace(ResourceStrings.bdu(18116), "")) / 1000m;
					}
				}
			} catch (Exception) {
			}
			return result;
		}

		/// <summary>
		/// Three codes are renamed. Any other code, including null, is returned as given.
		/// </summary>
		public static string MapCodeToName(string code)
		{
			string result = code;
			if (code == ResourceStrings.bdu(544)) {
				result = ResourceStrings.bdu(11524);
			} else if (code == ResourceStrings.bdu(312)) {
				result = ResourceStrings.bdu(13448);
			} else if (code == ResourceStrings.bdu(596)) {
				result = ResourceStrings.bdu(18128);
			}
			return result;
		}

		/// <summary>
		/// Returns null when IsSet(552) is true. Codes 0–4, 11–13 and 15–22 have text. Every other
		/// code, including 5–10 and 14, returns an empty string.
		/// </summary>
		public static string GetCodeDescription(int code)
		{
			if (ResourceStrings.IsSet(552)) {
				return null;
			}
			string text = string.Empty;
			if (code == 0) {
				text = ResourceStrings.bdu(11748);
			} else if (code == 1) {
				text = ResourceStrings.bdu(18132);
			} else if (code == 2) {
				text = ResourceStrings.bdu(18136);
			} else if (code == 3) {
				text = ResourceStrings.bdu(18140);
			} else if (code == 4) {
				text = ResourceStrings.bdu(18144);
			} else if (code == 11) {
				text = ResourceStrings.bdu(18148);
			} else if (code == 12) {
				text = ResourceStrings.bdu(18152);
			} else if (code == 13) {
				text = ResourceStrings.bdu(18156);
			} else if (code == 15) {
				text = ResourceStrings.bdu(18160);
			} else if (code == 16) {
				text = ResourceStrings.bdu(18164);
			} else if (code == 17) {
				text = ResourceStrings.bdu(18168);
			} else if (code == 18) {
				text = ResourceStrings.bdu(18172);
			} else if (code == 19) {
				text = ResourceStrings.bdu(18176);
			} else if (code == 20) {
				text = ResourceStrings.bdu(18180);
			} else if (code == 21) {
				text = ResourceStrings.bdu(18184);
			} else if (code == 22) {
				text = ResourceStrings.bdu(18188);
			}
			return text;
		}

		/// <summary>
		/// Runs only when IsSet(556) is true. Each '\r' line is matched to the first entry whose
		/// 1-based number plus bdu(11212) begins the line, and the break stops the search there.
		/// Example: with 12 entries, a line starting "12" plus the separator matches entry 12 and
		/// not entry 1, because the separator follows the whole number. The inner try skips a bad
		/// line without stopping the others.
		/// </summary>
		public static void ParseChannelArray(RaceEntry[] entries, string text)
		{
			if (!ResourceStrings.IsSet(556)) {
				return;
			}
			try {
				string[] lines = text.Split(new char[]{'\r'});
				for (int i = 0; i < lines.Length; i++)
				{
					for (int j = 0; j < entries.Length; j++)
					{
						if (lines[i].StartsWith((j + 1).ToString() + ResourceStrings.bdu(11212))) {
							try {
								string[] fields = lines[i].Split(new char[]{' '});
								if (fields[1] == ResourceStrings.bdu(11004)) {
									entries[j].Position = 0;
								} else {
									entries[j].Position = 1;
								}
								entries[j].Metric01 = ParseDecimal(fields[1]) / 1000m;
								entries[j].Metric02 = ParseDecimal(fields[2]) / 1000m;
								entries[j].Metric03 = ParseDecimal(fields[3]) / 1000m;
								entries[j].Metric09 = ParseDecimal(fields[4]) / 1000m;
								entries[j].Metric10 = ParseDecimal(fields[5]) / 1000m;
								entries[j].Metric07 = ParseDecimal(fields[6]) / 1000m;
								entries[j].Metric08 = ParseDecimal(fields[7]) / 1000m;
								entries[j].Metric11 = ParseDecimal(fields[12]);
								entries[j].Team = fields[8];
								// Car, Track and Weather have each bdu(18192) replaced by
								// bdu(11004). Team is copied unchanged.
								entries[j].Car = fields[9].Replace(ResourceStrings.bdu(18192), ResourceStrings.bdu(11004));
								entries[j].Track = fields[10].Replace(ResourceStrings.bdu(18192), ResourceStrings.bdu(11004));
								entries[j].Weather = fields[11].Replace(ResourceStrings.bdu(18192), ResourceStrings.bdu(11004));
								break;
							} catch (Exception) {
								break;
							}
						}
					}
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Returns null when IsSet(560) is true. Eight labels are translated, and any other label
		/// comes back unchanged.
		/// </summary>
		public static string MapLabelText(string label)
		{
			if (ResourceStrings.IsSet(560)) {
				return null;
			}
			string text = label;
			if (label == ResourceStrings.bdu(632)) {
				text = ResourceStrings.bdu(10508);
			} else if (label == ResourceStrings.bdu(688)) {
				text = ResourceStrings.bdu(18196);
			} else if (label == ResourceStrings.bdu(700)) {
				text = ResourceStrings.bdu(18200);
			} else if (label == ResourceStrings.bdu(672)) {
				text = ResourceStrings.bdu(10504);
			} else if (label == ResourceStrings.bdu(13396)) {
				text = ResourceStrings.bdu(18204);
			} else if (label == ResourceStrings.bdu(644)) {
				text = ResourceStrings.bdu(18208);
			} else if (label == ResourceStrings.bdu(648)) {
				text = ResourceStrings.bdu(18212);
			} else if (label == ResourceStrings.bdu(640)) {
				text = ResourceStrings.bdu(18216);
			}
			return text;
		}

		/// <summary>
		/// Empty string for null, otherwise value.ToString().
		/// </summary>
		public static string ToStringOrEmpty(object value)
		{
			return ToStringOrDefault(value, "");
		}

		/// <summary>
		/// Tries the WMI property for the drive named by the first character of AppSettings.fr. An
		/// exception, including an empty AppSettings.fr, keeps the fallback. A result shorter than
		/// 3 characters is replaced by GetSystemIdHex, which is already hex. The text is cut to 12
		/// characters and its ASCII bytes are hex-encoded. Example: a 16-character value keeps 12
		/// characters and yields 12 byte pairs.
		/// </summary>
		public static string GetDeviceId(string fallback)
		{
			string text = fallback;
			try {
				text = ReadWmiProperty(AppSettings.fr.Substring(0, 1));
			} catch (Exception) {
			}
			if (text.Length < 3) {
				try {
					text = GetSystemIdHex().Trim();
				} catch (Exception) {
				}
			}
			if (text.Length > 12) {
				text = text.Substring(0, 12);
			}
			return BytesToHexString(Encoding.ASCII.GetBytes(text));
		}

		/// <summary>
		/// Runs only when IsSet(564) is true and the flags are 25–50 characters without bdu(13896).
		/// Bits start at index 1 with no characters removed, and a '1' at position i selects
		/// flagNames[i - 1] for i below flagNames.Length. A '1' at index 2 sets flag before that
		/// bit is handled. From then on, any bdu(18008) prefix becomes bdu(648) instead of
		/// bdu(10336).
		/// </summary>
		public static void ParseFlagBits(DeviceProfile profile, string flags)
		{
			if (ResourceStrings.IsSet(564))
			{
				if (flags.Contains(ResourceStrings.bdu(13896)) || flags.Length > 50 || flags.Length < 25) {
					return;
				}
				try {
					bool flag = false;
					StringBuilder stringBuilder = new StringBuilder();
					for (int i = 1; i < flags.Length; i++) {
						if (flags[i] == '1') {
							if (i == 2) {
								flag = true;
							}
							if (i < flagNames.Length) {
								string entry = flagNames[i - 1];
								string prefix = entry.Substring(0, 1);
								string suffix = entry.Substring(1, 2);
								entry = entry.Substring(3);
								if (prefix == ResourceStrings.bdu(18008)) {
									prefix = (flag ? ResourceStrings.bdu(648) : ResourceStrings.bdu(10336));
								}
								if (suffix == ResourceStrings.bdu(18072)) {
									suffix = ResourceStrings.bdu(18076);
								}
								if (suffix == ResourceStrings.bdu(18076)) {
									stringBuilder.Append(entry + ResourceStrings.bdu(18080));
								} else {
									stringBuilder.Append(entry + ResourceStrings.bdu(10536) + prefix + suffix + ResourceStrings.bdu(18084));
								}
							}
						}
					}
					profile.Note = stringBuilder.ToString();
				} catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Returns early when IsSet(568) is true. Byte 7 gives the number of blocks, capped at 8,
		/// and blocks start at byte 8. Each block holds a cell count, cells, a sensor count, signed
		/// temperatures, signed current, voltage and a capacity tail. All 8 entries are written:
		/// those past the count are zeroed with Position 0, so entries needs at least 8 elements.
		/// There is no try block, so index or division errors reach the caller.
		/// </summary>
		public static void ParseBinaryPacket(RaceEntry[] entries, string packet)
		{
			if (ResourceStrings.IsSet(568)) {
				return;
			}
			byte[] array = HexToBytes(packet.Substring(1));
			int count = array[7];
			if (count > 8) {
				count = 8;
			}
			// Needs 53 bytes per block plus 7 header bytes. Example: 2 blocks need at least 113
			// bytes, otherwise the method throws with bdu(18220).
			if (array.Length < 53 * count + 7) {
				throw new Exception(ResourceStrings.bdu(18220));
			}
			int offset = 8;
			for (int i = 0; i < 8; i++) {
				if (count > i)
				{
					int cellCount = array[offset];
					offset++;
					// The min starts high and the max starts at zero. With a cell count of 0,
					// Metric07 stays 1000 and Metric08 stays 0.
					decimal minCell = 1000m;
					decimal maxCell = 0m;
					for (int j = 0; j < cellCount; j++) {
						// Big-endian 16-bit value in thousandths. Example: 0x0CE4 = 3300 becomes
						// 3.3.
						decimal cell = array[offset] * 256 + array[offset + 1];
						cell /= 1000m;
						if (cell < minCell) {
							minCell = cell;
						}
						if (cell > maxCell) {
							maxCell = cell;
						}
						offset += 2;
					}
					int sensorCount = array[offset];
					offset++;
					decimal minTemp = 1000m;
					decimal maxTemp = -1000m;
					decimal avgTemp = 0m;
					for (int j = 0; j < sensorCount; j++) {
						decimal temp = array[offset] * 256 + array[offset + 1];
						// Turns the unsigned value into a signed one. Example: 0xFFF6 = 65526
						// becomes -10.
						if (temp > 32767m) {
							temp -= 65536m;
						}
						// Tenths of a kelvin to degrees Celsius. Example: 3000 becomes 300.0 -
						// 273.15 = 26.85.
						temp = temp / 10m - 273.15m;
						if (temp < minTemp) {
							minTemp = temp;
						}
						if (temp > maxTemp) {
							maxTemp = temp;
						}
						avgTemp += temp;
						offset += 2;
					}
					// Dividing by a sensor count of 0 throws DivideByZeroException.
					avgTemp /= sensorCount;
					// Signed 16-bit current in tenths, so 0xFFF6 gives -1.0. The voltage that
					// follows is unsigned, in thousandths.
					decimal current = array[offset] * 256 + array[offset + 1];
					if (current > 32767m) {
						current -= 65536m;
					}
					current /= 10m;
					offset += 2;
					decimal voltage = array[offset] * 256 + array[offset + 1];
					voltage /= 1000m;
					offset += 2;
					// The tail format byte sits 2 bytes past the current offset, and the cycle
					// count sits at bytes 5–6 in both layouts.
					byte format = array[offset + 2];
					int cycles = array[offset + 5] * 256 + array[offset + 6];
					decimal remaining = 0m;
					decimal full = 0m;
					// Format 4 stores remaining and full capacity as 24-bit big-endian values at
					// offsets 7–9 and 10–12, and its tail is 13 bytes. Other formats use 16-bit
					// values at offsets 0–1 and 3–4, and their tail is 7 bytes.
					if (format == 4)
					{
						remaining = array[offset + 7] * 65536 + array[offset + 8] * 256 + array[offset + 9];
						remaining /= 1000m;
						full = array[offset + 10] * 65536 + array[offset + 11] * 256 + array[offset + 12];
						full /= 1000m;
						offset += 13;
					}
					else
					{
						remaining = array[offset] * 256 + array[offset + 1];
						remaining /= 1000m;
						full = array[offset + 3] * 256 + array[offset + 4];
						full /= 1000m;
						offset += 7;
					}
					entries[i].Position = 1;
					entries[i].Metric07 = minCell;
					entries[i].Metric08 = maxCell;
					entries[i].Metric09 = minTemp;
					entries[i].Metric10 = maxTemp;
					entries[i].Metric03 = avgTemp;
					entries[i].Metric02 = current;
					entries[i].Metric01 = voltage;
					entries[i].Metric04 = cycles;
					entries[i].Metric05 = remaining;
					entries[i].Metric06 = full;
					// Percentage of remaining to full, for example 1.5 / 3.0 gives 50. A full
					// value of 0 throws.
					entries[i].Metric11 = 100.0m * remaining / full;
				} else
				{
					entries[i].Position = 0;
					entries[i].Metric07 = 0m;
					entries[i].Metric08 = 0m;
					entries[i].Metric09 = 0m;
					entries[i].Metric10 = 0m;
					entries[i].Metric03 = 0m;
					entries[i].Metric02 = 0m;
					entries[i].Metric01 = 0m;
					entries[i].Metric04 = 0m;
					entries[i].Metric05 = 0m;
					entries[i].Metric06 = 0m;
					entries[i].Metric11 = 0m;
				}
			}
		}

		/// <summary>
		/// Two upper-case hex digits for one byte. A single byte has no separators to replace.
		/// </summary>
		public static string ByteToHex(byte data)
		{
			return BytesToHexString(new byte[]{data});
		}

		/// <summary>
		/// Parses with the invariant culture, so '.' is always the decimal point. Returns 0 for
		/// null and for any text that fails to parse, so callers cannot tell a real zero from bad
		/// input.
		/// </summary>
		public static decimal ParseDecimal(string text)
		{
			if (text == null) {
				return decimal.Zero;
			}
			decimal result = 0m;
			try {
				result = Convert.ToDecimal(text, NumberFormatInfo.InvariantInfo);
			} catch (Exception) {
			}
			return result;
		}

		/// <summary>
		/// Runs only when IsSet(572) is true. It parses comma-separated replies, skipping those
		/// that contain bdu(13896) or start with bdu(13908). Several fields are chosen by
		/// profile.Port: ports 2, 3 and 4 read neighbouring columns, and any other port leaves
		/// those properties unchanged. Each reply has its own try block, so one bad reply does not
		/// block the rest.
		/// </summary>
		public static void ParseExtendedReport(DeviceProfile profile, string summary, string modelReply, string mode, string status, string regionData, string powerReply, string spare)
		{
			if (!ResourceStrings.IsSet(572)) {
				return;
			}
			try {
				if (!summary.Contains(ResourceStrings.bdu(13896)) && !summary.StartsWith(ResourceStrings.bdu(13908)) && summary.Length > 50) {
					string[] fields = summary.Split(new char[]{','});
					if (profile.Port == 2) {
						profile.Basis = ParseDecimal(fields[7]) / 10m;
					} else if (profile.Port == 3) {
						profile.Basis = ParseDecimal(fields[8]) / 10m;
					} else if (profile.Port == 4) {
						profile.Basis = ParseDecimal(fields[9]) / 10m;
					}
					profile.Base = ParseDecimal(fields[10]) / 100m;
					if (profile.Port == 2) {
						profile.Tax = ParseDecimal(fields[14]) / 10m;
					} else if (profile.Port == 3) {
						profile.Tax = ParseDecimal(fields[15]) / 10m;
					} else if (profile.Port == 4) {
						profile.Tax = ParseDecimal(fields[16]) / 10m;
					}
					profile.Fee = ParseDecimal(fields[17]) / 100m;
					profile.Quantity = ParseDecimal(fields[4]) / 10m;
					// The sign of field 6 decides the target. A negative value fills
					// DischargeCurrent with its magnitude, for example "-125" gives 12.5. A
					// positive value fills UnitPrice, and zero sets neither.
					decimal num = ParseDecimal(fields[6]) / 10m;
					if (num < 0m) {
						profile.DischargeCurrent = decimal.MinusOne * num;
					}
					if (num > 0m) {
						profile.UnitPrice = num;
					}
					profile.Maximum = ParseDecimal(fields[21]);
					profile.Surcharge = ParseDecimal(fields[0].Substring(5)) / 10m;
					profile.Credit = ParseDecimal(fields[1]) / 10m;
				}
			} catch (Exception) {
			}
			try {
				string text = modelReply.Trim();
				// The 14-character model is taken before the validity checks, so a trimmed reply
				// shorter than 21 characters throws and Category stays unchanged.
				string model = text.Substring(7, 14);
				string suffix = "";
				if (profile.Port == 2) {
					suffix = ResourceStrings.bdu(13912);
				} else if (profile.Port == 3) {
					suffix = ResourceStrings.bdu(18224);
				} else if (profile.Port == 4) {
					suffix = ResourceStrings.bdu(18228);
				}
				if (!modelReply.Contains(ResourceStrings.bdu(13896)) && !modelReply.StartsWith(ResourceStrings.bdu(13908)) && text.Length > 10 && text.Length < 30) {
					if (model == ResourceStrings.bdu(13900) || model == ResourceStrings.bdu(13904)) {
						if (profile.hidDevice != null) {
							try {
								string[] pathParts = profile.hidDevice.DevicePath.Split(new char[]{'#'})[2].Split(new char[]{'&'});
								profile.Category = model + ResourceStrings.bdu(11004) + pathParts[1] + suffix;
							} catch (Exception) {
							}
						} else {
							profile.Category = model + ResourceStrings.bdu(11004) + profile.Path + suffix;
						}
					} else {
						profile.Category = model + suffix;
					}
				}
			} catch (Exception) {
			}
			try {
				if (!mode.Contains(ResourceStrings.bdu(13896)) && !mode.StartsWith(ResourceStrings.bdu(13908)) && mode.Length < 9) {
					// Characters 5–6 of a reply shorter than 9 characters select one of seven Mode
					// values. An unknown code leaves Mode unchanged.
					string modeCode = mode.Substring(5, 2);
					if (modeCode == ResourceStrings.bdu(560)) {
						profile.Mode = ResourceStrings.bdu(688);
					} else if (modeCode == ResourceStrings.bdu(13496)) {
						profile.Mode = ResourceStrings.bdu(700);
					} else if (modeCode == ResourceStrings.bdu(13512)) {
						profile.Mode = ResourceStrings.bdu(13396);
					} else if (modeCode == ResourceStrings.bdu(13528)) {
						profile.Mode = ResourceStrings.bdu(632);
					} else if (modeCode == ResourceStrings.bdu(13544)) {
						profile.Mode = ResourceStrings.bdu(648);
					} else if (modeCode == ResourceStrings.bdu(13560)) {
						profile.Mode = ResourceStrings.bdu(672);
					} else if (modeCode == ResourceStrings.bdu(13576)) {
						profile.Mode = ResourceStrings.bdu(640);
					}
				}
			} catch (Exception) {
			}
			try {
				if (!powerReply.Contains(ResourceStrings.bdu(13896)) && !powerReply.StartsWith(ResourceStrings.bdu(13908)) && powerReply.Length > 50) {
					string[] fields = powerReply.Split(new char[]{','});
					profile.Surplus = ParseDecimal(fields[0].Substring(5));
					profile.Deficit = ParseDecimal(fields[1]);
					profile.Price = ParseDecimal(fields[15]);
					if (profile.Port == 2) {
						profile.Total = ParseDecimal(fields[11]);
					} else if (profile.Port == 3) {
						profile.Total = ParseDecimal(fields[12]);
					} else if (profile.Port == 4) {
						profile.Total = ParseDecimal(fields[13]);
					}
					if (profile.Port == 2) {
						profile.Cost = ParseDecimal(fields[7]);
					} else if (profile.Port == 3) {
						profile.Cost = ParseDecimal(fields[8]);
					} else if (profile.Port == 4) {
						profile.Cost = ParseDecimal(fields[9]);
					}
					// Cost is assigned three times: first from the port column, then from field 10
					// and finally from field 14, which is its end value. Subtotal gets field 10
					// and Balance gets field 14.
					profile.Subtotal = (profile.Cost = ParseDecimal(fields[10]));
					profile.Balance = (profile.Cost = ParseDecimal(fields[14]));
					// flag is set by a match in field 17 or 18, and flag2 by field 21 starting
					// with bdu(312). The third title piece comes from field 19 first, then from
					// the flag combination.
					bool flag = fields[17] == ResourceStrings.bdu(312) || fields[18] == ResourceStrings.bdu(312);
					bool flag2 = fields[21].StartsWith(ResourceStrings.bdu(312));
					string title = ResourceStrings.bdu(18028);
					if (fields[16] == ResourceStrings.bdu(312)) {
						title += ResourceStrings.bdu(18028);
					} else {
						title += ResourceStrings.bdu(18032);
					}
					if (fields[19] == ResourceStrings.bdu(544)) {
						title += ResourceStrings.bdu(18036);
					} else if (flag2 && flag) {
						title += ResourceStrings.bdu(18044);
					} else if (flag2) {
						title += ResourceStrings.bdu(18040);
					} else if (flag) {
						title += ResourceStrings.bdu(12660);
					}
					profile.Title = title;
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Processes each byte as two 4-bit halves, high half first. For each half, the CRC shifts
		/// left 4 bits and XORs the table entry indexed by its old top 4 bits XOR that half. The
		/// start value is 0, so empty data gives 0. When IsSet(576) is true, the loop is skipped
		/// and the result is 0.
		/// </summary>
		public static ushort ComputeCrc16(byte[] data)
		{
			ushort crc = 0;
			if (!ResourceStrings.IsSet(576)) {
				ushort[] table = new ushort[]{0,
					4129,
					8258,
					12387,
					16516,
					20645,
					24774,
					28903,
					33032,
					37161,
					41290,
					45419,
					49548,
					53677,
					57806,
					61935
				};
				for (int i = 0; i < data.Length; i++) {
					byte b = data[i];
					// Top 4 bits of the 16-bit CRC, taken before the shift pushes them out.
					byte top = (byte)(crc >> 8 >> 4);
					crc = (ushort)(crc << 4);
					crc ^= table[top ^ b >> 4];
					top = (byte)(crc >> 8 >> 4);
					crc = (ushort)(crc << 4);
					crc ^= table[top ^ (b & 15)];
				}
			}
			byte low = (byte)(crc & byte.MaxValue);
			byte high = (byte)(crc >> 8);
			// Each result byte equal to 40, 13 or 10 is raised by one. Example: a low byte of 13
			// becomes 14, so neither CRC byte can equal the 13 that FrameWithChecksum appends.
			// Verifiers must use this same function.
			if (low == 40 || low == 13 || low == 10) {
				low += 1;
			}
			if (high == 40 || high == 13 || high == 10) {
				high += 1;
			}
			crc = (ushort)(high << 8);
			crc |= low;
			return crc;
		}

		public static void ParseTableReport(RaceEntry entry, string text)
		{
			if (!ResourceStrings.IsSet(580)) {
				return;
			}
			if (text == null || text == "") {
				return;
			}
			try {
				string[] lines = text.Replace(ResourceStrings.bdu(13452), "").Replace(ResourceStrings.bdu(17880), "").Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Replace(ResourceStrings.bdu(11280), ResourceStrings.bdu(11212)).Split(new char[]{'\n'});
				string[] header = lines[2].Split(new char[]{' '});
				for (int i = 0; i < 15; i++) {
					if (lines.Length > 3 + i) {
						string[] fields = lines[3 + i].Split(new char[]{' '});
						if (fields.Length > 2) {
							entry.SectorTimes[i] = ParseDecimal(fields[0]) / 1000m;
							entry.SectorSpeeds[i] = ParseDecimal(fields[1]) / 1000m;
						}
					}
				}
				entry.Metric05 = ParseDecimal(header[3]) / 1000m;
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Always returns a new profile, never null. Space-separated fields fill it in order until
		/// the first failure, so a short report gives a partly filled profile. Title and Label keep
		/// their raw text, unlike the full layout in ParseSensorReport. Fields 17 and 18 are not
		/// read.
		/// </summary>
		public static DeviceProfile ParseReport(string report)
		{
			DeviceProfile profile = new DeviceProfile();
			try {
				string[] fields = report.Split(new char[]{' '});
				profile.Basis = ParseDecimal(fields[0].Substring(1));
				profile.Base = ParseDecimal(fields[1]);
				profile.Tax = ParseDecimal(fields[2]);
				profile.Fee = ParseDecimal(fields[3]);
				profile.Total = ParseDecimal(fields[4]);
				profile.Cost = ParseDecimal(fields[5]);
				profile.Price = ParseDecimal(fields[6]);
				profile.Minimum = ParseDecimal(fields[7]);
				profile.Quantity = ParseDecimal(fields[8]);
				profile.UnitPrice = ParseDecimal(fields[9]);
				profile.Discount = ParseDecimal(fields[10]);
				profile.Maximum = ParseDecimal(fields[11]);
				profile.Multiplier = ParseDecimal(fields[12]);
				profile.Surcharge = ParseDecimal(fields[13]);
				profile.Rate = ParseDecimal(fields[14]);
				profile.DischargeCurrent = ParseDecimal(fields[15]);
				profile.Title = fields[16];
				profile.Surplus = ParseDecimal(fields[19]);
				profile.Label = fields[20].Substring(0, 3);
			} catch (Exception) {
			}
			return profile;
		}

		/// <summary>
		/// Runs only when IsSet(584) is true. It reads a comma-separated summary with the number
		/// after the first five characters of field 0, and several values divided by 10. Rate and
		/// Threshold both come from field 8. Title is built from fields 21–26 in the same way as
		/// ParseExtendedReport. The model and region replies follow ParseExtendedReport except that
		/// there is no port suffix and the length check runs before Substring.
		/// </summary>
		public static void ParseCompactReport(DeviceProfile profile, string summary, string modelReply, string mode, string status, string regionData)
		{
			if (!ResourceStrings.IsSet(584)) {
				return;
			}
			try {
				if (!summary.Contains(ResourceStrings.bdu(13896)) && summary.Length > 50) {
					string[] fields = summary.Split(new char[]{','});
					profile.Basis = ParseDecimal(fields[0].Substring(5)) / 10m;
					profile.Base = ParseDecimal(fields[1]) / 10m;
					profile.Tax = ParseDecimal(fields[2]) / 10m;
					profile.Fee = ParseDecimal(fields[3]) / 10m;
					profile.Total = ParseDecimal(fields[4]);
					profile.Cost = ParseDecimal(fields[5]);
					profile.Price = ParseDecimal(fields[6]);
					profile.Quantity = ParseDecimal(fields[7]) / 10m;
					profile.Rate = ParseDecimal(fields[8]) / 10m;
					profile.Threshold = ParseDecimal(fields[8]) / 10m;
					profile.DischargeCurrent = ParseDecimal(fields[10]);
					profile.UnitPrice = ParseDecimal(fields[11]);
					profile.Discount = ParseDecimal(fields[12]);
					profile.Maximum = ParseDecimal(fields[13]);
					profile.Surplus = ParseDecimal(fields[16]);
					profile.Deficit = ParseDecimal(fields[17]);
					profile.Surcharge = ParseDecimal(fields[18]) / 10m;
					profile.Credit = ParseDecimal(fields[19]) / 10m;
					bool flag = fields[21] == ResourceStrings.bdu(312) || fields[22] == ResourceStrings.bdu(312);
					bool flag2 = fields[26] == ResourceStrings.bdu(312);
					string title = ResourceStrings.bdu(18028);
					if (fields[23] == ResourceStrings.bdu(312)) {
						title += ResourceStrings.bdu(18028);
					} else {
						title += ResourceStrings.bdu(18032);
					}
					if (fields[24] == ResourceStrings.bdu(544)) {
						title += ResourceStrings.bdu(18036);
					} else if (flag2 && flag) {
						title += ResourceStrings.bdu(18044);
					} else if (flag2) {
						title += ResourceStrings.bdu(18040);
					} else if (flag) {
						title += ResourceStrings.bdu(12660);
					}
					profile.Title = title;
				}
			} catch (Exception) {
			}
			try {
				string text = modelReply.Trim();
				if (!text.Contains(ResourceStrings.bdu(13896)) && text.Length > 10 && text.Length < 30) {
					string model = text.Substring(7, 14);
					if (model == ResourceStrings.bdu(13900) || model == ResourceStrings.bdu(13904)) {
						if (profile.hidDevice != null) {
							try {
								string[] pathParts = profile.hidDevice.DevicePath.Split(new char[]{'#'})[2].Split(new char[]{'&'});
								profile.Category = model + ResourceStrings.bdu(11004) + pathParts[1];
							} catch (Exception) {
							}
						} else {
							profile.Category = model + ResourceStrings.bdu(11004) + profile.Path;
						}
					} else {
						profile.Category = model;
					}
				}
			} catch (Exception) {
			}
			try {
				if (!mode.Contains(ResourceStrings.bdu(13896)) && mode.Length < 9) {
					string modeCode = mode.Substring(5, 2);
					if (modeCode == ResourceStrings.bdu(560)) {
						profile.Mode = ResourceStrings.bdu(688);
					} else if (modeCode == ResourceStrings.bdu(13496)) {
						profile.Mode = ResourceStrings.bdu(700);
					} else if (modeCode == ResourceStrings.bdu(13512)) {
						profile.Mode = ResourceStrings.bdu(13396);
					} else if (modeCode == ResourceStrings.bdu(13528)) {
						profile.Mode = ResourceStrings.bdu(632);
					} else if (modeCode == ResourceStrings.bdu(13544)) {
						profile.Mode = ResourceStrings.bdu(648);
					} else if (modeCode == ResourceStrings.bdu(13560)) {
						profile.Mode = ResourceStrings.bdu(672);
					} else if (modeCode == ResourceStrings.bdu(13576)) {
						profile.Mode = ResourceStrings.bdu(640);
					}
				}
			} catch (Exception) {
			}
			try {
				if (!regionData.Contains(ResourceStrings.bdu(13896)) && regionData.Length > 50) {
					string[] fields = regionData.Split(new char[]{','});
					profile.Region = ToStringOrEmpty(fields[17]);
					profile.Code = ToStringOrEmpty(fields[18]);
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Same WMI lookup and fallback as GetSystemIdHex, but it keeps 12 characters and returns
		/// the BytesToHexString output with its separators. Example: 12 characters give 12 hex
		/// pairs.
		/// </summary>
		public static string GetHardwareId()
		{
			string text = "";
			try
			{
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceStrings.bdu(18000));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (ManagementObject managementObject in managementObjectCollection)
				{
					if (text == "")
					{
						text = ToStringOrEmpty(managementObject.Properties[ResourceStrings.bdu(18004)].Value);
					}
				}
				managementObjectCollection.Dispose();
				managementObjectCollection = null;
				managementObjectSearcher.Dispose();
				managementObjectSearcher = null;
				text = text.Trim();
			}
			catch (Exception)
			{
			}
			if (text == "")
			{
				text = ResourceStrings.bdu(18008);
			}
			if (text.Length > 12)
			{
				text = text.Substring(0, 12);
			}
			return BytesToHexString(Encoding.ASCII.GetBytes(text));
		}

		/// <summary>
		/// Same algorithm as BuildFlagSummary over compactFlagNames, but gated on IsSet(588). flag
		/// also stays false here.
		/// </summary>
		public static void BuildStatusSummary(DeviceProfile profile, string flags)
		{
			if (ResourceStrings.IsSet(588))
			{
				if (flags.Contains(ResourceStrings.bdu(13896)) || flags.Length > 50 || flags.Length < 20) {
					return;
				}
				try {
					bool flag = false;
					string text = flags.Replace(ResourceStrings.bdu(276), "");
					StringBuilder stringBuilder = new StringBuilder();
					for (int i = 5; i < text.Length; i++) {
						if (text[i] == '1' && i - 5 < compactFlagNames.Length) {
							string entry = compactFlagNames[i - 5];
							string prefix = entry.Substring(0, 1);
							string suffix = entry.Substring(1, 2);
							entry = entry.Substring(3);
							if (prefix == ResourceStrings.bdu(18008)) {
								prefix = (flag ? ResourceStrings.bdu(648) : ResourceStrings.bdu(10336));
							}
							if (suffix == ResourceStrings.bdu(18072)) {
								suffix = ResourceStrings.bdu(18076);
							}
							if (suffix == ResourceStrings.bdu(18076)) {
								stringBuilder.Append(entry + ResourceStrings.bdu(18080));
							} else {
								stringBuilder.Append(entry + ResourceStrings.bdu(10536) + prefix + suffix + ResourceStrings.bdu(18084));
							}
						}
					}
					profile.Note = stringBuilder.ToString();
				} catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Ignores its argument and always returns a new two-byte array of zeros.
		/// </summary>
		public static byte[] CreateZeroedPair(byte[] data)
		{
			return new byte[]{0,
				0
			};
		}

		/// <summary>
		/// Four codes map to names shared with GetStatusName values 1, 2 and 4, plus one of its
		/// own. Other codes are returned unchanged.
		/// </summary>
		public static string MapVariantName(string code)
		{
			string result = code;
			if (code == ResourceStrings.bdu(544)) {
				result = ResourceStrings.bdu(18052);
			} else if (code == ResourceStrings.bdu(312)) {
				result = ResourceStrings.bdu(18056);
			} else if (code == ResourceStrings.bdu(596)) {
				result = ResourceStrings.bdu(18232);
			} else if (code == ResourceStrings.bdu(600)) {
				result = ResourceStrings.bdu(18064);
			}
			return result;
		}

		/// <summary>
		/// Returns early when IsSet(592) is true. Reads one block at byte 8 without a block count
		/// or length check. Each cell is also stored in SectorTimes[j], so SectorTimes needs at
		/// least as many slots as there are cells. With five or more sensors, sensor 0 goes to
		/// Metric03 and sensors 1–4 each fill four SectorSpeeds slots, 16 in all. Position is not
		/// changed.
		/// </summary>
		public static void ParseDetailedPacket(RaceEntry entry, string packet)
		{
			if (ResourceStrings.IsSet(592)) {
				return;
			}
			byte[] array = HexToBytes(packet.Substring(1));
			int offset = 8;
			int cellCount = array[offset];
			offset++;
			decimal minCell = 1000m;
			decimal maxCell = 0m;
			for (int j = 0; j < cellCount; j++) {
				decimal cell = array[offset] * 256 + array[offset + 1];
				cell /= 1000m;
				if (cell < minCell) {
					minCell = cell;
				}
				if (cell > maxCell) {
					maxCell = cell;
				}
				entry.SectorTimes[j] = cell;
				offset += 2;
			}
			int sensorCount = array[offset];
			offset++;
			decimal minTemp = 1000m;
			decimal maxTemp = -1000m;
			decimal avgTemp = 0m;
			for (int j = 0; j < sensorCount; j++) {
				decimal temp = array[offset] * 256 + array[offset + 1];
				if (temp > 32767m) {
					temp -= 65536m;
				}
				temp = temp / 10m - 273.15m;
				if (temp < minTemp) {
					minTemp = temp;
				}
				if (temp > maxTemp) {
					maxTemp = temp;
				}
				avgTemp += temp;
				// Metric03 here gets the first sensor's temperature, not the average that
				// ParseBinaryPacket stores.
				if (sensorCount >= 5)
				{
					if (j == 0) {
						entry.Metric03 = temp;
					} else if (j == 1) {
						entry.SectorSpeeds[0] = temp;
						entry.SectorSpeeds[1] = temp;
						entry.SectorSpeeds[2] = temp;
						entry.SectorSpeeds[3] = temp;
					} else if (j == 2) {
						entry.SectorSpeeds[4] = temp;
						entry.SectorSpeeds[5] = temp;
						entry.SectorSpeeds[6] = temp;
						entry.SectorSpeeds[7] = temp;
					} else if (j == 3) {
						entry.SectorSpeeds[8] = temp;
						entry.SectorSpeeds[9] = temp;
						entry.SectorSpeeds[10] = temp;
						entry.SectorSpeeds[11] = temp;
					} else if (j == 4) {
						entry.SectorSpeeds[12] = temp;
						entry.SectorSpeeds[13] = temp;
						entry.SectorSpeeds[14] = temp;
						entry.SectorSpeeds[15] = temp;
					}
				}
				offset += 2;
			}
			avgTemp /= sensorCount;
			decimal current = array[offset] * 256 + array[offset + 1];
			if (current > 32767m) {
				current -= 65536m;
			}
			current /= 10m;
			offset += 2;
			decimal voltage = array[offset] * 256 + array[offset + 1];
			voltage /= 1000m;
			offset += 2;
			byte format = array[offset + 2];
			int cycles = array[offset + 5] * 256 + array[offset + 6];
			decimal remaining = 0m;
			decimal full = 0m;
			if (format == 4)
			{
				remaining = array[offset + 7] * 65536 + array[offset + 8] * 256 + array[offset + 9];
				remaining /= 1000m;
				full = array[offset + 10] * 65536 + array[offset + 11] * 256 + array[offset + 12];
				full /= 1000m;
				offset += 13;
			}
			else
			{
				remaining = array[offset] * 256 + array[offset + 1];
				remaining /= 1000m;
				full = array[offset + 3] * 256 + array[offset + 4];
				full /= 1000m;
				offset += 7;
			}
			entry.Metric07 = minCell;
			entry.Metric08 = maxCell;
			entry.Metric09 = minTemp;
			entry.Metric10 = maxTemp;
			entry.Metric02 = current;
			entry.Metric01 = voltage;
			entry.Metric04 = cycles;
			entry.Metric05 = remaining;
			entry.Metric06 = full;
			entry.Metric11 = 100.0m * remaining / full;
		}

		/// <summary>
		/// Eight bytes in the machine's byte order, as BitConverter.IsLittleEndian reports.
		/// </summary>
		public static byte[] LongToBytes(long value)
		{
			return BitConverter.GetBytes(value);
		}

		/// <summary>
		/// GetDeviceId("") is read, separators are removed and the bytes are parsed. key starts as
		/// those hex digits, and each byte XORed with 49 is appended as hex. Example: 0x41 ^ 0x31
		/// gives "70". AppSettings.fu receives key without its first 2 × array.Length characters.
		/// The return value is the unmodified device id.
		/// </summary>
		public static string InitializeSessionKey()
		{
			string deviceId = null;
			string key = null;
			byte[] array = null;
			if (!ResourceStrings.IsSet(596)) {
				deviceId = GetDeviceId("");
				key = deviceId.Replace(ResourceStrings.bdu(11212), "");
				array = HexToBytes(key);
			}
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= 49;
				key += ByteToHex(array[i]);
				// bdu(11004) follows bytes 5, 9 and 14, which gives groups of 6, 4 and 5 bytes. A
				// 12-byte id from GetDeviceId reaches only the first two.
				if (i == 5 || i == 9 || i == 14) {
					key += ResourceStrings.bdu(11004);
				}
			}
			AppSettings.fu = key.Substring(array.Length + array.Length);
			return deviceId;
		}

		/// <summary>
		/// Unlike its siblings, this runs its body only when IsSet(600) is true. It reads the block
		/// layout of ParseDetailedPacket, storing cells in SectorTimes and sensor temperatures only
		/// when there are exactly five sensors. Current and voltage are skipped, and only the cycle
		/// count and remaining capacity are written.
		/// </summary>
		public static void ParseCompactPacket(RaceEntry entry, string packet)
		{
			if (ResourceStrings.IsSet(600)) {
				byte[] array = HexToBytes(packet.Substring(1));
				int offset = 8;
				int cellCount = array[offset];
				offset++;
				for (int j = 0; j < cellCount; j++) {
					decimal cell = array[offset] * 256 + array[offset + 1];
					cell /= 1000m;
					entry.SectorTimes[j] = cell;
					offset += 2;
				}
				int sensorCount = array[offset];
				offset++;
				for (int j = 0; j < sensorCount; j++) {
					decimal temp = array[offset] * 256 + array[offset + 1];
					if (temp > 32767m) {
						temp -= 65536m;
					}
					temp = temp / 10m - 273.15m;
					if (sensorCount == 5) {
						if (j == 0) {
							entry.Metric03 = temp;
						} else if (j == 1) {
							entry.SectorSpeeds[0] = temp;
							entry.SectorSpeeds[1] = temp;
							entry.SectorSpeeds[2] = temp;
							entry.SectorSpeeds[3] = temp;
						} else if (j == 2) {
							entry.SectorSpeeds[4] = temp;
							entry.SectorSpeeds[5] = temp;
							entry.SectorSpeeds[6] = temp;
							entry.SectorSpeeds[7] = temp;
						} else if (j == 3) {
							entry.SectorSpeeds[8] = temp;
							entry.SectorSpeeds[9] = temp;
							entry.SectorSpeeds[10] = temp;
							entry.SectorSpeeds[11] = temp;
						} else if (j == 4) {
							entry.SectorSpeeds[12] = temp;
							entry.SectorSpeeds[13] = temp;
							entry.SectorSpeeds[14] = temp;
							entry.SectorSpeeds[15] = temp;
						}
					}
					offset += 2;
				}
				// Steps over the 2-byte current and the 2-byte voltage without reading them.
				offset += 2;
				offset += 2;
				byte format = array[offset + 2];
				int cycles = array[offset + 5] * 256 + array[offset + 6];
				decimal remaining = 0m;
				if (format == 4)
				{
					remaining = array[offset + 7] * 65536 + array[offset + 8] * 256 + array[offset + 9];
					remaining /= 1000m;
					offset += 13;
				}
				else
				{
					remaining = array[offset] * 256 + array[offset + 1];
					remaining /= 1000m;
					offset += 7;
				}
				entry.Metric04 = cycles;
				entry.Metric05 = remaining;
			}
		}

		/// <summary>
		/// Returns early when IsSet(604) is true. Bytes 7–14 hold four signed big-endian 16-bit
		/// values. The first two, in thousandths, go to Metric14 and Metric15. The last two, in
		/// tenths, go to Metric12 and Metric13. Example: 0xFF38 = 65336 becomes -200, then -0.2.
		/// </summary>
		public static void ParseRangeValues(RaceEntry entry, string packet)
		{
			if (ResourceStrings.IsSet(604)) {
				return;
			}
			byte[] array = HexToBytes(packet.Substring(1));
			decimal low = array[7] * 256 + array[8];
			if (low > 32767m) {
				low -= 65536m;
			}
			low /= 1000m;
			decimal high = array[9] * 256 + array[10];
			if (high > 32767m) {
				high -= 65536m;
			}
			high /= 1000m;
			decimal lowTemp = array[11] * 256 + array[12];
			if (lowTemp > 32767m) {
				lowTemp -= 65536m;
			}
			lowTemp /= 10m;
			decimal highTemp = array[13] * 256 + array[14];
			if (highTemp > 32767m) {
				highTemp -= 65536m;
			}
			highTemp /= 10m;
			entry.Metric12 = lowTemp;
			entry.Metric13 = highTemp;
			entry.Metric14 = low;
			entry.Metric15 = high;
		}

		/// <summary>
		/// Always runs. The decoded packet must have at least 23 bytes, and an exception reaches
		/// the caller. Bytes 7–22 are written as decimal numbers with no separator, so bytes 65 and
		/// 7 give "657". The result replaces Driver.
		/// </summary>
		public static void ParseSerialField(RaceEntry entry, string packet)
		{
			byte[] array = HexToBytes(packet.Substring(1));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < 16; i++) {
				stringBuilder.Append(array[7 + i]);
			}
			entry.Driver = stringBuilder.ToString();
		}
	}
}
