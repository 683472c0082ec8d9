/*
 * Turns one device's setting records into rows of the configuration table on the main form.
 * ShowInverterSettings returns at once when a resource flag is set. Otherwise it splits the record
 * lines in the chosen layout and builds option tables, picking them by a prefix of header field 7.
 * It then passes each setting to AddChoiceRowByIndex with an integer, or to AddChoiceRowByValue
 * with an option array and a raw string. All parsing runs inside one try block, so the first bad
 * field stops every later row and only logs the exception message. A second pass then lays out the
 * entries of settingRows in configLayout and re-enables inverterBox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Strings;
using Utilities;

namespace DeviceMonitor
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Fills the configuration table from one device's setting records. e holds the record
		/// lines in order and s picks the layout: 0 for space-separated, 1 for comma-separated. Any
		/// other s skips parsing but still rebuilds the table from settingRows.
		/// </summary>
		private void ShowInverterSettings(List<string> e, int s)
		{
			// Resource flag 312 being set makes the method do nothing at all. Parsing is skipped,
			// the table is not rebuilt and inverterBox keeps whatever Enabled state it had.
			if (ResourceStrings.IsSet(312))
			{
				// This leaves before both try blocks. The catch handlers and the layout pass below
				// never run on this path.
				return;
			}
			// One try covers both layouts. The first exception, from an index, Substring, Split or
			// Convert call, skips every row after it. Nothing here undoes the AddChoiceRow calls
			// that ran before the throw.
			try
			{
				// Layout 0 reads five record lines, e[0] to e[4], so a list with fewer than five
				// entries throws as soon as the first missing index is used.
				if (s == 0)
				{
					string[] thirdValues = e[3].Substring(0, e[3].Length - 3).Replace(ResourceStrings.bdu(10536), "").Split(' ');
					string[] secondValues = e[2].Substring(0, e[2].Length - 3).Replace(ResourceStrings.bdu(10536), "").Split(' ');
					// The header line is split on spaces without trimming or removal. Fields 7
					// through 17 and 22 through 24 are read, so all rows need at least 25 fields.
					// With only 20 fields, the rows for fields 16, 17, 14, 13 and 8 are added, and
					// reading field 22 then throws into the catch.
					string[] headerValues = e[0].Split(' ');
					string[] fourthValues = e[4].Substring(0, e[4].Length - 3).Replace(ResourceStrings.bdu(10536), "").Split(' ');
					// IndexOf returns -1 when resource text 640 is absent. The guard below treats
					// that the same as a marker too close to the start.
					int markerIndex = e[1].IndexOf(ResourceStrings.bdu(640));
					// Both strings start empty. A record without a usable marker therefore logs
					// empty values, and every letter test on modeFlags below yields index 0.
					string modeFlags = "";
					// modeSuffix is only written to the log. No row reads it.
					string modeSuffix = "";
					// The marker must sit past index 2 so the flags substring has at least one
					// character. For example, a 12-character line with the marker at 6 passes. A
					// marker at index 0, 1 or 2 keeps both strings empty.
					if (markerIndex > 2 && e[1].Length > markerIndex)
					{
						// Takes the characters from index 2 up to, but not including, the marker.
						// With the marker at 6 that is Substring(2, 4): characters 2 to 5.
						modeFlags = e[1].Substring(2, markerIndex - 2);
						// Runs from the marker to two characters before the end. For a
						// 12-character line with the marker at 6 this is Substring(6, 4),
						// characters 6 to 9. A marker in the last two characters gives a negative
						// length, which throws into the catch.
						modeSuffix = e[1].Substring(markerIndex, e[1].Length - markerIndex - 2);
					}
					// Both values are logged before any row is built. They appear in the log even
					// when a later field fails to parse.
					Log(StringTable.Lookup(144786) + modeFlags);
					// Logs the suffix with its own prefix text. This is the only place in the
					// method that modeSuffix is used.
					Log(StringTable.Lookup(144824) + modeSuffix);
					// These default tables apply when header field 7 matches neither device-type
					// prefix. Each table's position order is the index order AddChoiceRowByValue works
					// in, so reordering entries shifts every mapping.
					string[] firstOptions = new string[161]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14160), ResourceStrings.bdu(14164), ResourceStrings.bdu(14168), ResourceStrings.bdu(14172), ResourceStrings.bdu(14176), ResourceStrings.bdu(14180), ResourceStrings.bdu(14184), ResourceStrings.bdu(14188), ResourceStrings.bdu(14192),
						ResourceStrings.bdu(14196), ResourceStrings.bdu(14200), ResourceStrings.bdu(14204), ResourceStrings.bdu(14208), ResourceStrings.bdu(14212), ResourceStrings.bdu(14216), ResourceStrings.bdu(14220), ResourceStrings.bdu(14224), ResourceStrings.bdu(14228), ResourceStrings.bdu(14232),
						ResourceStrings.bdu(14236), ResourceStrings.bdu(14240), ResourceStrings.bdu(14244), ResourceStrings.bdu(14248), ResourceStrings.bdu(14252), ResourceStrings.bdu(14256), ResourceStrings.bdu(14260), ResourceStrings.bdu(14264), ResourceStrings.bdu(14268), ResourceStrings.bdu(14272),
						ResourceStrings.bdu(14276), ResourceStrings.bdu(14280), ResourceStrings.bdu(14284), ResourceStrings.bdu(14288), ResourceStrings.bdu(14292), ResourceStrings.bdu(14296), ResourceStrings.bdu(14300), ResourceStrings.bdu(14304), ResourceStrings.bdu(14308), ResourceStrings.bdu(14312),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14320), ResourceStrings.bdu(14324), ResourceStrings.bdu(14328), ResourceStrings.bdu(14332), ResourceStrings.bdu(14336), ResourceStrings.bdu(14340), ResourceStrings.bdu(14344), ResourceStrings.bdu(14348), ResourceStrings.bdu(14352),
						ResourceStrings.bdu(14356), ResourceStrings.bdu(14360), ResourceStrings.bdu(14364), ResourceStrings.bdu(14368), ResourceStrings.bdu(14372), ResourceStrings.bdu(14376), ResourceStrings.bdu(14380), ResourceStrings.bdu(14384), ResourceStrings.bdu(14388), ResourceStrings.bdu(14392),
						ResourceStrings.bdu(14396), ResourceStrings.bdu(14400), ResourceStrings.bdu(14404), ResourceStrings.bdu(14408), ResourceStrings.bdu(14412), ResourceStrings.bdu(14416), ResourceStrings.bdu(14420), ResourceStrings.bdu(14424), ResourceStrings.bdu(14428), ResourceStrings.bdu(14432),
						ResourceStrings.bdu(14436), ResourceStrings.bdu(14440), ResourceStrings.bdu(14444), ResourceStrings.bdu(14448), ResourceStrings.bdu(14452), ResourceStrings.bdu(14456), ResourceStrings.bdu(14460), ResourceStrings.bdu(14464), ResourceStrings.bdu(14468), ResourceStrings.bdu(14472),
						ResourceStrings.bdu(14476), ResourceStrings.bdu(14480), ResourceStrings.bdu(14484), ResourceStrings.bdu(14488), ResourceStrings.bdu(14492), ResourceStrings.bdu(14496), ResourceStrings.bdu(14500), ResourceStrings.bdu(14504), ResourceStrings.bdu(14508), ResourceStrings.bdu(14512),
						ResourceStrings.bdu(14516), ResourceStrings.bdu(14520), ResourceStrings.bdu(14524), ResourceStrings.bdu(14528), ResourceStrings.bdu(14532), ResourceStrings.bdu(14536), ResourceStrings.bdu(14540), ResourceStrings.bdu(14544), ResourceStrings.bdu(14548), ResourceStrings.bdu(14552),
						ResourceStrings.bdu(14556)
					};
					// Holds the same 161 default entries as firstOptions, in a separate array.
					// Each device branch below replaces both arrays with equal contents, so the
					// two rows built from them always offer the same choices.
					string[] secondOptions = new string[161]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14160), ResourceStrings.bdu(14164), ResourceStrings.bdu(14168), ResourceStrings.bdu(14172), ResourceStrings.bdu(14176), ResourceStrings.bdu(14180), ResourceStrings.bdu(14184), ResourceStrings.bdu(14188), ResourceStrings.bdu(14192),
						ResourceStrings.bdu(14196), ResourceStrings.bdu(14200), ResourceStrings.bdu(14204), ResourceStrings.bdu(14208), ResourceStrings.bdu(14212), ResourceStrings.bdu(14216), ResourceStrings.bdu(14220), ResourceStrings.bdu(14224), ResourceStrings.bdu(14228), ResourceStrings.bdu(14232),
						ResourceStrings.bdu(14236), ResourceStrings.bdu(14240), ResourceStrings.bdu(14244), ResourceStrings.bdu(14248), ResourceStrings.bdu(14252), ResourceStrings.bdu(14256), ResourceStrings.bdu(14260), ResourceStrings.bdu(14264), ResourceStrings.bdu(14268), ResourceStrings.bdu(14272),
						ResourceStrings.bdu(14276), ResourceStrings.bdu(14280), ResourceStrings.bdu(14284), ResourceStrings.bdu(14288), ResourceStrings.bdu(14292), ResourceStrings.bdu(14296), ResourceStrings.bdu(14300), ResourceStrings.bdu(14304), ResourceStrings.bdu(14308), ResourceStrings.bdu(14312),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14320), ResourceStrings.bdu(14324), ResourceStrings.bdu(14328), ResourceStrings.bdu(14332), ResourceStrings.bdu(14336), ResourceStrings.bdu(14340), ResourceStrings.bdu(14344), ResourceStrings.bdu(14348), ResourceStrings.bdu(14352),
						ResourceStrings.bdu(14356), ResourceStrings.bdu(14360), ResourceStrings.bdu(14364), ResourceStrings.bdu(14368), ResourceStrings.bdu(14372), ResourceStrings.bdu(14376), ResourceStrings.bdu(14380), ResourceStrings.bdu(14384), ResourceStrings.bdu(14388), ResourceStrings.bdu(14392),
						ResourceStrings.bdu(14396), ResourceStrings.bdu(14400), ResourceStrings.bdu(14404), ResourceStrings.bdu(14408), ResourceStrings.bdu(14412), ResourceStrings.bdu(14416), ResourceStrings.bdu(14420), ResourceStrings.bdu(14424), ResourceStrings.bdu(14428), ResourceStrings.bdu(14432),
						ResourceStrings.bdu(14436), ResourceStrings.bdu(14440), ResourceStrings.bdu(14444), ResourceStrings.bdu(14448), ResourceStrings.bdu(14452), ResourceStrings.bdu(14456), ResourceStrings.bdu(14460), ResourceStrings.bdu(14464), ResourceStrings.bdu(14468), ResourceStrings.bdu(14472),
						ResourceStrings.bdu(14476), ResourceStrings.bdu(14480), ResourceStrings.bdu(14484), ResourceStrings.bdu(14488), ResourceStrings.bdu(14492), ResourceStrings.bdu(14496), ResourceStrings.bdu(14500), ResourceStrings.bdu(14504), ResourceStrings.bdu(14508), ResourceStrings.bdu(14512),
						ResourceStrings.bdu(14516), ResourceStrings.bdu(14520), ResourceStrings.bdu(14524), ResourceStrings.bdu(14528), ResourceStrings.bdu(14532), ResourceStrings.bdu(14536), ResourceStrings.bdu(14540), ResourceStrings.bdu(14544), ResourceStrings.bdu(14548), ResourceStrings.bdu(14552),
						ResourceStrings.bdu(14556)
					};
					// Takes every tenth entry of the default firstOptions: positions 0, 10, 20 and
					// so on up to 160, giving 17 entries. Any value that matches here also appears
					// in firstOptions.
					string[] stepOptions = new string[17]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13956), ResourceStrings.bdu(13996), ResourceStrings.bdu(14036), ResourceStrings.bdu(14076), ResourceStrings.bdu(14116), ResourceStrings.bdu(14156), ResourceStrings.bdu(14196), ResourceStrings.bdu(14236), ResourceStrings.bdu(14276),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14356), ResourceStrings.bdu(14396), ResourceStrings.bdu(14436), ResourceStrings.bdu(14476), ResourceStrings.bdu(14516), ResourceStrings.bdu(14556)
					};
					// The first four entries use keys that firstOptions does not contain.
					// Positions 4 to 13 repeat the first ten entries of stepOptions in order.
					string[] offsetOptions = new string[14]
					{
						ResourceStrings.bdu(14560), ResourceStrings.bdu(14564), ResourceStrings.bdu(14568), ResourceStrings.bdu(14572), ResourceStrings.bdu(13916), ResourceStrings.bdu(13956), ResourceStrings.bdu(13996), ResourceStrings.bdu(14036), ResourceStrings.bdu(14076), ResourceStrings.bdu(14116),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14196), ResourceStrings.bdu(14236), ResourceStrings.bdu(14276)
					};
					// There are 141 entries. Positions 0 to 39 use keys of their own. From
					// position 40 to 140, every tenth entry repeats offsetOptions entries 0
					// through 10 in order. Positions 80 to 140 are exactly the first 61 entries of
					// the default firstOptions.
					string[] extendedOptions = new string[141]
					{
						ResourceStrings.bdu(14576), ResourceStrings.bdu(14580), ResourceStrings.bdu(14584), ResourceStrings.bdu(14588), ResourceStrings.bdu(14592), ResourceStrings.bdu(14596), ResourceStrings.bdu(14600), ResourceStrings.bdu(14604), ResourceStrings.bdu(14608), ResourceStrings.bdu(14612),
						ResourceStrings.bdu(14616), ResourceStrings.bdu(14620), ResourceStrings.bdu(14624), ResourceStrings.bdu(14628), ResourceStrings.bdu(14632), ResourceStrings.bdu(14636), ResourceStrings.bdu(14640), ResourceStrings.bdu(14644), ResourceStrings.bdu(14648), ResourceStrings.bdu(14652),
						ResourceStrings.bdu(14656), ResourceStrings.bdu(14660), ResourceStrings.bdu(14664), ResourceStrings.bdu(14668), ResourceStrings.bdu(14672), ResourceStrings.bdu(14676), ResourceStrings.bdu(14680), ResourceStrings.bdu(14684), ResourceStrings.bdu(14688), ResourceStrings.bdu(14692),
						ResourceStrings.bdu(14696), ResourceStrings.bdu(14700), ResourceStrings.bdu(14704), ResourceStrings.bdu(14708), ResourceStrings.bdu(14712), ResourceStrings.bdu(14716), ResourceStrings.bdu(14720), ResourceStrings.bdu(14724), ResourceStrings.bdu(14728), ResourceStrings.bdu(14732),
						ResourceStrings.bdu(14560), ResourceStrings.bdu(14736), ResourceStrings.bdu(14740), ResourceStrings.bdu(14744), ResourceStrings.bdu(14748), ResourceStrings.bdu(14752), ResourceStrings.bdu(14756), ResourceStrings.bdu(14760), ResourceStrings.bdu(14764), ResourceStrings.bdu(14768),
						ResourceStrings.bdu(14564), ResourceStrings.bdu(14772), ResourceStrings.bdu(14776), ResourceStrings.bdu(14780), ResourceStrings.bdu(14784), ResourceStrings.bdu(14788), ResourceStrings.bdu(14792), ResourceStrings.bdu(14796), ResourceStrings.bdu(14800), ResourceStrings.bdu(14804),
						ResourceStrings.bdu(14568), ResourceStrings.bdu(14808), ResourceStrings.bdu(14812), ResourceStrings.bdu(14816), ResourceStrings.bdu(14820), ResourceStrings.bdu(14824), ResourceStrings.bdu(14828), ResourceStrings.bdu(14832), ResourceStrings.bdu(14836), ResourceStrings.bdu(14840),
						ResourceStrings.bdu(14572), ResourceStrings.bdu(14844), ResourceStrings.bdu(14848), ResourceStrings.bdu(14852), ResourceStrings.bdu(14856), ResourceStrings.bdu(14860), ResourceStrings.bdu(14864), ResourceStrings.bdu(14868), ResourceStrings.bdu(14872), ResourceStrings.bdu(14876),
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156)
					};
					// Starts with the same 161 entries as firstOptions. Only the layout-0 device
					// branches replace it, and only layout 0 builds a row from it.
					string[] rangeOptions = new string[161]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14160), ResourceStrings.bdu(14164), ResourceStrings.bdu(14168), ResourceStrings.bdu(14172), ResourceStrings.bdu(14176), ResourceStrings.bdu(14180), ResourceStrings.bdu(14184), ResourceStrings.bdu(14188), ResourceStrings.bdu(14192),
						ResourceStrings.bdu(14196), ResourceStrings.bdu(14200), ResourceStrings.bdu(14204), ResourceStrings.bdu(14208), ResourceStrings.bdu(14212), ResourceStrings.bdu(14216), ResourceStrings.bdu(14220), ResourceStrings.bdu(14224), ResourceStrings.bdu(14228), ResourceStrings.bdu(14232),
						ResourceStrings.bdu(14236), ResourceStrings.bdu(14240), ResourceStrings.bdu(14244), ResourceStrings.bdu(14248), ResourceStrings.bdu(14252), ResourceStrings.bdu(14256), ResourceStrings.bdu(14260), ResourceStrings.bdu(14264), ResourceStrings.bdu(14268), ResourceStrings.bdu(14272),
						ResourceStrings.bdu(14276), ResourceStrings.bdu(14280), ResourceStrings.bdu(14284), ResourceStrings.bdu(14288), ResourceStrings.bdu(14292), ResourceStrings.bdu(14296), ResourceStrings.bdu(14300), ResourceStrings.bdu(14304), ResourceStrings.bdu(14308), ResourceStrings.bdu(14312),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14320), ResourceStrings.bdu(14324), ResourceStrings.bdu(14328), ResourceStrings.bdu(14332), ResourceStrings.bdu(14336), ResourceStrings.bdu(14340), ResourceStrings.bdu(14344), ResourceStrings.bdu(14348), ResourceStrings.bdu(14352),
						ResourceStrings.bdu(14356), ResourceStrings.bdu(14360), ResourceStrings.bdu(14364), ResourceStrings.bdu(14368), ResourceStrings.bdu(14372), ResourceStrings.bdu(14376), ResourceStrings.bdu(14380), ResourceStrings.bdu(14384), ResourceStrings.bdu(14388), ResourceStrings.bdu(14392),
						ResourceStrings.bdu(14396), ResourceStrings.bdu(14400), ResourceStrings.bdu(14404), ResourceStrings.bdu(14408), ResourceStrings.bdu(14412), ResourceStrings.bdu(14416), ResourceStrings.bdu(14420), ResourceStrings.bdu(14424), ResourceStrings.bdu(14428), ResourceStrings.bdu(14432),
						ResourceStrings.bdu(14436), ResourceStrings.bdu(14440), ResourceStrings.bdu(14444), ResourceStrings.bdu(14448), ResourceStrings.bdu(14452), ResourceStrings.bdu(14456), ResourceStrings.bdu(14460), ResourceStrings.bdu(14464), ResourceStrings.bdu(14468), ResourceStrings.bdu(14472),
						ResourceStrings.bdu(14476), ResourceStrings.bdu(14480), ResourceStrings.bdu(14484), ResourceStrings.bdu(14488), ResourceStrings.bdu(14492), ResourceStrings.bdu(14496), ResourceStrings.bdu(14500), ResourceStrings.bdu(14504), ResourceStrings.bdu(14508), ResourceStrings.bdu(14512),
						ResourceStrings.bdu(14516), ResourceStrings.bdu(14520), ResourceStrings.bdu(14524), ResourceStrings.bdu(14528), ResourceStrings.bdu(14532), ResourceStrings.bdu(14536), ResourceStrings.bdu(14540), ResourceStrings.bdu(14544), ResourceStrings.bdu(14548), ResourceStrings.bdu(14552),
						ResourceStrings.bdu(14556)
					};
					// There are 91 entries, and neither device branch replaces them, so every
					// device type in layout 0 gets the same list. Position 0 uses the same
					// resource text that counterOptions puts before single-digit numbers.
					string[] indexOptions = new string[91]
					{
						ResourceStrings.bdu(560), ResourceStrings.bdu(13496), ResourceStrings.bdu(13512), ResourceStrings.bdu(13528), ResourceStrings.bdu(13544), ResourceStrings.bdu(13560), ResourceStrings.bdu(13576), ResourceStrings.bdu(13592), ResourceStrings.bdu(13608), ResourceStrings.bdu(13624),
						ResourceStrings.bdu(12044), ResourceStrings.bdu(13652), ResourceStrings.bdu(13668), ResourceStrings.bdu(13684), ResourceStrings.bdu(13700), ResourceStrings.bdu(12048), ResourceStrings.bdu(13728), ResourceStrings.bdu(13744), ResourceStrings.bdu(13760), ResourceStrings.bdu(13776),
						ResourceStrings.bdu(12052), ResourceStrings.bdu(13804), ResourceStrings.bdu(13820), ResourceStrings.bdu(13836), ResourceStrings.bdu(14880), ResourceStrings.bdu(12056), ResourceStrings.bdu(14884), ResourceStrings.bdu(14888), ResourceStrings.bdu(14892), ResourceStrings.bdu(14896),
						ResourceStrings.bdu(12060), ResourceStrings.bdu(14900), ResourceStrings.bdu(14904), ResourceStrings.bdu(14908), ResourceStrings.bdu(14912), ResourceStrings.bdu(14916), ResourceStrings.bdu(14920), ResourceStrings.bdu(14924), ResourceStrings.bdu(14928), ResourceStrings.bdu(14932),
						ResourceStrings.bdu(12352), ResourceStrings.bdu(14936), ResourceStrings.bdu(14940), ResourceStrings.bdu(14944), ResourceStrings.bdu(14948), ResourceStrings.bdu(14952), ResourceStrings.bdu(14956), ResourceStrings.bdu(14960), ResourceStrings.bdu(14964), ResourceStrings.bdu(14968),
						ResourceStrings.bdu(12356), ResourceStrings.bdu(14972), ResourceStrings.bdu(14976), ResourceStrings.bdu(14980), ResourceStrings.bdu(14984), ResourceStrings.bdu(14988), ResourceStrings.bdu(14992), ResourceStrings.bdu(14996), ResourceStrings.bdu(15000), ResourceStrings.bdu(15004),
						ResourceStrings.bdu(12360), ResourceStrings.bdu(15008), ResourceStrings.bdu(15012), ResourceStrings.bdu(15016), ResourceStrings.bdu(15020), ResourceStrings.bdu(15024), ResourceStrings.bdu(15028), ResourceStrings.bdu(15032), ResourceStrings.bdu(15036), ResourceStrings.bdu(15040),
						ResourceStrings.bdu(12364), ResourceStrings.bdu(15044), ResourceStrings.bdu(15048), ResourceStrings.bdu(15052), ResourceStrings.bdu(15056), ResourceStrings.bdu(15060), ResourceStrings.bdu(15064), ResourceStrings.bdu(15068), ResourceStrings.bdu(15072), ResourceStrings.bdu(15076),
						ResourceStrings.bdu(12368), ResourceStrings.bdu(15080), ResourceStrings.bdu(15084), ResourceStrings.bdu(15088), ResourceStrings.bdu(15092), ResourceStrings.bdu(15096), ResourceStrings.bdu(15100), ResourceStrings.bdu(15104), ResourceStrings.bdu(15108), ResourceStrings.bdu(15112),
						ResourceStrings.bdu(12372)
					};
					// Built once and used for two rows. Each use calls ToArray, so the two rows
					// get separate arrays with the same contents.
					List<string> counterOptions = new List<string>();
					// Produces 895 entries for the numbers 5 to 899. Position p holds number p +
					// 5. For example, number 42 sits at position 37, and a value below 5 or above
					// 899 has no entry.
					for (int i = 5; i < 900; i++)
					{
						// Numbers below 10 get one prefix and numbers from 10 to 99 get another.
						// Numbers of 100 or more are added bare.
						if (i < 10)
						{
							// For example, 7 becomes resource text 560 followed by "7".
							counterOptions.Add(ResourceStrings.bdu(560) + i);
						}
						else if (i < 100)
						{
							// For example, 42 becomes resource text 544 followed by "42". Header
							// values of length two are given this same prefix before they are
							// looked up.
							counterOptions.Add(ResourceStrings.bdu(544) + i);
						}
						else
						{
							// Numbers from 100 to 899 are stored as plain decimal text, such as
							// "123".
							counterOptions.Add(i.ToString());
						}
					}
					// The prefix of header field 7 picks the option tables. The test for key 13668
					// runs first, so a field that starts with both prefixes takes this branch.
					// Only five tables are replaced here; indexOptions and counterOptions stay the
					// same for every device type.
					if (headerValues[7].StartsWith(ResourceStrings.bdu(13668)))
					{
						// Replaces the defaults with 41 entries from a separate key range. Every
						// lookup on firstOptions in this branch searches only these 41 entries.
						firstOptions = new string[41]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176), ResourceStrings.bdu(15180), ResourceStrings.bdu(15184), ResourceStrings.bdu(15188), ResourceStrings.bdu(15192),
							ResourceStrings.bdu(15196), ResourceStrings.bdu(15200), ResourceStrings.bdu(15204), ResourceStrings.bdu(15208), ResourceStrings.bdu(15212), ResourceStrings.bdu(15216), ResourceStrings.bdu(15220), ResourceStrings.bdu(15224), ResourceStrings.bdu(15228), ResourceStrings.bdu(15232),
							ResourceStrings.bdu(15236), ResourceStrings.bdu(15240), ResourceStrings.bdu(15244), ResourceStrings.bdu(15248), ResourceStrings.bdu(15252), ResourceStrings.bdu(15256), ResourceStrings.bdu(15260), ResourceStrings.bdu(15264), ResourceStrings.bdu(15268), ResourceStrings.bdu(15272),
							ResourceStrings.bdu(15276)
						};
						// Has the same 41 entries as firstOptions, in an array of its own.
						secondOptions = new string[41]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176), ResourceStrings.bdu(15180), ResourceStrings.bdu(15184), ResourceStrings.bdu(15188), ResourceStrings.bdu(15192),
							ResourceStrings.bdu(15196), ResourceStrings.bdu(15200), ResourceStrings.bdu(15204), ResourceStrings.bdu(15208), ResourceStrings.bdu(15212), ResourceStrings.bdu(15216), ResourceStrings.bdu(15220), ResourceStrings.bdu(15224), ResourceStrings.bdu(15228), ResourceStrings.bdu(15232),
							ResourceStrings.bdu(15236), ResourceStrings.bdu(15240), ResourceStrings.bdu(15244), ResourceStrings.bdu(15248), ResourceStrings.bdu(15252), ResourceStrings.bdu(15256), ResourceStrings.bdu(15260), ResourceStrings.bdu(15264), ResourceStrings.bdu(15268), ResourceStrings.bdu(15272),
							ResourceStrings.bdu(15276)
						};
						// Has 11 entries taken from firstOptions positions 0, 3, 5, 8, 10, 13, 15,
						// 18, 20, 23 and 25. The gaps alternate between three and two, unlike the
						// even gap of ten in the default table.
						stepOptions = new string[11]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15128), ResourceStrings.bdu(15136), ResourceStrings.bdu(15148), ResourceStrings.bdu(15156), ResourceStrings.bdu(15168), ResourceStrings.bdu(15176), ResourceStrings.bdu(15188), ResourceStrings.bdu(15196), ResourceStrings.bdu(15208),
							ResourceStrings.bdu(15216)
						};
						// Four keys of its own come first, followed by the first four entries of
						// stepOptions. This keeps the default shape at a smaller size.
						offsetOptions = new string[8]
						{
							ResourceStrings.bdu(15280), ResourceStrings.bdu(15284), ResourceStrings.bdu(15288), ResourceStrings.bdu(15292), ResourceStrings.bdu(15116), ResourceStrings.bdu(15128), ResourceStrings.bdu(15136), ResourceStrings.bdu(15148)
						};
						// There are 36 entries. Ten keys of its own come first. Positions 10 to 19
						// mix in offsetOptions' four own keys at 10, 13, 15 and 18. Positions 20
						// to 35 are the first sixteen entries of firstOptions.
						extendedOptions = new string[36]
						{
							ResourceStrings.bdu(15296), ResourceStrings.bdu(15300), ResourceStrings.bdu(15304), ResourceStrings.bdu(15308), ResourceStrings.bdu(15312), ResourceStrings.bdu(15316), ResourceStrings.bdu(15320), ResourceStrings.bdu(15324), ResourceStrings.bdu(15328), ResourceStrings.bdu(15332),
							ResourceStrings.bdu(15280), ResourceStrings.bdu(15336), ResourceStrings.bdu(15340), ResourceStrings.bdu(15284), ResourceStrings.bdu(15344), ResourceStrings.bdu(15288), ResourceStrings.bdu(15348), ResourceStrings.bdu(15352), ResourceStrings.bdu(15292), ResourceStrings.bdu(15356),
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176)
						};
						// Holds the first 31 of firstOptions' 41 entries. A value that matches
						// only firstOptions positions 31 to 40 is absent here.
						rangeOptions = new string[31]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176), ResourceStrings.bdu(15180), ResourceStrings.bdu(15184), ResourceStrings.bdu(15188), ResourceStrings.bdu(15192),
							ResourceStrings.bdu(15196), ResourceStrings.bdu(15200), ResourceStrings.bdu(15204), ResourceStrings.bdu(15208), ResourceStrings.bdu(15212), ResourceStrings.bdu(15216), ResourceStrings.bdu(15220), ResourceStrings.bdu(15224), ResourceStrings.bdu(15228), ResourceStrings.bdu(15232),
							ResourceStrings.bdu(15236)
						};
					}
					else if (headerValues[7].StartsWith(ResourceStrings.bdu(14880)))
					{
						// This branch uses 81 entries from a third key range, four apart from
						// 15360 to 15680.
						firstOptions = new string[81]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15484), ResourceStrings.bdu(15488), ResourceStrings.bdu(15492), ResourceStrings.bdu(15496), ResourceStrings.bdu(15500), ResourceStrings.bdu(15504), ResourceStrings.bdu(15508), ResourceStrings.bdu(15512), ResourceStrings.bdu(15516),
							ResourceStrings.bdu(15520), ResourceStrings.bdu(15524), ResourceStrings.bdu(15528), ResourceStrings.bdu(15532), ResourceStrings.bdu(15536), ResourceStrings.bdu(15540), ResourceStrings.bdu(15544), ResourceStrings.bdu(15548), ResourceStrings.bdu(15552), ResourceStrings.bdu(15556),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15564), ResourceStrings.bdu(15568), ResourceStrings.bdu(15572), ResourceStrings.bdu(15576), ResourceStrings.bdu(15580), ResourceStrings.bdu(15584), ResourceStrings.bdu(15588), ResourceStrings.bdu(15592), ResourceStrings.bdu(15596),
							ResourceStrings.bdu(15600), ResourceStrings.bdu(15604), ResourceStrings.bdu(15608), ResourceStrings.bdu(15612), ResourceStrings.bdu(15616), ResourceStrings.bdu(15620), ResourceStrings.bdu(15624), ResourceStrings.bdu(15628), ResourceStrings.bdu(15632), ResourceStrings.bdu(15636),
							ResourceStrings.bdu(15640), ResourceStrings.bdu(15644), ResourceStrings.bdu(15648), ResourceStrings.bdu(15652), ResourceStrings.bdu(15656), ResourceStrings.bdu(15660), ResourceStrings.bdu(15664), ResourceStrings.bdu(15668), ResourceStrings.bdu(15672), ResourceStrings.bdu(15676),
							ResourceStrings.bdu(15680)
						};
						// Has the same 81 entries as firstOptions, in an array of its own.
						secondOptions = new string[81]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15484), ResourceStrings.bdu(15488), ResourceStrings.bdu(15492), ResourceStrings.bdu(15496), ResourceStrings.bdu(15500), ResourceStrings.bdu(15504), ResourceStrings.bdu(15508), ResourceStrings.bdu(15512), ResourceStrings.bdu(15516),
							ResourceStrings.bdu(15520), ResourceStrings.bdu(15524), ResourceStrings.bdu(15528), ResourceStrings.bdu(15532), ResourceStrings.bdu(15536), ResourceStrings.bdu(15540), ResourceStrings.bdu(15544), ResourceStrings.bdu(15548), ResourceStrings.bdu(15552), ResourceStrings.bdu(15556),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15564), ResourceStrings.bdu(15568), ResourceStrings.bdu(15572), ResourceStrings.bdu(15576), ResourceStrings.bdu(15580), ResourceStrings.bdu(15584), ResourceStrings.bdu(15588), ResourceStrings.bdu(15592), ResourceStrings.bdu(15596),
							ResourceStrings.bdu(15600), ResourceStrings.bdu(15604), ResourceStrings.bdu(15608), ResourceStrings.bdu(15612), ResourceStrings.bdu(15616), ResourceStrings.bdu(15620), ResourceStrings.bdu(15624), ResourceStrings.bdu(15628), ResourceStrings.bdu(15632), ResourceStrings.bdu(15636),
							ResourceStrings.bdu(15640), ResourceStrings.bdu(15644), ResourceStrings.bdu(15648), ResourceStrings.bdu(15652), ResourceStrings.bdu(15656), ResourceStrings.bdu(15660), ResourceStrings.bdu(15664), ResourceStrings.bdu(15668), ResourceStrings.bdu(15672), ResourceStrings.bdu(15676),
							ResourceStrings.bdu(15680)
						};
						// Takes every fifth entry of firstOptions, positions 0 to 80, giving 17
						// entries. The default table also has 17, taken every tenth entry.
						stepOptions = new string[17]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15380), ResourceStrings.bdu(15400), ResourceStrings.bdu(15420), ResourceStrings.bdu(15440), ResourceStrings.bdu(15460), ResourceStrings.bdu(15480), ResourceStrings.bdu(15500), ResourceStrings.bdu(15520), ResourceStrings.bdu(15540),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15580), ResourceStrings.bdu(15600), ResourceStrings.bdu(15620), ResourceStrings.bdu(15640), ResourceStrings.bdu(15660), ResourceStrings.bdu(15680)
						};
						// Four keys of its own, followed by the first ten entries of stepOptions.
						// This matches the default table's 14-entry shape.
						offsetOptions = new string[14]
						{
							ResourceStrings.bdu(15684), ResourceStrings.bdu(15688), ResourceStrings.bdu(15692), ResourceStrings.bdu(15696), ResourceStrings.bdu(15360), ResourceStrings.bdu(15380), ResourceStrings.bdu(15400), ResourceStrings.bdu(15420), ResourceStrings.bdu(15440), ResourceStrings.bdu(15460),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15500), ResourceStrings.bdu(15520), ResourceStrings.bdu(15540)
						};
						// There are 71 entries. Twenty keys of its own come first. Positions 20,
						// 25, 30 and 35 each start a group of five led by one of offsetOptions'
						// own keys. Positions 40 to 70 are the first 31 entries of firstOptions.
						extendedOptions = new string[71]
						{
							ResourceStrings.bdu(15700), ResourceStrings.bdu(15704), ResourceStrings.bdu(15708), ResourceStrings.bdu(15712), ResourceStrings.bdu(15716), ResourceStrings.bdu(15720), ResourceStrings.bdu(15724), ResourceStrings.bdu(15728), ResourceStrings.bdu(15732), ResourceStrings.bdu(15736),
							ResourceStrings.bdu(15740), ResourceStrings.bdu(15744), ResourceStrings.bdu(15748), ResourceStrings.bdu(15752), ResourceStrings.bdu(15756), ResourceStrings.bdu(15760), ResourceStrings.bdu(15764), ResourceStrings.bdu(15768), ResourceStrings.bdu(15772), ResourceStrings.bdu(15776),
							ResourceStrings.bdu(15684), ResourceStrings.bdu(15780), ResourceStrings.bdu(15784), ResourceStrings.bdu(15788), ResourceStrings.bdu(15792), ResourceStrings.bdu(15688), ResourceStrings.bdu(15796), ResourceStrings.bdu(15800), ResourceStrings.bdu(15804), ResourceStrings.bdu(15808),
							ResourceStrings.bdu(15692), ResourceStrings.bdu(15812), ResourceStrings.bdu(15816), ResourceStrings.bdu(15820), ResourceStrings.bdu(15824), ResourceStrings.bdu(15696), ResourceStrings.bdu(15828), ResourceStrings.bdu(15832), ResourceStrings.bdu(15836), ResourceStrings.bdu(15840),
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480)
						};
						// Has the same 81 entries as firstOptions. Unlike the other device branch,
						// the range row here covers the full first table.
						rangeOptions = new string[81]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15484), ResourceStrings.bdu(15488), ResourceStrings.bdu(15492), ResourceStrings.bdu(15496), ResourceStrings.bdu(15500), ResourceStrings.bdu(15504), ResourceStrings.bdu(15508), ResourceStrings.bdu(15512), ResourceStrings.bdu(15516),
							ResourceStrings.bdu(15520), ResourceStrings.bdu(15524), ResourceStrings.bdu(15528), ResourceStrings.bdu(15532), ResourceStrings.bdu(15536), ResourceStrings.bdu(15540), ResourceStrings.bdu(15544), ResourceStrings.bdu(15548), ResourceStrings.bdu(15552), ResourceStrings.bdu(15556),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15564), ResourceStrings.bdu(15568), ResourceStrings.bdu(15572), ResourceStrings.bdu(15576), ResourceStrings.bdu(15580), ResourceStrings.bdu(15584), ResourceStrings.bdu(15588), ResourceStrings.bdu(15592), ResourceStrings.bdu(15596),
							ResourceStrings.bdu(15600), ResourceStrings.bdu(15604), ResourceStrings.bdu(15608), ResourceStrings.bdu(15612), ResourceStrings.bdu(15616), ResourceStrings.bdu(15620), ResourceStrings.bdu(15624), ResourceStrings.bdu(15628), ResourceStrings.bdu(15632), ResourceStrings.bdu(15636),
							ResourceStrings.bdu(15640), ResourceStrings.bdu(15644), ResourceStrings.bdu(15648), ResourceStrings.bdu(15652), ResourceStrings.bdu(15656), ResourceStrings.bdu(15660), ResourceStrings.bdu(15664), ResourceStrings.bdu(15668), ResourceStrings.bdu(15672), ResourceStrings.bdu(15676),
							ResourceStrings.bdu(15680)
						};
					}
					// This is the first row built, so any error in the tables or splits above
					// would already have thrown. The selection comes from Convert.ToInt32 on
					// header field 16. Non-numeric text throws FormatException and an out-of-range
					// number throws OverflowException, and both end parsing in the catch.
					AddChoiceRowByIndex(StringTable.Lookup(144832), StringTable.Lookup(144843), new string[3]
					{
						StringTable.Lookup(144869),
						StringTable.Lookup(144902),
						StringTable.Lookup(144945)
					}, Convert.ToInt32(headerValues[16]), StringTable.Lookup(144977));
					// Four fixed choices, selected by the integer in header field 17.
					AddChoiceRowByIndex(StringTable.Lookup(145003), StringTable.Lookup(145006), new string[4]
					{
						StringTable.Lookup(145034),
						StringTable.Lookup(145059),
						StringTable.Lookup(145092),
						StringTable.Lookup(145103)
					}, Convert.ToInt32(headerValues[17]), StringTable.Lookup(145112));
					AddChoiceRowByValue(StringTable.Lookup(145136), StringTable.Lookup(145164), secondValues, headerValues[14], StringTable.Lookup(145178));
					AddChoiceRowByValue(StringTable.Lookup(145214), StringTable.Lookup(145255), thirdValues, (headerValues[13].Length == 2) ? (ResourceStrings.bdu(544) + headerValues[13]) : headerValues[13], StringTable.Lookup(145289));
					// Header field 8 is matched against the device-dependent offsetOptions as is.
					// Layout 1 inserts a separator into its own field before the lookup; this
					// layout does not.
					AddChoiceRowByValue(StringTable.Lookup(145313), StringTable.Lookup(145317), offsetOptions, headerValues[8], StringTable.Lookup(145343));
					// Header field 22 is matched against stepOptions. This is the highest header
					// index read before the flag rows, so it is where a short header line first
					// fails after five rows have been added.
					AddChoiceRowByValue(StringTable.Lookup(145378), StringTable.Lookup(145392), stepOptions, headerValues[22], StringTable.Lookup(145408));
					// Header field 9 is matched against extendedOptions, whose length and layout
					// depend on the prefix branch taken above.
					AddChoiceRowByValue(StringTable.Lookup(145416), StringTable.Lookup(145461), extendedOptions, headerValues[9], StringTable.Lookup(145510));
					// There are eleven choices, mixing resource texts and lookup texts in this
					// fixed order. The selection comes from the integer in header field 12. Layout
					// 1 builds the same list without its last entry.
					AddChoiceRowByIndex(StringTable.Lookup(145545), StringTable.Lookup(145582), new string[11]
					{
						ResourceStrings.bdu(15844), StringTable.Lookup(145600), StringTable.Lookup(145602), StringTable.Lookup(145630), StringTable.Lookup(145675), StringTable.Lookup(145688), StringTable.Lookup(145713), ResourceStrings.bdu(15848), ResourceStrings.bdu(15852), ResourceStrings.bdu(15856),
						ResourceStrings.bdu(15860)
					}, Convert.ToInt32(headerValues[12]), StringTable.Lookup(145719));
					// Header field 10 is matched against firstOptions: 161, 41 or 81 entries
					// depending on the prefix of field 7.
					AddChoiceRowByValue(StringTable.Lookup(145749), StringTable.Lookup(145763), firstOptions, headerValues[10], StringTable.Lookup(145766));
					// Header field 11 is matched against secondOptions, which always has the same
					// entries as firstOptions.
					AddChoiceRowByValue(StringTable.Lookup(145771), StringTable.Lookup(145794), secondOptions, headerValues[11], StringTable.Lookup(145797));
					AddChoiceRowByIndex(StringTable.Lookup(145820), StringTable.Lookup(145837), new string[2]
					{
						StringTable.Lookup(145867),
						StringTable.Lookup(145916)
					}, Convert.ToInt32(fourthValues[0]), StringTable.Lookup(145938));
					// Only the first four characters of field 5 are matched. A field shorter than
					// four characters makes Substring throw, which skips this row and all later
					// ones.
					AddChoiceRowByValue(StringTable.Lookup(145976), StringTable.Lookup(145988), rangeOptions, fourthValues[5].Substring(0, 4), StringTable.Lookup(146016));
					// The first character of field 2 is dropped before matching against
					// indexOptions. A one-character field becomes empty, and an empty field makes
					// Substring(1) throw.
					AddChoiceRowByValue(StringTable.Lookup(146040), StringTable.Lookup(146088), indexOptions, fourthValues[2].Substring(1), StringTable.Lookup(146104));
					// Field 1 is matched against the 895 counter strings, so its text must match
					// the padding rule used to build them.
					AddChoiceRowByValue(StringTable.Lookup(146138), StringTable.Lookup(146170), counterOptions.ToArray(), fourthValues[1], StringTable.Lookup(146195));
					// Field 7 uses the same counter strings through a second, separate array.
					AddChoiceRowByValue(StringTable.Lookup(146208), StringTable.Lookup(146226), counterOptions.ToArray(), fourthValues[7], StringTable.Lookup(146261));
					// Two resource-text choices, selected by the integer in record-line-4 field 8.
					// This is the last field read from that line.
					AddChoiceRowByIndex(StringTable.Lookup(146298), StringTable.Lookup(146324), new string[2]
					{
						ResourceStrings.bdu(15864),
						ResourceStrings.bdu(15868)
					}, Convert.ToInt32(fourthValues[8]), StringTable.Lookup(146341));
					// Each letter test is independent, so the order of the letters in modeFlags
					// does not matter and a repeated letter counts once. The char comparison is
					// case-sensitive, so 'X' does not select index 1.
					AddChoiceRowByIndex(StringTable.Lookup(146382), StringTable.Lookup(146389), new string[2]
					{
						StringTable.Lookup(146421),
						StringTable.Lookup(146453)
					}, modeFlags.Contains('x') ? 1 : 0, StringTable.Lookup(146467));
					// Index 1 when modeFlags contains 'a', else 0.
					AddChoiceRowByIndex(StringTable.Lookup(146478), StringTable.Lookup(146482), new string[2]
					{
						StringTable.Lookup(146491),
						StringTable.Lookup(146498)
					}, modeFlags.Contains('a') ? 1 : 0, StringTable.Lookup(146526));
					// Index 1 when modeFlags contains 'y', else 0. An empty modeFlags, from a
					// missing marker, gives 0 for all six letter rows.
					AddChoiceRowByIndex(StringTable.Lookup(146558), StringTable.Lookup(146578), new string[2]
					{
						StringTable.Lookup(146609),
						StringTable.Lookup(146632)
					}, modeFlags.Contains('y') ? 1 : 0, StringTable.Lookup(146645));
					// Index 1 when modeFlags contains 'b', else 0.
					AddChoiceRowByIndex(StringTable.Lookup(146691), StringTable.Lookup(146726), new string[2]
					{
						StringTable.Lookup(146735),
						StringTable.Lookup(146758)
					}, modeFlags.Contains('b') ? 1 : 0, StringTable.Lookup(146770));
					// Index 1 when modeFlags contains 'u', else 0.
					AddChoiceRowByIndex(StringTable.Lookup(146794), StringTable.Lookup(146803), new string[2]
					{
						StringTable.Lookup(146847),
						StringTable.Lookup(146850)
					}, modeFlags.Contains('u') ? 1 : 0, StringTable.Lookup(146863));
					// Index 1 when modeFlags contains 'v'. This is the last of the six rows driven
					// by modeFlags.
					AddChoiceRowByIndex(StringTable.Lookup(146874), StringTable.Lookup(146905), new string[2]
					{
						StringTable.Lookup(146906),
						StringTable.Lookup(146949)
					}, modeFlags.Contains('v') ? 1 : 0, StringTable.Lookup(146961));
					// Header field 23 is parsed as an integer. From here on, a header line with 24
					// or fewer fields throws.
					AddChoiceRowByIndex(StringTable.Lookup(146989), StringTable.Lookup(147004), new string[2]
					{
						StringTable.Lookup(147032),
						StringTable.Lookup(147038)
					}, Convert.ToInt32(headerValues[23]), StringTable.Lookup(147049));
					// Header field 24 is the highest index read, so a complete layout-0 header
					// line needs at least 25 space-separated fields.
					AddChoiceRowByIndex(StringTable.Lookup(147065), StringTable.Lookup(147100), new string[2]
					{
						StringTable.Lookup(147148),
						StringTable.Lookup(147183)
					}, Convert.ToInt32(headerValues[24]), StringTable.Lookup(147194));
				}
				else if (s == 1)
				{
					string[] split = e[3].Substring(5).Split(',');
					string[] split2 = e[2].Substring(5).Split(',');
					// The header is split on commas with no cut. The fields read here are 7
					// through 18, one place higher than their layout-0 counterparts for most rows.
					string[] headerValues = e[0].Split(',');
					string[] flagValues = e[1].Substring(5).Split(',');
					// Same default contents as in layout 0, declared again because each layout
					// branch has its own scope. Layout 1 builds no range, index or counter tables.
					string[] firstOptions = new string[161]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14160), ResourceStrings.bdu(14164), ResourceStrings.bdu(14168), ResourceStrings.bdu(14172), ResourceStrings.bdu(14176), ResourceStrings.bdu(14180), ResourceStrings.bdu(14184), ResourceStrings.bdu(14188), ResourceStrings.bdu(14192),
						ResourceStrings.bdu(14196), ResourceStrings.bdu(14200), ResourceStrings.bdu(14204), ResourceStrings.bdu(14208), ResourceStrings.bdu(14212), ResourceStrings.bdu(14216), ResourceStrings.bdu(14220), ResourceStrings.bdu(14224), ResourceStrings.bdu(14228), ResourceStrings.bdu(14232),
						ResourceStrings.bdu(14236), ResourceStrings.bdu(14240), ResourceStrings.bdu(14244), ResourceStrings.bdu(14248), ResourceStrings.bdu(14252), ResourceStrings.bdu(14256), ResourceStrings.bdu(14260), ResourceStrings.bdu(14264), ResourceStrings.bdu(14268), ResourceStrings.bdu(14272),
						ResourceStrings.bdu(14276), ResourceStrings.bdu(14280), ResourceStrings.bdu(14284), ResourceStrings.bdu(14288), ResourceStrings.bdu(14292), ResourceStrings.bdu(14296), ResourceStrings.bdu(14300), ResourceStrings.bdu(14304), ResourceStrings.bdu(14308), ResourceStrings.bdu(14312),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14320), ResourceStrings.bdu(14324), ResourceStrings.bdu(14328), ResourceStrings.bdu(14332), ResourceStrings.bdu(14336), ResourceStrings.bdu(14340), ResourceStrings.bdu(14344), ResourceStrings.bdu(14348), ResourceStrings.bdu(14352),
						ResourceStrings.bdu(14356), ResourceStrings.bdu(14360), ResourceStrings.bdu(14364), ResourceStrings.bdu(14368), ResourceStrings.bdu(14372), ResourceStrings.bdu(14376), ResourceStrings.bdu(14380), ResourceStrings.bdu(14384), ResourceStrings.bdu(14388), ResourceStrings.bdu(14392),
						ResourceStrings.bdu(14396), ResourceStrings.bdu(14400), ResourceStrings.bdu(14404), ResourceStrings.bdu(14408), ResourceStrings.bdu(14412), ResourceStrings.bdu(14416), ResourceStrings.bdu(14420), ResourceStrings.bdu(14424), ResourceStrings.bdu(14428), ResourceStrings.bdu(14432),
						ResourceStrings.bdu(14436), ResourceStrings.bdu(14440), ResourceStrings.bdu(14444), ResourceStrings.bdu(14448), ResourceStrings.bdu(14452), ResourceStrings.bdu(14456), ResourceStrings.bdu(14460), ResourceStrings.bdu(14464), ResourceStrings.bdu(14468), ResourceStrings.bdu(14472),
						ResourceStrings.bdu(14476), ResourceStrings.bdu(14480), ResourceStrings.bdu(14484), ResourceStrings.bdu(14488), ResourceStrings.bdu(14492), ResourceStrings.bdu(14496), ResourceStrings.bdu(14500), ResourceStrings.bdu(14504), ResourceStrings.bdu(14508), ResourceStrings.bdu(14512),
						ResourceStrings.bdu(14516), ResourceStrings.bdu(14520), ResourceStrings.bdu(14524), ResourceStrings.bdu(14528), ResourceStrings.bdu(14532), ResourceStrings.bdu(14536), ResourceStrings.bdu(14540), ResourceStrings.bdu(14544), ResourceStrings.bdu(14548), ResourceStrings.bdu(14552),
						ResourceStrings.bdu(14556)
					};
					// Same 161 entries as firstOptions, in a separate array.
					string[] secondOptions = new string[161]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14160), ResourceStrings.bdu(14164), ResourceStrings.bdu(14168), ResourceStrings.bdu(14172), ResourceStrings.bdu(14176), ResourceStrings.bdu(14180), ResourceStrings.bdu(14184), ResourceStrings.bdu(14188), ResourceStrings.bdu(14192),
						ResourceStrings.bdu(14196), ResourceStrings.bdu(14200), ResourceStrings.bdu(14204), ResourceStrings.bdu(14208), ResourceStrings.bdu(14212), ResourceStrings.bdu(14216), ResourceStrings.bdu(14220), ResourceStrings.bdu(14224), ResourceStrings.bdu(14228), ResourceStrings.bdu(14232),
						ResourceStrings.bdu(14236), ResourceStrings.bdu(14240), ResourceStrings.bdu(14244), ResourceStrings.bdu(14248), ResourceStrings.bdu(14252), ResourceStrings.bdu(14256), ResourceStrings.bdu(14260), ResourceStrings.bdu(14264), ResourceStrings.bdu(14268), ResourceStrings.bdu(14272),
						ResourceStrings.bdu(14276), ResourceStrings.bdu(14280), ResourceStrings.bdu(14284), ResourceStrings.bdu(14288), ResourceStrings.bdu(14292), ResourceStrings.bdu(14296), ResourceStrings.bdu(14300), ResourceStrings.bdu(14304), ResourceStrings.bdu(14308), ResourceStrings.bdu(14312),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14320), ResourceStrings.bdu(14324), ResourceStrings.bdu(14328), ResourceStrings.bdu(14332), ResourceStrings.bdu(14336), ResourceStrings.bdu(14340), ResourceStrings.bdu(14344), ResourceStrings.bdu(14348), ResourceStrings.bdu(14352),
						ResourceStrings.bdu(14356), ResourceStrings.bdu(14360), ResourceStrings.bdu(14364), ResourceStrings.bdu(14368), ResourceStrings.bdu(14372), ResourceStrings.bdu(14376), ResourceStrings.bdu(14380), ResourceStrings.bdu(14384), ResourceStrings.bdu(14388), ResourceStrings.bdu(14392),
						ResourceStrings.bdu(14396), ResourceStrings.bdu(14400), ResourceStrings.bdu(14404), ResourceStrings.bdu(14408), ResourceStrings.bdu(14412), ResourceStrings.bdu(14416), ResourceStrings.bdu(14420), ResourceStrings.bdu(14424), ResourceStrings.bdu(14428), ResourceStrings.bdu(14432),
						ResourceStrings.bdu(14436), ResourceStrings.bdu(14440), ResourceStrings.bdu(14444), ResourceStrings.bdu(14448), ResourceStrings.bdu(14452), ResourceStrings.bdu(14456), ResourceStrings.bdu(14460), ResourceStrings.bdu(14464), ResourceStrings.bdu(14468), ResourceStrings.bdu(14472),
						ResourceStrings.bdu(14476), ResourceStrings.bdu(14480), ResourceStrings.bdu(14484), ResourceStrings.bdu(14488), ResourceStrings.bdu(14492), ResourceStrings.bdu(14496), ResourceStrings.bdu(14500), ResourceStrings.bdu(14504), ResourceStrings.bdu(14508), ResourceStrings.bdu(14512),
						ResourceStrings.bdu(14516), ResourceStrings.bdu(14520), ResourceStrings.bdu(14524), ResourceStrings.bdu(14528), ResourceStrings.bdu(14532), ResourceStrings.bdu(14536), ResourceStrings.bdu(14540), ResourceStrings.bdu(14544), ResourceStrings.bdu(14548), ResourceStrings.bdu(14552),
						ResourceStrings.bdu(14556)
					};
					// Every tenth entry of the default firstOptions, giving 17 entries, the same
					// as in layout 0.
					string[] stepOptions = new string[17]
					{
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13956), ResourceStrings.bdu(13996), ResourceStrings.bdu(14036), ResourceStrings.bdu(14076), ResourceStrings.bdu(14116), ResourceStrings.bdu(14156), ResourceStrings.bdu(14196), ResourceStrings.bdu(14236), ResourceStrings.bdu(14276),
						ResourceStrings.bdu(14316), ResourceStrings.bdu(14356), ResourceStrings.bdu(14396), ResourceStrings.bdu(14436), ResourceStrings.bdu(14476), ResourceStrings.bdu(14516), ResourceStrings.bdu(14556)
					};
					// Four keys of its own, then the first ten entries of stepOptions, the same as
					// in layout 0.
					string[] offsetOptions = new string[14]
					{
						ResourceStrings.bdu(14560), ResourceStrings.bdu(14564), ResourceStrings.bdu(14568), ResourceStrings.bdu(14572), ResourceStrings.bdu(13916), ResourceStrings.bdu(13956), ResourceStrings.bdu(13996), ResourceStrings.bdu(14036), ResourceStrings.bdu(14076), ResourceStrings.bdu(14116),
						ResourceStrings.bdu(14156), ResourceStrings.bdu(14196), ResourceStrings.bdu(14236), ResourceStrings.bdu(14276)
					};
					// The same 141-entry arrangement as in layout 0. Offset entries repeat every
					// tenth position from 40 to 140.
					string[] extendedOptions = new string[141]
					{
						ResourceStrings.bdu(14576), ResourceStrings.bdu(14580), ResourceStrings.bdu(14584), ResourceStrings.bdu(14588), ResourceStrings.bdu(14592), ResourceStrings.bdu(14596), ResourceStrings.bdu(14600), ResourceStrings.bdu(14604), ResourceStrings.bdu(14608), ResourceStrings.bdu(14612),
						ResourceStrings.bdu(14616), ResourceStrings.bdu(14620), ResourceStrings.bdu(14624), ResourceStrings.bdu(14628), ResourceStrings.bdu(14632), ResourceStrings.bdu(14636), ResourceStrings.bdu(14640), ResourceStrings.bdu(14644), ResourceStrings.bdu(14648), ResourceStrings.bdu(14652),
						ResourceStrings.bdu(14656), ResourceStrings.bdu(14660), ResourceStrings.bdu(14664), ResourceStrings.bdu(14668), ResourceStrings.bdu(14672), ResourceStrings.bdu(14676), ResourceStrings.bdu(14680), ResourceStrings.bdu(14684), ResourceStrings.bdu(14688), ResourceStrings.bdu(14692),
						ResourceStrings.bdu(14696), ResourceStrings.bdu(14700), ResourceStrings.bdu(14704), ResourceStrings.bdu(14708), ResourceStrings.bdu(14712), ResourceStrings.bdu(14716), ResourceStrings.bdu(14720), ResourceStrings.bdu(14724), ResourceStrings.bdu(14728), ResourceStrings.bdu(14732),
						ResourceStrings.bdu(14560), ResourceStrings.bdu(14736), ResourceStrings.bdu(14740), ResourceStrings.bdu(14744), ResourceStrings.bdu(14748), ResourceStrings.bdu(14752), ResourceStrings.bdu(14756), ResourceStrings.bdu(14760), ResourceStrings.bdu(14764), ResourceStrings.bdu(14768),
						ResourceStrings.bdu(14564), ResourceStrings.bdu(14772), ResourceStrings.bdu(14776), ResourceStrings.bdu(14780), ResourceStrings.bdu(14784), ResourceStrings.bdu(14788), ResourceStrings.bdu(14792), ResourceStrings.bdu(14796), ResourceStrings.bdu(14800), ResourceStrings.bdu(14804),
						ResourceStrings.bdu(14568), ResourceStrings.bdu(14808), ResourceStrings.bdu(14812), ResourceStrings.bdu(14816), ResourceStrings.bdu(14820), ResourceStrings.bdu(14824), ResourceStrings.bdu(14828), ResourceStrings.bdu(14832), ResourceStrings.bdu(14836), ResourceStrings.bdu(14840),
						ResourceStrings.bdu(14572), ResourceStrings.bdu(14844), ResourceStrings.bdu(14848), ResourceStrings.bdu(14852), ResourceStrings.bdu(14856), ResourceStrings.bdu(14860), ResourceStrings.bdu(14864), ResourceStrings.bdu(14868), ResourceStrings.bdu(14872), ResourceStrings.bdu(14876),
						ResourceStrings.bdu(13916), ResourceStrings.bdu(13920), ResourceStrings.bdu(13924), ResourceStrings.bdu(13928), ResourceStrings.bdu(13932), ResourceStrings.bdu(13936), ResourceStrings.bdu(13940), ResourceStrings.bdu(13944), ResourceStrings.bdu(13948), ResourceStrings.bdu(13952),
						ResourceStrings.bdu(13956), ResourceStrings.bdu(13960), ResourceStrings.bdu(13964), ResourceStrings.bdu(13968), ResourceStrings.bdu(13972), ResourceStrings.bdu(13976), ResourceStrings.bdu(13980), ResourceStrings.bdu(13984), ResourceStrings.bdu(13988), ResourceStrings.bdu(13992),
						ResourceStrings.bdu(13996), ResourceStrings.bdu(14000), ResourceStrings.bdu(14004), ResourceStrings.bdu(14008), ResourceStrings.bdu(14012), ResourceStrings.bdu(14016), ResourceStrings.bdu(14020), ResourceStrings.bdu(14024), ResourceStrings.bdu(14028), ResourceStrings.bdu(14032),
						ResourceStrings.bdu(14036), ResourceStrings.bdu(14040), ResourceStrings.bdu(14044), ResourceStrings.bdu(14048), ResourceStrings.bdu(14052), ResourceStrings.bdu(14056), ResourceStrings.bdu(14060), ResourceStrings.bdu(14064), ResourceStrings.bdu(14068), ResourceStrings.bdu(14072),
						ResourceStrings.bdu(14076), ResourceStrings.bdu(14080), ResourceStrings.bdu(14084), ResourceStrings.bdu(14088), ResourceStrings.bdu(14092), ResourceStrings.bdu(14096), ResourceStrings.bdu(14100), ResourceStrings.bdu(14104), ResourceStrings.bdu(14108), ResourceStrings.bdu(14112),
						ResourceStrings.bdu(14116), ResourceStrings.bdu(14120), ResourceStrings.bdu(14124), ResourceStrings.bdu(14128), ResourceStrings.bdu(14132), ResourceStrings.bdu(14136), ResourceStrings.bdu(14140), ResourceStrings.bdu(14144), ResourceStrings.bdu(14148), ResourceStrings.bdu(14152),
						ResourceStrings.bdu(14156)
					};
					// Same prefix test and precedence as in layout 0, but only five tables exist
					// to replace here, since layout 1 has no range table.
					if (headerValues[7].StartsWith(ResourceStrings.bdu(13668)))
					{
						// 41 entries, matching the layout-0 branch for the same prefix.
						firstOptions = new string[41]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176), ResourceStrings.bdu(15180), ResourceStrings.bdu(15184), ResourceStrings.bdu(15188), ResourceStrings.bdu(15192),
							ResourceStrings.bdu(15196), ResourceStrings.bdu(15200), ResourceStrings.bdu(15204), ResourceStrings.bdu(15208), ResourceStrings.bdu(15212), ResourceStrings.bdu(15216), ResourceStrings.bdu(15220), ResourceStrings.bdu(15224), ResourceStrings.bdu(15228), ResourceStrings.bdu(15232),
							ResourceStrings.bdu(15236), ResourceStrings.bdu(15240), ResourceStrings.bdu(15244), ResourceStrings.bdu(15248), ResourceStrings.bdu(15252), ResourceStrings.bdu(15256), ResourceStrings.bdu(15260), ResourceStrings.bdu(15264), ResourceStrings.bdu(15268), ResourceStrings.bdu(15272),
							ResourceStrings.bdu(15276)
						};
						// Same 41 entries as firstOptions.
						secondOptions = new string[41]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176), ResourceStrings.bdu(15180), ResourceStrings.bdu(15184), ResourceStrings.bdu(15188), ResourceStrings.bdu(15192),
							ResourceStrings.bdu(15196), ResourceStrings.bdu(15200), ResourceStrings.bdu(15204), ResourceStrings.bdu(15208), ResourceStrings.bdu(15212), ResourceStrings.bdu(15216), ResourceStrings.bdu(15220), ResourceStrings.bdu(15224), ResourceStrings.bdu(15228), ResourceStrings.bdu(15232),
							ResourceStrings.bdu(15236), ResourceStrings.bdu(15240), ResourceStrings.bdu(15244), ResourceStrings.bdu(15248), ResourceStrings.bdu(15252), ResourceStrings.bdu(15256), ResourceStrings.bdu(15260), ResourceStrings.bdu(15264), ResourceStrings.bdu(15268), ResourceStrings.bdu(15272),
							ResourceStrings.bdu(15276)
						};
						// 11 entries at firstOptions positions 0, 3, 5, 8, 10, 13, 15, 18, 20, 23
						// and 25.
						stepOptions = new string[11]
						{
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15128), ResourceStrings.bdu(15136), ResourceStrings.bdu(15148), ResourceStrings.bdu(15156), ResourceStrings.bdu(15168), ResourceStrings.bdu(15176), ResourceStrings.bdu(15188), ResourceStrings.bdu(15196), ResourceStrings.bdu(15208),
							ResourceStrings.bdu(15216)
						};
						// Four keys of its own, then the first four entries of stepOptions.
						offsetOptions = new string[8]
						{
							ResourceStrings.bdu(15280), ResourceStrings.bdu(15284), ResourceStrings.bdu(15288), ResourceStrings.bdu(15292), ResourceStrings.bdu(15116), ResourceStrings.bdu(15128), ResourceStrings.bdu(15136), ResourceStrings.bdu(15148)
						};
						// 36 entries arranged as in the layout-0 branch for the same prefix.
						extendedOptions = new string[36]
						{
							ResourceStrings.bdu(15296), ResourceStrings.bdu(15300), ResourceStrings.bdu(15304), ResourceStrings.bdu(15308), ResourceStrings.bdu(15312), ResourceStrings.bdu(15316), ResourceStrings.bdu(15320), ResourceStrings.bdu(15324), ResourceStrings.bdu(15328), ResourceStrings.bdu(15332),
							ResourceStrings.bdu(15280), ResourceStrings.bdu(15336), ResourceStrings.bdu(15340), ResourceStrings.bdu(15284), ResourceStrings.bdu(15344), ResourceStrings.bdu(15288), ResourceStrings.bdu(15348), ResourceStrings.bdu(15352), ResourceStrings.bdu(15292), ResourceStrings.bdu(15356),
							ResourceStrings.bdu(15116), ResourceStrings.bdu(15120), ResourceStrings.bdu(15124), ResourceStrings.bdu(15128), ResourceStrings.bdu(15132), ResourceStrings.bdu(15136), ResourceStrings.bdu(15140), ResourceStrings.bdu(15144), ResourceStrings.bdu(15148), ResourceStrings.bdu(15152),
							ResourceStrings.bdu(15156), ResourceStrings.bdu(15160), ResourceStrings.bdu(15164), ResourceStrings.bdu(15168), ResourceStrings.bdu(15172), ResourceStrings.bdu(15176)
						};
					}
					else if (headerValues[7].StartsWith(ResourceStrings.bdu(14880)))
					{
						// 81 entries, matching the layout-0 branch for the second prefix.
						firstOptions = new string[81]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15484), ResourceStrings.bdu(15488), ResourceStrings.bdu(15492), ResourceStrings.bdu(15496), ResourceStrings.bdu(15500), ResourceStrings.bdu(15504), ResourceStrings.bdu(15508), ResourceStrings.bdu(15512), ResourceStrings.bdu(15516),
							ResourceStrings.bdu(15520), ResourceStrings.bdu(15524), ResourceStrings.bdu(15528), ResourceStrings.bdu(15532), ResourceStrings.bdu(15536), ResourceStrings.bdu(15540), ResourceStrings.bdu(15544), ResourceStrings.bdu(15548), ResourceStrings.bdu(15552), ResourceStrings.bdu(15556),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15564), ResourceStrings.bdu(15568), ResourceStrings.bdu(15572), ResourceStrings.bdu(15576), ResourceStrings.bdu(15580), ResourceStrings.bdu(15584), ResourceStrings.bdu(15588), ResourceStrings.bdu(15592), ResourceStrings.bdu(15596),
							ResourceStrings.bdu(15600), ResourceStrings.bdu(15604), ResourceStrings.bdu(15608), ResourceStrings.bdu(15612), ResourceStrings.bdu(15616), ResourceStrings.bdu(15620), ResourceStrings.bdu(15624), ResourceStrings.bdu(15628), ResourceStrings.bdu(15632), ResourceStrings.bdu(15636),
							ResourceStrings.bdu(15640), ResourceStrings.bdu(15644), ResourceStrings.bdu(15648), ResourceStrings.bdu(15652), ResourceStrings.bdu(15656), ResourceStrings.bdu(15660), ResourceStrings.bdu(15664), ResourceStrings.bdu(15668), ResourceStrings.bdu(15672), ResourceStrings.bdu(15676),
							ResourceStrings.bdu(15680)
						};
						// Same 81 entries as firstOptions.
						secondOptions = new string[81]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15484), ResourceStrings.bdu(15488), ResourceStrings.bdu(15492), ResourceStrings.bdu(15496), ResourceStrings.bdu(15500), ResourceStrings.bdu(15504), ResourceStrings.bdu(15508), ResourceStrings.bdu(15512), ResourceStrings.bdu(15516),
							ResourceStrings.bdu(15520), ResourceStrings.bdu(15524), ResourceStrings.bdu(15528), ResourceStrings.bdu(15532), ResourceStrings.bdu(15536), ResourceStrings.bdu(15540), ResourceStrings.bdu(15544), ResourceStrings.bdu(15548), ResourceStrings.bdu(15552), ResourceStrings.bdu(15556),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15564), ResourceStrings.bdu(15568), ResourceStrings.bdu(15572), ResourceStrings.bdu(15576), ResourceStrings.bdu(15580), ResourceStrings.bdu(15584), ResourceStrings.bdu(15588), ResourceStrings.bdu(15592), ResourceStrings.bdu(15596),
							ResourceStrings.bdu(15600), ResourceStrings.bdu(15604), ResourceStrings.bdu(15608), ResourceStrings.bdu(15612), ResourceStrings.bdu(15616), ResourceStrings.bdu(15620), ResourceStrings.bdu(15624), ResourceStrings.bdu(15628), ResourceStrings.bdu(15632), ResourceStrings.bdu(15636),
							ResourceStrings.bdu(15640), ResourceStrings.bdu(15644), ResourceStrings.bdu(15648), ResourceStrings.bdu(15652), ResourceStrings.bdu(15656), ResourceStrings.bdu(15660), ResourceStrings.bdu(15664), ResourceStrings.bdu(15668), ResourceStrings.bdu(15672), ResourceStrings.bdu(15676),
							ResourceStrings.bdu(15680)
						};
						// Every fifth entry of firstOptions, giving 17 entries.
						stepOptions = new string[17]
						{
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15380), ResourceStrings.bdu(15400), ResourceStrings.bdu(15420), ResourceStrings.bdu(15440), ResourceStrings.bdu(15460), ResourceStrings.bdu(15480), ResourceStrings.bdu(15500), ResourceStrings.bdu(15520), ResourceStrings.bdu(15540),
							ResourceStrings.bdu(15560), ResourceStrings.bdu(15580), ResourceStrings.bdu(15600), ResourceStrings.bdu(15620), ResourceStrings.bdu(15640), ResourceStrings.bdu(15660), ResourceStrings.bdu(15680)
						};
						// Four keys of its own, then the first ten entries of stepOptions.
						offsetOptions = new string[14]
						{
							ResourceStrings.bdu(15684), ResourceStrings.bdu(15688), ResourceStrings.bdu(15692), ResourceStrings.bdu(15696), ResourceStrings.bdu(15360), ResourceStrings.bdu(15380), ResourceStrings.bdu(15400), ResourceStrings.bdu(15420), ResourceStrings.bdu(15440), ResourceStrings.bdu(15460),
							ResourceStrings.bdu(15480), ResourceStrings.bdu(15500), ResourceStrings.bdu(15520), ResourceStrings.bdu(15540)
						};
						// 71 entries arranged as in the layout-0 branch for the second prefix.
						extendedOptions = new string[71]
						{
							ResourceStrings.bdu(15700), ResourceStrings.bdu(15704), ResourceStrings.bdu(15708), ResourceStrings.bdu(15712), ResourceStrings.bdu(15716), ResourceStrings.bdu(15720), ResourceStrings.bdu(15724), ResourceStrings.bdu(15728), ResourceStrings.bdu(15732), ResourceStrings.bdu(15736),
							ResourceStrings.bdu(15740), ResourceStrings.bdu(15744), ResourceStrings.bdu(15748), ResourceStrings.bdu(15752), ResourceStrings.bdu(15756), ResourceStrings.bdu(15760), ResourceStrings.bdu(15764), ResourceStrings.bdu(15768), ResourceStrings.bdu(15772), ResourceStrings.bdu(15776),
							ResourceStrings.bdu(15684), ResourceStrings.bdu(15780), ResourceStrings.bdu(15784), ResourceStrings.bdu(15788), ResourceStrings.bdu(15792), ResourceStrings.bdu(15688), ResourceStrings.bdu(15796), ResourceStrings.bdu(15800), ResourceStrings.bdu(15804), ResourceStrings.bdu(15808),
							ResourceStrings.bdu(15692), ResourceStrings.bdu(15812), ResourceStrings.bdu(15816), ResourceStrings.bdu(15820), ResourceStrings.bdu(15824), ResourceStrings.bdu(15696), ResourceStrings.bdu(15828), ResourceStrings.bdu(15832), ResourceStrings.bdu(15836), ResourceStrings.bdu(15840),
							ResourceStrings.bdu(15360), ResourceStrings.bdu(15364), ResourceStrings.bdu(15368), ResourceStrings.bdu(15372), ResourceStrings.bdu(15376), ResourceStrings.bdu(15380), ResourceStrings.bdu(15384), ResourceStrings.bdu(15388), ResourceStrings.bdu(15392), ResourceStrings.bdu(15396),
							ResourceStrings.bdu(15400), ResourceStrings.bdu(15404), ResourceStrings.bdu(15408), ResourceStrings.bdu(15412), ResourceStrings.bdu(15416), ResourceStrings.bdu(15420), ResourceStrings.bdu(15424), ResourceStrings.bdu(15428), ResourceStrings.bdu(15432), ResourceStrings.bdu(15436),
							ResourceStrings.bdu(15440), ResourceStrings.bdu(15444), ResourceStrings.bdu(15448), ResourceStrings.bdu(15452), ResourceStrings.bdu(15456), ResourceStrings.bdu(15460), ResourceStrings.bdu(15464), ResourceStrings.bdu(15468), ResourceStrings.bdu(15472), ResourceStrings.bdu(15476),
							ResourceStrings.bdu(15480)
						};
					}
					// Three choices selected by header field 17. The matching three-choice row in
					// layout 0 reads field 16.
					AddChoiceRowByIndex(StringTable.Lookup(147229), StringTable.Lookup(147232), new string[3]
					{
						StringTable.Lookup(147254),
						StringTable.Lookup(147300),
						StringTable.Lookup(147317)
					}, Convert.ToInt32(headerValues[17]), StringTable.Lookup(147363));
					// Four choices selected by header field 18. The matching four-choice row in
					// layout 0 reads field 17.
					AddChoiceRowByIndex(StringTable.Lookup(147367), StringTable.Lookup(147376), new string[4]
					{
						StringTable.Lookup(147389),
						StringTable.Lookup(147405),
						StringTable.Lookup(147437),
						StringTable.Lookup(147464)
					}, Convert.ToInt32(headerValues[18]), StringTable.Lookup(147479));
					AddChoiceRowByValue(StringTable.Lookup(147494), StringTable.Lookup(147537), split2, headerValues[15], StringTable.Lookup(147569));
					AddChoiceRowByValue(StringTable.Lookup(147582), StringTable.Lookup(147612), split, (headerValues[14].Length == 2) ? (ResourceStrings.bdu(544) + headerValues[14]) : headerValues[14], StringTable.Lookup(147632));
					// Resource text 13360 is inserted after the first two characters of header
					// field 8 before matching. For example, a four-character field becomes its
					// first two characters, then that text, then its last two. A field shorter
					// than two characters throws. Header field 9 is appended raw to the trailing
					// text argument.
					AddChoiceRowByValue(StringTable.Lookup(147636), StringTable.Lookup(147665), offsetOptions, headerValues[8].Substring(0, 2) + ResourceStrings.bdu(13360) + headerValues[8].Substring(2), StringTable.Lookup(147669) + headerValues[9]);
					// Header field 9 is rewritten with the same insertion and matched against
					// stepOptions. The trailing text carries header field 8, so fields 8 and 9
					// each show up in the other's row.
					AddChoiceRowByValue(StringTable.Lookup(147685), StringTable.Lookup(147729), stepOptions, headerValues[9].Substring(0, 2) + ResourceStrings.bdu(13360) + headerValues[9].Substring(2), StringTable.Lookup(147778) + headerValues[8] + StringTable.Lookup(147795));
					// Header field 10 is rewritten with the same two-character insertion and
					// matched against extendedOptions.
					AddChoiceRowByValue(StringTable.Lookup(147836), StringTable.Lookup(147861), extendedOptions, headerValues[10].Substring(0, 2) + ResourceStrings.bdu(13360) + headerValues[10].Substring(2), StringTable.Lookup(147874));
					// Ten choices: the layout-0 list without its final resource text. They are
					// selected by the integer in header field 13.
					AddChoiceRowByIndex(StringTable.Lookup(147920), StringTable.Lookup(147932), new string[10]
					{
						ResourceStrings.bdu(15844), StringTable.Lookup(147969), StringTable.Lookup(147992), StringTable.Lookup(148004), StringTable.Lookup(148030), StringTable.Lookup(148051), StringTable.Lookup(148088), ResourceStrings.bdu(15848), ResourceStrings.bdu(15852), ResourceStrings.bdu(15856)
					}, Convert.ToInt32(headerValues[13]), StringTable.Lookup(148135));
					// Header field 11 is rewritten with the insertion and matched against
					// firstOptions. Header field 12 is appended to the trailing text.
					AddChoiceRowByValue(StringTable.Lookup(148170), StringTable.Lookup(148186), firstOptions, headerValues[11].Substring(0, 2) + ResourceStrings.bdu(13360) + headerValues[11].Substring(2), StringTable.Lookup(148193) + headerValues[12]);
					// Header field 12 is rewritten the same way and matched against secondOptions.
					// The trailing text carries header field 11, so the two rows cross-reference
					// like fields 8 and 9.
					AddChoiceRowByValue(StringTable.Lookup(148216), StringTable.Lookup(148253), secondOptions, headerValues[12].Substring(0, 2) + ResourceStrings.bdu(13360) + headerValues[12].Substring(2), StringTable.Lookup(148280) + headerValues[11] + StringTable.Lookup(148310));
					// Layout 1 reads flags as separate comma fields instead of letters. A field
					// gives index 1 only when it equals resource text 312 exactly, by ordinal
					// string comparison. A field with padding spaces gives 0, since nothing is
					// trimmed.
					AddChoiceRowByIndex(StringTable.Lookup(148312), StringTable.Lookup(148313), new string[2]
					{
						StringTable.Lookup(148327),
						StringTable.Lookup(148340)
					}, (flagValues[5] == ResourceStrings.bdu(312)) ? 1 : 0, StringTable.Lookup(148369));
					// This is the only flag compared with resource text 544 instead of 312, and it
					// reads field 0.
					AddChoiceRowByIndex(StringTable.Lookup(148372), StringTable.Lookup(148378), new string[2]
					{
						StringTable.Lookup(148407),
						StringTable.Lookup(148439)
					}, (flagValues[0] == ResourceStrings.bdu(544)) ? 1 : 0, StringTable.Lookup(148470));
					// Index 1 when flag field 6 equals resource text 312. This is the highest flag
					// index read.
					AddChoiceRowByIndex(StringTable.Lookup(148502), StringTable.Lookup(148539), new string[2]
					{
						StringTable.Lookup(148567),
						StringTable.Lookup(148614)
					}, (flagValues[6] == ResourceStrings.bdu(312)) ? 1 : 0, StringTable.Lookup(148663));
					// Index 1 when flag field 1 equals resource text 312.
					AddChoiceRowByIndex(StringTable.Lookup(148668), StringTable.Lookup(148697), new string[2]
					{
						StringTable.Lookup(148743),
						StringTable.Lookup(148759)
					}, (flagValues[1] == ResourceStrings.bdu(312)) ? 1 : 0, StringTable.Lookup(148764));
					// Index 1 when flag field 3 equals resource text 312.
					AddChoiceRowByIndex(StringTable.Lookup(148809), StringTable.Lookup(148814), new string[2]
					{
						StringTable.Lookup(148817),
						StringTable.Lookup(148855)
					}, (flagValues[3] == ResourceStrings.bdu(312)) ? 1 : 0, StringTable.Lookup(148878));
					// Index 1 when flag field 4 equals resource text 312. This is the last row
					// built in layout 1.
					AddChoiceRowByIndex(StringTable.Lookup(148922), StringTable.Lookup(148938), new string[2]
					{
						StringTable.Lookup(148982),
						StringTable.Lookup(148986)
					}, (flagValues[4] == ResourceStrings.bdu(312)) ? 1 : 0, StringTable.Lookup(149032));
				}
			}
			catch (Exception ex)
			{
				// Only the message is logged, after a looked-up prefix. The exception type and
				// stack trace are dropped, and execution goes on to the layout pass.
				Log(StringTable.Lookup(149039) + ex.Message);
			}
			// The table is rebuilt even after a parse failure, using whatever rows settingRows
			// already holds. Errors here are swallowed without logging.
			try
			{
				// Row count and styles are reset first. Without this, each call would add another
				// set of 45-pixel styles to the ones left from the previous call.
				configLayout.RowCount = 0;
				// Clearing the styles keeps their count equal to RowCount, which is rebuilt one
				// row at a time in the loop.
				configLayout.RowStyles.Clear();
				// Lays out settingRows in list order: the row at list position n goes to table row
				// n.
				for (int row = 0; row < settingRows.Count; row++)
				{
					// RowCount grows before the row's controls are placed, so each row index
					// passed to Controls.Add is already inside the table.
					configLayout.RowCount++;
					// Every row gets a fixed height of 45 pixels, so the table height grows in
					// step with the number of settings.
					configLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 45f));
					// Column 0 holds the row's name label.
					configLayout.Controls.Add(settingRows[row].NameLabel, 0, row);
					// Column 1 holds the row's description label.
					configLayout.Controls.Add(settingRows[row].DescriptionLabel, 1, row);
					// Column 2 holds the row's choice box.
					configLayout.Controls.Add(settingRows[row].ChoiceBox, 2, row);
					// Column 3 holds the row's send button.
					configLayout.Controls.Add(settingRows[row].SendButton, 3, row);
					// The two labels are set to fill their cells. The choice box and button keep
					// whatever Dock value they already have.
					settingRows[row].NameLabel.Dock = DockStyle.Fill;
					// The description label fills its cell, like the name label.
					settingRows[row].DescriptionLabel.Dock = DockStyle.Fill;
				}
				// The visibility switch happens only when at least one row exists. With an empty
				// list, nameLabel and configLayout stay as they were.
				if (settingRows.Count > 0)
				{
					// Hides nameLabel once there are rows to show.
					nameLabel.Visible = false;
					// Shows the table once it holds rows.
					configLayout.Visible = true;
				}
				// inverterBox is re-enabled whether or not parsing succeeded. It is not reached if
				// this layout block throws first, or when the method returns early on the resource
				// flag.
				inverterBox.Enabled = true;
			}
			catch (Exception)
			{
			}
		}
	}
}
