/*
 * A TableLayoutPanel with double buffering on, which reduces flicker when repainting.
 */
using System.Windows.Forms;

namespace Ui.Layouts
{
    public class BufferedTableLayout : System.Windows.Forms.TableLayoutPanel
    {
        public BufferedTableLayout()
        {
            this.DoubleBuffered = true;
        }
    }
}
