/*
 * Builds hardware-bound identification keys for the licensing check, plus helpers that show a
 * message and locate the running executable. BuildPrimaryKey, BuildSecondaryKey and
 * BuildTertiaryKey each build five dash-separated groups in a fixed order. When a group's flag is
 * set, the group takes two bytes of ResourceStrings.bdr applied to a hardware value; when it is
 * cleared, the group comes from bdr applied to the key text built so far. With bRenew set and a
 * cached key of at least 29 characters, BuildKeyFromCache reuses the cached groups instead of
 * querying hardware. BuildKeyForMode picks the secondary or tertiary builder from GetKeyMode, and
 * all three builders serialize on the shared ConfigLock.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Utilities;

namespace App.Licensing
{
    /// <summary>
    /// ライセンサー。
    /// </summary>
    internal partial class LicenseValidator : LicenseProvider
    {
        /// <summary>
        /// Assemblyの属性を取得します。
        /// </summary>
        /// <param name="oAssembly">Assembly。</param>
        /// <param name="t">Type。</param>
        /// <returns>Assembly属性。</returns>
        private string GetAssemblyAttribute(Assembly oAssembly, Type t)
        {
            // エラー回避
            try
            {
                // 会社名
                if (t == typeof(AssemblyCompanyAttribute))
                    return ((AssemblyCompanyAttribute)oAssembly.GetCustomAttributes(t, false)[0]).Company.ToString();
                // 製作権情報
                else if (t == typeof(AssemblyCopyrightAttribute))
                    return ((AssemblyCopyrightAttribute)oAssembly.GetCustomAttributes(t, false)[0]).Copyright.ToString();
                // 詳細
                else if (t == typeof(AssemblyDescriptionAttribute))
                    return ((AssemblyDescriptionAttribute)oAssembly.GetCustomAttributes(t, false)[0]).Description.ToString();
                // 製品名
                else if (t == typeof(AssemblyProductAttribute))
                    return ((AssemblyProductAttribute)oAssembly.GetCustomAttributes(t, false)[0]).Product.ToString();
                // タイトル
                else if (t == typeof(AssemblyTitleAttribute))
                    return ((AssemblyTitleAttribute)oAssembly.GetCustomAttributes(t, false)[0]).Title.ToString();
                // 商標情報
                else if (t == typeof(AssemblyTrademarkAttribute))
                    return ((AssemblyTrademarkAttribute)oAssembly.GetCustomAttributes(t, false)[0]).Trademark.ToString();
                // バージョン情報
                else if (t == typeof(AssemblyFileVersionAttribute))
                    return oAssembly.GetName().Version.ToString().Replace(".", "").Replace("v", "");
                // 名前
                else if (t == typeof(AssemblyName))
                    return oAssembly.GetName().Name;
            }
            // エラー
            catch
            {
                // 空を返します。
                return "";
            }

            // 空を返します。
            return "";
        }

        /// <summary>
        /// メッセージを表示します。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        internal static void ShowMessage(string message)
        {
            // エラー回避
            try
            {
                // 標準出力
                try
                {
                    // クラスの配列
                    Type[] types = typeof(LicenseValidator).Assembly.GetTypes();

                    // クラスの中にねこさんクラスがあったらそれを表示する
                    for (int i = 0; i < types.Length; i++)
                    {
                        // クラスのメソッドを取得
                        object[] attributes = types[i].GetCustomAttributes(false);
                        // Only attributes applied directly to each type are examined, because
                        // inherit is false. The match is on the attribute's full type name as a
                        // string, so this code needs no compile-time reference to that attribute
                        // type.
                        foreach (object attribute in attributes)
                        {
                            // タグを取得
                            string name = attribute.GetType().FullName;

                            // ねこさんクラスだったらメッセージを表示する
                            if (name == "Lo.Nc")
                            {
                                // InvokeMember with a null target and BindingFlags.InvokeMethod
                                // calls a static method named ShowMessage on the matched type,
                                // passing the message as its single argument. If that type has no
                                // such method, the exception lands in the catch below and the
                                // message box is used instead.
                                types[i].InvokeMember("ShowMessage", BindingFlags.InvokeMethod, null, null, new object[] { message });
                                // The first matching type wins, and returning here skips the
                                // message box, so the message is shown only once.
                                return;
                            }
                        }
                    }
                }
                // エラー
                catch (Exception)
                {
                }
                // メッセージ
                try
                {
                    // Reached when no type carried the attribute, or when the reflective path
                    // threw, for example because GetTypes could not load some types.
                    System.Windows.Forms.MessageBox.Show(message);
                }
                // エラー
                catch (Exception)
                {
                    // If the message box itself fails, the text is passed to LogFallback with an
                    // error-code suffix. The outer catch swallows any exception from this path, so
                    // ShowMessage does not let exceptions escape to its caller.
                    LogFallback("Error: " + message + "\n[ErrorCode:0X004FF221]");
                }
            }
            // エラー
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ログを書き込みます。
        /// </summary>
        /// <param name="s">書き込むデータ。</param>
        internal static void LogFallback(string s)
        {
        }

        /// <summary>
        /// アプリケーションの実行ファイルのパスを取得します。
        /// </summary>
        /// <returns>実行ファイルのパス。</returns>
        private static string GetExecutablePath()
        {
            // エラー回避
            try
            {
                // パスが未取得の場合
                if (ExecutablePath == null)
                {
                    // Assemblyを取得
                    Assembly oAssembly = Assembly.GetEntryAssembly();

                    // エントリーアセンブリがNull（dllで動かしてる）場合
                    if (oAssembly == null)
                    {
                        // エラー回避
                        try
                        {
                            // win32APIでファイルパスを取得
                            StringBuilder sbFileName = new StringBuilder(260);
                            // With a null module handle, GetModuleFileName returns the path of the
                            // current process's executable. The 260-character buffer matches the
                            // classic MAX_PATH limit, and the API truncates any longer path to
                            // fit.
                            GetModuleFileName(System.IntPtr.Zero, sbFileName, sbFileName.Capacity);

                            // ファイルのパスを取得
                            ExecutablePath = System.IO.Path.GetFullPath(sbFileName.ToString());
                        }
                        // エラー処理
                        catch
                        {
                            // Assemblyのファイル名
                            string sFileName = oAssembly.EscapedCodeBase;

                            // Urlを作る
                            Uri appUri = new Uri(sFileName);

                            // Schemeが"file"の場合
                            if (appUri.Scheme == "file")
                            {
                                ExecutablePath = ToLocalFilePath(sFileName);
                            }
                            // それ以外
                            else
                            {
                                ExecutablePath = appUri.ToString();
                            }
                        }
                    }
                    else
                    {
                        // Assemblyのファイル名
                        string sFileName = oAssembly.EscapedCodeBase;

                        // Urlを作る
                        Uri appUri = new Uri(sFileName);

                        // Schemeが"file"の場合
                        if (appUri.Scheme == "file")
                        {
                            // A file: code base goes through ToLocalFilePath, which returns
                            // Uri.LocalPath followed by any fragment, turning the escaped URI into
                            // an ordinary local path. Storing the result in ExecutablePath lets
                            // later calls return it directly without inspecting the assembly
                            // again.
                            ExecutablePath = ToLocalFilePath(sFileName);
                        }
                        // それ以外
                        else
                        {
                            // Any other scheme keeps the full URI text as the path. If an
                            // exception occurs before ExecutablePath is assigned, the method
                            // returns an empty string and leaves the field null, so the next call
                            // tries again.
                            ExecutablePath = appUri.ToString();
                        }
                    }
                }
            }
            // エラー発生
            catch
            {
                // 空を返します。
                return "";
            }

            // 実行ファイルのパスを返します。
            return ExecutablePath;
        }

        /// <summary>
        /// Uri形式のパスをローカルのパスに変換します。
        /// </summary>
        /// <param name="sPath">変換するパス。</param>
        /// <returns>ローカルのパス。</returns>
        internal static string ToLocalFilePath(string sPath)
        {
            // 変身
            Uri appUri = new Uri(sPath);

            // パスを戻す
            return appUri.LocalPath + appUri.Fragment;
        }

        /// <summary>GlobalArgを作る。PC1個用
        /// ハードウェアIDからアプリケーション管理用のIDを作ります。
        /// </summary>
        /// <param name="b3">3番目。</param>
        /// <param name="b8">8番目。</param>
        /// <param name="b13">13番目。</param>
        /// <param name="b18">18番目。</param>
        /// <param name="b23">先頭。</param>
        /// <param name="c">最後。</param>
        /// <param name="bRenew">保存済みのIDを使うか。</param>
        /// <returns>アプリケーション管理用のID。</returns>
        internal static string BuildPrimaryKey(bool b3, bool b8, bool b13, bool b18, bool b23, bool c, bool bRenew)
        {
            // メモリの干渉を防ぐ
            lock (ConfigLock)
            {
                // ハードウェアIDがNullでなかったら
                if (bRenew && CachedKeyPrimary != null && CachedKeyPrimary.Length >= 29)
                {
                    // アプリケーション管理用のIDを作って返します。
                    return BuildKeyFromCache(CachedKeyPrimary, b3, b8, b13, b18, b23, c);
                }

                // 新しくような場合
                string sArg = "";
                // Group one comes from the system identifier when b23 is set. Otherwise it is the
                // fixed text "AP93-", which already ends in its dash.
                if (b23)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetSystemIdentifier()));

                    // 先頭の文字を挿入
                    sArg = bNum[3].ToString("X");
                    // ToString("X") gives uppercase hex with no padding: byte 0x0A becomes "A" and
                    // byte 0x3C becomes "3C". A freshly built group therefore holds two to four
                    // characters, not always four.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    sArg = "AP93-";
                }

                // 3番目を指定する場合
                if (b3)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(ReadSerialNumber()));

                    // 3番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group two, with b3 set, takes bytes 3 and 11 of bdr applied to the UTF-16
                    // bytes of ReadSerialNumber. Every hardware-backed group in this file reads
                    // those same two indexes.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 3番目の数字と同じ文字を挿入
                    sArg += bNum[6].ToString("X");
                    // With b3 cleared, the group comes from bdr applied to the key text so far,
                    // here bytes 6 and 7. For example, if b23 is also cleared, the input is
                    // "AP93-", which Encoding.Unicode turns into 10 bytes, so this group then
                    // depends only on that constant.
                    sArg = sArg + bNum[7].ToString("X") + "-";
                }

                // 8番目を指定する場合
                if (b8)
                {
                    // In this builder, group three comes from GetDiskSerialNumber.
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetDiskSerialNumber()));

                    // 8番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // The dash goes after both hex bytes, so the next filler group hashes a prefix
                    // that ends in a dash.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 8番目の数字と同じ文字を挿入
                    sArg += bNum[15].ToString("X");
                    // The filler for group three reads index 15, so it relies on bdr returning at
                    // least 16 bytes. A shorter array would throw IndexOutOfRangeException out of
                    // the method, and the lock statement would still release ConfigLock.
                    sArg = sArg + bNum[7].ToString("X") + "-";
                }

                // 13番目を指定する場合
                if (b13)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetBaseboardId()));

                    // 13番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group four comes from GetBaseboardId. Each filler group hashes the whole
                    // prefix, so changing the source, the flag or the order of any earlier group
                    // changes every later filler group as well.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 13番目の数字と同じ文字を挿入
                    sArg += bNum[2].ToString("X");
                    // The filler for group four uses bytes 2 and 14 of the hashed prefix.
                    sArg = sArg + bNum[14].ToString("X") + "-";
                }

                // 18番目を指定する場合
                if (b18)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetDiskId()));

                    // 18番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // In this builder, group five comes from GetDiskId. That source is the only
                    // one that differs from BuildSecondaryKey.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 18番目の数字と同じ文字を挿入
                    sArg += bNum[1].ToString("X");
                    // The filler for group five uses bytes 1 and 9 of the hashed four-group
                    // prefix.
                    sArg = sArg + bNum[9].ToString("X") + "-";
                }

                // 最後を指定する場合
                if (c)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetUuid()));

                    // 最後の文字を挿入
                    sArg += bNum[3].ToString("X");
                    // The last group gets no trailing dash, so the key has exactly four dashes
                    // separating five groups.
                    sArg += bNum[11].ToString("X");
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 最後の文字を挿入
                    sArg += bNum[6].ToString("X");
                    // The final filler takes bytes 6 and 8 over the full prefix, dashes included.
                    // The same flags and the same earlier groups therefore always give the same
                    // ending.
                    sArg += bNum[8].ToString("X");
                }

                // アプリケーション管理用のIDを返します。
                return sArg;
            }
        }

        ///<summary>
        ///既定のキー文字列を返します。
        ///</summary>
        ///<returns>キー文字列</returns>
        internal static string GetDefaultKeyText()
        {
            // The default key text is looked up in ResourceStrings by a numeric id rather than
            // written here as a literal.
            return ResourceStrings.bdu(18460);
        }

        ///<summary>
        ///キーの種類を返します。
        ///</summary>
        ///<returns>キーの種類</returns>
        internal static string GetKeyMode()
        {
            // BuildKeyForMode compares this looked-up value with the exact string "Global", so the
            // resource value decides which builder runs.
            return ResourceStrings.bdu(18544);
        }

        ///<summary>
        ///GlobalArgを作る。キーの種類に応じて作ります。
        ///ハードウェアIDからアプリケーション管理用のIDを作ります。
        ///</summary>
        ///<param name="b3">3番目。</param>
        ///<param name="b8">8番目。</param>
        ///<param name="b13">13番目。</param>
        ///<param name="b18">18番目。</param>
        ///<param name="b23">先頭。</param>
        ///<param name="c">最後。</param>
        /// <returns>アプリケーション管理用のID。</returns>
        internal static string BuildKeyForMode(bool b3, bool b8, bool b13, bool b18, bool b23, bool c)
        {
            // String == is ordinal and case-sensitive, so any other value, including an empty
            // string or a differently cased spelling, takes the tertiary branch.
            if (GetKeyMode() == "Global")
            {
                // Both branches pass bRenew as true, so a cached key of valid length for the
                // chosen builder is preferred over fresh hardware queries. BuildPrimaryKey is not
                // reached through this method.
                return BuildSecondaryKey(b3, b8, b13, b18, b23, c, true);
            }
            else
            {
                // The tertiary builder differs from the secondary one in its group three and group
                // five sources, GetMacAddressKey and GetNetworkKey.
                return BuildTertiaryKey(b3, b8, b13, b18, b23, c, true);
            }
        }

        /// <summary>値を返します。
        /// リターン値を作ります。
        /// Global用
        /// </summary>
        /// <param name="b3">3番目</param>
        /// <param name="b8">8番目</param>
        /// <param name="b13">13番目</param>
        /// <param name="b18">18番目</param>
        /// <param name="b23">先頭</param>
        /// <param name="c">最後</param>
        /// <param name="bRenew">保存済みのIDを使うか。</param>
        /// <returns>リターン値</returns>
        internal static string BuildSecondaryKey(bool b3, bool b8, bool b13, bool b18, bool b23, bool c, bool bRenew)
        {
            // メモリの干渉を防ぐ
            lock (ConfigLock)
            {
                // ハードウェアIDがNullでなかったら
                if (bRenew && CachedKeySecondary != null && CachedKeySecondary.Length >= 29)
                {
                    // アプリケーション管理用のIDを作って返します。
                    return BuildKeyFromCache(CachedKeySecondary, b3, b8, b13, b18, b23, c);
                }

                // 新しくような場合
                string sArg = "";
                // This builder keeps the group layout and filler indexes of BuildPrimaryKey, but
                // reads CachedKeySecondary. Given the same values from the hardware getters, its
                // first four groups match the primary builder's for the same flags.
                if (b23)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetSystemIdentifier()));

                    // 先頭の文字を挿入
                    sArg = bNum[3].ToString("X");
                    // As in the other builders, the dash is appended only after both hex bytes of
                    // group one are in place.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    sArg = "AP93-";
                }

                // 3番目を指定する場合
                if (b3)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(ReadSerialNumber()));

                    // 3番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group two comes from ReadSerialNumber, the same source used by the other two
                    // builders.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 3番目の数字と同じ文字を挿入
                    sArg += bNum[6].ToString("X");
                    // These are the same bytes 6 and 7 as in the primary builder, so a cleared b3
                    // gives the same group there whenever group one matches.
                    sArg = sArg + bNum[7].ToString("X") + "-";
                }

                // 8番目を指定する場合
                if (b8)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetDiskSerialNumber()));

                    // 8番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group three comes from GetDiskSerialNumber here too.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 8番目の数字と同じ文字を挿入
                    sArg += bNum[15].ToString("X");
                    // The filler reads bytes 15 and 7 of the prefix, so the bdr result must again
                    // be at least 16 bytes long.
                    sArg = sArg + bNum[7].ToString("X") + "-";
                }

                // 13番目を指定する場合
                if (b13)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetBaseboardId()));

                    // 13番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group four comes from GetBaseboardId, the same source used by all three
                    // builders.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 13番目の数字と同じ文字を挿入
                    sArg += bNum[2].ToString("X");
                    // The filler for group four uses bytes 2 and 14.
                    sArg = sArg + bNum[14].ToString("X") + "-";
                }

                // 18番目を指定する場合
                if (b18)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetPrimaryMacAddress()));

                    // 18番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group five is the one hardware source unique to this builder:
                    // GetPrimaryMacAddress.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 18番目の数字と同じ文字を挿入
                    sArg += bNum[1].ToString("X");
                    // The filler for group five uses bytes 1 and 9 of the prefix built so far.
                    sArg = sArg + bNum[9].ToString("X") + "-";
                }

                // 最後を指定する場合
                if (c)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetUuid()));

                    // 最後の文字を挿入
                    sArg += bNum[3].ToString("X");
                    // The last group has no dash after it.
                    sArg += bNum[11].ToString("X");
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 最後の文字を挿入
                    sArg += bNum[6].ToString("X");
                    // Bytes 6 and 8 of the hashed four-group prefix close the key when c is
                    // cleared.
                    sArg += bNum[8].ToString("X");
                }

                // アプリケーション管理用のIDを返します。
                return sArg;
            }
        }

        /// <summary>
        /// 保存済みのIDからアプリケーション管理用のIDを作ります。
        /// </summary>
        /// <param name="sCache">保存済みのID</param>
        /// <param name="b3">3番目</param>
        /// <param name="b8">8番目</param>
        /// <param name="b13">13番目</param>
        /// <param name="b18">18番目</param>
        /// <param name="b23">先頭</param>
        /// <param name="c">最後</param>
        /// <returns>リターン値</returns>
        internal static string BuildKeyFromCache(string sCache, bool b3, bool b8, bool b13, bool b18, bool b23, bool c)
        {
            // The cached key is expected as five four-character groups, with dashes at offsets 4,
            // 9, 14, 19 and 24. Callers check for at least 29 characters so that every Substring
            // below stays in range.
            string sArg = "";

            // 先頭を指定する場合
            if (b23)
            {
                // A set flag copies that group's four characters from the cache, here characters 0
                // to 3. The cache's own dash is not copied; a new one is appended.
                sArg = sCache.Substring(0, 4) + "-";
            }
            else
            {
                // A cleared b23 falls back to "AP93-", exactly as the fresh builders do, so the
                // filler groups that follow hash the same prefix.
                sArg = "AP93-";
            }

            // 3番目を指定する場合
            if (b3)
            {
                // Group two is cache characters 5 to 8.
                sArg = sArg + sCache.Substring(5, 4) + "-";
            }
            else
            {
                // A cleared flag recomputes the filler from the prefix assembled here, using the
                // fresh builders' indexes. The result follows the groups taken from the cache, not
                // any filler stored in the cache.
                byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));
                sArg += bNum[6].ToString("X");
                // The dash goes after both bytes, as in the fresh builders, so later fillers hash
                // a matching prefix.
                sArg = sArg + bNum[7].ToString("X") + "-";
            }

            // 8番目を指定する場合
            if (b8)
            {
                // Group three is cache characters 10 to 13.
                sArg = sArg + sCache.Substring(10, 4) + "-";
            }
            else
            {
                byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));
                // Bytes 15 and 7 match the fresh builders' filler for group three.
                sArg += bNum[15].ToString("X");
                sArg = sArg + bNum[7].ToString("X") + "-";
            }

            // 13番目を指定する場合
            if (b13)
            {
                // Group four is cache characters 15 to 18.
                sArg = sArg + sCache.Substring(15, 4) + "-";
            }
            else
            {
                byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));
                // Bytes 2 and 14 match the fresh builders' filler for group four.
                sArg += bNum[2].ToString("X");
                sArg = sArg + bNum[14].ToString("X") + "-";
            }

            // 18番目を指定する場合
            if (b18)
            {
                // Group five is cache characters 20 to 23.
                sArg = sArg + sCache.Substring(20, 4) + "-";
            }
            else
            {
                byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));
                // Bytes 1 and 9 match the fresh builders' filler for group five.
                sArg += bNum[1].ToString("X");
                sArg = sArg + bNum[9].ToString("X") + "-";
            }

            // 最後を指定する場合
            if (c)
            {
                // The last group is cache characters 25 to 28, which is why callers require at
                // least 29 characters. Anything past index 28 is ignored.
                sArg += sCache.Substring(25, 4);
            }
            else
            {
                byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));
                // Bytes 6 and 8 close the key with no dash, matching the fresh builders.
                sArg += bNum[6].ToString("X");
                sArg += bNum[8].ToString("X");
            }

            // アプリケーション管理用のIDを返します。
            return sArg;
        }

        /// <summary>値を返します。
        /// リターン値を作ります。
        /// 1台複数起動用
        /// </summary>
        /// <param name="b3">3番目</param>
        /// <param name="b8">8番目</param>
        /// <param name="b13">13番目</param>
        /// <param name="b18">18番目</param>
        /// <param name="b23">先頭</param>
        /// <param name="c">最後</param>
        /// <param name="bRenew">保存済みのIDを使うか。</param>
        /// <returns>リターン値</returns>
        internal static string BuildTertiaryKey(bool b3, bool b8, bool b13, bool b18, bool b23, bool c, bool bRenew)
        {
            // メモリの干渉を防ぐ
            lock (ConfigLock)
            {
                // ハードウェアIDがNullでなかったら
                if (bRenew && CachedKeyTertiary != null && CachedKeyTertiary.Length >= 29)
                {
                    // アプリケーション管理用のIDを作って返します。
                    return BuildKeyFromCache(CachedKeyTertiary, b3, b8, b13, b18, b23, c);
                }

                // 新しくような場合
                string sArg = "";
                // This builder keeps the same layout and filler indexes, but reads
                // CachedKeyTertiary. It takes group three from GetMacAddressKey and group five
                // from GetNetworkKey.
                if (b23)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetSystemIdentifier()));

                    // 先頭の文字を挿入
                    sArg = bNum[3].ToString("X");
                    // Group one is built from bytes 3 and 11 of the hashed system identifier, like
                    // the other builders.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    sArg = "AP93-";
                }

                // 3番目を指定する場合
                if (b3)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(ReadSerialNumber()));

                    // 3番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group two comes from ReadSerialNumber, shared with the other builders.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 3番目の数字と同じ文字を挿入
                    sArg += bNum[6].ToString("X");
                    // The filler for group two uses bytes 6 and 7 of the hashed prefix.
                    sArg = sArg + bNum[7].ToString("X") + "-";
                }

                // 8番目を指定する場合
                if (b8)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetMacAddressKey()));

                    // 8番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group three comes from GetMacAddressKey, which is the first point where this
                    // builder's output can differ from the primary and secondary builders.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 8番目の数字と同じ文字を挿入
                    sArg += bNum[15].ToString("X");
                    // Because this filler hashes the prefix, it still matches the other builders
                    // when b8 is cleared and the earlier groups are equal.
                    sArg = sArg + bNum[7].ToString("X") + "-";
                }

                // 13番目を指定する場合
                if (b13)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetBaseboardId()));

                    // 13番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group four comes from GetBaseboardId. A set b8 changes the prefix, which
                    // shifts any later filler groups.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 13番目の数字と同じ文字を挿入
                    sArg += bNum[2].ToString("X");
                    // The filler for group four uses bytes 2 and 14.
                    sArg = sArg + bNum[14].ToString("X") + "-";
                }

                // 18番目を指定する場合
                if (b18)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetNetworkKey()));

                    // 18番目の数字と同じ文字を挿入
                    sArg += bNum[3].ToString("X");
                    // Group five comes from GetNetworkKey, which is unique to this builder.
                    sArg = sArg + bNum[11].ToString("X") + "-";
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 18番目の数字と同じ文字を挿入
                    sArg += bNum[1].ToString("X");
                    // The filler for group five uses bytes 1 and 9.
                    sArg = sArg + bNum[9].ToString("X") + "-";
                }

                // 最後を指定する場合
                if (c)
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(GetUuid()));

                    // 最後の文字を挿入
                    sArg += bNum[3].ToString("X");
                    // The last group comes from GetUuid, as in every builder, and ends without a
                    // dash.
                    sArg += bNum[11].ToString("X");
                }
                else
                {
                    // ハードウェアIDを計算するのに使う文字列
                    byte[] bNum = ResourceStrings.bdr(Encoding.Unicode.GetBytes(sArg));

                    // 最後の文字を挿入
                    sArg += bNum[6].ToString("X");
                    // When c is cleared, bytes 6 and 8 over the four-group prefix end the key.
                    sArg += bNum[8].ToString("X");
                }

                // アプリケーション管理用のIDを返します。
                return sArg;
            }
        }
    }

}
