using HidSharp;

namespace Hardware
{
    /// <summary>
    /// One inverter unit: how it is reached (serial Path or hidDevice, Port picks the reply
    /// layout) and the values the parsers in DeviceDataHelpers write into it. Strings start empty
    /// and numbers at 0, so an unmatched slot reads as a blank unit.
    /// </summary>
    public class DeviceProfile
    {
        /// <summary>
        /// HID handle when the unit was found over USB; null for a serial unit.
        /// </summary>
        public HidDevice hidDevice;
        /// <summary>
        /// Serial port name of the unit.
        /// </summary>
        public string Path = "";
        /// <summary>
        /// Reply layout: 0 space-separated, 1 compact, 2 extended; 3 and 4 are the extra
        /// channels of an extended unit.
        /// </summary>
        public int Port;
        /// <summary>
        /// Set while an exchange holds the unit.
        /// </summary>
        public bool IsConnected;
        /// <summary>
        /// Countdown of good replies: 5 after a reply, lowered on each miss; above 0 counts as
        /// active.
        /// </summary>
        public int Revision;

        public string Category = "";
        public string Vendor = "";
        public string Product = "";
        public string Serial = "";
        public string Manufacturer = "";
        public string Description = "";
        public string Labels = "";
        public string Aliases = "";
        public string Tags = "";
        public string Mode = "";
        public string Region = "";
        public string Code = "";
        public string Title = "";
        public string Label = "";
        public string Note = "";

        public decimal Basis;
        public decimal Base;
        public decimal Tax;
        public decimal Fee;
        public decimal Total;
        public decimal Cost;
        public decimal Price;
        public decimal Minimum;
        public decimal Maximum;
        public decimal Quantity;
        public decimal Rate;
        public decimal UnitPrice;
        public decimal Premium;
        public decimal DischargeCurrent;
        public decimal Discount;
        public decimal Multiplier;
        public decimal Surcharge;
        public decimal Surplus;
        public decimal Ceiling;
        public decimal Credit;
        public decimal Deficit;
        public decimal Offset;
        public decimal Threshold;

        /// <summary>
        /// Totals over all units, written to every profile after each polling pass.
        /// </summary>
        public decimal Reserve;
        public decimal Buffer;
        public decimal Balance;
        public decimal Subtotal;
        public decimal Rebate;
        public decimal Margin;
        public decimal Carry;
        public decimal Adjust;

        /// <summary>
        /// Battery power in W: battery voltage (Quantity) times charge current (UnitPrice) less
        /// discharge current; positive while charging.
        /// </summary>
        public decimal CalculateBatteryPower()
        {
            return Quantity * (UnitPrice - DischargeCurrent);
        }

        /// <summary>
        /// Grid power in W, from the balance of the unit: output power (Cost) plus battery
        /// power, less what the two PV inputs (Surplus, Deficit) deliver.
        /// </summary>
        public decimal CalculateGridPower()
        {
            return Cost + CalculateBatteryPower() - Surplus - Deficit;
        }
    }
}
