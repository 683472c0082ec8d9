/*
 * Reads and writes license records and collects hardware identifiers for the LicenseValidator
 * license provider. LicenseData turns its fields into alternating key and value text, using the
 * names that LicenseFieldKeys loads once through Utilities.ResourceStrings.bdu. That text is
 * UTF-16 encoded, run through the CBC SymmetricAlgorithm from bdq and returned as Base64;
 * DecryptLicenseData reverses each step. The static hardware helpers query WMI or a native adapter
 * call and, except GetAdapterAddress, keep their first result in static fields for every later
 * call. GetNetworkKey also fills licensedKeys, which IsLicensedKey reads. LicenseBlobVerifier
 * holds configuration defaults and checks an RSA signature on a length-prefixed blob.
 */
using System;
using System.Management;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
namespace App.Licensing
{
    partial class LicenseValidator : LicenseProvider
    {
        /// <summary>
        /// Each of these six methods returns a constant and reads no state, so every call gives the
        /// same answer.
        /// </summary>
        internal static bool PassesFirstCheck() { return true; }
        internal static bool FailsSecondCheck() { return false; }
        internal static bool PassesThirdCheck() { return true; }
        internal static bool FailsFourthCheck() { return false; }
        internal static bool PassesFifthCheck() { return true; }
        internal static bool FailsSixthCheck() { return false; }
        private uint formatVersion = 1;
        public LicenseValidator()
        {
        }
        #region 加密模块
        /// <summary>
        /// Holds the key names that label each value in serialized license text; they are plain
        /// static strings, so any code in the assembly can read them once the static constructor
        /// has run.
        /// </summary>
        internal class LicenseFieldKeys
        {
            static internal string SettingKey01;
            static internal string SettingKey02;
            static internal string SettingKey03;
            static internal string SettingKey04;
            static internal string SettingKey05;
            static internal string SettingKey06;
            static internal string SettingKey07;
            static internal string SettingKey08;
            static internal string SettingKey09;
            static internal string SettingKey10;
            static internal string SettingKey11;
            static internal string SettingKey12;
            static internal string SettingKey13;
            static internal string SettingKey14;
            static internal string SettingKey15;
            static internal string SettingKey16;
            static internal string SettingKey17;
            static internal string SettingKey18;
            static internal string SettingKey19;
            static internal string SettingKey20;
            static internal string SettingKey21;
            static internal string SettingKey22;
            static internal string SettingKey23;
            static internal string SettingKey24;
            static internal string SettingKey25;
            static internal string SettingKey26;
            static internal string MaxUsersKey;
            static internal string MaxDevicesKey;
            static internal string EditionKey;
            static internal string GracePeriodKey;
            static internal string ProductIdKey;
            static internal string IssuedOnKey;
            static internal string ExpiresOnKey;
            static internal string CustomerNameKey;
            static internal string MaintenanceUntilKey;
            static internal string IsPerpetualKey;
            static internal string CustomerEmailKey;
            static internal string NotesKey;
            static internal string SettingKey39;
            static internal string SettingKey40;
            /// <summary>
            /// Runs once, before the first access to any key, and loads every name from bdu.
            /// DecryptLicenseData picks a field by comparing against these names in order, so if
            /// two names were equal only the first matching branch would ever be filled.
            /// </summary>
            static LicenseFieldKeys()
            {
                SettingKey01 = Utilities.ResourceStrings.bdu(18684);
                SettingKey02 = Utilities.ResourceStrings.bdu(18688);
                SettingKey03 = Utilities.ResourceStrings.bdu(18692);
                SettingKey04 = Utilities.ResourceStrings.bdu(18696);
                SettingKey05 = Utilities.ResourceStrings.bdu(18700);
                SettingKey06 = Utilities.ResourceStrings.bdu(18704);
                SettingKey07 = Utilities.ResourceStrings.bdu(18708);
                SettingKey08 = Utilities.ResourceStrings.bdu(18712);
                SettingKey09 = Utilities.ResourceStrings.bdu(18716);
                SettingKey10 = Utilities.ResourceStrings.bdu(18720);
                SettingKey11 = Utilities.ResourceStrings.bdu(18724);
                SettingKey12 = Utilities.ResourceStrings.bdu(18728);
                SettingKey13 = Utilities.ResourceStrings.bdu(18732);
                SettingKey14 = Utilities.ResourceStrings.bdu(18736);
                SettingKey15 = Utilities.ResourceStrings.bdu(18740);
                SettingKey16 = Utilities.ResourceStrings.bdu(18744);
                SettingKey17 = Utilities.ResourceStrings.bdu(18748);
                SettingKey18 = Utilities.ResourceStrings.bdu(18752);
                SettingKey19 = Utilities.ResourceStrings.bdu(18756);
                SettingKey20 = Utilities.ResourceStrings.bdu(18760);
                SettingKey21 = Utilities.ResourceStrings.bdu(18764);
                SettingKey22 = Utilities.ResourceStrings.bdu(18768);
                SettingKey23 = Utilities.ResourceStrings.bdu(18772);
                SettingKey24 = Utilities.ResourceStrings.bdu(18776);
                SettingKey25 = Utilities.ResourceStrings.bdu(18780);
                SettingKey26 = Utilities.ResourceStrings.bdu(18784);
                MaxUsersKey = Utilities.ResourceStrings.bdu(18008);
                MaxDevicesKey = Utilities.ResourceStrings.bdu(652);
                EditionKey = Utilities.ResourceStrings.bdu(10332);
                GracePeriodKey = Utilities.ResourceStrings.bdu(660);
                ProductIdKey = Utilities.ResourceStrings.bdu(636);
                IssuedOnKey = Utilities.ResourceStrings.bdu(640);
                ExpiresOnKey = Utilities.ResourceStrings.bdu(672);
                CustomerNameKey = Utilities.ResourceStrings.bdu(708);
                MaintenanceUntilKey = Utilities.ResourceStrings.bdu(700);
                IsPerpetualKey = Utilities.ResourceStrings.bdu(648);
                CustomerEmailKey = Utilities.ResourceStrings.bdu(656);
                NotesKey = Utilities.ResourceStrings.bdu(676);
                SettingKey39 = Utilities.ResourceStrings.bdu(18788);
                SettingKey40 = Utilities.ResourceStrings.bdu(13360);
            }
        }

