/*
 * A Panel with double buffering on, which reduces flicker when repainting.
 */
using System.Windows.Forms;

namespace Ui.Panels
{
    public class BufferedPanel : System.Windows.Forms.Panel
    {
        public BufferedPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
