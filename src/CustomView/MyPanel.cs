/*
 * A Panel that, when built without a container, paints itself entirely and double-buffered to
 * reduce flicker; the container constructor registers with the container but skips those style
 * settings.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace NoPass.CustomView
{
    public partial class MyPanel : Panel
    {
        public MyPanel()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        public MyPanel(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }
    }
}