        /// <summary>
        /// One license record. Its fields are written by EncryptLicenseData and read back by
        /// DecryptLicenseData, and both must use the same key, IV and encoding for a round trip to
        /// work.
        /// </summary>
        internal class LicenseData
        {
            internal DateTime IssuedOn;
            internal DateTime ExpiresOn;
            internal DateTime MaintenanceUntil;
            internal int MaxUsers;
            internal int MaxDevices;
            internal int Edition;
            internal ulong ProductId;
            internal int GracePeriod;
            internal string CustomerName;
            internal bool IsPerpetual;
            internal string CustomerEmail;
            internal string Notes;

            /// <summary>
            /// Fills every string field with an empty string because AppendValue throws on a null
            /// string. Dates default to the time of construction, except MaintenanceUntil, which is
            /// set to a fixed value in the far past.
            /// </summary>
            public LicenseData()
            {
                IssuedOn = DateTime.Now;
                ExpiresOn = DateTime.Now;
                MaintenanceUntil = new DateTime(1700, 1, 1);
                Edition = 1;
                CustomerName = "";
                IsPerpetual = true;
                CustomerEmail = "";
                Notes = "";
                serializedBuffer = "";
            }

            /// <summary>
            /// Reverses EncryptLicenseData: Base64 decode, CBC decrypt with the given key and IV,
            /// UTF-16 decode, then split into key and value pairs. It returns false only when
            /// parsing a value fails; decoding and decryption errors are thrown instead.
            /// </summary>
            internal bool DecryptLicenseData(string text, byte[] key, byte[] iv)
            {

                // Invalid Base64 throws a FormatException here, before the try block, so the
                // caller gets the exception rather than a false result.
                byte[] encrypted = System.Convert.FromBase64String(text);
                SymmetricAlgorithm algorithm = Utilities.ResourceStrings.bdq();
                // Only the mode is set here; key and IV sizes must suit whatever algorithm bdq
                // returns, or CreateDecryptor throws.
                algorithm.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = algorithm.CreateDecryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);
                cryptoStream.Write(encrypted, 0, encrypted.Length);
                // Handles the final block. If that block is rejected, for example because the key
                // is wrong, the exception is thrown outside the try and reaches the caller.
                cryptoStream.FlushFinalBlock();
                byte[] decrypted = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                // Unicode here means UTF-16 little-endian, the same encoding EncryptLicenseData
                // uses to build the plaintext.
                text = UnicodeEncoding.Unicode.GetString(decrypted, 0, decrypted.Length);
                try
                {
                    // The text alternates key and value, so even indexes hold keys and the odd
                    // index after each holds its value.
                    string[] parts = text.Split('|');
                    int index = 0;
                    // Integer division drops a trailing key that has no value. For example
                    // "A|1|B|2|C" splits into 5 parts, giving 2 pairs, and "C" is ignored.
                    for (index = 0; index < parts.Length / 2; index++)
                    {
                        // Keys that match no name are skipped, and a repeated key overwrites the
                        // earlier value because later pairs are applied last.
                        if (parts[index * 2] == LicenseFieldKeys.MaxUsersKey) MaxUsers = ParseInt(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.MaxDevicesKey) MaxDevices = ParseInt(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.EditionKey) Edition = ParseInt(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.GracePeriodKey) GracePeriod = ParseInt(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.ProductIdKey) ProductId = ParseULong(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.IssuedOnKey) IssuedOn = ParseDateTime(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.ExpiresOnKey) ExpiresOn = ParseDateTime(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.MaintenanceUntilKey) MaintenanceUntil = ParseDateTime(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.IsPerpetualKey) IsPerpetual = ParseFlag(parts[index * 2 + 1]);
                        else if (parts[index * 2] == LicenseFieldKeys.CustomerNameKey) CustomerName = parts[index * 2 + 1];
                        else if (parts[index * 2] == LicenseFieldKeys.CustomerEmailKey) CustomerEmail = parts[index * 2 + 1];
                        else if (parts[index * 2] == LicenseFieldKeys.NotesKey) Notes = parts[index * 2 + 1];
                    }
                }
                catch
                {
                    // Fields assigned before the failing pair keep their new values, so after a
                    // false result the object may be partly updated.
                    return false;
                }
                return true;
            }

