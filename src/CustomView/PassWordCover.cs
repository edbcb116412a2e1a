/*
 * An overlay on a parent form that paints a background image and a title line made of a resource
 * string followed by DeviceName. show adds it at the front of the parent's controls with the image
 * raised, and dismiss lowers the image and posts its removal from the parent through
 * dismissDelegate. mParent and dismissDelegate are set in the constructor and shared by show,
 * dismiss and dismissDelegateMethod, so a cover can be shown and dismissed repeatedly on the same
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NoPass.Forms;
using System.Drawing;

namespace NoPass.CustomView
{
    public partial class PassWordCover : DrawingArea
    {
        public PassWordCover(Form parent, Image image)
        {
            mParent = parent;
            mBackground = image;
            dismissDelegate = new DismissDelegate(dismissDelegateMethod);
        }
        public delegate void DismissDelegate();
        private const int POS_Y = 500;
        private int mPosY = POS_Y;

        public Image mBackground;

        private Form mParent;

        public string DeviceName;

        public DismissDelegate dismissDelegate;

        void ChangeDeviceclick(object sender, EventArgs e)
        {
            MessageBox.Show("123");
        }
        protected override void OnDraw()
        {
            int x, y;
            Size size = mBackground.Size;
            x = size.Width;
            y = mBackground.Size.Height;
            
            // The image top is mPosY + 260: 260 after show (mPosY 0) and 760 after dismiss (mPosY
            // 500), at the image's own width and height.
            Rectangle rect2 = new Rectangle(0, mPosY + 260, x, y);

            graphics.DrawImage(mBackground, rect2);
            float fontsize = 10.5f;
            var coverTitlePoint = new Point(90, 370);
            DrawText(Properties.Resources.Current + DeviceName, "Microsoft Sans Serif", fontsize, FontStyle.Bold, Brushes.LightSeaGreen, coverTitlePoint);
            Label label = new Label();
        }

        public void show()
        {
            mPosY = 0;
            mParent.Controls.Add(this);
            // Index 0 puts the cover at the top of the parent's z-order so it draws over the
            // parent's other controls.
            mParent.Controls.SetChildIndex(this, 0);
            this.Invalidate();
        }
        public void dismissDelegateMethod()
        {
            mParent.Controls.Remove(this);
        }

        public void dismiss()
        {
            mPosY = POS_Y;
            this.Invalidate();
            if (this.IsHandleCreated)
            {
                // Removal is posted rather than run directly, so it happens after the current
                // message; without a window handle nothing is posted and the cover stays in the
                // parent's controls.
                this.BeginInvoke(dismissDelegate);
            }
        }//func
    }//class
}
