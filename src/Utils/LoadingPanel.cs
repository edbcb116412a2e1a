using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Utils
{
    /// <summary>
    /// A cover that dims the form under it while the device works (like MyOpaqueLayer): it fills
    /// its area with BackColor at Alpha when TransparentBG is set, and swallows the clicks meant
    /// for the controls below.
    /// </summary>
    public class LoadingPanel : Control
    {
        private int alpha = 125;
        private bool transparentBG = true;

        public LoadingPanel()
        {
            SetStyle(ControlStyles.Opaque, true);
        }

        public int Alpha
        {
            get { return alpha; }
            set { alpha = value; Invalidate(); }
        }

        public bool TransparentBG
        {
            get { return transparentBG; }
            set { transparentBG = value; Invalidate(); }
        }

        /// <summary>Covers the whole parent and comes to the front.</summary>
        public void ShowWaitingPanel()
        {
            if (Parent != null)
                Bounds = Parent.ClientRectangle;
            Visible = true;
            BringToFront();
        }

        public void CloseWaitingPanel()
        {
            Visible = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color col = transparentBG ? Color.FromArgb(alpha, BackColor) : BackColor;
            using (SolidBrush sb = new SolidBrush(col))
                e.Graphics.FillRectangle(sb, ClientRectangle);
            base.OnPaint(e);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT: siblings below paint first
                return cp;
            }
        }
    }
}
