/*
 * Overlay panel that draws a background image, a device name and a large countdown of seconds, and
 * is added on top of a parent form. show resets the count to 20, starts a background thread
 * running Func and adds the panel to the parent. Func repaints the count area once a second,
 * decrements the count and calls dismiss when the count reaches zero. dismiss sets the abort flag,
 * which ends the thread's loop, and removes the panel from the parent. When called off the UI
 * thread, show and dismiss post the same work through showDelegate and dismissDelegate.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using NoPass.Utils;

namespace NoPass.CustomView
{
    class TransparencyContainer : DrawingArea
    {
        private const int POS_Y = -330;
        private const int MAX_COUNT = 20;

        private int mPosY = POS_Y;
        private int mCount = MAX_COUNT;

        private bool mAbort;
        private bool mIsShowing;

        public Image mBackground;
        private Form mParent;
        private Thread thread;
        private Rectangle mBgRect;
        private Point mTextPosition;
     

        public string mDeviceName;

        /// <summary>
        /// Fixed area redrawn on each tick. It is built in the constructor while mCount is still
        /// 20, so X is 115 and the box spans 115 to 215, which also holds the 128 used once the
        /// count drops to one digit.
        /// </summary>
        private Rectangle mInvalidRect;

        public TransparencyContainer(Form parent,Image image)
        {
            mPosY = 0;
            mParent = parent;
            mBackground = image;

            int width, height;
            Size bgSize = mBackground.Size;
            width = bgSize.Width;
            height = mBackground.Size.Height;

            mBgRect = new Rectangle(75, mPosY, width, height);
            mTextPosition = new Point(getCountPosX() , 220);

            this.mInvalidRect = new System.Drawing.Rectangle();
            this.mInvalidRect.X = getCountPosX();
            this.mInvalidRect.Y = 220;
            this.mInvalidRect.Width = 100;
            this.mInvalidRect.Height = 50;


            showDelegate = new ShowDelegate(showDelegateMethod);
            dismissDelegate = new DismissDelegate(dismissDelegateMethod);

        }



        protected override void OnDraw()
        {
            graphics.DrawImage(mBackground, mBgRect);
            mTextPosition.X = 100;
            mTextPosition.Y = 120;

            this.DrawText(mDeviceName,"Microsoft Sans Serif", 16, FontStyle.Bold, Brushes.White, mTextPosition);
            mTextPosition.X = getCountPosX();
            mTextPosition.Y = 220;
            this.DrawText(mCount.ToString(), "Microsoft Sans Serif", 36, FontStyle.Bold, Brushes.White, mTextPosition);
        }

        private void Func()
        {
            // The loop stops when the count falls below zero, on abort, or when show has started a
            // newer thread and replaced the field, so only the latest thread keeps ticking.
            while (mCount > -1 && !mAbort && thread == Thread.CurrentThread)
            {
                if (this.IsHandleCreated)
                {
                    this.Invoke((EventHandler)delegate
                    {
                        this.Invalidate(this.mInvalidRect);  

                    });
                    Thread.Sleep(1000);
                    if (thread != Thread.CurrentThread)
                    {
                        break;
                    }

                    // Trace from 20: the tick that shows 0 is followed by dismiss on the UI
                    // thread, then mCount becomes -1 and the loop ends.
                    if (mCount == 0)
                    {
                        this.Invoke((EventHandler)delegate
                        {
                            dismiss();
                        });
                    }

                    mCount--;
                }
            }
        }

        /// <summary>
        /// Moves the number right as its digit count drops: three digits draw at 100, two at 115
        /// and one at 128.
        /// </summary>
        private int getCountPosX()
        {
            if (mCount > 99)
            {
                return 100;
            }
            else if (mCount > 9)
            {
                return 115;
            }
            else
            {
                return 128;
            }
        }


        public void showDelegateMethod()
        {

            thread = new Thread(new ThreadStart(Func));
            thread.IsBackground = true;
            thread.Start();

            mParent.Controls.Add(this);
            this.mParent.Controls.SetChildIndex(this, 0);
            this.Invalidate();
        }

        /// <summary>
        /// The flags and the count are reset before marshalling, so the posted showDelegateMethod
        /// also starts from 20.
        /// </summary>
        public void show()
        {
            this.mIsShowing = true;
            mAbort = false;
            mCount = MAX_COUNT;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(showDelegate);
                return;
            }
            
            thread = new Thread(new ThreadStart(Func));
            thread.IsBackground = true;
            thread.Start();

            mParent.Controls.Add(this);
            this.mParent.Controls.SetChildIndex(this, 1);        
            this.Invalidate();


        }

        public void dismissDelegateMethod()
        {
            this.Invalidate();
            this.mParent.Controls.Remove(this);
        }

        public void dismiss()
        {
            this.mIsShowing = false;
            mPosY = POS_Y;
            mAbort = true;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(dismissDelegate);
                return;             
            }
            this.Invalidate();
            this.mParent.Controls.Remove(this);
        }

        public bool isAbort()
        {
            return mAbort;
        }

        public bool isShowing()
        {
            return mIsShowing;
        }

        public void close()
        {
            thread.Abort();
        }

        public ShowDelegate showDelegate;

        public DismissDelegate dismissDelegate;

        public delegate void ShowDelegate();

        public delegate void DismissDelegate();
    }
}
