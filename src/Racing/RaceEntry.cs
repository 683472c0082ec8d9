using Utilities;

namespace Racing
{
    /// <summary>
    /// One battery pack as read from a board, or, in channels, a pack carrying the combined
    /// figures of all active packs. Position is 1 while the pack answers and 0 otherwise.
    /// </summary>
    public class RaceEntry
    {
        public int Position;

        /// <summary>
        /// Cell voltages, one slot per cell (up to 16).
        /// </summary>
        public decimal[] SectorTimes = new decimal[16];
        /// <summary>
        /// Temperature by cell slot: sensors 1 to 4 each fill four slots.
        /// </summary>
        public decimal[] SectorSpeeds = new decimal[16];

        public string Team = "";
        public string Car = "";
        public string Track = "";
        public string Weather = "";
        public string Driver = "";
        public string Label = "";
        public string Name = "";
        public string Unit = "";
        public string Group = "";
        public string Comment = "";

        public decimal Value;
        public decimal Average;
        public decimal Peak;
        public decimal Limit;
        public decimal Status;
        public decimal TotalOutput;
        public decimal TotalInput;
        public decimal FlowRate;
        public decimal Level;
        public decimal Pressure;

        public decimal Metric01;
        public decimal Metric02;
        public decimal Metric03;
        public decimal Metric04;
        public decimal Metric05;
        public decimal Metric06;
        public decimal Metric07;
        public decimal Metric08;
        public decimal Metric09;
        public decimal Metric10;
        public decimal Metric11;
        public decimal Metric12;
        public decimal Metric13;
        public decimal Metric14;
        public decimal Metric15;
        public decimal Metric16;
        public decimal Metric17;
        public decimal Metric18;
        public decimal Metric19;
        public decimal Metric20;
        public decimal Metric21;
        public decimal Metric22;
        public decimal Metric23;
        public decimal Metric24;
        public decimal Metric25;
        public decimal Metric26;
        public decimal Metric27;
        public decimal Metric28;
        public decimal Metric29;
        public decimal Metric30;
        public decimal Metric31;
        public decimal Metric32;
        public decimal Metric33;
        public decimal Metric34;
        public decimal Metric35;

        /// <summary>
        /// Stored energy in kWh: remaining charge of all packs (Metric27, Ah) at their mean
        /// voltage (Metric16).
        /// </summary>
        public decimal CalculateEnergy()
        {
            return Metric27 * Metric16 / 1000m;
        }

        /// <summary>
        /// Charge of this pack in percent of its full capacity (Metric05 of Metric06); 0 while
        /// the capacity is unknown.
        /// </summary>
        public decimal CalculateGainPercent()
        {
            if (Metric06 == 0) return 0;
            return 100m * Metric05 / Metric06;
        }

        /// <summary>
        /// Time until full while charging: the missing charge (Metric26 - Metric27) over the
        /// summed current (Metric17), written as hours and minutes like the time-left readout.
        /// </summary>
        public string FormatGapTime()
        {
            decimal remaining = 0;
            if (Metric17 > 0) remaining = (Metric26 - Metric27) / Metric17;
            if (remaining < 0) remaining = 0;
            decimal hours = System.Math.Floor(remaining);
            decimal minutes = System.Math.Floor(60.0M * (remaining - hours));
            return hours.ToString(ResourceStrings.Get(13308)) + ResourceStrings.Get(10568) + string.Format(ResourceStrings.Get(13392), minutes);
        }
    }
}
