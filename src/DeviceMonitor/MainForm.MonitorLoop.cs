/*
 * Polls serial devices, starts the form's worker threads, charts history from SQLite, uploads the
 * log over FTP and runs a loop that reads meter values over HTTP. QueryDevice claims a device
 * through its IsConnected flag, opens a serial port, retries each command frame and returns the
 * replies. OnFormLoad shows the progress dialog, then starts the worker threads, MonitorLoop among
 * them, and sets up the grids, the chart and an optional TCP listener. MonitorLoop updates the
 * AppSettings.jd entries, hides those that have not been refreshed for two minutes and runs a
 * version check once per day. The long-running loops watch the shared stopRequested flag and leave
 * by throwing an exception whose message starts with "Aborted"; MonitorLoop's catch tells that
 * apart from real errors.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Management;
using System.Data.SqlClient;
using System.Data.SQLite;
using Configuration;
using Alerts;


namespace DeviceMonitor
{
public partial class MainForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Sends each frame in commands over a fresh serial-port session to device and returns the text
    /// replies in order. IsConnected acts as a busy flag: the method waits for it to clear, sets it
    /// for the whole exchange and clears it in finally. Serial errors are logged and end the
    /// exchange early, and the replies gathered so far are returned. Only a stop request escapes as
    /// an exception, and it carries the message "Aborted".
    /// </summary>
    private System.Collections.Generic.List<string> QueryDevice(Hardware.DeviceProfile device, System.Collections.Generic.List<byte[]> commands)
    {
        // Checks for a stop request before waiting on or touching the device.
        if (this.stopRequested)
        {
            throw new System.Exception("Aborted");
        }
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        // Countdown for the busy wait. Each pass sleeps 50 ms and returns once num drops below
        // zero, which takes 101 passes (about 5 s). On that timeout the result is a single empty
        // string, and no port is opened.
        int num = 100;
        while (device.IsConnected)
        {
            System.Threading.Thread.Sleep(50);
            num--;
            if (num < 0)
            {
                list.Add("");
                return list;
            }
        }
        // Claims the device. The finally block releases it on success, on error and on abort.
        device.IsConnected = true;
        System.IO.Ports.SerialPort serialPort = null;
        try
        {
            // Opens the port at 2400 baud with 8 data bits, no parity and one stop bit. The path
            // comes from the device profile.
            serialPort = new System.IO.Ports.SerialPort(device.Path, 2400, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
            serialPort.WriteBufferSize = 2;
            serialPort.WriteTimeout = 2000;
            serialPort.ReceivedBytesThreshold = 1000;
            serialPort.Handshake = System.IO.Ports.Handshake.None;
            // NewLine only affects SerialPort.ReadLine and WriteLine. Replies here are read
            // through ReadLineBytes instead.
            serialPort.NewLine = "\r";
            serialPort.Open();
            // Stale bytes left in the driver buffer are discarded, so the first reply is not mixed
            // with old data. Any failure while draining is ignored.
            serialPort.ReadTimeout = 100;
            try
            {
                serialPort.ReadExisting();
            }
            catch (System.Exception)
            {
            }
            // Each reply read then waits up to 800 ms.
            serialPort.ReadTimeout = 800;
            System.Threading.Thread.Sleep(50);
            this.Log("Port " + device.Path + " opened");
            using (List<byte[]>.Enumerator enumerator = commands.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    byte[] current = enumerator.Current;
                    // num2 counts the attempts for the current frame. A frame is resent until its
                    // reply text is non-empty or three attempts are used. Every attempt's reply is
                    // added, empty ones too, so the list can be longer than commands. For example,
                    // with two frames where the first needs two tries, the result is ["", "X",
                    // "Y"].
                    int num2 = 0;
                    string text = "";
                    while (text == "" && num2 < 3)
                    {
                        this.WriteToPort(serialPort, current);
                        this.Log("Sent to " + device.Category + " (" + DeviceProtocol.DeviceDataHelpers.BytesToHexString(current));
                        // Checks for a stop after each send. The exception is caught below and
                        // rethrown with the same message.
                        if (this.stopRequested)
                        {
                            throw new System.Exception("Aborted");
                        }
                        byte[] array = this.ReadLineBytes(serialPort);
                        // Drops the last byte of the reply before decoding it as ASCII. An empty
                        // byte array would give a count of -1 and throw, and the outer catch then
                        // ends the exchange with the replies gathered so far.
                        text = System.Text.Encoding.ASCII.GetString(array, 0, array.Length - 1);
                        // On attempts 0 and 1, for devices whose Port is not 2 and whose reply
                        // lacks either prefix, the text is replaced by ExtractChecksummedText's
                        // result. The third attempt (num2 == 2) keeps the raw decoded text.
                        if (device.Port != 2 && !text.StartsWith("ZIGBEE") && !text.StartsWith("JEEBEE") && num2 < 2)
                        {
                            text = DeviceProtocol.DeviceDataHelpers.ExtractChecksummedText(array);
                        }
                        list.Add(text);
                        this.Log("Received from " + device.Category + " (" + text);
                        num2++;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            // Errors other than a stop request are only logged. The method then falls through and
            // returns the partial list.
            this.Log("Port exception: " + ex.Message);
            if (this.stopRequested)
            {
                throw new System.Exception("Aborted");
            }
        }
        finally
        {
            // If the SerialPort constructor threw, serialPort is still null here, and the
            // resulting exception is swallowed. The busy flag below is cleared in every case.
            try
            {
                serialPort.Close();
                this.Log("Port closed");
            }
            catch (System.Exception)
            {
            }
            device.IsConnected = false;
        }
        return list;
    }

    /// <summary>
    /// Returns a Metric02-weighted mean of Metric01 for channel index. Channels index+8, index+16
    /// and index+24 join the sum only when their Position is 1, and the sum is divided by
    /// GetTotal(index). When GetTotal returns zero, the result is channel index's own Metric01. For
    /// example, with (10, 2) at index, (20, 3) at index+8 with Position 1, the rest off, and
    /// GetTotal returning 5, the result is (20 + 60) / 5 = 16. channels must hold at least index+25
    /// entries, because all three offsets are read.
    /// </summary>
    private decimal CalculateYield(int index)
    {
        decimal result = default(decimal);
        decimal sum = default(decimal);
        result = channels[index].Metric01;
        sum = channels[index].Metric01 * channels[index].Metric02;
        if (channels[index + 8].Position == 1)
        {
            sum += channels[index + 8].Metric01 * channels[index + 8].Metric02;
        }
        if (channels[index + 16].Position == 1)
        {
            sum += channels[index + 16].Metric01 * channels[index + 16].Metric02;
        }
        if (channels[index + 24].Position == 1)
        {
            sum += channels[index + 24].Metric01 * channels[index + 24].Metric02;
        }
        decimal num = this.GetTotal(index);
        if (num != decimal.Zero)
        {
            result = sum / num;
        }
        return result;
    }

    /// <summary>
    /// Start-up handler: loads the language and version text, shows the progress dialog while the
    /// databases are rebuilt, starts the background workers and then prepares the UI controls.
    /// </summary>
    private void OnFormLoad(object sender, System.EventArgs e)
    {
        Localization.Strings2.LoadLanguage(AppSettings.fw);
        System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        int revision = version.Revision;
        int minor = version.Minor;
        int major = version.Major;
        // Builds the version shown to the user and the compact form kept in AppSettings.ft.
        // Version 2.3 with revision 4 gives "2.3.4" and "23.4"; with revision 0 it gives "2.3" and
        // "23.0". MonitorLoop compares ft with the server's latest version.
        string text = major.ToString() + "." + minor.ToString();
        AppSettings.ft = major.ToString() + minor.ToString() + "." + revision.ToString();
        if (revision > 0)
        {
            text = text + "." + revision.ToString();
        }
        this.Text = "Multi SIB Control " + text + " by Example Author (www.vendor.example)";
        // Any occurrence of the key string in the looked-up or default text is replaced by the
        // version text before it is logged.
        this.WriteLog(Localization.Strings2.GetOrDefault("0x7e01", "MultiSIBControl Version x.xx loaded. Configuration loaded.").Replace("0x7e01", text) + "\r\n", true);
        this.Log("Configuration loaded.");
        this.lastError = Localization.Strings2.GetOrDefault("0x7e01", "Belvebex, name: <spot> ver: 2.x.x").Replace("0x7e01", text);
        // The progress dialog and database rebuild are skipped when isListening is already set.
        if (!this.isListening)
        {
            this.splashForm = new Dialogs.Progress.ProgressForm();
            // The database rebuild runs on a worker thread while the progress dialog blocks this
            // handler modally. The rest of the start-up therefore waits until the dialog is
            // closed, for example by CloseSplash. The rebuild starts once the dialog is shown, so
            // its CloseSplash cannot reach the dialog before it is up.
            this.splashForm.Shown += (s, a) => new System.Threading.Thread(new System.Threading.ThreadStart(this.RebuildDatabases)).Start();
            this.splashForm.ShowDialog();
        }
        // RefreshDailyStats starts first, and the remaining workers start 200 ms after it. Each
        // worker gets its own thread.
        new System.Threading.Thread(new System.Threading.ThreadStart(this.RefreshDailyStats)).Start();
        System.Threading.Thread.Sleep(200);
        new System.Threading.Thread(new System.Threading.ThreadStart(this.RunRawReader)).Start();
        new System.Threading.Thread(new System.Threading.ThreadStart(this.ScanDevices)).Start();
        new System.Threading.Thread(new System.Threading.ThreadStart(this.RunMeasurementCycle)).Start();
        new System.Threading.Thread(new System.Threading.ThreadStart(this.UploadLoop)).Start();
        new System.Threading.Thread(new System.Threading.ThreadStart(this.LogCycle)).Start();
        new System.Threading.Thread(new System.Threading.ThreadStart(this.RunDatabaseSync)).Start();
        new System.Threading.Thread(new System.Threading.ThreadStart(this.LogStatisticsLoop)).Start();
        // Starts the connection manager below. After an error it is restarted through
        // WaitAndRestartMonitorLoop.
        new System.Threading.Thread(new System.Threading.ThreadStart(this.MonitorLoop)).Start();
        // The poll timer is enabled only after all the worker threads have been started.
        this.pollTimer.Enabled = true;
        this.checkB.ForeColor = AppSettings.gr;
        this.autoScrollCheck.ForeColor = AppSettings.gt;
        this.PopulateGrids();
        this.liveChart.SetData(this.liveChartLegend, this.liveChartPoints, -5, AppSettings.ColumnLayout);
        this.liveChart.WheelZoomEnabled = true;
        this.ApplyLocalizedText();
        this.fromDatePicker.Value = System.DateTime.Now;
        this.toDatePicker.Value = System.DateTime.Now;
        // Sets the default choices: the first filter entry and the sixth report type.
        this.filterCombo.SelectedIndex = 0;
        this.reportTypeCombo.SelectedIndex = 5;
        // When the il setting is on, a TCP listener accepts connections on all local interfaces at
        // port im. BeginAccept starts taking clients, and the bound endpoint is written to the
        // log.
        if (AppSettings.il)
        {
            this.listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, AppSettings.im);
            this.listener.Start();
            this.WriteLog("TCP server is running on " + this.listener.LocalEndpoint?.ToString(), true);
            this.BeginAccept();
        }
    }

    /// <summary>
    /// Runs the config request on its own thread, so the click handler returns at once.
    /// </summary>
    private void OnConfigReportClick(object sender, System.EventArgs e)
    {
        new System.Threading.Thread(new System.Threading.ThreadStart(this.RequestConfigData)).Start();
    }

    /// <summary>
    /// Closes the progress dialog if one is open and drops the reference, so later calls do
    /// nothing.
    /// </summary>
    private void CloseSplash()
    {
        if (this.splashForm != null)
        {
            this.splashForm.Close();
        }
        this.splashForm = null;
    }

    /// <summary>
    /// Queries the settings of devices[index] with one of two five-frame command sets, each frame
    /// passed through FrameWithChecksum. Port 0 uses the first set and Port 1 the second. For any
    /// other Port nothing is sent, and ShowInverterSettings receives an empty list together with
    /// the port number.
    /// </summary>
    private void PollInverter(int index)
    {
        System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
        list.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF000000A1000100"));
        list.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF000000A2000100"));
        list.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF000000A3000000"));
        list.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF000000A4000100"));
        list.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("0001000000A0000105"));
        System.Collections.Generic.List<byte[]> list2 = new System.Collections.Generic.List<byte[]>();
        list2.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF0100019A01"));
        list2.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF0100019A02"));
        list2.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF0100019A03"));
        list2.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("FFFF0100019A04"));
        list2.Add(DeviceProtocol.DeviceDataHelpers.FrameWithChecksum("00010100019A05"));
        System.Collections.Generic.List<string> list3 = new System.Collections.Generic.List<string>();
        if (this.devices[index].Port == 0)
        {
            list3 = this.SendToDevice(this.devices[index], list);
        }
        else if (this.devices[index].Port == 1)
        {
            list3 = this.SendToDevice(this.devices[index], list2);
        }
        // Invoke blocks until ShowInverterSettings finishes on the UI thread. It throws if the form's
        // handle has already been destroyed.
        base.Invoke(new MainForm.ResponseReceivedHandler(this.ShowInverterSettings), new object[]
        {
            list3,
            this.devices[index].Port
        });
    }

    /// <summary>
    /// Passes the fifteen values in groups of three to ResetRange on fixed detail rows. Values 1–3
    /// go to row 3 and values 4–6 to row 2, so the order is swapped. Values 7–9 go to row 4, 10–12
    /// to row 5 and 13–15 to row 7. Rows 0, 1, 6 and any beyond 7 are left unchanged.
    /// </summary>
    private void UpdatePanelValues(decimal value1, decimal value2, decimal value3, decimal value4, decimal value5, decimal value6, decimal value7, decimal value8, decimal value9, decimal value10, decimal value11, decimal value12, decimal value13, decimal value14, decimal value15)
    {
        this.detailRows[2].ResetRange(value4, value5, value6);
        this.detailRows[3].ResetRange(value1, value2, value3);
        this.detailRows[4].ResetRange(value7, value8, value9);
        this.detailRows[5].ResetRange(value10, value11, value12);
        this.detailRows[7].ResetRange(value13, value14, value15);
    }

    private void LoadHistory(int mode)
    {
        System.Collections.Generic.List<Catalog.Item> list = new System.Collections.Generic.List<Catalog.Item>();
        System.Collections.Generic.List<App.Labels.LabelItem> list2 = new System.Collections.Generic.List<App.Labels.LabelItem>();
        // Seven legend entries, one for each query column. The first entry, for the date, lines up
        // with the zero value in each item.
        list2.Add(new App.Labels.LabelItem("Date", "", "DateTime", AppSettings.go));
        list2.Add(new App.Labels.LabelItem("Min Inverter kW", "", "DateTime", AppSettings.gq));
        list2.Add(new App.Labels.LabelItem("Max Inverter kW", "", "DateTime", AppSettings.gr));
        list2.Add(new App.Labels.LabelItem("Total Inverter kW", "", "DateTime", AppSettings.gs));
        list2.Add(new App.Labels.LabelItem("Inverter kWh", "", "DateTime", AppSettings.gs));
        list2.Add(new App.Labels.LabelItem("Inverter Cost €", "", "DateTime", AppSettings.gt));
        list2.Add(new App.Labels.LabelItem("Sold kWh", "", "DateTime", AppSettings.gt));
        try
        {
            // Failures while building the connection or command go to the outer catch, which also
            // adds an all-zero row.
            System.Data.SQLite.SQLiteConnection sqliteConnection = new System.Data.SQLite.SQLiteConnection(AppSettings.HistoryConnectionString());
            System.Data.SQLite.SQLiteCommand sqliteCommand = null;
            System.Data.SQLite.SQLiteDataReader sqliteDataReader = null;
            if (mode == 0)
            {
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select InverterDate as Date, min (min_0+min_1+min_2+min_3) as Min_Power, max(max_0+max_1+max_2+max_3) as Max_Power, sum(prod_0+prod_1+prod_2+prod_3) as Power, sum(kWh_0+kWh_1+kWh_2+kWh_3) as Kwh, sum(cost_0+cost_1+cost_2+cost_3) as cost, Sellvolume from InvData  where InverterDate >= date('now', 'start of month') and InverterDate <= date('now') group by InverterDate order by InverterDate", sqliteConnection);
            }
            else if (mode == 1)
            {
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select 'All Data' as Date, min (min_0+min_1+min_2+min_3) as Min_Power, max(max_0+max_1+max_2+max_3) as Max_Power, sum(prod_0+prod_1+prod_2+prod_3) as Power, sum(kWh_0+kWh_1+kWh_2+kWh_3) as Kwh, sum(cost_0+cost_1+cost_2+cost_3) as cost, Sellvolume from InvData", sqliteConnection);
            }
            else if (mode == 2)
            {
                // The range date('now', '-6 days') to date('now') is inclusive at both ends, which
                // covers seven calendar days.
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select InverterDate as Date, min (min_0) as Min_Power_Line_A, max(max_0) as Max_Power_Line_A, sum(prod_0) as Power_Line_A, sum(kWh_0) as Kwh_Line_A, sum(cost_0) as Cost_Line_A, Sellvolume from InvData  where InverterDate >= date('now', '-6 days') and InverterDate <= date('now') group by InverterDate order by InverterDate", sqliteConnection);
            }
            else if (mode == 3)
            {
                // Without group by, this aggregate returns exactly one row even when today has no
                // data. Its NULL sums then make Convert.ToDecimal throw, and the catch adds the
                // zero row instead.
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select InverterDate as Date, min (min_0+min_1) as Min_Power_Line_A_B, max(max_0+max_1) as Max_Power_Line_A_B, sum(prod_0+prod_1) as Power_Line_A_B, sum(kWh_0+kWh_1) as Kwh_Line_A_B, sum(cost_0+cost_1) as Cost_Line_A_B, Sellvolume from InvData  where InverterDate = date('now')", sqliteConnection);
            }
            else if (mode == 4)
            {
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select strftime('%Y',InverterDate) as Date, min (min_0+min_1+min_2+min_3) as Min_Power, max(max_0+max_1+max_2+max_3) as Max_Power, sum(prod_0+prod_1+prod_2+prod_3) as Power, sum(kWh_0+kWh_1+kWh_2+kWh_3) as Kwh, sum(cost_0+cost_1+cost_2+cost_3) as cost, sellvolume from InvData group by strftime('%Y',InverterDate) order by strftime('%Y',[InverterDate])", sqliteConnection);
            }
            else if (mode == 5)
            {
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select strftime('%Y-%m',InverterDate) as Date, min (min_0+min_1+min_2+min_3) as Min_Power, max(max_0+max_1+max_2+max_3) as Max_Power, sum(prod_0+prod_1+prod_2+prod_3) as Power, sum(kWh_0+kWh_1+kWh_2+kWh_3) as Kwh, sum(cost_0+cost_1+cost_2+cost_3) as cost, Sellvolume from InvData group by strftime('%Y-%m',InverterDate) order by strftime('%Y-%m',InverterDate)", sqliteConnection);
            }
            else if (mode == 6)
            {
                // The year bounds are built as text: the current year followed by "-01-01" and
                // "-12-31". They are compared with InverterDate as strings.
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select strftime('%Y-%m',InverterDate) as Date, min (min_0) as Min_Power_Line_A, max(max_0) as Max_Power_Line_A, sum(prod_0) as Power_Line_A, sum(kWh_0) as Kwh_Line_A, sum(cost_0) as Cost_Line_A, Sellvolume from InvData where InverterDate >= strftime('%Y','now') || '-01-01' and InverterDate <= strftime('%Y','now') || '-12-31' group by strftime('%Y-%m',InverterDate) order by strftime('%Y-%m',InverterDate)", sqliteConnection);
            }
            else if (mode == 7)
            {
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select strftime('%Y-%m',InverterDate) as Date, min (min_0+min_1) as Min_Power_Line_A_B, max(max_0+max_1) as Max_Power_Line_A_B, sum(prod_0+prod_1) as Power_Line_A_B, sum(kWh_0+kWh_1) as Kwh_Line_A_B, sum(cost_0+cost_1) as Cost_Line_A_B, Sellvolume from InvData  where InverterDate >= strftime('%Y','now') || '-01-01' and InverterDate <= strftime('%Y','now') || '-12-31' group by strftime('%Y-%m',InverterDate) order by strftime('%Y-%m',InverterDate)", sqliteConnection);
            }
            else if (mode == 8)
            {
                sqliteCommand = new System.Data.SQLite.SQLiteCommand("select strftime('%Y',InverterDate) as Date, min (min_0) as Min_Power_Line_A, max(max_0) as Max_Power_Line_A, sum(prod_0) as Power_Line_A, sum(kWh_0) as Kwh_Line_A, sum(cost_0) as Cost_Line_A, Sellvolume from InvData group by strftime('%Y',InverterDate) order by strftime('%Y',[InverterDate])", sqliteConnection);
            }
            try
            {
                this.Log("Get Data");
                sqliteConnection.Open();
                sqliteDataReader = sqliteCommand.ExecuteReader();
                // Every query returns seven columns (0–6): the date and six values. The legend
                // above starts with the date, so value i is column i and the first value, under
                // the date's legend entry, stays zero, as in the zero row below.
                while (sqliteDataReader.Read())
                {
                    Catalog.Item item = new Catalog.Item(this.FormatDate(DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(sqliteDataReader[0])), decimal.Zero, System.Convert.ToDecimal(sqliteDataReader[1]), System.Convert.ToDecimal(sqliteDataReader[2]), System.Convert.ToDecimal(sqliteDataReader[3]), System.Convert.ToDecimal(sqliteDataReader[4]), System.Convert.ToDecimal(sqliteDataReader[5]), System.Convert.ToDecimal(sqliteDataReader[6]));
                    list.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                this.Log("Get Data:" + ex.Message);
                // If a read fails after some rows were added, the zero row is appended after them,
                // not in their place.
                list.Add(new Catalog.Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
            }
            finally
            {
                if (sqliteDataReader != null)
                {
                    sqliteDataReader.Close();
                }
                if (sqliteConnection != null)
                {
                    sqliteConnection.Close();
                }
            }
        }
        catch (System.Exception)
        {
            list.Add(new Catalog.Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
        }
        // Chooses SetData's third argument by mode. Modes 0 and 5 give 1; modes 1, 2, 6 and 7 give
        // -2; modes 3 and 8 give -1. Mode 4 and any other mode give 0.
        int num = 0;
        if (mode == 0 || mode == 5)
        {
            num = 1;
        }
        else if (mode == 1 || mode == 6)
        {
            num = -2;
        }
        else if (mode == 2 || mode == 7)
        {
            num = -2;
        }
        else if (mode == 3 || mode == 8)
        {
            num = -1;
        }
        else if (mode == 4)
        {
            num = 0;
        }
        this.chartPanel.SetData(list2, list, num, 0);
    }

    /// <summary>
    /// Uploads the whole text of logBuilder as a new file to a fixed FTP folder. The file name is
    /// made from the current time as month, day, year, hours, minutes and seconds. A failure while
    /// writing logs "not reachable". A failure earlier, in creating the request or opening its
    /// stream, logs "login error". In both cases ShowSendLogButton then runs on the UI thread.
    /// </summary>
    private void UploadLog()
    {
        try
        {
            this.WriteLog("Send log to FTP", true);
            string fileName = "log_" + System.DateTime.Now.ToString("MMddyyyyHHmmss") + "_sib";
            fileName = fileName.Replace(":", "").Replace(".", "");
            System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create("ftp://ftp.vendor.example/public/sib_test/" + fileName);
            ftpWebRequest.Method = "STOR";
            ftpWebRequest.Credentials = new System.Net.NetworkCredential("<ftp-login>", "<ftp-login>");
            System.IO.Stream requestStream = ftpWebRequest.GetRequestStream();
            try
            {
                // Encoding.Unicode.GetBytes gives UTF-16 little-endian bytes without a byte-order
                // mark, so the stored file has none.
                byte[] bytes = System.Text.Encoding.Unicode.GetBytes(this.logBuilder.ToString());
                requestStream.Write(bytes, 0, bytes.Length);
                this.WriteLog("FTP file stored successfully.", true);
            }
            catch (System.Exception)
            {
                this.WriteLog("FTP Server not reachable.", true);
                base.Invoke(new RefreshHandler(this.ShowSendLogButton));
            }
            finally
            {
                // Closing the request stream ends the upload, even when the write failed.
                requestStream.Close();
            }
        }
        catch (System.Exception)
        {
            this.WriteLog("FTP login error.", true);
            base.Invoke(new RefreshHandler(this.ShowSendLogButton));
        }
    }

    /// <summary>
    /// Appends one row and sets the value and tag of its first cell, addressing the row as the last
    /// one in grid.Rows.
    /// </summary>
    private void AddGridRow(System.Windows.Forms.DataGridView grid, string text, string tag)
    {
        grid.Rows.Add(1);
        grid.Rows[grid.Rows.Count - 1].Cells[0].Value = text;
        grid.Rows[grid.Rows.Count - 1].Cells[0].Tag = tag;
    }

    /// <summary>
    /// Sends one command through ExchangeWithPort and returns the first reply. If the returned list
    /// is empty, indexing it throws ArgumentOutOfRangeException.
    /// </summary>
    private string SendCommand(string command, int port)
    {
        return this.ExchangeWithPort(new System.Collections.Generic.List<string>
        {
            command
        }, port)[0];
    }

    private void OnSendCommandClick(object sender, System.EventArgs e)
    {
        // The worker object carries the owner form, the command and the target inverter to
        // RunSendCommand, which runs on a new thread.
        MainForm.CommandWorker worker = new MainForm.CommandWorker();
        worker.Owner = this;
        // The event arguments must be a StatusChangedArgs, or the cast throws. When GetToAllDevices
        // is false, the command is aimed at the inverter chosen in inverterBox. Otherwise
        // selectedInverter stays -1.
        worker.command = ((Events.StatusChangedArgs)e).GetCommand();
        bool toAllDevices = ((Events.StatusChangedArgs)e).GetToAllDevices();
        worker.selectedInverter = -1;
        if (!toAllDevices)
        {
            worker.selectedInverter = ((Orders.OrderLine)this.inverterBox.SelectedItem).GetQuantity();
        }
        new System.Threading.Thread(new System.Threading.ThreadStart(worker.RunSendCommand)).Start();
    }

    /// <summary>
    /// Reads one byte at a time until the text ends with CR, LF or BEL, or reaches 250 characters.
    /// The terminator stays in the result, so bytes 'O', 'K', CR give "OK\r". Each byte maps
    /// straight to the char with the same code. A read timeout throws from ReadByte and discards
    /// the partial line.
    /// </summary>
    private string ReadLine(System.IO.Ports.SerialPort port)
    {
        string text = "";
        while (!text.EndsWith("\r") && !text.EndsWith("\n") && !text.EndsWith("\a") && text.Length < 250)
        {
            text += ((char)port.ReadByte()).ToString();
        }
        return text;
    }

    /// <summary>
    /// Connection manager, run on its own thread. It waits about 1 s, then loops about once a
    /// second. Each pass builds a device summary, polls every AppSettings.jd entry over HTTP
    /// according to its Code, hides entries not refreshed within two minutes and once per day
    /// checks the latest version. A stop request ends it quietly; any other exception logs the
    /// error and hands over to WaitAndRestartMonitorLoop.
    /// </summary>
    private void MonitorLoop()
    {
        this.isMonitorLoopRunning = true;
        // num holds the day of the year of the last version check. It starts at -1, which never
        // matches, so the first pass always checks.
        int num = -1;
        string str = "";
        try
        {
            // A failure to set up the session key is ignored, and the loop runs anyway.
            DeviceProtocol.DeviceDataHelpers.InitializeSessionKey();
        }
        catch (System.Exception)
        {
        }
        try
        {
            for (int num2 = 0; num2 < 10; num2++)
            {
                if (this.stopRequested)
                {
                    throw new System.Exception("Aborted");
                }
                System.Threading.Thread.Sleep(100);
            }
            this.Log("Start Connection manager");
            while (true)
            {
                str = "";
                // For the first three entries of DeviceSerials only, every device whose Category
                // equals that entry adds "Category;Tags;Aliases;Labels", and the pieces are joined
                // by commas. Two matches give "A;t1;a1;l1,B;t2;a2;l2". The string is sent with the
                // daily version check.
                for (int i = 0; i < AppSettings.DeviceSerials.Length; i++)
                {
                    if (i >= 3)
                    {
                        break;
                    }
                    for (int j = 0; j < this.devices.Count; j++)
                    {
                        if (this.devices[j].Category == AppSettings.DeviceSerials[i])
                        {
                            if (str != "")
                            {
                                str += ",";
                            }
                            str = str + this.devices[j].Category + ";" + this.devices[j].Tags + ";" + this.devices[j].Aliases + ";" + this.devices[j].Labels;
                        }
                    }
                }
                for (int k = 0; k < AppSettings.jd.Count; k++)
                {
                    Data.Models.StyleOption au = AppSettings.jd[k];
                    // Codes 1 and 2 read the body of <watt> from status.xml and need exactly two
                    // space-separated parts. Code 1 divides the first part by 3,600,000 and code 2
                    // divides the second by 1000. For "<watt>7200000 2500</watt>", code 1 gives
                    // Price 2 and code 2 gives Price 2.5.
                    if (au.Code == 1 || au.Code == 2)
                    {
                        try
                        {
                            System.Net.WebRequest webRequest = System.Net.WebRequest.Create("http://" + au.Title + "/status.xml");
                            webRequest.Timeout = 500;
                            // Each request waits at most 500 ms. Timeouts and other errors go to
                            // the catch below, and the entry keeps its old values.
                            string xml; using (System.Net.WebResponse response = webRequest.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            if (xml.Contains("<watt>") && xml.Contains("<pulse>"))
                            {
                                int num3 = xml.IndexOf("<watt>") + 6;
                                int num4 = xml.IndexOf("</watt>", num3);
                                if (num3 > 0 && num4 > num3)
                                {
                                    string[] array = xml.Substring(num3, num4 - num3).Split(new char[]
                                    {
                                        ' '
                                    });
                                    if (array.Length == 2)
                                    {
                                        if (au.Code == 1)
                                        {
                                            au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array[0]) / 3600000m;
                                        }
                                        else
                                        {
                                            au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array[1]) / 1000m;
                                        }
                                        // IsVisible and Weight are set only after a successful
                                        // parse. Weight holds the elapsedTimer milliseconds that
                                        // the staleness check below compares.
                                        au.IsVisible = true;
                                        au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            this.Log("RealAktual Error:" + ex.Message);
                        }
                    }
                    else if (au.Code == 3)
                    {
                        try
                        {
                            // Code 3 needs both <watt> and <cwatt> in index.htm, and takes the
                            // first part of <watt> divided by 1000.
                            System.Net.WebRequest webRequest2 = System.Net.WebRequest.Create("http://" + au.Title + "/index.htm");
                            webRequest2.Timeout = 500;
                            string xml; using (System.Net.WebResponse response = webRequest2.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            if (xml.Contains("<watt>") && xml.Contains("<cwatt>"))
                            {
                                int num5 = xml.IndexOf("<watt>") + 6;
                                int num6 = xml.IndexOf("</watt>", num5);
                                if (num5 > 0 && num6 > num5)
                                {
                                    string[] array2 = xml.Substring(num5, num6 - num5).Split(new char[]
                                    {
                                        ' '
                                    });
                                    if (array2.Length == 2)
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array2[0]) / 1000m;
                                        au.IsVisible = true;
                                        au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex2)
                        {
                            this.Log("Mbed Error:" + ex2.Message);
                        }
                    }
                    else if (au.Code == 4)
                    {
                        try
                        {
                            // Code 4 uses the same tag test but takes the second part of <watt>
                            // divided by 60. "<watt>100 120</watt>" gives Price 2.
                            System.Net.WebRequest webRequest3 = System.Net.WebRequest.Create("http://" + au.Title + "/cm?cmnd=Status+8");
                            webRequest3.Timeout = 500;
                            string xml; using (System.Net.WebResponse response = webRequest3.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            if (xml.Contains("<watt>") && xml.Contains("<cwatt>"))
                            {
                                int num7 = xml.IndexOf("<watt>") + 6;
                                int num8 = xml.IndexOf("</watt>", num7);
                                if (num7 > 0 && num8 > num7)
                                {
                                    string[] array3 = xml.Substring(num7, num8 - num7).Split(new char[]
                                    {
                                        ' '
                                    });
                                    if (array3.Length == 2)
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array3[1]) / 60m;
                                        au.IsVisible = true;
                                        au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex3)
                        {
                            this.Log("Mbed Error:" + ex3.Message);
                        }
                    }
                    else if (au.Code == 11 || au.Code == 12 || au.Code == 13)
                    {
                        try
                        {
                            // Codes 11, 12 and 13 accept a body that contains "Evac". All braces
                            // are stripped, the text is split on commas and then on colons, and
                            // keys are matched with their quotes. For
                            // {"Evac_W":350,"Hpump_W":1200}, code 12 gets Price 1200. IsVisible
                            // and Weight are set for every field, matched or not, so any reply
                            // containing "Evac" counts as fresh.
                            System.Net.WebRequest webRequest4 = System.Net.WebRequest.Create("http://" + au.Title + "/inc/ping.php");
                            webRequest4.Timeout = 1000;
                            string xml; using (System.Net.WebResponse response = webRequest4.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            if (xml.Contains("Evac"))
                            {
                                string[] array4 = xml.Replace("{", "").Replace("}", "").Split(new char[]
                                {
                                    ','
                                });
                                for (int l = 0; l < array4.Length; l++)
                                {
                                    string text = array4[l];
                                    string[] array5 = text.Split(new char[]
                                    {
                                        ':'
                                    });
                                    if (au.Code == 11 && array5[0] == "\"Evac_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array5[1]);
                                    }
                                    else if (au.Code == 12 && array5[0] == "\"Hpump_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array5[1]);
                                    }
                                    else if (au.Code == 13 && array5[0] == "\"Sauna_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array5[1]);
                                    }
                                    au.IsVisible = true;
                                    au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                                }
                            }
                        }
                        catch (System.Exception ex4)
                        {
                            this.Log("RaspberryPi Error:" + ex4.Message);
                        }
                    }
                    else if (au.Code == 15 || au.Code == 16 || au.Code == 17)
                    {
                        try
                        {
                            // Same parsing and key choice as codes 11–13, for codes 15–17, from a
                            // different path.
                            System.Net.WebRequest webRequest5 = System.Net.WebRequest.Create("http://" + au.Title + "/inc/ping-imatra.php");
                            webRequest5.Timeout = 1000;
                            string xml; using (System.Net.WebResponse response = webRequest5.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            if (xml.Contains("Evac"))
                            {
                                string[] array6 = xml.Replace("{", "").Replace("}", "").Split(new char[]
                                {
                                    ','
                                });
                                for (int m = 0; m < array6.Length; m++)
                                {
                                    string text2 = array6[m];
                                    string[] array7 = text2.Split(new char[]
                                    {
                                        ':'
                                    });
                                    if (au.Code == 15 && array7[0] == "\"Evac_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array7[1]);
                                    }
                                    else if (au.Code == 16 && array7[0] == "\"Hpump_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array7[1]);
                                    }
                                    else if (au.Code == 17 && array7[0] == "\"Sauna_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array7[1]);
                                    }
                                    au.IsVisible = true;
                                    au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                                }
                            }
                        }
                        catch (System.Exception ex5)
                        {
                            this.Log("RaspberryPi Error:" + ex5.Message);
                        }
                    }
                    else if (au.Code == 18 || au.Code == 19 || au.Code == 20)
                    {
                        try
                        {
                            // Same parsing and key choice again, for codes 18–20.
                            System.Net.WebRequest webRequest6 = System.Net.WebRequest.Create("http://" + au.Title + "/inc/status/KamminIM.json");
                            webRequest6.Timeout = 1000;
                            string xml; using (System.Net.WebResponse response = webRequest6.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            if (xml.Contains("Evac"))
                            {
                                string[] array8 = xml.Replace("{", "").Replace("}", "").Split(new char[]
                                {
                                    ','
                                });
                                for (int n = 0; n < array8.Length; n++)
                                {
                                    string text3 = array8[n];
                                    string[] array9 = text3.Split(new char[]
                                    {
                                        ':'
                                    });
                                    if (au.Code == 18 && array9[0] == "\"Evac_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array9[1]);
                                    }
                                    else if (au.Code == 19 && array9[0] == "\"Hpump_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array9[1]);
                                    }
                                    else if (au.Code == 20 && array9[0] == "\"Sauna_W\"")
                                    {
                                        au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array9[1]);
                                    }
                                    au.IsVisible = true;
                                    au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                                }
                            }
                        }
                        catch (System.Exception ex6)
                        {
                            this.Log("RaspberryPi Error:" + ex6.Message);
                        }
                    }
                    else if (au.Code == 21 || au.Code == 22)
                    {
                        try
                        {
                            // Codes 21 and 22 have no "Evac" test and split the body on commas
                            // only. Code 21 takes the third colon-separated part of the field
                            // starting "mppload", so "mppload:x:75" gives 75. Code 22 takes the
                            // second part of "pp01Power", so "pp01Power:450" gives 450. Any
                            // successful response refreshes IsVisible and Weight, even when no
                            // field matches.
                            System.Net.WebRequest webRequest7 = System.Net.WebRequest.Create("http://" + au.Title + "/inc/mpp-get.php");
                            webRequest7.Timeout = 1000;
                            string xml; using (System.Net.WebResponse response = webRequest7.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                            string[] array10 = xml.Split(new char[]
                            {
                                ','
                            });
                            for (int num9 = 0; num9 < array10.Length; num9++)
                            {
                                string text4 = array10[num9];
                                if (au.Code == 21 && text4.StartsWith("mppload"))
                                {
                                    string[] array11 = text4.Split(new char[]
                                    {
                                        ':'
                                    });
                                    au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array11[2]);
                                }
                                else if (au.Code == 22 && text4.StartsWith("pp01Power"))
                                {
                                    string[] array12 = text4.Split(new char[]
                                    {
                                        ':'
                                    });
                                    au.Price = DeviceProtocol.DeviceDataHelpers.ParseDecimal(array12[1]);
                                }
                                au.IsVisible = true;
                                au.Weight = this.elapsedTimer.ElapsedMilliseconds;
                            }
                        }
                        catch (System.Exception ex7)
                        {
                            this.Log("RaspberryPi Error:" + ex7.Message);
                        }
                    }
                }
                // Collects the titles of visible entries not refreshed in the last 120,000 ms,
                // hides those entries and lists each title once. Weight 10,000 at elapsed 140,001
                // is stale, because 10,000 < 20,001.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                for (int num10 = 0; num10 < AppSettings.jd.Count; num10++)
                {
                    Data.Models.StyleOption au2 = AppSettings.jd[num10];
                    if (au2.Weight < this.elapsedTimer.ElapsedMilliseconds - 120000L && au2.IsVisible)
                    {
                        au2.IsVisible = false;
                        bool flag = false;
                        foreach (string text5 in list)
                        {
                            if (text5 == au2.Title)
                            {
                                flag = true;
                            }
                        }
                        if (!flag)
                        {
                            list.Add(au2.Title);
                        }
                    }
                }
                if (list.Count > 0)
                {
                    // Each lost title goes on its own line and ends with a period. When nothing is
                    // stale, offlineMessage keeps its previous value.
                    string text6 = "";
                    foreach (string text7 in list)
                    {
                        text6 = text6 + "\r\n" + text7 + ".";
                    }
                    this.offlineMessage = "Connection lost to " + text6;
                }
                // Runs once per calendar day, on the first pass after the day of the year changes.
                if (System.DateTime.Now.DayOfYear != num)
                {
                    num = System.DateTime.Now.DayOfYear;
                    string text8 = "http://www.vendor.example/simple/login-version.php?id=<app-id>";
                    // The query carries the version (ft followed by fu), the device summary,
                    // batchSize and channel 0's formatted Metric26.
                    text8 = text8 + "&v=" + AppSettings.ft + AppSettings.fu + "&l=" + str + "&ping=" + this.batchSize.ToString() + "," + this.FormatCurrency(this.channels[0].Metric26);
                    try
                    {
                        System.Net.WebRequest webRequest8 = System.Net.WebRequest.Create(text8);
                        webRequest8.Timeout = 5000;
                        string xml; using (System.Net.WebResponse response = webRequest8.GetResponse()) xml = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
                        if (xml.Contains("latestversion="))
                        {
                            // The offset 15 is the length of the text latestversion=" and the
                            // value runs up to the next quote and semicolon. A reply containing
                            // latestversion="23.4"; gives "23.4".
                            int num11 = xml.IndexOf("latestversion=\"") + 15;
                            int num12 = xml.IndexOf("\";", num11);
                            this.latestVersion = xml.Substring(num11, num12 - num11);
                            // The check passes when ft starts with the server's value. With ft
                            // "23.4", a server value of "23" or "23.4" matches, and "24.0" does
                            // not.
                            if (!AppSettings.ft.StartsWith(this.latestVersion))
                            {
                                this.lastError = "Upload rev.";
                                this.WriteLog("You are using too old version. Upload the latest version and restart the program.", true);
                                // When the server reports a newer version, the status and log are
                                // set and the help tab offers the download, but polling continues.
                                this.isUpdateAvailable = true;
                                this.Invoke(new RefreshHandler(ShowUpdateOffer));
                            }
                        }
                    }
                    catch (System.Exception ex8)
                    {
                        this.Log("Login version error:" + ex8.Message);
                    }
                }
                // Sleeps for about 1 s in 100 ms steps, so a stop request is noticed within about
                // 100 ms.
                for (int num13 = 0; num13 < 10; num13++)
                {
                    if (this.stopRequested)
                    {
                        throw new System.Exception("Aborted");
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
        }
        catch (System.Exception ex9)
        {
            // Only errors other than a stop request mark the app as not connected and start the
            // WaitAndRestartMonitorLoop thread.
            if (!ex9.Message.StartsWith("Aborted"))
            {
                this.lastError = "Not connected";
                this.WriteLog("Error in reading:" + ex9.Message, true);
                new System.Threading.Thread(new System.Threading.ThreadStart(this.WaitAndRestartMonitorLoop)).Start();
            }
        }
        // Reached after both a stop and an error. isMonitorLoopRunning is cleared only after the
        // restart thread has been started.
        this.Log("Stop Connection manager");
        this.isMonitorLoopRunning = false;
    }

    private void OnIdleTick(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Builds a status line from an AlertRule. It shows two ais values and two ait values with two
    /// decimals, then seven flag characters from aiu[0..6], each "-" when zero and a fixed letter
    /// otherwise. A vertical tab separates the flags from the values, and a form feed separates
    /// them from a label for aiv 0–5 ("[NONE]" for any other value). With ais {21.5, 40}, ait {3,
    /// 12.25}, all aiu zero and aiv 1, it reads "21.50 C•    40.00%  ΔT: 3.00 C•
    /// 12.25%\v-------\fEVU-2". Decimal separators follow the current culture.
    /// </summary>
    private string BuildStatusText(AlertRule rule)
    {
        return string.Concat(new string[]
        {
            rule.ais[0].ToString("0.00"),
            " C\u2022    ",
            rule.ais[1].ToString("0.00"),
            "%  \u0394T: ",
            rule.ait[0].ToString("0.00"),
            " C\u2022    ",
            rule.ait[1].ToString("0.00"),
            "%\v",
            (rule.aiu[0] == 0) ? "-" : "f",
            (rule.aiu[1] == 0) ? "-" : "L",
            (rule.aiu[2] == 0) ? "-" : "E",
            (rule.aiu[3] == 0) ? "-" : "L",
            (rule.aiu[4] == 0) ? "-" : "D",
            (rule.aiu[5] == 0) ? "-" : "U",
            (rule.aiu[6] == 0) ? "-" : "U",
            "\f",
            (rule.aiv == 0) ? "EVU-1" : ((rule.aiv == 1) ? "EVU-2" : ((rule.aiv == 2) ? "EVU-DTB1" : ((rule.aiv == 3) ? "EVU-DTB2" : ((rule.aiv == 4) ? "EVU-DTB3" : ((rule.aiv == 5) ? "EVU-DTB4" : "[NONE]")))))
        });
    }

    private void OnNoopClick(object sender, System.EventArgs e)
    {
    }
}
}
