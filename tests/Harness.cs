using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs window code on its own STA thread. The licence refusal is a modal message box, so
    /// any message box that opens meanwhile is counted and closed; the refusal's exception,
    /// raised on every window message once StartupLauncher is refused, is let pass.
    /// </summary>
    internal static class Harness
    {
        internal static int RefusalsShown;

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Runs the window as the program does, closes it on the first pollTimer tick on which
        /// closeNow says so, then waits up to 15 s for its workers to end; returns the busy flags
        /// still set.
        /// </summary>
        internal static string RunWindow(Form form, Func<bool> closeNow)
        {
            bool closing = false;
            ((System.Windows.Forms.Timer)Field(form, "pollTimer")).Tick += (s, e) =>
            {
                if (closing || !closeNow()) return;
                closing = true;
                form.Close();
            };
            Application.Run(form);
            string[] busyFlags = { "isMonitorLoopRunning", "isUploading", "isScanning", "isMeasuring", "isStatsLoopRunning", "isRawReaderRunning", "isDatabaseSyncRunning", "isLogCycleRunning" };
            string flagsLeft;
            Stopwatch wait = Stopwatch.StartNew();
            do
            {
                flagsLeft = "";
                foreach (string flag in busyFlags)
                    if ((bool)Field(form, flag)) flagsLeft += flag + " ";
                Thread.Sleep(100);
            } while (flagsLeft != "" && wait.ElapsedMilliseconds < 15000);
            return flagsLeft;
        }

        internal static Exception RunOnUiThread(Action body, int timeoutMs)
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                Application.ThreadException += (s, e) =>
                {
                    if (!(e.Exception is TypeInitializationException && e.Exception.InnerException is System.ComponentModel.LicenseException))
                        failure = failure ?? e.Exception;
                };
                try { body(); }
                catch (Exception ex) { failure = failure ?? ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            while (!ui.Join(200) && timeoutMs > 0)
            {
                timeoutMs -= 200;
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    RefusalsShown++;
                    box.BeginInvoke(new Action(box.Close));
                }
            }
            Assert.True(ui.Join(0), "the window thread did not end");
            return failure;
        }
    }
}
