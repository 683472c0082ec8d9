using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using App.Strings;
using Racing;
using DeviceProtocol;
using App.Launcher;
using Utilities;
using Configuration;
namespace DeviceMonitor
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        void RunMeasurementCycle()
        {
            // isMeasuring stays true for the whole run and is cleared only after the loop exits,
            // whichever way it exits.
            isMeasuring = true;
            RaceEntry secondTotals = new RaceEntry(), firstTotals = new RaceEntry();
            // Start far below zero so the first pass always takes the full five-minute branch:
            // -500000 + 300000 = -200000 is below any elapsed time.
            long lastShortPoll0 = -500000, lastShortPoll1 = -500000, lastLongPoll0 = -500000, lastLongPoll1 = -500000;
            List<string> quickCommands = new List<string>(new string[] { ResourceStrings.Get(13468), StringTable.Lookup(102835) });
            List<string> regularCommands = new List<string>(new string[] { ResourceStrings.Get(13468), StringTable.Lookup(102852), StringTable.Lookup(102884), StringTable.Lookup(102914), StringTable.Lookup(102950), StringTable.Lookup(102964), StringTable.Lookup(102981), StringTable.Lookup(103013), StringTable.Lookup(103032), StringTable.Lookup(103049), StringTable.Lookup(103061), StringTable.Lookup(103100), StringTable.Lookup(103103), StringTable.Lookup(103136), StringTable.Lookup(103142), StringTable.Lookup(103171), StringTable.Lookup(103215), StringTable.Lookup(103225) });
            List<string> fullCommands = new List<string>(new string[] { ResourceStrings.Get(13468), StringTable.Lookup(103234), StringTable.Lookup(103255), StringTable.Lookup(103258), StringTable.Lookup(103303), StringTable.Lookup(103349), StringTable.Lookup(103359), StringTable.Lookup(103390), StringTable.Lookup(103432), StringTable.Lookup(103480), StringTable.Lookup(103514), StringTable.Lookup(103517), StringTable.Lookup(103520), StringTable.Lookup(103561), StringTable.Lookup(103569), StringTable.Lookup(103592), StringTable.Lookup(103641), StringTable.Lookup(103672), StringTable.Lookup(103697) ,StringTable.Lookup(103731),StringTable.Lookup(103737),StringTable.Lookup(103739)
                ,StringTable.Lookup(103781),StringTable.Lookup(103825),StringTable.Lookup(103829)
                ,StringTable.Lookup(103858),StringTable.Lookup(103894),StringTable.Lookup(103917),StringTable.Lookup(103956),StringTable.Lookup(103985),StringTable.Lookup(103998),StringTable.Lookup(104013),StringTable.Lookup(104042),StringTable.Lookup(104065) });
            List<string> detailCommands = new List<string>(new string[] {StringTable.Lookup(104089),StringTable.Lookup(104093),StringTable.Lookup(104107),StringTable.Lookup(104136),StringTable.Lookup(104145),StringTable.Lookup(104166),StringTable.Lookup(104188)
                ,StringTable.Lookup(104236),StringTable.Lookup(104279),StringTable.Lookup(104294),StringTable.Lookup(104327),StringTable.Lookup(104356),StringTable.Lookup(104372),StringTable.Lookup(104397),StringTable.Lookup(104401),StringTable.Lookup(104418),StringTable.Lookup(104422),StringTable.Lookup(104425),StringTable.Lookup(104456),StringTable.Lookup(104500),StringTable.Lookup(104538),StringTable.Lookup(104547),StringTable.Lookup(104564),StringTable.Lookup(104591),StringTable.Lookup(104639),StringTable.Lookup(104656) });
            string chipReply = "", summaryReply = "";
            // Exactly sixteen slots, matched by the idx < 16 loops. Each summary array must
            // therefore hold at least sixteen entries.
            string[] tableReplies = { "","","","","","","","","","","","","","","","" };
            string[] limitReplies = { "","","","","","","","","","","","","","","","" };
            try
            {
                Log(StringTable.Lookup(104956));
                int activeCount = 0;
                int[] countHistory = new int[5];
                while (true)
                {
                    // Shift the window left so slot 4 holds the count left over from the previous
                    // cycle and slot 1 the count from four cycles ago. After a failed cycle,
                    // activeCount keeps whatever it last held.
                    countHistory[0] = countHistory[1];
                    countHistory[1] = countHistory[2];
                    countHistory[2] = countHistory[3];
                    countHistory[3] = countHistory[4];
                    countHistory[4] = activeCount;
                    string stage = "";
                    try
                    {
                        if (stopRequested) throw new Exception(StringTable.Lookup(104963));
                        if (AppSettings.PrimaryBoardMode == 1)
                        {
                            if (!channelEnabled[0])
                            {
                                // Probe only while the link is not yet marked enabled. A reply
                                // lacking both markers throws, the cycle is logged as failed, and
                                // the probe is repeated on the next pass.
                                string probe = SendCommand("", 0);
                                if (!probe.Contains(StringTable.Lookup(104971)) && !probe.Contains(StringTable.Lookup(104998))) throw new Exception(StringTable.Lookup(105010));
                            }
                            channelEnabled[0] = true;
                            if (stopRequested) throw new Exception(StringTable.Lookup(105035));
                            // The full command set runs every five minutes, the regular set every
                            // 30 s, and the quick set otherwise. A full poll also resets the short
                            // timer, so a regular poll does not follow right after it.
                            if (lastLongPoll0 + 300000 < elapsedTimer.ElapsedMilliseconds) //5min
                            {
                                lastLongPoll0 = elapsedTimer.ElapsedMilliseconds; lastShortPoll0 = elapsedTimer.ElapsedMilliseconds;
                                List<string> reply = ExchangeWithPort(fullCommands, 0);
                                // Both fields need at least two replies, so a single reply leaves
                                // the chip text empty as well.
                                chipReply = reply.Count > 1 ? reply[0] : ""; summaryReply = reply.Count > 1 ? reply[1] : "";
                                // The full reply is laid out as chip reply at 0, summary at 1,
                                // sixteen table replies at 2..17 and sixteen limit replies at
                                // 18..33. A short reply leaves the missing slots empty instead of
                                // failing.
                                for (int idx = 0; idx < 16; idx++) { tableReplies[idx] = reply.Count > 2 + idx ? reply[2 + idx] : ""; limitReplies[idx] = reply.Count > 18 + idx ? reply[18 + idx] : ""; }
                            }
                            else if (lastShortPoll0 + 30000 < elapsedTimer.ElapsedMilliseconds) //30s
                            {
                                lastShortPoll0 = elapsedTimer.ElapsedMilliseconds;
                                List<string> reply = ExchangeWithPort(regularCommands, 0);
                                chipReply = reply.Count > 1 ? reply[0] : ""; summaryReply = reply.Count > 1 ? reply[1] : "";
                                for (int idx = 0; idx < 16; idx++) { tableReplies[idx] = reply.Count > 2 + idx ? reply[2 + idx] : ""; limitReplies[idx] = ""; }
                            }
                            else
                            {
                                List<string> reply = ExchangeWithPort(quickCommands, 0);
                                chipReply = reply.Count > 1 ? reply[0] : ""; summaryReply = reply.Count > 1 ? reply[1] : "";
                                for (int idx = 0; idx < 16; idx++) { tableReplies[idx] = ""; limitReplies[idx] = ""; }
                            }
                            Log(StringTable.Lookup(105048));
                            stage = StringTable.Lookup(105059) + chipReply;
                            if (chipReply.Contains(StringTable.Lookup(105078)) && chipReply.Contains(StringTable.Lookup(105100)) && chipReply.Contains(StringTable.Lookup(105125)))
                            {
                                // Each repeated pass also catches matches that the previous pass
                                // created, so the count of passes sets how much gets rewritten.
                                chipReply = chipReply.Replace(ResourceStrings.Get(13472), "").Replace(ResourceStrings.Get(10352), "").Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212))
                                    .Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212)).Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212)).Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212))
                                    .Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212)).Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212));
                                DeviceDataHelpers.ParseChannelArray(firstBoardChannels, chipReply);
                            }
                            else if (!channelEnabled[0]) for (int idx = 0, count = firstBoardChannels.Length; idx < count; idx++) firstBoardChannels[idx].Position = 0;
                            if (stopRequested) throw new Exception(StringTable.Lookup(105136));
                            Log(StringTable.Lookup(105169));
                            stage = StringTable.Lookup(105204) + summaryReply;
                            DeviceDataHelpers.ParseMeasurementLines(firstTotals, summaryReply);
                            activeCount = 0;
                            for (int idx = 0; idx < firstBoardChannels.Length; idx++) { if (firstBoardChannels[idx].Position == 1) ++activeCount; }
                            for (int idx = 0; idx < firstBoardChannels.Length; idx++)
                                if (firstBoardChannels[idx].Position == 1)
                                {
                                    // Group totals are split evenly across active entries, for
                                    // example Metric26 of 120 over 4 entries gives 30 each.
                                    // activeCount is at least 1 here because this entry itself is
                                    // counted.
                                    firstBoardChannels[idx].Metric06 = firstTotals.Metric26 / activeCount;
                                    firstBoardChannels[idx].Metric30 = firstTotals.Metric30;
                                    firstBoardChannels[idx].Metric12 = firstTotals.Metric34 / activeCount;
                                    firstBoardChannels[idx].Metric13 = firstTotals.Metric35 / activeCount;
                                }
                            stage = StringTable.Lookup(105238) + tableReplies[0] + Environment.NewLine + Environment.NewLine + StringTable.Lookup(105254) + limitReplies[0];
                            for (int idx = 0; idx < 16; idx++) { DeviceDataHelpers.ParseTableReport(firstBoardChannels[idx], tableReplies[idx]); DeviceDataHelpers.ParseLimitLine(firstBoardChannels[idx], limitReplies[idx]); }
                            stage = StringTable.Lookup(105291);
                            if (stopRequested) throw new Exception(StringTable.Lookup(105328));
                            Log(StringTable.Lookup(105358));
                        }
                        else if (AppSettings.PrimaryBoardMode == 2)
                        {
                            if (stopRequested) throw new Exception(StringTable.Lookup(105399));
                            List<string> detail = ReadFromPort(detailCommands, 0);
                            if (detail.Count > 1) channelEnabled[0] = true;
                            Log(StringTable.Lookup(105410));
                            // Detail replies come in pairs: the even index holds an entry's packet
                            // and the following odd index holds its range line.
                            for (int idx = 0; idx < firstBoardChannels.Length; idx++)
                                if (detail.Count >= 2 * idx + 1)
                                {
                                    // An entry is marked active only when its packet parses. A
                                    // parse failure is logged and the loop moves on to the next
                                    // entry.
                                    try { DeviceDataHelpers.ParseDetailedPacket(firstBoardChannels[idx], detail[2 * idx]); firstBoardChannels[idx].Position = 1; }
                                    catch (Exception ex){ Log(StringTable.Lookup(105445) + ex.Message); }
                                    // Range values are applied only to entries that are active.
                                    try { if (firstBoardChannels[idx].Position != 0) DeviceDataHelpers.ParseRangeValues(firstBoardChannels[idx], detail[2 * idx + 1]); }
                                    catch (Exception ex){ Log(StringTable.Lookup(105452) + ex.Message); }
                                }
                            if (stopRequested) throw new Exception(StringTable.Lookup(105482));
                            Log(StringTable.Lookup(105512));
                        }
                        else for (int idx = 0, count = firstBoardChannels.Length; idx < count; idx++) firstBoardChannels[idx].Position = 0;
                        // The second group is handled in the same shape as the first, but writes
                        // into secondBoardChannels and secondTotals.
                        if (AppSettings.SecondaryBoardMode == 1)
                        {
                            if (!channelEnabled[1])
                            {
                                string probe = SendCommand("", 1);
                                if (!probe.Contains(StringTable.Lookup(105526)) && !probe.Contains(StringTable.Lookup(105531))) throw new Exception(StringTable.Lookup(105568));
                            }
                            stage=StringTable.Lookup(105575);
                            channelEnabled[1] = true;
                            if (stopRequested) throw new Exception(StringTable.Lookup(105624));
                            stage=StringTable.Lookup(105633);
                            if (lastLongPoll1 + 300000 < elapsedTimer.ElapsedMilliseconds) //5min
                            {
                                lastLongPoll1 = elapsedTimer.ElapsedMilliseconds; lastShortPoll1 = elapsedTimer.ElapsedMilliseconds;
                                List<string> reply = ExchangeWithPort(fullCommands, 1);
                                chipReply = reply.Count > 1 ? reply[0] : ""; summaryReply = reply.Count > 1 ? reply[1] : "";
                                stage=StringTable.Lookup(105666);
                                for (int idx = 0; idx < 16; idx++) { tableReplies[idx] = reply.Count > 2 + idx ? reply[2 + idx] : ""; limitReplies[idx] = reply.Count > 18 + idx ? reply[18 + idx] : ""; }
                            }
                            else if (lastShortPoll1 + 30000 < elapsedTimer.ElapsedMilliseconds) //30s
                            {
                                lastShortPoll1 = elapsedTimer.ElapsedMilliseconds;
                                List<string> reply = ExchangeWithPort(regularCommands, 1);
                                chipReply = reply.Count > 1 ? reply[0] : ""; summaryReply = reply.Count > 1 ? reply[1] : "";
                                stage=StringTable.Lookup(105696);
                                for (int idx = 0; idx < 16; idx++) { tableReplies[idx] = reply.Count > 2 + idx ? reply[2 + idx] : ""; limitReplies[idx] = ""; }
                            }
                            else
                            {
                                List<string> reply = ExchangeWithPort(quickCommands, 1);
                                chipReply = reply.Count > 1 ? reply[0] : ""; summaryReply = reply.Count > 1 ? reply[1] : "";
                                stage=StringTable.Lookup(105724);
                                for (int idx = 0; idx < 16; idx++) { tableReplies[idx] = ""; limitReplies[idx] = ""; }
                            }
                            Log(StringTable.Lookup(105756));
                            stage = StringTable.Lookup(105788) + chipReply;
                            if (chipReply.Contains(StringTable.Lookup(105789)) && chipReply.Contains(StringTable.Lookup(105829)) && chipReply.Contains(StringTable.Lookup(105845)))
                            {
                                chipReply = chipReply.Replace(ResourceStrings.Get(13472), "").Replace(ResourceStrings.Get(10352), "").Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212))
                                    .Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212)).Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212)).Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212))
                                    .Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212)).Replace(ResourceStrings.Get(11280), ResourceStrings.Get(11212));
                                DeviceDataHelpers.ParseChannelArray(secondBoardChannels, chipReply);
                            }
                            else if (!channelEnabled[1]) for (int idx = 0, count = secondBoardChannels.Length; idx < count; idx++) secondBoardChannels[idx].Position = 0;
                            if (stopRequested) throw new Exception(StringTable.Lookup(105869));
                            Log(StringTable.Lookup(105874));
                            stage = StringTable.Lookup(105923) + summaryReply;
                            DeviceDataHelpers.ParseMeasurementLines(secondTotals, summaryReply);
                            activeCount = 0;
                            for (int idx = 0; idx < secondBoardChannels.Length; idx++) { if (secondBoardChannels[idx].Position == 1) ++activeCount; }
                            for (int idx = 0; idx < secondBoardChannels.Length; idx++)
                                if (secondBoardChannels[idx].Position == 1)
                                {
                                    secondBoardChannels[idx].Metric06 = secondTotals.Metric26 / activeCount;
                                    secondBoardChannels[idx].Metric30 = secondTotals.Metric30;
                                    secondBoardChannels[idx].Metric12 = secondTotals.Metric34 / activeCount;
                                    secondBoardChannels[idx].Metric13 = secondTotals.Metric35 / activeCount;
                                }
                            stage = StringTable.Lookup(105941) + tableReplies[0] + Environment.NewLine + Environment.NewLine + StringTable.Lookup(105961) + limitReplies[0];
                            for (int idx = 0; idx < 16; idx++) { DeviceDataHelpers.ParseTableReport(secondBoardChannels[idx], tableReplies[idx]); DeviceDataHelpers.ParseLimitLine(secondBoardChannels[idx], limitReplies[idx]); }
                            stage=StringTable.Lookup(105999);
                            if (stopRequested) throw new Exception(StringTable.Lookup(106024));
                            Log(StringTable.Lookup(106060));
                        }
                        else if (AppSettings.SecondaryBoardMode == 2)
                        {
                            if (stopRequested) throw new Exception(StringTable.Lookup(106099));
                            List<string> detail = ReadFromPort(detailCommands, 1);
                            if (detail.Count > 1) channelEnabled[1] = true;
                            Log(StringTable.Lookup(106144));
                            for (int idx = 0; idx < secondBoardChannels.Length; idx++)
                                if (detail.Count >= 2 * idx + 1)
                                {
                                    try { DeviceDataHelpers.ParseDetailedPacket(secondBoardChannels[idx], detail[2 * idx]); secondBoardChannels[idx].Position = 1; }
                                    catch (Exception ex){ Log(StringTable.Lookup(106147) + ex.Message); }
                                    try { if (secondBoardChannels[idx].Position != 0) DeviceDataHelpers.ParseRangeValues(secondBoardChannels[idx], detail[2 * idx + 1]); }
                                    catch (Exception ex){ Log(StringTable.Lookup(106165) + ex.Message); }
                                }
                            if (stopRequested) throw new Exception(StringTable.Lookup(106186));
                            Log(StringTable.Lookup(106226));
                        }
                        else for (int idx = 0, count = secondBoardChannels.Length; idx < count; idx++) secondBoardChannels[idx].Position = 0;
                        // Fill channels with the first group's active entries, then the second
                        // group's, stopping when channels is full. Anything past capacity is left
                        // out of every total below.
                        activeCount = 0;
                        for (int idx = 0; idx < firstBoardChannels.Length; idx++)
                        {
                            if (activeCount >= channels.Length) break;
                            if (firstBoardChannels[idx].Position == 1) channels[activeCount++] = firstBoardChannels[idx];
                        }
                        for (int idx = 0; idx < secondBoardChannels.Length; idx++)
                        {
                            if (activeCount >= channels.Length) break;
                            if (secondBoardChannels[idx].Position == 1) channels[activeCount++] = secondBoardChannels[idx];
                        }
                        // Slots past the filled ones are marked inactive so the loops below skip
                        // them.
                        for (int idx = activeCount; idx < channels.Length; idx++) channels[idx].Position = 0;
                        stage=StringTable.Lookup(106257);
                        // Min and max start at values any real reading passes. With no active
                        // channel they stay at these seeds, but they are only copied to active
                        // channels.
                        decimal avgMetric01 = 0, sumMetric02 = 0, sumProduct = 0, maxMetric08 = -100000, minMetric07 = 100000, avgMetric0708 = 0, avgMetric11 = 0, maxMetric04 = 0, maxMetric10 = -1000, minMetric09 = 1000, avgMetric0910 = 0, sumMetric05 = 0, sumMetric06 = 0, sumMetric12 = 0, sumMetric13 = 0;
                        for (int idx = 0; idx < channels.Length; idx++)
                            if (channels[idx].Position == 1)
                            {
                                avgMetric01 += channels[idx].Metric01;
                                sumMetric02 += channels[idx].Metric02;
                                sumProduct += channels[idx].Metric01 * channels[idx].Metric02;
                                avgMetric11 += channels[idx].Metric11;
                                if (channels[idx].Metric04 > maxMetric04) maxMetric04 = channels[idx].Metric04;
                                if (channels[idx].Metric07 < minMetric07) minMetric07 = channels[idx].Metric07;
                                if (channels[idx].Metric08 > maxMetric08) maxMetric08 = channels[idx].Metric08;
                                avgMetric0708 += channels[idx].Metric07 + channels[idx].Metric08;
                                if (channels[idx].Metric10 > maxMetric10) maxMetric10 = channels[idx].Metric10;
                                if (channels[idx].Metric09 < minMetric09) minMetric09 = channels[idx].Metric09;
                                avgMetric0910 += channels[idx].Metric09 + channels[idx].Metric10;
                                sumMetric05 += channels[idx].Metric05;
                                sumMetric06 += channels[idx].Metric06;
                                sumMetric12 += channels[idx].Metric12;
                                sumMetric13 += channels[idx].Metric13;
                            }
                        stage=StringTable.Lookup(106299);
                        // With no active channel the averages stay at 0, which avoids dividing by
                        // zero.
                        if (activeCount > 0)
                        {
                            avgMetric01 /= activeCount;
                            avgMetric11 /= activeCount;
                            // This is the mean of each channel's midpoint. Example: (40, 60) and
                            // (50, 70) sum to 220, and 0.5 * 220 / 2 gives 55.
                            avgMetric0708 = 0.5M * avgMetric0708 / activeCount;
                            avgMetric0910 = 0.5M * avgMetric0910 / activeCount;
                        }
                        // The configured percent of Metric06 is deducted, and the result is
                        // clamped at 0. Example: 500 - 10 * 200 / 100 gives 480.
                        decimal netValue = sumMetric05 - AppSettings.DeductionPercent * sumMetric06 / 100;
                        if (netValue < 0) netValue = 0;
                        decimal remaining = 0;
                        // The estimate is positive only when the summed rate is negative, and
                        // otherwise it is 0. Example: 480 / -100 gives 4.8, which is 4 h 48 min. A
                        // zero rate leaves it at 0.
                        if (sumMetric02 != 0) remaining = -1.0M * netValue / sumMetric02;
                        if (remaining < 0) remaining = 0;
                        decimal hours = Math.Floor(remaining);
                        decimal minutes = Math.Floor(60.0M * (remaining - hours));
                        stage=StringTable.Lookup(106326);
                        // Every active channel receives the same combined figures. Inactive ones
                        // are zeroed, including Metric30, which the active path does not touch
                        // here.
                        for (int idx = 0; idx < channels.Length; idx++)
                            if (channels[idx].Position == 1)
                            {
                                channels[idx].Metric16 = avgMetric01;
                                channels[idx].Metric17 = sumMetric02;
                                channels[idx].Metric25 = avgMetric11;
                                channels[idx].Metric28 = maxMetric04;
                                channels[idx].Metric29 = activeCount;
                                channels[idx].Metric24 = minMetric07;
                                channels[idx].Metric22 = maxMetric08;
                                channels[idx].Metric23 = avgMetric0708;
                                channels[idx].Metric18 = sumProduct;
                                channels[idx].Metric31 = netValue;
                                channels[idx].Metric32 = hours;
                                channels[idx].Metric33 = minutes;
                                channels[idx].Metric21 = minMetric09;
                                channels[idx].Metric19 = maxMetric10;
                                channels[idx].Metric20 = avgMetric0910;
                                channels[idx].Metric27 = sumMetric05;
                                channels[idx].Metric26 = sumMetric06;
                                channels[idx].Metric34 = sumMetric12;
                                channels[idx].Metric35 = sumMetric13;
                            }
                            else
                            {
                                channels[idx].Metric16 = 0;
                                channels[idx].Metric17 = 0;
                                channels[idx].Metric21 = 0;
                                channels[idx].Metric19 = 0;
                                channels[idx].Metric20 = 0;
                                channels[idx].Metric25 = 0;
                                channels[idx].Metric28 = 0;
                                channels[idx].Metric29 = 0;
                                channels[idx].Metric24 = 0;
                                channels[idx].Metric22 = 0;
                                channels[idx].Metric23 = 0;
                                channels[idx].Metric18 = 0;
                                channels[idx].Metric27 = 0;
                                channels[idx].Metric26 = 0;
                                channels[idx].Metric31 = 0;
                                channels[idx].Metric32 = 0;
                                channels[idx].Metric33 = 0;
                                channels[idx].Metric34 = 0;
                                channels[idx].Metric35 = 0;
                                channels[idx].Metric30 = 0;
                            }
                        stage=StringTable.Lookup(106375);
                        // batchSize is a high-water mark, so a rise is logged only when the count
                        // exceeds every count seen before it.
                        if (activeCount > batchSize)
                        {
                            batchSize = activeCount;
                            WriteLog(StringTable.Lookup(106402) + activeCount.ToString() + StringTable.Lookup(106448), true);
                            channelCountMessage = StringTable.Lookup(106495) + activeCount.ToString() + StringTable.Lookup(106515);
                        }
                        // A drop is logged only when the count from four cycles back beats the
                        // current count and every count since. A dip must therefore last four
                        // cycles before it is reported. Example: counts 10, 8, 8, 8 and now 8 give
                        // history[1]=10 against 8s, so it logs once. The next cycle shifts the 10
                        // out and it stays quiet.
                        if (countHistory[1] > activeCount && countHistory[1] > countHistory[4] && countHistory[1] > countHistory[3] && countHistory[1] > countHistory[2])
                        {
                            batchSize = activeCount;
                            WriteLog(StringTable.Lookup(106541) + activeCount.ToString() + StringTable.Lookup(106545), true);
                            channelCountMessage = StringTable.Lookup(106564) + activeCount.ToString() + StringTable.Lookup(106578);
                        }
                        lastMeasurementTime = DateTime.Now.ToString(StringTable.Lookup(106620));
                        channelColumnsFilled = false;
                    }
                    catch (Exception ex)
                    {
                        // A failed cycle is logged together with the stage it reached, and the
                        // loop keeps polling. It stops only when a stop was requested.
                        WriteLog(StringTable.Lookup(106650) + ex.Message + Environment.NewLine + stage, false);
                        if (stopRequested) throw new Exception(StringTable.Lookup(106655));
                    }
                    // The 500 ms pause is taken in 100 ms slices so a stop request is seen within
                    // about 100 ms.
                    for (int idx = 0; idx < 5; idx++)
                    {
                        if (stopRequested) throw new Exception(StringTable.Lookup(106658));
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception whose message starts with this prefix ends the loop quietly. Any
                // other exception is logged, sets lastError, and starts the close wait on its own
                // thread.
                if (!ex.Message.StartsWith(StringTable.Lookup(106660)))
                {
                    WriteLog(StringTable.Lookup(106675) + ex.Message, true);
                    lastError = StringTable.Lookup(106721);
                    new Thread(WaitAndRestartMeasurement).Start();
                }
            }
            // Clearing the flags makes the next run probe both links again before polling.
            channelEnabled[0] = false;
            channelEnabled[1] = false;
            Log(StringTable.Lookup(106743));
            isMeasuring = false;
        }
        void ConfigureRightAlignedColumn(DataGridView grid, string columnName, string headerText) { AddGridColumn(grid, columnName, headerText, System.Drawing.Color.Empty); }
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The message id is registered on first use, with 0 meaning not yet registered.
            // RegisterWindowMessage returns the same id for the same string in every process.
            if (StartupLauncher.RestoreMessageId == 0) StartupLauncher.RestoreMessageId = StartupLauncher.RegisterWindowMessage(ResourceStrings.Get(13476));
            // A matching broadcast brings the window back, even if it was hidden, and maximizes
            // it. A result of 1 acknowledges that the message was handled.
            if (m.Msg == (int)StartupLauncher.RestoreMessageId)
            {
                Visible = true;
                WindowState = FormWindowState.Maximized;
                m.Result = (IntPtr)1;
            }
        }
        /// <summary>
        /// Each reading is written through its own connection, which is closed in the finally block
        /// even when Open or the insert throws.
        /// </summary>
        void SaveReadingToDatabase(string prefix, string date, string time, decimal rateNow, decimal rateAverage, decimal rateShort)
        {
            SQLiteConnection connection = new SQLiteConnection(AppSettings.MainConnectionString());
            SQLiteCommand command = new SQLiteCommand(StringTable.Lookup(143335) + StringTable.Lookup(143348), connection);
            // The key is prefix, date and time concatenated with no separator.
            command.Parameters.Add(CreateParameter(StringTable.Lookup(143350), prefix + date + time, DbType.String));
            // Rates are stored multiplied by 1000.
            command.Parameters.Add(CreateParameter(StringTable.Lookup(143393), 1000 * rateNow, DbType.Double));
            command.Parameters.Add(CreateParameter(StringTable.Lookup(143410), 1000 * rateAverage, DbType.Double));
            command.Parameters.Add(CreateParameter(StringTable.Lookup(143424), 1000 * rateShort, DbType.Double));
            // The short rate is divided by the first power rating. When that rating is 0, 0 is
            // stored instead of dividing by zero.
            command.Parameters.Add(CreateParameter(StringTable.Lookup(143467), AppSettings.PowerRatings[0] == 0 ? 0 : 1000 * rateShort / AppSettings.PowerRatings[0], DbType.Double));
            try { connection.Open(); command.ExecuteNonQuery(); }
            finally { if (connection != null) connection.Close(); }
        }
        void ReleaseResources()
        {
        }
        /// <summary>
        /// Scales by 10^decimals and converts to int. Decimal.ToInt32 truncates toward zero, so
        /// 12.3456 with 2 decimals gives 1234, and it throws OverflowException outside the int
        /// range. A decimals value outside 0..5 returns 0.
        /// </summary>
        public int ScaleToInt(int decimals, decimal value)
        {
            int result = 0;
            if (decimals == 0) result = Decimal.ToInt32(value);
            else if (decimals == 1) result = Decimal.ToInt32(value * 10);
            else if (decimals == 2) result = Decimal.ToInt32(value * 100);
            else if (decimals == 3) result = Decimal.ToInt32(value * 1000);
            else if (decimals == 4) result = Decimal.ToInt32(value * 10000);
            else if (decimals == 5) result = Decimal.ToInt32(value * 100000);
            return result;
        }
        /// <summary>
        /// Waits about one second in 100 ms slices and gives up if a stop is requested. It starts
        /// LogCycle only when isLogCycleRunning is off.
        /// </summary>
        void WaitAndRestartLogCycle()
        {
            for (int i = 0; i < 10; i++)
            {
                if (stopRequested) return;
                Thread.Sleep(100);
            }
            if (!isLogCycleRunning) { WriteLog(StringTable.Lookup(136519), true); new Thread(LogCycle).Start(); }
        }
    }
}
