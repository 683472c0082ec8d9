using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;

namespace App.Licensing
{
    internal partial class LicenseValidator : LicenseProvider
    {
        internal partial class HeartbeatMonitor
        {
            #region METHODS

            /// <summary>
            /// Sends a type 0x2 request and, on a valid reply, moves issuedAt to now, which
            /// restarts the interval that OnTick measures. Every exception is swallowed, so a
            /// failed exchange leaves issuedAt as it was and OnTick later expires the heartbeat.
            /// </summary>
            internal void Ping()
            {
                try
                {
                    byte[] machineidbytes = BitConverter.GetBytes(licenseId);
                    // A fresh 8-byte random nonce per request lets a reply be tied to this request
                    // only; a replayed older reply carries a different nonce and is not accepted.
                    RandomNumberGenerator r = RandomNumberGenerator.Create();
                    byte[] rand = new byte[8];
                    r.GetBytes(rand);
                    // Request layout is 1 type byte, 8 bytes of licenseId at offset 1, the 8-byte
                    // nonce at 9, 16 bytes of installId at 17, then extraData from 33. With 10
                    // bytes of extraData the request is 43 bytes long.
                    byte[] payload = new byte[33 + extraData.Length];

                    payload[0] = 0x2;
                    Array.Copy(machineidbytes, 0, payload, 1, 8);
                    Array.Copy(rand, 0, payload, 9, 8);
                    Array.Copy(installId.ToByteArray(), 0, payload, 17, 16);
                    Array.Copy(extraData, 0, payload, 33, extraData.Length);

                    LicenseEncryptor csp = new LicenseEncryptor(licenseKey);
                    // Activate2 performs the exchange and returns the encrypted reply; a null
                    // reply or one under 8 bytes is ignored here, so issuedAt is not renewed.
                    byte[] encrypteddata = csp.Activate2(payload);

                    if (encrypteddata != null && encrypteddata.Length >= 8)
                    {
                        byte[] response = new byte[0];

                        var sa = Utilities.ResourceStrings.bdq();
                        sa.Mode = CipherMode.CBC;
                        // CreateDecryptor takes the key first and the IV second, so KeyMaterial is
                        // the key and LicenseKey the IV for this CBC decryption.
                        var ct = sa.CreateDecryptor(LicenseValidator.KeyMaterial, LicenseValidator.LicenseKey);
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                        cs.Write(encrypteddata, 0, encrypteddata.Length);
                        // FlushFinalBlock decrypts the last block and removes padding; a reply
                        // that is not a valid padded ciphertext throws here and ends up in the
                        // empty catch.
                        cs.FlushFinalBlock();

                        response = ms.ToArray();
                        ms.Close();
                        cs.Close();

                        // Only an exactly 8-byte plaintext that passes the MatchBytes check against the
                        // nonce sent above renews issuedAt.
                        if (response != null && response.Length == 8 && LicenseRecord.MatchBytes(response, 0, rand, 0, 8))
                        {
                            issuedAt = DateTime.Now;
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Timer callback that first checks whether the heartbeat has expired and, only if it
            /// has not, sends a type 0x1 request in the same format as Ping. For example, with
            /// intervalSeconds 300 and the last good reply 301 seconds ago, the expiry branch runs
            /// and no request is sent.
            /// </summary>
            internal void OnTick(Object stateInfo)
            {
                // Only a strictly greater elapsed time expires the heartbeat, so exactly
                // intervalSeconds since issuedAt still passes.
                if ((DateTime.Now - issuedAt).TotalSeconds > intervalSeconds)
                {
                    // When xlS is set the status goes straight into ilL; otherwise Od8 picks the
                    // install source and RdS or qdE receives the status. For any other source
                    // neither call runs.
                    if (Application2.LicenseRuntime.DlF().xlS)
                    {
                        Application2.LicenseRuntime.DlF().ilL = Status.StatusCode.i;
                    }
                    else
                    {
                        if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.HDD)
                        {
                            Application2.LicenseRuntime.DlF().RdS(Status.StatusCode.i);
                        }

                        if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.ExternalAssembly)
                        {
                            Application2.LicenseRuntime.DlF().qdE(Status.StatusCode.i);
                        }
                    }

                    // The timer is released before the message is shown, so no further ticks run
                    // while ShowLicenseMessage has licenseInfo on screen.
                    ReleaseTimer();
                    Application2.LicenseRuntime.QlY();
                    ShowLicenseMessage(licenseInfo);
                    // Returning here stops the expired heartbeat from sending another request.
                    return;
                }

                try
                {
                    byte[] machineidbytes = BitConverter.GetBytes(licenseId);
                    RandomNumberGenerator r = RandomNumberGenerator.Create();
                    byte[] rand = new byte[8];
                    r.GetBytes(rand);
                    byte[] payload = new byte[33 + extraData.Length];

                    payload[0] = 0x1;
                    Array.Copy(machineidbytes, 0, payload, 1, 8);
                    Array.Copy(rand, 0, payload, 9, 8);
                    Array.Copy(installId.ToByteArray(), 0, payload, 17, 16);
                    Array.Copy(extraData, 0, payload, 33, extraData.Length);

                    LicenseEncryptor csp = new LicenseEncryptor(licenseKey);
                    byte[] encrypteddata = csp.Activate2(payload);

                    if (encrypteddata != null && encrypteddata.Length >= 8)
                    {
                        byte[] response = new byte[0];

                        var sa = Utilities.ResourceStrings.bdq();
                        sa.Mode = CipherMode.CBC;
                        var ct = sa.CreateDecryptor(LicenseValidator.KeyMaterial, LicenseValidator.LicenseKey);
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                        cs.Write(encrypteddata, 0, encrypteddata.Length);
                        cs.FlushFinalBlock();

                        response = ms.ToArray();
                        ms.Close();
                        cs.Close();

                        // As in Ping, only an 8-byte plaintext equal to the nonce sent with this
                        // request renews issuedAt.
                        if (response != null && response.Length == 8 && LicenseRecord.MatchBytes(response, 0, rand, 0, 8))
                        {
                            issuedAt = DateTime.Now;
                        }
                    }
                }
                catch { }
            }

            #endregion METHODS
        }

        /// <summary>
        /// One network license session for a machine, plus a static registry of sessions keyed by
        /// machine name. Each session builds nonce-tagged requests on a timer, accepts replies that
        /// pass LicenseBlobVerifier and echo the nonce and client Guid, and fails once
        /// timeoutSeconds pass without such a reply.
        /// </summary>
        internal class ClientSession
        {
            #region FIELDS

            /// <summary>
            /// Registry shared by all sessions; the Notify, Stop, Dispose and Clear methods lock on
            /// this dictionary object while they walk or change it.
            /// </summary>
            private static Dictionary<string, ClientSession> sessions = new Dictionary<string, ClientSession>();
            internal Timer RefreshTimer;
            private ulong sessionId;
            private byte[] payload;
            private int timeoutSeconds;
            private string channelKey;
            private DateTime lastResponse;
            private Guid clientId;
            private int retryLimit;
            private hKbV0NIkrxmjDtgaD7cJbeLP channel;
            internal NetTcpBinding TcpBinding;
            internal NetworkCredential Credentials;
            internal string EndpointUrl;
            /// <summary>
            /// Set while Connect runs so a timer tick arriving meanwhile returns at once instead of
            /// opening a second channel.
            /// </summary>
            private bool isConnecting;
            internal string SessionToken;
            private LicenseBlobVerifier onFailure;
            private ChannelFactory<hKbV0NIkrxmjDtgaD7cJbeLP> channelFactory;

            #endregion FIELDS

            #region METHODS

            /// <summary>
            /// machineid fills the 8 id bytes of every request, sessionid is the Guid that replies
            /// must echo, polltime becomes the reply timeout in seconds, and settings is what
            /// NotifyFailure shows on timeout. lastResponse starts at now, so the timeout is
            /// counted from construction even before the first reply.
            /// </summary>
            public ClientSession(ulong machineid, byte[] data, Guid sessionid, int polltime, string url, int retries
                , LicenseBlobVerifier settings, hKbV0NIkrxmjDtgaD7cJbeLP wsp, ChannelFactory<hKbV0NIkrxmjDtgaD7cJbeLP> cf)
            {
                // A new random token per session is what ola receives when this session times out.
                SessionToken = System.Guid.NewGuid().ToString();
                sessionId = machineid;
                payload = data;
                clientId = sessionid;
                timeoutSeconds = polltime;
                channelKey = url;
                retryLimit = retries;
                onFailure = settings;
                channel = wsp;
                lastResponse = DateTime.Now;
                channelFactory = cf;
            }

            /// <summary>
            /// Calling Change(-1, -1) (Timeout.Infinite) stops further callbacks before the timer
            /// is disposed. Setting the field to null makes a second Stop a no-op.
            /// </summary>
            public void Stop()
            {
                if (RefreshTimer != null)
                {
                    try
                    {
                        RefreshTimer.Change(-1, -1);
                        RefreshTimer.Dispose();
                        RefreshTimer = null;
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Shuts the current channel down and always leaves channel null, so the next
            /// SendHeartbeat calls Connect again.
            /// </summary>
            internal void CloseChannel()
            {
                IChannel c = null;
                try
                {
                    if (channel != null)
                    {
                        c = (IChannel)channel;
                        // A WCF channel in the Faulted state throws from Close, so it is aborted
                        // instead; Abort also runs from the catch if Close itself fails.
                        if (c.State != CommunicationState.Faulted)
                        {
                            c.Close();
                        }
                        else
                        {
                            c.Abort();
                        }
                    }
                }
                catch
                {
                    if (c != null)
                    {
                        try
                        {
                            c.Abort();
                        }
                        catch { }
                    }
                }
                finally
                {
                    channel = null;
                }
            }

            /// <summary>
            /// Tries to open a channel from the current factory. If that throws, the factory is
            /// rebuilt from TcpBinding and EndpointUrl, with Windows credentials when Credentials
            /// is set, so later Connect calls use the new factory; channel stays null in that case
            /// and the next tick tries again.
            /// </summary>
            internal void Connect()
            {
                isConnecting = true;
                try
                {
                    channel = channelFactory.CreateChannel();
                }
                catch
                {
                    try
                    {
                        channelFactory = new ChannelFactory<hKbV0NIkrxmjDtgaD7cJbeLP>(TcpBinding,
                            new EndpointAddress(new Uri(EndpointUrl)));

                        if (Credentials != null)
                        {
                            channelFactory.Credentials.Windows.ClientCredential = Credentials;
                        }

                        channelFactory.CreateChannel();
                    }
                    catch { }
                }
                // Both paths catch every exception, so this reset always runs and a failed Connect
                // cannot leave the session blocked.
                isConnecting = false;
            }

            /// <summary>
            /// Timer callback for one session. A stateInfo of boxed true sends type 0x2 and
            /// anything else type 0x1. A request failure closes and reopens the channel without
            /// updating lastResponse, and the timeout check at the end runs whether or not a
            /// request was sent.
            /// </summary>
            internal void SendHeartbeat(Object stateInfo)
            {
                if (isConnecting)
                {
                    return;
                }
                else
                {
                    if (channel == null)
                    {
                        Connect();
                    }

                    if (channel != null)
                    {
                        try
                        {
                            byte[] machineidbytes = BitConverter.GetBytes(sessionId);
                            RandomNumberGenerator r = RandomNumberGenerator.Create();
                            byte[] rand = new byte[8];
                            r.GetBytes(rand);
                            // Same layout as the heartbeat request: type byte, 8 bytes of
                            // sessionId, 8-byte nonce at 9, the client Guid at 17, and payload
                            // from 33.
                            byte[] request = new byte[33 + payload.Length];

                            if (stateInfo is bool && (bool)stateInfo)
                            {
                                request[0] = 0x2;
                            }
                            else
                            {
                                request[0] = 0x1;
                            }

                            Array.Copy(machineidbytes, 0, request, 1, 8);
                            Array.Copy(rand, 0, request, 9, 8);
                            Array.Copy(clientId.ToByteArray(), 0, request, 17, 16);
                            Array.Copy(payload, 0, request, 33, payload.Length);

                            byte[] response = channel.EIGwTGOrLkVIf0FnPhJw9iR(request);

                            if (response != null && response.Length >= 8)
                            {
                                byte[] readable = response;

                                // The reply is read as a little-endian Int32 length, that many
                                // bytes, and then the rest. For a 100-byte reply with length 60,
                                // zbytes is the last 36 bytes.
                                if (LicenseBlobVerifier.VerifyLicense(readable))
                                {
                                    MemoryStream ms = new MemoryStream(readable);
                                    BinaryReader br = new BinaryReader(ms);
                                    ms.Position = 0;
                                    int mlength = br.ReadInt32();
                                    byte[] mbytes = br.ReadBytes(mlength);
                                    byte[] zbytes = br.ReadBytes((int)(ms.Length - 4 - mbytes.Length));
                                    br.Close();

                                    // zbytes must start with the nonce sent above followed by the
                                    // 16 Guid bytes. A zbytes shorter than 24 bytes makes
                                    // MatchBytes throw, which the catch below treats like a broken
                                    // channel.
                                    if (LicenseRecord.MatchBytes(rand, 0, zbytes, 0, 8) && LicenseRecord.MatchBytes(clientId.ToByteArray(), 0, zbytes, 8, 16))
                                    {
                                        lastResponse = DateTime.Now;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            try
                            {
                                CloseChannel();
                            }
                            catch { }

                            try
                            {
                                Connect();
                            }
                            catch { }
                        }
                    }

                    // With timeoutSeconds 120 and the last accepted reply 121 seconds ago, this
                    // branch sets the failure status, stops the timer, passes SessionToken to ola,
                    // calls QlY and shows the failure message through NotifyFailure.
                    if ((DateTime.Now - lastResponse).TotalSeconds > timeoutSeconds)
                    {
                        if (Application2.LicenseRuntime.DlF().xlS)
                        {
                            Application2.LicenseRuntime.DlF().ilL = Status.StatusCode.i;
                        }
                        else
                        {
                            if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.HDD)
                            {
                                Application2.LicenseRuntime.DlF().RdS(Status.StatusCode.i);
                            }

                            if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.ExternalAssembly)
                            {
                                Application2.LicenseRuntime.DlF().qdE(Status.StatusCode.i);
                            }
                        }

                        Stop();
                        Application2.LicenseRuntime.ola(SessionToken);
                        Application2.LicenseRuntime.QlY();
                        NotifyFailure(onFailure);
                        return;
                    }
                }
            }

            /// <summary>
            /// Holds the registry lock while each session's SendHeartbeat runs, including its
            /// network call, so sessions are served one after another and a slow channel delays the
            /// rest and any caller waiting on the lock.
            /// </summary>
            internal static void NotifyAll(object stateinfo)
            {
                Monitor.Enter(sessions);
                try
                {
                    foreach (var p in sessions)
                    {
                        p.Value.SendHeartbeat(stateinfo);
                    }
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }

            /// <summary>
            /// Does nothing when no session is registered under machinename.
            /// </summary>
            internal static void NotifySession(object stateinfo, string machinename)
            {
                Monitor.Enter(sessions);
                try
                {
                    if (sessions.ContainsKey(machinename))
                    {
                        sessions[machinename].SendHeartbeat(stateinfo);
                    }
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }

            /// <summary>
            /// Routes the session's settings to the same message display that the heartbeat monitor
            /// uses on expiry.
            /// </summary>
            private static void NotifyFailure(LicenseBlobVerifier e)
            {
                LicenseValidator.HeartbeatMonitor.ShowLicenseMessage(e);
            }

            /// <summary>
            /// Stops every session's timer but keeps the sessions and their channels in the
            /// registry.
            /// </summary>
            internal static void StopAll()
            {
                Monitor.Enter(sessions);
                try
                {
                    foreach (var p in sessions)
                    {
                        p.Value.Stop();
                    }
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }
            internal static void StopSession(string machinename)
            {
                Monitor.Enter(sessions);
                try
                {
                    if (sessions.ContainsKey(machinename))
                    {
                        sessions[machinename].Stop();
                    }
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }

            /// <summary>
            /// Reads Count without taking the registry lock.
            /// </summary>
            internal static int CountSessions()
            {
                return sessions.Count;
            }

            /// <summary>
            /// Closes every session's channel and then empties the registry. Timers are not stopped
            /// here, so StopAll or StopSession is the call that halts ticks.
            /// </summary>
            internal static void DisposeAll()
            {
                Monitor.Enter(sessions);
                try
                {
                    foreach (var p in sessions)
                    {
                        p.Value.CloseChannel();
                    }
                    sessions.Clear();
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }
            /// <summary>
            /// Closes the named session's channel before removing it, so the removed session holds
            /// no open channel; a missing name is ignored.
            /// </summary>
            internal static void DisposeSession(string machinename)
            {
                Monitor.Enter(sessions);
                try
                {
                    if (sessions.ContainsKey(machinename))
                    {
                        sessions[machinename].CloseChannel();
                        sessions.Remove(machinename);
                    }
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }

            /// <summary>
            /// Empties the registry without closing channels or stopping timers.
            /// </summary>
            internal static void ClearSessions()
            {
                Monitor.Enter(sessions);
                try
                {
                    sessions.Clear();
                }
                finally
                {
                    Monitor.Exit(sessions);
                }
            }
            /// <summary>
            /// Dictionary.Add throws ArgumentException for a machine name that is already
            /// registered. This call does not take the registry lock.
            /// </summary>
            internal static void RegisterSession(string machinename, ClientSession connect)
            {
                sessions.Add(machinename, connect);
            }

            #endregion METHODS
        }

        #region CLASSES

        /// <summary>
        /// Attempts counts watchers that have hit their limit and Threshold is how many hits are
        /// needed before acting when CheckIntegrity is set.
        /// </summary>
        private class UsageCounters
        {
            internal int Threshold;
            internal int Attempts;
        }

        /// <summary>
        /// Watcher whose first tick enforces the limit at once: the timer is disposed on entry so
        /// OnCheck runs only once per timer, and the process may be ended.
        /// </summary>
        private class ProcessWatcher
        {
            #region FIELDS

            internal static ProcessWatcher Instance;
            internal Timer CheckTimer;
            internal UsageCounters Counter;
            private bool hasCounted;
            private LicenseBlobVerifier settings;
            private System.Reflection.Assembly assembly;

            #endregion FIELDS

            #region METHODS

            public ProcessWatcher(LicenseBlobVerifier tError, Assembly k)
            {
                assembly = k;
                settings = tError;
            }

            /// <summary>
            /// Clearing Instance lets a new watcher be created in its place.
            /// </summary>
            public void Release()
            {
                if (CheckTimer != null)
                {
                    CheckTimer.Dispose();
                }
                Instance = null;
            }

            /// <summary>
            /// Adds one to Counter.Attempts on its first run and acts when the threshold rule
            /// holds. With CheckIntegrity set and Threshold 2, the first watcher to fire brings
            /// Attempts to 1 and does nothing; the second brings it to 2 and acts. Without
            /// CheckIntegrity, any Attempts above zero acts.
            /// </summary>
            internal void OnCheck(Object stateInfo)
            {
                try
                {
                    CheckTimer.Dispose();
                }
                catch { }
                // hasCounted keeps one watcher from adding more than once to Attempts, however
                // often it runs.
                if (!hasCounted)
                {
                    Counter.Attempts++;
                    hasCounted = true;
                }

                try
                {
                    if ((settings.CheckIntegrity && Counter.Threshold <= Counter.Attempts) || (!settings.CheckIntegrity && Counter.Attempts > 0))
                    {
                        // ShowNag selects status ip rather than iy for wdW; rdx then supplies the
                        // status passed to RdS or qdE according to the install source from Od8.
                        if (settings != null && settings.ShowNag == true)
                        {
                            Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.ip);
                        }
                        else
                        {
                            Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.iy);
                        }

                        if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.HDD)
                        {
                            Application2.LicenseRuntime.DlF().RdS(Application2.LicenseRuntime.DlF().rdx());
                        }

                        if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.ExternalAssembly)
                        {
                            Application2.LicenseRuntime.DlF().qdE(Application2.LicenseRuntime.DlF().rdx());
                        }

                        if (settings.CheckOsVersion)
                        {
                            if (settings.CheckMacAddress)
                            {
                                // The restart timer ends the process on its first tick, due
                                // SelectedIndex milliseconds from now, whatever happens after this
                                // point.
                                if (LicenseValidator.IsPrivileged)
                                {
                                    LicenseValidator.ExpiryWatcher.RestartTimer = new System.Threading.Timer(new TimerCallback(new LicenseValidator.ExpiryWatcher().OnRestartTick), null, LicenseValidator.SelectedIndex, 30000);
                                }

                                try
                                {
                                    // Disabling the main window blocks input to it while the
                                    // message is shown; a process with no window makes this throw,
                                    // and the throw is ignored.
                                    LicenseValidator.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                }
                                catch { }
                            }

                            // The message text here is settings.SupportPhone, shown only when
                            // CheckOsVersion is set.
                            LicenseValidator.ShowMessage(settings.SupportPhone);
                        }
                        Application2.LicenseRuntime.rl2();

                        if (settings.CheckMacAddress)
                        {
                            try
                            {
                                // Exit code 1 ends the process right away. This runs only with
                                // CheckMacAddress set; otherwise the method returns and the
                                // process keeps running.
                                LicenseValidator.TerminateProcess(LicenseValidator.GetCurrentProcess(), 1);
                            }
                            catch { }
                        }

                        return;
                    }
                }
                catch { }
            }

            #endregion METHODS
        }

        /// <summary>
        /// Holds the one static restart timer the watchers create. Its callback ends the process on
        /// the first tick and never runs a second time.
        /// </summary>
        private class ExpiryWatcher
        {
            #region FIELDS

            /// <summary>
            /// Static, so a watcher that starts a new timer replaces the reference to any earlier
            /// one.
            /// </summary>
            internal static System.Threading.Timer RestartTimer;

            #endregion FIELDS

            #region METHODS

            public ExpiryWatcher() { }
            /// <summary>
            /// Disposing RestartTimer first stops the 30000 ms period from firing again; rl2 then
            /// runs before the process ends with exit code 1.
            /// </summary>
            internal void OnRestartTick(Object stateInfo)
            {
                RestartTimer.Dispose();
                Application2.LicenseRuntime.rl2();
                try
                {
                    LicenseValidator.TerminateProcess(LicenseValidator.GetCurrentProcess(), 1);
                }
                catch { }

            }

            #endregion METHODS
        }


        /// <summary>
        /// Enforces the expiry date in settings.NextCheckTime against a stored IssuedOn value that only moves
        /// forward.
        /// </summary>
        private class ServerMonitor
        {
            #region FIELDS

            internal static ServerMonitor Instance;
            internal Timer ExpiryTimer;
            internal UsageCounters Counter;
            private bool hasCounted;
            private LicenseBlobVerifier settings;
            private LicenseData state;
            private Type stateType;
            private byte[] keyData;
            private byte[] iv;

            #endregion FIELDS

            #region METHODS

            /// <summary>
            /// passA and passB are stored as keyData and iv; the empty arrays assigned first are
            /// replaced right away by these values.
            /// </summary>
            public ServerMonitor(LicenseBlobVerifier tError, LicenseData p, Type wtype, byte[] passA, byte[] passB)
            {
                keyData = new byte[0];
                iv = new byte[0];
                settings = tError;
                state = p;
                stateType = wtype;
                keyData = passA;
                iv = passB;
            }

            public void Release()
            {
                if (ExpiryTimer != null)
                {
                    ExpiryTimer.Dispose();
                }
                Instance = null;
            }

            /// <summary>
            /// Runs under LicenseValidator.SyncRoot so its read, update and save of state via bjc
            /// do not interleave with other watchers using the same lock.
            /// </summary>
            internal void OnCheck(Object stateInfo)
            {
                lock (LicenseValidator.SyncRoot)
                {
                    // IssuedOn only ever moves forward. If the clock is set earlier than the
                    // stored value, it stays put, so turning the clock back does not undo time
                    // already counted against settings.NextCheckTime.
                    if (System.DateTime.Compare(System.DateTime.Now, state.IssuedOn) >= 0)
                    {
                        state.IssuedOn = System.DateTime.Now;
                        LicenseValidator.bjc(ref state, stateType, true, null);
                    }
                    // With NextCheckTime at noon and a tick at 12:05, IssuedOn is 12:05, so the
                    // limit is reached. Setting the clock back afterwards does not help, because
                    // IssuedOn does not move back.
                    if (state.IssuedOn >= settings.NextCheckTime)
                    {
                        if (!hasCounted)
                        {
                            Counter.Attempts++;
                            hasCounted = true;
                        }
                        if ((settings.CheckIntegrity && Counter.Threshold <= Counter.Attempts) || (!settings.CheckIntegrity && Counter.Attempts > 0))
                        {
                            try
                            {
                                if (settings != null && settings.ShowNag == true)
                                {
                                    Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.ip);
                                }
                                else
                                {
                                    Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.iy);
                                }

                                if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.HDD)
                                {
                                    Application2.LicenseRuntime.DlF().RdS(Application2.LicenseRuntime.DlF().rdx());
                                }

                                if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.ExternalAssembly)
                                {
                                    Application2.LicenseRuntime.DlF().qdE(Application2.LicenseRuntime.DlF().rdx());
                                }


                                // The timer is disposed only when the threshold rule holds. Below
                                // Threshold it keeps ticking, and hasCounted prevents a second
                                // count.
                                ExpiryTimer.Dispose();
                                if (settings.CheckUserName)
                                {
                                    // BackupServerUrl holds the message template; the SettingKey19
                                    // marker becomes the expiry time and SettingKey20 the current
                                    // time, both as DateTime.ToString text.
                                    string message = settings.BackupServerUrl;
                                    message = message.Replace(LicenseFieldKeys.SettingKey19, settings.NextCheckTime.ToString());
                                    message = message.Replace(LicenseFieldKeys.SettingKey20, System.DateTime.Now.ToString());

                                    if (settings.CheckMacAddress)
                                    {
                                        if (LicenseValidator.IsPrivileged)
                                        {
                                            LicenseValidator.ExpiryWatcher.RestartTimer = new System.Threading.Timer(new TimerCallback(new LicenseValidator.ExpiryWatcher().OnRestartTick), null, LicenseValidator.SelectedIndex, 30000);
                                        }

                                        try
                                        {
                                            LicenseValidator.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                        }
                                        catch { }
                                    }

                                    LicenseValidator.ShowMessage(message);
                                }
                                Application2.LicenseRuntime.rl2();

                                if (settings.CheckMacAddress)
                                {
                                    try
                                    {
                                        LicenseValidator.TerminateProcess(LicenseValidator.GetCurrentProcess(), 1);
                                    }
                                    catch { }
                                }

                                // Returning inside the try skips nothing else; the empty catch
                                // makes any failure in these steps end the tick silently.
                                return;
                            }
                            catch { }
                        }
                    }
                }
            }

            #endregion METHODS
        }

        /// <summary>
        /// Counts days of use in state.Edition, with state.ExpiresOn acting as the time of the last
        /// count, and enforces settings.GraceDays on that count.
        /// </summary>
        private class HeartbeatClient
        {
            #region FIELDS

            internal static HeartbeatClient Instance;
            internal Timer UsageTimer;
            private LicenseBlobVerifier settings;
            private LicenseData state;
            internal UsageCounters Counter;
            private bool hasCounted;
            private Type stateType;
            private byte[] keyData;
            private byte[] iv;

            #endregion FIELDS

            #region METHODS

            public HeartbeatClient(LicenseBlobVerifier tError, LicenseData p, Type wtype, byte[] passA, byte[] passB)
            {
                keyData = new byte[0];
                iv = new byte[0];
                settings = tError;
                state = p;
                stateType = wtype;
                keyData = passA;
                iv = passB;
            }

            public void Release()
            {
                if (UsageTimer != null)
                {
                    UsageTimer.Dispose();
                }
                Instance = null;
            }

            /// <summary>
            /// Runs under SyncRoot. It adds whole days that have passed since ExpiresOn to Edition,
            /// saves state, reports Edition through Dd0, and acts once Edition exceeds GraceDays
            /// under the threshold rule.
            /// </summary>
            internal void OnCheck(Object stateInfo)
            {
                lock (LicenseValidator.SyncRoot)
                {
                    // This is true whenever at least one whole day lies between now and ExpiresOn,
                    // in either direction, because Math.Abs turns a backward gap into a positive
                    // one.
                    if (state.Edition != state.Edition + Math.Abs(DateTime.Now.Subtract(state.ExpiresOn).Days))
                    {
                        // Days are added only when now is later than ExpiresOn. For a clock set
                        // back, ExpiresOn is still reset to now below but Edition keeps its value.
                        // For example, ExpiresOn three days ago and Edition 5 give Edition 8 with
                        // ExpiresOn now.
                        if(DateTime.Now.CompareTo(state.ExpiresOn) > 0)
                        {
                            state.Edition += Math.Abs(DateTime.Now.Subtract(state.ExpiresOn).Days);
                        }
                        DateTime now = DateTime.Now;
                        state.ExpiresOn = now;
                        Application2.LicenseRuntime.DlF().Dd0(state.Edition);
                        LicenseValidator.bjc(ref state, stateType, true, null);
                    }
                    // Strictly greater: with GraceDays 30, day 30 still passes and day 31 acts.
                    if (state.Edition > settings.GraceDays)
                    {
                        if (!hasCounted)
                        {
                            Counter.Attempts++;
                            hasCounted = true;
                        }
                        if ((settings.CheckIntegrity && Counter.Threshold <= Counter.Attempts) || (!settings.CheckIntegrity && Counter.Attempts > 0))
                        {
                            try
                            {
                                if (settings != null && settings.ShowNag == true)
                                {
                                    Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.ip);
                                }
                                else
                                {
                                    Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.iy);
                                }

                                if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.HDD)
                                {
                                    Application2.LicenseRuntime.DlF().RdS(Application2.LicenseRuntime.DlF().rdx());
                                }

                                if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.ExternalAssembly)
                                {
                                    Application2.LicenseRuntime.DlF().qdE(Application2.LicenseRuntime.DlF().rdx());
                                }


                                UsageTimer.Dispose();
                                if (settings.CheckCpuId)
                                {
                                    // Days left for the message, clamped at zero; Edition 33 with
                                    // GraceDays 30 gives -3, shown as 0.
                                    int daysL = settings.GraceDays - state.Edition;
                                    if (daysL < 0) daysL = 0;
                                    // ServerUrl holds the message template; SettingKey15 is
                                    // replaced with days used, SettingKey18 with GraceDays, and
                                    // SettingKey16 with days left.
                                    string message = settings.ServerUrl;
                                    message = message.Replace(LicenseFieldKeys.SettingKey15, state.Edition.ToString());
                                    message = message.Replace(LicenseFieldKeys.SettingKey18, settings.GraceDays.ToString());
                                    message = message.Replace(LicenseFieldKeys.SettingKey16, daysL.ToString());
                                    if (settings.CheckMacAddress)
                                    {
                                        if (LicenseValidator.IsPrivileged)
                                        {
                                            LicenseValidator.ExpiryWatcher.RestartTimer = new System.Threading.Timer(new TimerCallback(new LicenseValidator.ExpiryWatcher().OnRestartTick), null, LicenseValidator.SelectedIndex, 30000);
                                        }

                                        try
                                        {
                                            LicenseValidator.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                        }
                                        catch { }
                                    }

                                    LicenseValidator.ShowMessage(message);
                                }
                                Application2.LicenseRuntime.rl2();

                                if (settings.CheckMacAddress)
                                {
                                    try
                                    {
                                        LicenseValidator.TerminateProcess(LicenseValidator.GetCurrentProcess(), 1);
                                    }
                                    catch { }
                                }

                                return;
                            }
                            catch { }
                        }
                    }
                }
            }