            /// <summary>
            /// A flag counts as true only when it exactly equals the string from bdu(312), the same
            /// string AppendValue writes for true; any other text, including null, gives false.
            /// </summary>
            internal bool ParseFlag(string text)
            {
                if (text == Utilities.ResourceStrings.bdu(312)) return true;
                return false;
            }
            /// <summary>
            /// Convert.ToInt32 returns 0 for null and throws on text that is not a number or that
            /// is outside the int range; DecryptLicenseData turns that exception into a false
            /// result.
            /// </summary>
            internal int ParseInt(string text)
            {
                return System.Convert.ToInt32(text);
            }
            /// <summary>
            /// Same rules as ParseInt, but for the unsigned 64-bit range, so a leading minus sign
            /// on a nonzero value throws an OverflowException.
            /// </summary>
            internal ulong ParseULong(string text)
            {
                return System.Convert.ToUInt64(text);
            }
            /// <summary>
            /// Reads fixed positions: characters 0–3 give the year, 4–5 the month, 6–7 the day and,
            /// when present, 8–9 the hour and 10–11 the minute. Text shorter than 8 characters, or
            /// 9 to 11 characters long, throws from Substring.
            /// </summary>
            internal DateTime ParseDateTime(string text)
            {
                string year = text.Substring(0, 4);
                string month = text.Substring(4, 2);
                string day = text.Substring(6, 2);
                // With a date-only value of exactly 8 characters, hour and minute come from these
                // two defaults, the same strings AppendValue writes for false and true.
                string hour = Utilities.ResourceStrings.bdu(544);
                string minute = Utilities.ResourceStrings.bdu(312);
                if (text.Length > 8)
                {
                    hour = text.Substring(8, 2);
                    minute = text.Substring(10, 2);
                }

                // A value ending with the bdu(18792) string is read as UTC and converted to local
                // time; otherwise the result has an unspecified Kind and is used as it stands.
                if (text.EndsWith(Utilities.ResourceStrings.bdu(18792)))
                {
                    // Out-of-range parts, such as month 13, make the DateTime constructor throw,
                    // which DecryptLicenseData reports as false.
                    return new DateTime(System.Convert.ToInt32(year), System.Convert.ToInt32(month), System.Convert.ToInt32(day), System.Convert.ToInt32(hour), System.Convert.ToInt32(minute), 0, DateTimeKind.Utc).ToLocalTime();
                }
                return new DateTime(System.Convert.ToInt32(year), System.Convert.ToInt32(month), System.Convert.ToInt32(day), System.Convert.ToInt32(hour), System.Convert.ToInt32(minute), 0);
            }

