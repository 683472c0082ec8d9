namespace Orders
{
    /// <summary>
    /// A combo-box entry: the shown name and the number it stands for (a device index, a port
    /// code, or a monthly total keyed by year and month).
    /// </summary>
    public class OrderLine
    {
        private string name;
        private decimal number;

        public OrderLine(string name, decimal number)
        {
            this.name = name;
            this.number = number;
        }

        public string GetProductName()
        {
            return name;
        }

        /// <summary>
        /// The number as a whole index or code.
        /// </summary>
        public int GetQuantity()
        {
            return (int)number;
        }

        public decimal GetUnitPrice()
        {
            return number;
        }

        /// <summary>
        /// The combo shows the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