            #endregion METHODS
        }
        /// <summary>
        /// Counts ticks in state.MaxDevices, saving and reporting the count on every tick, and
        /// enforces settings.CacheMinutes on that count.
        /// </summary>
        private class ServerChecker
        {
            #region FIELDS

            internal static ServerChecker Instance;
            internal Timer CountTimer;
            private LicenseBlobVerifier settings;
            private LicenseData state;
            internal UsageCounters Counter;
            private bool hasCounted;
            private Type stateType;
            private byte[] keyData;
            private byte[] iv;

            #endregion FIELDS

            #region METHODS

            public ServerChecker(LicenseBlobVerifier tError, LicenseData p, Type wtype, byte[] passA, byte[] passB)
            {
                keyData = new byte[0];
                iv = new byte[0];
                settings = tError;
                state = p;
                stateType = wtype;
                keyData = passA;
                iv = passB;
            }

            public void Release()
            {
                if (CountTimer != null)
                {
                    CountTimer.Dispose();
                }
                Instance = null;
            }

            /// <summary>
            /// Each tick adds one to MaxDevices, passes it to e1K and saves state with bjc before
            /// testing the limit, so the count survives even when the limit is not reached.
            /// </summary>
            internal void OnCheck(Object stateInfo)
            {
                lock (LicenseValidator.SyncRoot)
                {
                    state.MaxDevices++;

                    Application2.LicenseRuntime.DlF().e1K(state.MaxDevices);
                    LicenseValidator.bjc(ref state, stateType, true, null);

                    // Inclusive: with CacheMinutes 10, the tick that brings MaxDevices to 10
                    // reaches the limit.
                    if (state.MaxDevices >= settings.CacheMinutes)
                    {
                        if (!hasCounted)
                        {
                            Counter.Attempts++;
                            hasCounted = true;
                        }
                        if ((settings.CheckIntegrity && Counter.Threshold <= Counter.Attempts) || (!settings.CheckIntegrity && Counter.Attempts > 0))
                        {
                            if (settings != null && settings.ShowNag == true)
                            {
                                Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.ip);
                            }
                            else
                            {
                                Application2.LicenseRuntime.DlF().wdW(Status.StatusCode.iy);
                            }

                            if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.HDD)
                            {
                                Application2.LicenseRuntime.DlF().RdS(Application2.LicenseRuntime.DlF().rdx());
                            }

                            if (Application2.LicenseRuntime.DlF().Od8() == Product.InstallSource.ExternalAssembly)
                            {
                                Application2.LicenseRuntime.DlF().qdE(Application2.LicenseRuntime.DlF().rdx());
                            }


                            CountTimer.Dispose();
                            // With CheckDomain set, SupportEmail is the template: SettingKey25
                            // becomes the count, SettingKey26 the limit and SettingKey17 the
                            // remainder, clamped at zero.
                            if (settings.CheckDomain)
                            {
                                int usedL = settings.CacheMinutes - state.MaxDevices;
                                if (usedL < 0) usedL = 0;
                                string message = settings.SupportEmail;
                                message = message.Replace(LicenseFieldKeys.SettingKey25, state.MaxDevices.ToString());
                                message = message.Replace(LicenseFieldKeys.SettingKey26, settings.CacheMinutes.ToString());
                                message = message.Replace(LicenseFieldKeys.SettingKey17, usedL.ToString());
                                if (settings.CheckMacAddress)
                                {
                                    if (LicenseValidator.IsPrivileged)
                                    {
                                        LicenseValidator.ExpiryWatcher.RestartTimer = new System.Threading.Timer(new TimerCallback(new LicenseValidator.ExpiryWatcher().OnRestartTick), null, LicenseValidator.SelectedIndex, 30000);
                                    }

                                    try
                                    {
                                        LicenseValidator.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                    }
                                    catch { }
                                }

                                LicenseValidator.ShowMessage(message);
                            }
                            Application2.LicenseRuntime.rl2();

                            if (settings.CheckMacAddress)
                            {
                                try
                                {
                                    LicenseValidator.TerminateProcess(LicenseValidator.GetCurrentProcess(), 1);
                                    return;
                                }
                                catch { }
                            }

                            return;
                        }
                    }
                }
            }

