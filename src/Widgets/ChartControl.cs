using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Widgets
{
    /// <summary>
    /// a line chart of item values, one line per visible legend entry
    /// </summary>
    public class ChartControl : System.Windows.Forms.Control
    {
        System.Collections.Generic.List<App.Labels.LabelItem> labels = new System.Collections.Generic.List<App.Labels.LabelItem>();
        System.Collections.Generic.List<Catalog.Item> items = new System.Collections.Generic.List<Catalog.Item>();
        /// <summary>
        /// Items per x axis step: a label and grid line at every group start. The per-day charts
        /// pass the largest row count of a day, so each step is one day; 1 or less labels every item.
        /// </summary>
        int groupSize = 0;
        /// <summary>
        /// Pixels per item, newest item at the right edge; 0 fits all items into the width.
        /// </summary>
        int zoom = 0;

        /// <summary>
        /// whether the mouse wheel may change the zoom (the live chart)
        /// </summary>
        public bool WheelZoomEnabled = false;

        /// <summary>
        /// construct empty, double-buffered
        /// </summary>
        public ChartControl()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// set legends, items, items per x axis step and zoom (pixels per item, 0 fits all), then repaint
        /// </summary>
        public void SetData(System.Collections.Generic.List<App.Labels.LabelItem> labels, System.Collections.Generic.List<Catalog.Item> items, int groupSize, int zoom)
        {
            // The lists are kept, not copied: the live chart's list grows behind it and a later
            // Invalidate shows the new items.
            this.labels = labels;
            this.items = items;
            this.groupSize = groupSize;
            this.zoom = zoom;
            Invalidate();
        }

        /// <summary>
        /// current zoom, as the user left it, to save and pass back to SetData
        /// </summary>
        public int GetZoom()
        {
            return zoom;
        }

        /// <summary>
        /// wheel up zooms in by a pixel per item, wheel down zooms out down to fit-all
        /// </summary>
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!WheelZoomEnabled) { return; }
            zoom = Math.Max(0, zoom + Math.Sign(e.Delta));
            Invalidate();
        }

        /// <summary>
        /// focus on click, so the wheel reaches the chart
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        /// <summary>
        /// paint legend, axes, value lines and key labels
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            System.Drawing.Graphics graphics = e.Graphics;
            System.Drawing.Font font = this.Font;
            int lineHeight = (int)graphics.MeasureString("0", font).Height;

            // legend: visible titles in their tint, flowing left to right and wrapping
            int lx = 4;
            int ly = 2;
            foreach (App.Labels.LabelItem label in labels)
            {
                if (!label.IsVisible) { continue; }
                int w = (int)graphics.MeasureString(label.Title, font).Width + 8;
                if (lx > 4 && lx + w > Width) { lx = 4; ly += lineHeight; }
                graphics.DrawString(label.Title, font, new System.Drawing.SolidBrush(label.Tint), lx, ly);
                lx += w;
            }

            // A snapshot, since the live list is added to by a worker thread.
            Catalog.Item[] data = items.ToArray();

            int left = 50;
            int top = ly + lineHeight + 4;
            int right = Width - 10;
            int bottom = Height - lineHeight - 6;
            if (right <= left || bottom <= top) { return; }

            // With a zoom only the newest items that fit are drawn.
            int first = 0;
            float step = data.Length > 1 ? (float)(right - left) / (data.Length - 1) : 0;
            if (zoom > 0)
            {
                step = zoom;
                first = Math.Max(0, data.Length - 1 - (right - left) / zoom);
            }
            float xStart = zoom > 0 ? right - (data.Length - 1 - first) * step : left;
            if (data.Length == 1) { xStart = (left + right) / 2; }

            // Range of the visible series over the drawn items, always including zero.
            decimal low = 0;
            decimal high = 0;
            for (int i = first; i < data.Length; i++)
            {
                for (int s = 0; s < labels.Count; s++)
                {
                    if (!labels[s].IsVisible) { continue; }
                    decimal v = data[i].GetValue(s);
                    if (v < low) { low = v; }
                    if (v > high) { high = v; }
                }
            }
            if (high == low) { high = low + 1; }
            float scale = (bottom - top) / (float)(high - low);

            // axes and y grid with values
            System.Drawing.Pen gridPen = new System.Drawing.Pen(System.Drawing.Color.LightGray);
            System.Drawing.Pen axisPen = new System.Drawing.Pen(this.ForeColor);
            System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(this.ForeColor);
            System.Drawing.StringFormat rightAlign = new System.Drawing.StringFormat();
            rightAlign.Alignment = System.Drawing.StringAlignment.Far;
            for (int g = 0; g <= 4; g++)
            {
                decimal v = low + (high - low) * g / 4;
                float y = bottom - (float)(v - low) * scale;
                graphics.DrawLine(gridPen, left, y, right, y);
                graphics.DrawString(Math.Round(v, 2).ToString(), font, textBrush, left - 2, y - lineHeight / 2, rightAlign);
            }
            graphics.DrawLine(axisPen, left, top, left, bottom);
            graphics.DrawLine(axisPen, left, bottom, right, bottom);

            // key labels at group starts, skipped where they would run into the previous one
            float lastLabelEnd = -1;
            for (int i = first; i < data.Length; i++)
            {
                if (groupSize > 1 && i % groupSize != 0) { continue; }
                float x = xStart + (i - first) * step;
                string key = data[i].Key;
                float w = graphics.MeasureString(key, font).Width;
                if (x < lastLabelEnd) { continue; }
                graphics.DrawLine(gridPen, x, top, x, bottom);
                graphics.DrawString(key, font, textBrush, x, bottom + 3);
                lastLabelEnd = x + w + 4;
            }

            // one line per visible legend entry; a dot per item when items are far enough apart
            for (int s = 0; s < labels.Count; s++)
            {
                if (!labels[s].IsVisible) { continue; }
                System.Drawing.Pen pen = new System.Drawing.Pen(labels[s].Tint, 2);
                System.Drawing.SolidBrush dotBrush = new System.Drawing.SolidBrush(labels[s].Tint);
                float px = 0;
                float py = 0;
                for (int i = first; i < data.Length; i++)
                {
                    float x = xStart + (i - first) * step;
                    float y = bottom - (float)(data[i].GetValue(s) - low) * scale;
                    if (i > first) { graphics.DrawLine(pen, px, py, x, y); }
                    if (step >= 6 || data.Length == 1) { graphics.FillEllipse(dotBrush, x - 2, y - 2, 4, 4); }
                    px = x;
                    py = y;
                }
            }
        }
    }
}
