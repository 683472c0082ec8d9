/*
 * Borderless window showing a message and a progress bar. Other code writes ProgressValue, and a
 * 500 ms timer copies it into the bar, so the bar can lag by up to half a second. The timer stops
 * when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace Dialogs.Progress
{
    public class ProgressForm : Form
    {
        /// <summary>
        /// Must lie within the bar's Minimum to Maximum range, 0 to 100 by default, or the next
        /// tick throws.
        /// </summary>
        public int ProgressValue;

        private IContainer components;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private ToolTip toolTip1;
        private TextBox messageTextBox;
        private ProgressBar progressBar;
        private System.Windows.Forms.Timer timer1;

        public ProgressForm()
        {
            this.InitializeComponent();
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the ticks so the bar is not updated while the form is closing.
            this.timer1.Enabled = false;
        }

        private void Tmr_Tick(object sender, EventArgs e)
        {
            this.progressBar.Value = this.ProgressValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.fontDialog1 = new FontDialog();
            this.colorDialog1 = new ColorDialog();
            this.toolTip1 = new ToolTip(this.components);
            this.messageTextBox = new TextBox();
            this.progressBar = new ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            this.messageTextBox.BorderStyle = BorderStyle.None;
            this.messageTextBox.Enabled = false;
            this.messageTextBox.Location = new Point(12, 12);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = ResourceStrings.bdu(10312);
            this.messageTextBox.Size = new Size(326, 101);
            this.messageTextBox.TabIndex = 34;
            this.messageTextBox.Text = ResourceStrings.bdu(10316);
            this.messageTextBox.TextAlign = HorizontalAlignment.Center;
            this.progressBar.Location = new Point(12, 119);
            this.progressBar.Name = ResourceStrings.bdu(10320);
            this.progressBar.Size = new Size(326, 20);
            this.progressBar.TabIndex = 35;
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.Tmr_Tick);
            this.AutoScaleDimensions = new SizeF(9f, 20f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(351, 150);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.messageTextBox);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = ResourceStrings.bdu(10324);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceStrings.bdu(10328);
            this.FormClosing += new FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
