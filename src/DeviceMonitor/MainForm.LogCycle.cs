/*
 * Runs a loop that, after a startup wait, wakes once per save interval, matches configured
 * category slots to entries in devices, and writes profile and channel readings to the main
 * database through one main insert and up to four optional ones. When the clock hour differs from
 * the last finished copy, it copies rows from a large main-database query into the archive
 * database, using a key read from the archive. A year change runs twelve statements from
 * resources. Passes that reach the end add a capped live-chart point. Stop requests end the loop
 * by throwing; other failures hand over to WaitAndRestartLogCycle.
 */
using Configuration;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Management;
using System.Web.Services;
using HidSharp;
using System.ServiceModel;
using System.Data;
using System.Data.SQLite;
using App.Strings;
using Utilities;
namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the calling thread until a stop request or an unexpected exception ends the loop,
        /// sleeping in 100 ms and 20 ms slices between checks of stopRequested. The while (true)
        /// below has no exit condition. Apart from the flag check at the top, the method therefore
        /// leaves only through the outer catch, after which the closing log line and the flag reset
        /// run.
        /// </summary>
        private void LogCycle()
        {
            // The whole loop is skipped while resource flag 324 is enabled. In that case
            // isLogCycleRunning is never touched and nothing is written.
            if (ResourceStrings.IsEnabled(324) == false)
            {

                // isLogCycleRunning stays true for as long as this loop runs. It is cleared on the way
                // out, after either a stop or a failure.
                isLogCycleRunning = true;
                // Starts at -1, a value DateTime.Now.Hour never returns because it ranges from 0
                // to 23, so the hourly archive copy runs on the first pass. It is set only after
                // the copy's row loop ends. A copy that fails before that point is therefore tried
                // again on the next pass, one save interval later, rather than an hour later.
                int lastHour = -1;
                // Counts how far the current pass got through building and running the
                // main-database inserts, and the per-pass catch writes it into the log. A failure
                // before its first increment is logged as step 0. Examples are formatting the
                // timestamp, creating the year-change connection or binding timestamp and week.
                int step = 0;

                // The outer try spans the startup wait and the endless loop. Database work in a
                // pass has its own catches further in. What reaches the outer catch therefore
                // comes from the waits and stop checks, from gathering profiles, or from adding
                // the chart point at the end of a pass.
                try
                {
                    // Startup wait: 200 slices of 100 ms, about 20 seconds, before the first log
                    // line and the first pass. stopRequested is checked before each sleep, so a
                    // stop during this wait takes effect within about 100 ms and no database work
                    // is done.
                    for (int i = 0; i < 200; i++)
                    {
                        // A stop is signalled by throwing, which unwinds straight to the outer
                        // catch, past every pass-level catch. The code after that catch still
                        // runs, so the closing log line is written and isLogCycleRunning is
                        // cleared. Each of the three stop checks in this method throws with its
                        // own lookup text: 115149 here, 115201 in the interval wait and 115236 in
                        // the holdUpload wait.
                        if (stopRequested) throw new Exception(StringTable.Lookup(115149));
                        Thread.Sleep(100);
                    }
                    // Written once, after the startup wait and before the first interval begins;
                    // it is not repeated for later passes.
                    Log(StringTable.Lookup(115180));
                    // lastTick marks the start of the current interval in elapsedTimer
                    // milliseconds. The first interval is timed from this point, so the first pass
                    // comes one interval after the startup wait, not right away.
                    long lastTick = elapsedTimer.ElapsedMilliseconds;
                    // One turn is one pass: wait for the save interval, gather profiles, wait out
                    // holdUpload, write to the databases, then add a chart point. The loop has no
                    // exit condition, so only an exception ends it.
                    while (true)
                    {
                        // Interval wait in 100 ms slices, capped at 1000 slices. It ends early
                        // once SaveIntervalSeconds has passed since lastTick. Example:
                        // SaveIntervalSeconds = 30 breaks after about 300 slices.
                        // SaveIntervalSeconds = 300 would need 3000 slices, so the cap ends the
                        // wait after about 100 seconds and the pass runs then anyway. The
                        // effective gap between passes is therefore the smaller of the configured
                        // interval and about 100 seconds, plus the time the pass itself takes.
                        for (int tick = 0; tick < 1000; tick++)
                        {
                            // A stop during the interval wait is seen within one 100 ms slice. It
                            // unwinds before any database work of that pass, so an interrupted
                            // pass writes nothing and adds no chart point.
                            if (stopRequested) throw new Exception(StringTable.Lookup(115201));
                            // The check comes before the sleep and uses a strict comparison. If
                            // the previous pass's work already took longer than the interval, the
                            // loop breaks at once without sleeping. With SaveIntervalSeconds of 0
                            // it breaks after at most one slice. Example: lastTick 10000 and an
                            // interval of 30 seconds give a deadline of 40000. A reading of 40000
                            // still waits one more slice, and 40001 breaks.
                            if (elapsedTimer.ElapsedMilliseconds > lastTick + (AppSettings.SaveIntervalSeconds * 1000)) break;
                            Thread.Sleep(100);
                        }
                        // The next interval is measured from here, before this pass's work. The
                        // time spent gathering, waiting on holdUpload and writing therefore counts
                        // toward the next interval. Example: a 30 s interval and writes that take
                        // 4 s leave about 26 s of waiting before the next pass.
                        lastTick = elapsedTimer.ElapsedMilliseconds;

                        // Ten slots are rebuilt on each pass, so a device that has left devices
                        // does not linger in a slot from an earlier pass. Slots 0 to 4 feed the
                        // main insert and slots 5 to 9 feed the extra insert. Slot 0 alone also
                        // feeds the chart point at the end of the pass.
                        Hardware.DeviceProfile[] profiles = new Hardware.DeviceProfile[10];
                        // A slot with no matching device keeps a new default DeviceProfile. The
                        // binding code below can then read its fields and call its methods without
                        // a null check. The values it writes for such a slot are whatever
                        // DeviceProfile gives by default.
                        profiles[0] = new Hardware.DeviceProfile();
                        profiles[1] = new Hardware.DeviceProfile();
                        profiles[2] = new Hardware.DeviceProfile();
                        profiles[3] = new Hardware.DeviceProfile();
                        profiles[4] = new Hardware.DeviceProfile();
                        profiles[5] = new Hardware.DeviceProfile();
                        profiles[6] = new Hardware.DeviceProfile();
                        profiles[7] = new Hardware.DeviceProfile();
                        profiles[8] = new Hardware.DeviceProfile();
                        // Slot 9 is the last. Configured categories past the tenth are never
                        // matched, because the loop below stops at profiles.Length.
                        profiles[9] = new Hardware.DeviceProfile();

                        // Raised when any slot from 5 to 9 has a configured category longer than
                        // three characters. It depends only on the configuration, not on whether a
                        // device matched, so the extra insert can run with default profiles in
                        // those slots.
                        bool hasExtraProfiles = false;
                        // The slot count is the smaller of ProfileCategories.Length and 10.
                        // Example: 7 configured categories fill slots 0 to 6 and leave slots 7 to
                        // 9 at their defaults. With 12 categories the loop stops after slot 9, and
                        // the last two categories are ignored.
                        for (int slot = 0; slot < AppSettings.ProfileCategories.Length && slot < profiles.Length; slot++)
                        {
                            // Every device is scanned for each slot, and a later match overwrites
                            // an earlier one. With two devices in the same category, the one
                            // nearer the end of devices wins the slot. The same device can also
                            // fill several slots if its category is configured more than once.
                            // With an empty devices list, every slot keeps its default.
                            for (int index = 0; index < devices.Count; index++)
                                if (devices[index].Category == AppSettings.ProfileCategories[slot]) profiles[slot] = devices[index];
                            // slot > 4 selects slots 5 to 9. Example: a five-character category at
                            // slot 6 sets the flag. If each category from slot 5 on has three
                            // characters or fewer, the flag stays false, and slots 5 to 9 are not
                            // written even when devices matched them.
                            if (slot > 4 && AppSettings.ProfileCategories[slot].Length > 3) hasExtraProfiles = true;
                        }
                        // holdUpload wait: up to 100 slices of 20 ms, about 2 seconds. When
                        // retries reaches 0, the pass goes on even if holdUpload is still set. A
                        // hold that lasts longer than that only delays this pass's write; it does
                        // not skip it.
                        int retries = 100;
                        while (holdUpload && retries > 0)
                        {
                            Thread.Sleep(20);
                            retries--;
                            // Checked after each sleep, so a stop during this wait is seen within
                            // about 20 ms.
                            if (stopRequested) throw new Exception(StringTable.Lookup(115236));
                        }
                        // Per-pass guard. An exception from the database work below is logged with
                        // step and stored in lastError. The loop then carries on to the chart
                        // point and the next interval rather than ending.
                        try
                        {
                            // Reset here so the number logged by the catch belongs to this pass
                            // and not to the previous one.
                            step = 0;
                            // The year is captured once and compared with AppSettings.CurrentYear
                            // further down. The timestamp, the week label and the hour check each
                            // read DateTime.Now again, so they come from separate clock reads a
                            // few moments apart.
                            int year = DateTime.Now.Year;

                            // The stored timestamp is the current time, in the format from
                            // resource 15940, with the week label appended. If GetWeekLabel
                            // returns null, the + operator treats it as an empty string, so the
                            // timestamp is then the formatted time alone. GetWeekLabel is called
                            // again on the next line, so the label is computed twice per pass.
                            string timestamp = DateTime.Now.ToString(ResourceStrings.Get(15940)) + GetWeekLabel(DateTime.Now);
                            // week holds the label by itself for its own parameter. ?? turns a
                            // null label into an empty string, so the parameter receives text
                            // rather than null.
                            string week = GetWeekLabel(DateTime.Now) ?? "";
                            // Channels are written in banks of eight. With batchSize 8 or less,
                            // only channels 0 to 7 are written. 9 to 16 adds channels 8 to 15, 17
                            // to 24 adds 16 to 23, and 25 and up adds 24 to 31. Example: batchSize
                            // 16 gives hasBank2 true and hasBank3 false, because 16 > 16 is false.
                            // A later bank being on always means every earlier bank is on too.
                            bool hasBank2 = batchSize > 8;
                            bool hasBank3 = batchSize > 16;
                            bool hasBank4 = batchSize > 24;


                            #region hour
                            // The hourly copy runs when the current hour differs from lastHour. It
                            // compares the hour number only, so it runs once per clock hour rather
                            // than once per 60 minutes. Example: with lastHour 13, a pass at 13:59
                            // skips the copy and the pass at 14:00 runs it. Only this check
                            // decides the copy; the save interval just sets how soon after the
                            // hour turns a pass notices it.
                            if (lastHour != DateTime.Now.Hour)
                            {
                                // Any exception in the hourly copy that no inner try catches lands
                                // in the catch at the end of this block. That catch logs through
                                // Log instead of WriteLog and leaves lastError unchanged. Building
                                // the large query text and creating the main connection are both
                                // outside the inner try blocks.
                                try
                                {
                                    DateTime.Now.ToString(StringTable.Lookup(115273));
                                    DateTime.Now.ToString(StringTable.Lookup(115290));
                                    // Fallback key from resource 15944. It stays in use when the
                                    // archive lookup below throws or returns nothing.
                                    var lastKey = ResourceStrings.Get(15944);
                                    // The archive connection here serves only the key lookup and
                                    // is disposed before the main query starts.
                                    using (SQLiteConnection archiveConnection = new SQLiteConnection(AppSettings.ArchiveConnectionString()))
                                    {
                                        // The command text is lookup 115328. ExecuteScalar returns
                                        // the first column of the first row, or null when there
                                        // are no rows.
                                        SQLiteCommand lastKeyCommand = new
                                            SQLiteCommand(StringTable.Lookup(115328), archiveConnection);
                                        try
                                        {
                                            // Opening inside the try means an archive that cannot
                                            // be opened only costs the key lookup. The error is
                                            // logged and the copy goes on with the fallback key.
                                            archiveConnection.Open();
                                            // A null or DBNull result passes through ToStringOrEmpty,
                                            // and an empty result is then replaced by the fallback
                                            // key.
                                            lastKey = DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(lastKeyCommand.ExecuteScalar());
                                            if (lastKey == "") lastKey = ResourceStrings.Get(15944);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged with the second argument true, like the other
                                            // database failures in this method. lastKey keeps the
                                            // fallback set before the try, because the assignment
                                            // that would change it comes after the calls that can
                                            // throw.
                                            WriteLog(StringTable.Lookup(115354) + ex.Message, true);
                                        }
                                    }

                                    // A fresh main connection serves the hourly query. It stays
                                    // open, holding the reader, for the whole row loop, while each
                                    // row is written to the archive through a separate connection.
                                    using (SQLiteConnection mainConnection = new SQLiteConnection(AppSettings.MainConnectionString()))
                                    {
                                        // The query text is built from many resource lookups with
                                        // values pasted in: ten PrimaryFactors, ten
                                        // SecondaryFactors, lastKey twice and the current time
                                        // formatted with lookup 120479. A factor of exactly 0 is
                                        // written as resource 312, any other value is formatted
                                        // with resource 13308, and resource 11284 follows each
                                        // factor. Both factor arrays need at least ten entries.
                                        // Otherwise building this text throws, and the copy ends
                                        // through the catch at the end of the hour block, with
                                        // lastHour unchanged.
                                        SQLiteCommand hourlyQuery = new
                                        SQLiteCommand(
                                            StringTable.Lookup(115358) +
                                            StringTable.Lookup(115386) +
                                            StringTable.Lookup(115423) +
                                            StringTable.Lookup(115431) +
                                            StringTable.Lookup(115463) +
                                            StringTable.Lookup(115498) +
                                            StringTable.Lookup(115525) +
                                            StringTable.Lookup(115530) +
                                            StringTable.Lookup(115541) +
                                            StringTable.Lookup(115556) +
                                            StringTable.Lookup(115584) +
                                            StringTable.Lookup(115631) +
                                            StringTable.Lookup(115661) +
                                            StringTable.Lookup(115674) +
                                            StringTable.Lookup(115683) +
                                            StringTable.Lookup(115698) +
                                            StringTable.Lookup(115701) +
                                            StringTable.Lookup(115703) +
                                            StringTable.Lookup(115717) +
                                            StringTable.Lookup(115723) +
                                            StringTable.Lookup(115742) +
                                            StringTable.Lookup(115757) +
                                            StringTable.Lookup(115778) +
                                            StringTable.Lookup(115780) + (AppSettings.PrimaryFactors[0] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[0].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115801) + (AppSettings.PrimaryFactors[1] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[1].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115803) + (AppSettings.PrimaryFactors[2] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[2].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115837) + (AppSettings.PrimaryFactors[3] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[3].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115857) + (AppSettings.PrimaryFactors[4] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[4].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115878) + (AppSettings.PrimaryFactors[5] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[5].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115890) + (AppSettings.PrimaryFactors[6] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[6].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115893) + (AppSettings.PrimaryFactors[7] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[7].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115940) + (AppSettings.PrimaryFactors[8] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[8].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(115975) + (AppSettings.PrimaryFactors[9] == 0 ? ResourceStrings.Get(312) : AppSettings.PrimaryFactors[9].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116013) + (AppSettings.SecondaryFactors[0] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[0].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116034) + (AppSettings.SecondaryFactors[1] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[1].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116053) + (AppSettings.SecondaryFactors[2] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[2].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116101) + (AppSettings.SecondaryFactors[3] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[3].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116149) + (AppSettings.SecondaryFactors[4] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[4].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116172) + (AppSettings.SecondaryFactors[5] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[5].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116187) + (AppSettings.SecondaryFactors[6] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[6].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116214) + (AppSettings.SecondaryFactors[7] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[7].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116233) + (AppSettings.SecondaryFactors[8] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[8].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116279) + (AppSettings.SecondaryFactors[9] == 0 ? ResourceStrings.Get(312) : AppSettings.SecondaryFactors[9].ToString(ResourceStrings.Get(13308))) + ResourceStrings.Get(11284) +
                                            StringTable.Lookup(116307) +

                                            StringTable.Lookup(116356) +
                                            StringTable.Lookup(116389) +
                                            StringTable.Lookup(116416) +
                                            StringTable.Lookup(116431) +
                                            StringTable.Lookup(116453) +
                                            StringTable.Lookup(116459) +
                                            StringTable.Lookup(116491) +
                                            StringTable.Lookup(116526) +
                                            StringTable.Lookup(116530) +
                                            StringTable.Lookup(116563) +
                                            StringTable.Lookup(116571) +
                                            StringTable.Lookup(116610) +
                                            StringTable.Lookup(116617) +
                                            StringTable.Lookup(116653) +
                                            StringTable.Lookup(116690) +
                                            StringTable.Lookup(116721) +
                                            StringTable.Lookup(116723) +
                                            StringTable.Lookup(116731) +
                                            StringTable.Lookup(116764) +
                                            StringTable.Lookup(116813) +
                                            StringTable.Lookup(116825) +
                                            StringTable.Lookup(116855) +
                                            StringTable.Lookup(116868) +
                                            StringTable.Lookup(116910) +
                                            StringTable.Lookup(116952) +
                                            StringTable.Lookup(116991) +
                                            StringTable.Lookup(117008) +
                                            StringTable.Lookup(117013) +
                                            StringTable.Lookup(117042) +
                                            StringTable.Lookup(117091) +
                                            StringTable.Lookup(117119) +
                                            StringTable.Lookup(117168) +
                                            StringTable.Lookup(117186) +
                                            StringTable.Lookup(117229) +
                                            StringTable.Lookup(117232) +
                                            StringTable.Lookup(117269) +
                                            StringTable.Lookup(117294) +
                                            StringTable.Lookup(117314) +
                                            StringTable.Lookup(117361) +
                                            StringTable.Lookup(117376) +
                                            StringTable.Lookup(117405) +
                                            StringTable.Lookup(117423) +
                                            StringTable.Lookup(117467) +
                                            StringTable.Lookup(117469) +
                                            StringTable.Lookup(117500) +
                                            StringTable.Lookup(117532) +
                                            StringTable.Lookup(117545) +
                                            StringTable.Lookup(117558) +
                                            StringTable.Lookup(117569) +
                                            StringTable.Lookup(117611) +
                                            StringTable.Lookup(117624) +
                                            StringTable.Lookup(117644) +
                                            StringTable.Lookup(117680) +
                                            StringTable.Lookup(117727) +
                                            StringTable.Lookup(117744) +
                                            StringTable.Lookup(117763) +
                                            StringTable.Lookup(117783) +
                                            StringTable.Lookup(117818) +
                                            StringTable.Lookup(117841) +
                                            StringTable.Lookup(117873) +
                                            StringTable.Lookup(117912) +
                                            StringTable.Lookup(117940) +
                                            StringTable.Lookup(117947) +
                                            StringTable.Lookup(117951) +
                                            StringTable.Lookup(117957) +
                                            StringTable.Lookup(117965) +
                                            StringTable.Lookup(117986) +
                                            StringTable.Lookup(118000) +
                                            StringTable.Lookup(118034) +
                                            StringTable.Lookup(118083) +
                                            StringTable.Lookup(118090) +
                                            StringTable.Lookup(118121) +
                                            StringTable.Lookup(118132) +
                                            StringTable.Lookup(118150) +
                                            StringTable.Lookup(118170) +
                                            StringTable.Lookup(118214) +
                                            StringTable.Lookup(118249) +
                                            StringTable.Lookup(118261) +
                                            StringTable.Lookup(118273) +
                                            StringTable.Lookup(118283) +
                                            StringTable.Lookup(118310) +
                                            StringTable.Lookup(118315) +
                                            StringTable.Lookup(118358) +
                                            StringTable.Lookup(118394) +
                                            StringTable.Lookup(118430) +
                                            StringTable.Lookup(118439) +
                                            StringTable.Lookup(118453) +
                                            StringTable.Lookup(118474) +
                                            StringTable.Lookup(118501) +
                                            StringTable.Lookup(118534) +
                                            StringTable.Lookup(118552) +
                                            StringTable.Lookup(118591) +
                                            StringTable.Lookup(118637) +
                                            StringTable.Lookup(118652) +
                                            StringTable.Lookup(118678) +
                                            StringTable.Lookup(118679) +
                                            StringTable.Lookup(118690) +
                                            StringTable.Lookup(118731) +
                                            StringTable.Lookup(118777) +
                                            StringTable.Lookup(118800) +
                                            StringTable.Lookup(118812) +
                                            StringTable.Lookup(118860) +
                                            StringTable.Lookup(118888) +
                                            StringTable.Lookup(118900) +
                                            StringTable.Lookup(118936) +
                                            StringTable.Lookup(118967) +
                                            StringTable.Lookup(118977) +
                                            StringTable.Lookup(118995) +
                                            StringTable.Lookup(119022) +
                                            StringTable.Lookup(119045) +
                                            StringTable.Lookup(119079) +
                                            StringTable.Lookup(119088) +
                                            StringTable.Lookup(119111) +
                                            StringTable.Lookup(119124) +
                                            StringTable.Lookup(119129) +
                                            StringTable.Lookup(119164) +
                                            StringTable.Lookup(119199) +
                                            StringTable.Lookup(119220) +
                                            StringTable.Lookup(119238) +
                                            StringTable.Lookup(119284) +
                                            StringTable.Lookup(119328) +
                                            StringTable.Lookup(119329) +
                                            StringTable.Lookup(119366) +
                                            StringTable.Lookup(119368) +
                                            StringTable.Lookup(119400) +
                                            StringTable.Lookup(119417) +
                                            StringTable.Lookup(119452) +
                                            StringTable.Lookup(119497) +
                                            StringTable.Lookup(119539) +
                                            StringTable.Lookup(119559) +
                                            StringTable.Lookup(119592) +
                                            StringTable.Lookup(119636) +
                                            StringTable.Lookup(119651) +
                                            StringTable.Lookup(119689) +
                                            StringTable.Lookup(119737) +
                                            StringTable.Lookup(119765) +
                                            StringTable.Lookup(119791) +
                                            StringTable.Lookup(119823) +
                                            StringTable.Lookup(119872) +
                                            StringTable.Lookup(119877) +
                                            StringTable.Lookup(119926) +
                                            StringTable.Lookup(119972) +
                                            StringTable.Lookup(120015) +
                                            StringTable.Lookup(120020) +
                                            StringTable.Lookup(120068) +
                                            StringTable.Lookup(120077) +
                                            StringTable.Lookup(120094) +
                                            StringTable.Lookup(120127) +
                                            StringTable.Lookup(120137) +
                                            StringTable.Lookup(120177) +
                                            StringTable.Lookup(120193) +
                                            StringTable.Lookup(120233) +
                                            StringTable.Lookup(120256) +
                                            StringTable.Lookup(120305) +
                                            StringTable.Lookup(120334) +
                                            StringTable.Lookup(120345) +
                                            StringTable.Lookup(120357) +
                                            StringTable.Lookup(120384) +
                                            StringTable.Lookup(120413) +
                                            lastKey + StringTable.Lookup(120433) + DateTime.Now.ToString(StringTable.Lookup(120479)) + StringTable.Lookup(120493) + StringTable.Lookup(120518) + lastKey + ResourceStrings.Get(15948) + StringTable.Lookup(120526) + StringTable.Lookup(120565), mainConnection);
                                        // Open, execute and the row loop share this try. A failure
                                        // here is logged, lastError is set and lastHour is not
                                        // advanced, so the copy is tried again on the next pass.
                                        try
                                        {
                                            mainConnection.Open();
                                            // The reader yields rows one at a time, and each row
                                            // is copied before the next Read. Rows already copied
                                            // therefore stay in the archive even if a later row
                                            // fails.
                                            using (SQLiteDataReader reader = hourlyQuery.ExecuteReader())
                                            {
                                                // Rows go to the archive in the order the query
                                                // returns them. With no rows the body never runs,
                                                // and lastHour is still advanced below, so an empty
                                                // result counts as a finished copy for this hour.
                                                while (reader.Read())
                                                {
                                                    // One archive connection is opened per row and
                                                    // disposed at the end of that row, including when
                                                    // the catch below breaks out. Example: a query
                                                    // returning 24 rows means 24 open-and-close cycles
                                                    // against the archive.
                                                    using (SQLiteConnection archive = new SQLiteConnection(AppSettings.ArchiveConnectionString()))
                                                    {
                                                        // First half of a row: the key from column 0, then
                                                        // columns 1 to 108 bound in order, 109 parameters in
                                                        // all. The parameter names come from lookups, so the
                                                        // command text from lookups 120604 and 120647 has to
                                                        // use the same names for the binding to match.
                                                        SQLiteCommand insertFirst = new
                                                            SQLiteCommand(
                                                         StringTable.Lookup(120604) +
                                                         StringTable.Lookup(120647), archive);

                                                        // The key goes in as a string. ToStringOrEmpty keeps a
                                                        // null or DBNull key from throwing here.
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120682), DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0]), DbType.String));
                                                        // Column values pass through Convert.ToDecimal,
                                                        // which throws for DBNull. These calls sit outside
                                                        // the try around the inserts. A null in any of
                                                        // columns 1 to 196 therefore ends the whole hourly
                                                        // copy through the catch further out and leaves
                                                        // lastHour as it was. A failed insert, by contrast,
                                                        // only breaks the row loop, and lastHour is still
                                                        // advanced.
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120697), Convert.ToDecimal(reader[1]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120724), Convert.ToDecimal(reader[2]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120733), Convert.ToDecimal(reader[3]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120736), Convert.ToDecimal(reader[4]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120757), Convert.ToDecimal(reader[5]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120770), Convert.ToDecimal(reader[6]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120817), Convert.ToDecimal(reader[7]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120865), Convert.ToDecimal(reader[8]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120873), Convert.ToDecimal(reader[9]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120906), Convert.ToDecimal(reader[10]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120909), Convert.ToDecimal(reader[11]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120932), Convert.ToDecimal(reader[12]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120933), Convert.ToDecimal(reader[13]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120935), Convert.ToDecimal(reader[14]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120970), Convert.ToDecimal(reader[15]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120972), Convert.ToDecimal(reader[16]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(120977), Convert.ToDecimal(reader[17]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121019), Convert.ToDecimal(reader[18]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121040), Convert.ToDecimal(reader[19]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121056), Convert.ToDecimal(reader[20]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121066), Convert.ToDecimal(reader[21]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121103), Convert.ToDecimal(reader[22]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121120), Convert.ToDecimal(reader[23]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121168), Convert.ToDecimal(reader[24]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121171), Convert.ToDecimal(reader[25]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121201), Convert.ToDecimal(reader[26]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121209), Convert.ToDecimal(reader[27]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121244), Convert.ToDecimal(reader[28]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121265), Convert.ToDecimal(reader[29]),
                                                            DbType.Double));
                                                        // Binding is strictly by position: parameter n of
                                                        // this command takes reader[n]. A change in the
                                                        // query's column order shifts every following value
                                                        // to a different parameter. No error is raised as
                                                        // long as the values still convert to decimal.
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121300), Convert.ToDecimal(reader[30]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121315), Convert.ToDecimal(reader[31]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121325), Convert.ToDecimal(reader[32]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121341), Convert.ToDecimal(reader[33]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121373), Convert.ToDecimal(reader[34]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121392), Convert.ToDecimal(reader[35]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121425), Convert.ToDecimal(reader[36]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121457), Convert.ToDecimal(reader[37]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121470), Convert.ToDecimal(reader[38]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121490), Convert.ToDecimal(reader[39]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121500), Convert.ToDecimal(reader[40]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121502), Convert.ToDecimal(reader[41]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121533), Convert.ToDecimal(reader[42]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121537), Convert.ToDecimal(reader[43]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121566), Convert.ToDecimal(reader[44]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121591), Convert.ToDecimal(reader[45]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121597), Convert.ToDecimal(reader[46]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121616), Convert.ToDecimal(reader[47]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121660), Convert.ToDecimal(reader[48]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121689), Convert.ToDecimal(reader[49]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121713), Convert.ToDecimal(reader[50]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121717), Convert.ToDecimal(reader[51]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121764), Convert.ToDecimal(reader[52]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121782), Convert.ToDecimal(reader[53]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121810), Convert.ToDecimal(reader[54]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121835), Convert.ToDecimal(reader[55]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121862), Convert.ToDecimal(reader[56]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121872), Convert.ToDecimal(reader[57]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121883), Convert.ToDecimal(reader[58]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121884), Convert.ToDecimal(reader[59]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121924), Convert.ToDecimal(reader[60]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121929), Convert.ToDecimal(reader[61]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121942), Convert.ToDecimal(reader[62]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121969), Convert.ToDecimal(reader[63]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(121991), Convert.ToDecimal(reader[64]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122009), Convert.ToDecimal(reader[65]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122052), Convert.ToDecimal(reader[66]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122060), Convert.ToDecimal(reader[67]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122079), Convert.ToDecimal(reader[68]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122112), Convert.ToDecimal(reader[69]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122114), Convert.ToDecimal(reader[70]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122134), Convert.ToDecimal(reader[71]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122176), Convert.ToDecimal(reader[72]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122198), Convert.ToDecimal(reader[73]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122209), Convert.ToDecimal(reader[74]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122223), Convert.ToDecimal(reader[75]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122251), Convert.ToDecimal(reader[76]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122285), Convert.ToDecimal(reader[77]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122322), Convert.ToDecimal(reader[78]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122346), Convert.ToDecimal(reader[79]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122392), Convert.ToDecimal(reader[80]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122403), Convert.ToDecimal(reader[81]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122417), Convert.ToDecimal(reader[82]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122423), Convert.ToDecimal(reader[83]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122470), Convert.ToDecimal(reader[84]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122502), Convert.ToDecimal(reader[85]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122519), Convert.ToDecimal(reader[86]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122560), Convert.ToDecimal(reader[87]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122597), Convert.ToDecimal(reader[88]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122604), Convert.ToDecimal(reader[89]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122645), Convert.ToDecimal(reader[90]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122669), Convert.ToDecimal(reader[91]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122691), Convert.ToDecimal(reader[92]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122704), Convert.ToDecimal(reader[93]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122734), Convert.ToDecimal(reader[94]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122740), Convert.ToDecimal(reader[95]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122779), Convert.ToDecimal(reader[96]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122783), Convert.ToDecimal(reader[97]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122815), Convert.ToDecimal(reader[98]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122826), Convert.ToDecimal(reader[99]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122858), Convert.ToDecimal(reader[100]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122906), Convert.ToDecimal(reader[101]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122907), Convert.ToDecimal(reader[102]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122918), Convert.ToDecimal(reader[103]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122946), Convert.ToDecimal(reader[104]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122950), Convert.ToDecimal(reader[105]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122962), Convert.ToDecimal(reader[106]),
                                                            DbType.Double));
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122987), Convert.ToDecimal(reader[107]),
                                                            DbType.Double));
                                                        // Column 108 is the last one in the first insert,
                                                        // and the second insert resumes at 109. Moving the
                                                        // split between the two commands means changing both
                                                        // parameter lists together.
                                                        insertFirst.Parameters.Add(CreateParameter(StringTable.Lookup(122995), Convert.ToDecimal(reader[108]),
                                                            DbType.Double));

                                                        // Second half of the row: the key from column 0
                                                        // again, then columns 109 to 196, 89 parameters in
                                                        // all. The hourly query has to return at least 197
                                                        // columns. On a shorter row the reader indexer
                                                        // throws, and the copy ends through the catch
                                                        // further out.
                                                        SQLiteCommand insertSecond = new
                                                            SQLiteCommand(
                                                                StringTable.Lookup(123010) +
                                                                StringTable.Lookup(123056), archive);
                                                        // The second command receives the key from column 0
                                                        // again, converted the same way, so both commands
                                                        // for one query row carry the same key value.
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123099), DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0]), DbType.String));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123122), Convert.ToDecimal(reader[109]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123159), Convert.ToDecimal(reader[110]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123163), Convert.ToDecimal(reader[111]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123192), Convert.ToDecimal(reader[112]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123233), Convert.ToDecimal(reader[113]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123241), Convert.ToDecimal(reader[114]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123271), Convert.ToDecimal(reader[115]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123310), Convert.ToDecimal(reader[116]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123311), Convert.ToDecimal(reader[117]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123313), Convert.ToDecimal(reader[118]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123334), Convert.ToDecimal(reader[119]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123346), Convert.ToDecimal(reader[120]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123388), Convert.ToDecimal(reader[121]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123416), Convert.ToDecimal(reader[122]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123464), Convert.ToDecimal(reader[123]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123493), Convert.ToDecimal(reader[124]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123535), Convert.ToDecimal(reader[125]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123541), Convert.ToDecimal(reader[126]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123565), Convert.ToDecimal(reader[127]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123590), Convert.ToDecimal(reader[128]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123592), Convert.ToDecimal(reader[129]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123618), Convert.ToDecimal(reader[130]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123659), Convert.ToDecimal(reader[131]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123707), Convert.ToDecimal(reader[132]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123718), Convert.ToDecimal(reader[133]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123721), Convert.ToDecimal(reader[134]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123749), Convert.ToDecimal(reader[135]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123792), Convert.ToDecimal(reader[136]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123813), Convert.ToDecimal(reader[137]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123855), Convert.ToDecimal(reader[138]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123888), Convert.ToDecimal(reader[139]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123910), Convert.ToDecimal(reader[140]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123920), Convert.ToDecimal(reader[141]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123967), Convert.ToDecimal(reader[142]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(123969), Convert.ToDecimal(reader[143]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124004), Convert.ToDecimal(reader[144]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124013), Convert.ToDecimal(reader[145]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124015), Convert.ToDecimal(reader[146]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124029), Convert.ToDecimal(reader[147]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124061), Convert.ToDecimal(reader[148]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124084), Convert.ToDecimal(reader[149]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124127), Convert.ToDecimal(reader[150]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124137), Convert.ToDecimal(reader[151]),
                                                            DbType.Double));
                                                        // Columns map to parameters in order, as in the
                                                        // first command. Counting from the key as parameter
                                                        // 0, parameter n of this command takes reader[n +
                                                        // 108]. Example: parameter 1 takes reader[109] and
                                                        // parameter 88 takes reader[196].
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124167), Convert.ToDecimal(reader[152]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124195), Convert.ToDecimal(reader[153]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124233), Convert.ToDecimal(reader[154]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124252), Convert.ToDecimal(reader[155]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124253), Convert.ToDecimal(reader[156]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124259), Convert.ToDecimal(reader[157]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124291), Convert.ToDecimal(reader[158]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124324), Convert.ToDecimal(reader[159]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124326), Convert.ToDecimal(reader[160]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124367), Convert.ToDecimal(reader[161]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124389), Convert.ToDecimal(reader[162]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124431), Convert.ToDecimal(reader[163]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124477), Convert.ToDecimal(reader[164]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124522), Convert.ToDecimal(reader[165]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124527), Convert.ToDecimal(reader[166]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124546), Convert.ToDecimal(reader[167]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124585), Convert.ToDecimal(reader[168]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124615), Convert.ToDecimal(reader[169]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124652), Convert.ToDecimal(reader[170]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124670), Convert.ToDecimal(reader[171]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124679), Convert.ToDecimal(reader[172]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124697), Convert.ToDecimal(reader[173]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124745), Convert.ToDecimal(reader[174]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124748), Convert.ToDecimal(reader[175]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124793), Convert.ToDecimal(reader[176]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124820), Convert.ToDecimal(reader[177]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124834), Convert.ToDecimal(reader[178]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124854), Convert.ToDecimal(reader[179]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124894), Convert.ToDecimal(reader[180]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124936), Convert.ToDecimal(reader[181]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124978), Convert.ToDecimal(reader[182]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124980), Convert.ToDecimal(reader[183]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(124989), Convert.ToDecimal(reader[184]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125006), Convert.ToDecimal(reader[185]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125017), Convert.ToDecimal(reader[186]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125038), Convert.ToDecimal(reader[187]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125060), Convert.ToDecimal(reader[188]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125093), Convert.ToDecimal(reader[189]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125120), Convert.ToDecimal(reader[190]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125157), Convert.ToDecimal(reader[191]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125196), Convert.ToDecimal(reader[192]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125205), Convert.ToDecimal(reader[193]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125237), Convert.ToDecimal(reader[194]),
                                                            DbType.Double));
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125268), Convert.ToDecimal(reader[195]),
                                                            DbType.Double));
                                                        // Column 196 is the last one read: 108 numeric
                                                        // columns go to the first command and 88 to the
                                                        // second, plus the key in each. Any further columns
                                                        // the query returns are not read.
                                                        insertSecond.Parameters.Add(CreateParameter(StringTable.Lookup(125305), Convert.ToDecimal(reader[196]),
                                                            DbType.Double));

                                                        // Open and both executes share this try. They run as
                                                        // separate statements, so when insertSecond throws,
                                                        // what insertFirst wrote for the same key has
                                                        // already been executed and stays.
                                                        try
                                                        {
                                                            // Because the archive is opened anew for each row, a
                                                            // failure to open it is caught here and breaks the
                                                            // row loop, the same way a failed insert does.
                                                            archive.Open();
                                                            insertFirst.ExecuteNonQuery();
                                                            insertSecond.ExecuteNonQuery();
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A failure on one row is logged, lastError is set
                                                            // and the read loop stops there, so no later row is
                                                            // archived past it; the next hourly copy starts
                                                            // again from the failed row.
                                                            WriteLog(StringTable.Lookup(125311) + ex.Message, true);
                                                            lastError = StringTable.Lookup(125316);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Reached after the row loop ends, normally or through
                                            // the break, so a failed insert still marks this hour
                                            // as done. The hour is read after the copy. A copy
                                            // that starts at 13:59 and ends at 14:00 stores 14,
                                            // and the next copy then waits for the hour to become
                                            // 15.
                                            lastHour = DateTime.Now.Hour;
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure to open the main database, run the query,
                                            // read a missing column or convert a value lands here.
                                            // lastHour stays unchanged, so the copy runs again on
                                            // the next pass, about one save interval later.
                                            WriteLog(StringTable.Lookup(125355) + ex.Message, true);
                                            lastError = StringTable.Lookup(125360);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures outside the inner try blocks, such as building the
                                    // query text or creating a connection from its connection
                                    // string, are written with Log. Unlike the database errors
                                    // above, they do not set lastError. lastHour also stays
                                    // unchanged, so the copy is tried again next pass.
                                    Log(StringTable.Lookup(125393) + ex.Message);
                                }

                            }
                            #endregion
                            // Compared against the year read at the start of the pass.
                            // AppSettings.CurrentYear is updated before the statements run, so a
                            // year change is acted on once. If the statements fail, the failure is
                            // logged and they are not run again on the next pass. If CurrentYear
                            // differs from the clock's year when the loop starts, this runs on the
                            // first pass.
                            if (year != AppSettings.CurrentYear)
                            {
                                AppSettings.CurrentYear = year;

                                // The twelve statements come from resources 15952 to 15996 in
                                // steps of 4. They run on one connection, which is disposed when
                                // the block ends.
                                using (SQLiteConnection yearConnection = new SQLiteConnection(AppSettings.MainConnectionString()))
                                {
                                    SQLiteCommand reset1 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15952),
                                            yearConnection);
                                    SQLiteCommand reset2 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15956),
                                            yearConnection);
                                    SQLiteCommand reset3 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15960),
                                            yearConnection);
                                    SQLiteCommand reset4 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15964),
                                            yearConnection);
                                    SQLiteCommand reset5 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15968),
                                            yearConnection);
                                    SQLiteCommand reset6 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15972),
                                            yearConnection);
                                    SQLiteCommand reset7 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15976),
                                            yearConnection);
                                    SQLiteCommand reset8 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15980),
                                            yearConnection);
                                    SQLiteCommand reset9 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15984),
                                            yearConnection);
                                    SQLiteCommand reset10 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15988),
                                            yearConnection);
                                    SQLiteCommand reset11 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15992),
                                            yearConnection);
                                    SQLiteCommand reset12 =
                                        new SQLiteCommand(
                                            ResourceStrings.Get(15996),
                                            yearConnection);



                                    // The statements run in order, first to last, and the first
                                    // one that throws stops the rest. Example: if the fifth fails,
                                    // six to twelve are skipped. Those already run stay done,
                                    // because this code uses no transaction around them.
                                    try
                                    {
                                        // An unreachable main database is only logged here. The
                                        // main insert below still tries its own connection on the
                                        // same pass.
                                        yearConnection.Open();
                                        reset1.ExecuteNonQuery();
                                        reset2.ExecuteNonQuery();
                                        reset3.ExecuteNonQuery();
                                        reset4.ExecuteNonQuery();
                                        reset5.ExecuteNonQuery();
                                        reset6.ExecuteNonQuery();
                                        reset7.ExecuteNonQuery();
                                        reset8.ExecuteNonQuery();
                                        reset9.ExecuteNonQuery();
                                        reset10.ExecuteNonQuery();
                                        reset11.ExecuteNonQuery();
                                        reset12.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        // Only logged. lastError is not set, and CurrentYear has
                                        // already moved on, so nothing in this method retries
                                        // these statements.
                                        WriteLog(StringTable.Lookup(125417) + ex.Message, true);
                                    }
                                }
                            }

                            // One main connection carries the main insert and any optional inserts
                            // for this pass. It is opened only after all of them are bound.
                            using (SQLiteConnection connection = new SQLiteConnection(AppSettings.MainConnectionString()))
                            {
                                // The main insert text is lookups 125420 and 125456. Its parameter
                                // names have to match the lookups bound below. It carries
                                // timestamp and week, per-field groups for profile slots 0 to 4,
                                // and channel groups for channels 0 to 7.
                                SQLiteCommand mainInsert = new
                                SQLiteCommand(
                                    StringTable.Lookup(125420) +
                                    StringTable.Lookup(125456), connection);
                                // timestamp and week are bound before the first step increment, so
                                // a failure here logs step 0.
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125481), timestamp, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125483), week, DbType.String));
                                // From here, step counts finished groups. While slot codes for
                                // slots 0 to 4 are resolved, step is 1, so a logged 1 points at
                                // ResolveCodeIndex or its inputs.
                                step++;
                                // ResolveCodeIndex turns each slot's Mode, Region and Code into
                                // the Int32 that is stored. Slots without a matching device pass
                                // the default profile's values.
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125495), ResolveCodeIndex(profiles[0].Mode, profiles[0].Region, profiles[0].Code), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125524), ResolveCodeIndex(profiles[1].Mode, profiles[1].Region, profiles[1].Code), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125560), ResolveCodeIndex(profiles[2].Mode, profiles[2].Region, profiles[2].Code), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125584), ResolveCodeIndex(profiles[3].Mode, profiles[3].Region, profiles[3].Code), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125607), ResolveCodeIndex(profiles[4].Mode, profiles[4].Region, profiles[4].Code), DbType.Int32));
                                // Step 2: Basis for slots 0 to 4, each with ScaleToInt first
                                // argument 2. The extra insert uses the same argument for Basis of
                                // slots 5 to 9, so a slot's field goes through ScaleToInt the same
                                // way in either command.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125649), ScaleToInt(2, profiles[0].Basis), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125661), ScaleToInt(2, profiles[1].Basis), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125703), ScaleToInt(2, profiles[2].Basis), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125712), ScaleToInt(2, profiles[3].Basis), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125760), ScaleToInt(2, profiles[4].Basis), DbType.Int32));
                                // Step 3: Base for slots 0 to 4, with ScaleToInt first argument 2.
                                // Basis and Base are bound to separately named parameters, and
                                // only the lookup keys tell them apart in the command.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125781), ScaleToInt(2, profiles[0].Base), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125815), ScaleToInt(2, profiles[1].Base), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125845), ScaleToInt(2, profiles[2].Base), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125879), ScaleToInt(2, profiles[3].Base), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125913), ScaleToInt(2, profiles[4].Base), DbType.Int32));
                                // Step 4: an exception thrown from CalculateGridPower for any of
                                // slots 0 to 4 is logged with this number. It therefore points at
                                // the calculation rather than at a plain field read.
                                step++;
                                // The calculated fee is bound with DbType.Int32 like the stored
                                // fields. CalculateGridPower runs once per slot on every pass.
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125959), ScaleToInt(1, profiles[0].CalculateGridPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125965), ScaleToInt(1, profiles[1].CalculateGridPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(125968), ScaleToInt(1, profiles[2].CalculateGridPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126017), ScaleToInt(1, profiles[3].CalculateGridPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126046), ScaleToInt(1, profiles[4].CalculateGridPower()), DbType.Int32));
                                // Step 5: Tax for slots 0 to 4, with ScaleToInt first argument 2.
                                // The same argument is used for Basis, Base, Fee, Price, Discount,
                                // Surcharge, Credit and Maximum.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126095), ScaleToInt(2, profiles[0].Tax), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126131), ScaleToInt(2, profiles[1].Tax), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126148), ScaleToInt(2, profiles[2].Tax), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126164), ScaleToInt(2, profiles[3].Tax), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126203), ScaleToInt(2, profiles[4].Tax), DbType.Int32));
                                // Step 6: Fee for slots 0 to 4, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126225), ScaleToInt(2, profiles[0].Fee), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126249), ScaleToInt(2, profiles[1].Fee), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126265), ScaleToInt(2, profiles[2].Fee), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126273), ScaleToInt(2, profiles[3].Fee), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126291), ScaleToInt(2, profiles[4].Fee), DbType.Int32));
                                // Step 7: Cost for slots 0 to 4 uses ScaleToInt first argument 1.
                                // So do CalculateGridPower, CalculateBatteryPower, Surplus,
                                // Deficit and Minimum.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126331), ScaleToInt(1, profiles[0].Cost), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126346), ScaleToInt(1, profiles[1].Cost), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126379), ScaleToInt(1, profiles[2].Cost), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126394), ScaleToInt(1, profiles[3].Cost), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126442), ScaleToInt(1, profiles[4].Cost), DbType.Int32));
                                // Step 8: Price for slots 0 to 4, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126483), ScaleToInt(2, profiles[0].Price), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126519), ScaleToInt(2, profiles[1].Price), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126529), ScaleToInt(2, profiles[2].Price), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126534), ScaleToInt(2, profiles[3].Price), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126579), ScaleToInt(2, profiles[4].Price), DbType.Int32));
                                // Step 9: Quantity for slots 0 to 4 uses first argument 3. So do
                                // Rate, the UnitPrice and Premium sum, Multiplier and Offset.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126607), ScaleToInt(3, profiles[0].Quantity), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126623), ScaleToInt(3, profiles[1].Quantity), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126646), ScaleToInt(3, profiles[2].Quantity), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126678), ScaleToInt(3, profiles[3].Quantity), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126695), ScaleToInt(3, profiles[4].Quantity), DbType.Int32));
                                // Step 10: CalculateBatteryPower is called for each of slots 0 to
                                // 4 while binding. Its result reflects the profile as it is at
                                // this moment of the pass, and a throw from it logs step 10.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126717), ScaleToInt(1, profiles[0].CalculateBatteryPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126742), ScaleToInt(1, profiles[1].CalculateBatteryPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126747), ScaleToInt(1, profiles[2].CalculateBatteryPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126767), ScaleToInt(1, profiles[3].CalculateBatteryPower()), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126803), ScaleToInt(1, profiles[4].CalculateBatteryPower()), DbType.Int32));
                                // Step 11: Rate for slots 0 to 4, first argument 3.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126822), ScaleToInt(3, profiles[0].Rate), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126823), ScaleToInt(3, profiles[1].Rate), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126859), ScaleToInt(3, profiles[2].Rate), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126905), ScaleToInt(3, profiles[3].Rate), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126907), ScaleToInt(3, profiles[4].Rate), DbType.Int32));
                                // Step 12: the combined UnitPrice and Premium for slots 0 to 4.
                                step++;
                                // The sum is formed before ScaleToInt, so the column holds one
                                // combined figure, and the two parts cannot be told apart from it.
                                // Example: UnitPrice 2 and Premium 1 go in as the single value 3.
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126933), ScaleToInt(3, profiles[0].UnitPrice + profiles[0].Premium), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126945), ScaleToInt(3, profiles[1].UnitPrice + profiles[1].Premium), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(126966), ScaleToInt(3, profiles[2].UnitPrice + profiles[2].Premium), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127000), ScaleToInt(3, profiles[3].UnitPrice + profiles[3].Premium), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127002), ScaleToInt(3, profiles[4].UnitPrice + profiles[4].Premium), DbType.Int32));
                                // Step 13: Discount for slots 0 to 4, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127021), ScaleToInt(2, profiles[0].Discount), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127066), ScaleToInt(2, profiles[1].Discount), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127101), ScaleToInt(2, profiles[2].Discount), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127142), ScaleToInt(2, profiles[3].Discount), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127151), ScaleToInt(2, profiles[4].Discount), DbType.Int32));
                                // Step 14: Surcharge for slots 0 to 4, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127157), ScaleToInt(2, profiles[0].Surcharge), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127158), ScaleToInt(2, profiles[1].Surcharge), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127173), ScaleToInt(2, profiles[2].Surcharge), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127209), ScaleToInt(2, profiles[3].Surcharge), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127251), ScaleToInt(2, profiles[4].Surcharge), DbType.Int32));
                                // Step 15: Multiplier for slots 0 to 4, first argument 3.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127262), ScaleToInt(3, profiles[0].Multiplier), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127307), ScaleToInt(3, profiles[1].Multiplier), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127354), ScaleToInt(3, profiles[2].Multiplier), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127359), ScaleToInt(3, profiles[3].Multiplier), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127360), ScaleToInt(3, profiles[4].Multiplier), DbType.Int32));
                                // Step 16: Surplus for slots 0 to 4, first argument 1.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127394), ScaleToInt(1, profiles[0].Surplus), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127408), ScaleToInt(1, profiles[1].Surplus), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127442), ScaleToInt(1, profiles[2].Surplus), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127490), ScaleToInt(1, profiles[3].Surplus), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127508), ScaleToInt(1, profiles[4].Surplus), DbType.Int32));
                                // Step 17: Credit for slots 0 to 4, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127554), ScaleToInt(2, profiles[0].Credit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127573), ScaleToInt(2, profiles[1].Credit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127618), ScaleToInt(2, profiles[2].Credit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127640), ScaleToInt(2, profiles[3].Credit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127689), ScaleToInt(2, profiles[4].Credit), DbType.Int32));
                                // Step 18: Offset for slots 0 to 4, first argument 3.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127728), ScaleToInt(3, profiles[0].Offset), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127757), ScaleToInt(3, profiles[1].Offset), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127794), ScaleToInt(3, profiles[2].Offset), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127808), ScaleToInt(3, profiles[3].Offset), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127831), ScaleToInt(3, profiles[4].Offset), DbType.Int32));
                                // Step 19: Deficit for slots 0 to 4, first argument 1.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127860), ScaleToInt(1, profiles[0].Deficit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127875), ScaleToInt(1, profiles[1].Deficit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127901), ScaleToInt(1, profiles[2].Deficit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127904), ScaleToInt(1, profiles[3].Deficit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127931), ScaleToInt(1, profiles[4].Deficit), DbType.Int32));
                                // Step 20: Minimum for slots 0 to 4 uses first argument 1, while
                                // Maximum next uses 2. The two bounds are therefore not passed
                                // through ScaleToInt the same way.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127963), ScaleToInt(1, profiles[0].Minimum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(127994), ScaleToInt(1, profiles[1].Minimum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128026), ScaleToInt(1, profiles[2].Minimum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128050), ScaleToInt(1, profiles[3].Minimum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128061), ScaleToInt(1, profiles[4].Minimum), DbType.Int32));
                                // Step 21: Maximum for slots 0 to 4, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128082), ScaleToInt(2, profiles[0].Maximum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128093), ScaleToInt(2, profiles[1].Maximum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128112), ScaleToInt(2, profiles[2].Maximum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128140), ScaleToInt(2, profiles[3].Maximum), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128165), ScaleToInt(2, profiles[4].Maximum), DbType.Int32));
                                // Step 22: Note for slots 0 to 4 is bound as text as it stands,
                                // with no conversion or null replacement in this code.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128188), profiles[0].Note, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128191), profiles[1].Note, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128223), profiles[2].Note, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128268), profiles[3].Note, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128286), profiles[4].Note, DbType.String));
                                // Step 23: channel readings start. Channels 0 to 7 are read on
                                // every pass whatever batchSize is. Value uses ScaleToInt first
                                // argument 3.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128299), ScaleToInt(3, channels[0].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128326), ScaleToInt(3, channels[1].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128348), ScaleToInt(3, channels[2].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128364), ScaleToInt(3, channels[3].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128370), ScaleToInt(3, channels[4].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128419), ScaleToInt(3, channels[5].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128468), ScaleToInt(3, channels[6].Value), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128481), ScaleToInt(3, channels[7].Value), DbType.Int32));
                                // Step 24: Average for channels 0 to 7, first argument 3.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128522), ScaleToInt(3, channels[0].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128541), ScaleToInt(3, channels[1].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128568), ScaleToInt(3, channels[2].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128581), ScaleToInt(3, channels[3].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128583), ScaleToInt(3, channels[4].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128596), ScaleToInt(3, channels[5].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128609), ScaleToInt(3, channels[6].Average), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128655), ScaleToInt(3, channels[7].Average), DbType.Int32));
                                // Step 25: Peak for channels 0 to 7, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128675), ScaleToInt(2, channels[0].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128720), ScaleToInt(2, channels[1].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128748), ScaleToInt(2, channels[2].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128766), ScaleToInt(2, channels[3].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128769), ScaleToInt(2, channels[4].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128800), ScaleToInt(2, channels[5].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128811), ScaleToInt(2, channels[6].Peak), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128849), ScaleToInt(2, channels[7].Peak), DbType.Int32));
                                // Step 26: Limit for channels 0 to 7, first argument 2.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128895), ScaleToInt(2, channels[0].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128930), ScaleToInt(2, channels[1].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128931), ScaleToInt(2, channels[2].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128949), ScaleToInt(2, channels[3].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(128995), ScaleToInt(2, channels[4].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129022), ScaleToInt(2, channels[5].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129059), ScaleToInt(2, channels[6].Limit), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129105), ScaleToInt(2, channels[7].Limit), DbType.Int32));
                                // Step 27 covers Status, the label strings and the two totals.
                                // Status is the only field passed to ScaleToInt with first
                                // argument 0, here and in the bank commands.
                                step++;
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129146), ScaleToInt(0, channels[0].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129191), ScaleToInt(0, channels[1].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129202), ScaleToInt(0, channels[2].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129204), ScaleToInt(0, channels[3].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129247), ScaleToInt(0, channels[4].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129257), ScaleToInt(0, channels[5].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129304), ScaleToInt(0, channels[6].Status), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129332), ScaleToInt(0, channels[7].Status), DbType.Int32));
                                // Each label joins Label, Unit, Group and Comment, with resource
                                // 11168 between them. C# string concatenation turns a null part
                                // into an empty one, so the four parts keep their positions.
                                // Example: Label A, Unit null, Group G and Comment B give A,
                                // separator, separator, G, separator, B.
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129365), channels[0].Label + ResourceStrings.Get(11168) + channels[0].Unit + ResourceStrings.Get(11168) + channels[0].Group + ResourceStrings.Get(11168) + channels[0].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129383), channels[1].Label + ResourceStrings.Get(11168) + channels[1].Unit + ResourceStrings.Get(11168) + channels[1].Group + ResourceStrings.Get(11168) + channels[1].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129423), channels[2].Label + ResourceStrings.Get(11168) + channels[2].Unit + ResourceStrings.Get(11168) + channels[2].Group + ResourceStrings.Get(11168) + channels[2].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129428), channels[3].Label + ResourceStrings.Get(11168) + channels[3].Unit + ResourceStrings.Get(11168) + channels[3].Group + ResourceStrings.Get(11168) + channels[3].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129462), channels[4].Label + ResourceStrings.Get(11168) + channels[4].Unit + ResourceStrings.Get(11168) + channels[4].Group + ResourceStrings.Get(11168) + channels[4].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129470), channels[5].Label + ResourceStrings.Get(11168) + channels[5].Unit + ResourceStrings.Get(11168) + channels[5].Group + ResourceStrings.Get(11168) + channels[5].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129480), channels[6].Label + ResourceStrings.Get(11168) + channels[6].Unit + ResourceStrings.Get(11168) + channels[6].Group + ResourceStrings.Get(11168) + channels[6].Comment, DbType.String));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129486), channels[7].Label + ResourceStrings.Get(11168) + channels[7].Unit + ResourceStrings.Get(11168) + channels[7].Group + ResourceStrings.Get(11168) + channels[7].Comment, DbType.String));
                                // Only channel 0's TotalOutput and TotalInput are stored, both
                                // with first argument 3. The other channels' totals are not
                                // written by this method.
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129501), ScaleToInt(3, channels[0].TotalOutput), DbType.Int32));
                                mainInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129530), ScaleToInt(3, channels[0].TotalInput), DbType.Int32));
                                // Step 28: the main insert is fully bound. Without optional
                                // blocks, the remaining unconditional increments bring step to 32
                                // by the time the commands run.
                                step++;
                                // The four optional commands start as null and are created only
                                // when their condition holds. The ?. calls at the end skip any
                                // left null.
                                SQLiteCommand extraInsert = null;
                                SQLiteCommand bank2Insert = null;
                                SQLiteCommand bank3Insert = null;
                                SQLiteCommand bank4Insert = null;
                                // hasExtraProfiles was decided while gathering profiles, from the
                                // configured categories of slots 5 to 9.
                                if (hasExtraProfiles)
                                {

                                    // The extra insert is lookups 129533 and 129540. It mirrors
                                    // the main insert's profile groups for slots 5 to 9 and
                                    // carries the same timestamp and week, so both commands hold
                                    // identical time values for this pass.
                                    extraInsert = new
                                   SQLiteCommand(
                                       StringTable.Lookup(129533) +
                                       StringTable.Lookup(129540), connection);
                                    // timestamp and week are the values computed once at the start
                                    // of the pass, not read again.
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129545), timestamp, DbType.String));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129572), week, DbType.String));
                                    // The extra block's codes are bound while step is still 28. A
                                    // logged 28 therefore points at ResolveCodeIndex for slots 5
                                    // to 9.
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129588), ResolveCodeIndex(profiles[5].Mode, profiles[5].Region, profiles[5].Code), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129619), ResolveCodeIndex(profiles[6].Mode, profiles[6].Region, profiles[6].Code), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129636), ResolveCodeIndex(profiles[7].Mode, profiles[7].Region, profiles[7].Code), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129670), ResolveCodeIndex(profiles[8].Mode, profiles[8].Region, profiles[8].Code), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129689), ResolveCodeIndex(profiles[9].Mode, profiles[9].Region, profiles[9].Code), DbType.Int32));
                                    // Step 29 with the extra block: Basis for slots 5 to 9.
                                    // Without the extra block, 29 means the start of bank2
                                    // instead, so read a logged number together with
                                    // hasExtraProfiles.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129709), ScaleToInt(2, profiles[5].Basis), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129757), ScaleToInt(2, profiles[6].Basis), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129788), ScaleToInt(2, profiles[7].Basis), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129805), ScaleToInt(2, profiles[8].Basis), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129820), ScaleToInt(2, profiles[9].Basis), DbType.Int32));
                                    // Step 30: Base for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129852), ScaleToInt(2, profiles[5].Base), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129882), ScaleToInt(2, profiles[6].Base), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129904), ScaleToInt(2, profiles[7].Base), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129910), ScaleToInt(2, profiles[8].Base), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129913), ScaleToInt(2, profiles[9].Base), DbType.Int32));
                                    // Step 31: CalculateGridPower for slots 5 to 9. With
                                    // hasExtraProfiles set, it is also called on default profiles
                                    // in slots with no device.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129925), ScaleToInt(1, profiles[5].CalculateGridPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129928), ScaleToInt(1, profiles[6].CalculateGridPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129938), ScaleToInt(1, profiles[7].CalculateGridPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129986), ScaleToInt(1, profiles[8].CalculateGridPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(129987), ScaleToInt(1, profiles[9].CalculateGridPower()), DbType.Int32));
                                    // Step 32: Tax for slots 5 to 9. Without the extra block, 32
                                    // is instead the final step before the commands run.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130022), ScaleToInt(2, profiles[5].Tax), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130056), ScaleToInt(2, profiles[6].Tax), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130097), ScaleToInt(2, profiles[7].Tax), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130104), ScaleToInt(2, profiles[8].Tax), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130108), ScaleToInt(2, profiles[9].Tax), DbType.Int32));
                                    // Step 33: Fee for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130147), ScaleToInt(2, profiles[5].Fee), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130173), ScaleToInt(2, profiles[6].Fee), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130217), ScaleToInt(2, profiles[7].Fee), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130221), ScaleToInt(2, profiles[8].Fee), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130239), ScaleToInt(2, profiles[9].Fee), DbType.Int32));
                                    // Step 34: Cost for slots 5 to 9, first argument 1 as in the
                                    // main insert.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130263), ScaleToInt(1, profiles[5].Cost), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130293), ScaleToInt(1, profiles[6].Cost), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130335), ScaleToInt(1, profiles[7].Cost), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130350), ScaleToInt(1, profiles[8].Cost), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130380), ScaleToInt(1, profiles[9].Cost), DbType.Int32));
                                    // Step 35: Price for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130409), ScaleToInt(2, profiles[5].Price), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130444), ScaleToInt(2, profiles[6].Price), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130454), ScaleToInt(2, profiles[7].Price), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130495), ScaleToInt(2, profiles[8].Price), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130522), ScaleToInt(2, profiles[9].Price), DbType.Int32));
                                    // Step 36: Quantity for slots 5 to 9, first argument 3.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130551), ScaleToInt(3, profiles[5].Quantity), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130553), ScaleToInt(3, profiles[6].Quantity), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130555), ScaleToInt(3, profiles[7].Quantity), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130580), ScaleToInt(3, profiles[8].Quantity), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130603), ScaleToInt(3, profiles[9].Quantity), DbType.Int32));
                                    // Step 37: CalculateBatteryPower for slots 5 to 9, called
                                    // during binding as in the main insert.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130608), ScaleToInt(1, profiles[5].CalculateBatteryPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130644), ScaleToInt(1, profiles[6].CalculateBatteryPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130649), ScaleToInt(1, profiles[7].CalculateBatteryPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130653), ScaleToInt(1, profiles[8].CalculateBatteryPower()), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130657), ScaleToInt(1, profiles[9].CalculateBatteryPower()), DbType.Int32));
                                    // Step 38: Rate for slots 5 to 9, first argument 3.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130683), ScaleToInt(3, profiles[5].Rate), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130725), ScaleToInt(3, profiles[6].Rate), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130734), ScaleToInt(3, profiles[7].Rate), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130739), ScaleToInt(3, profiles[8].Rate), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130781), ScaleToInt(3, profiles[9].Rate), DbType.Int32));
                                    // Step 39: UnitPrice plus Premium for slots 5 to 9, summed
                                    // before scaling as in the main insert.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130812), ScaleToInt(3, profiles[5].UnitPrice + profiles[5].Premium), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130852), ScaleToInt(3, profiles[6].UnitPrice + profiles[6].Premium), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130863), ScaleToInt(3, profiles[7].UnitPrice + profiles[7].Premium), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130893), ScaleToInt(3, profiles[8].UnitPrice + profiles[8].Premium), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130923), ScaleToInt(3, profiles[9].UnitPrice + profiles[9].Premium), DbType.Int32));
                                    // Step 40: Discount for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130966), ScaleToInt(2, profiles[5].Discount), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130971), ScaleToInt(2, profiles[6].Discount), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(130998), ScaleToInt(2, profiles[7].Discount), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131046), ScaleToInt(2, profiles[8].Discount), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131087), ScaleToInt(2, profiles[9].Discount), DbType.Int32));
                                    // Step 41: Surcharge for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131089), ScaleToInt(2, profiles[5].Surcharge), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131126), ScaleToInt(2, profiles[6].Surcharge), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131134), ScaleToInt(2, profiles[7].Surcharge), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131159), ScaleToInt(2, profiles[8].Surcharge), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131182), ScaleToInt(2, profiles[9].Surcharge), DbType.Int32));
                                    // Step 42: Multiplier for slots 5 to 9, first argument 3.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131208), ScaleToInt(3, profiles[5].Multiplier), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131250), ScaleToInt(3, profiles[6].Multiplier), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131269), ScaleToInt(3, profiles[7].Multiplier), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131290), ScaleToInt(3, profiles[8].Multiplier), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131311), ScaleToInt(3, profiles[9].Multiplier), DbType.Int32));
                                    // Step 43: Surplus for slots 5 to 9, first argument 1.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131344), ScaleToInt(1, profiles[5].Surplus), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131376), ScaleToInt(1, profiles[6].Surplus), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131392), ScaleToInt(1, profiles[7].Surplus), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131425), ScaleToInt(1, profiles[8].Surplus), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131474), ScaleToInt(1, profiles[9].Surplus), DbType.Int32));
                                    // Step 44: Credit for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131477), ScaleToInt(2, profiles[5].Credit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131499), ScaleToInt(2, profiles[6].Credit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131539), ScaleToInt(2, profiles[7].Credit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131540), ScaleToInt(2, profiles[8].Credit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131581), ScaleToInt(2, profiles[9].Credit), DbType.Int32));
                                    // Step 45: Offset for slots 5 to 9, first argument 3.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131612), ScaleToInt(3, profiles[5].Offset), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131634), ScaleToInt(3, profiles[6].Offset), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131672), ScaleToInt(3, profiles[7].Offset), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131694), ScaleToInt(3, profiles[8].Offset), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131743), ScaleToInt(3, profiles[9].Offset), DbType.Int32));
                                    // Step 46: Deficit for slots 5 to 9, first argument 1.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131782), ScaleToInt(1, profiles[5].Deficit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131806), ScaleToInt(1, profiles[6].Deficit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131836), ScaleToInt(1, profiles[7].Deficit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131847), ScaleToInt(1, profiles[8].Deficit), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131881), ScaleToInt(1, profiles[9].Deficit), DbType.Int32));
                                    // Step 47: Minimum for slots 5 to 9, first argument 1.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131905), ScaleToInt(1, profiles[5].Minimum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131929), ScaleToInt(1, profiles[6].Minimum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131933), ScaleToInt(1, profiles[7].Minimum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131967), ScaleToInt(1, profiles[8].Minimum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(131988), ScaleToInt(1, profiles[9].Minimum), DbType.Int32));
                                    // Step 48: Maximum for slots 5 to 9, first argument 2.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132005), ScaleToInt(2, profiles[5].Maximum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132034), ScaleToInt(2, profiles[6].Maximum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132063), ScaleToInt(2, profiles[7].Maximum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132093), ScaleToInt(2, profiles[8].Maximum), DbType.Int32));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132120), ScaleToInt(2, profiles[9].Maximum), DbType.Int32));
                                    // Step 49: Note for slots 5 to 9, bound as text. The extra
                                    // block adds 21 increments in all.
                                    step++;
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132154), profiles[5].Note, DbType.String));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132177), profiles[6].Note, DbType.String));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132214), profiles[7].Note, DbType.String));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132247), profiles[8].Note, DbType.String));
                                    extraInsert.Parameters.Add(CreateParameter(StringTable.Lookup(132256), profiles[9].Note, DbType.String));
                                }
                                // Incremented whether or not the extra block ran. step becomes 29
                                // without it and 50 with it, so bank2's groups log different
                                // numbers depending on hasExtraProfiles.
                                step++;
                                // bank2 covers channels 8 to 15 and needs a batchSize of 9 or
                                // more.
                                if (hasBank2)
                                {

                                    // bank2's text is lookups 132305 and 132329. It repeats the
                                    // main insert's channel groups for its eight channels, without
                                    // the totals that the main insert takes from channel 0.
                                    bank2Insert = new
                                       SQLiteCommand(
                                           StringTable.Lookup(132305) +
                                           StringTable.Lookup(132329), connection);
                                    // Same timestamp and week as the main insert, so the commands
                                    // of one pass share their time values.
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132356), timestamp, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132386), week, DbType.String));
                                    // Value for channels 8 to 15, at step 29 or 50. Example of the
                                    // overlap: with the extra block off and bank2 on, a logged 30
                                    // is bank2's Average group. With bank2 off too, 30 would be
                                    // bank3's first group.
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132413), ScaleToInt(3, channels[8].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132435), ScaleToInt(3, channels[9].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132449), ScaleToInt(3, channels[10].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132476), ScaleToInt(3, channels[11].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132484), ScaleToInt(3, channels[12].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132494), ScaleToInt(3, channels[13].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132524), ScaleToInt(3, channels[14].Value), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132572), ScaleToInt(3, channels[15].Value), DbType.Int32));
                                    // Average for channels 8 to 15, first argument 3.
                                    step++;
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132607), ScaleToInt(3, channels[8].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132633), ScaleToInt(3, channels[9].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132667), ScaleToInt(3, channels[10].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132669), ScaleToInt(3, channels[11].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132682), ScaleToInt(3, channels[12].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132691), ScaleToInt(3, channels[13].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132728), ScaleToInt(3, channels[14].Average), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132775), ScaleToInt(3, channels[15].Average), DbType.Int32));
                                    // Peak for channels 8 to 15, first argument 2.
                                    step++;
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132785), ScaleToInt(2, channels[8].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132814), ScaleToInt(2, channels[9].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132845), ScaleToInt(2, channels[10].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132858), ScaleToInt(2, channels[11].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132890), ScaleToInt(2, channels[12].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132914), ScaleToInt(2, channels[13].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132956), ScaleToInt(2, channels[14].Peak), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132967), ScaleToInt(2, channels[15].Peak), DbType.Int32));
                                    // Limit for channels 8 to 15, first argument 2.
                                    step++;
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132991), ScaleToInt(2, channels[8].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(132999), ScaleToInt(2, channels[9].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133007), ScaleToInt(2, channels[10].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133041), ScaleToInt(2, channels[11].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133047), ScaleToInt(2, channels[12].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133061), ScaleToInt(2, channels[13].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133062), ScaleToInt(2, channels[14].Limit), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133077), ScaleToInt(2, channels[15].Limit), DbType.Int32));
                                    // Last bank2 group: Status with first argument 0, then the
                                    // label strings for channels 8 to 15.
                                    step++;
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133124), ScaleToInt(0, channels[8].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133173), ScaleToInt(0, channels[9].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133206), ScaleToInt(0, channels[10].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133218), ScaleToInt(0, channels[11].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133229), ScaleToInt(0, channels[12].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133276), ScaleToInt(0, channels[13].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133321), ScaleToInt(0, channels[14].Status), DbType.Int32));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133346), ScaleToInt(0, channels[15].Status), DbType.Int32));
                                    // Labels for channels 8 to 15 are joined with resource 11168
                                    // exactly as for channels 0 to 7.
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133387), channels[8].Label + ResourceStrings.Get(11168) + channels[8].Unit + ResourceStrings.Get(11168) + channels[8].Group + ResourceStrings.Get(11168) + channels[8].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133405), channels[9].Label + ResourceStrings.Get(11168) + channels[9].Unit + ResourceStrings.Get(11168) + channels[9].Group + ResourceStrings.Get(11168) + channels[9].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133449), channels[10].Label + ResourceStrings.Get(11168) + channels[10].Unit + ResourceStrings.Get(11168) + channels[10].Group + ResourceStrings.Get(11168) + channels[10].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133453), channels[11].Label + ResourceStrings.Get(11168) + channels[11].Unit + ResourceStrings.Get(11168) + channels[11].Group + ResourceStrings.Get(11168) + channels[11].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133499), channels[12].Label + ResourceStrings.Get(11168) + channels[12].Unit + ResourceStrings.Get(11168) + channels[12].Group + ResourceStrings.Get(11168) + channels[12].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133524), channels[13].Label + ResourceStrings.Get(11168) + channels[13].Unit + ResourceStrings.Get(11168) + channels[13].Group + ResourceStrings.Get(11168) + channels[13].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133545), channels[14].Label + ResourceStrings.Get(11168) + channels[14].Unit + ResourceStrings.Get(11168) + channels[14].Group + ResourceStrings.Get(11168) + channels[14].Comment, DbType.String));
                                    bank2Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133560), channels[15].Label + ResourceStrings.Get(11168) + channels[15].Unit + ResourceStrings.Get(11168) + channels[15].Group + ResourceStrings.Get(11168) + channels[15].Comment, DbType.String));
                                }
                                // Incremented whether bank2 ran or not, and bank2 adds four
                                // increments of its own. bank3 therefore starts at step 30, 34, 51
                                // or 55, depending on which earlier blocks ran.
                                step++;
                                // bank3 covers channels 16 to 23. It needs a batchSize of 17 or
                                // more, which also turns on bank2.
                                if (hasBank3)
                                {

                                    // bank3's text is lookups 133561 and 133597, laid out like
                                    // bank2 for its eight channels.
                                    bank3Insert = new
                                       SQLiteCommand(
                                           StringTable.Lookup(133561) +
                                           StringTable.Lookup(133597), connection);
                                    // timestamp and week as computed at the start of the pass.
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133645), timestamp, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133665), week, DbType.String));
                                    // Value for channels 16 to 23, first argument 3.
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133707), ScaleToInt(3, channels[16].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133722), ScaleToInt(3, channels[17].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133770), ScaleToInt(3, channels[18].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133774), ScaleToInt(3, channels[19].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133803), ScaleToInt(3, channels[20].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133807), ScaleToInt(3, channels[21].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133810), ScaleToInt(3, channels[22].Value), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133811), ScaleToInt(3, channels[23].Value), DbType.Int32));
                                    // Average for channels 16 to 23, first argument 3.
                                    step++;
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133813), ScaleToInt(3, channels[16].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133858), ScaleToInt(3, channels[17].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133901), ScaleToInt(3, channels[18].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133922), ScaleToInt(3, channels[19].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133947), ScaleToInt(3, channels[20].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133966), ScaleToInt(3, channels[21].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133971), ScaleToInt(3, channels[22].Average), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(133985), ScaleToInt(3, channels[23].Average), DbType.Int32));
                                    // Peak for channels 16 to 23, first argument 2.
                                    step++;
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134010), ScaleToInt(2, channels[16].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134035), ScaleToInt(2, channels[17].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134071), ScaleToInt(2, channels[18].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134083), ScaleToInt(2, channels[19].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134116), ScaleToInt(2, channels[20].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134123), ScaleToInt(2, channels[21].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134144), ScaleToInt(2, channels[22].Peak), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134158), ScaleToInt(2, channels[23].Peak), DbType.Int32));
                                    // Limit for channels 16 to 23, first argument 2.
                                    step++;
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134187), ScaleToInt(2, channels[16].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134226), ScaleToInt(2, channels[17].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134240), ScaleToInt(2, channels[18].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134288), ScaleToInt(2, channels[19].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134325), ScaleToInt(2, channels[20].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134368), ScaleToInt(2, channels[21].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134402), ScaleToInt(2, channels[22].Limit), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134422), ScaleToInt(2, channels[23].Limit), DbType.Int32));
                                    // Status and labels for channels 16 to 23.
                                    step++;
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134437), ScaleToInt(0, channels[16].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134467), ScaleToInt(0, channels[17].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134490), ScaleToInt(0, channels[18].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134522), ScaleToInt(0, channels[19].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134524), ScaleToInt(0, channels[20].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134553), ScaleToInt(0, channels[21].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134586), ScaleToInt(0, channels[22].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134594), ScaleToInt(0, channels[23].Status), DbType.Int32));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134638), channels[16].Label + ResourceStrings.Get(11168) + channels[16].Unit + ResourceStrings.Get(11168) + channels[16].Group + ResourceStrings.Get(11168) + channels[16].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134683), channels[17].Label + ResourceStrings.Get(11168) + channels[17].Unit + ResourceStrings.Get(11168) + channels[17].Group + ResourceStrings.Get(11168) + channels[17].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134706), channels[18].Label + ResourceStrings.Get(11168) + channels[18].Unit + ResourceStrings.Get(11168) + channels[18].Group + ResourceStrings.Get(11168) + channels[18].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134752), channels[19].Label + ResourceStrings.Get(11168) + channels[19].Unit + ResourceStrings.Get(11168) + channels[19].Group + ResourceStrings.Get(11168) + channels[19].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134777), channels[20].Label + ResourceStrings.Get(11168) + channels[20].Unit + ResourceStrings.Get(11168) + channels[20].Group + ResourceStrings.Get(11168) + channels[20].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134800), channels[21].Label + ResourceStrings.Get(11168) + channels[21].Unit + ResourceStrings.Get(11168) + channels[21].Group + ResourceStrings.Get(11168) + channels[21].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134828), channels[22].Label + ResourceStrings.Get(11168) + channels[22].Unit + ResourceStrings.Get(11168) + channels[22].Group + ResourceStrings.Get(11168) + channels[22].Comment, DbType.String));
                                    bank3Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134856), channels[23].Label + ResourceStrings.Get(11168) + channels[23].Unit + ResourceStrings.Get(11168) + channels[23].Group + ResourceStrings.Get(11168) + channels[23].Comment, DbType.String));
                                }
                                // Incremented whether bank3 ran or not. Because hasBank4 implies
                                // hasBank2 and hasBank3, bank4 starts at step 39 without the extra
                                // block and at 60 with it.
                                step++;
                                // bank4 covers channels 24 to 31 and needs a batchSize of 25 or
                                // more.
                                if (hasBank4)
                                {

                                    // bank4's text is lookups 134877 and 134884, laid out like
                                    // bank2 and bank3.
                                    bank4Insert = new
                                       SQLiteCommand(
                                           StringTable.Lookup(134877) +
                                           StringTable.Lookup(134884), connection);
                                    // Bound first, as in the other bank commands, from the values
                                    // computed at the start of the pass.
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134924), timestamp, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134950), week, DbType.String));
                                    // Value for channels 24 to 31, at step 39 or 60.
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(134999), ScaleToInt(3, channels[24].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135036), ScaleToInt(3, channels[25].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135073), ScaleToInt(3, channels[26].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135108), ScaleToInt(3, channels[27].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135152), ScaleToInt(3, channels[28].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135186), ScaleToInt(3, channels[29].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135210), ScaleToInt(3, channels[30].Value), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135250), ScaleToInt(3, channels[31].Value), DbType.Int32));
                                    // Average for channels 24 to 31, first argument 3.
                                    step++;
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135289), ScaleToInt(3, channels[24].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135294), ScaleToInt(3, channels[25].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135308), ScaleToInt(3, channels[26].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135317), ScaleToInt(3, channels[27].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135329), ScaleToInt(3, channels[28].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135352), ScaleToInt(3, channels[29].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135358), ScaleToInt(3, channels[30].Average), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135403), ScaleToInt(3, channels[31].Average), DbType.Int32));
                                    // Peak for channels 24 to 31, first argument 2.
                                    step++;
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135449), ScaleToInt(2, channels[24].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135471), ScaleToInt(2, channels[25].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135484), ScaleToInt(2, channels[26].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135529), ScaleToInt(2, channels[27].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135571), ScaleToInt(2, channels[28].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135600), ScaleToInt(2, channels[29].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135617), ScaleToInt(2, channels[30].Peak), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135654), ScaleToInt(2, channels[31].Peak), DbType.Int32));
                                    // Limit for channels 24 to 31, first argument 2.
                                    step++;
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135688), ScaleToInt(2, channels[24].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135713), ScaleToInt(2, channels[25].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135752), ScaleToInt(2, channels[26].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135759), ScaleToInt(2, channels[27].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135770), ScaleToInt(2, channels[28].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135806), ScaleToInt(2, channels[29].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135834), ScaleToInt(2, channels[30].Limit), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135864), ScaleToInt(2, channels[31].Limit), DbType.Int32));
                                    // Status and labels for channels 24 to 31. After this
                                    // increment, step is 43 or 64.
                                    step++;
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135868), ScaleToInt(0, channels[24].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135876), ScaleToInt(0, channels[25].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135897), ScaleToInt(0, channels[26].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135925), ScaleToInt(0, channels[27].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(135967), ScaleToInt(0, channels[28].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136004), ScaleToInt(0, channels[29].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136042), ScaleToInt(0, channels[30].Status), DbType.Int32));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136060), ScaleToInt(0, channels[31].Status), DbType.Int32));
                                    // Label strings for channels 24 to 31, joined as in the other
                                    // blocks.
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136065), channels[24].Label + ResourceStrings.Get(11168) + channels[24].Unit + ResourceStrings.Get(11168) + channels[24].Group + ResourceStrings.Get(11168) + channels[24].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136107), channels[25].Label + ResourceStrings.Get(11168) + channels[25].Unit + ResourceStrings.Get(11168) + channels[25].Group + ResourceStrings.Get(11168) + channels[25].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136125), channels[26].Label + ResourceStrings.Get(11168) + channels[26].Unit + ResourceStrings.Get(11168) + channels[26].Group + ResourceStrings.Get(11168) + channels[26].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136165), channels[27].Label + ResourceStrings.Get(11168) + channels[27].Unit + ResourceStrings.Get(11168) + channels[27].Group + ResourceStrings.Get(11168) + channels[27].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136197), channels[28].Label + ResourceStrings.Get(11168) + channels[28].Unit + ResourceStrings.Get(11168) + channels[28].Group + ResourceStrings.Get(11168) + channels[28].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136211), channels[29].Label + ResourceStrings.Get(11168) + channels[29].Unit + ResourceStrings.Get(11168) + channels[29].Group + ResourceStrings.Get(11168) + channels[29].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136245), channels[30].Label + ResourceStrings.Get(11168) + channels[30].Unit + ResourceStrings.Get(11168) + channels[30].Group + ResourceStrings.Get(11168) + channels[30].Comment, DbType.String));
                                    bank4Insert.Parameters.Add(CreateParameter(StringTable.Lookup(136247), channels[31].Label + ResourceStrings.Get(11168) + channels[31].Unit + ResourceStrings.Get(11168) + channels[31].Group + ResourceStrings.Get(11168) + channels[31].Comment, DbType.String));
                                }

                                // Last increment before execution. A failure opening the database
                                // or running a command logs 32 when no optional block ran, and 65
                                // when all four did.
                                step++;
                                // Opened only now, after every command is fully bound. A failure
                                // while binding never opens the main database for this pass, and
                                // nothing from the pass is written.
                                connection.Open();
                                // The commands run in order: main, extra, bank2, bank3, bank4.
                                // They are separate statements with no transaction in this code.
                                // If bank3Insert throws, the main, extra and bank2 statements have
                                // already executed and bank4Insert never runs.
                                mainInsert.ExecuteNonQuery();
                                // ?. skips an optional insert whose block did not run, leaving the
                                // variable null from its declaration.
                                extraInsert?.ExecuteNonQuery();
                                bank2Insert?.ExecuteNonQuery();
                                bank3Insert?.ExecuteNonQuery();
                                bank4Insert?.ExecuteNonQuery();
                            }
                        }
                        catch (Exception ex)
                        {
                            // The logged text places step between resources 16000 and 16004. The
                            // increments above map a number back to the group being built. The
                            // loop then goes on to add the chart point, so a pass whose writes
                            // failed still appears in the live chart.
                            WriteLog(StringTable.Lookup(136265) + ex.Message + ResourceStrings.Get(16000) + step.ToString() + ResourceStrings.Get(16004), true);
                            
                            // lastError is overwritten, not appended. A later successful pass does
                            // not clear it in this method.
                            lastError = StringTable.Lookup(136298);
                        }
                        // The chart point is built from profile slot 0 and channel 0 only. Its
                        // code comes from BuildGroupedCode applied to the current time formatted
                        // with lookup 136329. Slot 0 is a default DeviceProfile when no device
                        // matched the first category.
                        Catalog.Item item = new Catalog.Item(
                            BuildGroupedCode(DateTime.Now.ToString(StringTable.Lookup(136329))),
                            profiles[0].Adjust, profiles[0].Subtotal, profiles[0].Margin, profiles[0].Buffer,
                            channels[0].FlowRate, channels[0].Level, channels[0].Pressure);
                        // This runs outside the per-pass try, so an exception here ends the whole
                        // loop rather than one pass.
                        liveChartPoints.Add(item);
                        // Caps the list at 17200 points by dropping the oldest one. One point is
                        // added per pass, so once the cap is reached the count stays at 17200.
                        // Example: with a 30-second interval, 17200 points cover roughly 143
                        // hours. At the 100-second cap of the interval wait, they cover roughly 20
                        // days.
                        if (liveChartPoints.Count > 17200) liveChartPoints.RemoveAt(0);
                        // Set after each added point. It is not cleared anywhere in this method.
                        liveChartChanged = true;
                        // Cleared on each pass that reaches this line, whether or not that pass's
                        // database writes succeeded.
                        hasAlarm = false;

                    }

                }
                catch (Exception ex)
                {
                    // Exceptions whose message starts with the text in lookup 136377 end the loop
                    // quietly. Any other exception is logged, sets lastError and starts
                    // WaitAndRestartLogCycle on a new thread.
                    if (!ex.Message.StartsWith(StringTable.Lookup(136377)))
                    {
                        WriteLog(StringTable.Lookup(136421) + ex.Message, true);

                        lastError = StringTable.Lookup(136465);
                        // The replacement worker is started on its own thread, while this thread
                        // goes on to clear isLogCycleRunning and return.
                        new Thread(new ThreadStart(WaitAndRestartLogCycle)).Start();
                    }
                }
                // Logged on both ways out of the loop, a stop and a failure. In the failure case
                // the restart thread has already been started by this point.
                Log(StringTable.Lookup(136499));
                // Cleared only after the loop has ended. Code that checks isLogCycleRunning sees it as
                // true for the whole time the loop is active.
                isLogCycleRunning = false;
            }
        }
    }
}
