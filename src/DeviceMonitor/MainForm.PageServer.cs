/*
 * Runs a small TCP request handler and several form helpers that share the form's device list,
 * settings and grids. BeginAccept registers OnClientConnected, which re-arms the listener first
 * and then serves exactly one request per connection. The request is matched by substrings against
 * an optional access key and a set of commands: send a report, send framed mode or suffix queries
 * to every device with up to three attempts each, forward a message to devices chosen by category,
 * or return a template file with reading values filled in. A short header block and the body are
 * then written back. The other methods load report rows from SQLite into the history grid,
 * download a file and hand the result to the UI thread, rebuild selection lists when the tab
 * changes, and exchange a command and reply over a serial port or BLE stream.
 */
using Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DeviceProtocol;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.IO;
using MultiSIBControl;
using Orders;
using App.Strings;
using Utilities;
using Localization;

namespace DeviceMonitor
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Callback registered by BeginAccept. Everything sits behind the IsEnabled(380) check, so
        /// when that check is false neither EndAcceptTcpClient nor BeginAccept runs and no further
        /// connection is accepted. An exception from EndAcceptTcpClient is swallowed by the outer
        /// catch.
        /// </summary>
        void OnClientConnected(IAsyncResult e)
        {
            if (ResourceStrings.IsEnabled(380))
            {
                try
                {
                    // Calling BeginAccept before EndAcceptTcpClient puts the next accept in place
                    // before this client is handled. Because of that order, a failure while ending
                    // or handling this accept does not stop the listener from taking new
                    // connections.
                    BeginAccept();
                    TcpClient tcpc = listener.EndAcceptTcpClient(e);
                    try
                    {
                        NetworkStream stream = tcpc.GetStream();
                        Byte[] bytes = new Byte[1000];
                        string response = "";
                        // A single Read is made, so the request is only what arrived in that one
                        // call, at most 1000 bytes. A read of zero bytes skips all handling, and
                        // the connection is closed with no reply.
                        int bytesread = stream.Read(bytes, 0, bytes.Length);
                        if (bytesread > 0)
                        {
                            string data = System.Text.Encoding.ASCII.GetString(bytes, 0, bytesread);
                            int pi = data.IndexOfAny(delimiters);
                            // The request is the text before the first delimiter character, or the
                            // whole text when none is found. It is lower-cased so every later
                            // Contains test ignores case.
                            string request = (pi == -1 ? data : data.Substring(0, pi)).ToLower();
                            // The same slice as request but with its original case. The forward
                            // branch cuts the message text from it, so the message reaches the
                            // device unchanged.
                            string rdata = pi == -1 ? data : data.Substring(0, pi);
                            // This flag selects between the two header sets written at the end and
                            // between the two file extensions in the file branch.
                            bool isWebBrowser = request.Contains(StringTable.Lookup(76534));

                            bool authorized = true;
                            // An empty access key means every request is authorized. Otherwise the
                            // request must contain a fixed prefix followed by the key. Both sides
                            // are lower-cased, so the key is matched without regard to case.
                            if (AppSettings.AccessKey != "")
                            {
                                authorized = request.Contains(StringTable.Lookup(76540) + AppSettings.AccessKey.ToLower());
                            }

                            // Default reply for unauthorized requests and for requests that match
                            // no command. Authorized commands overwrite it.
                            response = StringTable.Lookup(76584);

                            if (authorized)
                            {
                                // The command tests form one else-if chain, so only the first
                                // token found in the request is acted on, even when the request
                                // contains several tokens.
                                if (request.Contains(StringTable.Lookup(76593)))
                                {
                                    // The three report tokens differ only in the first argument
                                    // passed to SendReport (0, 1 or 2). Each returns the same
                                    // success text without waiting for any result.
                                    SendReport(0, 3, "", "");
                                    response = ResourceStrings.Get(10376);

                                }
                                else if (request.Contains(StringTable.Lookup(76595)))
                                {
                                    SendReport(1, 3, "", "");
                                    response = ResourceStrings.Get(10376);
                                }
                                else if (request.Contains(StringTable.Lookup(76600)))
                                {
                                    SendReport(2, 3, "", "");
                                    response = ResourceStrings.Get(10376);
                                }
                                else if (request.Contains(StringTable.Lookup(76647)))
                                {
                                    // Mode code 0 means no mode token matched. In that case no
                                    // mode frame is sent, but the status name for 0 is still
                                    // looked up for the log line.
                                    int modeecodi = 0;
                                    if (request.Contains(StringTable.Lookup(76696)))
                                    {
                                        modeecodi = 1;
                                    }
                                    else if (request.Contains(StringTable.Lookup(76713)))
                                    {
                                        modeecodi = 2;
                                    }
                                    else if (request.Contains(StringTable.Lookup(76729)))
                                    {
                                        modeecodi = 3;
                                    }
                                    else if (request.Contains(StringTable.Lookup(76760)))
                                    {
                                        modeecodi = 4;
                                    }
                                    string modeename = DeviceDataHelpers.GetStatusName(modeecodi);
                                    // The suffix appended to each device's Description to build a
                                    // second frame. An empty suffix means only the mode frame, if
                                    // any, is sent.
                                    string leedecotation = "";
                                    if (request.Contains(StringTable.Lookup(76780)))
                                    {
                                        leedecotation = ResourceStrings.Get(12372);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76822)))
                                    {
                                        leedecotation = ResourceStrings.Get(12368);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76844)))
                                    {
                                        leedecotation = ResourceStrings.Get(12364);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76855)))
                                    {
                                        leedecotation = ResourceStrings.Get(12360);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76884)))
                                    {
                                        leedecotation = ResourceStrings.Get(12356);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76925)))
                                    {
                                        leedecotation = ResourceStrings.Get(12352);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76934)))
                                    {
                                        leedecotation = ResourceStrings.Get(12060);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76973)))
                                    {
                                        leedecotation = ResourceStrings.Get(12052);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76983)))
                                    {
                                        leedecotation = ResourceStrings.Get(12044);
                                    }
                                    else if (request.Contains(StringTable.Lookup(76986)))
                                    {
                                        leedecotation = ResourceStrings.Get(13512);
                                    }
                                    else
                                    {
                                        leedecotation = "";
                                    }
                                    // Starts true and is only ever set to false, so it reports
                                    // whether every queried device answered.
                                    bool resultflag = true;
                                    for (int i = 0; i < devices.Count; i++)
                                    {
                                        // A fresh list per device, because each frame embeds that
                                        // device's own Product or Description text before framing
                                        // with a checksum.
                                        List<byte[]> queries = new List<byte[]>();
                                        if (modeecodi == 1)
                                        {
                                            queries.Add(DeviceDataHelpers.FrameWithChecksum(devices[i].Product + ResourceStrings.Get(544)));
                                        }
                                        else if (modeecodi == 2)
                                        {
                                            queries.Add(DeviceDataHelpers.FrameWithChecksum(devices[i].Product + ResourceStrings.Get(312)));
                                        }
                                        else if (modeecodi == 3)
                                        {
                                            queries.Add(DeviceDataHelpers.FrameWithChecksum(devices[i].Product + ResourceStrings.Get(596)));
                                        }
                                        else if (modeecodi == 4)
                                        {
                                            queries.Add(DeviceDataHelpers.FrameWithChecksum(devices[i].Product + ResourceStrings.Get(600)));
                                        }
                                        if (leedecotation != "")
                                        {
                                            queries.Add(DeviceDataHelpers.FrameWithChecksum(devices[i].Description + leedecotation));
                                        }

                                        // Devices whose Mode equals this string are skipped
                                        // entirely. They receive no frames and cannot make
                                        // resultflag false.
                                        if (devices[i].Mode != ResourceStrings.Get(700))
                                        {
                                            List<string> lines = QueryDevice(devices[i], queries);
                                            // A reply counts as good when its first line contains
                                            // one marker or starts with another. An empty reply or
                                            // any other first line triggers another attempt. For
                                            // example, failure, failure, success stops after the
                                            // third QueryDevice call with the flag unchanged;
                                            // three failures set it to false.
                                            if (lines.Count == 0 || (!(lines[0].Contains(ResourceStrings.Get(16380))) && !(lines[0].StartsWith(ResourceStrings.Get(16384)))))
                                            {
                                                lines = QueryDevice(devices[i], queries);
                                            }
                                            if (lines.Count == 0 || (!(lines[0].Contains(ResourceStrings.Get(16380))) && !(lines[0].StartsWith(ResourceStrings.Get(16384)))))
                                            {
                                                lines = QueryDevice(devices[i], queries);
                                            }
                                            if (lines.Count == 0 || (!(lines[0].Contains(ResourceStrings.Get(16380))) && !(lines[0].StartsWith(ResourceStrings.Get(16384)))))
                                            {
                                                resultflag = false;
                                            }
                                        }

                                    }
                                    // Picks a localized status word for the log, with a fixed
                                    // fallback text when the localized entry is missing.
                                    string statflag = resultflag ? Strings2.GetOrDefault(ResourceStrings.Get(16392), StringTable.Lookup(77010)) : Strings2.GetOrDefault(ResourceStrings.Get(16388), StringTable.Lookup(77020));
                                    // Fills the three placeholders of the log template with the
                                    // mode name, the suffix text and the status word, in that
                                    // order.
                                    WriteLog(Strings2.GetOrDefault("", ResourceStrings.Get(16396)).Replace(ResourceStrings.Get(16400), modeename).Replace(ResourceStrings.Get(16404), leedecotation).Replace(ResourceStrings.Get(16408), statflag), true);
                                    // Uses the same success text as the report commands, so a
                                    // client cannot tell the command types apart by their success
                                    // reply.
                                    response = resultflag ? ResourceStrings.Get(10376) : StringTable.Lookup(77242);

                                }
                                else if (request.Contains(StringTable.Lookup(77043)))
                                {
                                    // Stays true when no device matches the category test, so a
                                    // request naming an unknown category still gets the success
                                    // reply.
                                    bool result = true;
                                    for (int n = 0; n < devices.Count; n++)
                                    {
                                        // Only devices with a nonzero Revision whose Category
                                        // appears in the request directly after a fixed prefix are
                                        // addressed. Because the request was lower-cased, this
                                        // match only succeeds for categories that contain no
                                        // upper-case letters.
                                        if (devices[n].Revision != 0 && request.Contains(StringTable.Lookup(77087) + devices[n].Category))
                                        {
                                            // The index is found in the lower-cased request but
                                            // applied to rdata. That works because lower-casing
                                            // ASCII text keeps its length, so the positions line
                                            // up. The text starts 8 characters after the marker,
                                            // and a marker at position 0 is treated as absent.
                                            int qi = request.IndexOf(StringTable.Lookup(77102));
                                            string msg = "";
                                            if (qi > 0)
                                            {
                                                msg = rdata.Substring(qi + 8);
                                            }

                                            // The message is cut at the first terminator. If that
                                            // terminator is missing or sits at position 0, a
                                            // second one is tried. For example, with the
                                            // terminator at index 5 the message keeps its first 5
                                            // characters; with no terminator the whole remainder
                                            // is kept.
                                            qi = msg.IndexOf(ResourceStrings.Get(16412));
                                            if (qi < 1)
                                            {
                                                qi = msg.IndexOf(ResourceStrings.Get(11212));
                                            }
                                            if (qi > 0)
                                            {
                                                msg = msg.Substring(0, qi);
                                            }

                                            // Messages of zero or one character are neither sent
                                            // nor logged and do not affect the result.
                                            if (msg.Length > 1)
                                            {
                                                List<byte[]> queries = new List<byte[]>();
                                                queries.Add(DeviceDataHelpers.FrameWithChecksum(msg));
                                                // Only one attempt is made here, unlike the three
                                                // attempts in the mode branch. The same first-line
                                                // markers decide success.
                                                List<string> lines = QueryDevice(devices[n], queries);
                                                bool sent = !(lines.Count == 0 || (!(lines[0].Contains(ResourceStrings.Get(16380))) && !(lines[0].StartsWith(ResourceStrings.Get(16384)))));
                                                if (!sent)
                                                {
                                                    result = false;
                                                }

                                                // Each forwarded message is logged with the target
                                                // category and either the success text or the
                                                // failure text.
                                                WriteLog(StringTable.Lookup(77131) + msg + StringTable.Lookup(77171) + devices[n].Category + StringTable.Lookup(77194) + (sent ? ResourceStrings.Get(10376) : StringTable.Lookup(77198)), true);
                                            }
                                        }
                                    }
                                    response = result ? ResourceStrings.Get(10376) : StringTable.Lookup(77242);

                                }
                                else if (request.Contains(StringTable.Lookup(77253)))
                                {
                                    // Default base file name, replaced by the first matching page
                                    // token. The order of the checks decides which name wins when
                                    // several tokens are present.
                                    string file_name = StringTable.Lookup(77271);
                                    if (request.Contains(StringTable.Lookup(77277)))
                                    {
                                        file_name = StringTable.Lookup(77314);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77321)))
                                    {
                                        file_name = StringTable.Lookup(77368);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77404)))
                                    {
                                        file_name = StringTable.Lookup(77431);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77476)))
                                    {
                                        file_name = StringTable.Lookup(77524);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77528)))
                                    {
                                        file_name = StringTable.Lookup(77533);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77554)))
                                    {
                                        file_name = StringTable.Lookup(77580);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77610)))
                                    {
                                        file_name = StringTable.Lookup(77618);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77641)))
                                    {
                                        file_name = StringTable.Lookup(77676);
                                    }
                                    else if (request.Contains(StringTable.Lookup(77681)))
                                    {
                                        file_name = StringTable.Lookup(77686);
                                    }

                                    // A common suffix is added, then an extension chosen by
                                    // whether the request came from a web browser.
                                    file_name = file_name + ResourceStrings.Get(16416);
                                    if (isWebBrowser)
                                    {
                                        file_name = file_name + StringTable.Lookup(77719);
                                    }
                                    else
                                    {
                                        file_name = file_name + StringTable.Lookup(77747);
                                    }

                                    try
                                    {
                                        // The file is read from a fixed subfolder of the data
                                        // path. Any read error is replaced by fallback text, which
                                        // still goes through template expansion below.
                                        response = System.IO.File.ReadAllText(AppSettings.DataPath + ResourceStrings.Get(13880) + file_name);
                                    }
                                    catch (Exception)
                                    {
                                        response = StringTable.Lookup(77753);
                                    }

                                    // ExpandTemplate runs first, then reading placeholders are
                                    // replaced. Each placeholder is built from a prefix, the
                                    // upper-cased reading name with one substring replaced, a
                                    // separator, the upper-cased unit and a closing string. It
                                    // becomes the value, formatted with a fixed format string,
                                    // followed by the unit as configured.
                                    response = ExpandTemplate(response);
                                    for (int n = 0; n < AppSettings.Readings.Count; n++)
                                    {
                                        response = response.Replace(ResourceStrings.Get(16356) + AppSettings.Readings[n].Name.ToUpper().Replace(ResourceStrings.Get(11212), ResourceStrings.Get(16360)) + ResourceStrings.Get(16360) + AppSettings.Readings[n].Unit.ToUpper() + ResourceStrings.Get(16364), AppSettings.Readings[n].Value.ToString(ResourceStrings.Get(11288)) + AppSettings.Readings[n].Unit);
                                    }

                                    // Replaces a fixed placeholder with the lower-cased access
                                    // key, so the served text carries the key in the same form the
                                    // authorization check compares.
                                    response = response.Replace(StringTable.Lookup(77782), AppSettings.AccessKey.ToLower());
                                }

                            }
                            // The writer is never disposed, so the connection is not closed by it.
                            // tcpc.Close at the end does that after the flush.
                            StreamWriter swresponse = new StreamWriter(stream);
                            if (isWebBrowser)
                            {
                                swresponse.Write(StringTable.Lookup(77787));
                                swresponse.Write(Environment.NewLine);
                                swresponse.Write(StringTable.Lookup(77833));
                                swresponse.Write(Environment.NewLine);
                                // The length line counts the body in UTF-8 bytes. A StreamWriter
                                // built on a stream without an encoding argument writes UTF-8
                                // without a preamble, so the count matches what follows.
                                swresponse.Write(StringTable.Lookup(77854) + System.Text.Encoding.UTF8.GetByteCount(response).ToString());
                                swresponse.Write(Environment.NewLine);
                                // A second newline ends the header block. Both header sets end
                                // this way, and only the header texts differ.
                                swresponse.Write(Environment.NewLine);
                            }
                            else
                            {
                                swresponse.Write(StringTable.Lookup(77869));
                                swresponse.Write(Environment.NewLine);
                                swresponse.Write(StringTable.Lookup(77906));
                                swresponse.Write(Environment.NewLine);
                                swresponse.Write(StringTable.Lookup(77931) + System.Text.Encoding.UTF8.GetByteCount(response).ToString());
                                swresponse.Write(Environment.NewLine);
                                swresponse.Write(Environment.NewLine);
                            }

                            swresponse.Write(response);
                            // Flush pushes the buffered writer output to the network stream before
                            // the client is closed. Without it, the reply could be lost.
                            swresponse.Flush();

                        }
                    }
                    catch (Exception e888)
                    {
                        // Errors while reading, dispatching or writing are logged. Execution still
                        // reaches tcpc.Close, so the socket is released either way.
                        WriteLog(StringTable.Lookup(77938) + e888.ToString(), true);
                    }
                    tcpc.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the whole buffer, then flushes so the data is pushed out before the caller
        /// continues.
        /// </summary>
        void WriteToStream(HidSharp.Experimental.BleStream ble, byte[] data)
        {
            ble.Write(data, 0, data.Length);
            ble.Flush();
        }
        /// <summary>
        /// Loads report rows for one of five query kinds, nn 0 through 4. For any other nn,
        /// mCommand stays null, ExecuteReader throws, and the inner catch logs the error, leaving
        /// an empty grid.
        /// </summary>
        void LoadReportRecords(int nn)
        {
            if (ResourceStrings.IsEnabled(384))
            {
                List<ReportRecordData> allrecords = new List<ReportRecordData>();
                // The grid is bound to an empty list first, so the old rows disappear even if
                // loading fails.
                historyGrid.DataSource = allrecords;

                // The selected filter value becomes the row limit appended to the query text. A
                // result of 0 becomes 1000.
                int maxcount = DeviceDataHelpers.ToInt32Safe(filterCombo.SelectedItem);
                if (maxcount == 0)
                {
                    maxcount = 1000;
                }
                try
                {
                    System.Data.SQLite.SQLiteConnection mConnection = new System.Data.SQLite.SQLiteConnection(AppSettings.MainConnectionString());
                    System.Data.SQLite.SQLiteCommand mCommand = null;

                    if (nn == 0)
                    {
                        mCommand = new System.Data.SQLite.SQLiteCommand(StringTable.Lookup(83897) + maxcount.ToString(), mConnection);
                    }
                    else if (nn == 1)
                    {
                        mCommand = new System.Data.SQLite.SQLiteCommand(StringTable.Lookup(83902) + maxcount.ToString(), mConnection);
                    }
                    else if (nn == 2)
                    {
                        mCommand = new System.Data.SQLite.SQLiteCommand(StringTable.Lookup(83937) + maxcount.ToString(), mConnection);
                    }
                    else if (nn == 3)
                    {
                        mCommand = new System.Data.SQLite.SQLiteCommand(StringTable.Lookup(83953) + maxcount.ToString(), mConnection);
                    }
                    else if (nn == 4)
                    {
                        mCommand = new System.Data.SQLite.SQLiteCommand(StringTable.Lookup(83997) + maxcount.ToString(), mConnection);
                    }
                    System.Data.SQLite.SQLiteDataReader reader = null;

                    // Replaced before reading, so after a failure it holds only the rows read up
                    // to that point. The grid stays bound to the empty list in that case.
                    reportRecords = new List<ReportRecordData>();
                    try
                    {
                        Log(StringTable.Lookup(84007));
                        mConnection.Open();
                        reader = mCommand.ExecuteReader();
                        while (reader.Read())
                        {
                            // Column 0 becomes the formatted date. Columns 1 and 2 fill the next
                            // two values, followed by two fixed zeros. Columns 3 through 203
                            // follow in order, so each query must return at least 204 columns in
                            // exactly this layout.
                            reportRecords.Add(new ReportRecordData(FormatDate(DeviceDataHelpers.ToStringOrEmpty(reader[0])), ToDecimal(reader[1]), ToDecimal(reader[2]), 0, 0, ToDecimal(reader[3]), ToDecimal(reader[4]), ToDecimal(reader[5]), ToDecimal(reader[6]), ToDecimal(reader[7]), ToDecimal(reader[8]), ToDecimal(reader[9]), ToDecimal(reader[10]), ToDecimal(reader[11]), ToDecimal(reader[12]), ToDecimal(reader[13]), ToDecimal(reader[14]), ToDecimal(reader[15]), ToDecimal(reader[16]), ToDecimal(reader[17]), ToDecimal(reader[18]), ToDecimal(reader[19]), ToDecimal(reader[20]), ToDecimal(reader[21]), ToDecimal(reader[22]), ToDecimal(reader[23]), ToDecimal(reader[24]), ToDecimal(reader[25]), ToDecimal(reader[26]), ToDecimal(reader[27]), ToDecimal(reader[28]), ToDecimal(reader[29]), ToDecimal(reader[30]), ToDecimal(reader[31]), ToDecimal(reader[32]), ToDecimal(reader[33]), ToDecimal(reader[34]), ToDecimal(reader[35]), ToDecimal(reader[36]), ToDecimal(reader[37]), ToDecimal(reader[38]), ToDecimal(reader[39]), ToDecimal(reader[40]), ToDecimal(reader[41]), ToDecimal(reader[42]), ToDecimal(reader[43]), ToDecimal(reader[44]), ToDecimal(reader[45]), ToDecimal(reader[46]), ToDecimal(reader[47]), ToDecimal(reader[48]), ToDecimal(reader[49]), ToDecimal(reader[50]), ToDecimal(reader[51]), ToDecimal(reader[52]), ToDecimal(reader[53]), ToDecimal(reader[54]), ToDecimal(reader[55]), ToDecimal(reader[56]), ToDecimal(reader[57]), ToDecimal(reader[58]), ToDecimal(reader[59]), ToDecimal(reader[60]), ToDecimal(reader[61]), ToDecimal(reader[62]), ToDecimal(reader[63]), ToDecimal(reader[64]), ToDecimal(reader[65]), ToDecimal(reader[66]), ToDecimal(reader[67]), ToDecimal(reader[68]), ToDecimal(reader[69]), ToDecimal(reader[70]), ToDecimal(reader[71]), ToDecimal(reader[72]), ToDecimal(reader[73]), ToDecimal(reader[74]), ToDecimal(reader[75]), ToDecimal(reader[76]), ToDecimal(reader[77]), ToDecimal(reader[78]), ToDecimal(reader[79]), ToDecimal(reader[80]), ToDecimal(reader[81]), ToDecimal(reader[82]), ToDecimal(reader[83]), ToDecimal(reader[84]), ToDecimal(reader[85]), ToDecimal(reader[86]), ToDecimal(reader[87]), ToDecimal(reader[88]), ToDecimal(reader[89]), ToDecimal(reader[90]), ToDecimal(reader[91]), ToDecimal(reader[92]), ToDecimal(reader[93]), ToDecimal(reader[94]), ToDecimal(reader[95]), ToDecimal(reader[96]), ToDecimal(reader[97]), ToDecimal(reader[98]), ToDecimal(reader[99]), ToDecimal(reader[100]), ToDecimal(reader[101]), ToDecimal(reader[102]), ToDecimal(reader[103]), ToDecimal(reader[104]), ToDecimal(reader[105]), ToDecimal(reader[106]), ToDecimal(reader[107]), ToDecimal(reader[108]), ToDecimal(reader[109]), ToDecimal(reader[110]), ToDecimal(reader[111]), ToDecimal(reader[112]), ToDecimal(reader[113]), ToDecimal(reader[114]), ToDecimal(reader[115]), ToDecimal(reader[116]), ToDecimal(reader[117]), ToDecimal(reader[118]), ToDecimal(reader[119]), ToDecimal(reader[120]), ToDecimal(reader[121]), ToDecimal(reader[122]), ToDecimal(reader[123]), ToDecimal(reader[124]), ToDecimal(reader[125]), ToDecimal(reader[126]), ToDecimal(reader[127]), ToDecimal(reader[128]), ToDecimal(reader[129]), ToDecimal(reader[130]), ToDecimal(reader[131]), ToDecimal(reader[132]), ToDecimal(reader[133]), ToDecimal(reader[134]), ToDecimal(reader[135]), ToDecimal(reader[136]), ToDecimal(reader[137]), ToDecimal(reader[138]), ToDecimal(reader[139]), ToDecimal(reader[140]), ToDecimal(reader[141]), ToDecimal(reader[142]), ToDecimal(reader[143]), ToDecimal(reader[144]), ToDecimal(reader[145]), ToDecimal(reader[146]), ToDecimal(reader[147]), ToDecimal(reader[148]), ToDecimal(reader[149]), ToDecimal(reader[150]), ToDecimal(reader[151]), ToDecimal(reader[152]), ToDecimal(reader[153]), ToDecimal(reader[154]), ToDecimal(reader[155]), ToDecimal(reader[156]), ToDecimal(reader[157]), ToDecimal(reader[158]), ToDecimal(reader[159]), ToDecimal(reader[160]), ToDecimal(reader[161]), ToDecimal(reader[162]), ToDecimal(reader[163]), ToDecimal(reader[164]), ToDecimal(reader[165]), ToDecimal(reader[166]), ToDecimal(reader[167]), ToDecimal(reader[168]), ToDecimal(reader[169]), ToDecimal(reader[170]), ToDecimal(reader[171]), ToDecimal(reader[172]), ToDecimal(reader[173]), ToDecimal(reader[174]), ToDecimal(reader[175]), ToDecimal(reader[176]), ToDecimal(reader[177]), ToDecimal(reader[178]), ToDecimal(reader[179]), ToDecimal(reader[180]), ToDecimal(reader[181]), ToDecimal(reader[182]), ToDecimal(reader[183]), ToDecimal(reader[184]), ToDecimal(reader[185]), ToDecimal(reader[186]), ToDecimal(reader[187]), ToDecimal(reader[188]), ToDecimal(reader[189]), ToDecimal(reader[190]), ToDecimal(reader[191]), ToDecimal(reader[192]), ToDecimal(reader[193]), ToDecimal(reader[194]), ToDecimal(reader[195]), ToDecimal(reader[196]), ToDecimal(reader[197]), ToDecimal(reader[198]), ToDecimal(reader[199]), ToDecimal(reader[200]), ToDecimal(reader[201]), ToDecimal(reader[202]), ToDecimal(reader[203])));
                        }
                        // PopulateResultGrid runs before the rebind, and then the grid shows the
                        // newly filled list.
                        PopulateResultGrid();
                        historyGrid.DataSource = reportRecords;
                    }
                    catch (Exception e2)
                    {
                        Log(StringTable.Lookup(84034) + e2.Message);
                    }
                    finally
                    {
                        // The finally block closes the reader and then the connection, whether
                        // reading succeeded or failed.
                        if (reader != null)
                        {
                            reader.Close();
                        }

                        if (mConnection != null)
                        {
                            mConnection.Close();
                        }
                    }
                }
                catch (Exception)
                {

                }

            }
        }

        /// <summary>
        /// Downloads synchronously, so the calling thread blocks until the file is saved. Both
        /// outcomes are handed to the form through Invoke: on success the saved path goes to
        /// RunInstallerAndExit, and on any failure ShowUpdateOffer is shown again after a log
        /// entry.
        /// </summary>
        void DownloadFileAndNotify(string url, string output)
        {
            try
            {
                WriteLog(StringTable.Lookup(150034), true);
                System.Net.WebClient webClient = new System.Net.WebClient();
                webClient.DownloadFile(url, output);
                WriteLog(StringTable.Lookup(150047), true);
                this.Invoke(new FileDownloadedHandler(RunInstallerAndExit), output);
            }
            catch (Exception)
            {
                WriteLog(StringTable.Lookup(150095), true);
                this.Invoke(new RefreshHandler(ShowUpdateOffer));
            }
        }
        /// <summary>
        /// Refreshes the content of the newly selected tab, identified by its Tag string. Each tab
        /// check is an independent if, and nothing runs when IsEnabled(388) is false.
        /// </summary>
        void OnTabChanged(object se, EventArgs e)
        {
            if (ResourceStrings.IsEnabled(388))
            {
                if (mainTabs.SelectedTab.Tag.ToString() == StringTable.Lookup(79061))
                {
                    // The previous selection is kept so it can be restored when the rebuilt list
                    // is still long enough.
                    int oldsibindex = rawPortCombo.SelectedIndex;
                    rawPortCombo.Items.Clear();
                    for (int n = 0; n < AppSettings.DeviceSerials.Length; n++)
                    {
                        // Only configured serials longer than 5 characters are listed. One entry
                        // is added for each device whose Category equals the serial. The label
                        // shows the 1-based slot number, and the item value is the device index m.
                        if (AppSettings.DeviceSerials[n].Length > 5)
                        {
                            for (int m = 0; m < devices.Count; m++)
                            {
                                if (devices[m].Category == AppSettings.DeviceSerials[n])
                                {
                                    rawPortCombo.Items.Add(new OrderLine(StringTable.Lookup(79063) + (n + 1).ToString() + ResourceStrings.Get(10740) + AppSettings.DeviceSerials[n] + ResourceStrings.Get(10540), m));
                                }
                            }
                        }

                    }

                    // When no serial matched but devices exist, a single entry for device 0 is
                    // offered so the list is never empty in that case.
                    if (rawPortCombo.Items.Count == 0 && devices.Count > 0)
                    {
                        rawPortCombo.Items.Add(new OrderLine(StringTable.Lookup(79098) + ResourceStrings.Get(10740) + devices[0].Category + ResourceStrings.Get(10540), 0));
                    }

                    // Port entries use the fixed values 101 to 104 to mark which port and link
                    // type they stand for. Type 1 shows the port name and type 2 shows the host.
                    if (channelEnabled[0] && AppSettings.Port1Type == 1)
                    {
                        rawPortCombo.Items.Add(new OrderLine(StringTable.Lookup(79143) + AppSettings.Port1Name + ResourceStrings.Get(10540), 101));
                    }

                    if (channelEnabled[0] && AppSettings.Port1Type == 2)
                    {
                        rawPortCombo.Items.Add(new OrderLine(StringTable.Lookup(79173) + AppSettings.Port1Host + ResourceStrings.Get(10540), 102));
                    }

                    if (channelEnabled[1] && AppSettings.Port2Type == 1)
                    {
                        rawPortCombo.Items.Add(new OrderLine(StringTable.Lookup(79208) + AppSettings.Port2Name + ResourceStrings.Get(10540), 103));
                    }

                    if (channelEnabled[1] && AppSettings.Port2Type == 2)
                    {
                        rawPortCombo.Items.Add(new OrderLine(StringTable.Lookup(79215) + AppSettings.Port2Host + ResourceStrings.Get(10540), 104));
                    }

                    // The old index is restored only when it still points inside the list.
                    // Otherwise the first entry is chosen, and an empty list leaves no selection.
                    if (rawPortCombo.Items.Count > oldsibindex && oldsibindex > -1)
                    {
                        rawPortCombo.SelectedIndex = oldsibindex;
                    }
                    else if (rawPortCombo.Items.Count > 0)
                    {
                        rawPortCombo.SelectedIndex = 0;
                    }

                    // The action button is disabled when the list has nothing to act on.
                    actionButton.Enabled = rawPortCombo.Items.Count > 0;
                }

                if (mainTabs.SelectedTab.Tag.ToString() == StringTable.Lookup(79238))
                {
                    // Same rebuild as the raw port list, but without the device-0 fallback and
                    // without port entries.
                    int oldsibindex = inverterBox.SelectedIndex;
                    inverterBox.Items.Clear();
                    for (int n = 0; n < AppSettings.DeviceSerials.Length; n++)
                    {
                        if (AppSettings.DeviceSerials[n].Length > 5)
                        {
                            for (int m = 0; m < devices.Count; m++)
                            {
                                if (devices[m].Category == AppSettings.DeviceSerials[n])
                                {
                                    inverterBox.Items.Add(new OrderLine(StringTable.Lookup(79239) + (n + 1).ToString() + ResourceStrings.Get(10740) + AppSettings.DeviceSerials[n] + ResourceStrings.Get(10540), m));
                                }
                            }
                        }

                    }

                    if (inverterBox.Items.Count > oldsibindex && oldsibindex > -1)
                    {
                        inverterBox.SelectedIndex = oldsibindex;
                    }
                    else if (inverterBox.Items.Count > 0)
                    {
                        inverterBox.SelectedIndex = 0;
                    }
                }

                if (mainTabs.SelectedTab.Tag.ToString() == StringTable.Lookup(79269))
                {
                    // Switching to this tab drops any loaded report rows and unbinds the grid
                    // until records are loaded again.
                    reportRecords = new List<ReportRecordData>();
                    historyGrid.DataSource = null;
                }

                if (mainTabs.SelectedTab.Tag.ToString() == StringTable.Lookup(79290))
                {
                    FillRulesGrid();
                }

                if (mainTabs.SelectedTab.Tag.ToString() == ResourceStrings.Get(16420))
                {
                    // Moving the caret to the end and scrolling shows the newest log text when the
                    // log tab opens.
                    logTextBox.SelectionStart = logTextBox.Text.Length;
                    logTextBox.ScrollToCaret();
                }
            }

        }

        /// <summary>
        /// Any unread input is discarded first, so the line read after sending belongs to this
        /// command and not to earlier traffic.
        /// </summary>
        string SendSerialCommand(SerialPort port, string query)
        {
            if (port.BytesToRead > 0)
            {
                port.ReadExisting();
            }

            SendCommand(port, query);
            return ReadSerialLine(port);
        }
        void BeginAccept()
        {
            // The listener is passed as the async state, while OnClientConnected uses the listener
            // field directly. Each call arms exactly one accept, which OnClientConnected renews.
            listener.BeginAcceptTcpClient(new AsyncCallback(OnClientConnected), listener);
        }
    }
}
