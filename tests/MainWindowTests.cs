using System;
using System.Diagnostics;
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
    }
}
