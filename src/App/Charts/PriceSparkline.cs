/*
 * Shows one named cell as a panel: a label with the name, the latest value text at the bottom
 * right, a line trace of recent numeric samples, and low, high and running-total texts. AddSample,
 * or UpdateText through it, parses each value text and updates the trace buffer, the day's low and
 * high, and the running average that feeds EnergyText, then invalidates so OnPaintCell redraws
 * from that shared state. ResetRange seeds the low, high and starting total and restarts the time
 * base. Both constructors call InitializeComponent, which creates nameLabel, so the label-setting
 * methods rely on it having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Drawing;
using Configuration;

namespace App.Charts
{
    /// <summary>
    /// a cell in a switch display
    /// </summary>
    public class PriceSparkline : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Created in InitializeComponent, which both constructors call.
        /// </summary>
        System.Windows.Forms.Label nameLabel; // label cell must have

        /// <summary>
        /// Drawn right-aligned at the bottom by OnPaintCell; both constructors set it to "-".
        /// </summary>
        string valueText = "";
        System.Drawing.Color valueColor = System.Drawing.Color.Black;
        /// <summary>
        /// When true, OnPaintCell skips the low, high and total rows and draws the value in font gw
        /// at the very edge.
        /// </summary>
        bool noText = false; // whether notext

        /// <summary>
        /// Holds only texts that parsed as numbers; AddSample keeps at most 200, dropping the
        /// oldest.
        /// </summary>
        System.Collections.Generic.List<decimal> samples;
        /// <summary>
        /// The minimum starts above the maximum, so the first parsed sample replaces both;
        /// OnPaintCell prints the stats only once minValue &lt; maxValue, which needs two differing
        /// values or a ResetRange with min &lt; max.
        /// </summary>
        decimal minValue = new decimal(1000000);
        decimal maxValue = new decimal(-1000000);

        /// <summary>
        /// min of current data set, string -- so it can show decimal places and/or units
        /// </summary>
        public string LowText = "";
        /// <summary>
        /// max of current data set, string -- so it can show decimal places and/or units
        /// </summary>
        public string HighText = "";

        /// <summary>
        /// DayOfYear runs from 1, never 0, so the first AddSample without a prior ResetRange always
        /// takes the new-day reset path.
        /// </summary>
        int dayOfYear = 0; // day of year, for startup of new date ranges
        /// <summary>
        /// Sum and count only of samples whose text ends with the translated bdu(10336) suffix;
        /// their mean drives EnergyText.
        /// </summary>
        decimal sampleSum = 0;
        int sampleCount = 0;
        /// <summary>
        /// accumulated estimate text
        /// </summary>
        public string EnergyText = "";
        /// <summary>
        /// Seconds since midnight when accumulation began; startTotal is the amount carried in by
        /// ResetRange.
        /// </summary>
        decimal startSeconds = 0;
        decimal startTotal = 0;

        /// <summary>
        /// construct empty
        /// </summary>
        public PriceSparkline() // constructor
        {
            valueText = "-";
            samples = new System.Collections.Generic.List<decimal>();
            minValue = new decimal(1000000);
            maxValue = new decimal(-1000000);
            LowText = "";
            HighText = "";
            EnergyText = "";
            InitializeComponent(); // set up display control
        }

        /// <summary>
        /// construct for preset number of data points
        /// </summary>
        public PriceSparkline(int pointCount)
        {
            valueText = "-";
            samples = new System.Collections.Generic.List<decimal>();
            minValue = new decimal(1000000);
            maxValue = new decimal(-1000000);
            LowText = "";
            HighText = "";
            EnergyText = "";
            InitializeComponent(); // set up display control
        }

        /// <summary>
        /// set name without changing other fields
        /// </summary>
        public void SetText(string text)
        {
            nameLabel.Text = text;
        }

        /// <summary>
        /// set name/tag without changing other fields
        /// </summary>
        public void SetTextWithTag(string text, string tag)
        {
            nameLabel.Text = text;
            nameLabel.Tag = tag;
        }

        /// <summary>
        /// set name/tag and color, with text displayed
        /// </summary>
        public void SetStyledText(string text, string tag, System.Drawing.Color color)
        {
            // Same as ApplyStyle with the low, high and total rows shown.
            ApplyStyle(text, tag, color, false);
        }

        /// <summary>
        /// set name/tag, color and display (no-text bool)
        /// </summary>
        public void ApplyStyle(string text, string tag, System.Drawing.Color color, bool hideText)
        {
            nameLabel.Text = text;
            nameLabel.Tag = tag;
            nameLabel.ForeColor = color;
            // Kept so UpdateText draws later values in this color.
            valueColor = color;
            noText = hideText;
        }

        /// <summary>
        /// set value
        /// </summary>
        public void UpdateText(string text)
        {
            // Reuses the stored color, so the style from ApplyStyle persists.
            AddSample(text, valueColor);
        }


        /// <summary>
        /// reset cell stats, with start total, min and max
        /// </summary>
        public void ResetRange(decimal total, decimal min, decimal max)
        {
            startTotal = total;
            minValue = min;
            maxValue = max;
            // Stamping today's day keeps the next AddSample from clearing the values just set.
            dayOfYear = DateTime.Now.DayOfYear;
            // Uses the same translated suffix that AddSample checks, so these texts look like
            // received values.
            LowText = minValue.ToString(Utilities.ResourceStrings.bdu(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10336));
            HighText = maxValue.ToString(Utilities.ResourceStrings.bdu(13308)) + Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10336));
            sampleSum = 0;
            sampleCount = 0;
            EnergyText = "";
            // Restarts the time base; elapsed time for the total is measured from here.
            startSeconds = (decimal)System.DateTime.Now.TimeOfDay.TotalSeconds;
        }

        /// <summary>
        /// set value, check for max/min, 
        /// </summary>
        public void AddSample(string text, System.Drawing.Color color)
        {
            valueText = text;
            valueColor = color;
            // The name label takes on each value's color.
            nameLabel.ForeColor = color;

            decimal value = 0;
            try
            {
                // Each suffix is translated before removal, so the stripping follows the current
                // language; whatever remains must parse as a decimal under the current culture or
                // the catch shows the text without recording a sample.
                value = System.Convert.ToDecimal(text.Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10348)), "").Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(13312)), "").Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10356)), "").Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10336)), "").Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10332)), "").Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(628)), "").Replace(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10352)), ""));
                // Low and High keep the received text, not the number, so the units show as they
                // arrived.
                if (value < minValue) { minValue = value; LowText = text; }
                if (value > maxValue) { maxValue = value; HighText = text; }
                // Only texts with this suffix feed the running total; others still update low,
                // high and the trace.
                if (text.EndsWith(Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10336))))
                {
                    sampleSum += value;
                    sampleCount++;
                    decimal elapsed = (decimal)DateTime.Now.TimeOfDay.TotalSeconds - startSeconds;
                    // A difference below one second, including a negative one once the time of day
                    // wraps past midnight before the reset below runs, is clamped to 1.
                    if (elapsed < 1) { elapsed = 1; }
                    // Adds elapsed hours times 0.001 times the mean sample; e.g. 7200 s with a
                    // mean of 500 gives 2 × 0.001 × 500 = 1.0 added to startTotal.
                    decimal total = startTotal + elapsed / 3600 * 0.001m * sampleSum / sampleCount;
                    EnergyText = total.ToString(Utilities.ResourceStrings.bdu(13316)) + Localization.Strings2.Translate(Utilities.ResourceStrings.bdu(10348));
                }
            }
            catch (System.Exception) { Invalidate(); return; }

            samples.Add(value);
            // The 201st entry pushes out the oldest, so the buffer holds 200.
            if (samples.Count > 200) { samples.RemoveAt(0); }

            // Runs after the sample is recorded, so on a new day the triggering value stays in the
            // trace while low, high and the total just computed are cleared.
            if (dayOfYear != DateTime.Now.DayOfYear) // new day
            {
                dayOfYear = DateTime.Now.DayOfYear;
                minValue = new decimal(1000000);
                maxValue = new decimal(-1000000);
                LowText = "";
                HighText = "";
                sampleSum = 0;
                sampleCount = 0;
                EnergyText = "";
                startTotal = 0;
                startSeconds = (decimal)System.DateTime.Now.TimeOfDay.TotalSeconds;
            }
            // Queues a repaint through OnPaintCell.
            Invalidate();
        }

        /// <summary>
        /// paint the control
        /// </summary>
        private void OnPaintCell(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The label width follows the panel on every paint, since the size set in
            // InitializeComponent comes from the panel's size at construction.
            nameLabel.Width = Width - 2;

            System.Drawing.Graphics graphics = e.Graphics;
            // Replaces the white set in InitializeComponent with the configured color.
            this.BackColor = AppSettings.fy;

            System.Drawing.Pen pen = new System.Drawing.Pen(Color.LightGray, AppSettings.gb);

            int start = 0;
            int step = 1;
            // With step 1 the window is one sample per pixel; e.g. Width 150 and 200 samples give
            // start 49, so low and high cover the last 151 samples.
            if (samples.Count > this.Width / step) { start = this.samples.Count - this.Width / step - 1; }
            if (samples.Count < start) { start = this.samples.Count; }
            if (start < 0) { start = 0; }

            decimal scale = 1;
            decimal low = 1000000;
            decimal high = -1000000;
            for (int i = start; i < samples.Count; i++) // find max and min of range
            {
                if (samples[i] > high) { high = samples[i]; }
                if (samples[i] < low) { low = samples[i]; }
            }
            // Maps the range onto the height less 6 pixels; e.g. Height 50, low 10, high 20 gives
            // scale 4.4, so 20 plots at y = 6 and 10 at y = 50.
            if (high - low != 0) { scale = (this.Height - 6) / (high - low); }
            // Caps the vertical stretch when the range is tiny.
            if (scale > 100000) { scale = 100000; }
            if (scale == 0) { scale = 1; }

            // The trace starts at the right edge and runs leftward from the newest sample.
            int x1 = this.Width;
            int y1 = this.Height - 2;
            int x2 = x1;
            int y2 = y1;

            decimal baseValue = low;
            bool first = true;
            if (high - low != 0) // not divide by zero
            {
                // Walks back from the newest sample one pixel per step until the left edge or the
                // first sample; with no samples nothing is drawn.
                for (int i = this.samples.Count - 1; i >= 0 && x2 > 0; i--) // walk dot values
                {
                    x1 = x2;
                    y1 = y2;
                    x2 -= step;
                    y2 = this.Height - (int)((samples[i] - baseValue) * scale);
                    // The first point only sets a position; each later point joins the previous
                    // one.
                    if (!first) // not first time
                    {
                        graphics.DrawLine(pen, x1, y1, x2, y2);
                    }
                    first = false;
                }
            }
            pen.Dispose();

            // draw min/max texts
            if (minValue < maxValue) // values already set on previous pass
            {
                System.Drawing.Font statsFont = AppSettings.gy;
                System.Drawing.StringFormat statsFormat = new System.Drawing.StringFormat();
                statsFormat.Alignment = System.Drawing.StringAlignment.Near;
                System.Drawing.SolidBrush statsBrush = new System.Drawing.SolidBrush(Color.Black);
                // Row height comes from measuring the bdu(13320) string in the stats font.
                int lineHeight = (int)graphics.MeasureString(Utilities.ResourceStrings.bdu(13320), statsFont).Height;
                if (!noText) // text displayed
                {
                    // With a total, three rows stack upward from the bottom: total, High, then
                    // Low; otherwise High at the bottom and Low above it.
                    if (EnergyText != "")
                    {
                        graphics.DrawString(LowText, statsFont, statsBrush, 2, this.Height - lineHeight - lineHeight - lineHeight - 2, statsFormat);
                        graphics.DrawString(HighText, statsFont, statsBrush, 2, this.Height - lineHeight - lineHeight - 2, statsFormat);
                        graphics.DrawString(EnergyText, statsFont, statsBrush, 2, this.Height - lineHeight - 2, statsFormat);
                    }
                    else
                    {
                        graphics.DrawString(LowText, statsFont, statsBrush, 2, this.Height - lineHeight - lineHeight - 2, statsFormat);
                        graphics.DrawString(HighText, statsFont, statsBrush, 2, this.Height - lineHeight - 2, statsFormat);
                    }
                }
                statsBrush.Dispose();
                statsFormat.Dispose();
            }

            // draw cell value, right aligned
            if (noText) // no-text enabled
            {
                // The no-text layout uses font gw at the exact right and bottom edges.
                System.Drawing.Font valueFont = AppSettings.gw;
                System.Drawing.StringFormat valueFormat = new System.Drawing.StringFormat();
                valueFormat.Alignment = System.Drawing.StringAlignment.Far;
                System.Drawing.SolidBrush valueBrush = new System.Drawing.SolidBrush(valueColor);
                int valueHeight = (int)graphics.MeasureString(Utilities.ResourceStrings.bdu(13320), valueFont).Height;
                graphics.DrawString(valueText, valueFont, valueBrush, this.Width, this.Height - valueHeight, valueFormat);
                valueBrush.Dispose();
                valueFormat.Dispose();
            }
            else // not no-text enabled
            {
                System.Drawing.Font valueFont = AppSettings.gx;
                System.Drawing.StringFormat valueFormat = new System.Drawing.StringFormat();
                valueFormat.Alignment = System.Drawing.StringAlignment.Far;
                System.Drawing.SolidBrush valueBrush = new System.Drawing.SolidBrush(valueColor);
                int valueHeight = (int)graphics.MeasureString(Utilities.ResourceStrings.bdu(13320), valueFont).Height;
                // The normal layout uses font gx, inset one pixel from the right and bottom edges.
                graphics.DrawString(valueText, valueFont, valueBrush, this.Width - 1, this.Height - valueHeight - 1, valueFormat);
                valueBrush.Dispose();
                valueFormat.Dispose();
            }
        }

        /// <summary>
        /// Builds the name label at (2,2), sized from the panel's size at that moment, adds it to
        /// Controls, fills the parent, and hooks OnPaintCell to Paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.Parent = this;
            this.nameLabel.AutoSize = false;
            this.nameLabel.Font = new System.Drawing.Font(AppSettings.gw.FontFamily, 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.nameLabel.Location = new System.Drawing.Point(2, 2);
            this.nameLabel.Name = ("-");
            this.nameLabel.Size = new System.Drawing.Size(this.Width / 2, this.Height - 4);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = ("-");
            this.nameLabel.Tag = "";
            this.nameLabel.AutoEllipsis = true;
            this.nameLabel.TextAlign = ContentAlignment.TopLeft;
            this.nameLabel.BackColor = Color.Transparent;
            // 
            // PriceSparkline
            // 
            this.Controls.Add(nameLabel);
            this.BackColor = System.Drawing.Color.White;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintCell);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
