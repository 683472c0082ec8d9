/*
 * Runs a periodic upload cycle for the main form. After a short start-up wait it repeatedly waits
 * out the configured interval, picks one device profile per configured category, builds a long
 * query string from channel metrics, profile values and daily totals, and sends it as one web
 * request to the configured upload URL. The loop has no normal exit: it ends only when an
 * exception escapes it, such as the ones thrown when stopRequested is set, and the outer handler
 * then logs and clears isUploading. Fields such as stopRequested, holdUpload, devices and channels
 * are read here but set elsewhere in the class. A small helper writes a whole byte array to a
 * serial port.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Management;
using System.Text;
using System.IO.Ports;
using System.IO;
using App.Strings;
using Hardware;
using Utilities;
using Configuration;



namespace DeviceMonitor
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loops until an exception ends it and sleeps between steps, so it blocks whichever thread
        /// calls it until a stop; run on the UI thread, it would freeze the form.
        /// </summary>
        private void UploadLoop()
        {
            // When the check reports the feature as disabled, the method returns before isUploading is
            // set, so callers never see it as busy.
            if (ResourceStrings.IsDisabled(300))
                return;
            // Set before the try so the flag is cleared at the end on every exit path.
            isUploading = true;

            try
            {
                // Start-up delay of 50 passes × 100 ms, about 5 seconds. Because stopRequested is
                // checked on each pass, a stop during this delay takes effect within about 100 ms.
                for (int wait = 0; wait < 50; wait++)
                {
                    // A stop is signalled by throwing, so control jumps straight to the outer
                    // catch and then to the final cleanup.
                    if (stopRequested)
                        throw new Exception(StringTable.Lookup(110546));
                    Thread.Sleep(100);
                }

                Log(StringTable.Lookup(110593));

                string summary;
                // Starting from the current elapsed time means the first upload waits a full
                // interval after the start-up delay instead of firing at once.
                long lastTick = elapsedTimer.ElapsedMilliseconds;

                while (true)
                {
                    // this is the loop that allows for periodic updates

                    for (int tick = 0; tick < 1000; tick++)
                    {
                        // A stop is checked every 100 ms, so a stop request ends the wait within
                        // about that long.
                        if (stopRequested)
                            throw new Exception(StringTable.Lookup(110630));
                        // Example: with UploadIntervalSeconds = 30, the wait breaks once elapsed
                        // time passes lastTick + 30000 ms, after roughly 300 sleeps. The 1000-pass
                        // limit caps one wait at about 100 seconds, so with an interval of 300 the
                        // inner loop runs out first and the upload proceeds after about 100 s.
                        if (elapsedTimer.ElapsedMilliseconds > (lastTick + AppSettings.UploadIntervalSeconds * 1000))
                            break;
                        Thread.Sleep(100);
                    }
                    // Taken right after the wait and before the query is built and sent, so the
                    // time spent building and sending counts toward the next interval.
                    lastTick = elapsedTimer.ElapsedMilliseconds;

                    summary = "";
                    // Five default profiles fill slots 0–4, so the fixed indexes used below stay
                    // valid when fewer categories are configured or no device matches. Unmatched
                    // slots keep the default DeviceProfile values.
                    DeviceProfile[] profiles = new DeviceProfile[] { new DeviceProfile(), new DeviceProfile(), new DeviceProfile(), new DeviceProfile(), new DeviceProfile() };
                    // Slot i belongs to the i-th configured category, and at most five categories
                    // are used. Every device is scanned for each category. When several devices
                    // share a category, the last match is kept in the slot, but every match is
                    // added to the summary.
                    for (int i = 0; i < AppSettings.DeviceCategories.Length && i < profiles.Length; i++)
                        for (int j = 0; j < devices.Count; j++)
                            if (devices[j].Category == AppSettings.DeviceCategories[i])
                            {
                                profiles[i] = devices[j];
                                // The separator goes only between entries, never before the first
                                // one.
                                if (summary != "")
                                    summary += ResourceStrings.Get(13876);
                                // Each entry joins Category, Tags, Aliases and Labels with the
                                // same separator string.
                                summary += devices[j].Category + ResourceStrings.Get(556) + devices[j].Tags + ResourceStrings.Get(556) +
                                    devices[j].Aliases + ResourceStrings.Get(556) + devices[j].Labels;
                            }

                    // Waits while holdUpload is set, for at most 100 × 50 ms, about 5 seconds.
                    // After that the upload proceeds even if holdUpload is still set.
                    int retries = 100;
                    while(holdUpload && retries>0)
                    {
                        Thread.Sleep(50);
                        retries--;
                        // Checked on every 50 ms pass so a stop is not delayed by the hold.
                        if (stopRequested)
                            throw new Exception(StringTable.Lookup(110653));
                    }

                    // Built fresh on each cycle. It holds only the part after UploadUrl, and the
                    // two are joined when the request is made.
                    StringBuilder query = new StringBuilder();

                    // Adds the first ending only when the URL ends with neither of the two
                    // accepted endings, so an already-terminated URL does not get a second one.
                    if (AppSettings.UploadUrl.EndsWith(ResourceStrings.Get(11168)) == false && AppSettings.UploadUrl.EndsWith(ResourceStrings.Get(13880)) == false)
                        query.Append(ResourceStrings.Get(11168));
                    query.Append(StringTable.Lookup(110695));
                    query.Append(AppSettings.MachineName);

                    // Sends 1 when profiles[0].Mode equals the compared string and 0 otherwise. An
                    // unmatched default profile gives whatever its default Mode yields.
                    query.Append(
                        StringTable.Lookup(110713) + StringTable.Lookup(110753) + (profiles[0].Mode == ResourceStrings.Get(672) ? 1 : 0).ToString());

                    // The indexes used below assume channels holds at least ten entries (0–9). A
                    // shorter collection throws, which ends the whole loop through the outer
                    // catch.
                    query.Append(StringTable.Lookup(110788) + FormatCurrency(channels[0].Metric16));
                    query.Append(StringTable.Lookup(110808) + FormatCurrency(channels[0].Metric17));

                    query.Append(StringTable.Lookup(110856) + FormatCurrency(channels[0].Metric20));

                    query.Append(StringTable.Lookup(110891) + FormatCurrency(channels[0].Metric28));
                    query.Append(StringTable.Lookup(110925) + FormatCurrency(channels[0].Metric25));
                    query.Append(StringTable.Lookup(110966) + FormatCurrency(channels[0].Metric26));
                    query.Append(StringTable.Lookup(111000) + FormatCurrency(channels[0].Metric27));
                    query.Append(StringTable.Lookup(111036) + FormatCurrency(channels[0].Metric30));
                    query.Append(StringTable.Lookup(111070) + FormatCurrency(channels[0].Metric29));
                    query.Append(StringTable.Lookup(111082) + FormatCurrency(channels[0].Metric22));
                    query.Append(StringTable.Lookup(111096) + FormatCurrency(channels[0].Metric23));

                    query.Append(StringTable.Lookup(111128) + FormatCurrency(channels[0].Metric24));

                    query.Append(StringTable.Lookup(111173) + FormatCurrency(channels[0].Metric19));
                    query.Append(StringTable.Lookup(111190) + FormatCurrency(channels[0].Metric21));
                    query.Append(StringTable.Lookup(111196) + FormatCurrency(channels[0].Metric34));
                    query.Append(StringTable.Lookup(111221) + FormatCurrency(channels[0].Metric35));
                    query.Append(StringTable.Lookup(111267) + FormatCurrency(channels[0].Metric18));
                    // From here, Metric01 to Metric04 and then Metric11 are each sent for channels
                    // 0 through 9 in order, ten parameters per metric.
                    query.Append(StringTable.Lookup(111284) + FormatCurrency(channels[0].Metric01));
                    query.Append(StringTable.Lookup(111291) + FormatCurrency(channels[1].Metric01));
                    query.Append(StringTable.Lookup(111321) + FormatCurrency(channels[2].Metric01));
                    query.Append(StringTable.Lookup(111350) + FormatCurrency(channels[3].Metric01));
                    query.Append(StringTable.Lookup(111373) + FormatCurrency(channels[4].Metric01));
                    query.Append(StringTable.Lookup(111381) + FormatCurrency(channels[5].Metric01));
                    query.Append(StringTable.Lookup(111385) + FormatCurrency(channels[6].Metric01));
                    query.Append(StringTable.Lookup(111404) + FormatCurrency(channels[7].Metric01));
                    query.Append(StringTable.Lookup(111412) + FormatCurrency(channels[8].Metric01));
                    query.Append(StringTable.Lookup(111453) + FormatCurrency(channels[9].Metric01));
                    query.Append(StringTable.Lookup(111463) + FormatCurrency(channels[0].Metric02));
                    query.Append(StringTable.Lookup(111501) + FormatCurrency(channels[1].Metric02));
                    query.Append(StringTable.Lookup(111504) + FormatCurrency(channels[2].Metric02));
                    query.Append(StringTable.Lookup(111506) + FormatCurrency(channels[3].Metric02));
                    query.Append(StringTable.Lookup(111532) + FormatCurrency(channels[4].Metric02));
                    query.Append(StringTable.Lookup(111557) + FormatCurrency(channels[5].Metric02));
                    query.Append(StringTable.Lookup(111560) + FormatCurrency(channels[6].Metric02));
                    query.Append(StringTable.Lookup(111599) + FormatCurrency(channels[7].Metric02));
                    query.Append(StringTable.Lookup(111600) + FormatCurrency(channels[8].Metric02));
                    query.Append(StringTable.Lookup(111641) + FormatCurrency(channels[9].Metric02));
                    query.Append(StringTable.Lookup(111661) + FormatCurrency(channels[0].Metric03));
                    query.Append(StringTable.Lookup(111662) + FormatCurrency(channels[1].Metric03));
                    query.Append(StringTable.Lookup(111668) + FormatCurrency(channels[2].Metric03));
                    query.Append(StringTable.Lookup(111705) + FormatCurrency(channels[3].Metric03));
                    query.Append(StringTable.Lookup(111744) + FormatCurrency(channels[4].Metric03));
                    query.Append(StringTable.Lookup(111787) + FormatCurrency(channels[5].Metric03));
                    query.Append(StringTable.Lookup(111832) + FormatCurrency(channels[6].Metric03));
                    query.Append(StringTable.Lookup(111881) + FormatCurrency(channels[7].Metric03));
                    query.Append(StringTable.Lookup(111886) + FormatCurrency(channels[8].Metric03));
                    query.Append(StringTable.Lookup(111932) + FormatCurrency(channels[9].Metric03));
                    query.Append(StringTable.Lookup(111971) + FormatCurrency(channels[0].Metric04));
                    query.Append(StringTable.Lookup(112004) + FormatCurrency(channels[1].Metric04));
                    query.Append(StringTable.Lookup(112026) + FormatCurrency(channels[2].Metric04));
                    query.Append(StringTable.Lookup(112067) + FormatCurrency(channels[3].Metric04));
                    query.Append(StringTable.Lookup(112073) + FormatCurrency(channels[4].Metric04));
                    query.Append(StringTable.Lookup(112109) + FormatCurrency(channels[5].Metric04));
                    query.Append(StringTable.Lookup(112147) + FormatCurrency(channels[6].Metric04));
                    query.Append(StringTable.Lookup(112158) + FormatCurrency(channels[7].Metric04));
                    query.Append(StringTable.Lookup(112170) + FormatCurrency(channels[8].Metric04));
                    query.Append(StringTable.Lookup(112183) + FormatCurrency(channels[9].Metric04));
                    query.Append(StringTable.Lookup(112227) + FormatCurrency(channels[0].Metric11));
                    query.Append(StringTable.Lookup(112244) + FormatCurrency(channels[1].Metric11));
                    query.Append(StringTable.Lookup(112271) + FormatCurrency(channels[2].Metric11));
                    query.Append(StringTable.Lookup(112272) + FormatCurrency(channels[3].Metric11));
                    query.Append(StringTable.Lookup(112297) + FormatCurrency(channels[4].Metric11));
                    query.Append(StringTable.Lookup(112345) + FormatCurrency(channels[5].Metric11));
                    query.Append(StringTable.Lookup(112376) + FormatCurrency(channels[6].Metric11));
                    query.Append(StringTable.Lookup(112386) + FormatCurrency(channels[7].Metric11));
                    query.Append(StringTable.Lookup(112424) + FormatCurrency(channels[8].Metric11));
                    query.Append(StringTable.Lookup(112431) + FormatCurrency(channels[9].Metric11));

                    // The last single-channel values, all from channels[0], before the per-profile
                    // block.
                    query.Append(StringTable.Lookup(112474) + FormatCurrency(channels[0].Metric31));
                    query.Append(StringTable.Lookup(112502) + FormatCurrency(channels[0].Metric32));
                    query.Append(StringTable.Lookup(112507) + FormatCurrency(channels[0].Metric33));

                    // These parameters come only from profiles[0], the device matching the first
                    // configured category.
                    query.Append(StringTable.Lookup(112541) + FormatCurrency(profiles[0].Subtotal));
                    query.Append(StringTable.Lookup(112567) + FormatCurrency(profiles[0].Basis));
                    query.Append(StringTable.Lookup(112584) + FormatCurrency(profiles[0].Tax));
                    query.Append(StringTable.Lookup(112585) + FormatCurrency(profiles[0].Margin));
                    // Deficit here, and Surcharge, Credit, Offset and Maximum below, are sent
                    // again later under other keys in the five-slot groups, so profiles[0] values
                    // appear twice.
                    query.Append(StringTable.Lookup(112627) + FormatCurrency(profiles[0].Deficit));
                    query.Append(StringTable.Lookup(112666) + FormatCurrency(profiles[0].Surcharge));
                    query.Append(StringTable.Lookup(112696) + FormatCurrency(profiles[0].Credit));
                    query.Append(StringTable.Lookup(112708) + FormatCurrency(profiles[0].Carry));
                    query.Append(StringTable.Lookup(112713) + FormatCurrency(profiles[0].Offset));
                    query.Append(StringTable.Lookup(112727) + FormatCurrency(profiles[0].Rebate));
                    query.Append(StringTable.Lookup(112739) + FormatCurrency(profiles[0].Maximum));
                    query.Append(StringTable.Lookup(112742) + FormatCurrency(profiles[0].Adjust));
                    query.Append(StringTable.Lookup(112769) + FormatCurrency(profiles[0].Quantity));
                    query.Append(StringTable.Lookup(112785) + FormatCurrency(profiles[0].Discount));

                    // Sends 0 when Mode equals the same string tested at the first flag and
                    // Subtotal otherwise. Example: Subtotal 12.5 with a non-matching Mode sends
                    // 12.5, and a matching Mode sends 0.
                    query.Append(StringTable.Lookup(112797) +
                        FormatCurrency(profiles[0].Mode == ResourceStrings.Get(672) ? 0 : profiles[0].Subtotal));
                    
                    query.Append(StringTable.Lookup(112843) + FormatCurrency(profiles[0].Reserve));
                    query.Append(StringTable.Lookup(112883) + FormatCurrency(profiles[0].Base));

                    query.Append(StringTable.Lookup(112920) + FormatCurrency(profiles[0].Fee));

                    query.Append(StringTable.Lookup(112961) + FormatCurrency(profiles[0].Buffer));

                    // A second flag built the same way as the first, but compared against a
                    // different string.
                    query.Append(StringTable.Lookup(112988) + (profiles[0].Mode == ResourceStrings.Get(632) ? 1 : 0).ToString());

                    // Class-level daily figures that are not tied to any profile or channel.
                    query.Append(StringTable.Lookup(113026) + FormatCurrency(dailyEnergy));
                    query.Append(StringTable.Lookup(113072) + FormatCurrency(dailyPeak));
                    query.Append(StringTable.Lookup(113076) + FormatCurrency(averageValue));

                    // From here each quantity is sent for profile slots 0–4 in order, so slot
                    // order follows the order of AppSettings.DeviceCategories.
                    query.Append(StringTable.Lookup(113099) + FormatCurrency(profiles[0].Price));
                    query.Append(StringTable.Lookup(113105) + FormatCurrency(profiles[1].Price));
                    query.Append(StringTable.Lookup(113117) + FormatCurrency(profiles[2].Price));
                    query.Append(StringTable.Lookup(113158) + FormatCurrency(profiles[3].Price));
                    query.Append(StringTable.Lookup(113170) + FormatCurrency(profiles[4].Price));
                    query.Append(StringTable.Lookup(113206) + FormatCurrency(profiles[0].Multiplier));
                    query.Append(StringTable.Lookup(113218) + FormatCurrency(profiles[1].Multiplier));
                    query.Append(StringTable.Lookup(113265) + FormatCurrency(profiles[2].Multiplier));
                    query.Append(StringTable.Lookup(113268) + FormatCurrency(profiles[3].Multiplier));
                    query.Append(StringTable.Lookup(113279) + FormatCurrency(profiles[4].Multiplier));
                    query.Append(StringTable.Lookup(113307) + FormatCurrency(profiles[0].Offset));
                    query.Append(StringTable.Lookup(113345) + FormatCurrency(profiles[1].Offset));
                    query.Append(StringTable.Lookup(113360) + FormatCurrency(profiles[2].Offset));
                    query.Append(StringTable.Lookup(113399) + FormatCurrency(profiles[3].Offset));
                    query.Append(StringTable.Lookup(113434) + FormatCurrency(profiles[4].Offset));
                    query.Append(StringTable.Lookup(113479) + FormatCurrency(profiles[0].Surplus));
                    query.Append(StringTable.Lookup(113500) + FormatCurrency(profiles[1].Surplus));
                    query.Append(StringTable.Lookup(113532) + FormatCurrency(profiles[2].Surplus));
                    query.Append(StringTable.Lookup(113533) + FormatCurrency(profiles[3].Surplus));
                    query.Append(StringTable.Lookup(113573) + FormatCurrency(profiles[4].Surplus));
                    query.Append(StringTable.Lookup(113576) + FormatCurrency(profiles[0].Deficit));
                    query.Append(StringTable.Lookup(113591) + FormatCurrency(profiles[1].Deficit));
                    query.Append(StringTable.Lookup(113638) + FormatCurrency(profiles[2].Deficit));
                    query.Append(StringTable.Lookup(113686) + FormatCurrency(profiles[3].Deficit));
                    query.Append(StringTable.Lookup(113718) + FormatCurrency(profiles[4].Deficit));
                    query.Append(StringTable.Lookup(113738) + FormatCurrency(profiles[0].Cost));
                    query.Append(StringTable.Lookup(113752) + FormatCurrency(profiles[1].Cost));
                    query.Append(StringTable.Lookup(113799) + FormatCurrency(profiles[2].Cost));
                    query.Append(StringTable.Lookup(113818) + FormatCurrency(profiles[3].Cost));
                    query.Append(StringTable.Lookup(113820) + FormatCurrency(profiles[4].Cost));
                    query.Append(StringTable.Lookup(113822) + FormatCurrency(profiles[0].Surcharge));
                    query.Append(StringTable.Lookup(113838) + FormatCurrency(profiles[1].Surcharge));
                    query.Append(StringTable.Lookup(113875) + FormatCurrency(profiles[2].Surcharge));
                    query.Append(StringTable.Lookup(113898) + FormatCurrency(profiles[3].Surcharge));
                    query.Append(StringTable.Lookup(113941) + FormatCurrency(profiles[4].Surcharge));
                    query.Append(StringTable.Lookup(113986) + FormatCurrency(profiles[0].Credit));
                    query.Append(StringTable.Lookup(114017) + FormatCurrency(profiles[1].Credit));
                    query.Append(StringTable.Lookup(114064) + FormatCurrency(profiles[2].Credit));
                    query.Append(StringTable.Lookup(114082) + FormatCurrency(profiles[3].Credit));
                    query.Append(StringTable.Lookup(114108) + FormatCurrency(profiles[4].Credit));
                    query.Append(StringTable.Lookup(114150) + FormatCurrency(profiles[0].Maximum));
                    query.Append(StringTable.Lookup(114166) + FormatCurrency(profiles[1].Maximum));
                    query.Append(StringTable.Lookup(114175) + FormatCurrency(profiles[2].Maximum));
                    query.Append(StringTable.Lookup(114216) + FormatCurrency(profiles[3].Maximum));
                    query.Append(StringTable.Lookup(114264) + FormatCurrency(profiles[4].Maximum));
                    // A closing part, followed by the configured suffix, always ends the query.
                    query.Append(StringTable.Lookup(114292));
                    query.Append(AppSettings.UrlSuffix);

                    // When uploading is off, the query is still built and the state updates below
                    // still run. Only the request and its logging are skipped.
                    if (AppSettings.UploadEnabled)
                    {
                        try
                        {
                            // The full request URL is logged before sending, so a failed request
                            // can be matched to its exact parameters.
                            WriteLog(StringTable.Lookup(114338), false);
                            WriteLog(AppSettings.UploadUrl + query.ToString(), false);

                            // The request type is chosen from the URL scheme. With no method set,
                            // an HTTP request goes out as GET.
                            WebRequest request = WebRequest.Create(AppSettings.UploadUrl + query.ToString());
                            // Timeout is in milliseconds and bounds the wait in GetResponse to
                            // about 5 seconds per cycle.
                            request.Timeout = 5000;

                            // The using block disposes the response after the whole body has been
                            // read into a string.
                            string strResult; using (WebResponse response = request.GetResponse()) strResult = new StreamReader(response.GetResponseStream()).ReadToEnd();
                            WriteLog(StringTable.Lookup(114345) + strResult, false);
                        }
                        catch (Exception ex)
                        {
                            // Errors from creating, sending or reading the request stop here and
                            // are logged with their message. The loop then continues, so a network
                            // failure never ends the upload cycle.
                            Log(StringTable.Lookup(114350) + ex.Message);
                        }
                    }
                    // Runs after every cycle, whether or not uploading is on and whether or not
                    // the request succeeded.
                    hasAlarm = false;
                    // Stamped with the local time, formatted by a looked-up format string.
                    lastUploadTime = DateTime.Now.ToString(StringTable.Lookup(114392));
                }
            }
            catch (Exception ex)
            {
                // An exception whose message begins with the looked-up prefix ends the loop
                // quietly. Any other message sets lastError and is written to the log with the
                // true flag.
                if (!ex.Message.StartsWith(StringTable.Lookup(114413)))
                {
                    lastError = StringTable.Lookup(114457);
                    WriteLog(StringTable.Lookup(114495) + ex.Message, true);
                }
            }
            // This is reached on every exit path, whether through a stop, an error, or the caught
            // exception. isUploading is always cleared here.
            Log(StringTable.Lookup(114502));

            isUploading = false;
        }

        /// <summary>
        /// Sends every byte of data, starting at offset 0, in one call.
        /// </summary>
        private void WriteToPort(SerialPort port, Byte[] data)
        {
            port.Write(data, 0, data.Length);
        }

    }
}
