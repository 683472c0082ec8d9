/*
 * Builds the form's report views from SQLite data and exchanges text with a serial device.
 * SyncDailyRecords loads the day keys already in the main database first, then copies only the
 * unseen days from a second database in the data folder, saving each such day as 24 readings.
 * OnGenerateClicked turns the two date pickers into a list of day strings, keeps it to one year
 * and at most seven days, and passes it to the loader chosen in the report combo.
 * BuildSummaryReport queries one database per day and feeds the rows, five legends and the largest
 * per-day row count to the chart panel. ReadPortResponse and SendCommand read and write the serial
 * port; ResolveCodeIndex folds three strings into one number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Configuration;

namespace DeviceMonitor
{
	public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads the known day keys into a list first, then reads the second database row by row.
        /// Each row whose formatted date is not in that list is written through
        /// SaveReadingToDatabase, so the order of the two phases is what keeps a day from being
        /// saved twice. Progress and the final count go through WriteLog; errors go through Log.
        /// </summary>
        private void SyncDailyRecords()
        {
            WriteLog(App.Strings.StringTable.Lookup(143507), true);
            // Each entry is column 0 of a main-database row as a string, with null turned into an
            // empty string by ToStringOrEmpty. Later rows are matched against these entries by
            // exact string equality.
            List<string> dias = new List<string>();

            // If the known days cannot be read, the copy is skipped, so no local record is saved
            // again as new.
            try
            {
                // carrega dias em um cache - Evitar duplicacao
                System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(AppSettings.MainConnectionString());
                System.Data.SQLite.SQLiteCommand selectcommand = new System.Data.SQLite.SQLiteCommand(App.Strings.StringTable.Lookup(143545), con);
                System.Data.SQLite.SQLiteDataReader reader = null;
                try
                {
                    // Opening and reading happen inside the inner try, so a failure on either one
                    // is logged, the finally still closes the reader and connection, and the
                    // return ends the whole method.
                    con.Open();
                    reader = selectcommand.ExecuteReader();

                    while (reader.Read())
                    {
                        dias.Add(DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0]));
                    }
                }
                catch (Exception ex)
                {
                    Log(App.Strings.StringTable.Lookup(143554) + ex.Message);
                    return;
                }
                finally
                {
                    // The reader stays null when ExecuteReader was never reached, so the guard
                    // keeps the cleanup from throwing on a failed Open.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    if (con != null)
                    {
                        con.Close();
                    }
                }
            }
            catch (Exception)
            {
            }

			// Counts source rows that were copied, one per new day, not the number of
			// SaveReadingToDatabase calls; each counted row makes 24 of those calls.
			int pLinkat = 0;
            try
            {
                // The source database path is built from two looked-up pieces around
                // AppSettings.DataFolder, so changing the data folder moves the source as well as
                // the main store.
                System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(App.Strings.StringTable.Lookup(143578) + AppSettings.DataFolder + App.Strings.StringTable.Lookup(143620));
                System.Data.SQLite.SQLiteCommand selectcommand = new System.Data.SQLite.SQLiteCommand(App.Strings.StringTable.Lookup(143633), con);
                System.Data.SQLite.SQLiteDataReader reader = null;
                try
                {
                    Log(App.Strings.StringTable.Lookup(143662));
                    con.Open();
                    reader = selectcommand.ExecuteReader();

                    while (reader.Read())
                    {
                        // Convert.ToDateTime throws when column 0 is DBNull or does not parse. The
                        // catch around the while loop then stops the copy, and days already saved
                        // stay saved.
                        DateTime pDtRecord = Convert.ToDateTime(reader[0]);
                        // The result must match the format of the keys loaded into the day list.
                        // If the two formats differ, every source day looks new and is saved
                        // again.
                        string pDtRecStr = pDtRecord.ToString(Utilities.ResourceStrings.Get(13480));
                        if (!dias.Contains(pDtRecStr))
                        {
                            // The week label is worked out once per day and is shared by all 24
                            // saves of that day.
                            pLinkat++;
                            String pDtRecGroup = GetWeekLabel(pDtRecord);

                            // Each of the 24 calls passes the same day string and week label, a
                            // looked-up reading label and three decimal columns read by name from
                            // the current row. A DBNull or non-numeric value in any of those
                            // columns throws partway through the day. The readings saved before it
                            // for that day remain, and the copy stops.
                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(560), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13484)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13488)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13492)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13496), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13500)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13504)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13508)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13512), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13516)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13520)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13524)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13528), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13532)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13536)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13540)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13544), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13548)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13552)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13556)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13560), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13564)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13568)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13572)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13576), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13580)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13584)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13588)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13592), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13596)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13600)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13604)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13608), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13612)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13616)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13620)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13624), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13628)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13632)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13636)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(12044), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13640)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13644)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13648)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13652), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13656)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13660)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13664)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13668), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13672)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13676)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13680)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13684), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13688)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13692)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13696)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13700), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13704)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13708)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13712)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(12048), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13716)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13720)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13724)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13728), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13732)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13736)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13740)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13744), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13748)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13752)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13756)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13760), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13764)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13768)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13772)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13776), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13780)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13784)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13788)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(12052), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13792)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13796)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13800)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13804), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13808)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13812)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13816)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13820), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13824)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13828)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13832)]));

                            SaveReadingToDatabase(pDtRecStr, pDtRecGroup, Utilities.ResourceStrings.Get(13836), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13840)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13844)]), Convert.ToDecimal(reader[Utilities.ResourceStrings.Get(13848)]));
                        }
                    }// while
                }
                catch (Exception ex)
                {
                    // Only the message is kept. Execution goes on to the finally and then to the
                    // count log below, so the count also shows the days saved before the failure.
                    Log(App.Strings.StringTable.Lookup(143670) + ex.Message);
                }//try...
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    if (con != null)
                    {
                        con.Close();
                    }
                }

                // The count of copied days is reported even when the row loop stopped early on an
                // error.
                WriteLog(App.Strings.StringTable.Lookup(143687) + pLinkat.ToString() + App.Strings.StringTable.Lookup(143715), true);
            }// try
            catch (Exception ex)
            {
                Log(App.Strings.StringTable.Lookup(143757) + ex.Message);
            }

            WriteLog(App.Strings.StringTable.Lookup(143802), true);
        }

        /// <summary>
        /// Reads at most the first 30 entries of pDt, opening a separate database for each day, and
        /// collects one chart item per result row. A placeholder item is added for each day that
        /// fails. It also tracks the largest number of rows that share a day part and passes that
        /// to the chart as its maximum.
        /// </summary>
        private void BuildSummaryReport(List<string> pDt)
        {
            List<Catalog.Item> pRegs = new List<Catalog.Item>();
            List<App.Labels.LabelItem> pLegs = new List<App.Labels.LabelItem>();

            // Five legend entries, each with its own AppSettings style, are built on every call
            // and handed to the chart together with the rows.
            pLegs.Add(new App.Labels.LabelItem(App.Strings.StringTable.Lookup(140671), Utilities.ResourceStrings.Get(13852), Utilities.ResourceStrings.Get(10336), AppSettings.LegendStyle1));
            pLegs.Add(new App.Labels.LabelItem(App.Strings.StringTable.Lookup(140700), Utilities.ResourceStrings.Get(13856), Utilities.ResourceStrings.Get(10336), AppSettings.LegendStyle2));
            pLegs.Add(new App.Labels.LabelItem(App.Strings.StringTable.Lookup(140722), Utilities.ResourceStrings.Get(13860), Utilities.ResourceStrings.Get(10336), AppSettings.LegendStyle3));
            pLegs.Add(new App.Labels.LabelItem(App.Strings.StringTable.Lookup(140737), Utilities.ResourceStrings.Get(13864), Utilities.ResourceStrings.Get(10336), AppSettings.LegendStyle4));
            pLegs.Add(new App.Labels.LabelItem(App.Strings.StringTable.Lookup(140764), Utilities.ResourceStrings.Get(13868), Utilities.ResourceStrings.Get(10336), AppSettings.LegendStyle5));

            string pTmpDay = "";
            string pThDay = "";
            int pCount = 0;
            int pMaxFluxo = 0;
            // The 30-day cap applies on its own. OnGenerateClicked only sends lists of up to seven
            // days, so with that caller the loop runs once per selected day.
            for (int i = 0; i < pDt.Count && i < 30; i++)
            {
                string pTmpDt = pDt[i];

                try
                {
                    // The first four characters of the day string go into the database file name.
                    // A day string shorter than four characters throws here, before any query
                    // runs, and the outer catch adds a zero placeholder instead.
                    System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(App.Strings.StringTable.Lookup(140768) + AppSettings.DataFolder + App.Strings.StringTable.Lookup(140796) + pTmpDt.Substring(0, 4) + App.Strings.StringTable.Lookup(140827));
                    // The query text is built from looked-up fragments with the day string placed
                    // before a closing fragment, so the result depends on the exact format of each
                    // pDt entry.
                    System.Data.SQLite.SQLiteCommand selectcommand = new System.Data.SQLite.SQLiteCommand(App.Strings.StringTable.Lookup(140846) + App.Strings.StringTable.Lookup(140852) + App.Strings.StringTable.Lookup(140888) + App.Strings.StringTable.Lookup(140936) + App.Strings.StringTable.Lookup(140964) + App.Strings.StringTable.Lookup(140986) + App.Strings.StringTable.Lookup(141032) + App.Strings.StringTable.Lookup(141069) + App.Strings.StringTable.Lookup(141078) + App.Strings.StringTable.Lookup(141088) + App.Strings.StringTable.Lookup(141108) + App.Strings.StringTable.Lookup(141128) + App.Strings.StringTable.Lookup(141153) + App.Strings.StringTable.Lookup(141168) + App.Strings.StringTable.Lookup(141189) + pTmpDt + Utilities.ResourceStrings.Get(13872), con);
                    System.Data.SQLite.SQLiteDataReader reader = null;
                    try
                    {
                        Log(App.Strings.StringTable.Lookup(141217));
                        con.Open();
                        reader = selectcommand.ExecuteReader();
                        Log(App.Strings.StringTable.Lookup(141261));

                        while (reader.Read())
                        {
                            // Column 0 is shown through FormatDate; columns 1 to 5 become the five
                            // decimal values and the sixth value is always zero. A conversion
                            // failure here ends this day's rows and adds a zero placeholder after
                            // the rows already collected.
                            Catalog.Item pReg = new Catalog.Item(FormatDate(DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0])), Convert.ToDecimal(reader[1]), Convert.ToDecimal(reader[2]), Convert.ToDecimal(reader[3]), Convert.ToDecimal(reader[4]), Convert.ToDecimal(reader[5]), decimal.Zero);
                            pRegs.Add(pReg);

                            try
                            {
                                // Characters 8 and 9 of the raw column 0 text are taken as the day
                                // part. A shorter value throws, the exception is ignored, and
                                // pThDay keeps its previous value, so that row is counted in the
                                // current group.
                                pThDay = DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0]).Substring(8, 2);
                            }
                            catch (Exception)
                            {
                            }

                            // pTmpDay and pCount carry over from one database to the next, so a
                            // group runs until the day part changes, whichever query the rows came
                            // from. Example: day parts 05, 05, 05, 06, 06. The count rises to 3,
                            // becomes the maximum at the change to 06, resets, and ends at 2,
                            // which is compared after the loop, leaving a maximum of 3.
                            if (pThDay != pTmpDay)
                            {// separar dia a dia - evitar unir dia 31 e 01..
                                pTmpDay = pThDay;
                                if (pCount > pMaxFluxo)
                                {
                                    pMaxFluxo = pCount;
                                }
                                pCount = 0;
                            }
                            pCount++;
                        }//while
                        Log(App.Strings.StringTable.Lookup(141265));
                    }
                    catch (Exception ex)
                    {
                        Log(App.Strings.StringTable.Lookup(141278) + ex.Message);
                        // A failure while opening or reading still gives the chart one zero item
                        // with an empty date for that day, added after any rows read before the
                        // failure.
                        pRegs.Add(new Catalog.Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Close();
                        }

                        if (con != null)
                        {
                            con.Close();
                        }
                    }
                }
                catch (Exception)
                {
                    pRegs.Add(new Catalog.Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
                }

            }
            // The last day's count is compared here, as no later day change does it.
            if (pCount > pMaxFluxo)
            {
                pMaxFluxo = pCount;
            }
            // The last argument is a fixed zero; the other three are the legends, the collected
            // rows and the largest per-day count.
            chartPanel.SetData(pLegs, pRegs, pMaxFluxo, 0);
        }

        /// <summary>
        /// Has an empty body, so any event wired to it has no effect.
        /// </summary>
        private void HandlePlaceholderEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps s to a base number from 1 to 9, or 0 when no lookup matches, then adds 10, 20 or 30
        /// according to tl, giving a result from 0 to 39. Example: s equals lookup 672, t equals
        /// lookup 312 and tl equals lookup 596, which gives 9 + 20 = 29.
        /// </summary>
        public int ResolveCodeIndex(string s, string t, string tl)
        {
            int pCMD = 0;
            if (s == Utilities.ResourceStrings.Get(632))
            {
                pCMD = 1;
            }
            else if (s == Utilities.ResourceStrings.Get(672) && t == Utilities.ResourceStrings.Get(312))
            {
                pCMD = 9;
            }
            else if (s == Utilities.ResourceStrings.Get(13396))
            {
                pCMD = 3;
            }
            else if (s == Utilities.ResourceStrings.Get(644))
            {
                pCMD = 4;
            }
            else if (s == Utilities.ResourceStrings.Get(648))
            {
                pCMD = 5;
            }
            else if (s == Utilities.ResourceStrings.Get(688))
            {
                pCMD = 6;
            }
            else if (s == Utilities.ResourceStrings.Get(700))
            {
                pCMD = 7;
            }
            else if (s == Utilities.ResourceStrings.Get(640))
            {
                pCMD = 8;
            }
            else if (s == Utilities.ResourceStrings.Get(672))
            {
                // Reached only when s equals lookup 672 and t does not equal lookup 312.
                pCMD = 2;
            }
            
            // tl is tested on its own, so an unmatched s still gets the offset. Example: an
            // unknown s with tl equal to lookup 600 returns 30.
            if (tl == Utilities.ResourceStrings.Get(312))
            {
                pCMD += 10;
            }
            else if (tl == Utilities.ResourceStrings.Get(596))
            {
                pCMD += 20;
            }
            else if (tl == Utilities.ResourceStrings.Get(600))
            {
                pCMD += 30;
            }

            return pCMD;
        }

        /// <summary>
        /// Reads one byte at a time until byte value 62 arrives, a zero byte arrives, or 6000
        /// characters have been collected. The closing 62 is kept in the result and zero bytes are
        /// dropped. Each byte becomes the char with the same numeric value, so no text encoding is
        /// applied. Exceptions from ReadByte, such as a timeout, go to the caller, and anything
        /// read so far is lost.
        /// </summary>
        private String ReadPortResponse(SerialPort port)
        {
            StringBuilder sb = new StringBuilder(6000);
            // Starts at a value that meets neither stop condition so that the loop runs at least
            // once.
            byte lastByte = 32;
            while (lastByte != 62 && lastByte != 0 && sb.Length < 6000)
            {
                lastByte = (byte)port.ReadByte();
                if (lastByte != 0)
                { 
                    sb.Append((char)lastByte); 
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns the picker range into day strings and checks it before any loading. A range over
        /// seven days or across two years shows a message and returns. Otherwise the combo index
        /// picks the loader: indices 0 to 5 call their own methods, and 6 to 14 call LoadHistory
        /// with the index minus 6. Index -1, when nothing is selected, or any index above 14 does
        /// nothing.
        /// </summary>
        private void OnGenerateClicked(object sender, EventArgs e)
        {
            List<string> pDt = new List<string>();
            DateTime pWeekDt = fromDatePicker.Value.Date;

            // The first day and the following days are formatted with separately looked-up format
            // strings, so both must give the form the loaders expect.
            pDt.Add(pWeekDt.ToString(App.Strings.StringTable.Lookup(138506)));

            // The list always holds the start day, even when the end date is earlier. Example: the
            // 1st to the 7th gives 7 entries and passes; the 1st to the 10th gives 10 and is
            // rejected below. The cap of 30 only limits how far the loop runs before that check.
            while (pWeekDt < toDatePicker.Value.Date && pDt.Count < 30)
            {
                pWeekDt = pWeekDt.AddDays(1);
                pDt.Add(pWeekDt.ToString(App.Strings.StringTable.Lookup(138554)));
            }

            // Verificar o maximo dias e exibir messagem carregar por semana
            if (pDt.Count > 7)
            {
                MessageBox.Show(App.Strings.StringTable.Lookup(138601), App.Strings.StringTable.Lookup(138633), MessageBoxButtons.OK);
                return;
            }

            // Verificar se e do mesmo ano - Evitar carregar duas base dependendo do ano...
            if (fromDatePicker.Value.Year != toDatePicker.Value.Year)
            {
                MessageBox.Show(App.Strings.StringTable.Lookup(138647), App.Strings.StringTable.Lookup(138682), MessageBoxButtons.OK);
                return;
            }

            if (reportTypeCombo.SelectedIndex == 2)
            {
                LoadRecordsFromDatabase(pDt);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 0)
            {
                BuildSummaryReport(pDt);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 1)
            {
                LoadDatabases(pDt);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 3)
            {
                LoadDailyReport(pDt);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 4)
            {
                LoadReadingsIntoGrid(pDt);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 5)
            {
                // This loader takes no day list, so the chosen range affects it only through the
                // two checks above.
                LoadMonthlyData();
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 6)
            {
                LoadHistory(0);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 7)
            {
                LoadHistory(1);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 8)
            {
                LoadHistory(2);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 9)
            {
                LoadHistory(3);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 10)
            {
                LoadHistory(4);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 11)
            {
                LoadHistory(5);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 12)
            {
                LoadHistory(6);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 13)
            {
                LoadHistory(7);
                return;
            }
            else if (reportTypeCombo.SelectedIndex == 14)
            {
                LoadHistory(8);
                return;
            }
        }

        /// <summary>
        /// SerialPort.WriteLine appends the port's NewLine value after the command. The reply, if
        /// any, is read separately, for example through ReadPortResponse.
        /// </summary>
        private void SendCommand(SerialPort port, string command)
        {
            port.WriteLine(command);
        }
    }
}
