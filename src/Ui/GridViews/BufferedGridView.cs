/*
 * A DataGridView with double buffering on, which reduces flicker when repainting.
 */
using System.Windows.Forms;

namespace Ui.GridViews
{
    public class BufferedGridView : System.Windows.Forms.DataGridView
    {
        public BufferedGridView()
        {
            this.DoubleBuffered = true;
        }
    }
}
