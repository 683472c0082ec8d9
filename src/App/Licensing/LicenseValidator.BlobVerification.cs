/*
 * Checks a license block against a key record that is built once from an embedded resource and
 * kept in a static cache. On the first call, the resource is decrypted with a CBC cipher and split
 * into length-prefixed segments, which fill the cached record. The license block is then split
 * into a length-prefixed first part and its remainder. Both parts go to VerifyRsaSignature along
 * with the cached record, and any exception makes the result false.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Utilities;

namespace App.Licensing
{
    internal partial class LicenseValidator : LicenseProvider
    {
        internal partial class LicenseBlobVerifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyLicense(byte[] licensekeyblock)
            {
                bool result;
                try
                {
                    try
                    {
                        // The record is loaded only while the cache is null. A failure before the
                        // record is assigned leaves the cache null, so the next call tries again.
                        // A failure after assignment keeps the partly filled record, because the
                        // empty catch below swallows the error.
                        if (LicenseBlobVerifier.CachedTable == null)
                        {
                            BinaryReader binaryReader = new BinaryReader(typeof(LicenseBlobVerifier).Assembly.GetManifestResourceStream("z.lic"))
                            {
                                BaseStream = { Position = 0L }
                            };
                            byte[] array = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                            byte[] src = new byte[32];
                            byte[] src2 = new byte[16];
                            SymmetricAlgorithm symmetricAlgorithm = ResourceStrings.CreateCipher();
                            symmetricAlgorithm.Mode = CipherMode.CBC;
                            ICryptoTransform transform = symmetricAlgorithm.CreateDecryptor(src, src2);
                            MemoryStream memoryStream = new MemoryStream();
                            CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                            cryptoStream.Write(array, 0, array.Length);
                            // FlushFinalBlock processes the last padded block; without it the
                            // final bytes would be missing from the memory stream.
                            cryptoStream.FlushFinalBlock();
                            byte[] array2 = memoryStream.ToArray();
                            memoryStream.Close();
                            cryptoStream.Close();
                            binaryReader.Close();
                            LicenseBlobVerifier.CachedTable = new LicenseValidator.LicenseRecord(1024);
                            // This offset starts at the beginning of the decrypted bytes and is
                            // passed by ref to each read, so reads proceed in order.
                            int array3 = 0;
                            LicenseBlobVerifier.CachedTable.Modulus = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                            LicenseBlobVerifier.CachedTable.Exponent = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                            // The six further segments are read only when more than one byte
                            // remains after the first two; otherwise the record holds just those
                            // two.
                            if (array3 < array2.Length - 1)
                            {
                                LicenseBlobVerifier.CachedTable.PrimeP = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                                LicenseBlobVerifier.CachedTable.PrimeQ = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                                LicenseBlobVerifier.CachedTable.Dp = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                                LicenseBlobVerifier.CachedTable.Dq = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                                LicenseBlobVerifier.CachedTable.QInverse = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                                LicenseBlobVerifier.CachedTable.PrivateExponent = new LicenseValidator.LicenseSegment(ReadLengthPrefixed(ref array3, array2));
                            }
                        }
                    }
                    catch
                    {
                    }
                    // A null block returns false directly rather than relying on the outer catch.
                    if (licensekeyblock == null)
                    {
                        result = false;
                    }
                    else
                    {
                        MemoryStream memoryStream2 = new MemoryStream(licensekeyblock);
                        BinaryReader binaryReader2 = new BinaryReader(memoryStream2);
                        memoryStream2.Position = 0L;
                        // The block layout is an Int32 length N, then N bytes, then the rest. For
                        // a 260-byte block with N = 128, the first part is 128 bytes and the
                        // remainder is 260 - 4 - 128 = 128 bytes.
                        byte[] array4 = binaryReader2.ReadBytes(binaryReader2.ReadInt32());
                        byte[] array5 = binaryReader2.ReadBytes((int)(memoryStream2.Length - 4L - (long)array4.Length));
                        binaryReader2.Close();
                        if (LicenseValidator.VerifyRsaSignature(LicenseBlobVerifier.CachedTable, array5, array4))
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
                catch
                {
                    // Errors such as a block too short for the Int32 prefix, or a negative
                    // computed count, end up here and give false.
                    result = false;
                }
                return result;
            }
        }
    }
}
