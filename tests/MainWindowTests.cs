using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using App.Charts;
using DeviceMonitor;
using Xunit;
using Configuration;

namespace Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// The window loads as the program joins it (Load starts every worker, the timer ticks),
        /// and closing it stops every worker thread.
        /// </summary>
        [Fact]
        public void WindowLoadsTicksAndClosesWithNoWorkerLeft()
        {
            bool ticked = false;
            string flagsLeft = null;
            Exception failure = Harness.RunOnUiThread(() => flagsLeft = Harness.RunWindow(new MainForm(), () => ticked = true), 120000);
            Assert.Null(failure);
            Assert.True(ticked, "pollTimer never ticked");
            Assert.Equal("", flagsLeft);
        }

        /// <summary>
        /// A readout cell built for a number of points takes its name and readings as the plain one
        /// does, and its paint draws the newest reading in the cell's colour.
        /// </summary>
        [Fact]
        public void ReadoutCellBuiltForAPointCountShowsItsReadings()
        {
            PriceSparkline cell = new PriceSparkline(200) { Width = 150, Height = 60 };
            cell.SetStyledText("Load", "", Color.Blue);
            cell.UpdateText("12");
            cell.UpdateText("30");
            using (Bitmap image = new Bitmap(150, 60))
            {
                cell.DrawToBitmap(image, new Rectangle(0, 0, 150, 60));
                bool drawn = false;
                for (int x = 100; x < 150; x++)
                    for (int y = 0; y < 60; y++)
                        drawn |= image.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb();
                Assert.True(drawn, "the reading is not drawn");
            }
            Assert.Equal("Load", cell.Controls[0].Text);
        }

        /// <summary>
        /// A board set up in PrimaryBoardMode that never answers is not ready: the status bar
        /// shows the not-ready text for the first board in red.
        /// </summary>
        [Fact]
        public void SilentConfiguredBoardTurnsTheStatusRed()
        {
            int mode = AppSettings.PrimaryBoardMode;
            AppSettings.PrimaryBoardMode = 1;
            string text = null;
            Color colour = Color.Empty;
            try
            {
                Assert.Null(Harness.RunOnUiThread(() =>
                {
                    MainForm form = new MainForm();
                    ToolStripStatusLabel label = (ToolStripStatusLabel)Harness.Field(form, "measurementStatusLabel");
                    Harness.RunWindow(form, () =>
                    {
                        text = label.Text;
                        colour = label.ForeColor;
                        return true;
                    });
                }, 120000));
            }
            finally { AppSettings.PrimaryBoardMode = mode; }
            Assert.Equal("[80067]", text);
            Assert.Equal(Color.Red, colour);
        }

        /// <summary>
        /// A click on the new-version button starts the download; with no server answering, the
        /// download's failure line goes to the log and the button and its label are offered again.
        /// </summary>
        [Fact]
        public void FailedDownloadIsLoggedAndTheButtonIsOfferedAgain()
        {
            string log = "", offer = "";
            Assert.Null(Harness.RunOnUiThread(() =>
            {
                MainForm form = new MainForm();
                Button button = (Button)Harness.Field(form, "downloadButton");
                Label label = (Label)Harness.Field(form, "versionLabel");
                StringBuilder logBuilder = (StringBuilder)Harness.Field(form, "logBuilder");
                typeof(MainForm).GetField("latestVersion", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, "99");
                bool clicked = false;
                Stopwatch wait = Stopwatch.StartNew();
                Harness.RunWindow(form, () =>
                {
                    // The click is raised as Button raises it. Mono hides a window whose paint
                    // throws (here the refused licence check in WndProc), and PerformClick skips
                    // buttons in a hidden window.
                    if (!clicked) typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
                    clicked = true;
                    offer = label.Text;
                    return offer != "" || wait.ElapsedMilliseconds > 30000;
                });
                lock (logBuilder) log = logBuilder.ToString();
            }, 120000));
            Assert.Contains("[150095]", log);
            Assert.Equal("[150128]99", offer);
        }
    }
}