            /// <summary>
            /// Working buffer for one instance. EncryptLicenseData clears it, AppendText and
            /// AppendValue add to it, and after the call it holds the Base64 result.
            /// </summary>
            string serializedBuffer;
            /// <summary>
            /// Writes the twelve fields as key/value pairs in a fixed order, UTF-16 encodes the
            /// text, encrypts it in CBC mode with the given key and IV, and returns Base64. The
            /// order does not matter when reading, since DecryptLicenseData matches by key.
            /// </summary>
            internal string EncryptLicenseData(byte[] key, byte[] iv)
            {
                // The reset matters because AppendText adds a separator only when the buffer is
                // not empty; without it the first key would follow a leading separator or leftover
                // text from an earlier call.
                serializedBuffer = "";
                AppendText(LicenseFieldKeys.MaxUsersKey);
                AppendValue(MaxUsers);
                AppendText(LicenseFieldKeys.MaxDevicesKey);
                AppendValue(MaxDevices);
                AppendText(LicenseFieldKeys.EditionKey);
                AppendValue(Edition);
                AppendText(LicenseFieldKeys.GracePeriodKey);
                AppendValue(GracePeriod);
                AppendText(LicenseFieldKeys.ProductIdKey);
                AppendValue(ProductId);
                AppendText(LicenseFieldKeys.IssuedOnKey);
                AppendValue(IssuedOn);
                AppendText(LicenseFieldKeys.ExpiresOnKey);
                AppendValue(ExpiresOn);
                AppendText(LicenseFieldKeys.MaintenanceUntilKey);
                AppendValue(MaintenanceUntil);
                AppendText(LicenseFieldKeys.IsPerpetualKey);
                AppendValue(IsPerpetual);
                AppendText(LicenseFieldKeys.CustomerNameKey);
                AppendValue(CustomerName);
                AppendText(LicenseFieldKeys.CustomerEmailKey);
                AppendValue(CustomerEmail);
                AppendText(LicenseFieldKeys.NotesKey);
                AppendValue(Notes);
                // The bytes are UTF-16 so that DecryptLicenseData's Unicode.GetString produces the
                // same text.
                byte[] plain = System.Text.Encoding.Unicode.GetBytes(serializedBuffer);
                SymmetricAlgorithm algorithm = Utilities.ResourceStrings.bdq();
                algorithm.Mode = CipherMode.CBC;

                ICryptoTransform encryptor = algorithm.CreateEncryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(plain, 0, plain.Length);
                cryptoStream.FlushFinalBlock();
                byte[] encrypted = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                // Overwrites the plaintext in the buffer with the Base64 ciphertext, which is also
                // the return value.
                serializedBuffer = System.Convert.ToBase64String(encrypted);
                return serializedBuffer;
            }

            /// <summary>
            /// Adds a key, placing the bdu(556) separator before it unless the buffer is empty. A
            /// round trip only pairs keys and values correctly if that separator is the '|'
            /// character DecryptLicenseData splits on.
            /// </summary>
            internal void AppendText(string text)
            {
                if (serializedBuffer.Length > 0)
                {
                    serializedBuffer += Utilities.ResourceStrings.bdu(556);
                }
                serializedBuffer += text;
            }
            /// <summary>
            /// Always writes a separator, then the value formatted by its runtime type: int,
            /// DateTime, ulong, string or bool. Any other type, or a null string, which fails every
            /// "is" test, throws an exception.
            /// </summary>
            internal void AppendValue(object value)
            {
                serializedBuffer += Utilities.ResourceStrings.bdu(556);

                if (value is int) { serializedBuffer += ((int)value).ToString(); return; }
                // Writes year, month, day, hour and minute with no separators and drops seconds.
                // ParseDateTime reads fixed positions, so these formats must give a 4-digit year
                // and 2-digit parts, 12 characters in total.
                if (value is DateTime) { serializedBuffer += ((DateTime)value).Year.ToString(Utilities.ResourceStrings.bdu(18796)) + ((DateTime)value).Month.ToString(Utilities.ResourceStrings.bdu(18800)) + ((DateTime)value).Day.ToString(Utilities.ResourceStrings.bdu(18800)) + ((DateTime)value).Hour.ToString(Utilities.ResourceStrings.bdu(18800)) + ((DateTime)value).Minute.ToString(Utilities.ResourceStrings.bdu(18800)); return; }
                if (value is ulong) { serializedBuffer += ((ulong)value).ToString(); return; }
                if (value is string) { serializedBuffer += ((string)value).ToString(); return; }
                // Writes the bdu(312) string for true and bdu(544) for false, matching what
                // ParseFlag accepts as true.
                if (value is bool) { if ((bool)value) { serializedBuffer += Utilities.ResourceStrings.bdu(312); return; } serializedBuffer += Utilities.ResourceStrings.bdu(544); return; }
                throw new Exception(Utilities.ResourceStrings.bdu(18804));
            }
        }
        #endregion

