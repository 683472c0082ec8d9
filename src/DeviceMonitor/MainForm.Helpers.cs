using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Strings;
using DeviceProtocol;
using Configuration;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Writes a line to the day's event log and to the log that UploadLog sends. It is not
        /// shown in the window.
        /// </summary>
        private void Log(string text)
        {
            WriteLog(text, false);
        }

        /// <summary>
        /// Adds a time-stamped line to eventLog (written to the day's file on the next tick) and to
        /// logBuilder (sent by UploadLog). A shown line also goes to criticalLog and clears
        /// isLogShown, so the next tick puts it in logTextBox. Worker threads call this, so
        /// the three buffers are changed under one lock.
        /// </summary>
        private void WriteLog(string text, bool show)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine;
            lock (logBuilder)
            {
                eventLog.Append(line);
                logBuilder.Append(line);
                if (show)
                {
                    criticalLog.Append(line);
                    isLogShown = false;
                }
            }
        }

        /// <summary>
        /// Collects the controls under parent, depth levels down. GetAllControls(this, 1) gives
        /// only the form's own controls; the tabs are collected on their own.
        /// </summary>
        private List<Control> GetAllControls(Control parent, int depth = int.MaxValue)
        {
            List<Control> result = new List<Control>();
            foreach (Control control in parent.Controls)
            {
                result.Add(control);
                if (depth > 1)
                    result.AddRange(GetAllControls(control, depth - 1));
            }
            return result;
        }

        /// <summary>
        /// Lays out pageGrid: column 0 names the rows and one column follows per configured device
        /// (AppSettings.DeviceSerials), hidden until FillColumn fills it; the 29 rows are those FillColumn
        /// writes, named after the fields they show.
        /// </summary>
        private void PopulateGrids()
        {
            pageGrid.Columns.Clear();
            pageGrid.Rows.Clear();
            pageGrid.Columns.Add("name", "");
            for (int i = 0; i < AppSettings.DeviceSerials.Length; i++)
                pageGrid.Columns.Add("device" + (i + 1), AppSettings.DeviceSerials[i]);
            string[] rowNames = { "Mode", "Basis", "Base", "CalculateGridPower", "Tax", "Fee", "Total", "Cost", "Price", "Code", "Quantity", "Rate", "UnitPrice", "DischargeCurrent", "CalculateBatteryPower", "Discount", "Surcharge", "Multiplier", "Surplus", "Ceiling", "Credit", "Deficit", "Offset", "Minimum", "Maximum", "Note", "Title", "Category", "Labels" };
            foreach (string rowName in rowNames)
                AddGridRow(pageGrid, rowName, rowName);
        }

        /// <summary>
        /// While the readings tab is shown, the device and channel columns are filled again on the
        /// next tick instead of only once.
        /// </summary>
        private void RefreshGridValues()
        {
            deviceColumnsFilled = false;
            channelColumnsFilled = false;
        }

        /// <summary>
        /// Every fourth tick, with the readouts, the channel columns are filled again.
        /// </summary>
        private void RefillChannelColumns()
        {
            channelColumnsFilled = false;
        }

        /// <summary>
        /// Shows one battery channel in rawGrid: column 0 names the rows, column n is channel n,
        /// one row per measured value (Position, Metric01 to Metric35). Columns and rows are added
        /// the first time they are needed.
        /// </summary>
        private void FillValueColumn(int column, Racing.RaceEntry entry)
        {
            FieldInfo[] values = Array.FindAll(typeof(Racing.RaceEntry).GetFields(), field => field.Name == "Position" || field.Name.StartsWith("Metric"));
            while (rawGrid.Columns.Count <= column)
                rawGrid.Columns.Add("channel" + rawGrid.Columns.Count, rawGrid.Columns.Count == 0 ? "" : rawGrid.Columns.Count.ToString());
            foreach (FieldInfo value in values)
            {
                if (rawGrid.Rows.Count < values.Length)
                    AddGridRow(rawGrid, value.Name, value.Name);
            }
            for (int row = 0; row < values.Length; row++)
                rawGrid.Rows[row].Cells[column].Value = values[row].GetValue(entry);
        }

        /// <summary>
        /// The weight CalculateYield divides by: Metric02 of the channel at index, plus that of
        /// the channels at index+8, +16 and +24 that count (Position 1).
        /// </summary>
        private decimal GetTotal(int index)
        {
            decimal total = channels[index].Metric02;
            for (int group = 8; group <= 24; group += 8)
            {
                if (channels[index + group].Position == 1)
                    total += channels[index + group].Metric02;
            }
            return total;
        }

        /// <summary>
        /// Refreshes the window at once after a command reached a device on port 1.
        /// </summary>
        private void RefreshNow()
        {
            OnRefreshTick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Offers the log upload again after it failed; OnSendLogClick hid its button.
        /// </summary>
        private void ShowSendLogButton()
        {
            sendLogButton.Visible = true;
        }

        /// <summary>
        /// Waits about one second unless a stop is requested, then restarts MonitorLoop on a new
        /// thread unless it is still running.
        /// </summary>
        private void WaitAndRestartMonitorLoop()
        {
            for (int i = 0; i < 10; i++)
            {
                if (stopRequested) return;
                Thread.Sleep(100);
            }
            if (!isMonitorLoopRunning)
                new Thread(MonitorLoop).Start();
        }

        /// <summary>
        /// Waits about one second unless a stop is requested, then restarts ScanDevices on a new
        /// thread unless it is still running.
        /// </summary>
        private void WaitAndRestartScan()
        {
            for (int i = 0; i < 10; i++)
            {
                if (stopRequested) return;
                Thread.Sleep(100);
            }
            if (!isScanning)
                new Thread(ScanDevices).Start();
        }

        /// <summary>
        /// Reads today's inverter figures from the history database into dailyEnergy, dailyPeak
        /// and averageValue, which UploadLoop sends, and returns the day's lowest power.
        /// </summary>
        private decimal ReadDailyStats()
        {
            decimal lowest = 0;
            using (SQLiteConnection connection = new SQLiteConnection(AppSettings.HistoryConnectionString()))
            using (SQLiteCommand command = new SQLiteCommand("select sum(kWh_0+kWh_1+kWh_2+kWh_3), min(min_0+min_1+min_2+min_3), max(max_0+max_1+max_2+max_3), avg(prod_0+prod_1+prod_2+prod_3) from InvData where InverterDate = @day", connection))
            {
                command.Parameters.Add(CreateParameter("@day", DateTime.Now.ToString("yyyy-MM-dd"), DbType.String));
                connection.Open();
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        dailyEnergy = ToDecimal(reader[0]);
                        lowest = ToDecimal(reader[1]);
                        dailyPeak = ToDecimal(reader[2]);
                        averageValue = ToDecimal(reader[3]);
                    }
                }
            }
            return lowest;
        }

        /// <summary>
        /// Start-up pass: reads today's figures and starts the day's PV readout from them
        /// (UpdatePanelValues); the other readouts start from zero. A failure is logged.
        /// </summary>
        private void RefreshDailyStats()
        {
            try
            {
                decimal lowest = ReadDailyStats();
                Invoke(new EnergyTotalsHandler(UpdatePanelValues), 0m, 0m, 0m, 0m, 0m, 0m, dailyEnergy, lowest, dailyPeak, 0m, 0m, 0m, 0m, 0m, 0m);
            }
            catch (Exception ex)
            {
                Log("Daily stats: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the daily figures current: every minute it reads them again and stamps
        /// lastStatsTime. isStatsLoopRunning stays true while it runs; a stop request ends it.
        /// </summary>
        private void LogStatisticsLoop()
        {
            isStatsLoopRunning = true;
            while (!stopRequested)
            {
                for (int i = 0; i < 600 && !stopRequested; i++)
                    Thread.Sleep(100);
                if (stopRequested) break;
                try
                {
                    ReadDailyStats();
                    lastStatsTime = DateTime.Now.ToString("HH:mm:ss");
                }
                catch (Exception ex)
                {
                    Log("Daily stats: " + ex.Message);
                }
            }
            isStatsLoopRunning = false;
        }

        /// <summary>
        /// Keeps the raw reader running on the configured port: PollSerialPort returns when its
        /// device goes quiet or fails, and is started again five seconds later. isRawReaderRunning stays
        /// true while it runs; a stop request ends it.
        /// </summary>
        private void RunRawReader()
        {
            isRawReaderRunning = true;
            while (!stopRequested)
            {
                if (AppSettings.PortName != "")
                    PollSerialPort();
                for (int i = 0; i < 50 && !stopRequested; i++)
                    Thread.Sleep(100);
            }
            isRawReaderRunning = false;
        }

        /// <summary>
        /// The database worker: once an hour it copies the local daily records into the main
        /// database (SyncDailyRecords) and stamps lastSyncTime. isDatabaseSyncRunning stays true
        /// while it runs. A failure other than a stop is logged and WaitAndRestartDatabaseSync starts it
        /// again.
        /// </summary>
        private void RunDatabaseSync()
        {
            isDatabaseSyncRunning = true;
            try
            {
                while (true)
                {
                    SyncDailyRecords();
                    lastSyncTime = DateTime.Now.ToString("HH:mm:ss");
                    for (int i = 0; i < 36000; i++)
                    {
                        if (stopRequested) throw new Exception("Stopped");
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message != "Stopped")
                {
                    WriteLog("Database worker: " + ex.Message, true);
                    new Thread(WaitAndRestartDatabaseSync).Start();
                }
            }
            isDatabaseSyncRunning = false;
        }
    }
}
