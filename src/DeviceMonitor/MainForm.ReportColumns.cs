/*
 * Rebuilds the column set of historyGrid from scratch. The columns are chosen from a
 * ResourceStrings flag, three checkboxes, the AppSettings.hq and AppSettings.hr elements and
 * batchSize. Every column is added through AddStyledColumn with texts from StringTable.Lookup and
 * a fixed color, so the on-screen column order follows the order of the calls. The grid is hidden
 * and its layout suspended before clearing and refilling, then shown and resumed at the end, so
 * the intermediate states are not painted. Nothing here keeps a copy of the values it reads, so
 * the grid changes only when the method is called again.
 */
using Configuration;
using System.Windows.Forms;
using App.Strings;
using Utilities;

namespace DeviceMonitor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Every input is read from form controls and
        /// static settings at the moment of the call, and the result is the grid's new Columns
        /// collection. With every option off the grid ends with 11 columns. With every option on,
        /// all twenty hq and hr elements positive and batchSize of 32 or more, it ends with 206 (7
        /// + 40 + 4 + 64 for the first section, plus 91 for the includeRawCheck section).
        /// </summary>
        private void PopulateResultGrid()
        {
            // When IsSet(464) returns false the method does nothing at all. The grid keeps
            // whatever columns, visibility and autosize mode it already had, including columns
            // left by an earlier call.
            if(ResourceStrings.IsSet(464))
            {
                // SuspendLayout pairs with ResumeLayout at the end of the block. Between the two
                // calls, adding up to 206 columns does not trigger a separate layout pass after
                // each one.
                historyGrid.SuspendLayout();
                // Hiding the grid as well stops it from painting a half-built column set. The
                // matching Visible = true further down must stay after the last AddStyledColumn
                // call for this to hold.
                historyGrid.Visible = false;
                // Clearing first lets the method be rerun after a checkbox or batchSize changes.
                // Without it, every call would append another full set of columns after the old
                // ones.
                historyGrid.Columns.Clear();
                // ColumnHeader mode is set before any column exists, so each column added below is
                // sized to fit its header text. The mode is switched back to None only after the
                // last column has been added.
                historyGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
                // The seven columns up to Lookup(84468) are added whenever the IsSet check passes,
                // so they always fill positions 0 to 6. In this first call, the first and second
                // text arguments come from the same lookup; most other calls pass two different
                // lookups.
                AddStyledColumn(historyGrid,  StringTable.Lookup(84036),  StringTable.Lookup(84036),  System.Drawing.Color.Black,      StringTable.Lookup(84101));
                // Each call's color is a constant and never depends on a setting. Only whether a
                // column is added at all is conditional, never how it looks.
                AddStyledColumn(historyGrid,  StringTable.Lookup(84108),  StringTable.Lookup(84132),  System.Drawing.Color.Red,        StringTable.Lookup(84140));
                AddStyledColumn(historyGrid,  StringTable.Lookup(84178),  StringTable.Lookup(84201),  System.Drawing.Color.Black,      StringTable.Lookup(84235));
                AddStyledColumn(historyGrid,  StringTable.Lookup(84282),  StringTable.Lookup(84329),  System.Drawing.Color.SteelBlue,  StringTable.Lookup(84339));
                AddStyledColumn(historyGrid,  StringTable.Lookup(84342),  StringTable.Lookup(84371),  System.Drawing.Color.SteelBlue,  StringTable.Lookup(84401));
                // This is the only call whose second text argument comes from ResourceStrings.bdu
                // instead of StringTable.Lookup. Changing that text therefore goes through a
                // different call than for every neighbouring column.
                AddStyledColumn(historyGrid,  StringTable.Lookup(84448),  ResourceStrings.bdu(12660), System.Drawing.Color.DarkGreen, StringTable.Lookup(84450));
                // Position 6 is the last column whose index is fixed. Every column added after it
                // depends on at least one setting, so the indexes from 7 upward shift with the
                // options.
                AddStyledColumn(historyGrid,  StringTable.Lookup(84468),  StringTable.Lookup(84513),  System.Drawing.Color.Blue,       StringTable.Lookup(84541));
                // checkB.Checked is tested first and && short-circuits, so AppSettings.hq is not
                // indexed while the checkbox is clear. When it is checked, hq and hr must accept
                // indexes 0 to 9, or this line and its siblings throw. Each element is tested on
                // its own: a value of zero or less skips just that one column.
                if(checkB.Checked  &&  AppSettings.hq[0] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(84583),  StringTable.Lookup(84598),  System.Drawing.Color.Green,  StringTable.Lookup(84622));
                }
                if(checkB.Checked  &&  AppSettings.hq[1] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(84640),  StringTable.Lookup(84687),  System.Drawing.Color.Green,  StringTable.Lookup(84714));
                }
                // Elements count independently of each other. Example: with hq[0] = 0, hq[1] = 0
                // and hq[2] = 5, this is the first green column added and it lands at position 7.
                if(checkB.Checked  &&  AppSettings.hq[2] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(84758),  StringTable.Lookup(84765),  System.Drawing.Color.Green,  StringTable.Lookup(84775));
                }
                if(checkB.Checked  &&  AppSettings.hq[3] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(84782),  StringTable.Lookup(84783),  System.Drawing.Color.Green,  StringTable.Lookup(84827));
                }
                if(checkB.Checked  &&  AppSettings.hq[4] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(84856),  StringTable.Lookup(84904),  System.Drawing.Color.Green,  StringTable.Lookup(84948));
                }
                if(checkB.Checked  &&  AppSettings.hq[5] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(84963),  StringTable.Lookup(85003),  System.Drawing.Color.Green,  StringTable.Lookup(85027));
                }
                if(checkB.Checked  &&  AppSettings.hq[6] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85062),  StringTable.Lookup(85094),  System.Drawing.Color.Green,  StringTable.Lookup(85098));
                }
                if(checkB.Checked  &&  AppSettings.hq[7] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85102),  StringTable.Lookup(85145),  System.Drawing.Color.Green,  StringTable.Lookup(85163));
                }
                if(checkB.Checked  &&  AppSettings.hq[8] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85187),  StringTable.Lookup(85194),  System.Drawing.Color.Green,  StringTable.Lookup(85234));
                }
                // hq[9] closes the hq half of the green run. No guard in this method reads an hq
                // or hr index above 9.
                if(checkB.Checked  &&  AppSettings.hq[9] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85245),  StringTable.Lookup(85257),  System.Drawing.Color.Green,  StringTable.Lookup(85264));
                }
                // The hr half mirrors the hq half above, with its own ten lookups, and its columns
                // follow every enabled hq column. Example: with hq[0] and hr[0] both positive and
                // the rest zero, this column sits at position 8.
                if(checkB.Checked  &&  AppSettings.hr[0] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85298),  StringTable.Lookup(85345),  System.Drawing.Color.Green,  StringTable.Lookup(85394));
                }
                if(checkB.Checked  &&  AppSettings.hr[1] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85426),  StringTable.Lookup(85461),  System.Drawing.Color.Green,  StringTable.Lookup(85497));
                }
                if(checkB.Checked  &&  AppSettings.hr[2] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85540),  StringTable.Lookup(85570),  System.Drawing.Color.Green,  StringTable.Lookup(85580));
                }
                if(checkB.Checked  &&  AppSettings.hr[3] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85626),  StringTable.Lookup(85639),  System.Drawing.Color.Green,  StringTable.Lookup(85670));
                }
                if(checkB.Checked  &&  AppSettings.hr[4] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85684),  StringTable.Lookup(85711),  System.Drawing.Color.Green,  StringTable.Lookup(85758));
                }
                if(checkB.Checked  &&  AppSettings.hr[5] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85762),  StringTable.Lookup(85792),  System.Drawing.Color.Green,  StringTable.Lookup(85797));
                }
                if(checkB.Checked  &&  AppSettings.hr[6] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85832),  StringTable.Lookup(85847),  System.Drawing.Color.Green,  StringTable.Lookup(85854));
                }
                if(checkB.Checked  &&  AppSettings.hr[7] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85882),  StringTable.Lookup(85915),  System.Drawing.Color.Green,  StringTable.Lookup(85928));
                }
                if(checkB.Checked  &&  AppSettings.hr[8] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(85953),  StringTable.Lookup(85991),  System.Drawing.Color.Green,  StringTable.Lookup(86013));
                }
                if(checkB.Checked  &&  AppSettings.hr[9] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86019),  StringTable.Lookup(86063),  System.Drawing.Color.Green,  StringTable.Lookup(86103));
                }
                // A second pass repeats the same twenty conditions, hq[0] to hq[9] and then hr[0]
                // to hr[9], adding blue columns with different lookups. Because the conditions are
                // identical, this run always adds as many columns as the green run. If the green
                // run added k columns, the first blue column sits at position 7 + k.
                if(checkB.Checked  &&  AppSettings.hq[0] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86140),  StringTable.Lookup(86174),  System.Drawing.Color.Blue,  StringTable.Lookup(86219));
                }
                // The blue column for hq[1] appears exactly when the green column for hq[1] does.
                // The two are always added together but are separated by the rest of the green
                // run.
                if(checkB.Checked  &&  AppSettings.hq[1] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86222),  StringTable.Lookup(86245),  System.Drawing.Color.Blue,  StringTable.Lookup(86248));
                }
                if(checkB.Checked  &&  AppSettings.hq[2] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86293),  StringTable.Lookup(86339),  System.Drawing.Color.Blue,  StringTable.Lookup(86352));
                }
                if(checkB.Checked  &&  AppSettings.hq[3] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86360),  StringTable.Lookup(86381),  System.Drawing.Color.Blue,  StringTable.Lookup(86392));
                }
                if(checkB.Checked  &&  AppSettings.hq[4] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86407),  StringTable.Lookup(86445),  System.Drawing.Color.Blue,  StringTable.Lookup(86464));
                }
                if(checkB.Checked  &&  AppSettings.hq[5] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86486),  StringTable.Lookup(86526),  System.Drawing.Color.Blue,  StringTable.Lookup(86542));
                }
                if(checkB.Checked  &&  AppSettings.hq[6] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86563),  StringTable.Lookup(86584),  System.Drawing.Color.Blue,  StringTable.Lookup(86611));
                }
                if(checkB.Checked  &&  AppSettings.hq[7] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86647),  StringTable.Lookup(86673),  System.Drawing.Color.Blue,  StringTable.Lookup(86719));
                }
                if(checkB.Checked  &&  AppSettings.hq[8] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86720),  StringTable.Lookup(86727),  System.Drawing.Color.Blue,  StringTable.Lookup(86741));
                }
                if(checkB.Checked  &&  AppSettings.hq[9] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86778),  StringTable.Lookup(86785),  System.Drawing.Color.Blue,  StringTable.Lookup(86831));
                }
                // This is the hr half of the blue run. When checkB is clear, both runs add nothing
                // and the next fixed columns start directly at position 7.
                if(checkB.Checked  &&  AppSettings.hr[0] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86846),  StringTable.Lookup(86883),  System.Drawing.Color.Blue,  StringTable.Lookup(86918));
                }
                if(checkB.Checked  &&  AppSettings.hr[1] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(86937),  StringTable.Lookup(86947),  System.Drawing.Color.Blue,  StringTable.Lookup(86976));
                }
                if(checkB.Checked  &&  AppSettings.hr[2] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87011),  StringTable.Lookup(87022),  System.Drawing.Color.Blue,  StringTable.Lookup(87026));
                }
                if(checkB.Checked  &&  AppSettings.hr[3] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87070),  StringTable.Lookup(87079),  System.Drawing.Color.Blue,  StringTable.Lookup(87112));
                }
                if(checkB.Checked  &&  AppSettings.hr[4] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87153),  StringTable.Lookup(87181),  System.Drawing.Color.Blue,  StringTable.Lookup(87225));
                }
                if(checkB.Checked  &&  AppSettings.hr[5] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87270),  StringTable.Lookup(87283),  System.Drawing.Color.Blue,  StringTable.Lookup(87328));
                }
                if(checkB.Checked  &&  AppSettings.hr[6] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87371),  StringTable.Lookup(87374),  System.Drawing.Color.Blue,  StringTable.Lookup(87422));
                }
                if(checkB.Checked  &&  AppSettings.hr[7] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87428),  StringTable.Lookup(87463),  System.Drawing.Color.Blue,  StringTable.Lookup(87486));
                }
                if(checkB.Checked  &&  AppSettings.hr[8] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87500),  StringTable.Lookup(87501),  System.Drawing.Color.Blue,  StringTable.Lookup(87510));
                }
                if(checkB.Checked  &&  AppSettings.hr[9] > 0)
                {
	                AddStyledColumn(historyGrid,  StringTable.Lookup(87559),  StringTable.Lookup(87562),  System.Drawing.Color.Blue,  StringTable.Lookup(87579));
                }
                // These four columns, two blue and two DarkOrange, are added regardless of checkB,
                // hq, hr and autoScrollCheck. They start at position 7 + 2k, where k is the number
                // of positive elements among hq[0..9] and hr[0..9] when checkB is checked, and 0
                // otherwise. Example: three positive elements put them at positions 13 to 16.
                AddStyledColumn(historyGrid,  StringTable.Lookup(87617),  StringTable.Lookup(87625),  System.Drawing.Color.Blue,        StringTable.Lookup(87665));
                AddStyledColumn(historyGrid,  StringTable.Lookup(87682),  StringTable.Lookup(87725),  System.Drawing.Color.Blue,        StringTable.Lookup(87758));
                AddStyledColumn(historyGrid,  StringTable.Lookup(87783),  StringTable.Lookup(87829),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(87858));
                AddStyledColumn(historyGrid,  StringTable.Lookup(87898),  StringTable.Lookup(87935),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(87964));
                // batchSize is read only inside this block. While autoScrollCheck is clear, its
                // value has no effect on the grid.
                if(autoScrollCheck.Checked)
                {
                    // Each guard compares batchSize with a constant one higher than the previous
                    // guard, so this run adds min(batchSize, 32) columns in index order. Example:
                    // batchSize = 3 passes > 0, > 1 and > 2, then fails > 3 and every later test,
                    // adding exactly three columns. A zero or negative batchSize adds none.
                    if(batchSize > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(87977),  StringTable.Lookup(88003),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88015));
                    if(batchSize > 1) AddStyledColumn(historyGrid,  StringTable.Lookup(88058),  StringTable.Lookup(88102),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88150));
                    if(batchSize > 2) AddStyledColumn(historyGrid,  StringTable.Lookup(88153),  StringTable.Lookup(88158),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88201));
                    if(batchSize > 3) AddStyledColumn(historyGrid,  StringTable.Lookup(88220),  StringTable.Lookup(88263),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88268));
                    if(batchSize > 4) AddStyledColumn(historyGrid,  StringTable.Lookup(88316),  StringTable.Lookup(88325),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88328));
                    if(batchSize > 5) AddStyledColumn(historyGrid,  StringTable.Lookup(88341),  StringTable.Lookup(88347),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88356));
                    if(batchSize > 6) AddStyledColumn(historyGrid,  StringTable.Lookup(88377),  StringTable.Lookup(88413),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88422));
                    if(batchSize > 7) AddStyledColumn(historyGrid,  StringTable.Lookup(88459),  StringTable.Lookup(88466),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88467));
                    if(batchSize > 8) AddStyledColumn(historyGrid,  StringTable.Lookup(88510),  StringTable.Lookup(88535),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88569));
                    // Every guard carries its own fixed lookups. The texts for index n cannot be
                    // derived from n, so each index's column is defined only by its own line.
                    if(batchSize > 9) AddStyledColumn(historyGrid,  StringTable.Lookup(88580),  StringTable.Lookup(88600),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88617));
                    if(batchSize > 10) AddStyledColumn(historyGrid,  StringTable.Lookup(88633),  StringTable.Lookup(88637),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88653));
                    if(batchSize > 11) AddStyledColumn(historyGrid,  StringTable.Lookup(88672),  StringTable.Lookup(88715),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88724));
                    if(batchSize > 12) AddStyledColumn(historyGrid,  StringTable.Lookup(88736),  StringTable.Lookup(88757),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88763));
                    if(batchSize > 13) AddStyledColumn(historyGrid,  StringTable.Lookup(88774),  StringTable.Lookup(88821),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88868));
                    if(batchSize > 14) AddStyledColumn(historyGrid,  StringTable.Lookup(88891),  StringTable.Lookup(88910),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(88925));
                    if(batchSize > 15) AddStyledColumn(historyGrid,  StringTable.Lookup(88961),  StringTable.Lookup(88979),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89014));
                    if(batchSize > 16) AddStyledColumn(historyGrid,  StringTable.Lookup(89045),  StringTable.Lookup(89058),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89099));
                    if(batchSize > 17) AddStyledColumn(historyGrid,  StringTable.Lookup(89119),  StringTable.Lookup(89138),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89139));
                    if(batchSize > 18) AddStyledColumn(historyGrid,  StringTable.Lookup(89159),  StringTable.Lookup(89185),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89205));
                    if(batchSize > 19) AddStyledColumn(historyGrid,  StringTable.Lookup(89217),  StringTable.Lookup(89266),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89286));
                    if(batchSize > 20) AddStyledColumn(historyGrid,  StringTable.Lookup(89300),  StringTable.Lookup(89341),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89375));
                    if(batchSize > 21) AddStyledColumn(historyGrid,  StringTable.Lookup(89402),  StringTable.Lookup(89405),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89445));
                    if(batchSize > 22) AddStyledColumn(historyGrid,  StringTable.Lookup(89483),  StringTable.Lookup(89512),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89527));
                    if(batchSize > 23) AddStyledColumn(historyGrid,  StringTable.Lookup(89570),  StringTable.Lookup(89572),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89606));
                    if(batchSize > 24) AddStyledColumn(historyGrid,  StringTable.Lookup(89609),  StringTable.Lookup(89620),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89659));
                    if(batchSize > 25) AddStyledColumn(historyGrid,  StringTable.Lookup(89671),  StringTable.Lookup(89685),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89722));
                    if(batchSize > 26) AddStyledColumn(historyGrid,  StringTable.Lookup(89758),  StringTable.Lookup(89766),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89773));
                    if(batchSize > 27) AddStyledColumn(historyGrid,  StringTable.Lookup(89822),  StringTable.Lookup(89852),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89860));
                    if(batchSize > 28) AddStyledColumn(historyGrid,  StringTable.Lookup(89886),  StringTable.Lookup(89931),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(89965));
                    if(batchSize > 29) AddStyledColumn(historyGrid,  StringTable.Lookup(89980),  StringTable.Lookup(90028),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90046));
                    if(batchSize > 30) AddStyledColumn(historyGrid,  StringTable.Lookup(90084),  StringTable.Lookup(90133),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90154));
                    // This is the last guard of the first run. A batchSize above 32 adds nothing
                    // more, so batchSize = 50 yields the same 32 columns as batchSize = 32.
                    if(batchSize > 31) AddStyledColumn(historyGrid,  StringTable.Lookup(90190),  StringTable.Lookup(90236),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90242));
                    // A second run restarts the guards at > 0 with 32 different lookups, so this
                    // section adds 2 × min(batchSize, 32) columns in all. Example: batchSize = 3
                    // adds three columns above and three here, six in total. All of the first
                    // run's columns come before any of the second's; they are not interleaved.
                    if(batchSize > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(90255),  StringTable.Lookup(90301),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90317));
                    if(batchSize > 1) AddStyledColumn(historyGrid,  StringTable.Lookup(90341),  StringTable.Lookup(90388),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90427));
                    if(batchSize > 2) AddStyledColumn(historyGrid,  StringTable.Lookup(90447),  StringTable.Lookup(90484),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90496));
                    if(batchSize > 3) AddStyledColumn(historyGrid,  StringTable.Lookup(90503),  StringTable.Lookup(90521),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90530));
                    if(batchSize > 4) AddStyledColumn(historyGrid,  StringTable.Lookup(90542),  StringTable.Lookup(90551),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90563));
                    if(batchSize > 5) AddStyledColumn(historyGrid,  StringTable.Lookup(90596),  StringTable.Lookup(90622),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90663));
                    if(batchSize > 6) AddStyledColumn(historyGrid,  StringTable.Lookup(90676),  StringTable.Lookup(90690),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90702));
                    if(batchSize > 7) AddStyledColumn(historyGrid,  StringTable.Lookup(90729),  StringTable.Lookup(90731),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90738));
                    if(batchSize > 8) AddStyledColumn(historyGrid,  StringTable.Lookup(90744),  StringTable.Lookup(90767),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90797));
                    if(batchSize > 9) AddStyledColumn(historyGrid,  StringTable.Lookup(90844),  StringTable.Lookup(90850),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90852));
                    if(batchSize > 10) AddStyledColumn(historyGrid,  StringTable.Lookup(90866),  StringTable.Lookup(90883),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90897));
                    if(batchSize > 11) AddStyledColumn(historyGrid,  StringTable.Lookup(90931),  StringTable.Lookup(90979),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(90996));
                    if(batchSize > 12) AddStyledColumn(historyGrid,  StringTable.Lookup(91017),  StringTable.Lookup(91029),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91040));
                    if(batchSize > 13) AddStyledColumn(historyGrid,  StringTable.Lookup(91058),  StringTable.Lookup(91087),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91129));
                    if(batchSize > 14) AddStyledColumn(historyGrid,  StringTable.Lookup(91174),  StringTable.Lookup(91194),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91222));
                    if(batchSize > 15) AddStyledColumn(historyGrid,  StringTable.Lookup(91248),  StringTable.Lookup(91252),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91292));
                    // Example from the middle of the run: batchSize = 17 passes every guard up to
                    // > 16 here. The second run then adds 17 columns, matching the 17 added by the
                    // first run.
                    if(batchSize > 16) AddStyledColumn(historyGrid,  StringTable.Lookup(91298),  StringTable.Lookup(91304),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91328));
                    if(batchSize > 17) AddStyledColumn(historyGrid,  StringTable.Lookup(91357),  StringTable.Lookup(91380),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91412));
                    if(batchSize > 18) AddStyledColumn(historyGrid,  StringTable.Lookup(91455),  StringTable.Lookup(91490),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91535));
                    if(batchSize > 19) AddStyledColumn(historyGrid,  StringTable.Lookup(91545),  StringTable.Lookup(91564),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91589));
                    if(batchSize > 20) AddStyledColumn(historyGrid,  StringTable.Lookup(91598),  StringTable.Lookup(91621),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91653));
                    if(batchSize > 21) AddStyledColumn(historyGrid,  StringTable.Lookup(91664),  StringTable.Lookup(91706),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91707));
                    if(batchSize > 22) AddStyledColumn(historyGrid,  StringTable.Lookup(91751),  StringTable.Lookup(91779),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91790));
                    if(batchSize > 23) AddStyledColumn(historyGrid,  StringTable.Lookup(91835),  StringTable.Lookup(91848),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91862));
                    if(batchSize > 24) AddStyledColumn(historyGrid,  StringTable.Lookup(91893),  StringTable.Lookup(91938),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(91973));
                    if(batchSize > 25) AddStyledColumn(historyGrid,  StringTable.Lookup(91993),  StringTable.Lookup(92025),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92056));
                    if(batchSize > 26) AddStyledColumn(historyGrid,  StringTable.Lookup(92085),  StringTable.Lookup(92115),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92135));
                    if(batchSize > 27) AddStyledColumn(historyGrid,  StringTable.Lookup(92175),  StringTable.Lookup(92216),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92265));
                    if(batchSize > 28) AddStyledColumn(historyGrid,  StringTable.Lookup(92292),  StringTable.Lookup(92326),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92369));
                    if(batchSize > 29) AddStyledColumn(historyGrid,  StringTable.Lookup(92400),  StringTable.Lookup(92440),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92453));
                    if(batchSize > 30) AddStyledColumn(historyGrid,  StringTable.Lookup(92475),  StringTable.Lookup(92487),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92530));
                    // End of the second run. With batchSize at 32 or more, the autoScrollCheck
                    // section has contributed 64 columns by this point.
                    if(batchSize > 31) AddStyledColumn(historyGrid,  StringTable.Lookup(92566),  StringTable.Lookup(92576),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(92583));
                }
                // This section is appended after everything above, so its columns always sit at
                // the right end of the grid. It repeats the earlier layout in shorter form, with
                // lookups distinct from those above. It adds three fixed columns, one green run
                // over hq and hr, and four fixed columns. Under autoScrollCheck it also adds two
                // batch runs.
                if(includeRawCheck.Checked)
                {
                    // These three columns appear whenever includeRawCheck is checked, independent
                    // of checkB and autoScrollCheck. Example: with every other option off, ticking
                    // this box grows the grid from 11 to 18 columns.
                    AddStyledColumn(historyGrid,  StringTable.Lookup(92594),  StringTable.Lookup(92628),  System.Drawing.Color.Red,        StringTable.Lookup(92655));
                    AddStyledColumn(historyGrid,  StringTable.Lookup(92682),  StringTable.Lookup(92714),  System.Drawing.Color.Black,      StringTable.Lookup(92739));
                    AddStyledColumn(historyGrid,  StringTable.Lookup(92768),  StringTable.Lookup(92779),  System.Drawing.Color.DarkGreen,  StringTable.Lookup(92822));
                    // This section has only the green run over hq and hr, with no matching blue
                    // run. For the same k positive elements it therefore adds k columns where the
                    // first section added 2k. The same short-circuit applies: hq and hr are not
                    // read while checkB is clear.
                    if(checkB.Checked  &&  AppSettings.hq[0] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(92833),  StringTable.Lookup(92881),  System.Drawing.Color.Green,  StringTable.Lookup(92908));
                    if(checkB.Checked  &&  AppSettings.hq[1] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(92955),  StringTable.Lookup(92979),  System.Drawing.Color.Green,  StringTable.Lookup(92983));
                    if(checkB.Checked  &&  AppSettings.hq[2] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(92997),  StringTable.Lookup(93027),  System.Drawing.Color.Green,  StringTable.Lookup(93066));
                    if(checkB.Checked  &&  AppSettings.hq[3] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93071),  StringTable.Lookup(93089),  System.Drawing.Color.Green,  StringTable.Lookup(93120));
                    if(checkB.Checked  &&  AppSettings.hq[4] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93152),  StringTable.Lookup(93186),  System.Drawing.Color.Green,  StringTable.Lookup(93195));
                    if(checkB.Checked  &&  AppSettings.hq[5] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93203),  StringTable.Lookup(93216),  System.Drawing.Color.Green,  StringTable.Lookup(93253));
                    if(checkB.Checked  &&  AppSettings.hq[6] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93300),  StringTable.Lookup(93323),  System.Drawing.Color.Green,  StringTable.Lookup(93324));
                    if(checkB.Checked  &&  AppSettings.hq[7] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93345),  StringTable.Lookup(93390),  System.Drawing.Color.Green,  StringTable.Lookup(93426));
                    if(checkB.Checked  &&  AppSettings.hq[8] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93454),  StringTable.Lookup(93463),  System.Drawing.Color.Green,  StringTable.Lookup(93510));
                    if(checkB.Checked  &&  AppSettings.hq[9] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93515),  StringTable.Lookup(93517),  System.Drawing.Color.Green,  StringTable.Lookup(93565));
                    // hr[0] to hr[9] follow hq in the same order as in the first section. The raw
                    // green columns therefore keep the hq-before-hr ordering used earlier.
                    if(checkB.Checked  &&  AppSettings.hr[0] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93609),  StringTable.Lookup(93621),  System.Drawing.Color.Green,  StringTable.Lookup(93652));
                    if(checkB.Checked  &&  AppSettings.hr[1] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93659),  StringTable.Lookup(93676),  System.Drawing.Color.Green,  StringTable.Lookup(93712));
                    if(checkB.Checked  &&  AppSettings.hr[2] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93728),  StringTable.Lookup(93762),  System.Drawing.Color.Green,  StringTable.Lookup(93779));
                    if(checkB.Checked  &&  AppSettings.hr[3] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93789),  StringTable.Lookup(93798),  System.Drawing.Color.Green,  StringTable.Lookup(93829));
                    if(checkB.Checked  &&  AppSettings.hr[4] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93833),  StringTable.Lookup(93864),  System.Drawing.Color.Green,  StringTable.Lookup(93905));
                    if(checkB.Checked  &&  AppSettings.hr[5] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93930),  StringTable.Lookup(93958),  System.Drawing.Color.Green,  StringTable.Lookup(93959));
                    if(checkB.Checked  &&  AppSettings.hr[6] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(93977),  StringTable.Lookup(93997),  System.Drawing.Color.Green,  StringTable.Lookup(94016));
                    if(checkB.Checked  &&  AppSettings.hr[7] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(94054),  StringTable.Lookup(94085),  System.Drawing.Color.Green,  StringTable.Lookup(94122));
                    if(checkB.Checked  &&  AppSettings.hr[8] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(94164),  StringTable.Lookup(94203),  System.Drawing.Color.Green,  StringTable.Lookup(94206));
                    if(checkB.Checked  &&  AppSettings.hr[9] > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(94247),  StringTable.Lookup(94267),  System.Drawing.Color.Green,  StringTable.Lookup(94282));
                    // These four fixed columns, two blue and two DarkOrange, match the four fixed
                    // columns of the first section in color and in their place after the
                    // setting-dependent run.
                    AddStyledColumn(historyGrid,  StringTable.Lookup(94288),  StringTable.Lookup(94297),  System.Drawing.Color.Blue,        StringTable.Lookup(94326));
                    AddStyledColumn(historyGrid,  StringTable.Lookup(94367),  StringTable.Lookup(94378),  System.Drawing.Color.Blue,        StringTable.Lookup(94385));
                    AddStyledColumn(historyGrid,  StringTable.Lookup(94386),  StringTable.Lookup(94412),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94429));
                    AddStyledColumn(historyGrid,  StringTable.Lookup(94452),  StringTable.Lookup(94493),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94522));
                    // The same autoScrollCheck and batchSize gates apply again here. With
                    // includeRawCheck and autoScrollCheck both checked the batch columns double:
                    // batchSize = 3 adds six columns in the first section and six more here.
                    if(autoScrollCheck.Checked)
                    {
                        // This is the first of the two raw batch runs. Like the earlier runs, it
                        // is capped at 32 columns by the > 31 guard at its end.
                        if(batchSize > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(94543),  StringTable.Lookup(94581),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94596));
                        if(batchSize > 1) AddStyledColumn(historyGrid,  StringTable.Lookup(94616),  StringTable.Lookup(94633),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94648));
                        if(batchSize > 2) AddStyledColumn(historyGrid,  StringTable.Lookup(94693),  StringTable.Lookup(94697),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94727));
                        if(batchSize > 3) AddStyledColumn(historyGrid,  StringTable.Lookup(94773),  StringTable.Lookup(94809),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94840));
                        if(batchSize > 4) AddStyledColumn(historyGrid,  StringTable.Lookup(94869),  StringTable.Lookup(94876),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94906));
                        if(batchSize > 5) AddStyledColumn(historyGrid,  StringTable.Lookup(94949),  StringTable.Lookup(94963),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(94990));
                        if(batchSize > 6) AddStyledColumn(historyGrid,  StringTable.Lookup(95023),  StringTable.Lookup(95048),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95062));
                        if(batchSize > 7) AddStyledColumn(historyGrid,  StringTable.Lookup(95064),  StringTable.Lookup(95068),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95117));
                        if(batchSize > 8) AddStyledColumn(historyGrid,  StringTable.Lookup(95119),  StringTable.Lookup(95132),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95152));
                        if(batchSize > 9) AddStyledColumn(historyGrid,  StringTable.Lookup(95186),  StringTable.Lookup(95211),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95214));
                        if(batchSize > 10) AddStyledColumn(historyGrid,  StringTable.Lookup(95247),  StringTable.Lookup(95292),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95321));
                        if(batchSize > 11) AddStyledColumn(historyGrid,  StringTable.Lookup(95361),  StringTable.Lookup(95378),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95421));
                        if(batchSize > 12) AddStyledColumn(historyGrid,  StringTable.Lookup(95444),  StringTable.Lookup(95466),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95488));
                        if(batchSize > 13) AddStyledColumn(historyGrid,  StringTable.Lookup(95526),  StringTable.Lookup(95572),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95589));
                        if(batchSize > 14) AddStyledColumn(historyGrid,  StringTable.Lookup(95624),  StringTable.Lookup(95633),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95656));
                        if(batchSize > 15) AddStyledColumn(historyGrid,  StringTable.Lookup(95704),  StringTable.Lookup(95716),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95720));
                        if(batchSize > 16) AddStyledColumn(historyGrid,  StringTable.Lookup(95747),  StringTable.Lookup(95754),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95767));
                        if(batchSize > 17) AddStyledColumn(historyGrid,  StringTable.Lookup(95807),  StringTable.Lookup(95846),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95863));
                        if(batchSize > 18) AddStyledColumn(historyGrid,  StringTable.Lookup(95878),  StringTable.Lookup(95897),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95931));
                        if(batchSize > 19) AddStyledColumn(historyGrid,  StringTable.Lookup(95946),  StringTable.Lookup(95964),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(95968));
                        if(batchSize > 20) AddStyledColumn(historyGrid,  StringTable.Lookup(96012),  StringTable.Lookup(96023),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96051));
                        if(batchSize > 21) AddStyledColumn(historyGrid,  StringTable.Lookup(96079),  StringTable.Lookup(96093),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96133));
                        if(batchSize > 22) AddStyledColumn(historyGrid,  StringTable.Lookup(96136),  StringTable.Lookup(96175),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96214));
                        if(batchSize > 23) AddStyledColumn(historyGrid,  StringTable.Lookup(96250),  StringTable.Lookup(96271),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96312));
                        if(batchSize > 24) AddStyledColumn(historyGrid,  StringTable.Lookup(96317),  StringTable.Lookup(96361),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96389));
                        if(batchSize > 25) AddStyledColumn(historyGrid,  StringTable.Lookup(96436),  StringTable.Lookup(96453),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96498));
                        if(batchSize > 26) AddStyledColumn(historyGrid,  StringTable.Lookup(96525),  StringTable.Lookup(96529),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96531));
                        if(batchSize > 27) AddStyledColumn(historyGrid,  StringTable.Lookup(96548),  StringTable.Lookup(96556),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96574));
                        if(batchSize > 28) AddStyledColumn(historyGrid,  StringTable.Lookup(96614),  StringTable.Lookup(96657),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96663));
                        if(batchSize > 29) AddStyledColumn(historyGrid,  StringTable.Lookup(96676),  StringTable.Lookup(96701),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96748));
                        if(batchSize > 30) AddStyledColumn(historyGrid,  StringTable.Lookup(96757),  StringTable.Lookup(96765),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96769));
                        if(batchSize > 31) AddStyledColumn(historyGrid,  StringTable.Lookup(96788),  StringTable.Lookup(96832),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96868));
                        // The second raw run restarts at > 0, and its columns all follow the first
                        // raw run's. Example: with checkB clear, both other boxes checked and
                        // batchSize = 2, the grid gets 7 + 4 + 4 + 3 + 4 + 4 = 26 columns.
                        if(batchSize > 0) AddStyledColumn(historyGrid,  StringTable.Lookup(96906),  StringTable.Lookup(96913),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(96958));
                        if(batchSize > 1) AddStyledColumn(historyGrid,  StringTable.Lookup(96990),  StringTable.Lookup(97035),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97058));
                        if(batchSize > 2) AddStyledColumn(historyGrid,  StringTable.Lookup(97073),  StringTable.Lookup(97113),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97149));
                        if(batchSize > 3) AddStyledColumn(historyGrid,  StringTable.Lookup(97170),  StringTable.Lookup(97205),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97249));
                        if(batchSize > 4) AddStyledColumn(historyGrid,  StringTable.Lookup(97287),  StringTable.Lookup(97304),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97307));
                        if(batchSize > 5) AddStyledColumn(historyGrid,  StringTable.Lookup(97346),  StringTable.Lookup(97384),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97399));
                        if(batchSize > 6) AddStyledColumn(historyGrid,  StringTable.Lookup(97402),  StringTable.Lookup(97430),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97433));
                        if(batchSize > 7) AddStyledColumn(historyGrid,  StringTable.Lookup(97444),  StringTable.Lookup(97482),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97502));
                        if(batchSize > 8) AddStyledColumn(historyGrid,  StringTable.Lookup(97536),  StringTable.Lookup(97576),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97590));
                        if(batchSize > 9) AddStyledColumn(historyGrid,  StringTable.Lookup(97632),  StringTable.Lookup(97659),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97672));
                        if(batchSize > 10) AddStyledColumn(historyGrid,  StringTable.Lookup(97709),  StringTable.Lookup(97745),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97746));
                        if(batchSize > 11) AddStyledColumn(historyGrid,  StringTable.Lookup(97788),  StringTable.Lookup(97798),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97808));
                        if(batchSize > 12) AddStyledColumn(historyGrid,  StringTable.Lookup(97857),  StringTable.Lookup(97902),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97910));
                        if(batchSize > 13) AddStyledColumn(historyGrid,  StringTable.Lookup(97938),  StringTable.Lookup(97940),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(97957));
                        if(batchSize > 14) AddStyledColumn(historyGrid,  StringTable.Lookup(97988),  StringTable.Lookup(98007),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98016));
                        if(batchSize > 15) AddStyledColumn(historyGrid,  StringTable.Lookup(98028),  StringTable.Lookup(98052),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98060));
                        if(batchSize > 16) AddStyledColumn(historyGrid,  StringTable.Lookup(98104),  StringTable.Lookup(98124),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98144));
                        if(batchSize > 17) AddStyledColumn(historyGrid,  StringTable.Lookup(98183),  StringTable.Lookup(98199),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98216));
                        if(batchSize > 18) AddStyledColumn(historyGrid,  StringTable.Lookup(98249),  StringTable.Lookup(98276),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98295));
                        if(batchSize > 19) AddStyledColumn(historyGrid,  StringTable.Lookup(98321),  StringTable.Lookup(98368),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98374));
                        if(batchSize > 20) AddStyledColumn(historyGrid,  StringTable.Lookup(98383),  StringTable.Lookup(98405),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98418));
                        if(batchSize > 21) AddStyledColumn(historyGrid,  StringTable.Lookup(98442),  StringTable.Lookup(98475),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98523));
                        if(batchSize > 22) AddStyledColumn(historyGrid,  StringTable.Lookup(98567),  StringTable.Lookup(98612),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98620));
                        if(batchSize > 23) AddStyledColumn(historyGrid,  StringTable.Lookup(98663),  StringTable.Lookup(98703),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98745));
                        if(batchSize > 24) AddStyledColumn(historyGrid,  StringTable.Lookup(98752),  StringTable.Lookup(98776),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98802));
                        if(batchSize > 25) AddStyledColumn(historyGrid,  StringTable.Lookup(98837),  StringTable.Lookup(98866),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98885));
                        if(batchSize > 26) AddStyledColumn(historyGrid,  StringTable.Lookup(98896),  StringTable.Lookup(98919),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98935));
                        if(batchSize > 27) AddStyledColumn(historyGrid,  StringTable.Lookup(98942),  StringTable.Lookup(98989),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(98997));
                        if(batchSize > 28) AddStyledColumn(historyGrid,  StringTable.Lookup(99039),  StringTable.Lookup(99087),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(99108));
                        if(batchSize > 29) AddStyledColumn(historyGrid,  StringTable.Lookup(99142),  StringTable.Lookup(99151),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(99183));
                        if(batchSize > 30) AddStyledColumn(historyGrid,  StringTable.Lookup(99223),  StringTable.Lookup(99247),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(99294));
                        // This is the last guard of the final run. No more than 206 columns can
                        // exist after this point.
                        if(batchSize > 31) AddStyledColumn(historyGrid,  StringTable.Lookup(99297),  StringTable.Lookup(99317),  System.Drawing.Color.DarkOrange,  StringTable.Lookup(99346));
                    }
                }
                // Autosizing is turned off only after every column has been added. Each column
                // therefore keeps the width the header-based mode gave it while the set was being
                // built.
                historyGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                // Visibility and layout are restored only here, after every conditional block has
                // run. These steps are not in a finally block. If a lookup or AddStyledColumn call
                // above throws, control leaves the method with the grid still hidden and its
                // layout suspended.
                historyGrid.Visible = true;
                // ResumeLayout with no argument runs the layout deferred since SuspendLayout,
                // once, for the complete column set.
                historyGrid.ResumeLayout();
            }
        }
    }
}