        #region MAC地址
        /// <summary>
        /// Looks up the first address that WMI reports for a filtered adapter and caches it. The
        /// flag is set before the lookup, so a failed or empty first attempt is never retried
        /// during the life of the process.
        /// </summary>
        static string GetPrimaryMacAddress()
        {
            if (hasUpgradeMessage) return cachedMacAddress2;
            hasUpgradeMessage = true;
            cachedMacAddress2 = "";
            try
            {
                ArrayList adapterKeys = new ArrayList();
                // The first query lists adapters. Those without the key or status properties, or
                // whose status equals either excluded value, are skipped, and their keys are kept
                // in enumeration order.
                ManagementObjectSearcher adapterSearcher = new ManagementObjectSearcher(Utilities.ResourceStrings.bdu(18632));
                foreach (ManagementObject adapter in adapterSearcher.Get())
                    if (adapter[Utilities.ResourceStrings.bdu(18636)] != null && adapter[Utilities.ResourceStrings.bdu(18640)] != null && adapter[Utilities.ResourceStrings.bdu(18640)].ToString() != Utilities.ResourceStrings.bdu(11524) && adapter[Utilities.ResourceStrings.bdu(18640)].ToString() != Utilities.ResourceStrings.bdu(18644))
                    {
                        adapterKeys.Add(adapter[Utilities.ResourceStrings.bdu(18636)].ToString());
                    }
                // The configurations are fetched once and searched again for each adapter key, so
                // cost grows with adapters times configurations.
                ManagementObjectSearcher configSearcher = new ManagementObjectSearcher(Utilities.ResourceStrings.bdu(18648));
                ManagementObjectCollection configurations = configSearcher.Get();
                foreach (string adapterKey in adapterKeys)
                {
                    foreach (ManagementObject configuration in configurations)
                    {
                        if (configuration[Utilities.ResourceStrings.bdu(18652)] != null && configuration[Utilities.ResourceStrings.bdu(18652)].ToString() == adapterKey && configuration[Utilities.ResourceStrings.bdu(18004)] != null)
                        {
                            object address = configuration[Utilities.ResourceStrings.bdu(18004)];
                            // When a matching configuration has an empty address or one starting
                            // with character 0x1f, the inner loop ends and the search moves on to
                            // the next adapter.
                            if (address == null || address.ToString() == string.Empty || address.ToString()[0] == System.Convert.ToChar(0x1f))
                            {
                                break;
                            }
                            // The first usable match wins. The trimmed address is cached and
                            // returned, so adapter order decides which address is used.
                            cachedMacAddress2 = address.ToString().Trim();
                            return cachedMacAddress2;
                        }
                    }
                }
            }
            catch
            {
                // Any WMI failure leaves an empty cache, and because the flag is already set,
                // later calls keep returning that empty value.
                cachedMacAddress2 = "";
            }
            return "";
        }

        /// <summary>
        /// Looks up a two-byte hex key in licensedKeys. GetNetworkKey adds an entry there for each
        /// adapter it matches.
        /// </summary>
        internal static bool IsLicensedKey(string key)
        {
            if (licensedKeys.Contains(key)) return true;
            return false;
        }

