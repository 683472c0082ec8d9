using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Configuration;

namespace DeviceMonitor
{
	public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds a named command parameter of the given type holding the value.
        /// </summary>
        private System.Data.SQLite.SQLiteParameter CreateParameter(string name, object value, System.Data.DbType type)
        {
            System.Data.SQLite.SQLiteParameter parameter = new System.Data.SQLite.SQLiteParameter(name, type);
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// Adds a column through AddGridColumn and binds it to the data source member named by
        /// dataPropertyName, so the records set as DataSource fill it.
        /// </summary>
        private void AddStyledColumn(DataGridView grid, string name, string headerText, System.Drawing.Color foreColor, string dataPropertyName)
        {
            AddGridColumn(grid, name, headerText, foreColor);
            grid.Columns[grid.Columns.Count - 1].DataPropertyName = dataPropertyName;
        }

        /// <summary>
        /// Returns 0 for null, DBNull or any value Convert.ToDecimal rejects.
        /// </summary>
        private decimal ToDecimal(object value)
        {
            if (value == null)
            {
                return decimal.Zero;
            }
            decimal result = decimal.Zero;
            try
            {
                result = Convert.ToDecimal(value);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Turns a stored date text into a chart key the way LogCycle keys a live point: a text
        /// longer than a plain day that reads as a date and time gives the time formatted with
        /// lookup 136329 through BuildGroupedCode. A day, month, year or any other text comes back
        /// unchanged.
        /// </summary>
        private string FormatDate(string text)
        {
            DateTime date;
            if (text.Length > 10 && DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
            {
                return BuildGroupedCode(date.ToString(App.Strings.StringTable.Lookup(136329)));
            }
            return text;
        }

        /// <summary>
        /// Charts one row per chosen day from the inverter table: the day's lowest and highest
        /// power, production, energy and cost summed over the four lines, and the sold volume. The
        /// days run from the first to the last date of the list.
        /// </summary>
        private void LoadDailyReport(List<string> pDt)
        {
            List<Catalog.Item> pRegs = new List<Catalog.Item>();
            try
            {
                System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(AppSettings.HistoryConnectionString());
                System.Data.SQLite.SQLiteCommand selectcommand = new System.Data.SQLite.SQLiteCommand("select InverterDate as Date, min (min_0+min_1+min_2+min_3) as Min_Power, max(max_0+max_1+max_2+max_3) as Max_Power, sum(prod_0+prod_1+prod_2+prod_3) as Power, sum(kWh_0+kWh_1+kWh_2+kWh_3) as Kwh, sum(cost_0+cost_1+cost_2+cost_3) as cost, Sellvolume from InvData where InverterDate >= @first and InverterDate <= @last group by InverterDate order by InverterDate", con);
                selectcommand.Parameters.Add(CreateParameter("@first", pDt[0], System.Data.DbType.String));
                selectcommand.Parameters.Add(CreateParameter("@last", pDt[pDt.Count - 1], System.Data.DbType.String));
                System.Data.SQLite.SQLiteDataReader reader = null;
                try
                {
                    con.Open();
                    reader = selectcommand.ExecuteReader();
                    while (reader.Read())
                    {
                        pRegs.Add(new Catalog.Item(FormatDate(DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0])), ToDecimal(reader[1]), ToDecimal(reader[2]), ToDecimal(reader[3]), ToDecimal(reader[4]), ToDecimal(reader[5]), ToDecimal(reader[6])));
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                // As in the other loaders, a failed query leaves one empty row for the chart.
                pRegs.Add(new Catalog.Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
            }
            // 1 is the by-day value LoadHistory passes for its daily mode.
            chartPanel.SetData(InverterLabels(), pRegs, 1, 0);
        }

        /// <summary>
        /// Charts every inverter-table row of the chosen days, with the four lines summed in each
        /// row. The largest number of rows in one day goes to the chart, as BuildSummaryReport does.
        /// </summary>
        private void LoadDatabases(List<string> pDt)
        {
            List<Catalog.Item> pRegs = new List<Catalog.Item>();
            string pTmpDay = "";
            int pCount = 0;
            int pMaxFluxo = 0;
            try
            {
                System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(AppSettings.HistoryConnectionString());
                System.Data.SQLite.SQLiteCommand selectcommand = new System.Data.SQLite.SQLiteCommand("select InverterDate, min_0+min_1+min_2+min_3, max_0+max_1+max_2+max_3, prod_0+prod_1+prod_2+prod_3, kWh_0+kWh_1+kWh_2+kWh_3, cost_0+cost_1+cost_2+cost_3, Sellvolume from InvData where InverterDate >= @first and InverterDate <= @last order by InverterDate", con);
                selectcommand.Parameters.Add(CreateParameter("@first", pDt[0], System.Data.DbType.String));
                selectcommand.Parameters.Add(CreateParameter("@last", pDt[pDt.Count - 1], System.Data.DbType.String));
                System.Data.SQLite.SQLiteDataReader reader = null;
                try
                {
                    con.Open();
                    reader = selectcommand.ExecuteReader();
                    while (reader.Read())
                    {
                        string pDay = DeviceProtocol.DeviceDataHelpers.ToStringOrEmpty(reader[0]);
                        pRegs.Add(new Catalog.Item(FormatDate(pDay), ToDecimal(reader[1]), ToDecimal(reader[2]), ToDecimal(reader[3]), ToDecimal(reader[4]), ToDecimal(reader[5]), ToDecimal(reader[6])));
                        if (pDay != pTmpDay)
                        {
                            pTmpDay = pDay;
                            pCount = 0;
                        }
                        pCount++;
                        pMaxFluxo = Math.Max(pMaxFluxo, pCount);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                pRegs.Add(new Catalog.Item("", decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
            }
            chartPanel.SetData(InverterLabels(), pRegs, pMaxFluxo, 0);
        }

        /// <summary>
        /// Shows the inverter-table rows of the chosen days, all columns, as a table in historyGrid.
        /// </summary>
        private void LoadReadingsIntoGrid(List<string> pDt)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            try
            {
                System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(AppSettings.HistoryConnectionString());
                System.Data.SQLite.SQLiteCommand selectcommand = new System.Data.SQLite.SQLiteCommand("select * from InvData where InverterDate >= @first and InverterDate <= @last order by InverterDate", con);
                selectcommand.Parameters.Add(CreateParameter("@first", pDt[0], System.Data.DbType.String));
                selectcommand.Parameters.Add(CreateParameter("@last", pDt[pDt.Count - 1], System.Data.DbType.String));
                new System.Data.SQLite.SQLiteDataAdapter(selectcommand).Fill(table);
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
            // The columns PopulateResultGrid built for the report records are dropped, so the grid
            // generates one column per table column.
            historyGrid.DataSource = null;
            historyGrid.Columns.Clear();
            historyGrid.DataSource = table;
        }

        /// <summary>
        /// Legend of the inverter-table charts, one entry per value column after the date.
        /// </summary>
        private List<App.Labels.LabelItem> InverterLabels()
        {
            List<App.Labels.LabelItem> pLegs = new List<App.Labels.LabelItem>();
            pLegs.Add(new App.Labels.LabelItem("Min Inverter kW", "", "kW", AppSettings.gq));
            pLegs.Add(new App.Labels.LabelItem("Max Inverter kW", "", "kW", AppSettings.gr));
            pLegs.Add(new App.Labels.LabelItem("Total Inverter kW", "", "kW", AppSettings.gs));
            pLegs.Add(new App.Labels.LabelItem("Inverter kWh", "", "kWh", AppSettings.gs));
            pLegs.Add(new App.Labels.LabelItem("Inverter Cost €", "", "€", AppSettings.gt));
            pLegs.Add(new App.Labels.LabelItem("Sold kWh", "", "kWh", AppSettings.gt));
            return pLegs;
        }
    }
}
