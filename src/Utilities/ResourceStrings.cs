using System.Collections.Generic;
using System.Security.Cryptography;

namespace Utilities
{
    /// <summary>
    /// The program's hidden texts and guard flags. The encrypted text table is not shipped, so a
    /// text comes back as its id in square brackets. The guard flags are constant checks: each id
    /// answers the value under which its call site runs its normal path.
    /// </summary>
    public static class ResourceStrings
    {
        private static readonly HashSet<int> setFlags = new HashSet<int>
        {
            96, 104, 332, 380, 384, 388, 464, 504, 512, 516, 540, 544, 556, 564, 572, 580, 584,
            588, 600, 612
        };

        public static string GetString(int id)
        {
            return "[" + id + "]";
        }

        public static string Get(int id)
        {
            return GetString(id);
        }

        public static string bdu(int id)
        {
            return GetString(id);
        }

        public static bool GetFlag(int id)
        {
            return IsSet(id);
        }

        public static bool IsSet(int id)
        {
            return setFlags.Contains(id);
        }

        public static bool IsEnabled(int id)
        {
            return IsSet(id);
        }

        public static bool IsDisabled(int id)
        {
            return IsSet(id);
        }

        public static bool CheckFlag(int id)
        {
            return IsSet(id);
        }

        public static byte[] bdr(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }

        public static SymmetricAlgorithm bdq()
        {
            return Aes.Create();
        }

        public static SymmetricAlgorithm CreateCipher()
        {
            return bdq();
        }
    }
}