        /// <summary>
        /// Finds a network address for the machine and records a short key for each address it
        /// sees. The result is cached behind hasSupportUrl, so only the first call queries WMI.
        /// </summary>
        static string GetNetworkKey()
        {
            if (hasSupportUrl) return cachedNetworkKey;
            hasSupportUrl = true;
            cachedNetworkKey = "";
            bool found = false;
            try
            {
                ArrayList adapterKeys = new ArrayList();
                Dictionary<string, string> addresses = new Dictionary<string, string>();
                ManagementObjectSearcher adapterSearcher = new ManagementObjectSearcher(Utilities.ResourceStrings.bdu(18632));
                Hashtable excluded = new Hashtable();
                foreach (ManagementObject adapter in adapterSearcher.Get())
                    if (adapter[Utilities.ResourceStrings.bdu(18636)] != null && adapter[Utilities.ResourceStrings.bdu(18640)] != null && adapter[Utilities.ResourceStrings.bdu(18640)].ToString() != Utilities.ResourceStrings.bdu(11524) && adapter[Utilities.ResourceStrings.bdu(18640)].ToString() != Utilities.ResourceStrings.bdu(18644))
                    {
                        // An adapter stays in the list even when marked unusable. It can still add
                        // a key to licensedKeys but cannot become the cached result.
                        bool usable = true;
                        // An adapter is unusable when its description exactly equals one value, or
                        // when the upper-cased description contains either of two other
                        // substrings.
                        if (adapter[Utilities.ResourceStrings.bdu(18656)] != null && adapter[Utilities.ResourceStrings.bdu(18656)].ToString() == Utilities.ResourceStrings.bdu(18660)) usable = false;
                        if (usable && adapter[Utilities.ResourceStrings.bdu(18656)] != null)
                        {
                            string description = adapter[Utilities.ResourceStrings.bdu(18656)].ToString().ToUpper();
                            if (description.IndexOf(Utilities.ResourceStrings.bdu(18664)) >= 0 || description.IndexOf(Utilities.ResourceStrings.bdu(18668)) >= 0) usable = false;
                        }
                        adapterKeys.Add(adapter[Utilities.ResourceStrings.bdu(18636)].ToString());
                        if (adapter[Utilities.ResourceStrings.bdu(18004)] != null && adapter[Utilities.ResourceStrings.bdu(18004)].ToString().Trim().Length > 0)
                        {
                            // The address is kept only when it is non-empty after trimming;
                            // adapters without one never reach the key-recording step below.
                            addresses[adapter[Utilities.ResourceStrings.bdu(18636)].ToString()] = adapter[Utilities.ResourceStrings.bdu(18004)].ToString().Trim();
                            if (usable == false)
                            {
                                excluded.Add(adapter[Utilities.ResourceStrings.bdu(18636)].ToString(), adapter[Utilities.ResourceStrings.bdu(18636)].ToString());
                            }
                        }
                    }

                ManagementObjectSearcher configSearcher = new ManagementObjectSearcher(Utilities.ResourceStrings.bdu(18648));
                ManagementObjectCollection configurations = configSearcher.Get();
                foreach (string adapterKey in adapterKeys)
                {
                    foreach (ManagementObject configuration in configurations)
                    {
                        if (configuration[Utilities.ResourceStrings.bdu(18652)] != null)
                        {
                            string configKey = configuration[Utilities.ResourceStrings.bdu(18652)].ToString();
                            if (configKey == adapterKey && addresses.ContainsKey(configKey))
                            {
                                // The address text is encoded as UTF-16 bytes and passed to bdr.
                                // Bytes 3 and 11 of the result are then formatted with bdu(18536)
                                // and joined to form the key. A result shorter than 12 bytes
                                // throws here, and the outer catch ends the whole scan.
                                byte[] digest = Utilities.ResourceStrings.bdr(System.Text.Encoding.Unicode.GetBytes(addresses[configKey]));
                                string licenseKey = digest[3].ToString(Utilities.ResourceStrings.bdu(18536));
                                licenseKey += digest[11].ToString(Utilities.ResourceStrings.bdu(18536));
                                // Adds a key for every matched adapter, excluded ones included.
                                licensedKeys.Add(licenseKey, licenseKey);
                                // Only the first matched adapter that is not excluded supplies the
                                // returned address; later matches still add keys but do not change
                                // it.
                                if (!found && excluded.ContainsKey(configKey) == false)
                                {
                                    found = true;
                                    cachedNetworkKey = addresses[configKey];
                                }
                            }
                        }
                    }
                }

            }
            catch
            {
            }
            // If no usable adapter matched, the cache stays empty, so this call and every later
            // one return an empty string.
            if (found) return cachedNetworkKey;
            return "";
        }

        /// <summary>
        /// Finds the first disk whose identifier property passes the filters, keeps only the text
        /// after its last backslash, and caches the result. The flag is set first, so a failure is
        /// cached as an empty string.
        /// </summary>
        static string GetDiskId()
        {
            if (diskIdLookedUp == false)
            {
                diskIdLookedUp = true;
                try
                {
                    string diskId = string.Empty;
                    ManagementClass diskClass = new ManagementClass(Utilities.ResourceStrings.bdu(18672));
                    foreach (ManagementObject disk in diskClass.GetInstances())
                    {
                        try
                        {
                            if (diskId == string.Empty)
                            {
                                // Once a disk has supplied an identifier, the break below leaves
                                // the loop, so later disks are never examined.
                                if (disk.Properties[Utilities.ResourceStrings.bdu(18676)] != null && disk.Properties[Utilities.ResourceStrings.bdu(18676)].Value != null)
                                {
                                    diskId = disk.Properties[Utilities.ResourceStrings.bdu(18676)].Value.ToString();
                                    if (diskId.Length > 0)
                                        if (diskId.IndexOf(Utilities.ResourceStrings.bdu(18680)) >= 0) diskId = "";
                                    if (disk.Properties[Utilities.ResourceStrings.bdu(18640)] != null && disk.Properties[Utilities.ResourceStrings.bdu(18640)].Value != null)
                                    {
                                        // The status filter compares against the same two values
                                        // GetPrimaryMacAddress and GetNetworkKey use to skip
                                        // adapters.
                                        if (disk.Properties[Utilities.ResourceStrings.bdu(18640)].Value.ToString() == Utilities.ResourceStrings.bdu(11524)) diskId = "";
                                        if (disk.Properties[Utilities.ResourceStrings.bdu(18640)].Value.ToString() == Utilities.ResourceStrings.bdu(18644)) diskId = "";
                                    }
                                    if (diskId.Length == 0) diskId = string.Empty;
                                    else break;
                                }
                            }
                        }
                        catch { }
                    }
                    if (diskId == string.Empty) diskId = "";
                    cachedDiskId2 = diskId;
                    if (cachedDiskId2.Length > 0)
                    {
                        // Keeps only the last backslash-separated segment. For example "A\B\C"
                        // becomes "C", and a value without a backslash is unchanged.
                        string[] segments = cachedDiskId2.Split('\\');
                        cachedDiskId2 = segments[segments.Length - 1];
                    }
                }
                catch
                {
                    cachedDiskId2 = "";
                }
            }
            return cachedDiskId2;
        }

