/*
 * Refreshes the form's status display on each timer tick. It moves buffered log text into the text
 * box and appends it to a file. It sets the colour of each status label (scanning, measurement,
 * upload, statistics, database sync) from flags and last-time strings kept on the form. It fills
 * grid columns once and repaints the chart when flagged. A second method pushes translated text,
 * tooltips and fonts onto controls, tab names and column headers, keyed by each control's Tag, and
 * a helper splits a code into two-character groups.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Management;
using App.Charts;
using App.Strings;
using Hardware;
using Localization;
using Utilities;
using Configuration;
namespace DeviceMonitor
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Odświeża stan okna i pasek statusu
		/// </summary>
		/// <param name="sender">Nadawca</param>
		/// <param name="args">Argumenty zdarzenia</param>
		private void OnRefreshTick(object sender, EventArgs args)
		{
			// When ResourceStrings.IsSet(316) is true, the tick returns at once and every label,
			// grid and chart stays as it was.
			if (ResourceStrings.IsSet(316))
				return;

			// The log is written only while isLogShown is false, and the flag is set before
			// the write. Once it is set, this whole block is skipped on later ticks until
			// something else clears it. Workers append to these buffers under the same lock
			// (WriteLog), so they are read and replaced under it too.
			lock (logBuilder)
			if (!isLogShown)
			{
				logTextBox.Text = criticalLog.ToString();
				// Putting the caret at the end and scrolling to it keeps the newest lines of the
				// log visible.
				logTextBox.SelectionStart = logTextBox.Text.Length;
				logTextBox.ScrollToCaret();
				isLogShown = true;
				try
				{
					// The file name is AppSettings.fr, a fixed piece, the current time in a
					// looked-up format and a suffix, and it is opened for appending, so repeated
					// flushes under one name add to the same file.
					using (StreamWriter sw = new StreamWriter(AppSettings.fr + StringTable.Lookup(79872) + DateTime.Now.ToString(StringTable.Lookup(79882)) + StringTable.Lookup(79930), true))
						sw.Write(eventLog.ToString());
					// eventLog is replaced only after the write succeeds; if the write throws, the
					// empty catch keeps the text, and because isLogShown is already true it is not
					// written again on later ticks.
					eventLog = new System.Text.StringBuilder();
				}
				catch (Exception) { }
			}
			// Only devices with a Revision above zero are counted. An empty list or all-zero
			// revisions leaves activeDevices at 0, so the red status is shown.
			int activeDevices = 0;
			for (int i = 0; i < devices.Count; i++)
			{
				if (devices[i].Revision > 0) activeDevices++;
			}
			if (isUpdateAvailable)
			{
				scanStatusLabel.Text = StringTable.Lookup(79947);
				// While an update is available, the label swaps between red and light gray on each
				// tick, and the scan branch below is skipped.
				scanStatusLabel.ForeColor = scanStatusLabel.ForeColor == Color.Red ? Color.LightGray : Color.Red;
			}
			else
			{
				// Green needs at least one active device and isScanning, but the count shown is
				// devices.Count; with 3 devices of which 2 are active, it shows 3.
				if ((activeDevices > 0) && isScanning)
				{
					scanStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15872), StringTable.Lookup(79992)) +
									   ResourceStrings.bdu(11212) + devices.Count.ToString() + ResourceStrings.bdu(15876);
					scanStatusLabel.ForeColor = Color.DarkGreen;
					// The time label turns gray when the stored time has not changed since the
					// last tick and green when a new one arrived, and only then is the text
					// replaced; the measurement, upload, statistics and database blocks below
					// follow the same pattern.
					if (scanTimeLabel.Text == lastScanTime)
						scanTimeLabel.ForeColor = Color.DarkGray;
					else
						scanTimeLabel.ForeColor = Color.Green;
					scanTimeLabel.Text = lastScanTime;
				}
				else
				{
					scanStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15880), StringTable.Lookup(80039));
					scanStatusLabel.ForeColor = Color.Red;
					scanTimeLabel.ForeColor = Color.Red;
				}
			}
			if (!deviceColumnsFilled)
			{
				// The flag is set before the loop, so the columns are filled once, even if a
				// FillColumn call fails part way.
				deviceColumnsFilled = true;
				for (int i = 0; i < AppSettings.DeviceSerials.Length; i++)
				{
					// Serials of five characters or fewer hide their column. Column i + 1 is used,
					// so grid column 0 never holds a serial.
					if (AppSettings.DeviceSerials[i].Length > 5)
					{
						bool found = false;
						for (int j = 0; j < devices.Count; j++)
						{
							if (devices[j].Category == AppSettings.DeviceSerials[i])
							{
								// FillColumn runs once for each device whose Category matches, so
								// duplicate categories fill the same column more than once.
								FillColumn(i + 1, devices[j]);
								found = true;
							}
						}
						if (!found)
						{
							// A serial with no matching device still gets its column, filled from
							// a new, empty DeviceProfile.
							FillColumn(i + 1, new DeviceProfile());
						}
					}
					else
						pageGrid.Columns[i + 1].Visible = false;
				}
			}
			refreshTick++;
			// The counter starts at 0 and resets after passing 3, so readouts and channel columns
			// refresh on every fourth tick.
			if (refreshTick > 3)
			{
				refreshTick = 0;
				UpdateReadouts();
				RefillChannelColumns();
			}
			// A board counts as ready when its channel is enabled or its mode is 0; with
			// PrimaryBoardMode 0 and channel 0 disabled, the first board is still ready.
			bool firstReady = channelEnabled[0] || AppSettings.PrimaryBoardMode == 0;
			bool secondReady = channelEnabled[1] || AppSettings.SecondaryBoardMode == 0;
			if (firstReady & secondReady)
			{
				measurementStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15884), StringTable.Lookup(80043)) +
								   ResourceStrings.bdu(11212) + batchSize.ToString() + ResourceStrings.bdu(15876);
				measurementStatusLabel.ForeColor = Color.DarkGreen;
				if (measurementTimeLabel.Text == lastMeasurementTime)
					measurementTimeLabel.ForeColor = Color.DarkGray;
				else
					measurementTimeLabel.ForeColor = Color.Green;
				measurementTimeLabel.Text = lastMeasurementTime;
			}
			else
			{
				// Different texts are shown when only the first board is ready, only the second,
				// or neither.
				if (firstReady)
					measurementStatusLabel.Text = StringTable.Lookup(80047);
				else
					if (secondReady)
					measurementStatusLabel.Text = StringTable.Lookup(80067);
				else
					measurementStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15888), StringTable.Lookup(80078));
				measurementStatusLabel.ForeColor = Color.Red;
				measurementTimeLabel.ForeColor = Color.Red;
			}
			if (!channelColumnsFilled)
			{
				// Set before the loop, so the value columns are filled only on the first tick that
				// reaches here.
				channelColumnsFilled = true;
				for (int idx = 0; idx < channels.Length; idx++)
				{
					FillValueColumn(idx + 1, channels[idx]);
				}
			}
			if (isUploading)
			{
				uploadStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15892), StringTable.Lookup(80080));
				uploadStatusLabel.ForeColor = Color.DarkGreen;
				if (uploadTimeLabel.Text == lastUploadTime)
					uploadTimeLabel.ForeColor = Color.DarkGray;
				else
					uploadTimeLabel.ForeColor = Color.Green;
				uploadTimeLabel.Text = lastUploadTime;
			}
			else
			{
				uploadStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15896), StringTable.Lookup(80120));
				uploadStatusLabel.ForeColor = Color.Red;
				uploadTimeLabel.ForeColor = Color.Red;
			}
			if (isStatsLoopRunning)
			{
				statsStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15900), StringTable.Lookup(80137));
				statsStatusLabel.ForeColor = Color.DarkGreen;
				if (statsTimeLabel.Text == lastStatsTime)
					statsTimeLabel.ForeColor = Color.DarkGray;
				else
					statsTimeLabel.ForeColor = Color.Green;
				statsTimeLabel.Text = lastStatsTime;
			}
			else
			{
				statsStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15904), StringTable.Lookup(80163));
				statsStatusLabel.ForeColor = Color.Red;
				statsTimeLabel.ForeColor = Color.Red;
			}
			if (isDatabaseSyncRunning)
			{
				databaseStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15908), StringTable.Lookup(80200));
				databaseStatusLabel.ForeColor = Color.DarkGreen;
				if (databaseDetailLabel.Text == lastSyncTime)
					databaseDetailLabel.ForeColor = Color.DarkGray;
				else
					databaseDetailLabel.ForeColor = Color.Green;
				databaseDetailLabel.Text = lastSyncTime;
			}
			else
			{
				databaseStatusLabel.Text = Strings2.GetOrDefault(ResourceStrings.bdu(15912), StringTable.Lookup(80219));
				databaseStatusLabel.ForeColor = Color.Red;
				databaseDetailLabel.ForeColor = Color.Red;
			}
			if (liveChartChanged)
			{
				// The chart is repainted only when something has set liveChartChanged, and the
				// flag is cleared so it repaints once per change.
				liveChart.Invalidate();
				liveChartChanged = false;
			}
			if (mainTabs.SelectedTab.Tag.ToString() == StringTable.Lookup(80258))
				RefreshGridValues();
		}
		/// <summary>
		/// Pokazuje lub ukrywa wybór dat
		/// </summary>
		private void UpdateDatePickerVisibility(object sender, EventArgs args)
		{
			// Index -1, meaning nothing selected, is also below 5, so the pickers stay visible
			// then.
			fromDatePicker.Visible = reportTypeCombo.SelectedIndex < 5;
			toDatePicker.Visible = reportTypeCombo.SelectedIndex < 5;
		}
		/// <summary>
		/// Przekazuje tekst na kontrolki okna
		/// </summary>
		private void ApplyLocalizedText()
		{
			// When ResourceStrings.IsSet(320) is true, no text or fonts are applied.
			if (ResourceStrings.IsSet(320))
				return;

			Cursor.Current = Cursors.WaitCursor; // Podczas przekazywania tekstu myszka wygląda inaczej
			System.Collections.Generic.List<Control> l = GetAllControls(this, 1);
			l.AddRange(GetAllControls(readingsTab));
			l.AddRange(GetAllControls(configTab));
			l.AddRange(GetAllControls(historyTab));
			l.AddRange(GetAllControls(aboutTab));
			l.AddRange(GetAllControls(detailsTab));
			l.AddRange(GetAllControls(helpTab));
			l.AddRange(GetAllControls(exportTab));
			foreach (Control control in l)
			{
				if (control.Tag != null)
				{
					// The tooltip key is the Tag plus a fixed suffix. A null or empty lookup
					// leaves the control's current text or tooltip untouched.
					string text = Strings2.Lookup(control.Tag.ToString());
					string tip = Strings2.Lookup(control.Tag.ToString() + ResourceStrings.bdu(704));
					if (tip != null && tip != "")
						if (control is Button || control is CheckBox || control is ComboBox)
							hoverTips.SetToolTip(control, tip.Replace(ResourceStrings.bdu(11208), Environment.NewLine));
					// Only labels, buttons, check boxes and PriceSparkline controls take
					// translated text; other tagged controls keep theirs.
					if (text != null && text != "")
						if (control is Label)
							control.Text = text;
						else if (control is Button)
							control.Text = text;
						else if (control is CheckBox)
							control.Text = text;
						else if (control is PriceSparkline)
							((PriceSparkline)control).SetText(text);
				}
			}
			// Fonts are set in a second pass over the same list, whether or not a control has a
			// Tag.
			foreach (Control control in l)
			{
				if (control is Button)
					control.Font = AppSettings.gw;
				else
				if (control is CheckBox)
					control.Font = AppSettings.gw;
				else
				if (control is DataGridView)
				{
					DataGridView grid = (DataGridView)control;
					grid.SuspendLayout();
					foreach (DataGridViewColumn column in grid.Columns)
					{
						// The first grid column gets AppSettings.gu and the other columns get
						// AppSettings.gw.
						if (column.Index == 0)
							column.DefaultCellStyle.Font = AppSettings.gu;
						else
							column.DefaultCellStyle.Font = AppSettings.gw;
					}
					foreach (DataGridViewRow row in grid.Rows)
					{
						// A row's first cell is translated only when that cell has a Tag and the
						// lookup returns text.
						if (row.Cells.Count > 0 && row.Cells[0].Tag != null)
						{
							string rowText = Strings2.Lookup(row.Cells[0].Tag.ToString());
							if (rowText != null && rowText != "")
								row.Cells[0].Value = rowText;
						}
					}
					grid.ResumeLayout();
				}
				else
				if (control is ComboBox)
				{
					// W kilku listach nie ustawiamy wybranej czcionki
					ComboBox combo = (ComboBox)control;
					// Combo boxes whose Tag equals either of two keys, or starts with a third,
					// keep their own font.
					if (!((combo.Tag != null) && (combo.Tag.ToString() == ResourceStrings.bdu(600))) &&
						!((combo.Tag != null) && (combo.Tag.ToString() == ResourceStrings.bdu(13260))) &&
						!((combo.Tag != null) && (combo.Tag.ToString().StartsWith(ResourceStrings.bdu(12356)))))
						combo.Font = AppSettings.gw;
				}
				else
				if (control is Label)
				{
					// Only the label with the first looked-up name gets gw; every other label,
					// including the one matched next, gets gu.
					if (control.Name == StringTable.Lookup(78989))
						control.Font = AppSettings.gw;
					else
					if (control.Name == StringTable.Lookup(79013))
						control.Font = AppSettings.gu;
					else
						control.Font = AppSettings.gu;
				}
				else
				if (control is TextBox)
				{
					// Rozmiar i styl czcionki pola tekstowego pozostają bez zmian
					TextBox textBox = (TextBox)control;
					textBox.Font = new Font(AppSettings.gw.FontFamily, textBox.Font.Size, textBox.Font.Style);
				}
			}
			mainTabs.Font = AppSettings.gw;
			// Dopasowanie nazw zakładek
			System.Collections.Generic.List<TabPage> tabs = new System.Collections.Generic.List<TabPage>();
			tabs.Add(historyTab);
			tabs.Add(detailsTab);
			tabs.Add(configTab);
			tabs.Add(readingsTab);
			tabs.Add(aboutTab);
			tabs.Add(exportTab);
			tabs.Add(helpTab);
			// The lookup key is the 1-based position in this list plus a suffix, so historyTab
			// uses key "1" and helpTab uses key "7"; reordering the list changes which text each
			// tab gets.
			for (int index = 0; index < tabs.Count; index++)
			{
				TabPage tab = tabs[index];
				string tabText = Strings2.Lookup((index + 1).ToString() + ResourceStrings.bdu(15916));
				if (tabText != null && tabText != "")
					tab.Text = tabText;
			}
			// Nagłówki kolumn tabeli danych z tłumaczenia, jeśli są podane
			rulesGrid.Columns[1].HeaderText = Strings2.GetOrDefault(ResourceStrings.bdu(15920), rulesGrid.Columns[1].HeaderText);
			rulesGrid.Columns[2].HeaderText = Strings2.GetOrDefault(ResourceStrings.bdu(15924), rulesGrid.Columns[2].HeaderText);
			rulesGrid.Columns[3].HeaderText = Strings2.GetOrDefault(ResourceStrings.bdu(15928), rulesGrid.Columns[3].HeaderText);
			rulesGrid.Columns[4].HeaderText = Strings2.GetOrDefault(ResourceStrings.bdu(15932), rulesGrid.Columns[4].HeaderText);
			rulesGrid.Columns[5].HeaderText = Strings2.GetOrDefault(ResourceStrings.bdu(15936), rulesGrid.Columns[5].HeaderText);
			Cursor.Current = Cursors.Default; // Jak skończymy, to wróć na standardową myszkę
		}

		/// <summary>
		/// Takes up to the first six characters in pairs, joined by a separator: "ABCDEF" gives AB,
		/// CD and EF, while "ABCDE" gives only AB and CD, dropping the odd last character. A code
		/// shorter than two characters gives "".
		/// </summary>
		private string BuildGroupedCode(string code)
		{
			string result = "";
			if (code == null)
				return "";
			if (code.Length > 1)
				result = code.Substring(0, 2);
			if (code.Length > 3)
				result = result + ResourceStrings.bdu(10568) + code.Substring(2, 2);
			if (code.Length > 5)
				result = result + ResourceStrings.bdu(10568) + code.Substring(4, 2);
			return result;
		}
	}
}
