using System;
using System.Collections;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DeviceMonitor;
using Xunit;
using Configuration;

namespace Tests
{
    public class HistoryTests
    {
        // The form is not shown, so PerformClick would do nothing; this raises the button's Click.
        private static void Click(object button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs body with DataFolder on a new temp folder, then puts the folder and the members
        /// the tests change back and deletes the temp folder.
        /// </summary>
        private static void InTempDataFolder(Action<string> body)
        {
            string saved = AppSettings.DataFolder;
            int layout = AppSettings.ColumnLayout;
            byte[] hb = AppSettings.hb;
            string folder = Path.Combine(Path.GetTempPath(), "HistoryTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppSettings.DataFolder = folder;
            try { body(folder); }
            finally
            {
                AppSettings.DataFolder = saved;
                AppSettings.ColumnLayout = layout;
                AppSettings.hb = hb;
                AppSettings.jd.Clear();
                SQLiteConnection.ClearAllPools();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// What Save writes, Load reads back: a plain number, a byte array and a network meter
        /// with its colour.
        /// </summary>
        [Fact]
        public void SettingsRoundTrip()
        {
            InTempDataFolder(folder =>
            {
                AppSettings.ColumnLayout = 3;
                AppSettings.hb = new byte[] { 1, 2, 250 };
                AppSettings.jd.Add(new Data.Models.StyleOption("meter", "", 1, "127.0.0.1", Color.Teal));
                AppSettings.Save();
                AppSettings.ColumnLayout = 0;
                AppSettings.hb = new byte[0];
                AppSettings.jd.Clear();

                AppSettings.Load();

                Assert.Equal(3, AppSettings.ColumnLayout);
                Assert.Equal(new byte[] { 1, 2, 250 }, AppSettings.hb);
                Assert.Single(AppSettings.jd);
                Assert.Equal("127.0.0.1", AppSettings.jd[0].Title);
                Assert.Equal(Color.Teal.ToArgb(), AppSettings.jd[0].Tint.ToArgb());
            });
        }

        private static void MakeInvData()
        {
            using (SQLiteConnection con = new SQLiteConnection(AppSettings.HistoryConnectionString()))
            {
                con.Open();
                new SQLiteCommand("create table InvData (InverterDate text, min_0 real, min_1 real, min_2 real, min_3 real, max_0 real, max_1 real, max_2 real, max_3 real, prod_0 real, prod_1 real, prod_2 real, prod_3 real, kWh_0 real, kWh_1 real, kWh_2 real, kWh_3 real, cost_0 real, cost_1 real, cost_2 real, cost_3 real, Sellvolume real);" +
                    "insert into InvData values ('2024-05-01', 0.5,0.2,0,0, 3,1,0,0, 2,0.5,0,0, 10,2,0,0, 1.5,0.3,0,0, 4);" +
                    "insert into InvData values ('2024-05-02', 0.8,0.1,0,0, 2.5,1.5,0,0, 1,0.5,0,0, 6,3,0,0, 0.9,0.4,0,0, 4);" +
                    "insert into InvData values ('2024-06-10', 0.3,0.1,0,0, 4,2,0,0, 3,1,0,0, 14,5,0,0, 2.1,0.7,0,0, 6);", con).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Generating the by-month history (list entry 11, LoadHistory(5)) on an InvData file at
        /// HistoryConnectionString() gives one chart item per month, each value under its own legend entry.
        /// </summary>
        [Fact]
        public void GenerateByMonthChartsInvDataRows()
        {
            IList items = null;
            IList labels = null;
            InTempDataFolder(folder =>
            {
                MakeInvData();
                Assert.Null(Harness.RunOnUiThread(() =>
                {
                    using (MainForm form = new MainForm())
                    {
                        ((ComboBox)Harness.Field(form, "reportTypeCombo")).SelectedIndex = 11;
                        Click(Harness.Field(form, "applyButton"));
                        object chart = Harness.Field(form, "chartPanel");
                        items = (IList)Harness.Field(chart, "items");
                        labels = (IList)Harness.Field(chart, "labels");
                    }
                }, 30000));
            });
            Assert.Equal(7, labels.Count);
            Assert.Equal("Sold kWh", ((App.Labels.LabelItem)labels[6]).Title);
            Assert.Equal(2, items.Count);
            Catalog.Item may = (Catalog.Item)items[0];
            Assert.Equal("2024-05", may.Key);
            // Date (none), min power, max power, production, energy, cost, sold volume.
            Assert.Equal(new decimal[] { 0, 0.7m, 4m, 4m, 21m, 3.1m, 4m }, new[] { may.GetValue(0), may.GetValue(1), may.GetValue(2), may.GetValue(3), may.GetValue(4), may.GetValue(5), may.GetValue(6) });
            Assert.Equal("2024-06", ((Catalog.Item)items[1]).Key);
            Assert.Equal(19m, ((Catalog.Item)items[1]).GetValue(4));
        }

        /// <summary>
        /// A LogCycle pass, started by the window's Load, adds a point to the live chart, whose
        /// legend has one entry for each of the point's values, in their order.
        /// </summary>
        [Fact]
        public void LogCyclePointIsDrawnUnderTheLiveLegend()
        {
            int interval = AppSettings.SaveIntervalSeconds;
            IList items = null;
            IList labels = null;
            InTempDataFolder(folder =>
            {
                AppSettings.SaveIntervalSeconds = 0;
                try
                {
                    Assert.Null(Harness.RunOnUiThread(() =>
                    {
                        MainForm form = new MainForm();
                        object chart = Harness.Field(form, "liveChart");
                        Harness.RunWindow(form, () => ((IList)Harness.Field(chart, "items")).Count > 0);
                        items = (IList)Harness.Field(chart, "items");
                        labels = (IList)Harness.Field(chart, "labels");
                    }, 90000));
                }
                finally { AppSettings.SaveIntervalSeconds = interval; }
            });
            Assert.NotEmpty(items);
            Assert.Equal(7, labels.Count);
            Assert.Equal("Adjust", ((App.Labels.LabelItem)labels[0]).Title);
            Assert.Equal("Pressure", ((App.Labels.LabelItem)labels[6]).Title);
        }

        /// <summary>
        /// A range of more than seven days, or one across a year end, is refused with a message
        /// and nothing is loaded into the chart.
        /// </summary>
        [Fact]
        public void RefusedDateRangesLoadNothing()
        {
            int shown = Harness.RefusalsShown;
            int loaded = 0;
            InTempDataFolder(folder =>
            {
                MakeInvData();
                Assert.Null(Harness.RunOnUiThread(() =>
                {
                    using (MainForm form = new MainForm())
                    {
                        ((ComboBox)Harness.Field(form, "reportTypeCombo")).SelectedIndex = 11;
                        object chart = Harness.Field(form, "chartPanel");
                        foreach (string[] range in new[] { new[] { "2024-05-01", "2024-05-09" }, new[] { "2024-12-30", "2025-01-02" } })
                        {
                            ((DateTimePicker)Harness.Field(form, "fromDatePicker")).Value = DateTime.Parse(range[0]);
                            ((DateTimePicker)Harness.Field(form, "toDatePicker")).Value = DateTime.Parse(range[1]);
                            Click(Harness.Field(form, "applyButton"));
                            loaded += ((IList)Harness.Field(chart, "items")).Count;
                        }
                    }
                }, 30000));
            });
            Assert.Equal(0, loaded);
            Assert.Equal(shown + 2, Harness.RefusalsShown);
        }
    }
}
