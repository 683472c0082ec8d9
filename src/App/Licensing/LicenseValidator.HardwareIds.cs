/*
 * Derives machine-bound key strings and gathers hardware identifiers through WMI and network
 * interfaces, caching each one in static fields. BuildMachineKey takes a cached machine id or a
 * hardware value, adds a resource suffix and the optional KeyPrefix, runs it through
 * EncryptToBase64, and turns the first 16 bytes of the result into a dashed key kept in Domain.
 * BuildLicenseKey applies the same formatting to a fixed resource string and, when its flag is
 * set, first refreshes Domain and then stores its own result in Hostname. Each hardware getter is
 * guarded by a boolean field, so its lookup runs once and later calls return the cached value. The
 * file also holds file read and write helpers and RSA key loading and verification, which delegate
 * to LicenseRecord.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Utilities;
namespace App.Licensing
{
	internal partial class LicenseValidator : LicenseProvider
	{
		/// <summary>
		/// Encrypts the UTF-16 bytes of e in CBC mode with the algorithm from ResourceStrings.bdq
		/// and returns Base64. The key and IV are fixed, so the same input always gives the same
		/// output, which keeps the derived keys stable across runs.
		/// </summary>
		internal static string EncryptToBase64(string e)
		{
			byte[] s = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0000000000000000");
			byte[] rgbIV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER00");
			SymmetricAlgorithm symmetricAlgorithm = ResourceStrings.bdq();
			symmetricAlgorithm.Mode = CipherMode.CBC;
			ICryptoTransform transform = symmetricAlgorithm.CreateEncryptor(s, rgbIV);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			byte[] bytes = Encoding.Unicode.GetBytes(e);
			cryptoStream.Write(bytes, 0, bytes.Length);
			// FlushFinalBlock writes the padded last block into memoryStream; without it, ToArray
			// would miss the final block.
			cryptoStream.FlushFinalBlock();
			byte[] inArray = memoryStream.ToArray();
			memoryStream.Close();
			cryptoStream.Close();
			return Convert.ToBase64String(inArray);
		}
		internal static string BuildLicenseKey(bool e)
		{
			if (e)
			{
				// Called only for its side effect of refreshing Domain; its return value is
				// discarded here.
				BuildMachineKey();
			}
			string text = ResourceStrings.bdu(18552);
			// KeyPrefix is applied only when e is true, so the two modes produce different keys
			// from the same resource string.
			if (e && LicenseValidator.KeyPrefix.Length > 0)
			{
				text = LicenseValidator.KeyPrefix + text;
			}
			text = EncryptToBase64(text);
			// The Base64 text is ASCII, so in UTF-16 each character becomes its own byte followed
			// by a zero byte; the first 16 bytes therefore cover the first 8 Base64 characters.
			byte[] bytes = Encoding.Unicode.GetBytes(text);
			text = "";
			for (int i = 0; i < 16; i++)
			{
				text += bytes[i].ToString(ResourceStrings.bdu(18536));
			}
			text = ResourceStrings.bdu(16356) + text + ResourceStrings.bdu(16364);
			// Separators are inserted in ascending order, so each index counts positions in the
			// string that already holds the earlier separators; changing the order would move
			// every later separator.
			text = text.Insert(9, ResourceStrings.bdu(11004));
			text = text.Insert(14, ResourceStrings.bdu(11004));
			text = text.Insert(19, ResourceStrings.bdu(11004));
			text = text.Insert(24, ResourceStrings.bdu(11004));
			if (e)
			{
				LicenseValidator.Hostname = text;
			}
			return text;
		}
		internal static string BuildMachineKey()
		{
			LicenseValidator.Domain = "";
			// A cached id is reused only when it has at least 29 characters; a null or shorter
			// value triggers a hardware lookup.
			if (LicenseValidator.CachedMachineId != null && LicenseValidator.CachedMachineId.Length >= 29)
			{
				LicenseValidator.Domain = LicenseValidator.CachedMachineId;
			}
			else
			{
				// Each later source is tried only when the earlier one throws; an empty string
				// returned without an exception is kept as it is.
				try
				{
					LicenseValidator.Domain = GetBaseboardId();
				}
				catch
				{
					try
					{
						LicenseValidator.Domain = GetPrimaryMacAddress();
					}
					catch
					{
						try
						{
							LicenseValidator.Domain = ReadSerialNumber();
						}
						catch
						{
							LicenseValidator.Domain = "";
						}
					}
				}
			}
			// The suffix is appended even when every lookup produced an empty string, so the key
			// never derives from an empty input.
			LicenseValidator.Domain += ResourceStrings.bdu(18556);
			if (LicenseValidator.KeyPrefix.Length > 0)
			{
				LicenseValidator.Domain = LicenseValidator.KeyPrefix + LicenseValidator.Domain;
			}
			LicenseValidator.Domain = EncryptToBase64(LicenseValidator.Domain);
			byte[] bytes = Encoding.Unicode.GetBytes(LicenseValidator.Domain);
			LicenseValidator.Domain = "";
			for (int i = 0; i < 16; i++)
			{
				LicenseValidator.Domain += bytes[i].ToString(ResourceStrings.bdu(18536));
			}
			LicenseValidator.Domain = ResourceStrings.bdu(16356) + LicenseValidator.Domain + ResourceStrings.bdu(16364);
			LicenseValidator.Domain = LicenseValidator.Domain.Insert(9, ResourceStrings.bdu(11004));
			LicenseValidator.Domain = LicenseValidator.Domain.Insert(14, ResourceStrings.bdu(11004));
			LicenseValidator.Domain = LicenseValidator.Domain.Insert(19, ResourceStrings.bdu(11004));
			LicenseValidator.Domain = LicenseValidator.Domain.Insert(24, ResourceStrings.bdu(11004));
			return LicenseValidator.Domain;
		}
		internal static uint TryWriteToShare(string e, string s, string @as)
		{
			try
			{
				return WriteRemoteFile(@as, e, s);
			}
			catch
			{
			}
			return 0u;
		}
		/// <summary>
		/// Any failure, including a file that cannot be opened, yields an empty string instead of
		/// an exception.
		/// </summary>
		internal static string TryReadFileText(string e, string s)
		{
			try
			{
				return ReadRemoteFile(e, s);
			}
			catch
			{
			}
			return "";
		}
		internal static LicenseRecord LoadRsaKey(string e, int s)
		{
			LicenseRecord record = new LicenseRecord(s);
			record.FromXmlString(e);
			return record;
		}
		internal static bool VerifyRsaSignature(LicenseRecord e, byte[] s, byte[] @as)
		{
			return e.VerifySignature(s, @as);
		}
		/// <summary>
		/// Read may return fewer bytes than requested, so the loop advances the offset until the
		/// whole file length has been read.
		/// </summary>
		internal static byte[] ReadAllBytesFrom(string e)
		{
			byte[] result;
			using (FileStream fileStream = new FileStream(e, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				int num2 = 0;
				int num3 = (int)fileStream.Length;
				result = new byte[num3];
				while (num3 > 0)
				{
					int num4 = fileStream.Read(result, num2, num3);
					num2 += num4;
					num3 -= num4;
				}
			}
			return result;
		}
		/// <summary>
		/// FileMode.Create truncates an existing file before s is written.
		/// </summary>
		public static void WriteAllBytesTo(string e, byte[] s)
		{
			using (FileStream fileStream = new FileStream(e, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				fileStream.Write(s, 0, s.Length);
			}
		}
		private static string ReadRemoteFile(string e, string s)
		{
			// A handle equal to 4294967295 is treated as failure and surfaces as an exception
			// carrying e, which TryReadFileText turns into an empty string. The file contents are
			// decoded as ASCII.
			uint num = CreateFile(e + ResourceStrings.bdu(10568) + s, 2147483648u, 1u, IntPtr.Zero, 3u, 0u, IntPtr.Zero);
			if (num != 4294967295u)
			{
				uint num2 = GetFileSize(num, IntPtr.Zero);
				byte[] array = new byte[num2];
				uint p = 0u;
				ReadFile(num, array, num2, ref p, IntPtr.Zero);
				CloseHandle(num);
				return Encoding.ASCII.GetString(array, 0, array.Length);
			}
			throw new Exception(e);
		}
		private static uint WriteRemoteFile(string e, string s, string @as)
		{
			uint result = 0u;
			byte[] bytes = Encoding.ASCII.GetBytes(e);
			uint num = CreateFile(s + ResourceStrings.bdu(10568) + @as, 1073741824u, 2u, IntPtr.Zero, 2u, 0u, IntPtr.Zero);
			bool flag = WriteFile(num, bytes, (uint)bytes.Length, ref result, IntPtr.Zero);
			// The handle is closed before the result is checked, so it is released whether or not
			// the write succeeded.
			CloseHandle(num);
			if (!flag)
			{
				return 33u;
			}
			return result;
		}
		private static string ReadSerialNumber()
		{
			// Queries through a searcher first; only if that query throws does it fall back to
			// enumerating class instances. The flag is set afterwards in both cases, so a failed
			// lookup is not retried.
			if (!LicenseValidator.hasRegistrationName)
			{
				try
				{
					string text = string.Empty;
					ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceStrings.bdu(18560));
					ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
					foreach (ManagementObject managementObject in managementObjectCollection)
					{
						// Once a non-empty value is found, the remaining items are skipped; items
						// whose property read throws are passed over.
						if (!(text == string.Empty))
						{
							continue;
						}
						try
						{
							text = managementObject[ResourceStrings.bdu(18564)].ToString();
							if (text.Length == 0)
							{
								text = string.Empty;
								continue;
							}
							break;
						}
						catch
						{
							continue;
						}
					}
					LicenseValidator.cachedBiosSerial = text;
				}
				catch
				{
					try
					{
						string text2 = string.Empty;
						ManagementClass managementClass = new ManagementClass(ResourceStrings.bdu(18568));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject item in instances)
						{
							if (!(text2 == string.Empty))
							{
								continue;
							}
							try
							{
								text2 = item.Properties[ResourceStrings.bdu(18564)].Value.ToString();
								if (text2.Length == 0)
								{
									text2 = string.Empty;
									continue;
								}
								break;
							}
							catch
							{
								continue;
							}
						}
						LicenseValidator.cachedBiosSerial = text2;
					}
					catch
					{
					}
				}
				LicenseValidator.hasRegistrationName = true;
			}
			if (LicenseValidator.cachedBiosSerial == string.Empty)
			{
				LicenseValidator.cachedBiosSerial = "";
			}
			return LicenseValidator.cachedBiosSerial;
		}
		private static string GetBaseboardId()
		{
			if (!LicenseValidator.boardLoaded)
			{
				// The flag is set before the query, so a failing WMI call is not repeated and
				// cachedBoardId keeps whatever value it held before.
				LicenseValidator.boardLoaded = true;
				try
				{
					ManagementObjectCollection managementObjectCollection = GetWmiInstances(ResourceStrings.bdu(18572));
					// Each GetFirstPropertyValue call enumerates the collection again, so the
					// three values can come from different instances.
					LicenseValidator.cachedBoardId = GetFirstPropertyValue(managementObjectCollection, ResourceStrings.bdu(18576)) + GetFirstPropertyValue(managementObjectCollection, ResourceStrings.bdu(18580)) + GetFirstPropertyValue(managementObjectCollection, ResourceStrings.bdu(18004));
				}
				catch
				{
				}
				if (LicenseValidator.cachedBoardId == string.Empty)
				{
					LicenseValidator.cachedBoardId = "";
				}
			}
			return LicenseValidator.cachedBoardId;
		}
		/// <summary>
		/// Uses GetAdapterAddress first and queries WMI only when that returns an empty string.
		/// diskLoaded is set after the try block, so it is set even when the lookup fails.
		/// </summary>
		private static string GetDiskSerialNumber()
		{
			if (!LicenseValidator.diskLoaded)
			{
				try
				{
					string text = GetAdapterAddress();
					if (text.Length == 0)
					{
						text = string.Empty;
						ManagementClass managementClass = new ManagementClass(ResourceStrings.bdu(18584));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject item in instances)
						{
							if (!(text == string.Empty))
							{
								break;
							}
							try
							{
								// An instance qualifies only when the boolean property is true and
								// the second property is present and non-empty; its value is
								// uppercased and the resource 10568 text is stripped out.
								if (item[ResourceStrings.bdu(18588)] != null && (bool)item[ResourceStrings.bdu(18588)] && item[ResourceStrings.bdu(18592)] != null && item[ResourceStrings.bdu(18592)].ToString().Length > 0)
								{
									text = item[ResourceStrings.bdu(18592)].ToString().ToUpper();
									text = text.Replace(ResourceStrings.bdu(10568), "");
								}
							}
							catch
							{
							}
						}
					}
					LicenseValidator.cachedDiskId = text;
				}
				catch
				{
				}
				LicenseValidator.diskLoaded = true;
			}
			if (LicenseValidator.cachedDiskId == string.Empty)
			{
				LicenseValidator.cachedDiskId = "";
			}
			return LicenseValidator.cachedDiskId;
		}
		/// <summary>
		/// knownMacHashes is filled by GetMacAddressKey, so this returns false for every input
		/// until that method has run.
		/// </summary>
		internal static bool IsKnownMac(string e)
		{
			if (LicenseValidator.knownMacHashes.Contains(e))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Collects WMI addresses whose description property matches, then scans Ethernet-type
		/// interfaces that support IPv4. For each one it records a hash key, and among the listed
		/// addresses it picks the one with the lowest IPv4 index. If no address is found, or
		/// anything throws, it falls back to GetDiskSerialNumber.
		/// </summary>
		private static string GetMacAddressKey()
		{
			if (!LicenseValidator.hasRegistrationCode)
			{
				try
				{
					List<string> list = new List<string>();
					ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceStrings.bdu(18596));
					ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
					foreach (ManagementObject item in managementObjectCollection)
					{
						if (item[ResourceStrings.bdu(18600)].ToString().Contains(ResourceStrings.bdu(18604)))
						{
							string item2 = item[ResourceStrings.bdu(18608)].ToString().Replace(ResourceStrings.bdu(10568), "");
							list.Add(item2);
						}
					}
					string text = "";
					int num = int.MaxValue;
					string text2 = "";
					NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
					foreach (NetworkInterface networkInterface in allNetworkInterfaces)
					{
						if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetFx && networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetT)
						{
							continue;
						}
						if (networkInterface.Supports(global::System.Net.NetworkInformation.NetworkInterfaceComponent.IPv4))
						{
							string value = networkInterface.GetPhysicalAddress().ToString();
							try
							{
								if (value != null && value.Length > 0)
								{
									text2 = "";
									if (value.Length > 0)
									{
										// Splits the hex address into pairs joined by the
										// separator; for example, 12 characters give 6 pairs. With
										// an odd length, the last character is dropped.
										for (int j = 0; j < value.Length / 2; j++)
										{
											if (j > 0)
											{
												text2 += ResourceStrings.bdu(11004);
											}
											text2 += value.Substring(j * 2, 2);
										}
										// The key is built from bytes 3 and 11 of the bdr result.
										// The surrounding catch means a failure here, including
										// one from Add, skips only this interface's key.
										byte[] array = ResourceStrings.bdr(Encoding.Unicode.GetBytes(text2));
										string key = array[3].ToString(ResourceStrings.bdu(18536)) + array[11].ToString(ResourceStrings.bdu(18536));
										LicenseValidator.knownMacHashes.Add(key, key);
									}
								}
							}
							catch
							{
							}
							// PhysicalAddress.ToString gives hex with no separators, which is why
							// the WMI values had the 10568 text removed before they were stored in
							// the list.
							if (list.Contains(value))
							{
								IPv4InterfaceProperties iPv4Properties = networkInterface.GetIPProperties().GetIPv4Properties();
								// num starts at int.MaxValue, so the first match is always
								// accepted; if indexes 7 and then 3 are seen, 3 wins.
								if (iPv4Properties != null && iPv4Properties.Index < num)
								{
									num = iPv4Properties.Index;
									text = value;
								}
							}
						}
					}
					text2 = "";
					if (text.Length > 0)
					{
						for (int k = 0; k < text.Length / 2; k++)
						{
							if (k > 0)
							{
								text2 += ResourceStrings.bdu(11004);
							}
							text2 += text.Substring(k * 2, 2);
						}
						LicenseValidator.cachedMacAddress = text2;
					}
					else
					{
						LicenseValidator.cachedMacAddress = LicenseValidator.GetDiskSerialNumber();
					}
				}
				catch
				{
					LicenseValidator.cachedMacAddress = LicenseValidator.GetDiskSerialNumber();
				}
				LicenseValidator.hasRegistrationCode = true;
				if (LicenseValidator.cachedMacAddress == string.Empty)
				{
					LicenseValidator.cachedMacAddress = "";
				}
			}
			return LicenseValidator.cachedMacAddress;
		}
		/// <summary>
		/// Returns property s of the first instance whose read succeeds; a null property makes
		/// ToString throw, so the next instance is tried. Returns "" when the class query fails or
		/// no instance has the property.
		/// </summary>
		internal static string QueryWmiFirstValue(string e, string s)
		{
			string text = "";
			try
			{
				ManagementClass managementClass = new ManagementClass(e);
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					if (text == "")
					{
						try
						{
							text = item[s].ToString();
							break;
						}
						catch
						{
							text = "";
						}
					}
				}
				return text;
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Works like QueryWmiFirstValue but over an already fetched collection, which is
		/// enumerated afresh on every call.
		/// </summary>
		internal static string GetFirstPropertyValue(ManagementObjectCollection e, string s)
		{
			string text = "";
			try
			{
				foreach (ManagementObject item in e)
				{
					if (text == "")
					{
						try
						{
							text = item[s].ToString();
							break;
						}
						catch
						{
							text = "";
						}
					}
				}
				return text;
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Does not catch exceptions, so failures reach the callers, which catch them.
		/// </summary>
		internal static ManagementObjectCollection GetWmiInstances(string e)
		{
			ManagementClass managementClass = new ManagementClass(e);
			return managementClass.GetInstances();
		}
		/// <summary>
		/// The flag is set before the query, so a failure caches "" and the lookup is not retried.
		/// </summary>
		private static string GetSystemIdentifier()
		{
			if (!LicenseValidator.hasTrialMessage)
			{
				try
				{
					LicenseValidator.hasTrialMessage = true;
					ManagementObjectCollection e = GetWmiInstances(ResourceStrings.bdu(18612));
					LicenseValidator.cachedSystemId = GetFirstPropertyValue(e, ResourceStrings.bdu(18580)) + GetFirstPropertyValue(e, ResourceStrings.bdu(18616)) + GetFirstPropertyValue(e, ResourceStrings.bdu(18620)) + GetFirstPropertyValue(e, ResourceStrings.bdu(18624));
				}
				catch
				{
					LicenseValidator.cachedSystemId = "";
				}
			}
			return LicenseValidator.cachedSystemId;
		}
		private static string GetUuid()
		{
			if (!LicenseValidator.hasExpiryMessage)
			{
				try
				{
					LicenseValidator.hasExpiryMessage = true;
					// QueryWmiFirstValue catches its own errors, so a failed lookup shows up as ""
					// rather than through the catch below.
					LicenseValidator.cachedUuid = QueryWmiFirstValue(ResourceStrings.bdu(18628), ResourceStrings.bdu(18004));
				}
				catch
				{
					LicenseValidator.cachedUuid = "";
				}
			}
			return LicenseValidator.cachedUuid;
		}
	}
}
