using System;
using System.Drawing;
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
            bool ticked = false;
            string flagsLeft = null;
            Exception failure = Harness.RunOnUiThread(() => flagsLeft = Harness.RunWindow(new MainForm(), () => ticked = true), 120000);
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
                    ToolStripStatusLabel label = (ToolStripStatusLabel)Harness.Field(form, "countStatusLabel");
                    Harness.RunWindow(form, () =>
                    {
                        text = label.Text;
                        colour = label.ForeColor;
                        return true;
                    });
                }, 120000));
            }
            finally { aa.AppSettings.PrimaryBoardMode = mode; }
            Assert.Equal("[80067]", text);
            Assert.Equal(Color.Red, colour);
        }
    }
}
