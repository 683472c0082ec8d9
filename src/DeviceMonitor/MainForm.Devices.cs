using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Strings;
using DeviceProtocol;
using HidSharp;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One exchange with a unit, with the same contract as QueryDevice: a serial unit goes
        /// through QueryDevice; a USB HID unit (hidDevice set) gets each command's text as feature
        /// reports and answers in input reports, read and checked like a serial reply. A HID
        /// failure ends the exchange with the replies so far; a stop request throws "Aborted".
        /// </summary>
        private List<string> SendToDevice(Hardware.DeviceProfile device, List<byte[]> commands)
        {
            if (device.hidDevice == null)
                return QueryDevice(device, commands);
            if (stopRequested) throw new Exception("Aborted");
            List<string> replies = new List<string>();
            // One exchange per unit at a time, as in QueryDevice: after about 5 s of waiting a
            // single empty reply comes back.
            int wait = 100;
            while (device.IsConnected)
            {
                Thread.Sleep(50);
                if (--wait < 0)
                {
                    replies.Add("");
                    return replies;
                }
            }
            device.IsConnected = true;
            try
            {
                using (HidStream stream = device.hidDevice.Open())
                {
                    stream.ReadTimeout = 800;
                    foreach (byte[] command in commands)
                    {
                        // SendFeatureReports sends ASCII text and adds the line end itself, so a
                        // checksummed frame goes out as its text and a plain command without its
                        // line end.
                        string text = DeviceDataHelpers.ExtractChecksummedText(command);
                        if (text == "")
                            text = Encoding.ASCII.GetString(command).TrimEnd('\r');
                        string reply = "";
                        // As in QueryDevice: up to three tries until a reply is non-empty, every
                        // try adds its reply, and the third keeps the raw text.
                        for (int attempt = 0; reply == "" && attempt < 3; attempt++)
                        {
                            SendFeatureReports(stream, text, device.hidDevice.GetMaxFeatureReportLength());
                            if (stopRequested) throw new Exception("Aborted");
                            byte[] line = ReadHidLine(stream, device.hidDevice.GetMaxInputReportLength());
                            reply = Encoding.ASCII.GetString(line, 0, line.Length - 1);
                            if (device.Port != 2 && !reply.StartsWith("ZIGBEE") && !reply.StartsWith("JEEBEE") && attempt < 2)
                                reply = DeviceDataHelpers.ExtractChecksummedText(line);
                            replies.Add(reply);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log("HID exception: " + ex.Message);
                if (stopRequested) throw new Exception("Aborted");
            }
            finally
            {
                device.IsConnected = false;
            }
            return replies;
        }

        /// <summary>
        /// A report request (0 status, 1 configuration, 2 power) from a button or the page server
        /// shows that report in the records grid, on the window's thread.
        /// </summary>
        private void SendReport(int kind, int source, string name, string value)
        {
            Log("Report " + kind + " requested by " + source);
            Invoke(new RefreshHandler(() => LoadReportRecords(kind)));
        }

        /// <summary>
        /// Console command: a unit (index below 100) gets the command as a checksummed frame; the
        /// board ports (101, 102 on the first channel, 103, 104 on the second) get it as a line.
        /// The replies are shown in outputBox.
        /// </summary>
        private void ProcessCommandResponse(int target, string command)
        {
            List<string> replies;
            if (target < 100)
                replies = SendToDevice(devices[target], new List<byte[]> { DeviceDataHelpers.FrameWithChecksum(command) });
            else
                replies = ExchangeWithPort(new List<string> { command }, target < 103 ? 0 : 1);
            Invoke(new RefreshHandler(() => outputBox.Text = string.Join(Environment.NewLine, replies)));
        }

        private void OnActionClick(object sender, EventArgs e)
        {
            if (rawPortCombo.SelectedItem == null)
                return;
            TargetCommandWorker worker = new TargetCommandWorker();
            worker.Owner = this;
            worker.target = ((Orders.OrderLine)rawPortCombo.SelectedItem).GetQuantity();
            worker.command = commandInput.Text;
            new Thread(new ThreadStart(worker.RunTargetCommand)).Start();
        }

        /// <summary>
        /// Choosing an inverter empties the settings table and reads that inverter's settings on
        /// a worker thread (PollInverter); ShowInverterSettings lays out the new rows and enables the
        /// box again.
        /// </summary>
        private void OnInverterSelected(object sender, EventArgs e)
        {
            if (inverterBox.SelectedItem == null)
                return;
            inverterBox.Enabled = false;
            settingRows.Clear();
            configLayout.Controls.Clear();
            InverterPollContext context = new InverterPollContext();
            context.Owner = this;
            context.index = ((Orders.OrderLine)inverterBox.SelectedItem).GetQuantity();
            new Thread(new ThreadStart(context.RunPollInverter)).Start();
        }

        /// <summary>
        /// Adds one settings row: name, description, the choices with the current one selected,
        /// and a send button. Sending passes command plus the chosen position, two digits, to
        /// OnSendCommandClick for the inverter chosen in inverterBox.
        /// </summary>
        private void AddChoiceRowByIndex(string name, string description, string[] options, int index, string command)
        {
            AddChoiceRow(name, description, options, index, command, true);
        }

        /// <summary>
        /// Adds one settings row whose current value is given as text: the choice equal to value
        /// is selected, and sending passes command plus the chosen text.
        /// </summary>
        private void AddChoiceRowByValue(string name, string description, string[] options, string value, string command)
        {
            AddChoiceRow(name, description, options, Array.IndexOf(options, value), command, false);
        }

        private void AddChoiceRow(string name, string description, string[] options, int index, string command, bool byPosition)
        {
            Ui.Panels.ChoicePanel row = new Ui.Panels.ChoicePanel();
            row.NameLabel = new Label { Text = name, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            row.DescriptionLabel = new Label { Text = description, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            row.ChoiceBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            row.ChoiceBox.Items.AddRange(options);
            if (index >= 0 && index < options.Length)
                row.ChoiceBox.SelectedIndex = index;
            row.SendButton = new Button { Text = ">", Tag = command };
            row.SendButton.Click += (sender, e) =>
            {
                if (row.ChoiceBox.SelectedIndex < 0) return;
                string choice = byPosition ? row.ChoiceBox.SelectedIndex.ToString("00") : row.ChoiceBox.SelectedItem.ToString();
                OnSendCommandClick(sender, new Events.StatusChangedArgs(command + choice, false));
            };
            settingRows.Add(row);
        }
    }
}
