/*
 * Drives the main window of a device monitor: the fields hold run-state flags, device and channel
 * data, and the designer-created controls, and the methods here read a serial device and refresh
 * what the window shows. PollSerialPort opens the configured port, runs a command handshake, then
 * reads lines and stores each data block in packets under its address until a stop flag is set or
 * the line goes quiet. UpdateReadouts fills the detailRows readouts from the first device profile
 * and the first channel, and OnReadingsRowPrePaint colors each pageGrid row as it is painted.
 * BuildFilterText joins up to five non-empty filter values into one labelled string.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using Configuration;
using App.Strings;
using Ui.Panels;
using Dialogs.Progress;
using App.Labels;
using App.Charts;
using Catalog;
using Widgets;
using Storage;
using Racing;
using Hardware;
using Localization;
using DeviceProtocol;
using Utilities;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Management;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        private string outputText;

        private StringBuilder criticalLog;

        private bool isScanning;

        private bool isMeasuring;

        private bool isUploading;

        private bool isStatsLoopRunning;

        private bool isLogCycleRunning;

        private bool isDatabaseSyncRunning;

        private bool isRawReaderRunning;

        private bool isMonitorLoopRunning;

        /// <summary>
        /// Checked on every pass of the PollSerialPort read loop; unlike abortRequested it is not
        /// reset when a read starts, so while it stays set a new read ends its loop at once.
        /// </summary>
        private bool stopRequested;

        private Stopwatch elapsedTimer;

        private StringBuilder eventLog;

        private StringBuilder logBuilder;

        private bool isLogShown;

        private bool isUpdateAvailable;

        private string lastScanTime;

        private string lastMeasurementTime;

        private string lastUploadTime;

        private string lastStatsTime;

        private string lastSyncTime;

        private string lastError;

        private string channelCountMessage;

        private string deviceCountMessage;

        private string offlineMessage;

        /// <summary>
        /// Readout rows written by UpdateReadouts, which touches indices 0 through 17, so the array
        /// needs at least 18 entries when that method runs.
        /// </summary>
        private PriceSparkline[] detailRows;

        /// <summary>
        /// UpdateReadouts shows the first profile in this list and scans every profile for the
        /// largest Maximum; an empty list is allowed.
        /// </summary>
        private List<DeviceProfile> devices;

        private bool deviceColumnsFilled;

        /// <summary>
        /// UpdateReadouts reads only element 0, so it needs at least one entry.
        /// </summary>
        private RaceEntry[] channels;

        private RaceEntry[] firstBoardChannels;

        private RaceEntry[] secondBoardChannels;

        private bool hasAlarm;

        private bool isOverflow;

        private bool[] channelEnabled;

        private int batchSize;

        private bool channelColumnsFilled;

        /// <summary>
        /// Together with alertSubMode, picks the text and color of detail row 0: mode 0 ignores the
        /// sub mode, and any other mode chooses among three texts by sub mode 0, 1 or anything
        /// else.
        /// </summary>
        private int alertMode;

        private int alertSubMode;

        private decimal dailyEnergy;

        private decimal dailyPeak;

        private decimal averageValue;

        private List<Item> liveChartPoints;

        private List<LabelItem> liveChartLegend;

        private bool isListening;

        private ProgressForm splashForm;

        private TcpListener listener;

        private bool[] channelMask;

        /// <summary>
        /// Reentry guard for PollSerialPort: set before the port is opened and cleared only at the
        /// very end, so an overlapping call returns without touching the port.
        /// </summary>
        private bool isReadingPort;

        /// <summary>
        /// Cleared at the start of each PollSerialPort call, so an abort only ends the read that is
        /// running when it is set.
        /// </summary>
        private bool abortRequested;

        /// <summary>
        /// Latest data block per device address; PollSerialPort replaces the content of an entry
        /// with a matching id instead of adding a second one, so each address it adds appears once.
        /// </summary>
        private List<Attachment> packets;

        private List<MultiSIBControl.ReportRecordData> reportRecords;

        private char[] delimiters;

        private List<ChoicePanel> settingRows;

        private bool holdUpload;

        private bool liveChartChanged;

        private int refreshTick;

        private string lastReceived;

        private string latestVersion;

        private bool[] portBusy;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox commandInput;

        private System.Windows.Forms.Label commandLabel;

        private System.Windows.Forms.Button actionButton;

        private System.Windows.Forms.TextBox outputBox;

        private System.Windows.Forms.Timer pollTimer;

        private System.Windows.Forms.TabControl mainTabs;

        private System.Windows.Forms.TabPage readingsTab;

        private System.Windows.Forms.DataGridView pageGrid;

        private System.Windows.Forms.TabPage historyTab;

        private System.Windows.Forms.TabPage detailsTab;

        private System.Windows.Forms.StatusStrip statusBar;

        private System.Windows.Forms.ToolStripStatusLabel scanStatusLabel;

        private System.Windows.Forms.ToolStripStatusLabel scanTimeLabel;

        private System.Windows.Forms.ToolStripStatusLabel measurementStatusLabel;

        private System.Windows.Forms.TabPage helpTab;

        private System.Windows.Forms.TextBox logTextBox;

        private System.Windows.Forms.DataGridView rawGrid;

        private System.Windows.Forms.ToolStripStatusLabel measurementTimeLabel;

        private System.Windows.Forms.ComboBox rawPortCombo;

        private System.Windows.Forms.ToolStripStatusLabel uploadStatusLabel;

        private System.Windows.Forms.ToolStripStatusLabel uploadTimeLabel;

        private System.Windows.Forms.SplitContainer historySplitter;

        private System.Windows.Forms.Button startButton;

        private System.Windows.Forms.Button stopButton;

        private System.Windows.Forms.Button deleteRuleButton;

        private System.Windows.Forms.DataGridView historyGrid;

        private System.Windows.Forms.Button configReportButton;

        private System.Windows.Forms.Button importButton;

        private System.Windows.Forms.Button printButton;

        private System.Windows.Forms.Button editRuleButton;

        private System.Windows.Forms.Button closeButton;

        private System.Windows.Forms.TabPage configTab;

        private System.Windows.Forms.Button applyButton;

        private System.Windows.Forms.ComboBox reportTypeCombo;

        private System.Windows.Forms.Button powerReportButton;

        private System.Windows.Forms.TabPage aboutTab;

        private System.Windows.Forms.ComboBox inverterBox;

        private System.Windows.Forms.TableLayoutPanel configLayout;

        private BufferedPanel gaugePanel;

        private System.Windows.Forms.Label nameLabel;

        private System.Windows.Forms.Label siteLabel;

        private System.Windows.Forms.Label modelLabel;

        private System.Windows.Forms.Label serialLabel;

        private System.Windows.Forms.Button connectButton;

        private System.Windows.Forms.CheckBox autoScrollCheck;

        private System.Windows.Forms.CheckBox checkB;

        private System.Windows.Forms.TableLayoutPanel summaryLayout;

        private ChartControl chartPanel;

        private System.Windows.Forms.SplitContainer chartSplitter;

        private ChartControl liveChart;

        private System.Windows.Forms.ToolStripStatusLabel statsStatusLabel;

        private System.Windows.Forms.ToolStripStatusLabel statsTimeLabel;

        private System.Windows.Forms.Button sendLogButton;

        private System.Windows.Forms.TabPage exportTab;

        private System.Windows.Forms.DataGridView rulesGrid;

        private System.Windows.Forms.Button saveButton;

        private System.Windows.Forms.Button statusReportButton;

        private System.Windows.Forms.Button zoomInButton;

        private System.Windows.Forms.Button zoomOutButton;

        private System.Windows.Forms.Button resetZoomButton;

        private System.Windows.Forms.DateTimePicker fromDatePicker;

        private System.Windows.Forms.DateTimePicker toDatePicker;

        private System.Windows.Forms.Button downloadButton;

        private System.Windows.Forms.Label versionLabel;

        private System.Windows.Forms.Button searchButton;

        private System.Windows.Forms.CheckBox includeRawCheck;

        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn unitColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn channelColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn noteColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;

        private System.Windows.Forms.ToolStripStatusLabel databaseStatusLabel;

        private System.Windows.Forms.ToolStripStatusLabel databaseDetailLabel;

        private System.Windows.Forms.Label hintLabel;

        private System.Windows.Forms.ComboBox filterCombo;

        private System.Windows.Forms.ToolTip hoverTips;

        private System.Windows.Forms.Button testButton;

        /// <summary>
        /// Reads one byte at a time until a line feed (10) or carriage return (13) arrives or 2000
        /// bytes are held, and returns them with the terminator kept as the last element. Because
        /// value starts at 0 the loop reads at least once, and a read timeout from the port is not
        /// caught here but passes to the caller.
        /// </summary>
        private byte[] ReadLineBytes(SerialPort port)
        {
            List<byte> bytes = new List<byte>();
            byte value = 0;
            while (value != 10 && value != 13 && bytes.Count < 2000)
            {
                value = (byte)port.ReadByte();
                bytes.Add(value);
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Forwards the click to EditSelectedRule, passing null for both the sender and the event
        /// arguments.
        /// </summary>
        private void OnEditRuleClick(object sender, System.EventArgs e)
        {
            EditSelectedRule(null, null);
        }

        /// <summary>
        /// Pushes one new sample or text into each of the 18 detail rows, taking device values from
        /// the first profile and channel values from channels[0]. The numeric parts are formatted
        /// with patterns from ResourceStrings and followed by a translated unit suffix.
        /// </summary>
        private void UpdateReadouts()
        {
            // An empty device list falls back to a new default profile, so rows 1 to 6 still get a
            // value instead of failing on devices[0].
            DeviceProfile first = null;
            if (devices.Count > 0)
            {
                first = devices[0];
            }
            else
            {
                first = new DeviceProfile();
            }

            // Metric20 is the default; Metric19 replaces it when above 28, and Metric21 then
            // replaces either when below 12, so the last test wins. For example, Metric19 = 30 and
            // Metric21 = 10 show 10, while Metric19 = 30 and Metric21 = 15 show 30.
            decimal shown = channels[0].Metric20;
            if (channels[0].Metric19 > 28m)
            {
                shown = channels[0].Metric19;
            }

            if (channels[0].Metric21 < 12m)
            {
                shown = channels[0].Metric21;
            }

            // Starts at -100, so with no devices, or only devices whose Maximum is -100 or lower,
            // row 14 shows -100.
            decimal highest = -100m;
            foreach (DeviceProfile device in devices)
            {
                if (device.Maximum > highest)
                {
                    highest = device.Maximum;
                }
            }

            // Row 0 gets alert color in mode 0, SteelBlue for sub mode 1, and the accent color for
            // every other sub mode, including sub mode 0 under a nonzero mode.
            detailRows[0].AddSample((alertMode == 0 ? StringTable.Lookup(80398) : (alertSubMode == 0 ? StringTable.Lookup(80425) : (alertSubMode == 1 ? StringTable.Lookup(80433) : StringTable.Lookup(80440)))), (alertMode == 0 ? AppSettings.AlertColor : (alertSubMode == 1 ? Color.SteelBlue : AppSettings.AccentColor)));
            detailRows[1].AddSample(first.Rebate.ToString(ResourceStrings.Get(11288)) + Strings2.Translate(ResourceStrings.Get(10352)), AppSettings.HighlightColor);
            detailRows[2].AddSample(first.Subtotal.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(10336)), AppSettings.HighlightColor);
            detailRows[3].AddSample(first.Adjust.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(10336)), AppSettings.AccentColor);
            detailRows[4].AddSample(first.Margin.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(10336)), AppSettings.AlertColor);
            detailRows[5].AddSample(first.Buffer.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(10336)), AppSettings.SecondaryColor);
            detailRows[6].AddSample(first.Reserve.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(628)), AppSettings.SecondaryColor);
            detailRows[7].AddSample(channels[0].Metric18.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(10336)), AppSettings.DefaultTextColor);
            detailRows[8].AddSample(channels[0].Metric17.ToString(ResourceStrings.Get(13316)) + Strings2.Translate(ResourceStrings.Get(628)), AppSettings.DefaultTextColor);
            detailRows[9].AddSample(channels[0].Metric16.ToString(ResourceStrings.Get(13432)) + Strings2.Translate(ResourceStrings.Get(10332)), AppSettings.DefaultTextColor);
            detailRows[10].AddSample(channels[0].Metric25.ToString(ResourceStrings.Get(11288)) + Strings2.Translate(ResourceStrings.Get(10352)), AppSettings.DefaultTextColor);
            detailRows[11].AddSample(channels[0].Metric27.ToString(ResourceStrings.Get(13316)) + Strings2.Translate(ResourceStrings.Get(13312)), AppSettings.DefaultTextColor);
            detailRows[12].AddSample(channels[0].Metric26.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(13312)) + ResourceStrings.Get(11168) + channels[0].Metric30.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(10352)), AppSettings.DefaultTextColor);
            detailRows[13].AddSample(shown.ToString(ResourceStrings.Get(11288)) + Strings2.Translate(ResourceStrings.Get(10356)), AppSettings.DefaultTextColor);
            detailRows[14].AddSample(highest.ToString(ResourceStrings.Get(11288)) + Strings2.Translate(ResourceStrings.Get(10356)), AppSettings.HighlightColor);
            detailRows[15].AddSample(channels[0].Metric34.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(628)) + ResourceStrings.Get(11168) + channels[0].Metric35.ToString(ResourceStrings.Get(13308)) + Strings2.Translate(ResourceStrings.Get(628)), AppSettings.DefaultTextColor);
            // Rows 16 and 17 are updated through UpdateText rather than AddSample, so they replace
            // their text instead of adding a colored sample.
            detailRows[16].UpdateText(channels[0].CalculateEnergy().ToString(ResourceStrings.Get(13316)) + Strings2.Translate(ResourceStrings.Get(10348)));
            // A Metric17 of zero or below selects a different text and tag for row 17 than
            // FormatGapTime does for positive values.
            if (channels[0].Metric17 <= decimal.Zero)
            {
                detailRows[17].UpdateText(channels[0].Metric32.ToString(ResourceStrings.Get(13308)) + ResourceStrings.Get(10568) + string.Format(ResourceStrings.Get(13392), channels[0].Metric33));
                detailRows[17].SetTextWithTag(StringTable.Lookup(80456), ResourceStrings.Get(13436));
            }
            else
            {
                detailRows[17].UpdateText(channels[0].FormatGapTime());
                detailRows[17].SetTextWithTag(StringTable.Lookup(80487), ResourceStrings.Get(13440));
            }
        }

        private string BuildFilterText(string e, string s, string @as, string by, string @do)
        {
            string fd;
            fd = "";
            // Only an exact empty string is skipped; a null argument is not equal to "" and still
            // adds its label, with the null concatenated as nothing.
            if (e != "")
            {
                fd = ResourceStrings.Get(13444) + e;
            }

            if (s != "")
            {
                // The separator is added only when something is already in fd, so it sits between
                // parts and never leads.
                if (fd != "")
                {
                    fd += ResourceStrings.Get(276);
                }

                fd += StringTable.Lookup(142956) + s;
            }

            if (@as != "")
            {
                if (fd != "")
                {
                    fd += ResourceStrings.Get(276);
                }

                fd += StringTable.Lookup(142991) + @as;
            }

            if (by != "")
            {
                if (fd != "")
                {
                    fd += ResourceStrings.Get(276);
                }

                fd += StringTable.Lookup(143003) + by;
            }

            if (@do != "")
            {
                if (fd != "")
                {
                    fd += ResourceStrings.Get(276);
                }

                fd += StringTable.Lookup(143004) + @do;
            }

            return fd;
        }

        /// <summary>
        /// Sets the text color of the row about to be painted. Row 0 is colored by the content of
        /// its cells; rows 1 to 22 get fixed colors by index, and every other row stays black.
        /// </summary>
        private void OnReadingsRowPrePaint(object e, DataGridViewRowPrePaintEventArgs s)
        {
            Color @as = Color.Black;
            if (s.RowIndex == 0)
            {
                // by starts true and is only ever cleared, so row 0 turns green when no checked
                // cell clears it, which includes a grid with one column or fewer.
                bool by = true;
                bool @do = false;
                bool fd = false;
                // A cell whose Value is null throws while being read; the empty catch stops the
                // scan there and colors the row with the flags set up to that cell.
                try
                {
                    // Column 0 is not inspected; only columns 1 and up decide the row 0 color.
                    for (int fo = 1; fo < pageGrid.ColumnCount; fo++)
                    {
                        // Cells containing this first lookup text are skipped entirely and affect
                        // none of the three flags.
                        if (!pageGrid.Rows[s.RowIndex].Cells[fo].Value.ToString().Contains(StringTable.Lookup(80269)))
                        {
                            if (!pageGrid.Rows[s.RowIndex].Cells[fo].Value.ToString().Contains(StringTable.Lookup(80306)))
                            {
                                by = false;
                            }

                            if (pageGrid.Rows[s.RowIndex].Cells[fo].Value.ToString().Contains(ResourceStrings.Get(13448)))
                            {
                                fd = true;
                            }

                            if (pageGrid.Rows[s.RowIndex].Cells[fo].Value.ToString().Contains(StringTable.Lookup(80342)))
                            {
                                @do = true;
                            }
                        }
                    }
                }
                catch (Exception) { }

                // Priority is green, then SteelBlue, then red, then black, so one matching cell
                // for a lower color cannot override a row that qualifies for a higher one.
                if (by)
                {
                    @as = Color.Green;
                }
                else if (fd)
                {
                    @as = Color.SteelBlue;
                }
                else if (@do)
                {
                    @as = Color.Red;
                }
                else
                {
                    @as = Color.Black;
                }
            }

            // Rows 1 to 3 use the accent color, 4 to 8 the highlight color, 9 to 15 the secondary
            // color and 16 to 22 the alert color; no case matches row 0, so its computed color
            // stands.
            switch (s.RowIndex)
            {
                case 1:
                    @as = AppSettings.AccentColor;
                    break;
                case 2:
                    @as = AppSettings.AccentColor;
                    break;
                case 3:
                    @as = AppSettings.AccentColor;
                    break;
                case 4:
                    @as = AppSettings.HighlightColor;
                    break;
                case 5:
                    @as = AppSettings.HighlightColor;
                    break;
                case 6:
                    @as = AppSettings.HighlightColor;
                    break;
                case 7:
                    @as = AppSettings.HighlightColor;
                    break;
                case 8:
                    @as = AppSettings.HighlightColor;
                    break;
                case 9:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 10:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 11:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 12:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 13:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 14:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 15:
                    @as = AppSettings.SecondaryColor;
                    break;
                case 16:
                    @as = AppSettings.AlertColor;
                    break;
                case 17:
                    @as = AppSettings.AlertColor;
                    break;
                case 18:
                    @as = AppSettings.AlertColor;
                    break;
                case 19:
                    @as = AppSettings.AlertColor;
                    break;
                case 20:
                    @as = AppSettings.AlertColor;
                    break;
                case 21:
                    @as = AppSettings.AlertColor;
                    break;
                case 22:
                    @as = AppSettings.AlertColor;
                    break;
            }

            // The selection color is set to the same value so a selected row keeps its color.
            pageGrid.Rows[s.RowIndex].DefaultCellStyle.ForeColor = @as;
            pageGrid.Rows[s.RowIndex].DefaultCellStyle.SelectionForeColor = @as;
        }

        /// <summary>
        /// Serial reader: opens the configured port, runs a fixed command handshake, then reads
        /// data lines and keeps the latest block per address in packets. The isReadingPort flag
        /// makes a second call return at once while a read is running; it is cleared only after the
        /// port is closed. A failure, such as a failed handshake, ends the read and is logged.
        /// </summary>
        private void PollSerialPort()
        {
            // A call made while another read is active returns at once without opening the port.
            if (isReadingPort)
            {
                return;
            }

            abortRequested = false;
            isReadingPort = true;
            SerialPort port = null;
            try
            {
                // Opens the port at 8 data bits, no parity and one stop bit, with a one-second
                // write timeout, using the name and baud rate from AppSettings.
                port = new SerialPort(AppSettings.PortName, AppSettings.BaudRate, Parity.None, 8, StopBits.One);
                port.WriteBufferSize = 2;
                port.WriteTimeout = 1000;
                port.ReceivedBytesThreshold = 1000;
                port.Handshake = Handshake.None;
                port.NewLine = ResourceStrings.Get(13452);
                port.Open();
                // Drains whatever is already buffered using a short 50 ms timeout, and ignores any
                // failure, so stale input does not reach the first handshake reply.
                port.ReadTimeout = 50;
                try
                {
                    port.ReadExisting();
                }
                catch (Exception) { }

                // The handshake runs with a 2000 ms read timeout; the data loop below lowers it to
                // 500 ms.
                port.ReadTimeout = 2000;
                // The first command is sent at most twice; the reply must contain either of two
                // expected texts, otherwise the thrown exception skips to the outer catch and the
                // read ends with a log entry.
                string reply = SendSerialCommand(port, ResourceStrings.Get(13456));
                if (!reply.Contains(ResourceStrings.Get(13460)) && !reply.Contains(ResourceStrings.Get(13464)))
                {
                    reply = SendSerialCommand(port, ResourceStrings.Get(13456));
                    if (!reply.Contains(ResourceStrings.Get(13460)) && !reply.Contains(ResourceStrings.Get(13464)))
                    {
                        throw new Exception(StringTable.Lookup(137296));
                    }
                }

                // Five further commands follow in a fixed order, each needing a reply that
                // contains the same expected text; the first one to fail throws its own message
                // and stops the sequence.
                reply = SendSerialCommand(port, StringTable.Lookup(137304));
                if (!reply.Contains(ResourceStrings.Get(10376)))
                {
                    throw new Exception(StringTable.Lookup(137347));
                }

                reply = SendSerialCommand(port, StringTable.Lookup(137382));
                if (!reply.Contains(ResourceStrings.Get(10376)))
                {
                    throw new Exception(StringTable.Lookup(137401));
                }

                reply = SendSerialCommand(port, StringTable.Lookup(137424));
                if (!reply.Contains(ResourceStrings.Get(10376)))
                {
                    throw new Exception(StringTable.Lookup(137461));
                }

                reply = SendSerialCommand(port, StringTable.Lookup(137474));
                if (!reply.Contains(ResourceStrings.Get(10376)))
                {
                    throw new Exception(StringTable.Lookup(137490));
                }

                reply = SendSerialCommand(port, StringTable.Lookup(137504));
                if (!reply.Contains(ResourceStrings.Get(10376)))
                {
                    throw new Exception(StringTable.Lookup(137552));
                }

                port.ReadTimeout = 500;
                // Sends the command that starts the data stream; from here on, lines are read
                // until the loop ends.
                SendCommand(port, StringTable.Lookup(137561));
                string line = "";
                int misses = 0;
                // The loop ends when stopRequested or abortRequested is set, or after 20 failed
                // reads in a row; a good line resets the count, so scattered failures never end
                // it.
                while (!stopRequested && !abortRequested && misses < 20)
                {
                    try
                    {
                        line = ReadLine(port);
                        // The first three characters of the line, behind a prefix from
                        // ResourceStrings, go through HexToBytes, and the first two resulting
                        // bytes form a big-endian address: bytes 0x01 and 0x2A give 1 * 256 + 42 =
                        // 298.
                        byte[] addressBytes = DeviceDataHelpers.HexToBytes(ResourceStrings.Get(544) + line.Substring(0, 3));
                        long address = addressBytes[0] * 256 + addressBytes[1];
                        // Everything after the first three characters is converted as the data
                        // block; a line of fewer than three characters throws in Substring and
                        // counts as a miss.
                        byte[] block = DeviceDataHelpers.HexToBytes(line.Substring(3));
                        bool found = false;
                        // Linear search for an entry with the same id; a match gets the new block,
                        // and only an unknown address adds an entry.
                        foreach (Attachment packet in packets)
                        {
                            if (packet.GetId() == address)
                            {
                                packet.SetContent(block);
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            packets.Add(new Attachment(address, block));
                        }

                        misses = 0;
                    }
                    catch (Exception)
                    {
                        // Any failure in reading or converting a line lands here, including a read
                        // timeout, and counts toward the limit of 20.
                        misses++;
                    }
                }
            }
            catch (Exception ex) { Log("Port exception: " + ex.Message); }
            finally
            {
                // Sends an empty command and waits 50 ms before closing; each step has its own
                // empty catch, so a failed send still lets the close run.
                if (port != null)
                {
                    try
                    {
                        SendCommand(port, "");
                    }
                    catch (Exception) { }

                    Thread.Sleep(50);
                    try
                    {
                        port.Close();
                    }
                    catch (Exception) { }
                }
            }

            // Reached after the finally block, since the outer catch handles every exception, so
            // the guard is cleared whether the read ended normally or by failure.
            isReadingPort = false;
        }
    }

}
