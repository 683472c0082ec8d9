/*
 * Implements device-monitor form helpers: line exchange over serial ports and HID streams,
 * placeholder expansion of text templates from live channel and device values, SQLite maintenance
 * of a main database plus per-year databases, and a monthly chart built from stored summary rows.
 * ReadFromPort shares the portBusy, channelEnabled and stopRequested fields with other code; it
 * waits on portBusy, and stopRequested can abort it between any two steps. ExpandTemplate reads
 * channels, devices, detailRows and the alert mode fields as they stand when it is called.
 * RebuildDatabases and LoadMonthlyData are each gated by a resource flag and catch their own
 * exceptions instead of throwing. The click handlers either start work on a new thread or edit the
 * saved rule list and refresh its grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO.Ports;
using System.Threading;
using System.Globalization;
using System.Text;
using App.Strings;
using App.Labels;
using Catalog;
using Orders;
using DeviceProtocol;
using Utilities;
using Configuration;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds a week label for a date. The week number uses the first-four-day rule with Monday
        /// as the first day, so a date in late December can count as week 1 and one in early
        /// January as week 52 or 53. Weeks 1 to 9 get a prefix from resource 544, the same prefix
        /// that pads month numbers elsewhere in this file. For example, week 7 becomes that prefix
        /// followed by "7", and week 23 stays "23".
        /// </summary>
        public string GetWeekLabel(DateTime date)
        {
            int week = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            string label = "";
            // Any week number above 99 returns a fixed resource string instead of a number.
            if (week > 99)
                return ResourceStrings.GetString(560);
            if (week >= 10)
                label = week.ToString();
            else
                label = ResourceStrings.GetString(544) + week.ToString();
            return label;
        }

        /// <summary>
        /// Sends each command to serial port 1 when portIndex is 0, and to port 2 for any other
        /// index. It reads one response per command and returns the responses in command order. On
        /// failure the list can be shorter than commands, so callers must not assume a one-to-one
        /// match. If the port stays busy, the result is a single empty string.
        /// </summary>
        private List<string> ReadFromPort(List<string> commands, int portIndex)
        {
            List<string> responses = new List<string>();
            SerialPort port = null;
            // The wait allows about 100 checks at 50 ms each, roughly five seconds, before it
            // gives up on a port that another call is holding.
            int retries = 100;
            while (portBusy[portIndex]) { Thread.Sleep(50); retries--; if (retries < 0) { responses.Add(""); return responses; } }
            // The flag is cleared in the finally block below, so it is released on every path,
            // including when an exception is rethrown from the catch.
            portBusy[portIndex] = true;
            try
            {
                // A stop request is checked before opening the port, after opening it, and around
                // each command, so a stop takes effect at the next checkpoint.
                if (stopRequested) throw new Exception(StringTable.Lookup(137089));
                Log(StringTable.Lookup(137126) + (portIndex + 1).ToString());
                if (portIndex == 0)
                    port = new SerialPort(AppSettings.Port1Name, AppSettings.Port1BaudRate, Parity.None, 8, StopBits.One);
                else
                    port = new SerialPort(AppSettings.Port2Name, AppSettings.Port2BaudRate, Parity.None, 8, StopBits.One);
                // A two-byte write buffer keeps each command from queuing up in the driver, and
                // the 1000-byte received threshold keeps DataReceived from firing, because
                // responses are read synchronously by ReadPortResponse.
                port.WriteBufferSize = 2;
                port.WriteTimeout = 1000;
                port.ReceivedBytesThreshold = 1000;
                port.Handshake = Handshake.None;
                port.NewLine = ResourceStrings.GetString(13452);
                port.Open();
                Log(StringTable.Lookup(137164) + (portIndex + 1).ToString());
                // A short timeout lets ReadExisting discard stale input left in the port without
                // waiting. The exception is ignored because an empty port is the normal case. The
                // longer timeout is restored afterwards for real responses.
                port.ReadTimeout = 50;
                try { port.ReadExisting(); } catch (Exception) { }
                port.ReadTimeout = 500;
                // The channel is marked enabled once the port opens. The catch block disables it
                // again only if no response at all was collected.
                channelEnabled[portIndex] = true;
                if (stopRequested) throw new Exception(StringTable.Lookup(137192));
                foreach (string command in commands)
                {
                    // The 20 ms pause comes before each command, so commands reach the device
                    // spaced apart.
                    System.Threading.Thread.Sleep(20);
                    SendCommand(port, command);
                    Log(StringTable.Lookup(137197) + (portIndex + 1).ToString() + ResourceStrings.GetString(16008) + command);
                    if (stopRequested) throw new Exception(StringTable.Lookup(137226));
                    // ReadPortResponse reads synchronously with the 500 ms timeout set above. A
                    // timeout throws and ends the loop, and every response read before it is kept.
                    string response = ReadPortResponse(port);
                    Log(StringTable.Lookup(137261) + (portIndex + 1).ToString() + ResourceStrings.GetString(16008) + response);
                    responses.Add(response);
                }
            }
            catch (Exception ex)
            {
                // The error is logged only when responses are missing. Even then it is not logged
                // when the partial count is exactly batchSize or twice batchSize, so a run that
                // stopped on a batch boundary stays quiet.
                if (responses.Count != commands.Count)
                    if (responses.Count == 0 || (responses.Count != batchSize && responses.Count != batchSize * 2))
                        Log(StringTable.Lookup(137270) + (portIndex + 1).ToString() + ResourceStrings.GetString(16008) + ex.Message);
                // A stop request is rethrown to the caller rather than returning partial data. The
                // finally block still closes the port and clears the busy flag.
                if (stopRequested) throw new Exception(StringTable.Lookup(137294));
                if (responses.Count == 0) channelEnabled[portIndex] = false;
            }
            finally
            {
                // Errors from Close are ignored so that portBusy is always reset on the next line.
                try { if (port != null) port.Close(); } catch (Exception) { }
                portBusy[portIndex] = false;
            }
            return responses;
        }

        /// <summary>
        /// Copies the template and replaces each {...} token with a value. Per-channel tokens are a
        /// channel prefix plus a suffix and read channels[n]. Other tokens read channels[0],
        /// devices[0], detailRows entries, the clock or the alert mode. When the token contains the
        /// resource-16012 marker, numbers use the format from resource 13308 and no unit suffix is
        /// added. Unknown tokens are copied back with their markers removed. For example, "Temp:
        /// {X} done" with an unknown X returns "Temp: {X} done" unchanged.
        /// </summary>
        private string ExpandTemplate(string template)
        {
            StringBuilder result = new StringBuilder(4000);
            // Text before the first brace is copied here. When there is no brace at all, the loop
            // never runs, and the tail step below copies the whole template because close is still
            // 0.
            int open = template.IndexOf('{');
            if (open > 0)
                result.Append(template.Substring(0, open));
            int close = 0;
            string token = "";
            // The loop ends when no further '{' exists, when a '{' has no matching '}', or when a
            // '{' is the last character. In that last case the loop exits with close still
            // pointing at the earlier '}', so neither tail step below copies that brace.
            while (open > -1 && close > -1 && open + 1 < template.Length)
            {
                close = template.IndexOf('}', open);
                // With close at -1, continue only re-tests the loop condition, which is now false,
                // so the loop ends. The tail step then appends the unmatched remainder as it is.
                if (close <= -1) continue;
                token = template.Substring(open, close - open + 1);
                // The marker is detected before it is stripped. Each comparison below is therefore
                // made against the token with both marker strings removed.
                bool raw = token.Contains(ResourceStrings.GetString(16012));
                token = token.Replace(ResourceStrings.GetString(16012), "").Replace(ResourceStrings.GetString(16016), "");
                string plainFormat = raw ? ResourceStrings.GetString(13308) : ResourceStrings.GetString(13308);
                string numberFormat = raw ? ResourceStrings.GetString(13308) : ResourceStrings.GetString(11288);
                string rankFormat = raw ? ResourceStrings.GetString(13308) : ResourceStrings.GetString(13316);
                string decimalFormat = raw ? ResourceStrings.GetString(13308) : ResourceStrings.GetString(13432);
                bool handled = false;
                // Per-channel tokens are tried first, for every channel. A match appends that
                // channel's value plus its unit suffix, and break skips the remaining channels.
                for (int channel = 0; channel < channels.Length; channel++)
                {
                    string prefix = ResourceStrings.GetString(16020) + (channel + 1).ToString();
                    if (token == prefix + ResourceStrings.GetString(16024)) { result.Append(channels[channel].Metric01.ToString(decimalFormat) + (raw ? "" : ResourceStrings.GetString(10332))); handled = true; break; }
                    if (token == prefix + ResourceStrings.GetString(16028)) { result.Append(channels[channel].Metric02.ToString(decimalFormat) + (raw ? "" : ResourceStrings.GetString(628))); handled = true; break; }
                    if (token == prefix + StringTable.Lookup(77965)) { result.Append(channels[channel].Metric11.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10352))); handled = true; break; }
                    if (token == prefix + StringTable.Lookup(77979)) { result.Append(channels[channel].Metric03.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10356))); handled = true; break; }
                    if (token == prefix + StringTable.Lookup(78001)) { result.Append(channels[channel].Metric05.ToString(decimalFormat) + (raw ? "" : ResourceStrings.GetString(13312))); handled = true; break; }
                    if (token == prefix + StringTable.Lookup(78021)) { result.Append(channels[channel].CalculateGainPercent().ToString(decimalFormat) + (raw ? "" : ResourceStrings.GetString(10352))); handled = true; break; }
                }
                if (!handled)
                {
                    // The checks run in order, and only the first match is appended. A token that
                    // matches none is appended unchanged in the final else.
                    if (token == ResourceStrings.GetString(16032))
                        result.Append(DateTime.Now.ToString(ResourceStrings.GetString(16216)));
                    else if (token == ResourceStrings.GetString(16036))
                        result.Append(alertMode == 0 ? ResourceStrings.GetString(10508) : (alertSubMode == 0 ? ResourceStrings.GetString(16224) : (alertSubMode == 1 ? ResourceStrings.GetString(16220) : ResourceStrings.GetString(10504))));
                    else if (token == ResourceStrings.GetString(16040))
                    {
                        // Device tokens produce nothing when no device is loaded, so the
                        // placeholder disappears from the output rather than throwing.
                        if (devices.Count > 0)
                            result.Append(devices[0].Margin.ToString(plainFormat) + (raw ? "" : ResourceStrings.GetString(10336)));
                    }
                    else if (token == ResourceStrings.GetString(16044))
                        result.Append(channels[0].Metric25.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10352)));
                    else if (token == ResourceStrings.GetString(16048))
                        result.Append(channels[0].Metric18.ToString(plainFormat) + (raw ? "" : ResourceStrings.GetString(10336)));
                    else if (token == ResourceStrings.GetString(16052))
                        result.Append(channels[0].Metric17.ToString(rankFormat) + (raw ? "" : ResourceStrings.GetString(628)));
                    else if (token == ResourceStrings.GetString(16056))
                        result.Append(channels[0].Metric16.ToString(decimalFormat) + (raw ? "" : ResourceStrings.GetString(10332)));
                    else if (token == ResourceStrings.GetString(16060))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Discount.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10352)));
                    }
                    else if (token == ResourceStrings.GetString(16064))
                        result.Append(channels[0].Metric20.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10356)));
                    else if (token == ResourceStrings.GetString(16068))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Subtotal.ToString(plainFormat) + (raw ? "" : ResourceStrings.GetString(10336)));
                    }
                    else if (token == ResourceStrings.GetString(16072))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Adjust.ToString(plainFormat) + (raw ? "" : ResourceStrings.GetString(10336)));
                    }
                    else if (token == ResourceStrings.GetString(16076))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Rebate.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10352)));
                    }
                    else if (token == ResourceStrings.GetString(16080))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Basis.ToString(numberFormat) + (raw ? "" : ResourceStrings.GetString(10332)));
                    }
                    else if (token == ResourceStrings.GetString(16084))
                        result.Append(channels[0].Metric27.ToString(rankFormat) + (raw ? "" : ResourceStrings.GetString(13312)));
                    else if (token == ResourceStrings.GetString(16088))
                        result.Append(channels[0].CalculateEnergy().ToString(rankFormat) + (raw ? "" : ResourceStrings.GetString(10348)));
                    else if (token == ResourceStrings.GetString(16092))
                        result.Append(detailRows[7].LowText);
                    else if (token == ResourceStrings.GetString(16096))
                        result.Append(detailRows[8].LowText);
                    else if (token == ResourceStrings.GetString(16100))
                        result.Append(detailRows[9].LowText);
                    else if (token == ResourceStrings.GetString(16104))
                        result.Append(detailRows[7].HighText);
                    else if (token == ResourceStrings.GetString(16108))
                        result.Append(detailRows[8].HighText);
                    else if (token == ResourceStrings.GetString(16112))
                        result.Append(detailRows[9].HighText);
                    else if (token == ResourceStrings.GetString(16116))
                        result.Append(detailRows[7].EnergyText);
                    else if (token == ResourceStrings.GetString(16120))
                        result.Append(detailRows[10].LowText);
                    else if (token == ResourceStrings.GetString(16124))
                        result.Append(detailRows[10].HighText);
                    else if (token == ResourceStrings.GetString(16128))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Buffer.ToString(plainFormat) + (raw ? "" : ResourceStrings.GetString(10336)));
                    }
                    else if (token == ResourceStrings.GetString(16132))
                    {
                        if (devices.Count > 0)
                            result.Append(devices[0].Reserve.ToString(plainFormat) + (raw ? "" : ResourceStrings.GetString(628)));
                    }
                    else if (token == ResourceStrings.GetString(16136))
                        result.Append(detailRows[13].LowText);
                    else if (token == ResourceStrings.GetString(16140))
                        result.Append(detailRows[1].LowText);
                    else if (token == ResourceStrings.GetString(16144))
                        result.Append(detailRows[2].LowText);
                    else if (token == ResourceStrings.GetString(16148))
                        result.Append(detailRows[3].LowText);
                    else if (token == ResourceStrings.GetString(16152))
                        result.Append(detailRows[13].HighText);
                    else if (token == ResourceStrings.GetString(16156))
                        result.Append(detailRows[1].HighText);
                    else if (token == ResourceStrings.GetString(16160))
                        result.Append(detailRows[2].HighText);
                    else if (token == ResourceStrings.GetString(16164))
                        result.Append(detailRows[3].HighText);
                    else if (token == ResourceStrings.GetString(16168))
                        result.Append(detailRows[2].EnergyText);
                    else if (token == ResourceStrings.GetString(16172))
                        result.Append(detailRows[3].EnergyText);
                    else if (token == ResourceStrings.GetString(16176))
                        result.Append(detailRows[16].LowText);
                    else if (token == ResourceStrings.GetString(16180))
                        result.Append(detailRows[16].HighText);
                    else if (token == ResourceStrings.GetString(16184))
                        result.Append(detailRows[4].LowText);
                    else if (token == ResourceStrings.GetString(16188))
                        result.Append(detailRows[4].HighText);
                    else if (token == ResourceStrings.GetString(16192))
                        result.Append(detailRows[4].EnergyText);
                    else if (token == ResourceStrings.GetString(16196))
                        result.Append(detailRows[5].LowText);
                    else if (token == ResourceStrings.GetString(16200))
                        result.Append(detailRows[6].LowText);
                    else if (token == ResourceStrings.GetString(16204))
                        result.Append(detailRows[5].HighText);
                    else if (token == ResourceStrings.GetString(16208))
                        result.Append(detailRows[6].HighText);
                    else if (token == ResourceStrings.GetString(16212))
                        result.Append(detailRows[5].EnergyText);
                    else
                        result.Append(token);
                }
                // The search for the next '{' starts after the current one. Only when it lies
                // beyond the current '}' is the literal text between the two copied. In "a{x}b{y}"
                // this copies "b".
                open = template.IndexOf('{', open + 1);
                if (open > close)
                    result.Append(template.Substring(close + 1, open - close - 1));
            }
            // When no brace follows, the text after the last '}' is appended. For "a{x}b" that is
            // "b".
            if (open == -1 && close > -1)
                result.Append(template.Substring((close == 0) ? 0 : close + 1));
            if (close == -1 && open > -1)
                result.Append(template.Substring(open));
            return result.ToString();
        }

        /// <summary>
        /// Runs only when resource flag 332 is set. It first runs three statements on the main
        /// database and reads a list of year values from it. Then, for each four-character year, it
        /// runs twelve statements on that year's database and two more statements for each of the
        /// twelve months. Every failure is logged, and work continues with the next step.
        /// </summary>
        private void RebuildDatabases()
        {
            if (ResourceStrings.GetFlag(332))
            {
                WriteLog(StringTable.Lookup(143816), true);
                try
                {
                    SQLiteConnection connection = new SQLiteConnection(AppSettings.MainConnectionString());
                    // The first statement is built with AppSettings.DataFolder spliced into its
                    // text, so the data folder path becomes part of the SQL.
                    SQLiteCommand firstCommand = new SQLiteCommand(StringTable.Lookup(143862) + AppSettings.DataFolder + StringTable.Lookup(143910) + StringTable.Lookup(143957), connection);
                    SQLiteCommand secondCommand = new SQLiteCommand(StringTable.Lookup(143976) + StringTable.Lookup(143980), connection);
                    SQLiteCommand thirdCommand = new SQLiteCommand(StringTable.Lookup(144009) + StringTable.Lookup(144016), connection);
                    SQLiteCommand yearQuery = new SQLiteCommand(StringTable.Lookup(144049), connection);
                    SQLiteDataReader reader = null;
                    // Progress starts at 5, rises through the month steps below, and ends at 99.
                    splashForm.ProgressValue = 5;
                    List<string> years = new List<string>();
                    try
                    {
                        Log(StringTable.Lookup(144063));
                        connection.Open();
                        firstCommand.ExecuteNonQuery();
                        secondCommand.ExecuteNonQuery();
                        thirdCommand.ExecuteNonQuery();
                        reader = yearQuery.ExecuteReader();
                        while (reader.Read())
                        {
                            years.Add(DeviceDataHelpers.ToStringOrEmpty(reader[0]));
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(StringTable.Lookup(144069) + ex.Message);
                    }
                    finally
                    {
                        // The reader is closed before the connection. Both are closed even when a
                        // command fails, and the year list keeps whatever rows were read before
                        // the failure.
                        if (reader != null) reader.Close();
                        if (connection != null) connection.Close();
                    }

                    for (int yearIndex = 0; yearIndex < years.Count; yearIndex++)
                    {
                        // Only values exactly four characters long are treated as years. Any other
                        // value gets no per-year or per-month statements.
                        if (years[yearIndex].Length == 4)
                        {
                            string yearConnectionString = StringTable.Lookup(144085) + AppSettings.DataFolder + StringTable.Lookup(144126) + years[yearIndex] + StringTable.Lookup(144143);
                            SQLiteConnection yearConnection = new SQLiteConnection(yearConnectionString);
                            SQLiteCommand yearCommand1 = new SQLiteCommand(ResourceStrings.GetString(15952), yearConnection);
                            SQLiteCommand yearCommand2 = new SQLiteCommand(ResourceStrings.GetString(15956), yearConnection);
                            SQLiteCommand yearCommand3 = new SQLiteCommand(ResourceStrings.GetString(15960), yearConnection);
                            SQLiteCommand yearCommand4 = new SQLiteCommand(ResourceStrings.GetString(15964), yearConnection);
                            SQLiteCommand yearCommand5 = new SQLiteCommand(ResourceStrings.GetString(15968), yearConnection);
                            SQLiteCommand yearCommand6 = new SQLiteCommand(ResourceStrings.GetString(15972), yearConnection);
                            SQLiteCommand yearCommand7 = new SQLiteCommand(ResourceStrings.GetString(15976), yearConnection);
                            SQLiteCommand yearCommand8 = new SQLiteCommand(ResourceStrings.GetString(15980), yearConnection);
                            SQLiteCommand yearCommand9 = new SQLiteCommand(ResourceStrings.GetString(15984), yearConnection);
                            SQLiteCommand yearCommand10 = new SQLiteCommand(ResourceStrings.GetString(15988), yearConnection);
                            SQLiteCommand yearCommand11 = new SQLiteCommand(ResourceStrings.GetString(15992), yearConnection);
                            SQLiteCommand yearCommand12 = new SQLiteCommand(ResourceStrings.GetString(15996), yearConnection);
                            try
                            {
                                // The twelve statements run in order on one connection. The first
                                // failure skips the rest of them for that year, but the month loop
                                // below still runs.
                                yearConnection.Open();
                                yearCommand1.ExecuteNonQuery();
                                yearCommand2.ExecuteNonQuery();
                                yearCommand3.ExecuteNonQuery();
                                yearCommand4.ExecuteNonQuery();
                                yearCommand5.ExecuteNonQuery();
                                yearCommand6.ExecuteNonQuery();
                                yearCommand7.ExecuteNonQuery();
                                yearCommand8.ExecuteNonQuery();
                                yearCommand9.ExecuteNonQuery();
                                yearCommand10.ExecuteNonQuery();
                                yearCommand11.ExecuteNonQuery();
                                yearCommand12.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                WriteLog(StringTable.Lookup(144154) + ex.Message, true);
                            }
                            finally
                            {
                                if (yearConnection != null) yearConnection.Close();
                            }

                            for (int month = 1; month < 13; month++)
                            {
                                // Progress is 5 + month + (yearIndex + 1) * (80 / years.Count),
                                // using integer division. With two years the step is 40, so
                                // progress goes from 46 for the first month to 97 for the last
                                // month of the last year. With three years the step is 26, and the
                                // last value is 95.
                                splashForm.ProgressValue = 5 + month + (yearIndex + 1) * (80 / years.Count);
                                // Months 1 to 9 get the resource-544 prefix, so the text combined
                                // with the year in the second month command always has a fixed
                                // width.
                                string monthText = ((month < 10) ? ResourceStrings.GetString(544) : "") + month.ToString();
                                // Each month opens a fresh connection to the same year database
                                // and closes it again. A failing month is logged and does not stop
                                // the following months.
                                SQLiteConnection monthConnection = new SQLiteConnection(yearConnectionString);
                                SQLiteCommand monthCommand1 = new SQLiteCommand(StringTable.Lookup(144155) + AppSettings.DataFolder + StringTable.Lookup(144188) + StringTable.Lookup(144221), monthConnection);
                                SQLiteCommand monthCommand2 = new SQLiteCommand(StringTable.Lookup(144239) + StringTable.Lookup(144272) + years[yearIndex] + monthText + StringTable.Lookup(144293), monthConnection);
                                try
                                {
                                    Log(StringTable.Lookup(144328));
                                    monthConnection.Open();
                                    monthCommand1.ExecuteNonQuery();
                                    monthCommand2.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    WriteLog(StringTable.Lookup(144360) + ex.Message, true);
                                }
                                finally
                                {
                                    if (monthConnection != null) monthConnection.Close();
                                }
                            }
                        }
                    }
                    splashForm.ProgressValue = 99;
                    WriteLog(StringTable.Lookup(144373), true);
                }
                catch (Exception ex)
                {
                    Log(StringTable.Lookup(144380) + ex.Message);
                }
                // Invoke runs CloseSplash on the form's UI thread, whichever thread calls this
                // method. It is reached even when the outer try fails, but only while flag 332 is
                // set.
                this.Invoke(new RefreshHandler(CloseSplash));
            }
        }

        private void OnPowerReportClick(object sender, EventArgs e)
        {
            // The handler returns at once, and RequestPowerData runs on its own thread so the form
            // keeps responding.
            new Thread(new ThreadStart(RequestPowerData)).Start();
        }

        private void OnResetClick(object sender, EventArgs e) { LoadReportRecords(2); }

        private void OnStatusReportClick(object sender, EventArgs e)
        {
            // The handler returns at once, and RequestStatusData runs on its own thread.
            new Thread(new ThreadStart(RequestStatusData)).Start();
        }

        /// <summary>
        /// Adds a right-aligned, non-sortable column whose text has the given colour.
        /// </summary>
        private void AddGridColumn(DataGridView grid, string name, string headerText, System.Drawing.Color foreColor)
        {
            grid.Columns.Add(name, headerText);
            DataGridViewColumn column = grid.Columns[grid.Columns.Count - 1];
            // The current default style is copied first, and the alignment and colour are then set
            // on that new copy for this column.
            column.DefaultCellStyle = new DataGridViewCellStyle(column.DefaultCellStyle);
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            column.DefaultCellStyle.ForeColor = foreColor;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Fills the chart with one item per month and one series per year. It reads (key, value)
        /// rows from the main database, where each key starts with a four-digit year and ends with
        /// the month text. Returns at once when resource flag 336 is set. Any failure is swallowed,
        /// and the chart still receives whatever labels and items were built before it.
        /// </summary>
        private void LoadMonthlyData()
        {
            if (ResourceStrings.GetFlag(336)) return;
            List<Item> items = new List<Item>();
            List<LabelItem> labels = new List<LabelItem>();
            List<OrderLine> orders = new List<OrderLine>();
            try
            {
                SQLiteCommand query;
                Item item;
                SQLiteConnection connection = new SQLiteConnection(AppSettings.MainConnectionString());
                query = new SQLiteCommand(StringTable.Lookup(140235) + StringTable.Lookup(140253) + StringTable.Lookup(140300) + StringTable.Lookup(140327), connection);
                SQLiteDataReader reader = null;
                try
                {
                    Log(StringTable.Lookup(140333));
                    connection.Open();
                    reader = query.ExecuteReader();
                    while (reader.Read())
                    {
                        // Column 0 becomes the key and column 1 the value. A value that cannot
                        // convert to decimal throws here and ends the read. The rows read so far
                        // are kept.
                        orders.Add(new OrderLine(DeviceDataHelpers.ToStringOrEmpty(reader[0]), System.Convert.ToDecimal(reader[1])));
                    }
                }
                catch (Exception ex)
                {
                    Log(StringTable.Lookup(140336) + ex.Message);
                }
                finally
                {
                    if (reader != null) reader.Close();
                    if (connection != null) connection.Close();
                }

                // The first and last rows are taken as the earliest and latest year, so rows must
                // arrive in key order. With no rows, orders[0] throws, the outer catch swallows
                // it, and the chart is given empty lists.
                int firstYear = DeviceDataHelpers.ToInt32Safe(orders[0].GetProductName().Substring(0, 4));
                int lastYear = DeviceDataHelpers.ToInt32Safe(orders[orders.Count - 1].GetProductName().Substring(0, 4));
                // At most seven years are charted. If the rows span ten years, only the last seven
                // are used, so column indexes run from 0 to 6.
                if (lastYear - firstYear > 6) firstYear = lastYear - 6;

                for (int year = firstYear; year <= lastYear; year++)
                {
                    int colorIndex = year - firstYear;
                    // One label is added per charted year. Each takes its colour from ChartColors
                    // by the same column index, so ChartColors needs an entry for each of those
                    // indexes.
                    labels.Add(new LabelItem(year.ToString(), "", ResourceStrings.GetString(10348), AppSettings.ChartColors[colorIndex]));
                }

                for (int month = 1; month <= 12; month++)
                {
                    string monthText = ((month < 10) ? ResourceStrings.GetString(544) : "") + month.ToString();
                    // Every statistic starts at zero, so a month with no stored row shows as 0 for
                    // that year.
                    item = new Item(monthText, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
                    for (int year = firstYear; year <= lastYear; year++)
                    {
                        int column = year - firstYear;
                        decimal value = 0;

                        foreach (OrderLine order in orders)
                        {
                            // Keys are matched exactly against the year plus the padded month, for
                            // example year followed by the month-7 text. The first matching row
                            // wins.
                            if (order.GetProductName() == year.ToString() + monthText)
                            {
                                value = order.GetUnitPrice();
                                break;
                            }
                        }

                        if (column == 0) item.Stat00 = value;
                        else if (column == 1) item.Stat01 = value;
                        else if (column == 2) item.Stat02 = value;
                        else if (column == 3) item.Stat03 = value;
                        else if (column == 4) item.Stat04 = value;
                        else if (column == 5) item.Stat05 = value;
                        else if (column == 6) item.Stat06 = value;
                        else if (column == 7) item.Stat07 = value;
                    }
                    items.Add(item);
                }
            }
            catch (Exception) { }
            chartPanel.SetData(labels, items, 0, 0);
        }

        private string FormatCurrency(decimal amount)
        {
            // Invariant culture keeps the decimal separator the same whatever the machine's
            // regional settings are.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable.Lookup(109415), amount);
        }

        private void OnDeleteRuleClick(object sender, EventArgs e)
        {
            // Only the first selected row is deleted.
            if (rulesGrid.SelectedRows.Count == 0) return;
            int rowIndex = rulesGrid.SelectedRows[0].Index;
            // A selected grid row whose index has no matching stored record is ignored rather than
            // throwing.
            if (rowIndex >= AppSettings.Records.Count) return;
            AppSettings.Records.RemoveAt(rowIndex);
            // The record is saved before the grid is refilled, so the grid is rebuilt from the
            // updated list and its row indexes match the records again.
            AppSettings.Save();
            FillRulesGrid();
        }

        /// <summary>
        /// Reads HID reports of reportLength bytes and collects their data bytes until a carriage
        /// return (13) or line feed (10). The terminator is kept as the last byte of the returned
        /// array. For example, a 9-byte report holding [id, 'O', 'K', 13, ...] returns O, K, 13.
        /// Bytes after the terminator in the same report are dropped.
        /// </summary>
        private byte[] ReadHidLine(HidSharp.HidStream stream, int reportLength)
        {
            List<byte> line = new List<byte>();
            byte[] buffer = new byte[reportLength];
            byte current = 0;
            // The 2000-byte limit is checked only between reports, so one report can push the line
            // past 2000 by up to reportLength - 1 bytes.
            while (current != 10 && current != 13 && line.Count < 2000)
            {
                // Each read fills the whole buffer with one report, and the raw report is logged
                // as hex.
                stream.Read(buffer);
                Log(StringTable.Lookup(137961) + DeviceDataHelpers.BytesToHexString(buffer));
                // Index 0 of each report is skipped because HidSharp puts the report ID in the
                // first byte, so only data bytes are collected.
                for (int index = 1; current != 10 && current != 13 && index < buffer.Length; index++)
                {
                    current = buffer[index];
                    line.Add(current);
                }
            }
            return line.ToArray();
        }
    }
}