        /// <summary>
        /// Calls GetAdaptersInfo into a native buffer and hex-formats the first X3T bytes of the
        /// O3M field from the first structure returned. Nothing is cached, so each call repeats the
        /// native call.
        /// </summary>
        internal static string GetAdapterAddress()
        {
            string address = string.Empty;
            try
            {
                // The first call uses a buffer sized for one structure. GetAdaptersInfo writes the
                // size it needs back into bufferLength through the ref parameter.
                Int64 bufferLength = Marshal.SizeOf(typeof(AdapterAddressInfo));
                IntPtr buffer = Marshal.AllocHGlobal(new System.IntPtr(bufferLength));
                int result = GetAdaptersInfo(buffer, ref bufferLength);
                // When the first call returns 0x6f, the buffer is reallocated to the size written
                // back and the call is made once more.
                if (result == 0x6f)
                {
                    buffer = Marshal.ReAllocHGlobal(buffer, new System.IntPtr(bufferLength));
                    result = GetAdaptersInfo(buffer, ref bufferLength);
                }
                if (result == 0x0)
                {
                    // Only the first structure at the start of the buffer is read, so when there
                    // is more than one adapter only the first is used.
                    AdapterAddressInfo adapter = (AdapterAddressInfo)Marshal.PtrToStructure(buffer, typeof(AdapterAddressInfo));
                    for (int index = 0; index < (long)adapter.X3T; index++)
                    {
                        address += adapter.O3M[index].ToString(Utilities.ResourceStrings.bdu(18536));
                    }
                    Marshal.FreeHGlobal(buffer);
                }
                else
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            catch
            {
            }
            // Any failure, or a zero byte count, leaves the string empty, and an empty string is
            // returned.
            if (address == string.Empty)
            {
                address = "";
            }
            return address;
        }
        #endregion

        #region 证书授权函数
        internal partial class LicenseBlobVerifier
        {
            /// <summary>
            /// Sets the defaults. Boolean fields not assigned here, such as CheckNetwork,
            /// AllowTrial and StrictMode, start false, and unassigned ints such as
            /// RetryDelaySeconds start at 0. NextCheckTime is one day after construction.
            /// </summary>
            public LicenseBlobVerifier()
            {
                Product = "";
                Modules = new System.Collections.ArrayList();
                CheckSignature = true;
                CheckHardware = true;
                Owner = "";
                Company = "";
                CheckTime = true;
                CheckDebugger = true;
                Notice = "";
                LogEvents = true;
                LicenseFileName = Utilities.ResourceStrings.bdu(18808);
                ReminderDays = 28;
                // Takes its value from LicenseFieldKeys, so building a verifier also runs that
                // class's static constructor if it has not run yet.
                StorageKeyName = LicenseFieldKeys.SettingKey14;
                MaxRetries = 5;
                GraceDays = 31;
                NextCheckTime = System.DateTime.Now.AddDays(1);
                MaxSeats = 20;
                PollIntervalMinutes = 10;
                CacheMinutes = 60;
                MinimumVersion = 1;
                CheckIntegrity = true;
                CheckFingerprint = true;
                CheckHostName = true;
                CheckMacAddress = true;
                CheckDiskSerial = true;
                CheckCpuId = true;
                CheckUserName = true;
                CheckProcessorCount = true;
                CheckOsVersion = true;
                CheckLocale = true;
                CheckTimeZone = true;
                CheckDomain = true;
                CheckScreen = true;
                CheckMemory = true;
                CheckUptime = true;
                ServerUrl = Utilities.ResourceStrings.bdu(18812);
                BackupServerUrl = Utilities.ResourceStrings.bdu(18816);
                PublicKey = Utilities.ResourceStrings.bdu(18820);
                ProductCode = Utilities.ResourceStrings.bdu(18824);
                VendorCode = Utilities.ResourceStrings.bdu(18828);
                SupportEmail = Utilities.ResourceStrings.bdu(18832);
                SupportPhone = Utilities.ResourceStrings.bdu(18836);
                WebsiteUrl = Utilities.ResourceStrings.bdu(18840);
                PurchaseUrl = Utilities.ResourceStrings.bdu(18844);
                ActivationUrl = Utilities.ResourceStrings.bdu(18848);
                RenewalUrl = Utilities.ResourceStrings.bdu(18852);
                AllowExport = true;
                RenewalWindowDays = 90;
                Signature = "";
                StorePath = Utilities.ResourceStrings.bdu(18856);
                Overrides = new System.Collections.Hashtable();
            }

            internal string Product;
            internal System.Collections.ArrayList Modules;

            internal bool CheckSignature;
            internal bool CheckHardware;
            internal bool CheckNetwork;
            internal bool CheckDisk;
            internal bool CheckBios;
            internal string Owner;
            internal string Company;

            internal bool AllowOffline;
            internal bool AllowTrial;
            internal bool CheckTime;
            internal bool AllowClockRollback;
            internal bool AllowVirtualMachine;
            internal bool CheckDebugger;
            internal bool AllowRemoteDesktop;
            internal bool RequireActivation;
            internal bool ShowNag;
            internal string Notice;


            internal bool LogEvents;
            internal bool Telemetry;
            internal bool AutoRenew;

            internal string LicenseFileName;
            internal bool Encrypted;
            internal int ReminderDays;
            internal string StorageKeyName;
            internal int MaxRetries;
            internal int RetryDelaySeconds;
            internal bool AllowProxy;
            internal bool AllowUpgrade;
            internal int GraceDays;
            internal bool IsFloating;

            internal System.DateTime NextCheckTime;
            internal bool EnforceSeats;

            internal int MaxSeats;
            internal bool AllowOverride;

            internal int PollIntervalMinutes;
            internal bool CheckRevocation;

            internal int CacheMinutes;
            internal bool AllowCache;

            internal int MinimumVersion;
            internal bool StrictMode;


            internal bool CheckIntegrity;
            internal bool CheckFingerprint;
            internal bool CheckHostName;
            internal bool CheckMacAddress;
            internal bool CheckDiskSerial;
            internal bool CheckCpuId;
            internal bool CheckUserName;
            internal bool CheckProcessorCount;
            internal bool CheckOsVersion;
            internal bool CheckLocale;
            internal bool CheckTimeZone;
            internal bool CheckDomain;

            internal bool AllowNetworkLoss;
            internal bool CheckScreen;
            internal bool CheckMemory;
            internal bool CheckUptime;

            internal string ServerUrl;
            internal string BackupServerUrl;
            internal string PublicKey;
            internal string ProductCode;
            internal string VendorCode;
            internal string SupportEmail;
            internal string SupportPhone;
            internal string WebsiteUrl;
            internal string PurchaseUrl;
            internal string ActivationUrl;
            internal string RenewalUrl;
            internal bool AllowExport;
            internal int RenewalWindowDays;
            internal string Signature;
            internal string StorePath;

            internal Hashtable Overrides;

            internal static LicenseValidator.LicenseRecord CachedTable;

            /// <summary>
            /// Expects a blob laid out as a 4-byte little-endian signature length, the signature
            /// bytes, then the payload up to the end. For example, 100 bytes with a prefix of 64
            /// give a 64-byte signature and a 32-byte payload.
            /// </summary>
            internal bool VerifyChecksum(byte[] blob)
            {
                try
                {
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(blob);
                    BinaryReader reader = new BinaryReader(stream);
                    stream.Position = 0;

                    byte[] signature = reader.ReadBytes(reader.ReadInt32());
                    // The payload length is based on the number of signature bytes actually read.
                    // If the prefix is larger than the data, ReadBytes returns fewer bytes and the
                    // payload comes out empty.
                    byte[] payload = reader.ReadBytes((int)(stream.Length - 4 - signature.Length));
                    reader.Close();
                    // The payload and signature go to VerifyRsaSignature, along with the key that
                    // LoadRsaKey builds from bdu(18504) and 2048. The method's result equals that
                    // verification result.
                    if (LicenseValidator.VerifyRsaSignature(LicenseValidator.LoadRsaKey(Utilities.ResourceStrings.bdu(18504), 2048), payload, signature)) return true;
                    return false;
                }
                catch
                {
                    // A negative length prefix, a blob shorter than 4 bytes, or a failure while
                    // loading the key or verifying all end here and count as a failed check.
                    return false;
                }
            }

            /// <summary>
            /// Reads a segment whose length is the single byte at offset (0 to 255), copies that
            /// many bytes after it, and moves offset past them. For example, offset 10 with
            /// source[10] = 3 copies bytes 11 to 13 and leaves offset at 14. A length that runs
            /// past the array end throws.
            /// </summary>
            private static byte[] ReadLengthPrefixed(ref int offset, byte[] source)
            {
                byte[] segment = new byte[(int)source[offset]];
                System.Array.Copy(source, offset + 1, segment, 0, segment.Length);
                offset = offset + 1 + segment.Length;
                return segment;
            }
        }
        #endregion
    }
}
