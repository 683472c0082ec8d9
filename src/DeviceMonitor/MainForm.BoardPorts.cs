/*
 * Runs several MainForm tasks. It exchanges command lists with boards on two serial channels, with
 * a low-speed reset fallback when a board does not answer as expected. It loads up to 30 days of
 * SQLite records into the history chart, picks clamped readings across groups of channels, and
 * sends checksummed frames to devices. It also handles the close and update flow. Worker threads
 * share the stopRequested flag with the close handler: SaveStateOnClose sets it, and the port
 * exchange and other loops check it to end early. The channelMask and channelEnabled arrays hold
 * each serial channel's busy and usable state.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using App.Labels;
using App.Strings;
using Catalog;
using DeviceProtocol;
using Localization;
using Utilities;
using Configuration;
using Alerts;

namespace DeviceMonitor
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Sends each command in order on one channel and returns the replies in the same order. If
		/// the channel stays busy, the result is a single empty string. If the exchange fails
		/// partway, the result holds only the replies read before the failure. Channel 0 uses
		/// SerialPort1 and any other value uses SerialPort2. Log messages show the channel number
		/// plus one.
		/// </summary>
		private List<string> ExchangeWithPort(List<string> commands, int channel)
		{
			List<string> responses = new List<string>();
			SerialPort serialPort = null;
			// The flag is polled 100 times with 50 ms sleeps, so a caller gives up after about
			// five seconds of waiting for the channel.
			int retries = 100;
			Monitor.Enter(this.channelMask);
			while (this.channelMask[channel])
			{
				Monitor.Exit(this.channelMask);
				Thread.Sleep(50);
				retries--;
				if (retries < 0)
				{
					// The timeout result is one empty string, not an empty list, so callers can
					// read index 0 without a count check.
					responses.Add("");
					return responses;
				}
				Monitor.Enter(this.channelMask);
			}
			// The check and set run under the array's lock, so two exchanges cannot both take the
			// channel. The finally block always clears the flag, even when an exception is thrown
			// or rethrown.
			this.channelMask[channel] = true;
			Monitor.Exit(this.channelMask);
			try
			{
				// A stop requested before the port opens skips everything to the outer catch,
				// which rethrows; the finally block still releases the channel.
				if (this.stopRequested)
				{
					throw new Exception(StringTable.Lookup(136539));
				}
				try
				{
					Log(StringTable.Lookup(136588) + (channel + 1).ToString());
					if (channel == 0)
					{
						// The normal link runs at 115200 baud, 8 data bits, no parity, one stop
						// bit and no handshake. The fallback below reopens at this same setting.
						serialPort = new SerialPort(AppSettings.SerialPort1, 115200, Parity.None, 8, StopBits.One);
					}
					else
					{
						serialPort = new SerialPort(AppSettings.SerialPort2, 115200, Parity.None, 8, StopBits.One);
					}
					serialPort.WriteBufferSize = 2;
					serialPort.WriteTimeout = 1000;
					serialPort.ReceivedBytesThreshold = 1000;
					serialPort.Handshake = Handshake.None;
					serialPort.NewLine = ResourceStrings.GetString(13452);
					serialPort.Open();
					Log(StringTable.Lookup(136590) + (channel + 1).ToString());
					// Any bytes left in the receive buffer are read and thrown away with a short
					// 50 ms timeout, so stale data is not taken as the probe reply. An empty
					// buffer that times out is ignored.
					serialPort.ReadTimeout = 50;
					try
					{
						serialPort.ReadExisting();
					}
					catch (Exception)
					{
					}
					// Later reads wait up to 500 ms for each reply.
					serialPort.ReadTimeout = 500;
					Thread.Sleep(5);
					// An empty command sends only the line terminator and acts as a probe; the
					// reply must carry one of two known markers.
					SendCommand2(serialPort, "");
					Log(ResourceStrings.GetString(17224) + (channel + 1).ToString() + ResourceStrings.GetString(16008));
					string reply = this.ReadPortResponse(serialPort);
					Log(StringTable.Lookup(136610) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + reply);
					// A reply with neither marker throws into the catch below, which runs the
					// reset sequence instead of failing the whole exchange.
					bool unknownReply = !reply.Contains(StringTable.Lookup(136654)) && !reply.Contains(StringTable.Lookup(136672));
					if (unknownReply)
					{
						throw new Exception(StringTable.Lookup(136702));
					}
					// When the reply lacks this third marker, one setup command is sent and its
					// reply is read and logged, but it is not checked.
					bool needsInit = !reply.Contains(StringTable.Lookup(136705));
					if (needsInit)
					{
						SendCommand2(serialPort, StringTable.Lookup(136732));
						Log(StringTable.Lookup(136765) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + StringTable.Lookup(136771));
						reply = this.ReadPortResponse(serialPort);
						Log(StringTable.Lookup(136775) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + reply);
					}
				}
				catch (Exception)
				{
					this.channelEnabled[channel] = false;
					try
					{
						if (serialPort != null)
						{
							serialPort.Close();
						}
					}
					catch (Exception)
					{
					}
					if (channel == 0)
					{
						// The reset runs at 1200 baud: a fixed byte sequence is written once, the
						// port is closed, and after a 100 ms pause the port reopens at full speed.
						serialPort = new SerialPort(AppSettings.SerialPort1, 1200, Parity.None, 8, StopBits.One);
					}
					else
					{
						serialPort = new SerialPort(AppSettings.SerialPort2, 1200, Parity.None, 8, StopBits.One);
					}
					serialPort.WriteBufferSize = 2;
					serialPort.WriteTimeout = 1000;
					serialPort.ReceivedBytesThreshold = 1000;
					serialPort.Handshake = Handshake.None;
					serialPort.NewLine = ResourceStrings.GetString(13452);
					serialPort.Open();
					if (this.stopRequested)
					{
						throw new Exception(StringTable.Lookup(136778));
					}
					// The hex text from the string table is turned into raw bytes and written in a
					// single call, not character by character.
					byte[] bytes = DeviceDataHelpers.HexToBytes(StringTable.Lookup(136805));
					serialPort.Write(bytes, 0, bytes.Length);
					try
					{
						serialPort.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(100);
					if (channel == 0)
					{
						serialPort = new SerialPort(AppSettings.SerialPort1, 115200, Parity.None, 8, StopBits.One);
					}
					else
					{
						serialPort = new SerialPort(AppSettings.SerialPort2, 115200, Parity.None, 8, StopBits.One);
					}
					serialPort.WriteBufferSize = 2;
					serialPort.WriteTimeout = 1000;
					serialPort.ReceivedBytesThreshold = 1000;
					serialPort.Handshake = Handshake.None;
					serialPort.NewLine = ResourceStrings.GetString(13452);
					serialPort.Open();
					serialPort.ReadTimeout = 500;
					Thread.Sleep(10);
					SendCommand2(serialPort, "");
					Log(ResourceStrings.GetString(17228) + (channel + 1).ToString() + ResourceStrings.GetString(16008));
					string resetReply = this.ReadPortResponse(serialPort);
					Log(StringTable.Lookup(136808) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + resetReply);
					// After the reset, the probe must again return one of two markers. Otherwise
					// the exception goes to the outer catch and the command list is never sent.
					bool resetFailed = !resetReply.Contains(StringTable.Lookup(136817)) && !resetReply.Contains(StringTable.Lookup(136851));
					if (resetFailed)
					{
						throw new Exception(StringTable.Lookup(136895));
					}
				}
				// Reached when the first probe succeeded or the reset recovered the board.
				this.channelEnabled[channel] = true;
				if (this.stopRequested)
				{
					throw new Exception(StringTable.Lookup(136935));
				}
				// Each command is written and then its reply is read before the next one is sent,
				// so the replies line up one-to-one with the commands. A stop request between the
				// send and the read ends the loop.
				using (List<string>.Enumerator enumerator = commands.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						string command = enumerator.Current;
						SendCommand2(serialPort, command);
						Log(StringTable.Lookup(136984) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + command);
						if (this.stopRequested)
						{
							throw new Exception(StringTable.Lookup(136996));
						}
						string response = this.ReadPortResponse(serialPort);
						Log(StringTable.Lookup(137023) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + response);
						responses.Add(response);
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure is logged with its message. During shutdown a new exception is
				// thrown, so the caller does not treat the partial list as a result. Otherwise the
				// channel is marked unusable and the partial list is returned.
				Log(StringTable.Lookup(137029) + (channel + 1).ToString() + ResourceStrings.GetString(16008) + ex.Message);
				if (this.stopRequested)
				{
					throw new Exception(StringTable.Lookup(137049));
				}
				this.channelEnabled[channel] = false;
			}
			finally
			{
				try
				{
					if (serialPort != null)
					{
						serialPort.Close();
					}
				}
				catch (Exception)
				{
				}
				// Clearing the busy flag here lets the next waiting exchange on this channel go
				// ahead, whatever path was taken.
				this.channelMask[channel] = false;
			}
			return responses;
		}

		/// <summary>
		/// Waits about one second in ten 100 ms steps and returns at once if a stop is requested.
		/// It then starts RunDatabaseSync on a new thread, but only if the running flag shows no
		/// sync is active.
		/// </summary>
		private void WaitAndRestartDatabaseSync()
		{
			for (int i = 0; i < 10; i++)
			{
				if (this.stopRequested)
				{
					return;
				}
				Thread.Sleep(100);
			}
			if (!this.isDatabaseSyncRunning)
			{
				this.WriteLog(StringTable.Lookup(108019), true);
				new Thread(new ThreadStart(this.RunDatabaseSync)).Start();
			}
		}

		private void HandleKeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Chooses the label shown before alert condition number index. When resource flag 500 is
		/// set, every position gets the same text that state 2 uses. Otherwise index 0 always gets
		/// its own opening text, and later positions map States values 0 to 4 to five texts. For
		/// example, States[3] equal to 1 gives lookup 149885. Any other state value yields an empty
		/// string.
		/// </summary>
		private string GetConnectorText(AlertRule rule, int index)
		{
			if (ResourceStrings.IsSet(500))
			{
				return StringTable.Lookup(149910);
			}
			else
			{
				if (index == 0)
				{
					return ResourceStrings.GetString(10536);
				}
				if (rule.States[index] == 0)
				{
					return ResourceStrings.GetString(10540);
				}
				if (rule.States[index] == 1)
				{
					return StringTable.Lookup(149885);
				}
				if (rule.States[index] == 2)
				{
					return StringTable.Lookup(149910);
				}
				if (rule.States[index] == 3)
				{
					return StringTable.Lookup(149945);
				}
				if (rule.States[index] == 4)
				{
					return StringTable.Lookup(149970);
				}
			}
			return "";
		}

		/// <summary>
		/// After the user confirms, UploadLog runs on its own thread and the button is hidden, so
		/// the upload cannot be started again from this form.
		/// </summary>
		private void OnSendLogClick(object sender, EventArgs e)
		{
			bool confirmed = MessageBox.Show(StringTable.Lookup(149109), StringTable.Lookup(149157), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
			if (confirmed)
			{
				new Thread(new ThreadStart(this.UploadLog)).Start();
				this.sendLogButton.Visible = false;
			}
		}

		/// <summary>
		/// Writes the text one character per Write call and then the port's NewLine. An empty
		/// string sends only the terminator, which is how ExchangeWithPort probes a board.
		/// </summary>
		private void SendCommand2(SerialPort port, string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				port.Write(text.Substring(i, 1));
			}
			port.Write(port.NewLine);
		}

		/// <summary>
		/// Loads chart data for at most the first 30 entries of dates. Each entry opens a database
		/// file whose name contains the data folder and the entry's first four characters, then
		/// passes every row to chartPanel with 40 series labels. The work only runs when resource
		/// flag 504 is set.
		/// </summary>
		private void LoadRecordsFromDatabase(List<string> dates)
		{
			if (ResourceStrings.IsSet(504))
			{
				List<Item> items = new List<Item>();
				List<LabelItem> labels = new List<LabelItem>();
				// There are 40 labels in two blocks of 20, one for each unit string (10336, then
				// 10332). Each block holds ten series-A entries followed by ten series-B entries.
				// The first entry of each block has no visibility argument; the others are shown
				// only when their ShowSeries setting is above zero.
				labels.Add(new LabelItem(ResourceStrings.GetString(17232), "", ResourceStrings.GetString(10336), AppSettings.Color1));
				labels.Add(new LabelItem(ResourceStrings.GetString(17236), "", ResourceStrings.GetString(10336), AppSettings.Color2, AppSettings.ShowSeriesA[1] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17240), "", ResourceStrings.GetString(10336), AppSettings.Color3, AppSettings.ShowSeriesA[2] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17244), "", ResourceStrings.GetString(10336), AppSettings.Color4, AppSettings.ShowSeriesA[3] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17248), "", ResourceStrings.GetString(10336), AppSettings.Color5, AppSettings.ShowSeriesA[4] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17252), "", ResourceStrings.GetString(10336), Color.SteelBlue, AppSettings.ShowSeriesA[5] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17256), "", ResourceStrings.GetString(10336), Color.Magenta, AppSettings.ShowSeriesA[6] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17260), "", ResourceStrings.GetString(10336), Color.LimeGreen, AppSettings.ShowSeriesA[7] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17264), "", ResourceStrings.GetString(10336), Color.Brown, AppSettings.ShowSeriesA[8] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17268), "", ResourceStrings.GetString(10336), Color.Cyan, AppSettings.ShowSeriesA[9] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17272), "", ResourceStrings.GetString(10336), AppSettings.Color1, AppSettings.ShowSeriesB[0] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17276), "", ResourceStrings.GetString(10336), AppSettings.Color2, AppSettings.ShowSeriesB[1] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17280), "", ResourceStrings.GetString(10336), AppSettings.Color3, AppSettings.ShowSeriesB[2] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17284), "", ResourceStrings.GetString(10336), AppSettings.Color4, AppSettings.ShowSeriesB[3] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17288), "", ResourceStrings.GetString(10336), AppSettings.Color5, AppSettings.ShowSeriesB[4] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17292), "", ResourceStrings.GetString(10336), Color.SteelBlue, AppSettings.ShowSeriesB[5] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17296), "", ResourceStrings.GetString(10336), Color.Magenta, AppSettings.ShowSeriesB[6] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17300), "", ResourceStrings.GetString(10336), Color.LimeGreen, AppSettings.ShowSeriesB[7] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17304), "", ResourceStrings.GetString(10336), Color.Brown, AppSettings.ShowSeriesB[8] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17308), "", ResourceStrings.GetString(10336), Color.Cyan, AppSettings.ShowSeriesB[9] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17312), "", ResourceStrings.GetString(10332), AppSettings.Color1));
				labels.Add(new LabelItem(ResourceStrings.GetString(17316), "", ResourceStrings.GetString(10332), AppSettings.Color2, AppSettings.ShowSeriesA[1] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17320), "", ResourceStrings.GetString(10332), AppSettings.Color3, AppSettings.ShowSeriesA[2] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17324), "", ResourceStrings.GetString(10332), AppSettings.Color4, AppSettings.ShowSeriesA[3] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17328), "", ResourceStrings.GetString(10332), AppSettings.Color5, AppSettings.ShowSeriesA[4] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17332), "", ResourceStrings.GetString(10332), Color.SteelBlue, AppSettings.ShowSeriesA[5] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17336), "", ResourceStrings.GetString(10332), Color.Magenta, AppSettings.ShowSeriesA[6] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17340), "", ResourceStrings.GetString(10332), Color.LimeGreen, AppSettings.ShowSeriesA[7] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17344), "", ResourceStrings.GetString(10332), Color.Brown, AppSettings.ShowSeriesA[8] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17348), "", ResourceStrings.GetString(10332), Color.Cyan, AppSettings.ShowSeriesA[9] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17352), "", ResourceStrings.GetString(10332), AppSettings.Color1, AppSettings.ShowSeriesB[0] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17356), "", ResourceStrings.GetString(10332), AppSettings.Color2, AppSettings.ShowSeriesB[1] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17360), "", ResourceStrings.GetString(10332), AppSettings.Color3, AppSettings.ShowSeriesB[2] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17364), "", ResourceStrings.GetString(10332), AppSettings.Color4, AppSettings.ShowSeriesB[3] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17368), "", ResourceStrings.GetString(10332), AppSettings.Color5, AppSettings.ShowSeriesB[4] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17372), "", ResourceStrings.GetString(10332), Color.SteelBlue, AppSettings.ShowSeriesB[5] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17376), "", ResourceStrings.GetString(10332), Color.Magenta, AppSettings.ShowSeriesB[6] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17380), "", ResourceStrings.GetString(10332), Color.LimeGreen, AppSettings.ShowSeriesB[7] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17384), "", ResourceStrings.GetString(10332), Color.Brown, AppSettings.ShowSeriesB[8] > 0));
				labels.Add(new LabelItem(ResourceStrings.GetString(17388), "", ResourceStrings.GetString(10332), Color.Cyan, AppSettings.ShowSeriesB[9] > 0));
				string lastDay = "";
				string day = "";
				int rowCount = 0;
				int maxRowCount = 0;
				for (int i = 0; i < dates.Count; i++)
				{
					// Dates past the 30th are ignored, not loaded in later batches.
					bool withinLimit = i < 30;
					if (!withinLimit)
					{
						break;
					}
					string date = dates[i];
					try
					{
						// If date has fewer than four characters, Substring throws here and the
						// outer catch adds a placeholder item for that date.
						SQLiteConnection sqliteConnection = new SQLiteConnection(StringTable.Lookup(140368) + AppSettings.DataFolder + StringTable.Lookup(140404) + date.Substring(0, 4) + StringTable.Lookup(140425));
						// The date is the only value joined into the query text; single quotes in
						// it are doubled so it stays one SQL string literal.
						SQLiteCommand sqliteCommand = new SQLiteCommand(StringTable.Lookup(140438) + StringTable.Lookup(140476) + StringTable.Lookup(140492) + StringTable.Lookup(140504) + StringTable.Lookup(140533) + StringTable.Lookup(140556) + StringTable.Lookup(140577) + StringTable.Lookup(140581) + date.Replace("'", "''") + ResourceStrings.GetString(13872), sqliteConnection);
						SQLiteDataReader sqLiteDataReader = null;
						try
						{
							this.Log(StringTable.Lookup(140604));
							sqliteConnection.Open();
							sqLiteDataReader = sqliteCommand.ExecuteReader();
							while (sqLiteDataReader.Read())
							{
								// Column 0 is the formatted row label, and columns 1 to 40 are
								// turned into the 40 decimal values, in the same order as the
								// labels above. A null or non-numeric value throws and ends this
								// date's rows through the catch below.
								Item item = new Item(this.FormatDate(DeviceDataHelpers.ToStringOrEmpty(sqLiteDataReader[0])), Convert.ToDecimal(sqLiteDataReader[1]), Convert.ToDecimal(sqLiteDataReader[2]), Convert.ToDecimal(sqLiteDataReader[3]), Convert.ToDecimal(sqLiteDataReader[4]), Convert.ToDecimal(sqLiteDataReader[5]), Convert.ToDecimal(sqLiteDataReader[6]), Convert.ToDecimal(sqLiteDataReader[7]), Convert.ToDecimal(sqLiteDataReader[8]), Convert.ToDecimal(sqLiteDataReader[9]), Convert.ToDecimal(sqLiteDataReader[10]), Convert.ToDecimal(sqLiteDataReader[11]), Convert.ToDecimal(sqLiteDataReader[12]), Convert.ToDecimal(sqLiteDataReader[13]), Convert.ToDecimal(sqLiteDataReader[14]), Convert.ToDecimal(sqLiteDataReader[15]), Convert.ToDecimal(sqLiteDataReader[16]), Convert.ToDecimal(sqLiteDataReader[17]), Convert.ToDecimal(sqLiteDataReader[18]), Convert.ToDecimal(sqLiteDataReader[19]), Convert.ToDecimal(sqLiteDataReader[20]), Convert.ToDecimal(sqLiteDataReader[21]), Convert.ToDecimal(sqLiteDataReader[22]), Convert.ToDecimal(sqLiteDataReader[23]), Convert.ToDecimal(sqLiteDataReader[24]), Convert.ToDecimal(sqLiteDataReader[25]), Convert.ToDecimal(sqLiteDataReader[26]), Convert.ToDecimal(sqLiteDataReader[27]), Convert.ToDecimal(sqLiteDataReader[28]), Convert.ToDecimal(sqLiteDataReader[29]), Convert.ToDecimal(sqLiteDataReader[30]), Convert.ToDecimal(sqLiteDataReader[31]), Convert.ToDecimal(sqLiteDataReader[32]), Convert.ToDecimal(sqLiteDataReader[33]), Convert.ToDecimal(sqLiteDataReader[34]), Convert.ToDecimal(sqLiteDataReader[35]), Convert.ToDecimal(sqLiteDataReader[36]), Convert.ToDecimal(sqLiteDataReader[37]), Convert.ToDecimal(sqLiteDataReader[38]), Convert.ToDecimal(sqLiteDataReader[39]), Convert.ToDecimal(sqLiteDataReader[40]));
								items.Add(item);
								try
								{
									// The day is read as characters 8 and 9 of column 0. If the
									// text is too short, day keeps its previous value and the row
									// counts toward the current day.
									day = DeviceDataHelpers.ToStringOrEmpty(sqLiteDataReader[0]).Substring(8, 2);
								}
								catch (Exception)
								{
								}
								// Counts rows per day to find the largest day for the chart. The
								// count of the last day is compared after the loop.
								bool newDay = day != lastDay;
								if (newDay)
								{
									// Example: days 01, 01, 02. The first row starts a new day
									// with count 0, and the count rises to 2 by the second row. At
									// day 02 the maximum becomes 2 and the count restarts at 1.
									// The check after the loop leaves the maximum at 2. The
									// counters are not reset between dates, so one day spread over
									// two files counts as a single run.
									lastDay = day;
									bool isMax = rowCount > maxRowCount;
									if (isMax)
									{
										maxRowCount = rowCount;
									}
									rowCount = 0;
								}
								rowCount++;
							}
						}
						catch (Exception ex)
						{
							this.Log(StringTable.Lookup(140638) + ex.Message);
							// A failed query or read adds one placeholder item with an empty label
							// and zero values. Rows already added for that date stay in the list.
							items.Add(new Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
						}
						finally
						{
							// The reader and the connection are closed whether or not the rows
							// were read completely.
							if (sqLiteDataReader != null)
							{
								sqLiteDataReader.Close();
							}
							if (sqliteConnection != null)
							{
								sqliteConnection.Close();
							}
						}
					}
					catch (Exception)
					{
						items.Add(new Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
					}
				}
				// The last day's run is never checked inside the loop, since no later day change
				// happens after it, so it is compared here.
				if (rowCount > maxRowCount)
				{
					maxRowCount = rowCount;
				}
				// The largest number of rows in one day goes to the chart together with the labels
				// and items.
				this.chartPanel.SetData(labels, items, maxRowCount, 0);
			}
		}

		/// <summary>
		/// Picks a value among channel index and its companions at index+8, +16 and +24; a
		/// companion counts only when its Position is 1. A first pass keeps the highest companion
		/// Metric03 whenever the running value is above 28, and a second pass keeps the lowest
		/// whenever it is below 12. Example: base 30, +8 at 35 and +16 at 40 gives 40; base 10 and
		/// +8 at 8 gives 8. The channels list needs at least index+25 entries.
		/// </summary>
		private decimal GetClampedValue(int index)
		{
			decimal result = default(decimal);
			if (ResourceStrings.IsSet(508))
			{
			}
			else
			{
				result = default(decimal);
				result = this.channels[index].Metric03;
				bool useSecond = this.channels[index + 8].Position == 1;
				if (useSecond)
				{
					bool aboveLimit = result > 28m;
					if (aboveLimit)
					{
						bool isHigher = this.channels[index + 8].Metric03 > result;
						if (isHigher)
						{
							result = this.channels[index + 8].Metric03;
						}
					}
				}
				bool useThird = this.channels[index + 16].Position == 1;
				if (useThird)
				{
					bool aboveLimit = result > 28m;
					if (aboveLimit)
					{
						bool isHigher = this.channels[index + 16].Metric03 > result;
						if (isHigher)
						{
							result = this.channels[index + 16].Metric03;
						}
					}
				}
				bool useFourth = this.channels[index + 24].Position == 1;
				if (useFourth)
				{
					bool aboveLimit = result > 28m;
					if (aboveLimit)
					{
						bool isHigher = this.channels[index + 24].Metric03 > result;
						if (isHigher)
						{
							result = this.channels[index + 24].Metric03;
						}
					}
				}
			}
			// This low pass runs whether or not flag 508 is set. Each check uses the value left by
			// the step before it.
			bool checkSecond = this.channels[index + 8].Position == 1;
			if (checkSecond)
			{
				bool belowLimit = result < 12m;
				if (belowLimit)
				{
					bool isLower = this.channels[index + 8].Metric03 < result;
					if (isLower)
					{
						result = this.channels[index + 8].Metric03;
					}
				}
			}
			bool checkThird = this.channels[index + 16].Position == 1;
			if (checkThird)
			{
				bool belowLimit = result < 12m;
				if (belowLimit)
				{
					bool isLower = this.channels[index + 16].Metric03 < result;
					if (isLower)
					{
						result = this.channels[index + 16].Metric03;
					}
				}
			}
			bool checkFourth = this.channels[index + 24].Position == 1;
			if (checkFourth)
			{
				bool belowLimit = result < 12m;
				if (belowLimit)
				{
					bool isLower = this.channels[index + 24].Metric03 < result;
					if (isLower)
					{
						result = this.channels[index + 24].Metric03;
					}
				}
			}
			return result;
		}

		private void HandleResize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Reloads the report records in mode 3.
		/// </summary>
		private void OnRefreshClick5(object sender, EventArgs e)
		{
			this.LoadReportRecords(3);
		}

		/// <summary>
		/// Sends one checksummed frame of inputMessage to device deviceSelect, or to every device
		/// when deviceSelect is -1. Each first reply is logged as success when it contains one
		/// marker or starts with another. The work only runs when resource flag 512 is set.
		/// </summary>
		private void BroadcastToDevices(string inputMessage, int deviceSelect)
		{
			if (ResourceStrings.IsSet(512))
			{
				List<byte[]> frames = new List<byte[]>();
				frames.Add(DeviceDataHelpers.FrameWithChecksum(inputMessage));
				bool refreshNeeded = false;
				for (int i = 0; i < this.devices.Count; i++)
				{
					if (deviceSelect == i || deviceSelect == -1)
					{
						List<string> responses = this.SendToDevice(this.devices[i], frames);
						if (responses.Count > 0)
						{
							this.WriteLog(StringTable.Lookup(144685) + inputMessage + StringTable.Lookup(144699) + this.devices[i].Category + StringTable.Lookup(144714) + ((responses[0].Contains(ResourceStrings.GetString(16380)) || responses[0].StartsWith(ResourceStrings.GetString(16384))) ? ResourceStrings.GetString(17392) : StringTable.Lookup(144746)), true);
						}
						// When any addressed device uses port 1, the view is refreshed once after
						// the loop, through Invoke on the UI thread, and not once per device.
						if (this.devices[i].Port == 1)
						{
							refreshNeeded = true;
						}
					}
				}
				if (refreshNeeded)
				{
					this.Invoke(new RefreshHandler(this.RefreshNow));
				}
			}
		}

		/// <summary>
		/// When resource flag 516 is set, it sets stopRequested so that worker loops and port
		/// exchanges end. It saves the splitter position and chart zoom, then waits up to 3 seconds
		/// (30 steps of 100 ms) for all seven busy flags to clear. The close is never cancelled, so
		/// the form closes even if a worker is still running.
		/// </summary>
		private void SaveStateOnClose(object sender, FormClosingEventArgs e)
		{
			if (ResourceStrings.IsSet(516))
			{
				this.lastError = Strings2.GetOrDefault(ResourceStrings.GetString(17396), StringTable.Lookup(79674));
				this.stopRequested = true;
				this.WriteLog(Strings2.GetOrDefault(ResourceStrings.GetString(17396), StringTable.Lookup(79715)) + StringTable.Lookup(79750), true);
				AppSettings.SplitterDistance = this.historySplitter.SplitterDistance;
				AppSettings.ColumnLayout = this.liveChart.GetZoom();
				AppSettings.Save();
				int j = 30;
				while (j > 0 && (this.isScanning || this.isMeasuring || this.isUploading || this.isDatabaseSyncRunning || this.isStatsLoopRunning || this.isRawReaderRunning || this.isMonitorLoopRunning))
				{
					Thread.Sleep(100);
					j--;
				}
			}
		}

		/// <summary>
		/// Shows the download button and a label with the newest version text.
		/// </summary>
		private void ShowUpdateOffer()
		{
			this.downloadButton.Visible = true;
			this.versionLabel.Text = StringTable.Lookup(150128) + this.latestVersion;
			this.versionLabel.Visible = true;
		}

		private void OnDownloadClick(object sender, EventArgs e)
		{
			// Hidden while the download runs; its failure path shows the button again.
			this.downloadButton.Visible = false;
			// The installer goes to a file named setup.exe in the user's temp folder. The download
			// URL is built from latestVersion, and the fetch runs on its own thread through
			// DownloadContext.RunDownload.
			DownloadContext context = new DownloadContext();
			context.Owner = this;
			context.urlPath = "http://www.vendor.example/simple/download.php?id=<app-id>&v=" + this.latestVersion;
			context.tempFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "setup.exe");
			new Thread(new ThreadStart(context.RunDownload)).Start();
		}

		/// <summary>
		/// Starts the downloaded installer with no arguments. The application exits only if the
		/// process started; if the start throws, the failure is logged and the program keeps
		/// running.
		/// </summary>
		private void RunInstallerAndExit(string exepath)
		{
			this.WriteLog(StringTable.Lookup(150155), true);
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(exepath, "");
				Process.Start(startInfo);
				Application.Exit();
			}
			catch (Exception)
			{
				this.WriteLog(StringTable.Lookup(150172), true);
			}
		}

		/// <summary>
		/// Releases the designer's component container when called from Dispose, then lets the base
		/// Form finish its own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
