using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Filtering;
using App.RuleEditor;
using DeviceMonitor;
using Alerts;
using Xunit;
using Configuration;

namespace Tests
{
    /// <summary>
    /// The alert rules list: editing a rule in FilterForm, the rule tester's evaluation, and
    /// deleting a rule. Settings are saved to a temp folder and the real ones restored.
    /// </summary>
    public class RulesTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string oldFolder = AppSettings.DataFolder;
        private readonly List<AlertRule> oldRecords = AppSettings.Records;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RulesTests-" + Guid.NewGuid().ToString("N"));

        public RulesTests()
        {
            AppSettings.DataFolder = folder;
        }

        public void Dispose()
        {
            AppSettings.DataFolder = oldFolder;
            AppSettings.Records = oldRecords;
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)Harness.Field(target, name);
        }

        private static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, Any).Invoke(target, args);
        }

        /// <summary>A rule of one condition: variable 1 compared by op with value.</summary>
        private static AlertRule Rule(string name, int op, int value)
        {
            AlertRule rule = new AlertRule { ain = name, aix = "http://127.0.0.1:1/" + name };
            rule.aip[0] = 1;
            rule.aiq[0] = op;
            rule.air[0] = value;
            return rule;
        }

        private static string[] SavedNames()
        {
            AppSettings.Records = null;
            AppSettings.Load();
            return AppSettings.Records.Select(r => r.ain).ToArray();
        }

        /// <summary>
        /// Editing the selected rule: FilterForm opens on it, OK writes the controls back, and
        /// the edited rule is stored, saved and listed; values the user left alone come back as
        /// they were.
        /// </summary>
        [Fact]
        public void RuleEditedInFilterFormComesBackWithTheNewValues()
        {
            AlertRule rule = Rule("Battery full", 3, 50);
            rule.ais[0] = 25;
            rule.aiu[0] = 1;
            rule.aiv = 2;
            AppSettings.Records = new List<AlertRule> { rule, Rule("Grid lost", 0, 1) };
            bool opened = false;
            Exception failure = Harness.RunOnUiThread(() =>
            {
                MainForm form = new MainForm();
                Call(form, "FillRulesGrid");
                DataGridView grid = Field<DataGridView>(form, "rulesGrid");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                Timer timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    FilterForm dialog = Application.OpenForms.OfType<FilterForm>().FirstOrDefault();
                    if (dialog == null) return;
                    timer.Stop();
                    opened = true;
                    try
                    {
                        Field<TextBox>(dialog, "txtName").Text = "Battery nearly full";
                        Field<ComboBox>(dialog, "cmbPathStartAoutPress").SelectedItem = "70";
                        Field<ComboBox>(dialog, "cmbPath0Aout").SelectedIndex = 2;
                        Field<ComboBox>(dialog, "cmbPath0End").SelectedIndex = 2;
                        Field<ComboBox>(dialog, "cmbPath0AoutPlus").SelectedIndex = 2;
                        Field<ComboBox>(dialog, "cmbPath0Press").SelectedItem = "10";
                        Field<Button>(dialog, "btnSubmit").PerformClick();
                    }
                    catch
                    {
                        dialog.Close();
                        throw;
                    }
                };
                timer.Start();
                Call(form, "EditSelectedRule", null, null);
                timer.Dispose();
                Assert.Equal("Battery nearly full", grid.Rows[0].Cells[1].Value);
                form.Dispose();
            }, 30000);
            Assert.Null(failure);
            Assert.True(opened, "FilterForm did not open");
            AlertRule edited = AppSettings.Records[0];
            Assert.Equal("Battery nearly full", edited.ain);
            Assert.Equal(new[] { 0, 2, 0, 0, 0 }, edited.aio);
            Assert.Equal(new[] { 1, 2 }, edited.aip.Take(2));
            Assert.Equal(new[] { 3, 2 }, edited.aiq.Take(2));
            Assert.Equal(new[] { 70, 10 }, edited.air.Take(2));
            Assert.Equal("http://127.0.0.1:1/Battery full", edited.aix);
            Assert.Equal(new[] { 25, 0 }, edited.ais);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0 }, edited.aiu);
            Assert.Equal(2, edited.aiv);
            Assert.Equal(new[] { "Battery nearly full", "Grid lost" }, SavedNames());
            Assert.Equal(70, AppSettings.Records[0].air[0]);
        }

        /// <summary>
        /// value1 > 5, value2 > 5 and value3 > 5 joined by the tight AND (4) and by the plain AND
        /// (2): green only when all three hold.
        /// </summary>
        [Fact]
        public void TesterEvaluatesAThreeConditionAndChain()
        {
            List<string> seen = new List<string>();
            Exception failure = Harness.RunOnUiThread(() =>
            {
                foreach (int connector in new[] { 4, 2 })
                {
                    AlertRule rule = Rule("chain", 3, 5);
                    for (int i = 1; i < 3; i++)
                    {
                        rule.aio[i] = connector;
                        rule.aip[i] = i + 1;
                        rule.aiq[i] = 3;
                        rule.air[i] = 5;
                    }
                    using (RuleEditorForm tester = new RuleEditorForm(rule))
                    {
                        foreach (string values in new[] { "9 9 9", "9 9 1", "1 9 9", "9 1 9" })
                        {
                            string[] value = values.Split(' ');
                            Field<TextBox>(tester, "value1TextBox").Text = value[0];
                            Field<TextBox>(tester, "value2TextBox").Text = value[1];
                            Field<TextBox>(tester, "value3TextBox").Text = value[2];
                            Call(tester, "EvaluateTimer_Tick", null, null);
                            seen.Add(connector + ": " + values + " " + Field<Label>(tester, "resultValueLabel").ForeColor.Name);
                        }
                    }
                }
            }, 30000);
            Assert.Null(failure);
            Assert.Equal(new[]
            {
                "4: 9 9 9 Green", "4: 9 9 1 Red", "4: 1 9 9 Red", "4: 9 1 9 Red",
                "2: 9 9 9 Green", "2: 9 9 1 Red", "2: 1 9 9 Red", "2: 9 1 9 Red"
            }, seen);
        }

        /// <summary>
        /// Deleting the selected rule removes it from the list, the grid and the saved settings;
        /// with no row selected, delete does nothing.
        /// </summary>
        [Fact]
        public void DeletingARuleRemovesTheSelectedOne()
        {
            AppSettings.Records = new List<AlertRule> { Rule("A", 0, 1), Rule("B", 0, 1), Rule("C", 0, 1) };
            string[] listed = null;
            int afterEmptySelection = -1;
            Exception failure = Harness.RunOnUiThread(() =>
            {
                MainForm form = new MainForm();
                Call(form, "FillRulesGrid");
                DataGridView grid = Field<DataGridView>(form, "rulesGrid");
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Call(form, "OnDeleteRuleClick", null, null);
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
                grid.ClearSelection();
                Call(form, "OnDeleteRuleClick", null, null);
                afterEmptySelection = AppSettings.Records.Count;
                form.Dispose();
            }, 30000);
            Assert.Null(failure);
            Assert.Equal(new[] { "A", "C" }, listed);
            Assert.Equal(2, afterEmptySelection);
            Assert.Equal(new[] { "A", "C" }, SavedNames());
        }
    }
}
