using System;
using System.Windows.Forms;
using App.Filtering;
using App.RuleEditor;
using Dialogs.ItemEditor;
using Utilities;
using Configuration;
using Alerts;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        private System.Windows.Forms.ListBox meterList;

        /// <summary>
        /// Lists the alert rules in rulesGrid, one row per rule in the order of Records, so a row
        /// index is the rule's index: number, name, conditions, URL, then the three parts of the
        /// status line. The network meters are listed in meterList by name, in the order of jd.
        /// </summary>
        private void FillRulesGrid()
        {
            rulesGrid.Rows.Clear();
            for (int i = 0; i < AppSettings.Records.Count; i++)
            {
                AlertRule rule = AppSettings.Records[i];
                string[] status = BuildStatusText(rule).Split('\v', '\f');
                rulesGrid.Rows.Add((i + 1).ToString(), rule.ain, GetRuleText(rule), rule.aix, status[0], status[1], status[2]);
            }
            meterList.Items.Clear();
            for (int i = 0; i < AppSettings.jd.Count; i++)
            {
                meterList.Items.Add(AppSettings.jd[i].Name);
            }
        }

        /// <summary>
        /// Describes the conditions of a rule: slot 0 always, then each slot up to the first
        /// connector 0 or below, which adds only its connector text, as the rule tester does.
        /// </summary>
        private string GetRuleText(AlertRule rule)
        {
            string text = "";
            for (int i = 0; i < 5; i++)
            {
                if (rule.States[i] <= 0 && i != 0)
                {
                    text += GetConnectorText(rule, i);
                    break;
                }
                text += GetConnectorText(rule, i) + GetVariableText(rule.aip[i]) + GetOperatorText(rule.aiq[i]) + GetStatusLabel(rule.air[i], rule.aip[i]);
            }
            return text;
        }

        /// <summary>
        /// Variables 0 to 6 have names; 7 and 8 show their number; from 9 on a variable is the
        /// network meter jd[variable - 9], shown by name, or by number when jd is shorter.
        /// </summary>
        private string GetVariableText(int variable)
        {
            int[] ids = { 10476, 10480, 10484, 10488, 10492, 10496, 10500 };
            if (variable >= 0 && variable < ids.Length)
            {
                return ResourceStrings.GetString(ids[variable]);
            }
            if (variable > 8 && AppSettings.jd.Count > variable - 9)
            {
                return AppSettings.jd[variable - 9].Name;
            }
            return variable.ToString();
        }

        /// <summary>
        /// Operators 0 to 5; any other code gives an empty string.
        /// </summary>
        private string GetOperatorText(int op)
        {
            int[] ids = { 10512, 10516, 10520, 10524, 10528, 10532 };
            if (op >= 0 && op < ids.Length)
            {
                return ResourceStrings.GetString(ids[op]);
            }
            return "";
        }

        /// <summary>
        /// Opens the selected rule in FilterForm; on OK the edited rule is stored, saved and the
        /// grid refilled. With no selected row, or a row past the saved list, nothing opens.
        /// </summary>
        private void EditSelectedRule(object sender, EventArgs e)
        {
            if (rulesGrid.SelectedRows.Count == 0) return;
            int rowIndex = rulesGrid.SelectedRows[0].Index;
            if (rowIndex >= AppSettings.Records.Count) return;
            using (FilterForm form = new FilterForm(AppSettings.Records[rowIndex]))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    AppSettings.Records[rowIndex] = form.Criteria;
                    AppSettings.Save();
                    FillRulesGrid();
                }
            }
        }

        /// <summary>
        /// Opens the selected rule in the rule tester, which evaluates it live against typed
        /// values and can call its URL; the rule itself is not changed.
        /// </summary>
        private void OnTestRuleClick(object sender, EventArgs e)
        {
            if (rulesGrid.SelectedRows.Count == 0) return;
            int rowIndex = rulesGrid.SelectedRows[0].Index;
            if (rowIndex >= AppSettings.Records.Count) return;
            using (RuleEditorForm form = new RuleEditorForm(AppSettings.Records[rowIndex]))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the double-clicked network meter in ItemEditorForm; on OK the edited meter is
        /// saved and the lists refilled. With no selected meter nothing opens.
        /// </summary>
        private void OnMeterListDoubleClick(object sender, EventArgs e)
        {
            int index = meterList.SelectedIndex;
            if (index < 0 || index >= AppSettings.jd.Count) return;
            using (ItemEditorForm form = new ItemEditorForm(AppSettings.jd[index]))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    AppSettings.Save();
                    FillRulesGrid();
                }
            }
        }
    }
}
