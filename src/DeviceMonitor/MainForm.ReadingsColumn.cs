/*
 * Shows a device profile as one column of the form's grid, reads one line of text from a serial
 * port, and sends text to a HID device as a run of fixed-length feature reports. The three methods
 * share no fields; FillColumn writes into pageGrid and SendFeatureReports logs through WriteLog.
 * Number formats, separators and unit suffixes are not literals here: each is looked up by number
 * in the resource string tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.IO.Ports;
using System.ServiceModel;
using System.Text;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Writes profile into rows 0 to 28 of the given column, so pageGrid must already hold at
        /// least 29 rows and the column index must exist, or the indexers throw.
        /// </summary>
        private void FillColumn(int column, Hardware.DeviceProfile profile)
        {
            // When this resource flag is set, the method returns before changing the grid, so the
            // column keeps whatever it showed before.
            if (Utilities.ResourceStrings.CheckFlag(456))
            {
                return;
            }
            // The column is made visible before it is filled, so a hidden column becomes visible
            // again once a profile is written to it.
            if (!pageGrid.Columns[column].Visible)
            {
                pageGrid.Columns[column].Visible = true;
            }
            // Only ports 2, 3 and 4 set a header; any other port value leaves the previous header
            // text in place.
            if (profile.Port == 2)
                pageGrid.Columns[column].HeaderText = App.Strings.StringTable.Lookup(80361);
            else if (profile.Port == 3)
                pageGrid.Columns[column].HeaderText = App.Strings.StringTable.Lookup(80375);
            else if (profile.Port == 4)
                pageGrid.Columns[column].HeaderText = App.Strings.StringTable.Lookup(80385);
            // Row 0 joins the mapped Mode label and the mapped Region name with the separator
            // string from resource 11168.
            pageGrid.Rows[0].Cells[column].Value = DeviceProtocol.DeviceDataHelpers.MapLabelText(profile.Mode) + Utilities.ResourceStrings.GetString(11168) + DeviceProtocol.DeviceDataHelpers.MapCodeToName(profile.Region);
            // Each numeric row formats its value with a resource format string and appends a
            // translated unit suffix; rows that share a resource suffix get the same translated
            // text.
            pageGrid.Rows[1].Cells[column].Value = profile.Basis.ToString(Utilities.ResourceStrings.GetString(11288)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[2].Cells[column].Value = profile.Base.ToString(Utilities.ResourceStrings.GetString(13316)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(13268));
            // Rows 3 and 14 are computed by the profile's CalculateGridPower and
            // CalculateBatteryPower rather than read from a stored field.
            pageGrid.Rows[3].Cells[column].Value = profile.CalculateGridPower().ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10336));
            pageGrid.Rows[4].Cells[column].Value = profile.Tax.ToString(Utilities.ResourceStrings.GetString(11288)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[5].Cells[column].Value = profile.Fee.ToString(Utilities.ResourceStrings.GetString(13316)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(13268));
            pageGrid.Rows[6].Cells[column].Value = profile.Total.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10340));
            pageGrid.Rows[7].Cells[column].Value = profile.Cost.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10336));
            pageGrid.Rows[8].Cells[column].Value = profile.Price.ToString(Utilities.ResourceStrings.GetString(13316)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10352));
            pageGrid.Rows[9].Cells[column].Value = DeviceProtocol.DeviceDataHelpers.MapVariantName(profile.Code);
            pageGrid.Rows[10].Cells[column].Value = profile.Quantity.ToString(Utilities.ResourceStrings.GetString(13316)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[11].Cells[column].Value = profile.Rate.ToString(Utilities.ResourceStrings.GetString(13316)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[12].Cells[column].Value = profile.UnitPrice.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(628));
            pageGrid.Rows[13].Cells[column].Value = profile.DischargeCurrent.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(628));
            pageGrid.Rows[14].Cells[column].Value = profile.CalculateBatteryPower().ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10336));
            pageGrid.Rows[15].Cells[column].Value = profile.Discount.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10352));
            pageGrid.Rows[16].Cells[column].Value = profile.Surcharge.ToString(Utilities.ResourceStrings.GetString(11288)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[17].Cells[column].Value = profile.Multiplier.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(628));
            pageGrid.Rows[18].Cells[column].Value = profile.Surplus.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10336));
            pageGrid.Rows[19].Cells[column].Value = profile.Ceiling.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10336));
            pageGrid.Rows[20].Cells[column].Value = profile.Credit.ToString(Utilities.ResourceStrings.GetString(11288)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[21].Cells[column].Value = profile.Deficit.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10336));
            pageGrid.Rows[22].Cells[column].Value = profile.Offset.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(628));
            pageGrid.Rows[23].Cells[column].Value = profile.Minimum.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10332));
            pageGrid.Rows[24].Cells[column].Value = profile.Maximum.ToString(Utilities.ResourceStrings.GetString(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.GetString(10356));
            // Rows 25 to 27 take the profile's text fields with no formatting or suffix.
            pageGrid.Rows[25].Cells[column].Value = profile.Note;
            pageGrid.Rows[26].Cells[column].Value = profile.Title;
            pageGrid.Rows[27].Cells[column].Value = profile.Category;
            // Row 28 uses the same separator resource as row 0, between Labels and Aliases.
            pageGrid.Rows[28].Cells[column].Value = profile.Labels+Utilities.ResourceStrings.GetString(11168)+profile.Aliases;
        }

        /// <summary>
        /// Builds the line one byte at a time, each byte cast straight to a char, so multi-byte
        /// characters are not decoded.
        /// </summary>
        private string ReadSerialLine(SerialPort port)
        {
            string line = "";
            // Stops once the text ends with the terminator from resource 10524, which stays in the
            // returned string, or once it reaches 500 characters, so a stream without a terminator
            // still ends.
            while (!line.EndsWith(Utilities.ResourceStrings.GetString(10524)) && line.Length < 500)
            {
                // ReadByte blocks until a byte arrives or the port's read timeout is reached.
                line += ((char)(port.ReadByte())).ToString();
            }
            return line;
        }

        /// <summary>
        /// Splits the text into feature reports of reportLength bytes, each carrying reportLength -
        /// 1 payload bytes after a leading zero byte.
        /// </summary>
        private void SendFeatureReports(HidSharp.HidStream stream, string text, int reportLength)
        {
            // This resource flag makes the method return before anything is encoded or sent.
            if (Utilities.ResourceStrings.CheckFlag(460))
            {
                return;
            }
            // The suffix from resource 13452 is appended before ASCII encoding, so it is sent as
            // the tail of the payload.
            byte[] data = System.Text.Encoding.ASCII.GetBytes(text + Utilities.ResourceStrings.GetString(13452));
            byte[] report = new byte[reportLength];
            // Byte 0 stays zero in every report and is never overwritten by payload.
            report[0] = 0;
            int offset = 0;
            // Example: 10 data bytes with reportLength 9 give 8 payload bytes per report; the
            // first report carries bytes 0 to 7, and the second carries bytes 8 and 9 followed by
            // six zeros.
            while (offset < data.Length)
            {
                for (int i = 1; i < report.Length; i++)
                {
                    // Past the end of the data the rest of the report is zero-filled, which also
                    // clears bytes left over from the previous pass.
                    if (offset + i - 1 < data.Length)
                        report[i] = data[offset + i - 1];
                    else
                        report[i] = 0;
                }
                // Each report is logged as hex before it is sent, so the log also shows a report
                // whose SetFeature call throws.
                WriteLog(App.Strings.StringTable.Lookup(137991) + DeviceProtocol.DeviceDataHelpers.BytesToHexString(report),false);
                stream.SetFeature(report);
                // Advances by the payload size only, because byte 0 of each report holds no data.
                offset = offset + report.Length - 1;
            }
        }
    }
}
