using System.Drawing;
using System.Windows.Forms;

namespace NoPass.CustomView
{
    public class LockScreenBottom : DrawingArea
    {
        public int ChangeDeviceSize;

        public LockScreenBottom(Form parent, Image img)
        {
        }
        public void show()
        {
        }
        public void dismiss()
        {
        }
        protected override void OnDraw()
        {
        }
    }
}
