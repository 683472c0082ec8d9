namespace Catalog
{
    /// <summary>
    /// One chart point: the x-axis key (a date or label) and up to 40 values, value i for
    /// series i. Slots not passed stay 0.
    /// </summary>
    public class Item
    {
        public string Key;
        private decimal[] values = new decimal[40];

        /// <summary>
        /// Callers pass 6, 7, 20 or 40 values; they fill the slots from 0 in order.
        /// </summary>
        public Item(string key, params decimal[] values)
        {
            Key = key;
            values.CopyTo(this.values, 0);
        }

        /// <summary>
        /// The value shown for series index (legend index).
        /// </summary>
        public decimal GetValue(int index)
        {
            return values[index];
        }

        public decimal Stat00 { get { return values[0]; } set { values[0] = value; } }
        public decimal Stat01 { get { return values[1]; } set { values[1] = value; } }
        public decimal Stat02 { get { return values[2]; } set { values[2] = value; } }
        public decimal Stat03 { get { return values[3]; } set { values[3] = value; } }
        public decimal Stat04 { get { return values[4]; } set { values[4] = value; } }
        public decimal Stat05 { get { return values[5]; } set { values[5] = value; } }
        public decimal Stat06 { get { return values[6]; } set { values[6] = value; } }
        public decimal Stat07 { get { return values[7]; } set { values[7] = value; } }
    }
}
