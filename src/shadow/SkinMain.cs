using System.Windows.Forms;

namespace NoPass.shadow
{
    /// <summary>
    /// Base of the borderless, self-drawn main window: no frame or caption of the system's; the
    /// window paints its own title band (MainFunction.OnPaint), answers the resize hit tests and
    /// is dragged by its body (MainFunction.WndProc).
    /// </summary>
    public class SkinMain : Form
    {
        public SkinMain()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= 0x00020000; // WS_MINIMIZEBOX: a borderless window can still be minimised
                return cp;
            }
        }
    }
}
