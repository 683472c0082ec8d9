/*
 * A Label with AutoSize off, so it keeps its set size, that carries one integer through SetValue
 * and GetValue.
 */
using System.Windows.Forms;

namespace Ui.Labels
{
    public class ValueLabel : System.Windows.Forms.Label
    {
        public ValueLabel()
        {
            this.AutoSize = false;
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
