/*
 * Extension method that recolours a ProgressBar by state, moving the change onto the control's
 * thread when it is called from another thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalroTro.Act
{
    public static class ModifyProgressBarColor
    {
        // Estats de la barra de Windows: 1 normal, 2 error, 3 pausa
        public static void SetState(this ProgressBar pBar, int state)
        {
            // Any state other than 2 or 3, including 1 or an unknown value, gives the green
            // colour.
            Color color = state == 2 ? Color.Red : state == 3 ? Color.Gold : Color.FromArgb(88, 226, 149);
            // BeginInvoke only queues the change, so the call returns before the colour is
            // applied.
            if (pBar.InvokeRequired)
                pBar.BeginInvoke((MethodInvoker)delegate () { pBar.ForeColor = color; });
            else
            {
                pBar.ForeColor = color;
            }
        }
    }
}
