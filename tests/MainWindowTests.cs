using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DeviceMonitor;
using Xunit;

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
            string[] busyFlags = { "isLoading", "isBusy", "hasActiveFilter", "errorShown", "isLogging", "isLoggingIn", "isDatabaseOnline", "autoRefresh" };
            bool ticked = false;
            string flagsLeft = null;
            Exception failure = Harness.RunOnUiThread(() =>
            {
                MainForm form = new MainForm();
                System.Windows.Forms.Timer pollTimer = (System.Windows.Forms.Timer)Harness.Field(form, "pollTimer");
                pollTimer.Tick += (s, e) =>
                {
                    if (ticked) return;
                    ticked = true;
                    form.Close();
                };
                Application.Run(form);
                Stopwatch wait = Stopwatch.StartNew();
                do
                {
                    flagsLeft = "";
                    foreach (string flag in busyFlags)
                        if ((bool)Harness.Field(form, flag)) flagsLeft += flag + " ";
                    Thread.Sleep(100);
                } while (flagsLeft != "" && wait.ElapsedMilliseconds < 15000);
            }, 120000);
            Assert.Null(failure);
            Assert.True(ticked, "pollTimer never ticked");
            Assert.Equal("", flagsLeft);
        }

        /// <summary>
        /// A board set up in PrimaryBoardMode that never answers is not ready: the status bar
        /// shows the not-ready text for the first board in red.
        /// </summary>
        [Fact]
        public void SilentConfiguredBoardTurnsTheStatusRed()
        {
            int mode = aa.AppSettings.PrimaryBoardMode;
            aa.AppSettings.PrimaryBoardMode = 1;
            string text = null;
            Color colour = Color.Empty;
            try
            {
                Assert.Null(Harness.RunOnUiThread(() =>
                {
                    MainForm form = new MainForm();
                    System.Windows.Forms.Timer pollTimer = (System.Windows.Forms.Timer)Harness.Field(form, "pollTimer");
                    pollTimer.Tick += (s, e) =>
                    {
                        if (text != null) return;
                        ToolStripStatusLabel label = (ToolStripStatusLabel)Harness.Field(form, "countStatusLabel");
                        text = label.Text;
                        colour = label.ForeColor;
                        form.Close();
                    };
                    Application.Run(form);
                }, 120000));
            }
            finally { aa.AppSettings.PrimaryBoardMode = mode; }
            Assert.Equal("[80067]", text);
            Assert.Equal(Color.Red, colour);
        }
    }
}
