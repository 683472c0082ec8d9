using System.Windows.Forms;

namespace d
{
    /// <summary>
    /// One row of the settings table, one control per column: the setting name (ahy), its
    /// description (ahz), the choice of values (aia) and the button that sends it (aib).
    /// </summary>
    public class ChoicePanel
    {
        public Label ahy;
        public Label ahz;
        public ComboBox aia;
        public Button aib;
    }
}
