using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using App.Labels;
using App.Strings;
using Catalog;
using Ui.Panels;
using Hardware;
using Racing;
using Storage;
using Utilities;
using Configuration;

namespace DeviceMonitor
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the window, then gives the state its starting values: two boards of 16 packs
        /// each feed the 32 channels, and each of the two boards and serial ports has its own
        /// flag slot.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            devices = new List<DeviceProfile>();
            channels = new RaceEntry[32];
            for (int i = 0; i < channels.Length; i++)
            {
                channels[i] = new RaceEntry();
            }
            firstBoardChannels = new RaceEntry[16];
            for (int i = 0; i < firstBoardChannels.Length; i++)
            {
                firstBoardChannels[i] = new RaceEntry();
            }
            secondBoardChannels = new RaceEntry[16];
            for (int i = 0; i < secondBoardChannels.Length; i++)
            {
                secondBoardChannels[i] = new RaceEntry();
            }
            channelEnabled = new bool[2];
            channelMask = new bool[2];
            portBusy = new bool[2];
            liveChartPoints = new List<Item>();
            liveChartLegend = new List<LabelItem>();
            // The live chart's legend: one entry per value of the point LogCycle adds, in its order.
            string[] liveValues = { nameof(DeviceProfile.Adjust), nameof(DeviceProfile.Subtotal), nameof(DeviceProfile.Margin), nameof(DeviceProfile.Buffer), nameof(RaceEntry.FlowRate), nameof(RaceEntry.Level), nameof(RaceEntry.Pressure) };
            for (int i = 0; i < liveValues.Length; i++)
            {
                liveChartLegend.Add(new LabelItem(liveValues[i], "", "", AppSettings.ChartColors[i]));
            }
            packets = new List<Attachment>();
            settingRows = new List<ChoicePanel>();
            // Only the first line of a TCP request is read as the request.
            delimiters = new char[] { '\r', '\n' };
            elapsedTimer = Stopwatch.StartNew();
            criticalLog = new StringBuilder();
            eventLog = new StringBuilder();
            logBuilder = new StringBuilder();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.hoverTips = new System.Windows.Forms.ToolTip(this.components);
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.historyTab = new System.Windows.Forms.TabPage();
            this.detailsTab = new System.Windows.Forms.TabPage();
            this.configTab = new System.Windows.Forms.TabPage();
            this.readingsTab = new System.Windows.Forms.TabPage();
            this.aboutTab = new System.Windows.Forms.TabPage();
            this.exportTab = new System.Windows.Forms.TabPage();
            this.helpTab = new System.Windows.Forms.TabPage();
            this.historySplitter = new System.Windows.Forms.SplitContainer();
            this.hintLabel = new System.Windows.Forms.Label();
            this.filterCombo = new System.Windows.Forms.ComboBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.resetZoomButton = new System.Windows.Forms.Button();
            this.checkB = new System.Windows.Forms.CheckBox();
            this.autoScrollCheck = new System.Windows.Forms.CheckBox();
            this.includeRawCheck = new System.Windows.Forms.CheckBox();
            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.printButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.historyGrid = new System.Windows.Forms.DataGridView();
            this.rawPortCombo = new System.Windows.Forms.ComboBox();
            this.commandLabel = new System.Windows.Forms.Label();
            this.commandInput = new System.Windows.Forms.TextBox();
            this.actionButton = new System.Windows.Forms.Button();
            this.outputBox = new System.Windows.Forms.TextBox();
            this.rawGrid = new System.Windows.Forms.DataGridView();
            this.reportTypeCombo = new System.Windows.Forms.ComboBox();
            this.fromDatePicker = new System.Windows.Forms.DateTimePicker();
            this.toDatePicker = new System.Windows.Forms.DateTimePicker();
            this.applyButton = new System.Windows.Forms.Button();
            this.zoomInButton = new System.Windows.Forms.Button();
            this.zoomOutButton = new System.Windows.Forms.Button();
            this.summaryLayout = new System.Windows.Forms.TableLayoutPanel();
            this.detailRows = new App.Charts.PriceSparkline[18];
            for (int i = 0; i < this.detailRows.Length; i++)
            {
                this.detailRows[i] = new App.Charts.PriceSparkline();
            }
            this.chartSplitter = new System.Windows.Forms.SplitContainer();
            this.chartPanel = new Widgets.ChartControl();
            this.liveChart = new Widgets.ChartControl();
            this.pageGrid = new System.Windows.Forms.DataGridView();
            this.inverterBox = new System.Windows.Forms.ComboBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.siteLabel = new System.Windows.Forms.Label();
            this.modelLabel = new System.Windows.Forms.Label();
            this.serialLabel = new System.Windows.Forms.Label();
            this.gaugePanel = new Ui.Panels.BufferedPanel();
            this.configLayout = new System.Windows.Forms.TableLayoutPanel();
            this.nameLabel = new System.Windows.Forms.Label();
            this.editRuleButton = new System.Windows.Forms.Button();
            this.deleteRuleButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.rulesGrid = new System.Windows.Forms.DataGridView();
            this.timeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.noteColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sendLogButton = new System.Windows.Forms.Button();
            this.statusReportButton = new System.Windows.Forms.Button();
            this.configReportButton = new System.Windows.Forms.Button();
            this.powerReportButton = new System.Windows.Forms.Button();
            this.testButton = new System.Windows.Forms.Button();
            this.meterList = new System.Windows.Forms.ListBox();
            this.downloadButton = new System.Windows.Forms.Button();
            this.versionLabel = new System.Windows.Forms.Label();
            this.logTextBox = new System.Windows.Forms.TextBox();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.scanStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.scanTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.measurementStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.measurementTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.uploadStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.uploadTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statsTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.databaseStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.databaseDetailLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainTabs.SuspendLayout();
            this.historyTab.SuspendLayout();
            this.detailsTab.SuspendLayout();
            this.configTab.SuspendLayout();
            this.readingsTab.SuspendLayout();
            this.aboutTab.SuspendLayout();
            this.exportTab.SuspendLayout();
            this.helpTab.SuspendLayout();
            this.historySplitter.Panel1.SuspendLayout();
            this.historySplitter.Panel2.SuspendLayout();
            this.historySplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rawGrid)).BeginInit();
            this.summaryLayout.SuspendLayout();
            this.chartSplitter.Panel1.SuspendLayout();
            this.chartSplitter.Panel2.SuspendLayout();
            this.chartSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageGrid)).BeginInit();
            this.gaugePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rulesGrid)).BeginInit();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pollTimer
            // 
            this.pollTimer.Interval = 1000;
            this.pollTimer.Tick += new System.EventHandler(this.OnRefreshTick);
            this.pollTimer.Tick += new System.EventHandler(this.OnIdleTick);
            // 
            // mainTabs
            // 
            this.mainTabs.Controls.Add(this.historyTab);
            this.mainTabs.Controls.Add(this.detailsTab);
            this.mainTabs.Controls.Add(this.configTab);
            this.mainTabs.Controls.Add(this.readingsTab);
            this.mainTabs.Controls.Add(this.aboutTab);
            this.mainTabs.Controls.Add(this.exportTab);
            this.mainTabs.Controls.Add(this.helpTab);
            this.mainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabs.Location = new System.Drawing.Point(0, 0);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(1000, 678);
            this.mainTabs.TabIndex = 0;
            this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);
            // 
            // historyTab
            // 
            this.historyTab.Controls.Add(this.historySplitter);
            this.historyTab.Location = new System.Drawing.Point(4, 22);
            this.historyTab.Name = "historyTab";
            this.historyTab.Padding = new System.Windows.Forms.Padding(3);
            this.historyTab.Size = new System.Drawing.Size(992, 652);
            this.historyTab.TabIndex = 0;
            this.historyTab.Tag = StringTable.Lookup(79269);
            this.historyTab.Text = "historyTab";
            this.historyTab.UseVisualStyleBackColor = true;
            // 
            // historySplitter
            // 
            this.historySplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historySplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.historySplitter.Location = new System.Drawing.Point(3, 3);
            this.historySplitter.Name = "historySplitter";
            // 
            // historySplitter.Panel1
            // 
            this.historySplitter.Panel1.Controls.Add(this.hintLabel);
            this.historySplitter.Panel1.Controls.Add(this.filterCombo);
            this.historySplitter.Panel1.Controls.Add(this.searchButton);
            this.historySplitter.Panel1.Controls.Add(this.resetZoomButton);
            this.historySplitter.Panel1.Controls.Add(this.checkB);
            this.historySplitter.Panel1.Controls.Add(this.autoScrollCheck);
            this.historySplitter.Panel1.Controls.Add(this.includeRawCheck);
            this.historySplitter.Panel1.Controls.Add(this.startButton);
            this.historySplitter.Panel1.Controls.Add(this.stopButton);
            this.historySplitter.Panel1.Controls.Add(this.printButton);
            this.historySplitter.Panel1.Controls.Add(this.importButton);
            this.historySplitter.Panel1.Controls.Add(this.closeButton);
            // 
            // historySplitter.Panel2
            // 
            this.historySplitter.Panel2.Controls.Add(this.historyGrid);
            this.historySplitter.Size = new System.Drawing.Size(986, 646);
            this.historySplitter.SplitterDistance = 170;
            this.historySplitter.TabIndex = 0;
            // 
            // hintLabel
            // 
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new System.Drawing.Point(6, 6);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(0, 13);
            this.hintLabel.TabIndex = 0;
            this.hintLabel.Tag = "hintLabel";
            // 
            // filterCombo
            // 
            this.filterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterCombo.FormattingEnabled = true;
            this.filterCombo.Items.AddRange(new object[] {
            "1000",
            "10000",
            "100000"});
            this.filterCombo.Location = new System.Drawing.Point(6, 24);
            this.filterCombo.Name = "filterCombo";
            this.filterCombo.Size = new System.Drawing.Size(155, 21);
            this.filterCombo.TabIndex = 1;
            this.filterCombo.Tag = "filterCombo";
            // 
            // searchButton
            // 
            this.searchButton.Location = new System.Drawing.Point(6, 54);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(155, 28);
            this.searchButton.TabIndex = 2;
            this.searchButton.Tag = "searchButton";
            this.searchButton.Text = "searchButton";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.OnRefreshClick5);
            // 
            // resetZoomButton
            // 
            this.resetZoomButton.Location = new System.Drawing.Point(6, 88);
            this.resetZoomButton.Name = "resetZoomButton";
            this.resetZoomButton.Size = new System.Drawing.Size(155, 28);
            this.resetZoomButton.TabIndex = 3;
            this.resetZoomButton.Tag = "resetZoomButton";
            this.resetZoomButton.Text = "resetZoomButton";
            this.resetZoomButton.UseVisualStyleBackColor = true;
            this.resetZoomButton.Click += new System.EventHandler(this.OnResetClick);
            // 
            // checkB
            // 
            this.checkB.AutoSize = true;
            this.checkB.Location = new System.Drawing.Point(6, 126);
            this.checkB.Name = "checkB";
            this.checkB.Size = new System.Drawing.Size(60, 17);
            this.checkB.TabIndex = 4;
            this.checkB.Tag = "checkB";
            this.checkB.Text = "checkB";
            this.checkB.UseVisualStyleBackColor = true;
            // 
            // autoScrollCheck
            // 
            this.autoScrollCheck.AutoSize = true;
            this.autoScrollCheck.Location = new System.Drawing.Point(6, 150);
            this.autoScrollCheck.Name = "autoScrollCheck";
            this.autoScrollCheck.Size = new System.Drawing.Size(105, 17);
            this.autoScrollCheck.TabIndex = 5;
            this.autoScrollCheck.Tag = "autoScrollCheck";
            this.autoScrollCheck.Text = "autoScrollCheck";
            this.autoScrollCheck.UseVisualStyleBackColor = true;
            // 
            // includeRawCheck
            // 
            this.includeRawCheck.AutoSize = true;
            this.includeRawCheck.Location = new System.Drawing.Point(6, 174);
            this.includeRawCheck.Name = "includeRawCheck";
            this.includeRawCheck.Size = new System.Drawing.Size(110, 17);
            this.includeRawCheck.TabIndex = 6;
            this.includeRawCheck.Tag = "includeRawCheck";
            this.includeRawCheck.Text = "includeRawCheck";
            this.includeRawCheck.UseVisualStyleBackColor = true;
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(6, 204);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(155, 28);
            this.startButton.TabIndex = 7;
            this.startButton.Tag = "startButton";
            this.startButton.Text = "startButton";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Visible = false;
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(6, 238);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(155, 28);
            this.stopButton.TabIndex = 8;
            this.stopButton.Tag = "stopButton";
            this.stopButton.Text = "stopButton";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Visible = false;
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(6, 272);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(155, 28);
            this.printButton.TabIndex = 9;
            this.printButton.Tag = "printButton";
            this.printButton.Text = "printButton";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Visible = false;
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(6, 306);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(155, 28);
            this.importButton.TabIndex = 10;
            this.importButton.Tag = "importButton";
            this.importButton.Text = "importButton";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(6, 340);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(155, 28);
            this.closeButton.TabIndex = 11;
            this.closeButton.Tag = "closeButton";
            this.closeButton.Text = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Visible = false;
            // 
            // historyGrid
            // 
            this.historyGrid.AllowUserToAddRows = false;
            this.historyGrid.AllowUserToDeleteRows = false;
            this.historyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.historyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyGrid.Location = new System.Drawing.Point(0, 0);
            this.historyGrid.Name = "historyGrid";
            this.historyGrid.ReadOnly = true;
            this.historyGrid.Size = new System.Drawing.Size(812, 646);
            this.historyGrid.TabIndex = 0;
            // 
            // detailsTab
            // 
            this.detailsTab.Controls.Add(this.rawGrid);
            this.detailsTab.Controls.Add(this.outputBox);
            this.detailsTab.Controls.Add(this.rawPortCombo);
            this.detailsTab.Controls.Add(this.commandLabel);
            this.detailsTab.Controls.Add(this.commandInput);
            this.detailsTab.Controls.Add(this.actionButton);
            this.detailsTab.Location = new System.Drawing.Point(4, 22);
            this.detailsTab.Name = "detailsTab";
            this.detailsTab.Padding = new System.Windows.Forms.Padding(3, 40, 3, 3);
            this.detailsTab.Size = new System.Drawing.Size(992, 652);
            this.detailsTab.TabIndex = 1;
            this.detailsTab.Tag = StringTable.Lookup(79061);
            this.detailsTab.Text = "detailsTab";
            this.detailsTab.UseVisualStyleBackColor = true;
            // 
            // rawPortCombo
            // 
            this.rawPortCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rawPortCombo.FormattingEnabled = true;
            this.rawPortCombo.Location = new System.Drawing.Point(6, 9);
            this.rawPortCombo.Name = "rawPortCombo";
            this.rawPortCombo.Size = new System.Drawing.Size(260, 21);
            this.rawPortCombo.TabIndex = 0;
            this.rawPortCombo.Tag = "rawPortCombo";
            // 
            // commandLabel
            // 
            this.commandLabel.AutoSize = true;
            this.commandLabel.Location = new System.Drawing.Point(276, 12);
            this.commandLabel.Name = "commandLabel";
            this.commandLabel.Size = new System.Drawing.Size(0, 13);
            this.commandLabel.TabIndex = 1;
            this.commandLabel.Tag = "commandLabel";
            // 
            // commandInput
            // 
            this.commandInput.Location = new System.Drawing.Point(380, 9);
            this.commandInput.Name = "commandInput";
            this.commandInput.Size = new System.Drawing.Size(400, 20);
            this.commandInput.TabIndex = 2;
            // 
            // actionButton
            // 
            this.actionButton.Enabled = false;
            this.actionButton.Location = new System.Drawing.Point(790, 6);
            this.actionButton.Name = "actionButton";
            this.actionButton.Size = new System.Drawing.Size(130, 28);
            this.actionButton.TabIndex = 3;
            this.actionButton.Tag = "actionButton";
            this.actionButton.Text = "actionButton";
            this.actionButton.UseVisualStyleBackColor = true;
            this.actionButton.Click += new System.EventHandler(this.OnActionClick);
            // 
            // outputBox
            // 
            this.outputBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.outputBox.Location = new System.Drawing.Point(3, 40);
            this.outputBox.Multiline = true;
            this.outputBox.Name = "outputBox";
            this.outputBox.ReadOnly = true;
            this.outputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.outputBox.Size = new System.Drawing.Size(986, 200);
            this.outputBox.TabIndex = 4;
            // 
            // rawGrid
            // 
            this.rawGrid.AllowUserToAddRows = false;
            this.rawGrid.AllowUserToDeleteRows = false;
            this.rawGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rawGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rawGrid.Location = new System.Drawing.Point(3, 240);
            this.rawGrid.Name = "rawGrid";
            this.rawGrid.ReadOnly = true;
            this.rawGrid.Size = new System.Drawing.Size(986, 409);
            this.rawGrid.TabIndex = 5;
            // 
            // configTab
            // 
            this.configTab.Controls.Add(this.chartSplitter);
            this.configTab.Controls.Add(this.summaryLayout);
            this.configTab.Controls.Add(this.reportTypeCombo);
            this.configTab.Controls.Add(this.fromDatePicker);
            this.configTab.Controls.Add(this.toDatePicker);
            this.configTab.Controls.Add(this.applyButton);
            this.configTab.Controls.Add(this.zoomInButton);
            this.configTab.Controls.Add(this.zoomOutButton);
            this.configTab.Location = new System.Drawing.Point(4, 22);
            this.configTab.Name = "configTab";
            this.configTab.Padding = new System.Windows.Forms.Padding(3, 40, 3, 3);
            this.configTab.Size = new System.Drawing.Size(992, 652);
            this.configTab.TabIndex = 2;
            this.configTab.Tag = "";
            this.configTab.Text = "configTab";
            this.configTab.UseVisualStyleBackColor = true;
            // 
            // reportTypeCombo
            // 
            this.reportTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.reportTypeCombo.FormattingEnabled = true;
            this.reportTypeCombo.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14"});
            this.reportTypeCombo.Location = new System.Drawing.Point(6, 9);
            this.reportTypeCombo.Name = "baudCombo";
            this.reportTypeCombo.Size = new System.Drawing.Size(220, 21);
            this.reportTypeCombo.TabIndex = 0;
            this.reportTypeCombo.Tag = "baudCombo";
            this.reportTypeCombo.SelectedIndexChanged += new System.EventHandler(this.UpdateDatePickerVisibility);
            // 
            // fromDatePicker
            // 
            this.fromDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.fromDatePicker.Location = new System.Drawing.Point(236, 9);
            this.fromDatePicker.Name = "fromDatePicker";
            this.fromDatePicker.Size = new System.Drawing.Size(110, 20);
            this.fromDatePicker.TabIndex = 1;
            this.fromDatePicker.ValueChanged += new System.EventHandler(this.HandlePlaceholderEvent);
            // 
            // toDatePicker
            // 
            this.toDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.toDatePicker.Location = new System.Drawing.Point(356, 9);
            this.toDatePicker.Name = "endDate";
            this.toDatePicker.Size = new System.Drawing.Size(110, 20);
            this.toDatePicker.TabIndex = 2;
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(476, 6);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(130, 28);
            this.applyButton.TabIndex = 3;
            this.applyButton.Tag = "applyButton";
            this.applyButton.Text = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.OnGenerateClicked);
            // 
            // zoomInButton
            // 
            this.zoomInButton.Location = new System.Drawing.Point(616, 6);
            this.zoomInButton.Name = "zoomInButton";
            this.zoomInButton.Size = new System.Drawing.Size(100, 28);
            this.zoomInButton.TabIndex = 4;
            this.zoomInButton.Tag = "zoomInButton";
            this.zoomInButton.Text = "zoomInButton";
            this.zoomInButton.UseVisualStyleBackColor = true;
            this.zoomInButton.Visible = false;
            // 
            // zoomOutButton
            // 
            this.zoomOutButton.Location = new System.Drawing.Point(726, 6);
            this.zoomOutButton.Name = "zoomOutButton";
            this.zoomOutButton.Size = new System.Drawing.Size(100, 28);
            this.zoomOutButton.TabIndex = 5;
            this.zoomOutButton.Tag = "zoomOutButton";
            this.zoomOutButton.Text = "zoomOutButton";
            this.zoomOutButton.UseVisualStyleBackColor = true;
            this.zoomOutButton.Visible = false;
            // 
            // summaryLayout
            // 
            this.summaryLayout.ColumnCount = 3;
            this.summaryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.summaryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.summaryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
            for (int i = 0; i < this.detailRows.Length; i++)
            {
                this.summaryLayout.Controls.Add(this.detailRows[i], i % 3, i / 3);
            }
            this.summaryLayout.Dock = System.Windows.Forms.DockStyle.Left;
            this.summaryLayout.Location = new System.Drawing.Point(3, 40);
            this.summaryLayout.Name = "summaryLayout";
            this.summaryLayout.RowCount = 6;
            for (int i = 0; i < this.summaryLayout.RowCount; i++)
            {
                this.summaryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            }
            this.summaryLayout.Size = new System.Drawing.Size(480, 609);
            this.summaryLayout.TabIndex = 6;
            // 
            // detailRows
            // 
            for (int i = 0; i < this.detailRows.Length; i++)
            {
                this.detailRows[i].Name = "detailRow" + i.ToString();
                this.detailRows[i].TabIndex = i;
                this.detailRows[i].Tag = this.detailRows[i].Name;
            }
            // 
            // chartSplitter
            // 
            this.chartSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartSplitter.Location = new System.Drawing.Point(483, 40);
            this.chartSplitter.Name = "chartSplitter";
            this.chartSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // chartSplitter.Panel1
            // 
            this.chartSplitter.Panel1.Controls.Add(this.chartPanel);
            // 
            // chartSplitter.Panel2
            // 
            this.chartSplitter.Panel2.Controls.Add(this.liveChart);
            this.chartSplitter.Size = new System.Drawing.Size(506, 609);
            this.chartSplitter.SplitterDistance = 300;
            this.chartSplitter.TabIndex = 7;
            // 
            // chartPanel
            // 
            this.chartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPanel.Location = new System.Drawing.Point(0, 0);
            this.chartPanel.Name = "chartPanel";
            this.chartPanel.Size = new System.Drawing.Size(506, 300);
            this.chartPanel.TabIndex = 0;
            // 
            // liveChart
            // 
            this.liveChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.liveChart.Location = new System.Drawing.Point(0, 0);
            this.liveChart.Name = "columnLayout";
            this.liveChart.Size = new System.Drawing.Size(506, 305);
            this.liveChart.TabIndex = 0;
            // 
            // readingsTab
            // 
            this.readingsTab.Controls.Add(this.pageGrid);
            this.readingsTab.Location = new System.Drawing.Point(4, 22);
            this.readingsTab.Name = "readingsTab";
            this.readingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.readingsTab.Size = new System.Drawing.Size(992, 652);
            this.readingsTab.TabIndex = 3;
            this.readingsTab.Tag = StringTable.Lookup(80258);
            this.readingsTab.Text = "readingsTab";
            this.readingsTab.UseVisualStyleBackColor = true;
            // 
            // pageGrid
            // 
            this.pageGrid.AllowUserToAddRows = false;
            this.pageGrid.AllowUserToDeleteRows = false;
            this.pageGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.pageGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGrid.Location = new System.Drawing.Point(3, 3);
            this.pageGrid.Name = "pageGrid";
            this.pageGrid.ReadOnly = true;
            this.pageGrid.Size = new System.Drawing.Size(986, 646);
            this.pageGrid.TabIndex = 0;
            this.pageGrid.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.OnReadingsRowPrePaint);
            // 
            // aboutTab
            // 
            this.aboutTab.Controls.Add(this.gaugePanel);
            this.aboutTab.Controls.Add(this.inverterBox);
            this.aboutTab.Controls.Add(this.connectButton);
            this.aboutTab.Controls.Add(this.siteLabel);
            this.aboutTab.Controls.Add(this.modelLabel);
            this.aboutTab.Controls.Add(this.serialLabel);
            this.aboutTab.Location = new System.Drawing.Point(4, 22);
            this.aboutTab.Name = "aboutTab";
            this.aboutTab.Padding = new System.Windows.Forms.Padding(3, 40, 3, 3);
            this.aboutTab.Size = new System.Drawing.Size(992, 652);
            this.aboutTab.TabIndex = 4;
            this.aboutTab.Tag = StringTable.Lookup(79238);
            this.aboutTab.Text = "aboutTab";
            this.aboutTab.UseVisualStyleBackColor = true;
            // 
            // inverterBox
            // 
            this.inverterBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.inverterBox.FormattingEnabled = true;
            this.inverterBox.SelectedIndexChanged += new System.EventHandler(this.OnInverterSelected);
            this.inverterBox.Location = new System.Drawing.Point(6, 9);
            this.inverterBox.Name = "inverterBox";
            this.inverterBox.Size = new System.Drawing.Size(260, 21);
            this.inverterBox.TabIndex = 0;
            this.inverterBox.Tag = "inverterBox";
            // 
            // connectButton
            // 
            this.connectButton.Location = new System.Drawing.Point(276, 6);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(130, 28);
            this.connectButton.TabIndex = 1;
            this.connectButton.Tag = "connectButton";
            this.connectButton.Text = "connectButton";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Visible = false;
            // 
            // siteLabel
            // 
            this.siteLabel.AutoSize = true;
            this.siteLabel.Location = new System.Drawing.Point(420, 12);
            this.siteLabel.Name = "siteLabel";
            this.siteLabel.Size = new System.Drawing.Size(0, 13);
            this.siteLabel.TabIndex = 2;
            this.siteLabel.Tag = "siteLabel";
            // 
            // modelLabel
            // 
            this.modelLabel.AutoSize = true;
            this.modelLabel.Location = new System.Drawing.Point(600, 12);
            this.modelLabel.Name = "modelLabel";
            this.modelLabel.Size = new System.Drawing.Size(0, 13);
            this.modelLabel.TabIndex = 3;
            this.modelLabel.Tag = "modelLabel";
            // 
            // serialLabel
            // 
            this.serialLabel.AutoSize = true;
            this.serialLabel.Location = new System.Drawing.Point(780, 12);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(0, 13);
            this.serialLabel.TabIndex = 4;
            this.serialLabel.Tag = "serialLabel";
            // 
            // gaugePanel
            // 
            this.gaugePanel.AutoScroll = true;
            this.gaugePanel.Controls.Add(this.nameLabel);
            this.gaugePanel.Controls.Add(this.configLayout);
            this.gaugePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gaugePanel.Location = new System.Drawing.Point(3, 40);
            this.gaugePanel.Name = "gaugePanel";
            this.gaugePanel.Size = new System.Drawing.Size(986, 609);
            this.gaugePanel.TabIndex = 5;
            // 
            // configLayout
            // 
            this.configLayout.AutoSize = true;
            this.configLayout.ColumnCount = 4;
            this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.configLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.configLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.configLayout.Location = new System.Drawing.Point(0, 0);
            this.configLayout.Name = "configLayout";
            this.configLayout.RowCount = 0;
            this.configLayout.Size = new System.Drawing.Size(986, 0);
            this.configLayout.TabIndex = 0;
            this.configLayout.Visible = false;
            // 
            // nameLabel
            // 
            this.nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameLabel.Location = new System.Drawing.Point(0, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(986, 609);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Tag = "nameLabel";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // exportTab
            // 
            this.exportTab.Controls.Add(this.rulesGrid);
            this.exportTab.Controls.Add(this.meterList);
            this.exportTab.Controls.Add(this.testButton);
            this.exportTab.Controls.Add(this.editRuleButton);
            this.exportTab.Controls.Add(this.deleteRuleButton);
            this.exportTab.Controls.Add(this.saveButton);
            this.exportTab.Location = new System.Drawing.Point(4, 22);
            this.exportTab.Name = "exportTab";
            this.exportTab.Padding = new System.Windows.Forms.Padding(3, 40, 3, 3);
            this.exportTab.Size = new System.Drawing.Size(992, 652);
            this.exportTab.TabIndex = 5;
            this.exportTab.Tag = StringTable.Lookup(79290);
            this.exportTab.Text = "exportTab";
            this.exportTab.UseVisualStyleBackColor = true;
            // 
            // editRuleButton
            // 
            this.editRuleButton.Location = new System.Drawing.Point(6, 6);
            this.editRuleButton.Name = "refreshButton";
            this.editRuleButton.Size = new System.Drawing.Size(130, 28);
            this.editRuleButton.TabIndex = 0;
            this.editRuleButton.Tag = "refreshButton";
            this.editRuleButton.Text = "refreshButton";
            this.editRuleButton.UseVisualStyleBackColor = true;
            this.editRuleButton.Click += new System.EventHandler(this.OnEditRuleClick);
            // 
            // deleteRuleButton
            // 
            this.deleteRuleButton.Location = new System.Drawing.Point(146, 6);
            this.deleteRuleButton.Name = "clearButton";
            this.deleteRuleButton.Size = new System.Drawing.Size(130, 28);
            this.deleteRuleButton.TabIndex = 1;
            this.deleteRuleButton.Tag = "clearButton";
            this.deleteRuleButton.Text = "clearButton";
            this.deleteRuleButton.UseVisualStyleBackColor = true;
            this.deleteRuleButton.Click += new System.EventHandler(this.OnDeleteRuleClick);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(286, 6);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(130, 28);
            this.saveButton.TabIndex = 2;
            this.saveButton.Tag = "saveButton";
            this.saveButton.Text = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Visible = false;
            // 
            // rulesGrid
            // 
            this.rulesGrid.AllowUserToAddRows = false;
            this.rulesGrid.AllowUserToDeleteRows = false;
            this.rulesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rulesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.timeColumn,
            this.valueColumn,
            this.unitColumn,
            this.channelColumn,
            this.noteColumn,
            this.statusColumn,
            this.idColumn});
            this.rulesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rulesGrid.Location = new System.Drawing.Point(3, 40);
            this.rulesGrid.MultiSelect = false;
            this.rulesGrid.Name = "dataGrid";
            this.rulesGrid.ReadOnly = true;
            this.rulesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.rulesGrid.Size = new System.Drawing.Size(986, 609);
            this.rulesGrid.TabIndex = 3;
            // 
            // timeColumn
            // 
            this.timeColumn.HeaderText = "timeColumn";
            this.timeColumn.Name = "timeColumn";
            this.timeColumn.ReadOnly = true;
            // 
            // valueColumn
            // 
            this.valueColumn.HeaderText = "valueColumn";
            this.valueColumn.Name = "valueColumn";
            this.valueColumn.ReadOnly = true;
            // 
            // unitColumn
            // 
            this.unitColumn.HeaderText = "unitColumn";
            this.unitColumn.Name = "unitColumn";
            this.unitColumn.ReadOnly = true;
            // 
            // channelColumn
            // 
            this.channelColumn.HeaderText = "channelColumn";
            this.channelColumn.Name = "channelColumn";
            this.channelColumn.ReadOnly = true;
            // 
            // noteColumn
            // 
            this.noteColumn.HeaderText = "noteColumn";
            this.noteColumn.Name = "noteColumn";
            this.noteColumn.ReadOnly = true;
            // 
            // statusColumn
            // 
            this.statusColumn.HeaderText = "statusColumn";
            this.statusColumn.Name = "statusColumn";
            this.statusColumn.ReadOnly = true;
            // 
            // idColumn
            // 
            this.idColumn.HeaderText = "idColumn";
            this.idColumn.Name = "idColumn";
            this.idColumn.ReadOnly = true;
            // 
            // helpTab
            // 
            this.helpTab.Controls.Add(this.logTextBox);
            this.helpTab.Controls.Add(this.sendLogButton);
            this.helpTab.Controls.Add(this.statusReportButton);
            this.helpTab.Controls.Add(this.configReportButton);
            this.helpTab.Controls.Add(this.powerReportButton);
            this.helpTab.Controls.Add(this.downloadButton);
            this.helpTab.Controls.Add(this.versionLabel);
            this.helpTab.Location = new System.Drawing.Point(4, 22);
            this.helpTab.Name = "helpTab";
            this.helpTab.Padding = new System.Windows.Forms.Padding(3, 40, 3, 3);
            this.helpTab.Size = new System.Drawing.Size(992, 652);
            this.helpTab.TabIndex = 6;
            this.helpTab.Tag = ResourceStrings.Get(16420);
            this.helpTab.Text = "helpTab";
            this.helpTab.UseVisualStyleBackColor = true;
            // 
            // sendLogButton
            // 
            this.sendLogButton.Location = new System.Drawing.Point(6, 6);
            this.sendLogButton.Name = "exportCsvButton";
            this.sendLogButton.Size = new System.Drawing.Size(130, 28);
            this.sendLogButton.TabIndex = 0;
            this.sendLogButton.Tag = "exportCsvButton";
            this.sendLogButton.Text = "exportCsvButton";
            this.sendLogButton.UseVisualStyleBackColor = true;
            this.sendLogButton.Click += new System.EventHandler(this.OnSendLogClick);
            // 
            // statusReportButton
            // 
            this.statusReportButton.Location = new System.Drawing.Point(146, 6);
            this.statusReportButton.Name = "loadButton";
            this.statusReportButton.Size = new System.Drawing.Size(130, 28);
            this.statusReportButton.TabIndex = 1;
            this.statusReportButton.Tag = "loadButton";
            this.statusReportButton.Text = "loadButton";
            this.statusReportButton.UseVisualStyleBackColor = true;
            this.statusReportButton.Click += new System.EventHandler(this.OnStatusReportClick);
            // 
            // configReportButton
            // 
            this.configReportButton.Location = new System.Drawing.Point(286, 6);
            this.configReportButton.Name = "exportButton";
            this.configReportButton.Size = new System.Drawing.Size(130, 28);
            this.configReportButton.TabIndex = 2;
            this.configReportButton.Tag = "exportButton";
            this.configReportButton.Text = "exportButton";
            this.configReportButton.UseVisualStyleBackColor = true;
            this.configReportButton.Click += new System.EventHandler(this.OnConfigReportClick);
            // 
            // powerReportButton
            // 
            this.powerReportButton.Location = new System.Drawing.Point(426, 6);
            this.powerReportButton.Name = "refreshButton2";
            this.powerReportButton.Size = new System.Drawing.Size(130, 28);
            this.powerReportButton.TabIndex = 3;
            this.powerReportButton.Tag = "refreshButton2";
            this.powerReportButton.Text = "refreshButton2";
            this.powerReportButton.UseVisualStyleBackColor = true;
            this.powerReportButton.Click += new System.EventHandler(this.OnPowerReportClick);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(426, 6);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(100, 28);
            this.testButton.TabIndex = 4;
            this.testButton.Tag = "testButton";
            this.testButton.Text = "testButton";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new System.EventHandler(this.OnTestRuleClick);
            // 
            // meterList
            // 
            this.meterList.Dock = System.Windows.Forms.DockStyle.Right;
            this.meterList.Name = "meterList";
            this.meterList.Size = new System.Drawing.Size(200, 609);
            this.meterList.TabIndex = 4;
            this.meterList.DoubleClick += new System.EventHandler(this.OnMeterListDoubleClick);
            // 
            // downloadButton
            // 
            this.downloadButton.Location = new System.Drawing.Point(676, 6);
            this.downloadButton.Name = "filterButton";
            this.downloadButton.Size = new System.Drawing.Size(130, 28);
            this.downloadButton.TabIndex = 5;
            this.downloadButton.Tag = "filterButton";
            this.downloadButton.Text = "filterButton";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Visible = false;
            this.downloadButton.Click += new System.EventHandler(this.OnDownloadClick);
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(816, 12);
            this.versionLabel.Name = "filterLabel";
            this.versionLabel.Size = new System.Drawing.Size(0, 13);
            this.versionLabel.TabIndex = 6;
            this.versionLabel.Tag = "filterLabel";
            this.versionLabel.Visible = false;
            // 
            // logTextBox
            // 
            this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logTextBox.Location = new System.Drawing.Point(3, 40);
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logTextBox.Size = new System.Drawing.Size(986, 609);
            this.logTextBox.TabIndex = 7;
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanStatusLabel,
            this.scanTimeLabel,
            this.measurementStatusLabel,
            this.measurementTimeLabel,
            this.uploadStatusLabel,
            this.uploadTimeLabel,
            this.statsStatusLabel,
            this.statsTimeLabel,
            this.databaseStatusLabel,
            this.databaseDetailLabel});
            this.statusBar.Location = new System.Drawing.Point(0, 678);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1000, 22);
            this.statusBar.TabIndex = 1;
            // 
            // scanStatusLabel
            // 
            this.scanStatusLabel.Name = "pageStatusLabel";
            this.scanStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // scanTimeLabel
            // 
            this.scanTimeLabel.Name = "pageDetailLabel";
            this.scanTimeLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // measurementStatusLabel
            // 
            this.measurementStatusLabel.Name = "countStatusLabel";
            this.measurementStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // measurementTimeLabel
            // 
            this.measurementTimeLabel.Name = "portStatusLabel";
            this.measurementTimeLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // uploadStatusLabel
            // 
            this.uploadStatusLabel.Name = "deviceStatusLabel";
            this.uploadStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // uploadTimeLabel
            // 
            this.uploadTimeLabel.Name = "deviceDetailLabel";
            this.uploadTimeLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // statsStatusLabel
            // 
            this.statsStatusLabel.Name = "chartStatusLabel";
            this.statsStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // statsTimeLabel
            // 
            this.statsTimeLabel.Name = "chartTimeLabel";
            this.statsTimeLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // databaseStatusLabel
            // 
            this.databaseStatusLabel.Name = "databaseStatusLabel";
            this.databaseStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // databaseDetailLabel
            // 
            this.databaseDetailLabel.Name = "databaseDetailLabel";
            this.databaseDetailLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.statusBar);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveStateOnClose);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyDown);
            this.Resize += new System.EventHandler(this.HandleResize);
            this.mainTabs.ResumeLayout(false);
            this.historyTab.ResumeLayout(false);
            this.detailsTab.ResumeLayout(false);
            this.detailsTab.PerformLayout();
            this.configTab.ResumeLayout(false);
            this.readingsTab.ResumeLayout(false);
            this.aboutTab.ResumeLayout(false);
            this.aboutTab.PerformLayout();
            this.exportTab.ResumeLayout(false);
            this.helpTab.ResumeLayout(false);
            this.helpTab.PerformLayout();
            this.historySplitter.Panel1.ResumeLayout(false);
            this.historySplitter.Panel1.PerformLayout();
            this.historySplitter.Panel2.ResumeLayout(false);
            this.historySplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.historyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rawGrid)).EndInit();
            this.summaryLayout.ResumeLayout(false);
            this.chartSplitter.Panel1.ResumeLayout(false);
            this.chartSplitter.Panel2.ResumeLayout(false);
            this.chartSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageGrid)).EndInit();
            this.gaugePanel.ResumeLayout(false);
            this.gaugePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rulesGrid)).EndInit();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
