using System.Drawing;
using System.Windows.Forms;

namespace NoPass.CustomView
{
    /// <summary>
    /// The lower half of the authentication cover: the fingerprint picture with the
    /// change-device line under it. Like LockScreenTop, show() adds it to the parent and
    /// dismiss() pushes the picture out of view and removes it.
    /// </summary>
    public class LockScreenBottom : DrawingArea
    {
        private const int POS_Y = 500;
        private int mPosY = POS_Y;
        private Form mParent;
        public Image mBackground;
        /// <summary>x of the change-device line; ScreenLocker sets it per language.</summary>
        public int ChangeDeviceSize;

        public delegate void DismissDelegate();
        public DismissDelegate dismissDelegate;

        public LockScreenBottom(Form parent, Image img)
        {
            mParent = parent;
            mBackground = img;
            dismissDelegate = new DismissDelegate(dismissDelegateMethod);
        }

        protected override void OnDraw()
        {
            // Drawn below the banner of LockScreenTop (y 260 while shown, 760 after dismiss).
            graphics.DrawImage(mBackground, new Rectangle(0, mPosY + 260, mBackground.Width, mBackground.Height));
            DrawText(NoPass.Properties.Resources.ChangeDeviceText, "Microsoft Sans Serif", 10.5f, FontStyle.Regular,
                Brushes.White, new Point(ChangeDeviceSize, mPosY + 270 + mBackground.Height));
        }

        public void show()
        {
            mPosY = 0;
            mParent.Controls.Add(this);
            mParent.Controls.SetChildIndex(this, 0);
            Invalidate();
        }

        public void dismissDelegateMethod()
        {
            mParent.Controls.Remove(this);
        }

        public void dismiss()
        {
            mPosY = POS_Y;
            Invalidate();
            if (IsHandleCreated)
            {
                BeginInvoke(dismissDelegate);
            }
        }
    }
}
