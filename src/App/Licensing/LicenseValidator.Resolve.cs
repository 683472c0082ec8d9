using System;
using System.ComponentModel;
using System.IO;
using System.Numerics;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Xml;

namespace App.Licensing
{
    /// <summary>
    /// The activation server's exchange: one encrypted request in, one encrypted reply out.
    /// </summary>
    [ServiceContract]
    internal interface hKbV0NIkrxmjDtgaD7cJbeLP
    {
        [OperationContract]
        byte[] EIGwTGOrLkVIf0FnPhJw9iR(byte[] request);
    }

    /// <summary>
    /// The head of a Win32 IP_ADAPTER_INFO record, up to the hardware address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct AdapterAddressInfo
    {
        internal IntPtr Next;
        internal int ComboIndex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string AdapterName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
        internal string Description;
        internal uint X3T;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] O3M;
    }

    internal partial class LicenseValidator : LicenseProvider
    {
        internal delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);

        /// <summary>
        /// Looks for the licence at the paths the builders name, and grants it only when
        /// LicenseBlobVerifier accepts its bytes. Otherwise the refusal is shown and null returned.
        /// </summary>
        internal License ResolveLicense(LicenseContext context, Type type, object instance, bool allowExceptions,
            bool option1, bool option2, bool option3, string text1, string text2, byte[] block, bool option4, bool option5, bool option6)
        {
            string[] paths = { BuildLicenseMessage(type.FullName), BuildLicenseWarning(type.FullName), BuildTempLicenseMessage(type.FullName) };
            foreach (string path in paths)
            {
                try
                {
                    if (File.Exists(path) && LicenseBlobVerifier.VerifyLicense(File.ReadAllBytes(path)))
                    {
                        return new LicenseInstance(this, path);
                    }
                }
                catch
                {
                }
            }

            ShowMessage(new LicenseException(type).Message);
            return null;
        }

        /// <summary>
        /// Keeps the counted state of a licence type for the rest of the run.
        /// </summary>
        internal static void bjc(ref LicenseData state, Type stateType, bool replace, byte[] key)
        {
            if (replace || !licenseCache.ContainsKey(stateType.FullName))
            {
                licenseCache[stateType.FullName] = state;
            }
        }

        /// <summary>
        /// The licence has lapsed: the runtime is marked so, and the process ends when asked.
        /// </summary>
        internal static void HandleExpiry(bool shutdown)
        {
            Application2.LicenseRuntime.QlY();
            if (shutdown)
            {
                Application2.LicenseRuntime.Shutdown();
            }
        }

        /// <summary>
        /// An unsigned big-endian number, as the key and licence blocks carry them.
        /// </summary>
        internal class LicenseSegment
        {
            private readonly BigInteger value;

            public LicenseSegment(byte[] bytes)
            {
                byte[] little = new byte[bytes.Length + 1];
                for (int i = 0; i < bytes.Length; i++)
                {
                    little[i] = bytes[bytes.Length - 1 - i];
                }
                value = new BigInteger(little);
            }

            private LicenseSegment(BigInteger value)
            {
                this.value = value;
            }

            /// <summary>The number as big-endian bytes with no leading zeros.</summary>
            internal byte[] zJp()
            {
                byte[] little = value.ToByteArray();
                int length = little.Length;
                while (length > 1 && little[length - 1] == 0)
                {
                    length--;
                }
                byte[] bytes = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    bytes[i] = little[length - 1 - i];
                }
                return bytes;
            }

            /// <summary>This number to the power exponent, modulo modulus.</summary>
            internal LicenseSegment AJj(LicenseSegment exponent, LicenseSegment modulus)
            {
                return new LicenseSegment(BigInteger.ModPow(value, exponent.value, modulus.value));
            }

            public static bool operator >=(LicenseSegment a, LicenseSegment b)
            {
                return a.value >= b.value;
            }

            public static bool operator <=(LicenseSegment a, LicenseSegment b)
            {
                return a.value <= b.value;
            }
        }

        internal partial class LicenseRecord
        {
            /// <summary>
            /// Reads the current element as a base64 number into target when its name is tag.
            /// </summary>
            private static bool TryReadNumber(XmlTextReader xrd, string name, string tag, ref LicenseSegment target)
            {
                if (name != tag)
                {
                    return false;
                }
                target = new LicenseSegment(Convert.FromBase64String(xrd.ReadElementString()));
                return true;
            }

            /// <summary>Left-pads bytes with zeros to length.</summary>
            private static byte[] PadToLength(byte[] bytes, int length)
            {
                if (bytes.Length >= length)
                {
                    return bytes;
                }
                byte[] padded = new byte[length];
                Buffer.BlockCopy(bytes, 0, padded, length - bytes.Length, bytes.Length);
                return padded;
            }
        }
    }
}
