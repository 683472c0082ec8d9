namespace App.RuleEditor {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alerts;
    using Utilities;

    public class RuleEditorForm : Form {
        public AlertRule CurrentRule;
        private decimal lastValue4;
        private decimal lastValue6;
        private int selectedState;
        private IContainer components = null;
        private Button okButton;
        private FontDialog fontDialog;
        private ColorDialog colorDialog;
        private ToolTip toolTip;
        private GroupBox testValuesGroupBox;
        private GroupBox ruleGroupBox;
        private TextBox ruleTextBox;
        private ComboBox stateComboBox;
        private Label stateLabel;
        private Label value4Label;
        private Label value3Label;
        private Label value2Label;
        private Label value1Label;
        private TextBox value4TextBox;
        private TextBox value3TextBox;
        private TextBox value2TextBox;
        private TextBox value1TextBox;
        private TextBox value6TextBox;
        private TextBox value5TextBox;
        private Label value6Label;
        private Label value5Label;
        private Label resultValueLabel;
        private Label resultLabel;
        private Label ruleLabel;
        private System.Windows.Forms.Timer evaluateTimer;
        private Button testUrlButton;
        private GroupBox urlGroupBox;
        private TextBox urlTextBox;
        private Label urlResponseValueLabel;
        private Label urlResponseLabel;

        /// <summary>
        /// The dialog keeps the passed rule and reads it on every tick and URL test. Selecting
        /// index 0 first sets the state before the first tick.
        /// </summary>
        public RuleEditorForm(AlertRule rule) {
            InitializeComponent();
            this.CurrentRule = rule;
            this.stateComboBox.SelectedIndex = 0;
            this.ruleTextBox.Text = this.DescribeRule(rule);
            this.urlTextBox.Text = rule.aix;
        }

        private string DescribeRule(AlertRule rule) {
            string text = "";
            for (int slot = 0; slot < 5; slot++) {
                // Mirrors the evaluation cutoff: slot 0 is always described, and the first later
                // slot with connector 0 or below adds only its connector text before stopping, so
                // the text and the tick agree on rule length.
                if ((rule.aio[slot] <= 0) && (slot != 0)) {
                    text = text + this.DescribeConnector(rule, slot);
                    break;
                }
                text = (((text + this.DescribeConnector(rule, slot)) + this.DescribeVariable(rule.aip[slot])) + this.DescribeOperator(rule.aiq[slot])) + this.DescribeValue(rule.air[slot], rule.aip[slot]);
            }
            return text;
        }

        private string DescribeVariable(int i) {
            if (i == 0) {
                return ResourceStrings.bdu(10476);
            }
            if (i == 1) {
                return ResourceStrings.bdu(10480);
            }
            if (i == 2) {
                return ResourceStrings.bdu(10484);
            }
            if (i == 3) {
                return ResourceStrings.bdu(10488);
            }
            if (i == 4) {
                return ResourceStrings.bdu(10492);
            }
            if (i == 5) {
                return ResourceStrings.bdu(10496);
            }
            if (i == 6) {
                return ResourceStrings.bdu(10500);
            }
            return "";
        }

        private string DescribeValue(int value, int variable) {
            // For variable 0 (state) the value is shown as one of the two state names rather than
            // a number.
            if (variable != 0) {
                return value.ToString();
            }
            if (value != 0) {
                return ResourceStrings.bdu(10504);
            }
            return ResourceStrings.bdu(10508);
        }

        private string DescribeOperator(int i) {
            if (i == 0) {
                return ResourceStrings.bdu(10512);
            }
            if (i == 1) {
                return ResourceStrings.bdu(10516);
            }
            if (i == 2) {
                return ResourceStrings.bdu(10520);
            }
            if (i == 3) {
                return ResourceStrings.bdu(10524);
            }
            if (i == 4) {
                return ResourceStrings.bdu(10528);
            }
            if (i == 5) {
                return ResourceStrings.bdu(10532);
            }
            return "";
        }

        private string DescribeConnector(AlertRule rule, int slot) {
            if (slot == 0) {
                return ResourceStrings.bdu(10536);
            }
            if (rule.aio[slot] == 0) {
                return ResourceStrings.bdu(10540);
            }
            if (rule.aio[slot] == 1) {
                return ResourceStrings.bdu(10544);
            }
            if (rule.aio[slot] == 2) {
                return ResourceStrings.bdu(10548);
            }
            if (rule.aio[slot] == 3) {
                return ResourceStrings.bdu(10552);
            }
            if (rule.aio[slot] == 4) {
                return ResourceStrings.bdu(10556);
            }
            return "";
        }

        private void OkButton_Click(object obj, System.EventArgs eventArgs) {
        }

        private void EvaluateTimer_Tick(object obj, System.EventArgs eventArgs) {
            // Runs every 400 ms on the UI thread; any text that fails decimal.Parse counts as 0,
            // so an empty box evaluates as zero.
            decimal value1;
            decimal value2;
            decimal value3;
            decimal value5;
            try {
                value1 = decimal.Parse(this.value1TextBox.Text);
            }
            catch (System.Exception) {
                value1 = 0M;
            }
            try {
                value2 = decimal.Parse(this.value2TextBox.Text);
            }
            catch (System.Exception) {
                value2 = 0M;
            }
            try {
                value3 = decimal.Parse(this.value3TextBox.Text);
            }
            catch (System.Exception) {
                value3 = 0M;
            }
            // The fifth text box feeds variable 5; variables 4 and 6 come from the fields kept
            // between ticks.
            try {
                value5 = decimal.Parse(this.value5TextBox.Text);
            }
            catch (System.Exception) {
                value5 = 0M;
            }
            // Unlike the other inputs, an unparsable entry here keeps the previous tick's value in
            // the field instead of falling back to 0.
            try {
                this.lastValue4 = decimal.Parse(this.value4TextBox.Text);
            }
            catch (System.Exception) {
            }
            try {
                this.lastValue6 = decimal.Parse(this.value6TextBox.Text);
            }
            catch (System.Exception) {
            }
            // State is the combo box index, so 0 or 1 in the order the items were added.
            this.selectedState = this.stateComboBox.SelectedIndex;
            AlertRule rule = this.CurrentRule;
            bool[] results = new bool[5];
            for (int i = 0; i < 5; i++) {
                // Slot 0 is always evaluated; a later slot with connector 0 or below ends the
                // rule, and its results entry stays false.
                if ((rule.aio[i] <= 0) && (i != 0)) {
                    break;
                }
                results[i] = this.EvaluateCondition(rule.aip[i], rule.aiq[i], rule.air[i], value1, value2, value3, value5);
            }
            // Connector codes 3 and 4 bind tighter than 1 and 2: each 3 (or) / 4 (and) merges its
            // condition, left to right, into the first slot of its chain, so a run like c0 AND c1
            // OR c2 with codes 4 then 1 becomes (c0&&c1)||c2, and T AND T AND F with codes 4, 4
            // becomes false in slot 0.
            int head = 0;
            for (int j = 1; j < 5; j++) {
                if (rule.aio[j] == 3) {
                    results[head] = results[head] || results[j];
                }
                else if (rule.aio[j] == 4) {
                    results[head] = results[head] && results[j];
                }
                else if (rule.aio[j] == 0) {
                    break;
                }
                else {
                    head = j;
                }
            }
            bool result = results[0];
            // Second pass folds the slots left to right with codes 1 (or) and 2 (and); slots
            // joined by 3 or 4 are skipped, their value already merged into the first slot of
            // their chain.
            for (int k = 1; k < 5; k++) {
                if (rule.aio[k] == 1) {
                    result = result || results[k];
                }
                else if (rule.aio[k] == 2) {
                    result = result && results[k];
                }
                else if (rule.aio[k] == 0) {
                    break;
                }
            }
            if (result) {
                this.resultValueLabel.Text = ResourceStrings.bdu(10564);
                this.resultValueLabel.ForeColor = Color.Green;
            }
            else {
                this.resultValueLabel.Text = ResourceStrings.bdu(10560);
                this.resultValueLabel.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Compares after decimal.ToInt32, which truncates toward zero: 2.9 compares as 2 and -2.9
        /// as -2. Values outside the Int32 range throw, and nothing in this timer handler catches
        /// that. An unknown operator code yields false.
        /// </summary>
        private bool EvaluateCondition(int variable, int op, int threshold, decimal value1, decimal value2, decimal value3, decimal value5) {
            decimal value;
            if (variable == 0) {
                value = this.selectedState;
            }
            else if (variable == 1) {
                value = value1;
            }
            else if (variable == 2) {
                value = value2;
            }
            else if (variable == 3) {
                value = value3;
            }
            else if (variable == 4) {
                value = this.lastValue4;
            }
            else if (variable == 5) {
                value = value5;
            }
            else if (variable != 6) {
                value = 0M;
            }
            else {
                value = this.lastValue6;
            }
            if (op == 0) {
                return decimal.ToInt32(value) == threshold;
            }
            if (op == 1) {
                return decimal.ToInt32(value) != threshold;
            }
            if (op == 2) {
                return decimal.ToInt32(value) < threshold;
            }
            if (op == 3) {
                return decimal.ToInt32(value) > threshold;
            }
            if (op == 4) {
                return decimal.ToInt32(value) <= threshold;
            }
            if (op != 5) {
                return false;
            }
            return decimal.ToInt32(value) >= threshold;
        }

        private void TestUrlButton_Click(object obj, System.EventArgs eventArgs) {
            try {
                System.Net.WebRequest webRequest = System.Net.WebRequest.Create(this.CurrentRule.aix);
                // Basic authentication is added only when a user name is set; the header value is
                // the prefix plus Base64 of user, separator and password in the system default
                // encoding.
                if (this.CurrentRule.aiy != "") {
                    string s = this.CurrentRule.aiy + ResourceStrings.bdu(10568) + this.CurrentRule.aiz;
                    string text = System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(s));
                    webRequest.Headers[ResourceStrings.bdu(10572)] = ResourceStrings.bdu(10576) + text;
                }
                // Blocks the UI thread until the reply arrives; any failure, including a bad URL,
                // is shown in the label together with the exception message.
                this.urlResponseValueLabel.Text = new System.IO.StreamReader(webRequest.GetResponse().GetResponseStream()).ReadToEnd();
            }
            catch (System.Exception e) {
                this.urlResponseValueLabel.Text = ResourceStrings.bdu(10580) + e.Message;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            this.okButton = new Button();
            this.fontDialog = new FontDialog();
            this.colorDialog = new ColorDialog();
            this.toolTip = new ToolTip(this.components);
            this.testValuesGroupBox = new GroupBox();
            this.value6TextBox = new TextBox();
            this.value5TextBox = new TextBox();
            this.value6Label = new Label();
            this.value5Label = new Label();
            this.value4TextBox = new TextBox();
            this.value3TextBox = new TextBox();
            this.value2TextBox = new TextBox();
            this.value1TextBox = new TextBox();
            this.value4Label = new Label();
            this.value3Label = new Label();
            this.value2Label = new Label();
            this.value1Label = new Label();
            this.stateLabel = new Label();
            this.stateComboBox = new ComboBox();
            this.ruleGroupBox = new GroupBox();
            this.resultValueLabel = new Label();
            this.resultLabel = new Label();
            this.ruleLabel = new Label();
            this.ruleTextBox = new TextBox();
            this.evaluateTimer = new System.Windows.Forms.Timer(this.components);
            this.testUrlButton = new Button();
            this.urlGroupBox = new GroupBox();
            this.urlTextBox = new TextBox();
            this.urlResponseValueLabel = new Label();
            this.urlResponseLabel = new Label();
            this.testValuesGroupBox.SuspendLayout();
            this.ruleGroupBox.SuspendLayout();
            this.urlGroupBox.SuspendLayout();
            base.SuspendLayout();
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new Point(789, 0x223);
            this.okButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.okButton.Name = ResourceStrings.bdu(10368);
            this.okButton.Size = new Size(0x77, 0x22);
            this.okButton.TabIndex = 1;
            this.okButton.Tag = ResourceStrings.bdu(10372);
            this.okButton.Text = ResourceStrings.bdu(10376);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += OkButton_Click;
            this.toolTip.AutoPopDelay = 0x4e20;
            this.toolTip.InitialDelay = 500;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            this.testValuesGroupBox.Controls.Add(this.value6TextBox);
            this.testValuesGroupBox.Controls.Add(this.value5TextBox);
            this.testValuesGroupBox.Controls.Add(this.value6Label);
            this.testValuesGroupBox.Controls.Add(this.value5Label);
            this.testValuesGroupBox.Controls.Add(this.value4TextBox);
            this.testValuesGroupBox.Controls.Add(this.value3TextBox);
            this.testValuesGroupBox.Controls.Add(this.value2TextBox);
            this.testValuesGroupBox.Controls.Add(this.value1TextBox);
            this.testValuesGroupBox.Controls.Add(this.value4Label);
            this.testValuesGroupBox.Controls.Add(this.value3Label);
            this.testValuesGroupBox.Controls.Add(this.value2Label);
            this.testValuesGroupBox.Controls.Add(this.value1Label);
            this.testValuesGroupBox.Controls.Add(this.stateLabel);
            this.testValuesGroupBox.Controls.Add(this.stateComboBox);
            this.testValuesGroupBox.Location = new Point(12, 12);
            this.testValuesGroupBox.Name = ResourceStrings.bdu(10584);
            this.testValuesGroupBox.Size = new Size(0x380, 0x129);
            this.testValuesGroupBox.TabIndex = 42;
            this.testValuesGroupBox.TabStop = false;
            this.testValuesGroupBox.Text = ResourceStrings.bdu(10588);
            this.value6TextBox.Location = new Point(0xa3, 0x100);
            this.value6TextBox.Name = ResourceStrings.bdu(10592);
            this.value6TextBox.Size = new Size(0x2c0, 0x1a);
            this.value6TextBox.TabIndex = 0x4a;
            this.value6TextBox.Text = ResourceStrings.bdu(544);
            this.value5TextBox.Location = new Point(0xa3, 220);
            this.value5TextBox.Name = ResourceStrings.bdu(10596);
            this.value5TextBox.Size = new Size(0x2c0, 0x1a);
            this.value5TextBox.TabIndex = 0x49;
            this.value5TextBox.Text = ResourceStrings.bdu(544);
            this.value6Label.AutoSize = true;
            this.value6Label.Location = new Point(0x19, 0x103);
            this.value6Label.Name = ResourceStrings.bdu(10600);
            this.value6Label.Size = new Size(0x80, 20);
            this.value6Label.TabIndex = 0x48;
            this.value6Label.Text = ResourceStrings.bdu(10604);
            this.value5Label.AutoSize = true;
            this.value5Label.Location = new Point(0x19, 0xdf);
            this.value5Label.Name = ResourceStrings.bdu(10408);
            this.value5Label.Size = new Size(0x5f, 20);
            this.value5Label.TabIndex = 0x47;
            this.value5Label.Text = ResourceStrings.bdu(10608);
            this.value4TextBox.Location = new Point(0xa3, 0xb6);
            this.value4TextBox.Name = ResourceStrings.bdu(10612);
            this.value4TextBox.Size = new Size(0x2c0, 0x1a);
            this.value4TextBox.TabIndex = 70;
            this.value4TextBox.Text = ResourceStrings.bdu(544);
            this.value3TextBox.Location = new Point(0xa3, 146);
            this.value3TextBox.Name = ResourceStrings.bdu(10616);
            this.value3TextBox.Size = new Size(0x2c0, 0x1a);
            this.value3TextBox.TabIndex = 0x45;
            this.value3TextBox.Text = ResourceStrings.bdu(544);
            this.value2TextBox.Location = new Point(0xa3, 110);
            this.value2TextBox.Name = ResourceStrings.bdu(10620);
            this.value2TextBox.Size = new Size(0x2c0, 0x1a);
            this.value2TextBox.TabIndex = 0x44;
            this.value2TextBox.Text = ResourceStrings.bdu(544);
            this.value1TextBox.Location = new Point(0xa3, 0x4a);
            this.value1TextBox.Name = ResourceStrings.bdu(10624);
            this.value1TextBox.Size = new Size(0x2c0, 0x1a);
            this.value1TextBox.TabIndex = 0x43;
            this.value1TextBox.Text = ResourceStrings.bdu(544);
            this.value4Label.AutoSize = true;
            this.value4Label.Location = new Point(0x19, 0xb9);
            this.value4Label.Name = ResourceStrings.bdu(10628);
            this.value4Label.Size = new Size(0x71, 20);
            this.value4Label.TabIndex = 0x42;
            this.value4Label.Text = ResourceStrings.bdu(10632);
            this.value3Label.AutoSize = true;
            this.value3Label.Location = new Point(0x19, 0x95);
            this.value3Label.Name = ResourceStrings.bdu(10636);
            this.value3Label.Size = new Size(80, 20);
            this.value3Label.TabIndex = 60;
            this.value3Label.Text = ResourceStrings.bdu(10640);
            this.value2Label.AutoSize = true;
            this.value2Label.Location = new Point(0x19, 0x71);
            this.value2Label.Name = ResourceStrings.bdu(10644);
            this.value2Label.Size = new Size(0x67, 20);
            this.value2Label.TabIndex = 0x36;
            this.value2Label.Text = ResourceStrings.bdu(10648);
            this.value1Label.AutoSize = true;
            this.value1Label.Location = new Point(0x19, 0x4d);
            this.value1Label.Name = ResourceStrings.bdu(10460);
            this.value1Label.Size = new Size(0x77, 20);
            this.value1Label.TabIndex = 0x30;
            this.value1Label.Text = ResourceStrings.bdu(10652);
            this.stateLabel.AutoSize = true;
            this.stateLabel.Location = new Point(0x19, 0x29);
            this.stateLabel.Name = ResourceStrings.bdu(10448);
            this.stateLabel.Size = new Size(0x6f, 20);
            this.stateLabel.TabIndex = 0x2a;
            this.stateLabel.Text = ResourceStrings.bdu(10656);
            this.stateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.stateComboBox.FormattingEnabled = true;
            this.stateComboBox.Items.AddRange(new object[] { ResourceStrings.bdu(10508), ResourceStrings.bdu(10504) });
            this.stateComboBox.Location = new Point(0xa3, 0x26);
            this.stateComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.stateComboBox.Name = ResourceStrings.bdu(10660);
            this.stateComboBox.Size = new Size(0x2c0, 0x1c);
            this.stateComboBox.TabIndex = 40;
            this.stateComboBox.Tag = ResourceStrings.bdu(10404);
            this.ruleGroupBox.Controls.Add(this.resultValueLabel);
            this.ruleGroupBox.Controls.Add(this.resultLabel);
            this.ruleGroupBox.Controls.Add(this.ruleLabel);
            this.ruleGroupBox.Controls.Add(this.ruleTextBox);
            this.ruleGroupBox.Location = new Point(12, 0x13b);
            this.ruleGroupBox.Name = ResourceStrings.bdu(10664);
            this.ruleGroupBox.Size = new Size(0x380, 0x67);
            this.ruleGroupBox.TabIndex = 0x2b;
            this.ruleGroupBox.TabStop = false;
            this.ruleGroupBox.Text = ResourceStrings.bdu(10668);
            this.resultValueLabel.AutoSize = true;
            this.resultValueLabel.Location = new Point(0x73, 0x45);
            this.resultValueLabel.Name = ResourceStrings.bdu(10672);
            this.resultValueLabel.Size = new Size(0x3d, 20);
            this.resultValueLabel.TabIndex = 0x45;
            this.resultValueLabel.Text = ResourceStrings.bdu(10560);
            this.resultLabel.AutoSize = true;
            this.resultLabel.Location = new Point(0x19, 0x45);
            this.resultLabel.Name = ResourceStrings.bdu(10676);
            this.resultLabel.Size = new Size(0x3b, 20);
            this.resultLabel.TabIndex = 0x44;
            this.resultLabel.Text = ResourceStrings.bdu(10680);
            this.ruleLabel.AutoSize = true;
            this.ruleLabel.Location = new Point(0x19, 0x22);
            this.ruleLabel.Name = ResourceStrings.bdu(10440);
            this.ruleLabel.Size = new Size(0x58, 20);
            this.ruleLabel.TabIndex = 0x43;
            this.ruleLabel.Text = ResourceStrings.bdu(10684);
            this.ruleTextBox.Location = new Point(0x77, 0x1f);
            this.ruleTextBox.Name = ResourceStrings.bdu(10688);
            this.ruleTextBox.ReadOnly = true;
            this.ruleTextBox.Size = new Size(0x2ec, 0x1a);
            this.ruleTextBox.TabIndex = 0x2b;
            this.evaluateTimer.Enabled = true;
            this.evaluateTimer.Interval = 400;
            this.evaluateTimer.Tick += EvaluateTimer_Tick;
            this.testUrlButton.Location = new Point(0x1d, 0x1f);
            this.testUrlButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.testUrlButton.Name = ResourceStrings.bdu(10692);
            this.testUrlButton.Size = new Size(0x93, 0x22);
            this.testUrlButton.TabIndex = 0x2c;
            this.testUrlButton.Tag = ResourceStrings.bdu(10372);
            this.testUrlButton.Text = ResourceStrings.bdu(10696);
            this.testUrlButton.UseVisualStyleBackColor = true;
            this.testUrlButton.Click += TestUrlButton_Click;
            this.urlGroupBox.Controls.Add(this.urlResponseValueLabel);
            this.urlGroupBox.Controls.Add(this.urlResponseLabel);
            this.urlGroupBox.Controls.Add(this.urlTextBox);
            this.urlGroupBox.Controls.Add(this.testUrlButton);
            this.urlGroupBox.Location = new Point(12, 0x1a8);
            this.urlGroupBox.Name = ResourceStrings.bdu(10700);
            this.urlGroupBox.Size = new Size(0x380, 0x6c);
            this.urlGroupBox.TabIndex = 70;
            this.urlGroupBox.TabStop = false;
            this.urlGroupBox.Text = ResourceStrings.bdu(10704);
            this.urlTextBox.Location = new Point(0xb7, 0x24);
            this.urlTextBox.Name = ResourceStrings.bdu(10708);
            this.urlTextBox.ReadOnly = true;
            this.urlTextBox.Size = new Size(0x2ac, 0x1a);
            this.urlTextBox.TabIndex = 0x2b;
            this.urlResponseValueLabel.AutoSize = true;
            this.urlResponseValueLabel.Location = new Point(0x73, 0x4f);
            this.urlResponseValueLabel.Name = ResourceStrings.bdu(10712);
            this.urlResponseValueLabel.Size = new Size(0x3d, 20);
            this.urlResponseValueLabel.TabIndex = 0x47;
            this.urlResponseValueLabel.Text = ResourceStrings.bdu(10560);
            this.urlResponseLabel.AutoSize = true;
            this.urlResponseLabel.Location = new Point(0x19, 0x4f);
            this.urlResponseLabel.Name = ResourceStrings.bdu(10420);
            this.urlResponseLabel.Size = new Size(0x3b, 20);
            this.urlResponseLabel.TabIndex = 70;
            this.urlResponseLabel.Text = ResourceStrings.bdu(10680);
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(9f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.ClientSize = new Size(920, 0x252);
            base.Controls.Add(this.urlGroupBox);
            base.Controls.Add(this.ruleGroupBox);
            base.Controls.Add(this.testValuesGroupBox);
            base.Controls.Add(this.okButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            base.Name = ResourceStrings.bdu(10716);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceStrings.bdu(10720);
            this.testValuesGroupBox.ResumeLayout(false);
            this.testValuesGroupBox.PerformLayout();
            this.ruleGroupBox.ResumeLayout(false);
            this.ruleGroupBox.PerformLayout();
            this.urlGroupBox.ResumeLayout(false);
            this.urlGroupBox.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
