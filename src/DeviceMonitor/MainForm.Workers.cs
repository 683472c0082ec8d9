/*
 * Part of MainForm that sends three request reports and wraps calls to DownloadFileAndNotify,
 * PollInverter, BroadcastToDevices and ProcessCommandResponse in small holder classes. Each holder
 * stores its owner form and arguments in fields, and its parameterless Run method forwards them,
 * so the fields must be set before Run is called. Four delegate types fix the shapes of the
 * refresh, response, energy totals and file downloaded callbacks.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Timers;
using System.Windows.Forms;
using HidSharp;
using System.Management;
using System.Data.SQLite;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Sends report code 2 with a zero and two empty strings; the status and config requests
        /// below differ only in that first value, 0 and 1.
        /// </summary>
        private void RequestPowerData()
        {
            SendReport(2, 0, "", "");
        }

        private void RequestStatusData()
        {
            SendReport(0, 0, "", "");
        }

        private void RequestConfigData()
        {
            SendReport(1, 0, "", "");
        }

        private sealed class DownloadContext
        {
            public MainForm Owner;
            public string urlPath;
            public string tempFilePath;

            /// <summary>
            /// If Owner is still null when this runs, the forwarded call throws a
            /// NullReferenceException instead of starting the download.
            /// </summary>
            internal void RunDownload() {
               Owner.DownloadFileAndNotify(urlPath, tempFilePath);
            }
        }

        private sealed class InverterPollContext
        {
            public MainForm Owner;
            public int index;

            internal void RunPollInverter() {
                Owner.PollInverter(index);
            }
        }

        private sealed class CommandWorker
        {
            public MainForm Owner;
            public string command;
            public int selectedInverter;

            internal void RunSendCommand() {
                Owner.BroadcastToDevices(command, selectedInverter);
            }
        }

        private sealed class TargetCommandWorker
        {
            public MainForm Owner;
            public int target;
            public string command;

            internal void RunTargetCommand() {
                Owner.ProcessCommandResponse(target, command);
            }
        }

        delegate void RefreshHandler();
        delegate void ResponseReceivedHandler(List<string> resp, int protocolType);
        /// <summary>
        /// Takes a total, minimum and maximum for each of five sources in the order grid, load, PV,
        /// battery and Pyl; since all fifteen are decimals, the compiler cannot catch arguments
        /// passed out of order.
        /// </summary>
        delegate void EnergyTotalsHandler(decimal totGridkWh, decimal minGridW, decimal maxGridW, decimal totLoadkWh, decimal minLoadW, decimal maxLoadW, decimal totPVkWh, decimal minPVW, decimal maxPVW, decimal totBatkWh, decimal minBatW, decimal maxBatW, decimal totPylkWh, decimal minPylW, decimal maxPylW);
        delegate void FileDownloadedHandler(string tempFilePath);
    }
}