            #endregion METHODS
        }

        /// <summary>
        /// The LicenseProvider attribute makes LicenseManager use LicenseValidator as the provider
        /// for this class.
        /// </summary>
        [LicenseProvider(typeof(LicenseValidator))]
        private class LicenseValidator2
        {
            #region METHODS

            /// <summary>
            /// Resolves a type from a metadata token through MetadataResolver and validates it
            /// through LicenseManager, which throws LicenseException when the provider grants no
            /// valid license.
            /// </summary>
            private void ValidateLicense()
            {
                LicenseManager.Validate(Type.GetTypeFromHandle(Metadata.MetadataResolver.GetTypeHandleFromToken(33554492)));
            }

            #endregion METHODS
        }

        /// <summary>
        /// License object handed out by the provider; it keeps the context and key it was built
        /// with.
        /// </summary>
        internal class LicenseInstance : License
        {
            #region FIELDS

            private object owner;
            private string licenseKey;
            /// <summary>
            /// Free slot callers may attach data to; nothing here reads it.
            /// </summary>
            internal object Tag;

            #endregion FIELDS

            #region METHODS

            public LicenseInstance(object runtimeLicenseContext, string key)
            {
                owner = runtimeLicenseContext;
                licenseKey = key;
            }

            /// <summary>
            /// Returns the key given to the constructor unchanged.
            /// </summary>
            public override string LicenseKey { get { return licenseKey; } }

            /// <summary>
            /// Empty because the instance holds no resources to release.
            /// </summary>
            public override void Dispose()
            {
            }

            #endregion METHODS
        }

        internal partial class LicenseRecord : RSA
        {
            #region FIELDS

            /// <summary>
            /// The expected 18-byte prefix that VerifySignatureBlock compares against; its byte 13
            /// must be 0, since the checked copy has that byte zeroed before the comparison.
            /// </summary>
            internal static byte[] HashPrefix;
            private const int PrivateBlockType = 0x1;
            private const int PublicBlockType = 0x2;
            internal int KeyBytes;
            internal LicenseSegment Modulus;
            internal LicenseSegment Exponent;
            internal LicenseSegment PrimeP;
            internal LicenseSegment PrimeQ;
            internal LicenseSegment Dp;
            internal LicenseSegment Dq;
            internal LicenseSegment QInverse;
            internal LicenseSegment PrivateExponent;

            #endregion FIELDS

            #region METHODS

            /// <summary>
            /// With no size given the key length is 2048 bits, so KeyBytes is 256; every buffer
            /// given to PublicEncrypt or PrivateDecrypt must be exactly that long.
            /// </summary>
            public LicenseRecord()
            {
                KeyBytes = 2048 / 8;
            }

            /// <summary>
            /// dwKeySize is in bits; 1024 gives KeyBytes 128, and a size that is not a multiple of
            /// 8 is rounded down.
            /// </summary>
            public LicenseRecord(int dwKeySize)
            {
                KeyBytes = dwKeySize / 8;
            }

            /// <summary>
            /// Clears all key parts first, so any element absent from the XML leaves its part null.
            /// A document with a DTD makes the reader throw, because DTD processing is prohibited.
            /// </summary>
            public override void FromXmlString(string xmlString)
            {
                XmlTextReader xrd = new XmlTextReader(new StringReader(xmlString));
                xrd.DtdProcessing = DtdProcessing.Prohibit;

                Modulus = Exponent = PrimeP = PrimeQ = Dp = Dq = QInverse = PrivateExponent = null;
                while (true)
                {
                    // MoveToContent skips whitespace, comments and processing instructions; None
                    // means the end of input and ends parsing.
                    XmlNodeType nt = xrd.MoveToContent();
                    switch(nt)
                    {
                        case XmlNodeType.None:
                            return;
                        case XmlNodeType.Element:
                            string name = xrd.Name;
                            // The first TryReadNumber call that returns true ends handling of this
                            // element; when all return false, ReadString consumes the element's
                            // text and parsing goes on.
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(19160), ref Modulus))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(19164), ref Exponent))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(688), ref PrimeP))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(692), ref PrimeQ))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(19168), ref Dp))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(19172), ref Dq))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(19176), ref QInverse))
                                continue;
                            if (TryReadNumber(xrd, name, Utilities.ResourceStrings.bdu(640), ref PrivateExponent))
                                continue;
                            xrd.ReadString();
                            continue;
                        // End tags of enclosing elements are consumed here; any node type other
                        // than element, end element or end of input throws ArgumentException.
                        case XmlNodeType.EndElement:
                            xrd.ReadEndElement();
                            continue;
                        default:
                            throw new ArgumentException();
                    }
                }
            }

            /// <summary>
            /// Modulus and Exponent are always wrapped; each private part is wrapped only when
            /// present and otherwise set to null, so a public-only import leaves PrivateDecrypt
            /// unusable.
            /// </summary>
            public override void ImportParameters(RSAParameters parameters)
            {

                Modulus = new LicenseSegment(parameters.Modulus);
                Exponent = new LicenseSegment(parameters.Exponent);
                PrimeP = parameters.P != null ? new LicenseSegment(parameters.P) : null;
                PrimeQ = parameters.Q != null ? new LicenseSegment(parameters.Q) : null;
                Dp = parameters.DP != null ? new LicenseSegment(parameters.DP) : null;
                Dq = parameters.DQ != null ? new LicenseSegment(parameters.DQ) : null;
                QInverse = parameters.InverseQ != null ? new LicenseSegment(parameters.InverseQ) : null;
                PrivateExponent = parameters.D != null ? new LicenseSegment(parameters.D) : null;
            }

            /// <summary>
            /// Converts each LicenseSegment back to bytes with zJp. Asking for private parts after
            /// a public-only import throws, because those segments are null.
            /// </summary>
            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters re;
                re = new RSAParameters();
                re.Modulus = Modulus.zJp();
                re.Exponent = Exponent.zJp();
                if (includePrivateParameters)
                {
                    re.P = PrimeP.zJp();
                    re.Q = PrimeQ.zJp();
                    re.DP = Dp.zJp();
                    re.DQ = Dq.zJp();
                    re.InverseQ = QInverse.zJp();
                    re.D = PrivateExponent.zJp();
                }
                return re;
            }

            /// <summary>
            /// The input must be exactly KeyBytes long and, read as a number, below Modulus.
            /// Exponent and Modulus go to AJj and the result is padded to KeyBytes, so callers
            /// always get a fixed-length block.
            /// </summary>
            public byte[] PublicEncrypt(byte[] buffer)
            {
                if (buffer.Length != KeyBytes)
                {
                    throw new ArgumentException(Utilities.ResourceStrings.bdu(19180));
                }
                if (ReferenceEquals(Modulus, null))
                {
                    throw new ArgumentException(Utilities.ResourceStrings.bdu(19184));
                }

                LicenseSegment value = new LicenseSegment(buffer);
                if (value >= Modulus)
                {
                    throw new ArgumentException(Utilities.ResourceStrings.bdu(19188));
                }

                byte[] wq = value.AJj(Exponent, Modulus).zJp();

                return PadToLength(wq, KeyBytes);
            }

            /// <summary>
            /// Same checks and padding as PublicEncrypt, but PrivateExponent goes to AJj, so it
            /// works only after a key with its private parts has been loaded.
            /// </summary>
            public byte[] PrivateDecrypt(byte[] buffer)
            {
                if (buffer.Length != KeyBytes)
                {
                    throw new ArgumentException(Utilities.ResourceStrings.bdu(19180));
                }
                if (ReferenceEquals(PrivateExponent, null))
                {
                    throw new ArgumentException(Utilities.ResourceStrings.bdu(19192));
                }

                LicenseSegment value = new LicenseSegment(buffer);
                if (value >= Modulus)
                {
                    throw new ArgumentException(Utilities.ResourceStrings.bdu(19188));
                }

                byte[] wq = value.AJj(PrivateExponent, Modulus).zJp();

                return PadToLength(wq, KeyBytes);
            }

            /// <summary>
            /// sign is the 16-byte digest and expected is the signature block. After PublicEncrypt
            /// the block must read 00 01, a run of FF bytes, 00, then exactly 34 bytes: an 18-byte
            /// prefix equal to HashPrefix and the 16-byte digest. With a 256-byte key that is 2 +
            /// 219 + 1 + 34 bytes.
            /// </summary>
            public bool VerifySignatureBlock(byte[] sign, byte[] expected)
            {
                if (expected.Length != KeyBytes)
                {
                    return false;
                }

                byte[] toBeChecked;
                toBeChecked = PublicEncrypt(expected);
                if (toBeChecked[0] != 0x00 || toBeChecked[1] != 0x01)
                {
                    return false;
                }

                // Scans the padding from index 2. A byte other than FF or 00 ends the scan with
                // false, and so does a zero that leaves any count other than 34 bytes after it.
                for (int length = toBeChecked.Length, i = 2; i < length - 1; i++)
                {
                    byte fixedByte = toBeChecked[i];
                    if (fixedByte == 0x00)
                    {
                        i++;
                        if (length - i == 34)
                        {
                            // Byte 13 of the prefix must equal 5, and it is zeroed in the working
                            // copy before the prefix comparison.
                            if (toBeChecked[i + 13] != 5)
                                return false;
                            toBeChecked[i + 13] = 0;
                            if (!MatchBytes(toBeChecked, i, HashPrefix, 0, 18))
                                return false;
                            return MatchBytes(toBeChecked, i + 18, sign, 0, 16);
                        }
                        return false;
                    }
                    else if (fixedByte != 0xff)
                    {
                        break;
                    }
                }
                return false;
            }

            /// <summary>
            /// bdr computes the digest of the first argument, and the second argument is the
            /// signature block checked against it.
            /// </summary>
            public bool VerifySignature(byte[] expected, byte[] simpleStringText)
            {
                byte[] md5SoftwareHash = Utilities.ResourceStrings.bdr(expected);
                return VerifySignatureBlock(md5SoftwareHash, simpleStringText);
            }

            /// <summary>
            /// Maps the RSA base-class hooks onto the raw operations, so callers using the RSA type
            /// get the same length and range checks.
            /// </summary>
            public override byte[] EncryptValue(byte[] rgb)
            {
                return PublicEncrypt(rgb);
            }

            public override byte[] DecryptValue(byte[] rgb)
            {
                return PrivateDecrypt(rgb);
            }

            public override string KeyExchangeAlgorithm
            {
                get
                {
                    return Utilities.ResourceStrings.bdu(19196);
                }
            }

            public override string SignatureAlgorithm
            {
                get
                {
                    return Utilities.ResourceStrings.bdu(19200);
                }
            }

            /// <summary>
            /// Reports the size fixed at construction; assigning a new size always throws.
            /// </summary>
            public override int KeySize
            {
                get
                {
                    return KeyBytes * 8;
                }
                set
                {
                    throw new ArgumentException();
                }
            }

            /// <summary>
            /// Drops the references to all key parts, so any later encrypt or decrypt call fails
            /// its null checks.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                Modulus = Exponent = PrimeP = PrimeQ = Dp = Dq = QInverse = PrivateExponent = null;
            }

            /// <summary>
            /// Compares cbLength bytes starting at each offset and returns false at the first
            /// difference; a cbLength of 0 returns true. Offsets running past either array throw
            /// IndexOutOfRangeException, not false.
            /// </summary>
            internal static bool MatchBytes(byte[] source, int sourceOffset, byte[] target, int targetOffset, int cbLength)
            {
                for (int i = 0; i < cbLength; i++)
                    if (source[i + sourceOffset] != target[i + targetOffset])
                        return false;
                return true;
            }

            #endregion METHODS
        }

        #endregion CLASSES
    }
}
