using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Concurrent;
using Utilities;

namespace App.Filtering
{
    public partial class FilterForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            if (ResourceStrings.IsSet(104))
            {
                btnSubmit = new System.Windows.Forms.Button();
                btnClose = new System.Windows.Forms.Button();
                cmbAcPowerSensitive = new System.Windows.Forms.ComboBox();
                lblAcIn = new System.Windows.Forms.Label();
                lblAcRangeSeparator = new System.Windows.Forms.Label();
                cmbAcPowerSensitiveHigh = new System.Windows.Forms.ComboBox();
                grpPath = new System.Windows.Forms.GroupBox();
                lblPath3 = new System.Windows.Forms.Label();
                cmbPath3Aout = new System.Windows.Forms.ComboBox();
                cmbPath3Press = new System.Windows.Forms.ComboBox();
                cmbPath3AoutPlus = new System.Windows.Forms.ComboBox();
                cmbPath3End = new System.Windows.Forms.ComboBox();
                lblPath2 = new System.Windows.Forms.Label();
                cmbPath2Aout = new System.Windows.Forms.ComboBox();
                cmbPath2Press = new System.Windows.Forms.ComboBox();
                cmbPath2AoutPlus = new System.Windows.Forms.ComboBox();
                cmbPath2End = new System.Windows.Forms.ComboBox();
                lblPath1 = new System.Windows.Forms.Label();
                cmbPath1Aout = new System.Windows.Forms.ComboBox();
                cmbPath1Press = new System.Windows.Forms.ComboBox();
                cmbPath1AoutPlus = new System.Windows.Forms.ComboBox();
                cmbPath1End = new System.Windows.Forms.ComboBox();
                lblPath0 = new System.Windows.Forms.Label();
                cmbPath0Aout = new System.Windows.Forms.ComboBox();
                cmbPath0Press = new System.Windows.Forms.ComboBox();
                cmbPath0AoutPlus = new System.Windows.Forms.ComboBox();
                cmbPath0End = new System.Windows.Forms.ComboBox();
                lblPathStart = new System.Windows.Forms.Label();
                cmbPathStart = new System.Windows.Forms.ComboBox();
                cmbPathStartAoutPress = new System.Windows.Forms.ComboBox();
                cmbPathStartAoutPlusDiff = new System.Windows.Forms.ComboBox();
                cmbPathStartEnd = new System.Windows.Forms.ComboBox();
                grpAppConfig = new System.Windows.Forms.GroupBox();
                lblCustomerPassword = new System.Windows.Forms.Label();
                lblCustomerUrl = new System.Windows.Forms.Label();
                txtCustomerPassword = new System.Windows.Forms.TextBox();
                txtCustomerUrl = new System.Windows.Forms.TextBox();
                chkCustomerUse = new System.Windows.Forms.CheckBox();
                txtCompanyUrl = new System.Windows.Forms.TextBox();
                cmbTypeCompany = new System.Windows.Forms.ComboBox();
                grpAcUsage = new System.Windows.Forms.GroupBox();
                lblEmergency = new System.Windows.Forms.Label();
                cmbEmergency = new System.Windows.Forms.ComboBox();
                lblForcedLandingSeparator = new System.Windows.Forms.Label();
                cmbForcedLanding = new System.Windows.Forms.ComboBox();
                cmbForcedLandingHR = new System.Windows.Forms.ComboBox();
                lblForcedLandingHRSeparator = new System.Windows.Forms.Label();
                chkFreq50Key1 = new System.Windows.Forms.CheckBox();
                chkFreq50Key = new System.Windows.Forms.CheckBox();
                chkFreq50COM = new System.Windows.Forms.CheckBox();
                chkFreq50NO = new System.Windows.Forms.CheckBox();
                chkFreq50NC = new System.Windows.Forms.CheckBox();
                chkFreq60 = new System.Windows.Forms.CheckBox();
                chkFreq50 = new System.Windows.Forms.CheckBox();
                lblName = new System.Windows.Forms.Label();
                txtName = new System.Windows.Forms.TextBox();
                chkHidden = new System.Windows.Forms.CheckBox();
                grpPath.SuspendLayout();
                grpAppConfig.SuspendLayout();
                grpAcUsage.SuspendLayout();
                SuspendLayout();
                // 
                // btnSubmit
                // 
                btnSubmit.DialogResult = System.Windows.Forms.DialogResult.OK;
                btnSubmit.Location = new System.Drawing.Point(789, 502);
                btnSubmit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                btnSubmit.Name = ResourceStrings.bdu(10368);
                btnSubmit.Size = new System.Drawing.Size(119, 34);
                btnSubmit.TabIndex = 1;
                btnSubmit.Tag = ResourceStrings.bdu(10372);
                btnSubmit.Text = ResourceStrings.bdu(10376);
                btnSubmit.UseVisualStyleBackColor = true;
                btnSubmit.Click += new System.EventHandler(btnSubmit_Click);
                // 
                // btnClose
                // 
                btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                btnClose.Location = new System.Drawing.Point(663, 502);
                btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                btnClose.Name = ResourceStrings.bdu(10380);
                btnClose.Size = new System.Drawing.Size(119, 34);
                btnClose.TabIndex = 2;
                btnClose.Tag = ResourceStrings.bdu(10384);
                btnClose.Text = ResourceStrings.bdu(10388);
                btnClose.UseVisualStyleBackColor = true;
                // 
                // cmbAcPowerSensitive
                // 
                cmbAcPowerSensitive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbAcPowerSensitive.FormattingEnabled = true;
                cmbAcPowerSensitive.Location = new System.Drawing.Point(86, 29);
                cmbAcPowerSensitive.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbAcPowerSensitive.Name = ResourceStrings.bdu(10828);
                cmbAcPowerSensitive.Size = new System.Drawing.Size(55, 28);
                cmbAcPowerSensitive.TabIndex = 37;
                cmbAcPowerSensitive.Tag = ResourceStrings.bdu(10404);
                // 
                // lblAcIn
                // 
                lblAcIn.AutoSize = true;
                lblAcIn.Location = new System.Drawing.Point(25, 32);
                lblAcIn.Name = ResourceStrings.bdu(10676);
                lblAcIn.Size = new System.Drawing.Size(47, 20);
                lblAcIn.TabIndex = 31;
                lblAcIn.Text = ResourceStrings.bdu(10832);
                // 
                // lblAcRangeSeparator
                // 
                lblAcRangeSeparator.AutoSize = true;
                lblAcRangeSeparator.Location = new System.Drawing.Point(145, 33);
                lblAcRangeSeparator.Name = ResourceStrings.bdu(10440);
                lblAcRangeSeparator.Size = new System.Drawing.Size(13, 20);
                lblAcRangeSeparator.TabIndex = 38;
                lblAcRangeSeparator.Text = ResourceStrings.bdu(10568);
                // 
                // cmbAcPowerSensitiveHigh
                // 
                cmbAcPowerSensitiveHigh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbAcPowerSensitiveHigh.FormattingEnabled = true;
                cmbAcPowerSensitiveHigh.Location = new System.Drawing.Point(163, 29);
                cmbAcPowerSensitiveHigh.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbAcPowerSensitiveHigh.Name = ResourceStrings.bdu(10836);
                cmbAcPowerSensitiveHigh.Size = new System.Drawing.Size(55, 28);
                cmbAcPowerSensitiveHigh.TabIndex = 39;
                cmbAcPowerSensitiveHigh.Tag = ResourceStrings.bdu(10404);
                // 
                // grpPath
                // 
                grpPath.Controls.Add(lblPath3);
                grpPath.Controls.Add(cmbPath3Aout);
                grpPath.Controls.Add(cmbPath3Press);
                grpPath.Controls.Add(cmbPath3AoutPlus);
                grpPath.Controls.Add(cmbPath3End);
                grpPath.Controls.Add(lblPath2);
                grpPath.Controls.Add(cmbPath2Aout);
                grpPath.Controls.Add(cmbPath2Press);
                grpPath.Controls.Add(cmbPath2AoutPlus);
                grpPath.Controls.Add(cmbPath2End);
                grpPath.Controls.Add(lblPath1);
                grpPath.Controls.Add(cmbPath1Aout);
                grpPath.Controls.Add(cmbPath1Press);
                grpPath.Controls.Add(cmbPath1AoutPlus);
                grpPath.Controls.Add(cmbPath1End);
                grpPath.Controls.Add(lblPath0);
                grpPath.Controls.Add(cmbPath0Aout);
                grpPath.Controls.Add(cmbPath0Press);
                grpPath.Controls.Add(cmbPath0AoutPlus);
                grpPath.Controls.Add(cmbPath0End);
                grpPath.Controls.Add(lblPathStart);
                grpPath.Controls.Add(cmbPathStart);
                grpPath.Controls.Add(cmbPathStartAoutPress);
                grpPath.Controls.Add(cmbPathStartAoutPlusDiff);
                grpPath.Controls.Add(cmbPathStartEnd);
                grpPath.Location = new System.Drawing.Point(12, 44);
                grpPath.Name = ResourceStrings.bdu(10584);
                grpPath.Size = new System.Drawing.Size(896, 215);
                grpPath.TabIndex = 42;
                grpPath.TabStop = false;
                grpPath.Text = ResourceStrings.bdu(10840);
                // 
                // lblPath3
                // 
                lblPath3.AutoSize = true;
                lblPath3.Location = new System.Drawing.Point(25, 178);
                lblPath3.Name = ResourceStrings.bdu(10628);
                lblPath3.Size = new System.Drawing.Size(22, 20);
                lblPath3.TabIndex = 66;
                lblPath3.Text = ResourceStrings.bdu(10844);
                // 
                // cmbPath3Aout
                // 
                cmbPath3Aout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath3Aout.FormattingEnabled = true;
                cmbPath3Aout.Location = new System.Drawing.Point(53, 175);
                cmbPath3Aout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath3Aout.Name = ResourceStrings.bdu(10848);
                cmbPath3Aout.Size = new System.Drawing.Size(125, 28);
                cmbPath3Aout.TabIndex = 65;
                cmbPath3Aout.Tag = ResourceStrings.bdu(10404);
                cmbPath3Aout.SelectedIndexChanged += new System.EventHandler(cmbPath3Aout_SelectedIndexChanged);
                // 
                // cmbPath3Press
                // 
                cmbPath3Press.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath3Press.FormattingEnabled = true;
                cmbPath3Press.Location = new System.Drawing.Point(651, 175);
                cmbPath3Press.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath3Press.Name = ResourceStrings.bdu(10852);
                cmbPath3Press.Size = new System.Drawing.Size(216, 28);
                cmbPath3Press.TabIndex = 64;
                cmbPath3Press.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath3AoutPlus
                // 
                cmbPath3AoutPlus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath3AoutPlus.FormattingEnabled = true;
                cmbPath3AoutPlus.Location = new System.Drawing.Point(531, 175);
                cmbPath3AoutPlus.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath3AoutPlus.Name = ResourceStrings.bdu(10856);
                cmbPath3AoutPlus.Size = new System.Drawing.Size(114, 28);
                cmbPath3AoutPlus.TabIndex = 63;
                cmbPath3AoutPlus.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath3End
                // 
                cmbPath3End.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath3End.FormattingEnabled = true;
                cmbPath3End.Location = new System.Drawing.Point(184, 175);
                cmbPath3End.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath3End.Name = ResourceStrings.bdu(10860);
                cmbPath3End.Size = new System.Drawing.Size(341, 28);
                cmbPath3End.TabIndex = 62;
                cmbPath3End.Tag = ResourceStrings.bdu(10404);
                cmbPath3End.SelectedIndexChanged += new System.EventHandler(cmbPath3End_SelectedIndexChanged);
                // 
                // lblPath2
                // 
                lblPath2.AutoSize = true;
                lblPath2.Location = new System.Drawing.Point(25, 142);
                lblPath2.Name = ResourceStrings.bdu(10636);
                lblPath2.Size = new System.Drawing.Size(22, 20);
                lblPath2.TabIndex = 60;
                lblPath2.Text = ResourceStrings.bdu(10864);
                // 
                // cmbPath2Aout
                // 
                cmbPath2Aout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath2Aout.FormattingEnabled = true;
                cmbPath2Aout.Location = new System.Drawing.Point(53, 139);
                cmbPath2Aout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath2Aout.Name = ResourceStrings.bdu(10868);
                cmbPath2Aout.Size = new System.Drawing.Size(125, 28);
                cmbPath2Aout.TabIndex = 59;
                cmbPath2Aout.Tag = ResourceStrings.bdu(10404);
                cmbPath2Aout.SelectedIndexChanged += new System.EventHandler(cmbPath2Aout_SelectedIndexChanged);
                // 
                // cmbPath2Press
                // 
                cmbPath2Press.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath2Press.FormattingEnabled = true;
                cmbPath2Press.Location = new System.Drawing.Point(651, 139);
                cmbPath2Press.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath2Press.Name = ResourceStrings.bdu(10872);
                cmbPath2Press.Size = new System.Drawing.Size(216, 28);
                cmbPath2Press.TabIndex = 58;
                cmbPath2Press.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath2AoutPlus
                // 
                cmbPath2AoutPlus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath2AoutPlus.FormattingEnabled = true;
                cmbPath2AoutPlus.Location = new System.Drawing.Point(531, 139);
                cmbPath2AoutPlus.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath2AoutPlus.Name = ResourceStrings.bdu(10876);
                cmbPath2AoutPlus.Size = new System.Drawing.Size(114, 28);
                cmbPath2AoutPlus.TabIndex = 57;
                cmbPath2AoutPlus.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath2End
                // 
                cmbPath2End.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath2End.FormattingEnabled = true;
                cmbPath2End.Location = new System.Drawing.Point(184, 139);
                cmbPath2End.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath2End.Name = ResourceStrings.bdu(10880);
                cmbPath2End.Size = new System.Drawing.Size(341, 28);
                cmbPath2End.TabIndex = 56;
                cmbPath2End.Tag = ResourceStrings.bdu(10404);
                cmbPath2End.SelectedIndexChanged += new System.EventHandler(cmbPath2End_SelectedIndexChanged);
                // 
                // lblPath1
                // 
                lblPath1.AutoSize = true;
                lblPath1.Location = new System.Drawing.Point(25, 106);
                lblPath1.Name = ResourceStrings.bdu(10644);
                lblPath1.Size = new System.Drawing.Size(22, 20);
                lblPath1.TabIndex = 54;
                lblPath1.Text = ResourceStrings.bdu(10884);
                // 
                // cmbPath1Aout
                // 
                cmbPath1Aout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath1Aout.FormattingEnabled = true;
                cmbPath1Aout.Location = new System.Drawing.Point(53, 103);
                cmbPath1Aout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath1Aout.Name = ResourceStrings.bdu(10888);
                cmbPath1Aout.Size = new System.Drawing.Size(125, 28);
                cmbPath1Aout.TabIndex = 53;
                cmbPath1Aout.Tag = ResourceStrings.bdu(10404);
                cmbPath1Aout.SelectedIndexChanged += new System.EventHandler(cmbPath1Aout_SelectedIndexChanged);
                // 
                // cmbPath1Press
                // 
                cmbPath1Press.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath1Press.FormattingEnabled = true;
                cmbPath1Press.Location = new System.Drawing.Point(651, 103);
                cmbPath1Press.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath1Press.Name = ResourceStrings.bdu(10892);
                cmbPath1Press.Size = new System.Drawing.Size(216, 28);
                cmbPath1Press.TabIndex = 52;
                cmbPath1Press.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath1AoutPlus
                // 
                cmbPath1AoutPlus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath1AoutPlus.FormattingEnabled = true;
                cmbPath1AoutPlus.Location = new System.Drawing.Point(531, 103);
                cmbPath1AoutPlus.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath1AoutPlus.Name = ResourceStrings.bdu(10896);
                cmbPath1AoutPlus.Size = new System.Drawing.Size(114, 28);
                cmbPath1AoutPlus.TabIndex = 51;
                cmbPath1AoutPlus.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath1End
                // 
                cmbPath1End.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath1End.FormattingEnabled = true;
                cmbPath1End.Location = new System.Drawing.Point(184, 103);
                cmbPath1End.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath1End.Name = ResourceStrings.bdu(10900);
                cmbPath1End.Size = new System.Drawing.Size(341, 28);
                cmbPath1End.TabIndex = 50;
                cmbPath1End.Tag = ResourceStrings.bdu(10404);
                cmbPath1End.SelectedIndexChanged += new System.EventHandler(cmbPath1End_SelectedIndexChanged);
                // 
                // lblPath0
                // 
                lblPath0.AutoSize = true;
                lblPath0.Location = new System.Drawing.Point(25, 70);
                lblPath0.Name = ResourceStrings.bdu(10460);
                lblPath0.Size = new System.Drawing.Size(22, 20);
                lblPath0.TabIndex = 48;
                lblPath0.Text = ResourceStrings.bdu(10904);
                // 
                // cmbPath0Aout
                // 
                cmbPath0Aout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath0Aout.FormattingEnabled = true;
                cmbPath0Aout.Location = new System.Drawing.Point(53, 67);
                cmbPath0Aout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath0Aout.Name = ResourceStrings.bdu(10908);
                cmbPath0Aout.Size = new System.Drawing.Size(125, 28);
                cmbPath0Aout.TabIndex = 47;
                cmbPath0Aout.Tag = ResourceStrings.bdu(10404);
                cmbPath0Aout.SelectedIndexChanged += new System.EventHandler(cmbPath0Aout_SelectedIndexChanged);
                // 
                // cmbPath0Press
                // 
                cmbPath0Press.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath0Press.FormattingEnabled = true;
                cmbPath0Press.Location = new System.Drawing.Point(651, 67);
                cmbPath0Press.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath0Press.Name = ResourceStrings.bdu(10912);
                cmbPath0Press.Size = new System.Drawing.Size(216, 28);
                cmbPath0Press.TabIndex = 46;
                cmbPath0Press.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath0AoutPlus
                // 
                cmbPath0AoutPlus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath0AoutPlus.FormattingEnabled = true;
                cmbPath0AoutPlus.Location = new System.Drawing.Point(531, 67);
                cmbPath0AoutPlus.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath0AoutPlus.Name = ResourceStrings.bdu(10916);
                cmbPath0AoutPlus.Size = new System.Drawing.Size(114, 28);
                cmbPath0AoutPlus.TabIndex = 45;
                cmbPath0AoutPlus.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPath0End
                // 
                cmbPath0End.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPath0End.FormattingEnabled = true;
                cmbPath0End.Location = new System.Drawing.Point(184, 67);
                cmbPath0End.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPath0End.Name = ResourceStrings.bdu(10920);
                cmbPath0End.Size = new System.Drawing.Size(341, 28);
                cmbPath0End.TabIndex = 44;
                cmbPath0End.Tag = ResourceStrings.bdu(10404);
                cmbPath0End.SelectedIndexChanged += new System.EventHandler(cmbPath0End_SelectedIndexChanged);
                // 
                // lblPathStart
                // 
                lblPathStart.AutoSize = true;
                lblPathStart.Location = new System.Drawing.Point(25, 34);
                lblPathStart.Name = ResourceStrings.bdu(10448);
                lblPathStart.Size = new System.Drawing.Size(22, 20);
                lblPathStart.TabIndex = 42;
                lblPathStart.Text = ResourceStrings.bdu(10924);
                // 
                // cmbPathStart
                // 
                cmbPathStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPathStart.FormattingEnabled = true;
                cmbPathStart.Location = new System.Drawing.Point(53, 31);
                cmbPathStart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPathStart.Name = ResourceStrings.bdu(10928);
                cmbPathStart.Size = new System.Drawing.Size(125, 28);
                cmbPathStart.TabIndex = 41;
                cmbPathStart.Tag = ResourceStrings.bdu(10404);
                cmbPathStart.SelectedIndexChanged += new System.EventHandler(cmbPathStart_SelectedIndexChanged);
                // 
                // cmbPathStartAoutPress
                // 
                cmbPathStartAoutPress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPathStartAoutPress.FormattingEnabled = true;
                cmbPathStartAoutPress.Location = new System.Drawing.Point(651, 31);
                cmbPathStartAoutPress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPathStartAoutPress.Name = ResourceStrings.bdu(10932);
                cmbPathStartAoutPress.Size = new System.Drawing.Size(216, 28);
                cmbPathStartAoutPress.TabIndex = 40;
                cmbPathStartAoutPress.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPathStartAoutPlusDiff
                // 
                cmbPathStartAoutPlusDiff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPathStartAoutPlusDiff.FormattingEnabled = true;
                cmbPathStartAoutPlusDiff.Items.AddRange(new object[] { ResourceStrings.bdu(10512), ResourceStrings.bdu(10516), ResourceStrings.bdu(10520), ResourceStrings.bdu(10524), ResourceStrings.bdu(10528), ResourceStrings.bdu(10532) });
                cmbPathStartAoutPlusDiff.Location = new System.Drawing.Point(531, 31);
                cmbPathStartAoutPlusDiff.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPathStartAoutPlusDiff.Name = ResourceStrings.bdu(10936);
                cmbPathStartAoutPlusDiff.Size = new System.Drawing.Size(114, 28);
                cmbPathStartAoutPlusDiff.TabIndex = 39;
                cmbPathStartAoutPlusDiff.Tag = ResourceStrings.bdu(10404);
                // 
                // cmbPathStartEnd
                // 
                cmbPathStartEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbPathStartEnd.FormattingEnabled = true;
                cmbPathStartEnd.Location = new System.Drawing.Point(184, 31);
                cmbPathStartEnd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbPathStartEnd.Name = ResourceStrings.bdu(10940);
                cmbPathStartEnd.Size = new System.Drawing.Size(341, 28);
                cmbPathStartEnd.TabIndex = 38;
                cmbPathStartEnd.Tag = ResourceStrings.bdu(10404);
                cmbPathStartEnd.SelectedIndexChanged += new System.EventHandler(cmbPathStartEnd_SelectedIndexChanged);
                // 
                // grpAppConfig
                // 
                grpAppConfig.Controls.Add(lblCustomerPassword);
                grpAppConfig.Controls.Add(lblCustomerUrl);
                grpAppConfig.Controls.Add(txtCustomerPassword);
                grpAppConfig.Controls.Add(txtCustomerUrl);
                grpAppConfig.Controls.Add(chkCustomerUse);
                grpAppConfig.Controls.Add(txtCompanyUrl);
                grpAppConfig.Controls.Add(cmbTypeCompany);
                grpAppConfig.Location = new System.Drawing.Point(12, 384);
                grpAppConfig.Name = ResourceStrings.bdu(10664);
                grpAppConfig.Size = new System.Drawing.Size(896, 111);
                grpAppConfig.TabIndex = 43;
                grpAppConfig.TabStop = false;
                grpAppConfig.Text = ResourceStrings.bdu(10944);
                // 
                // lblCustomerPassword
                // 
                lblCustomerPassword.AutoSize = true;
                lblCustomerPassword.Location = new System.Drawing.Point(619, 71);
                lblCustomerPassword.Name = ResourceStrings.bdu(10948);
                lblCustomerPassword.Size = new System.Drawing.Size(82, 20);
                lblCustomerPassword.TabIndex = 48;
                lblCustomerPassword.Text = ResourceStrings.bdu(10952);
                // 
                // lblCustomerUrl
                // 
                lblCustomerUrl.AutoSize = true;
                lblCustomerUrl.Location = new System.Drawing.Point(245, 71);
                lblCustomerUrl.Name = ResourceStrings.bdu(10956);
                lblCustomerUrl.Size = new System.Drawing.Size(47, 20);
                lblCustomerUrl.TabIndex = 47;
                lblCustomerUrl.Text = ResourceStrings.bdu(10960);
                // 
                // txtCustomerPassword
                // 
                txtCustomerPassword.Location = new System.Drawing.Point(707, 68);
                txtCustomerPassword.Name = ResourceStrings.bdu(10964);
                txtCustomerPassword.Size = new System.Drawing.Size(160, 26);
                txtCustomerPassword.TabIndex = 46;
                // 
                // txtCustomerUrl
                // 
                txtCustomerUrl.Location = new System.Drawing.Point(298, 68);
                txtCustomerUrl.Name = ResourceStrings.bdu(10968);
                txtCustomerUrl.Size = new System.Drawing.Size(304, 26);
                txtCustomerUrl.TabIndex = 45;
                // 
                // chkCustomerUse
                // 
                chkCustomerUse.AutoSize = true;
                chkCustomerUse.Location = new System.Drawing.Point(29, 70);
                chkCustomerUse.Name = ResourceStrings.bdu(10972);
                chkCustomerUse.Size = new System.Drawing.Size(200, 24);
                chkCustomerUse.TabIndex = 44;
                chkCustomerUse.Text = ResourceStrings.bdu(10976);
                chkCustomerUse.UseVisualStyleBackColor = true;
                chkCustomerUse.CheckedChanged += new System.EventHandler(chkCustomerUse_CheckedChanged);
                // 
                // txtCompanyUrl
                // 
                txtCompanyUrl.Location = new System.Drawing.Point(329, 31);
                txtCompanyUrl.Name = ResourceStrings.bdu(10980);
                txtCompanyUrl.Size = new System.Drawing.Size(538, 26);
                txtCompanyUrl.TabIndex = 43;
                txtCompanyUrl.Text = ResourceStrings.bdu(10984);
                // 
                // cmbTypeCompany
                // 
                cmbTypeCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbTypeCompany.FormattingEnabled = true;
                cmbTypeCompany.Location = new System.Drawing.Point(29, 30);
                cmbTypeCompany.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbTypeCompany.Name = ResourceStrings.bdu(10988);
                cmbTypeCompany.Size = new System.Drawing.Size(292, 28);
                cmbTypeCompany.TabIndex = 42;
                cmbTypeCompany.Tag = ResourceStrings.bdu(10404);
                cmbTypeCompany.SelectedIndexChanged += new System.EventHandler(cmbTypeCompany_SelectedIndexChanged);
                // 
                // grpAcUsage
                // 
                grpAcUsage.Controls.Add(lblEmergency);
                grpAcUsage.Controls.Add(cmbEmergency);
                grpAcUsage.Controls.Add(lblForcedLandingSeparator);
                grpAcUsage.Controls.Add(cmbForcedLanding);
                grpAcUsage.Controls.Add(cmbForcedLandingHR);
                grpAcUsage.Controls.Add(lblForcedLandingHRSeparator);
                grpAcUsage.Controls.Add(chkFreq50Key1);
                grpAcUsage.Controls.Add(chkFreq50Key);
                grpAcUsage.Controls.Add(chkFreq50COM);
                grpAcUsage.Controls.Add(chkFreq50NO);
                grpAcUsage.Controls.Add(chkFreq50NC);
                grpAcUsage.Controls.Add(chkFreq60);
                grpAcUsage.Controls.Add(chkFreq50);
                grpAcUsage.Controls.Add(lblAcIn);
                grpAcUsage.Controls.Add(cmbAcPowerSensitive);
                grpAcUsage.Controls.Add(cmbAcPowerSensitiveHigh);
                grpAcUsage.Controls.Add(lblAcRangeSeparator);
                grpAcUsage.Location = new System.Drawing.Point(12, 265);
                grpAcUsage.Name = ResourceStrings.bdu(10700);
                grpAcUsage.Size = new System.Drawing.Size(896, 113);
                grpAcUsage.TabIndex = 44;
                grpAcUsage.TabStop = false;
                grpAcUsage.Text = ResourceStrings.bdu(10992);
                // 
                // lblEmergency
                // 
                lblEmergency.AutoSize = true;
                lblEmergency.Location = new System.Drawing.Point(25, 75);
                lblEmergency.Name = ResourceStrings.bdu(10408);
                lblEmergency.Size = new System.Drawing.Size(169, 20);
                lblEmergency.TabIndex = 66;
                lblEmergency.Text = ResourceStrings.bdu(10996);
                // 
                // cmbEmergency
                // 
                cmbEmergency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbEmergency.FormattingEnabled = true;
                cmbEmergency.Location = new System.Drawing.Point(212, 72);
                cmbEmergency.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbEmergency.Name = ResourceStrings.bdu(11000);
                cmbEmergency.Size = new System.Drawing.Size(655, 28);
                cmbEmergency.TabIndex = 65;
                cmbEmergency.Tag = ResourceStrings.bdu(10404);
                // 
                // lblForcedLandingSeparator
                // 
                lblForcedLandingSeparator.AutoSize = true;
                lblForcedLandingSeparator.Location = new System.Drawing.Point(235, 33);
                lblForcedLandingSeparator.Name = ResourceStrings.bdu(10600);
                lblForcedLandingSeparator.Size = new System.Drawing.Size(14, 20);
                lblForcedLandingSeparator.TabIndex = 50;
                lblForcedLandingSeparator.Text = ResourceStrings.bdu(11004);
                // 
                // cmbForcedLanding
                // 
                cmbForcedLanding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbForcedLanding.FormattingEnabled = true;
                cmbForcedLanding.Location = new System.Drawing.Point(266, 29);
                cmbForcedLanding.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbForcedLanding.Name = ResourceStrings.bdu(11008);
                cmbForcedLanding.Size = new System.Drawing.Size(55, 28);
                cmbForcedLanding.TabIndex = 47;
                cmbForcedLanding.Tag = ResourceStrings.bdu(10404);
                cmbForcedLanding.SelectedIndexChanged += new System.EventHandler(cmbForcedLanding_SelectedIndexChanged);
                // 
                // cmbForcedLandingHR
                // 
                cmbForcedLandingHR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbForcedLandingHR.FormattingEnabled = true;
                cmbForcedLandingHR.Location = new System.Drawing.Point(343, 29);
                cmbForcedLandingHR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                cmbForcedLandingHR.Name = ResourceStrings.bdu(11012);
                cmbForcedLandingHR.Size = new System.Drawing.Size(55, 28);
                cmbForcedLandingHR.TabIndex = 49;
                cmbForcedLandingHR.Tag = ResourceStrings.bdu(10404);
                // 
                // lblForcedLandingHRSeparator
                // 
                lblForcedLandingHRSeparator.AutoSize = true;
                lblForcedLandingHRSeparator.Location = new System.Drawing.Point(325, 33);
                lblForcedLandingHRSeparator.Name = ResourceStrings.bdu(11016);
                lblForcedLandingHRSeparator.Size = new System.Drawing.Size(13, 20);
                lblForcedLandingHRSeparator.TabIndex = 48;
                lblForcedLandingHRSeparator.Text = ResourceStrings.bdu(10568);
                // 
                // chkFreq50Key1
                // 
                chkFreq50Key1.AutoSize = true;
                chkFreq50Key1.Location = new System.Drawing.Point(812, 31);
                chkFreq50Key1.Name = ResourceStrings.bdu(11020);
                chkFreq50Key1.Size = new System.Drawing.Size(55, 24);
                chkFreq50Key1.TabIndex = 46;
                chkFreq50Key1.Text = ResourceStrings.bdu(11024);
                chkFreq50Key1.UseVisualStyleBackColor = true;
                // 
                // chkFreq50Key
                // 
                chkFreq50Key.AutoSize = true;
                chkFreq50Key.Location = new System.Drawing.Point(749, 32);
                chkFreq50Key.Name = ResourceStrings.bdu(11028);
                chkFreq50Key.Size = new System.Drawing.Size(55, 24);
                chkFreq50Key.TabIndex = 45;
                chkFreq50Key.Text = ResourceStrings.bdu(11032);
                chkFreq50Key.UseVisualStyleBackColor = true;
                // 
                // chkFreq50COM
                // 
                chkFreq50COM.AutoSize = true;
                chkFreq50COM.Location = new System.Drawing.Point(686, 32);
                chkFreq50COM.Name = ResourceStrings.bdu(11036);
                chkFreq50COM.Size = new System.Drawing.Size(50, 24);
                chkFreq50COM.TabIndex = 44;
                chkFreq50COM.Text = ResourceStrings.bdu(11040);
                chkFreq50COM.UseVisualStyleBackColor = true;
                // 
                // chkFreq50NO
                // 
                chkFreq50NO.AutoSize = true;
                chkFreq50NO.Location = new System.Drawing.Point(623, 32);
                chkFreq50NO.Name = ResourceStrings.bdu(11044);
                chkFreq50NO.Size = new System.Drawing.Size(53, 24);
                chkFreq50NO.TabIndex = 43;
                chkFreq50NO.Text = ResourceStrings.bdu(11048);
                chkFreq50NO.UseVisualStyleBackColor = true;
                // 
                // chkFreq50NC
                // 
                chkFreq50NC.AutoSize = true;
                chkFreq50NC.Location = new System.Drawing.Point(560, 31);
                chkFreq50NC.Name = ResourceStrings.bdu(11052);
                chkFreq50NC.Size = new System.Drawing.Size(59, 24);
                chkFreq50NC.TabIndex = 42;
                chkFreq50NC.Text = ResourceStrings.bdu(11056);
                chkFreq50NC.UseVisualStyleBackColor = true;
                // 
                // chkFreq60
                // 
                chkFreq60.AutoSize = true;
                chkFreq60.Location = new System.Drawing.Point(497, 32);
                chkFreq60.Name = ResourceStrings.bdu(11060);
                chkFreq60.Size = new System.Drawing.Size(53, 24);
                chkFreq60.TabIndex = 41;
                chkFreq60.Text = ResourceStrings.bdu(11064);
                chkFreq60.UseVisualStyleBackColor = true;
                // 
                // chkFreq50
                // 
                chkFreq50.AutoSize = true;
                chkFreq50.Location = new System.Drawing.Point(434, 32);
                chkFreq50.Name = ResourceStrings.bdu(11068);
                chkFreq50.Size = new System.Drawing.Size(57, 24);
                chkFreq50.TabIndex = 40;
                chkFreq50.Text = ResourceStrings.bdu(11072);
                chkFreq50.UseVisualStyleBackColor = true;
                // 
                // lblName
                // 
                lblName.AutoSize = true;
                lblName.Location = new System.Drawing.Point(12, 15);
                lblName.Name = ResourceStrings.bdu(10420);
                lblName.Size = new System.Drawing.Size(42, 20);
                lblName.TabIndex = 49;
                lblName.Text = ResourceStrings.bdu(10424);
                // 
                // txtName
                // 
                txtName.Location = new System.Drawing.Point(65, 12);
                txtName.Name = ResourceStrings.bdu(11076);
                txtName.Size = new System.Drawing.Size(648, 26);
                txtName.TabIndex = 48;
                // 
                // chkHidden
                // 
                chkHidden.AutoSize = true;
                chkHidden.Location = new System.Drawing.Point(761, 14);
                chkHidden.Name = ResourceStrings.bdu(10432);
                chkHidden.Size = new System.Drawing.Size(94, 24);
                chkHidden.TabIndex = 50;
                chkHidden.Text = ResourceStrings.bdu(10436);
                chkHidden.UseVisualStyleBackColor = true;
                // 
                // FilterForm
                // 
                AcceptButton = btnSubmit;
                AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                AutoSize = true;
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                CancelButton = btnClose;
                ClientSize = new System.Drawing.Size(920, 545);
                Controls.Add(chkHidden);
                Controls.Add(lblName);
                Controls.Add(txtName);
                Controls.Add(grpAcUsage);
                Controls.Add(grpAppConfig);
                Controls.Add(grpPath);
                Controls.Add(btnClose);
                Controls.Add(btnSubmit);
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                Name = ResourceStrings.bdu(11080);
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                Text = ResourceStrings.bdu(11084);
                Load += new System.EventHandler(FilterForm_Load);
                grpPath.ResumeLayout(false);
                grpPath.PerformLayout();
                grpAppConfig.ResumeLayout(false);
                grpAppConfig.PerformLayout();
                grpAcUsage.ResumeLayout(false);
                grpAcUsage.PerformLayout();
                ResumeLayout(false);
                PerformLayout();
                
            }
        }
    }
}
