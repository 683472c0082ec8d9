using System.Windows.Forms;

namespace Ui.Panels
{
    /// <summary>
    /// One row of the settings table, one control per column: the setting name, its description,
    /// the choice of values and the button that sends it.
    /// </summary>
    public class ChoicePanel
    {
        public Label NameLabel;
        public Label DescriptionLabel;
        public ComboBox ChoiceBox;
        public Button SendButton;
    }
}
