using System.Windows.Forms;
using System.Data.SQLite;
using System.Drawing;

namespace App.Labels
{
    /// <summary>
    /// a data item in a switch display
    /// </summary>
    public class LabelItem // switch data item
    {
        /// <summary>
        /// whether item is displayed
        /// </summary>
        public bool IsVisible = true;
        /// <summary>
        /// item value
        /// </summary>
        public string Code = "";
        /// <summary>
        /// item name
        /// </summary>
        public string Title = "";
        /// <summary>
        /// item tag
        /// </summary>
        public string Subtitle = "";
        /// <summary>
        /// Ordering value for the item; stays 0 unless the rank constructor is used.
        /// </summary>
        public int Rank;
        /// <summary>
        /// color of item
        /// </summary>
        public System.Drawing.Color Tint = System.Drawing.Color.Black;
        /// <summary>
        /// -1 means no position was given; only the two position constructors set it.
        /// </summary>
        public int Position = -1;
        /// <summary>
        /// construct with name, value and tag (with defaults)
        /// </summary>
        public LabelItem(string title, string code, string subtitle)
        {
            // Fields not set by a constructor keep their declared defaults: visible, black tint,
            // rank 0, position -1.
            Code = code;
            Title = title;
            Subtitle = subtitle;
        }
        /// <summary>
        /// construct with name, value and tag with color
        /// </summary>
        public LabelItem(string title, string code, string subtitle, System.Drawing.Color tint)
        {
            // Same as the three-argument form, plus the tint; visibility and position keep their
            // defaults.
            Code = code;
            Title = title;
            Subtitle = subtitle;
            Tint = tint;
        }
        /// <summary>
        /// construct with name, value and tag with color and display text bool
        /// </summary>
        public LabelItem(string title, string code, string subtitle, System.Drawing.Color tint, bool isVisible)
        {
            // Visibility can only be set together with a tint, so callers wanting a hidden item
            // must pass a color too.
            Code = code;
            Title = title;
            Subtitle = subtitle;
            Tint = tint;
            IsVisible = isVisible;
        }
        /// <summary>
        /// construct with name, value and tag with color and position
        /// </summary>
        public LabelItem(string title, string code, string subtitle, System.Drawing.Color tint, int position)
        {
            // Position is settable without the visibility flag; the item then stays visible.
            Code = code;
            Title = title;
            Subtitle = subtitle;
            Tint = tint;
            Position = position;
        }
        /// <summary>
        /// construct with name, value and tag with color and display text bool and position
        /// </summary>
        public LabelItem(string title, string code, string subtitle, System.Drawing.Color tint, bool isVisible, int position)
        {
            Code = code;
            Title = title;
            Subtitle = subtitle;
            Tint = tint;
            IsVisible = isVisible;
            Position = position;
        }
        /// <summary>
        /// construct with name, value and tag with rank
        /// </summary>
        public LabelItem(string title, string code, string subtitle, int rank)
        {
            // This form sets no tint, so the item is drawn black.
            Code = code;
            Title = title;
            Subtitle = subtitle;
            Rank = rank;
        }
    }
}
