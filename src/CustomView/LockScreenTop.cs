/*
 * Draws a lock-screen panel on a parent form: a background image and one bold white warning line.
 * show adds the panel to the parent at a chosen child index and redraws it with the image at its
 * shown offset. dismiss moves the image back to its hidden offset and redraws. It then posts
 * removal from the parent through BeginInvoke, so the removal runs later on the UI thread.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace NoPass.CustomView
{
	public class LockScreenTop: DrawingArea	
	{
		private System.ComponentModel.IContainer components = null;
		private const int POS_Y = -330;
		
		public System.Drawing.Image mBackground;
		private Form mParent;
		public byte index;
		public string Warning="";
		public float fontSize;
		public int AuthPosition;
        public int FirstAuthPosition;
        public int PasswordPosition;
        public bool isLockForPassRecovery=false;
        public bool relock=false;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}		
		
		/// <summary>
		/// Vertical offset of the background: 0 while shown and POS_Y after dismiss. OnDraw
		/// subtracts 38 more, so the image top sits at -38 when shown and at -368 when dismissed.
		/// </summary>
		private int mPosY = POS_Y;
		
		public LockScreenTop(Form parent, System.Drawing.Image image)
		{
			mParent = parent;
			mBackground = image;
			dismissDelegate = new DismissDelegate(dismissDelegateMethod);
		}
		
		private void ChangeDeviceclick(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("123");
		}

		protected override void OnDraw()
		{
			int w = mBackground.Size.Width;
			int h = mBackground.Size.Height;
			System.Drawing.Rectangle rec = new System.Drawing.Rectangle();
			rec = new System.Drawing.Rectangle(0, mPosY-38, w , h);
			graphics.DrawImage(mBackground, rec);
			
            System.Drawing.Point pos;
            if (isLockForPassRecovery)
            {
                pos = new System.Drawing.Point(FirstAuthPosition, 80);
            }
            else
            {
                pos = new System.Drawing.Point(FirstAuthPosition, 80);
            }
            // The text x comes from PasswordPosition only when Warning equals the LockPassWord
            // resource string, otherwise from AuthPosition; y is 120 in both cases.
            if (Warning == NoPass.Properties.Resources.LockPassWord)
            {
                pos = new System.Drawing.Point(PasswordPosition, 120);
            }
            else
            {
                pos = new System.Drawing.Point(AuthPosition, 120);
            }
            this.DrawText(Warning, "Microsoft Sans Serif", fontSize, System.Drawing.FontStyle.Bold, System.Drawing.Brushes.White, pos);
		}
	
		public void show()
		{
			mPosY = 0;
			mParent.Controls.Add(this);		
			// index sets the z-order among the parent's controls; in Windows Forms, child index 0
			// is drawn on top.
			mParent.Controls.SetChildIndex(this, index);
			Invalidate();
		}
		
		public delegate void DismissDelegate();
		public DismissDelegate dismissDelegate;
		
		public void dismissDelegateMethod()
		{
			mParent.Controls.Remove(this);
		}
		
		public void dismiss()
		{
			mPosY = POS_Y;
			Invalidate();
			// BeginInvoke needs a window handle; without one the panel is redrawn at the hidden
			// offset but stays in the parent's Controls.
			if(this.IsHandleCreated)
			{
				BeginInvoke(dismissDelegate);
			}
		}
	}
}
