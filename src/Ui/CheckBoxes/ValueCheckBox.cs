/*
 * A CheckBox that carries one integer, 0 until set, stored and read through SetValue and GetValue.
 */
using System.Windows.Forms;

namespace Ui.CheckBoxes
{
    public class ValueCheckBox : System.Windows.Forms.CheckBox
    {
        public ValueCheckBox()
        {
        }

        public int GetValue()
        {
            return this.value;
        }

        public void SetValue(int value)
        {
            this.value = value;
        }

        private int value;
    }
}
