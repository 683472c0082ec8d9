/*
 * A modal dialog that edits one AlertRule handed to the constructor. On Load it fills every
 * chooser and copies the rule's fields into the controls. While the dialog is open, change
 * handlers keep dependent controls in step: a new end type rebuilds that step's threshold and
 * operator lists, and turning a connector off resets and hides the later steps. Submit copies the
 * control states back into Criteria, whose arrays hold the opening step at slot 0 and steps Path0
 * to Path3 at slots 1 to 4. The handlers also read Criteria.air, so the rule must be set before
 * Load runs.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using DeviceProtocol;
using Utilities;
using Configuration;
using Alerts;

namespace App.Filtering
{
    public partial class FilterForm : Form
    {
        Button btnSubmit;
        Button btnClose;
        ComboBox cmbAcPowerSensitive;
        Label lblAcIn;
        Label lblAcRangeSeparator;
        ComboBox cmbAcPowerSensitiveHigh;
        GroupBox grpPath;
        GroupBox grpAppConfig;
        TextBox txtCompanyUrl;
        ComboBox cmbTypeCompany;
        GroupBox grpAcUsage;
        CheckBox chkFreq50Key1;
        CheckBox chkFreq50Key;
        CheckBox chkFreq50COM;
        CheckBox chkFreq50NO;
        CheckBox chkFreq50NC;
        CheckBox chkFreq60;
        CheckBox chkFreq50;
        ComboBox cmbPathStartAoutPress;
        ComboBox cmbPathStartAoutPlusDiff;
        ComboBox cmbPathStartEnd;
        ComboBox cmbPathStart;
        Label lblPathStart;
        Label lblPath3;
        ComboBox cmbPath3Aout;
        ComboBox cmbPath3Press;
        ComboBox cmbPath3AoutPlus;
        ComboBox cmbPath3End;
        Label lblPath2;
        ComboBox cmbPath2Aout;
        ComboBox cmbPath2Press;
        ComboBox cmbPath2AoutPlus;
        ComboBox cmbPath2End;
        Label lblPath1;
        ComboBox cmbPath1Aout;
        ComboBox cmbPath1Press;
        ComboBox cmbPath1AoutPlus;
        ComboBox cmbPath1End;
        Label lblPath0;
        ComboBox cmbPath0Aout;
        ComboBox cmbPath0Press;
        ComboBox cmbPath0AoutPlus;
        ComboBox cmbPath0End;
        Label lblForcedLandingSeparator;
        ComboBox cmbForcedLanding;
        ComboBox cmbForcedLandingHR;
        Label lblForcedLandingHRSeparator;
        Label lblEmergency;
        ComboBox cmbEmergency;
        Label lblCustomerPassword;
        Label lblCustomerUrl;
        TextBox txtCustomerPassword;
        TextBox txtCustomerUrl;
        CheckBox chkCustomerUse;
        Label lblName;
        TextBox txtName;
        CheckBox chkHidden;
        /// <summary>
        /// The rule being edited. Load reads it, btnSubmit_Click writes it back, and the end-type
        /// handlers read air from it so that a rebuilt threshold list selects the stored number
        /// again.
        /// </summary>
        public AlertRule Criteria;
        public int PageIndex;
        public int PageSize;

        /// <summary>
        /// The form edits the passed rule; its controls are filled from it on Load.
        /// </summary>
        public FilterForm(AlertRule criteria)
        {
            // The designer code only creates and wires the controls and sets no selection, so no
            // handler that reads Criteria runs before Criteria is assigned on the next line; Load,
            // which does read it, fires later when the form is shown.
            InitializeComponent();
            Criteria = criteria;
        }

        /// <summary>
        /// Rebuilds a threshold list for one end type and selects the entry matching value. Types
        /// 0, 7 and 8 hold labels and match value as a position; every other type holds numbers as
        /// text and matches value as that number. If nothing matches, the selection stays at -1,
        /// because clearing the list drops it.
        /// </summary>
        void FillValueCombo(ComboBox combo, int endType, int value)
        {
            if (!ResourceStrings.IsSet(84))
            {
                // Clearing first keeps repeated end-type changes from appending to the old list,
                // and it also resets SelectedIndex to -1.
                combo.Items.Clear();
                // A two-entry list picked by position: 0 selects the first entry and any other
                // value selects the second, so this type always has a selection.
                if (endType == 0)
                {
                    combo.Items.Add(ResourceStrings.bdu(10508));
                    combo.Items.Add(ResourceStrings.bdu(10504));

                    if (value == 0)
                    {
                        combo.SelectedIndex = 0;
                    }
                    else
                    {
                        combo.SelectedIndex = 1;
                    }
                }
                else if (endType == 1)
                {
                    // Types 1 and 2 list 1 to 99, so the index is value - 1; for example, 42 lands
                    // at index 41, while 0 or 100 match nothing.
                    for (int i = 1; i < 100; i++)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                }
                else if (endType == 2)
                {
                    for (int i = 1; i < 100; i++)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                }
                else if (endType == 3)
                {
                    // 100 to 1900 in steps of 100 give 19 entries (indexes 0 to 18), then 2500 to
                    // 29500 in steps of 500 give 55 more. A value of 2500 sits at index 19; 2000,
                    // or any value between steps, matches nothing.
                    for (int i = 100; i < 2000; i += 100)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                    for (int i = 2500; i < 30000; i += 500)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                }
                else if (endType == 4)
                {
                    // Types 4 and 6 list 1 to 149, one apart.
                    for (int i = 1; i < 150; i++)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                }
                else if (endType == 5)
                {
                    // Like type 3, but the first run starts at 0 and steps by 200, giving 0 to
                    // 1800 in 10 entries before the 2500 to 29500 run.
                    for (int i = 0; i < 2000; i += 200)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                    for (int i = 2500; i < 30000; i += 500)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                }
                else if (endType == 6)
                {
                    for (int i = 1; i < 150; i++)
                    {
                        combo.Items.Add((i).ToString());
                        if (value == i)
                        {
                            combo.SelectedIndex = combo.Items.Count - 1;
                        }
                    }
                }
                else if (endType == 7)
                {
                    // Seven fixed labels picked by position. A value past the end falls back to
                    // the first entry instead of leaving no selection.
                    combo.Items.Add(ResourceStrings.bdu(10792));
                    combo.Items.Add(ResourceStrings.bdu(10796));
                    combo.Items.Add(ResourceStrings.bdu(10800));
                    combo.Items.Add(ResourceStrings.bdu(10804));
                    combo.Items.Add(ResourceStrings.bdu(10808));
                    combo.Items.Add(ResourceStrings.bdu(10812));
                    combo.Items.Add(ResourceStrings.bdu(10816));
                    if (value < combo.Items.Count)
                    {
                        combo.SelectedIndex = value;
                    }
                    else
                    {
                        combo.SelectedIndex = 0;
                    }
                }
                else if (endType == 8)
                {
                    // Two fixed labels, with the same fallback to position 0 as type 7.
                    combo.Items.Add(ResourceStrings.bdu(10820));
                    combo.Items.Add(ResourceStrings.bdu(10824));
                    if (value < combo.Items.Count)
                    {
                        combo.SelectedIndex = value;
                    }
                    else
                    {
                        combo.SelectedIndex = 0;
                    }
                }
                else if (endType > 8)
                {
                    string unitName = "";
                    // End types from 9 upward index AppSettings.jd at endType - 9; the lookup
                    // is skipped when jd has too few entries, and the unit name alone then picks
                    // which list is built.
                    if (AppSettings.jd.Count > endType - 9)
                    {
                        unitName = AppSettings.jd[endType - 9].Category;
                    }
                    // Each known unit name builds its own list. This first one is the same 0 to
                    // 1800 / 2500 to 29500 list as end type 5.
                    if (unitName == ResourceStrings.bdu(10336))
                    {
					    for (int i = 0; i < 2000; i += 200)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
					    for (int i = 2500; i < 30000; i += 500)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
                    }
                    else if (unitName == ResourceStrings.bdu(628))
                    {
					    // 0 to 99, so the index equals value.
					    for (int i = 0; i < 100; i++)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
                    }
					else if (unitName == ResourceStrings.bdu(10348))
					{
						// 0 to 50, 51 entries, so the index equals value.
						for (int i = 0; i < 51; i++)
						{
							combo.Items.Add((i).ToString());
							if (value == i)
							{
								combo.SelectedIndex = combo.Items.Count - 1;
							}
						}
					}
					else if (unitName == ResourceStrings.bdu(10360))
                    {
					    // Three runs: 0 to 29 by 1 (30 entries), 30 to 290 by 10 (27), and 300 to
					    // 3000 by 100 (28), 85 in all. For example, 500 is at index 30 + 27 + 2 =
					    // 59, and 450 matches nothing.
					    for (int i = 0; i < 30; i++)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
					    for (int i = 30; i < 300; i += 10)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
					    for (int i = 300; i < 3001; i += 100)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
                    }
					else if (unitName == ResourceStrings.bdu(10364))
                    {
					    // The same 85-entry list as the previous unit name.
					    for (int i = 0; i < 30; i++)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
					    for (int i = 30; i < 300; i += 10)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
					    for (int i = 300; i < 3001; i += 100)
					    {
						    combo.Items.Add((i).ToString());
						    if (value == i)
						    {
							    combo.SelectedIndex = combo.Items.Count - 1;
						    }
					    }
                    }
                    else
                    {
					    // For an unknown unit name, or when jd is too short, the list holds one
					    // entry, and it is selected so that the step still has a threshold.
					    combo.Items.Add(ResourceStrings.bdu(544));
					    combo.SelectedIndex = combo.Items.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the operator list for an end type. Type 0 offers two entries, types 7 and 8 offer
        /// only the first, and the rest offer all six; an out-of-range value leaves no selection.
        /// </summary>
        void FillOperatorCombo(ComboBox combo, int endType, int value)
        {
            // When IsSet(88) returns true, the list is left as it was, with its old entries.
            if (!ResourceStrings.IsSet(88))
            {
                combo.Items.Clear();
                if (endType == 0)
                {
                        combo.Items.Add(ResourceStrings.bdu(10512));
                        combo.Items.Add(ResourceStrings.bdu(10516));
                        // Only value 1 picks the second entry; every other value, even one out of
                        // range, picks the first.
                        if (value == 1)
                        {
                            combo.SelectedIndex = 1;
                        }
                        else
                        {
                            combo.SelectedIndex = 0;
                        }
                }
                else if (endType == 7 || endType == 8)
                {
                    combo.Items.Add(ResourceStrings.bdu(10512));
                    combo.SelectedIndex = 0;
                }
                else
                {
                    // These are the same six strings the designer preloads into
                    // cmbPathStartAoutPlusDiff, so a stored aiq position means the same operator
                    // in every step.
                    combo.Items.Add(ResourceStrings.bdu(10512));
                    combo.Items.Add(ResourceStrings.bdu(10516));
                    combo.Items.Add(ResourceStrings.bdu(10520));
                    combo.Items.Add(ResourceStrings.bdu(10524));
                    combo.Items.Add(ResourceStrings.bdu(10528));
                    combo.Items.Add(ResourceStrings.bdu(10532));

                    if (value >= 0 && value < combo.Items.Count)
                    {
                        combo.SelectedIndex = value;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the controls back into Criteria. The button's DialogResult is OK, so the dialog
        /// closes with OK after this handler returns; nothing here checks the input or stops the
        /// close.
        /// </summary>
        void btnSubmit_Click(object sender, EventArgs e)
        {
            if (!ResourceStrings.IsSet(92))
            {
                // Every stored text has the strings bdu(276) and bdu(556) removed first; the same
                // pair is stripped from each text field below.
                Criteria.ain = txtName.Text.Replace(ResourceStrings.bdu(276), "").Replace(ResourceStrings.bdu(556), "");
                Criteria.aim = chkHidden.Checked;

                Criteria.aix = txtCompanyUrl.Text.Replace(ResourceStrings.bdu(276), "").Replace(ResourceStrings.bdu(556), "");
                Criteria.aiw = cmbTypeCompany.SelectedIndex;
                // With the box unchecked, the customer URL and password are stored as empty and
                // anything typed there is dropped. Checked is read regardless of whether the box
                // is visible, so a checked but hidden box still stores both texts.
                Criteria.aiy = chkCustomerUse.Checked ? txtCustomerUrl.Text.Replace(ResourceStrings.bdu(276), "").Replace(ResourceStrings.bdu(556), "") : "";
                Criteria.aiz = chkCustomerUse.Checked ? txtCustomerPassword.Text.Replace(ResourceStrings.bdu(276), "").Replace(ResourceStrings.bdu(556), "") : "";

                // Each checkbox becomes 1 or 0 at a fixed slot of aiu, 0 to 6. Load reads the
                // slots back in the same order and treats any nonzero value as checked.
                Criteria.aiu[0] = chkFreq50.Checked ? (1) : (0);
                Criteria.aiu[1] = chkFreq60.Checked ? (1) : (0);
                Criteria.aiu[2] = chkFreq50NC.Checked ? (1) : (0);
                Criteria.aiu[3] = chkFreq50NO.Checked ? (1) : (0);
                Criteria.aiu[4] = chkFreq50COM.Checked ? (1) : (0);
                Criteria.aiu[5] = chkFreq50Key.Checked ? (1) : (0);
                Criteria.aiu[6] = chkFreq50Key1.Checked ? (1) : (0);

                // The positions are stored as they are; the entries are 0 to 100 as text, so each
                // position equals the number shown.
                Criteria.ais[0] = cmbAcPowerSensitive.SelectedIndex;
                Criteria.ais[1] = cmbAcPowerSensitiveHigh.SelectedIndex;
                Criteria.ait[0] = cmbForcedLanding.SelectedIndex;
                Criteria.ait[1] = cmbForcedLandingHR.SelectedIndex;
                Criteria.aiv = cmbEmergency.SelectedIndex;

                // cmbPathStart holds a single entry that Load selects, so this slot receives
                // position 0.
                Criteria.aio[0] = cmbPathStart.SelectedIndex;
                Criteria.aip[0] = cmbPathStartEnd.SelectedIndex;
                Criteria.aiq[0] = cmbPathStartAoutPlusDiff.SelectedIndex;
                // For label lists (end types 0, 7, 8) the position is stored; for number lists the
                // selected text is converted and the number itself is stored. For example, "2500"
                // under type 3 stores 2500, not index 19, which is the form FillValueCombo matches
                // on Load.
                if (cmbPathStartEnd.SelectedIndex == 0 || cmbPathStartEnd.SelectedIndex == 7 || cmbPathStartEnd.SelectedIndex == 8)
                {
                    Criteria.air[0] = cmbPathStartAoutPress.SelectedIndex;
                }
                else
                {
                    // No threshold selected means SelectedItem is null, and ToInt32Safe decides
                    // what is stored.
                    Criteria.air[0] = DeviceDataHelpers.ToInt32Safe(cmbPathStartAoutPress.SelectedItem);
                }

                // The connector is always stored, but the step's end type, operator and threshold
                // are written only when the connector is above 0. A step that is turned off keeps
                // its earlier aip, aiq and air values in Criteria.
                Criteria.aio[1] = cmbPath0Aout.SelectedIndex;
                if (cmbPath0Aout.SelectedIndex > 0)
                {
                    Criteria.aip[1] = cmbPath0End.SelectedIndex;
                    Criteria.aiq[1] = cmbPath0AoutPlus.SelectedIndex;
                    if (cmbPath0End.SelectedIndex == 0 || cmbPath0End.SelectedIndex == 7 || cmbPath0End.SelectedIndex == 8)
                    {
                        Criteria.air[1] = cmbPath0Press.SelectedIndex;
                    }
                    else
                    {
                        Criteria.air[1] = DeviceDataHelpers.ToInt32Safe(cmbPath0Press.SelectedItem);
                    }
                }

                // Same pattern as the previous step, for slot 2.
                Criteria.aio[2] = cmbPath1Aout.SelectedIndex;
                if (cmbPath1Aout.SelectedIndex > 0)
                {
                    Criteria.aip[2] = cmbPath1End.SelectedIndex;
                    Criteria.aiq[2] = cmbPath1AoutPlus.SelectedIndex;
                    if (cmbPath1End.SelectedIndex == 0 || cmbPath1End.SelectedIndex == 7 || cmbPath1End.SelectedIndex == 8)
                    {
                        Criteria.air[2] = cmbPath1Press.SelectedIndex;
                    }
                    else
                    {
                        Criteria.air[2] = DeviceDataHelpers.ToInt32Safe(cmbPath1Press.SelectedItem);
                    }
                }

                // Same pattern, for slot 3.
                Criteria.aio[3] = cmbPath2Aout.SelectedIndex;
                if (cmbPath2Aout.SelectedIndex > 0)
                {
                    Criteria.aip[3] = cmbPath2End.SelectedIndex;
                    Criteria.aiq[3] = cmbPath2AoutPlus.SelectedIndex;
                    if (cmbPath2End.SelectedIndex == 0 || cmbPath2End.SelectedIndex == 7 || cmbPath2End.SelectedIndex == 8)
                    {
                        Criteria.air[3] = cmbPath2Press.SelectedIndex;
                    }
                    else
                    {
                        Criteria.air[3] = DeviceDataHelpers.ToInt32Safe(cmbPath2Press.SelectedItem);
                    }
                }

                // Same pattern, for slot 4, the last step.
                Criteria.aio[4] = cmbPath3Aout.SelectedIndex;
                if (cmbPath3Aout.SelectedIndex > 0)
                {
                    Criteria.aip[4] = cmbPath3End.SelectedIndex;
                    Criteria.aiq[4] = cmbPath3AoutPlus.SelectedIndex;
                    if (cmbPath3End.SelectedIndex == 0 || cmbPath3End.SelectedIndex == 7 || cmbPath3End.SelectedIndex == 8)
                    {
                        Criteria.air[4] = cmbPath3Press.SelectedIndex;
                    }
                    else
                    {
                        Criteria.air[4] = DeviceDataHelpers.ToInt32Safe(cmbPath3Press.SelectedItem);
                    }
                }
            }
        }

        /// <summary>
        /// Fills every list and loads Criteria into the controls. Lists are filled before any
        /// selection is set, because the change handlers reset and refill the other lists; each
        /// step's end type is set first, so its handler builds the threshold list from air, and
        /// the edge list is then built again from the stored aiq.
        /// </summary>
        void FilterForm_Load(object sender, EventArgs e)
        {
            // Texts go in unchanged; the stripping happens only on Submit.
            txtName.Text = Criteria.ain;
            chkHidden.Checked = Criteria.aim;
            txtCompanyUrl.Text = Criteria.aix;
            txtCustomerUrl.Text = Criteria.aiy;
            txtCustomerPassword.Text = Criteria.aiz;
            // The customer values are stored only while the box is checked, so a stored login
            // means the box was checked.
            chkCustomerUse.Checked = Criteria.aiy != "";

            // Any nonzero slot shows as checked.
            chkFreq50.Checked = Criteria.aiu[0] != 0;
            chkFreq60.Checked = Criteria.aiu[1] != 0;
            chkFreq50NC.Checked = Criteria.aiu[2] != 0;
            chkFreq50NO.Checked = Criteria.aiu[3] != 0;
            chkFreq50COM.Checked = Criteria.aiu[4] != 0;
            chkFreq50Key.Checked = Criteria.aiu[5] != 0;
            chkFreq50Key1.Checked = Criteria.aiu[6] != 0;

            // These choosers store their position, which the status line shows as the value, so
            // each entry is its own position as text.
            ComboBox[] numberCombos = { cmbAcPowerSensitive, cmbAcPowerSensitiveHigh, cmbForcedLanding, cmbForcedLandingHR };
            foreach (ComboBox combo in numberCombos)
            {
                combo.Items.Clear();
                // 101 entries, 0 to 100, so a stored value above 100 has no entry.
                for (int i = 0; i <= 100; i++)
                {
                    combo.Items.Add(i.ToString());
                }
            }
            cmbAcPowerSensitive.SelectedIndex = Criteria.ais[0];
            cmbAcPowerSensitiveHigh.SelectedIndex = Criteria.ais[1];
            // If this value is above 23, the handler sets the next chooser to 0 and disables it.
            // The next line then sets the stored value anyway, so it is shown but cannot be
            // edited.
            cmbForcedLanding.SelectedIndex = Criteria.ait[0];
            cmbForcedLandingHR.SelectedIndex = Criteria.ait[1];

            // The six modes, in the order the status line names aiv 0 to 5.
            cmbEmergency.Items.Clear();
            cmbEmergency.Items.AddRange(new object[] { "EVU-1", "EVU-2", "EVU-DTB1", "EVU-DTB2", "EVU-DTB3", "EVU-DTB4" });
            cmbEmergency.SelectedIndex = Criteria.aiv;

            // The names of the company types are not known; each entry is its position.
            cmbTypeCompany.Items.Clear();
            cmbTypeCompany.Items.AddRange(new object[] { "0", "1" });
            // The list was just cleared, so its selection is -1 and this assignment raises the
            // change event even for 0. The handler then sets the visibility of the company URL and
            // the customer fields; chkCustomerUse is already set by this point.
            cmbTypeCompany.SelectedIndex = Criteria.aiw;

            // Slot 0 has no connector: its chooser holds only the opening text.
            cmbPathStart.Items.Clear();
            // The single entry is selected, so slot 0's connector is always 0.
            cmbPathStart.Items.Add(ResourceStrings.bdu(10536));
            cmbPathStart.SelectedIndex = 0;
            // A later step's chooser position is its connector code: 0 ends the rule, 1 or,
            // 2 and, 3 and 4 the tighter or/and.
            ComboBox[] connectorCombos = { cmbPath0Aout, cmbPath1Aout, cmbPath2Aout, cmbPath3Aout };
            foreach (ComboBox combo in connectorCombos)
            {
                combo.Items.Clear();
                combo.Items.AddRange(new object[] { ResourceStrings.bdu(10540), ResourceStrings.bdu(10544), ResourceStrings.bdu(10548), ResourceStrings.bdu(10552), ResourceStrings.bdu(10556) });
            }

            // End types 0 to 6 are the variables the rule tester names; 7 and 8 have no known
            // name and show their number; from 9 on each network meter of jd follows by name.
            ComboBox[] endCombos = { cmbPathStartEnd, cmbPath0End, cmbPath1End, cmbPath2End, cmbPath3End };
            foreach (ComboBox combo in endCombos)
            {
                combo.Items.Clear();
                // Positions 0 to 8 are fixed, and jd[i] follows at position 9 + i, which matches
                // FillValueCombo's lookup of jd[endType - 9]; for example, jd[2] sits at position
                // 11.
                combo.Items.AddRange(new object[] { ResourceStrings.bdu(10476), ResourceStrings.bdu(10480), ResourceStrings.bdu(10484), ResourceStrings.bdu(10488), ResourceStrings.bdu(10492), ResourceStrings.bdu(10496), ResourceStrings.bdu(10500), "7", "8" });
                for (int i = 0; i < AppSettings.jd.Count; i++)
                {
                    combo.Items.Add(AppSettings.jd[i].Name);
                }
            }

            // The cleared list makes this assignment raise the change event, which builds the
            // threshold list from air[0]. The operator list is built in that handler from a
            // selection of -1, so it is rebuilt on the next line with the stored aiq.
            cmbPathStartEnd.SelectedIndex = Criteria.aip[0];
            // For example, aip[0] = 0 with aiq[0] = 1 selects the second of the two type-0
            // operators.
            this.FillOperatorCombo(cmbPathStartAoutPlusDiff, Criteria.aip[0], Criteria.aiq[0]);
            cmbPath0End.SelectedIndex = Criteria.aip[1];
            this.FillOperatorCombo(cmbPath0AoutPlus, Criteria.aip[1], Criteria.aiq[1]);
            cmbPath1End.SelectedIndex = Criteria.aip[2];
            this.FillOperatorCombo(cmbPath1AoutPlus, Criteria.aip[2], Criteria.aiq[2]);
            cmbPath2End.SelectedIndex = Criteria.aip[3];
            this.FillOperatorCombo(cmbPath2AoutPlus, Criteria.aip[3], Criteria.aiq[3]);
            cmbPath3End.SelectedIndex = Criteria.aip[4];
            this.FillOperatorCombo(cmbPath3AoutPlus, Criteria.aip[4], Criteria.aiq[4]);

            // Set in step order: turning a step off resets the later ones, as in the editor.
            cmbPath0Aout.SelectedIndex = Criteria.aio[1];
            // Each connector list was cleared, so every assignment raises its handler and shows or
            // hides that step's controls, even when the stored value is 0.
            cmbPath1Aout.SelectedIndex = Criteria.aio[2];
            cmbPath2Aout.SelectedIndex = Criteria.aio[3];
            cmbPath3Aout.SelectedIndex = Criteria.aio[4];
        }

        /// <summary>
        /// The threshold list prefers the stored air value over the current selection, so switching
        /// the end type away and back reselects the saved threshold. A type whose list lacks that
        /// value shows no selection; for example, air[0] = 2500 under type 1 matches nothing. The
        /// operator's current position is passed before the list is cleared, so the chosen operator
        /// survives the change when it fits the new type.
        /// </summary>
        void cmbPathStartEnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillValueCombo(cmbPathStartAoutPress, cmbPathStartEnd.SelectedIndex, Criteria.air[0]);
            this.FillOperatorCombo(cmbPathStartAoutPlusDiff, cmbPathStartEnd.SelectedIndex, cmbPathStartAoutPlusDiff.SelectedIndex);
        }

        /// <summary>
        /// Same as the opening step, for slot 1 and the Path0 controls.
        /// </summary>
        void cmbPath0End_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillValueCombo(cmbPath0Press, cmbPath0End.SelectedIndex, Criteria.air[1]);
            this.FillOperatorCombo(cmbPath0AoutPlus, cmbPath0End.SelectedIndex, cmbPath0AoutPlus.SelectedIndex);
        }

        /// <summary>
        /// Same, for slot 2.
        /// </summary>
        void cmbPath1End_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillValueCombo(cmbPath1Press, cmbPath1End.SelectedIndex, Criteria.air[2]);
            this.FillOperatorCombo(cmbPath1AoutPlus, cmbPath1End.SelectedIndex, cmbPath1AoutPlus.SelectedIndex);
        }

        /// <summary>
        /// Same, for slot 3.
        /// </summary>
        void cmbPath2End_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillValueCombo(cmbPath2Press, cmbPath2End.SelectedIndex, Criteria.air[3]);
            this.FillOperatorCombo(cmbPath2AoutPlus, cmbPath2End.SelectedIndex, cmbPath2AoutPlus.SelectedIndex);
        }

        /// <summary>
        /// Same, for slot 4.
        /// </summary>
        void cmbPath3End_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillValueCombo(cmbPath3Press, cmbPath3End.SelectedIndex, Criteria.air[4]);
            this.FillOperatorCombo(cmbPath3AoutPlus, cmbPath3End.SelectedIndex, cmbPath3AoutPlus.SelectedIndex);
        }

        void cmbPathStart_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows this step's end, operator and threshold only while its connector is above 0.
        /// Turning it off first sets every later connector to 0, and each of those that changes
        /// raises its own handler and hides its step. Each later connector is then visible only
        /// when the one before it is above 0.
        /// </summary>
        void cmbPath0Aout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ResourceStrings.IsSet(96))
            {
                cmbPath0End.Visible = cmbPath0Aout.SelectedIndex > 0;
                cmbPath0AoutPlus.Visible = cmbPath0Aout.SelectedIndex > 0;
                cmbPath0Press.Visible = cmbPath0Aout.SelectedIndex > 0;
                if (cmbPath0Aout.SelectedIndex == 0)
                {
                    cmbPath1Aout.SelectedIndex = 0;
                    cmbPath2Aout.SelectedIndex = 0;
                    cmbPath3Aout.SelectedIndex = 0;
                }
                cmbPath1Aout.Visible = cmbPath0Aout.SelectedIndex > 0;
                cmbPath2Aout.Visible = cmbPath1Aout.SelectedIndex > 0;
                cmbPath3Aout.Visible = cmbPath2Aout.SelectedIndex > 0;
            }
        }

        /// <summary>
        /// Same chain from the second step on. Path0's connector does not appear in this handler.
        /// </summary>
        void cmbPath1Aout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ResourceStrings.IsSet(100))
            {
                cmbPath1End.Visible = cmbPath1Aout.SelectedIndex > 0;
                cmbPath1AoutPlus.Visible = cmbPath1Aout.SelectedIndex > 0;
                cmbPath1Press.Visible = cmbPath1Aout.SelectedIndex > 0;
                if (cmbPath1Aout.SelectedIndex == 0)
                {
                    cmbPath2Aout.SelectedIndex = 0;
                    cmbPath3Aout.SelectedIndex = 0;
                }
                cmbPath2Aout.Visible = cmbPath1Aout.SelectedIndex > 0;
                cmbPath3Aout.Visible = cmbPath2Aout.SelectedIndex > 0;
            }
        }

        /// <summary>
        /// Turning this step off also resets the last step.
        /// </summary>
        void cmbPath2Aout_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbPath2End.Visible = cmbPath2Aout.SelectedIndex > 0;
            cmbPath2AoutPlus.Visible = cmbPath2Aout.SelectedIndex > 0;
            cmbPath2Press.Visible = cmbPath2Aout.SelectedIndex > 0;
            if (cmbPath2Aout.SelectedIndex == 0)
            {
                cmbPath3Aout.SelectedIndex = 0;
            }
            cmbPath3Aout.Visible = cmbPath2Aout.SelectedIndex > 0;
        }

        /// <summary>
        /// The last step has no later steps to reset or reveal.
        /// </summary>
        void cmbPath3Aout_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbPath3End.Visible = cmbPath3Aout.SelectedIndex > 0;
            cmbPath3AoutPlus.Visible = cmbPath3Aout.SelectedIndex > 0;
            cmbPath3Press.Visible = cmbPath3Aout.SelectedIndex > 0;
        }

        void cmbForcedLanding_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For example, position 24 or more sets the second chooser to 0 and disables it, while
            // 23 or less enables it again without changing its value.
            if (cmbForcedLanding.SelectedIndex > 23)
            {
                cmbForcedLandingHR.SelectedIndex = 0;
            }
            cmbForcedLandingHR.Enabled = cmbForcedLanding.SelectedIndex < 24;
        }

        void chkCustomerUse_CheckedChanged(object sender, EventArgs e)
        {
            // The customer URL and password, with their labels, are shown only when the box is
            // checked and is itself visible. The company-type handler calls this method, so hiding
            // the box also hides these fields.
            lblCustomerUrl.Visible = chkCustomerUse.Checked && chkCustomerUse.Visible;
            lblCustomerPassword.Visible = chkCustomerUse.Checked && chkCustomerUse.Visible;
            txtCustomerUrl.Visible = chkCustomerUse.Checked && chkCustomerUse.Visible;
            txtCustomerPassword.Visible = chkCustomerUse.Checked && chkCustomerUse.Visible;
        }
        void cmbTypeCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Type 0 shows the company URL and the customer checkbox, and type 1 hides both. The
            // customer fields are then refreshed from the new visibility; the handler is called
            // with null arguments, which it does not read.
            chkCustomerUse.Visible = cmbTypeCompany.SelectedIndex == 0;
            txtCompanyUrl.Visible = cmbTypeCompany.SelectedIndex == 0;
            chkCustomerUse_CheckedChanged(null, null);
        }
    }
}
