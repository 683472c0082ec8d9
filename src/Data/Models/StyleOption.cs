/*
 * Holds one option's settings as public fields: a code, caption, name, category, price, visibility
 * and enabled flags, a weight and a colour. The colour is left out of XML serialisation and
 * travels as text through TintText instead.
 */
using System.Drawing;

namespace Data.Models
{
    public class StyleOption
    {
        public int Code;
        public string Title;
        public string Name;
        public string Category;
        public decimal Price;
        public bool IsVisible;
        public bool IsEnabled;
        public long Weight;
        [System.Xml.Serialization.XmlIgnore]
        public Color Tint;

        /// <summary>
        /// Tint as colour text, the form the settings file keeps it in (XmlSerializer writes a
        /// Color as an empty element).
        /// </summary>
        public string TintText
        {
            // ToHtml gives a known colour's name, such as Black, or #RRGGBB otherwise, without
            // alpha; FromHtml reads those forms back.
            get { return ColorTranslator.ToHtml(Tint); }
            set { Tint = ColorTranslator.FromHtml(value); }
        }

        public StyleOption()
        {
            Title = "[No Caption]";
            Name = "";
            Category = "";
            IsEnabled = true;
            Tint = Color.Black;
        }

        public StyleOption(string name, string category, int code, string title, Color tint)
        {
            // Applies the same defaults as the parameterless constructor, then overwrites name,
            // category, code, title and tint; Price, IsVisible and Weight stay 0, false and 0.
            this.Title = "[No Caption]";
            this.Name = "";
            this.Category = "";
            this.IsEnabled = true;
            this.Tint = Color.Black;
            this.Name = name;
            this.Category = category;
            this.Code = code;
            this.Title = title;
            this.Tint = tint;
        }
    }
}
