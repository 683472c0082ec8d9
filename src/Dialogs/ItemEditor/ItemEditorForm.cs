/*
 * Dialog that edits a StyleOption in place. The constructor loads the item's values into the
 * controls, and only OK_Click copies them back, so closing with Cancel leaves the item untouched.
 * The OK button's DialogResult closes the form after its Click handler has written the item.
 * Clicking the colour panel opens a colour picker whose choice is held on the panel until OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Data.Models;
using Orders;
using Utilities;

namespace Dialogs.ItemEditor
{
    public class ItemEditorForm : Form
    {
        public StyleOption Item;

        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private TextBox txtTitle;
        private ComboBox cboCode;
        private Label lblCode;
        private ComboBox cboCategory;
        private Label lblName;
        private TextBox txtName;
        private CheckBox chkEnabled;
        private Label lblCategory;
        private Label lblTitle;
        private Panel pnlSetBackgroundColor;
        private Label lblBackgroundColor;
        private ColorDialog colorDialog1;

        /// <summary>
        /// Edits one network meter: the code list offers the meter types the connection manager
        /// polls (shown by number), the category list the units the rule editor tells apart.
        /// The panel shows the meter's colour.
        /// </summary>
        public ItemEditorForm(StyleOption item)
        {
            this.InitializeComponent();
            this.Item = item;
            // A fixed list of fifteen codes. An entry is selected only when it equals item.Code;
            // Count - 1 is the entry just added, so item.Code 11 selects index 4.
            int[] codes = { 1, 2, 3, 4, 11, 12, 13, 15, 16, 17, 18, 19, 20, 21, 22 };
            foreach (int code in codes)
            {
                // The entry shows the number as text; OK_Click reads the code back through
                // GetQuantity.
                this.cboCode.Items.Add(new OrderLine(code.ToString(), code));
                if (code == item.Code)
                {
                    this.cboCode.SelectedIndex = this.cboCode.Items.Count - 1;
                }
            }
            this.cboCategory.Items.AddRange(new object[] { ResourceStrings.bdu(628), ResourceStrings.bdu(10332), ResourceStrings.bdu(10336), ResourceStrings.bdu(10340), ResourceStrings.bdu(10348), ResourceStrings.bdu(10352), ResourceStrings.bdu(10356), ResourceStrings.bdu(10360), ResourceStrings.bdu(10364) });
            // Selects an entry only when the category text matches one of the loaded entries.
            this.cboCategory.SelectedItem = item.Category;
            this.txtName.Text = item.Name;
            this.chkEnabled.Checked = item.IsEnabled;
            this.txtTitle.Text = item.Title;
            this.pnlSetBackgroundColor.BackColor = item.Tint;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // NUL and \x0004 characters are removed from the name, and from the title below,
            // before they are stored.
            this.Item.Name = this.txtName.Text.Replace("\0", "").Replace("\x0004", "");
            this.Item.IsEnabled = this.chkEnabled.Checked;
            this.Item.Title = this.txtTitle.Text.Replace("\0", "").Replace("\x0004", "");
            this.Item.Code = ((OrderLine)this.cboCode.SelectedItem).GetQuantity();
            // The cast gives null when no category is selected.
            this.Item.Category = (string)this.cboCategory.SelectedItem;
            // The panel colour is the one picked in pnlSetBackgroundColor_Click, or the item's own
            // colour if nothing was picked.
            this.Item.Tint = this.pnlSetBackgroundColor.BackColor;
        }

        private void pnlSetBackgroundColor_Click(object sender, EventArgs e)
        {
            // The picker opens on the current colour, and the panel changes only when the picker
            // returns OK.
            this.colorDialog1.Color = ((Panel)sender).BackColor;
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                ((Panel)sender).BackColor = this.colorDialog1.Color;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter and Esc go to btnOK and btnCancel through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.txtTitle = new TextBox();
            this.cboCode = new ComboBox();
            this.lblCode = new Label();
            this.cboCategory = new ComboBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.chkEnabled = new CheckBox();
            this.lblCategory = new Label();
            this.lblTitle = new Label();
            this.pnlSetBackgroundColor = new Panel();
            this.lblBackgroundColor = new Label();
            this.colorDialog1 = new ColorDialog();
            this.SuspendLayout();
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(443, 237);
            this.btnOK.Margin = new Padding(3, 4, 3, 4);
            this.btnOK.Name = ResourceStrings.bdu(10368);
            this.btnOK.Size = new Size(119, 34);
            this.btnOK.TabIndex = 1;
            this.btnOK.Tag = ResourceStrings.bdu(10372);
            this.btnOK.Text = ResourceStrings.bdu(10376);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.OK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(317, 237);
            this.btnCancel.Margin = new Padding(3, 4, 3, 4);
            this.btnCancel.Name = ResourceStrings.bdu(10380);
            this.btnCancel.Size = new Size(119, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Tag = ResourceStrings.bdu(10384);
            this.btnCancel.Text = ResourceStrings.bdu(10388);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.txtTitle.Location = new Point(127, 116);
            this.txtTitle.Name = ResourceStrings.bdu(10392);
            this.txtTitle.Size = new Size(435, 26);
            this.txtTitle.TabIndex = 43;
            this.txtTitle.Text = ResourceStrings.bdu(10396);
            this.cboCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCode.FormattingEnabled = true;
            this.cboCode.Location = new Point(127, 45);
            this.cboCode.Margin = new Padding(3, 4, 3, 4);
            this.cboCode.Name = ResourceStrings.bdu(10400);
            this.cboCode.Size = new Size(435, 28);
            this.cboCode.TabIndex = 42;
            this.cboCode.Tag = ResourceStrings.bdu(10404);
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new Point(12, 48);
            this.lblCode.Name = ResourceStrings.bdu(10408);
            this.lblCode.Size = new Size(95, 20);
            this.lblCode.TabIndex = 66;
            this.lblCode.Text = ResourceStrings.bdu(10412);
            this.cboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCategory.FormattingEnabled = true;
            this.cboCategory.Location = new Point(127, 81);
            this.cboCategory.Margin = new Padding(3, 4, 3, 4);
            this.cboCategory.Name = ResourceStrings.bdu(10416);
            this.cboCategory.Size = new Size(223, 28);
            this.cboCategory.TabIndex = 65;
            this.cboCategory.Tag = ResourceStrings.bdu(10404);
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 15);
            this.lblName.Name = ResourceStrings.bdu(10420);
            this.lblName.Size = new Size(42, 20);
            this.lblName.TabIndex = 49;
            this.lblName.Text = ResourceStrings.bdu(10424);
            this.txtName.Location = new Point(127, 12);
            this.txtName.Name = ResourceStrings.bdu(10428);
            this.txtName.Size = new Size(435, 26);
            this.txtName.TabIndex = 48;
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new Point(127, 190);
            this.chkEnabled.Name = ResourceStrings.bdu(10432);
            this.chkEnabled.Size = new Size(94, 24);
            this.chkEnabled.TabIndex = 50;
            this.chkEnabled.Text = ResourceStrings.bdu(10436);
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new Point(12, 84);
            this.lblCategory.Name = ResourceStrings.bdu(10440);
            this.lblCategory.Size = new Size(50, 20);
            this.lblCategory.TabIndex = 67;
            this.lblCategory.Text = ResourceStrings.bdu(10444);
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(12, 119);
            this.lblTitle.Name = ResourceStrings.bdu(10448);
            this.lblTitle.Size = new Size(80, 20);
            this.lblTitle.TabIndex = 68;
            this.lblTitle.Text = ResourceStrings.bdu(10452);
            this.pnlSetBackgroundColor.BorderStyle = BorderStyle.FixedSingle;
            this.pnlSetBackgroundColor.Location = new Point(127, 149);
            this.pnlSetBackgroundColor.Margin = new Padding(3, 4, 3, 4);
            this.pnlSetBackgroundColor.Name = ResourceStrings.bdu(10456);
            this.pnlSetBackgroundColor.Size = new Size(223, 30);
            this.pnlSetBackgroundColor.TabIndex = 69;
            this.pnlSetBackgroundColor.Click += new EventHandler(this.pnlSetBackgroundColor_Click);
            this.lblBackgroundColor.AutoSize = true;
            this.lblBackgroundColor.Location = new Point(12, 156);
            this.lblBackgroundColor.Name = ResourceStrings.bdu(10460);
            this.lblBackgroundColor.Size = new Size(50, 20);
            this.lblBackgroundColor.TabIndex = 70;
            this.lblBackgroundColor.Text = ResourceStrings.bdu(10464);
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(9f, 20f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(582, 285);
            this.Controls.Add(this.lblBackgroundColor);
            this.Controls.Add(this.pnlSetBackgroundColor);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.cboCategory);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cboCode);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = ResourceStrings.bdu(10468);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceStrings.bdu(10472);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
