/*
 * A borderless, single-instance dialog that shows hardware and software version labels and a close
 * image. The close image swaps to a highlighted image and colour while the pointer is over it.
 * Clicking it closes the waiting panel on MainFunction's glassBack and then closes the form. A
 * left press on the form itself is handled in WndProc.
 */
using System;
using System.Windows.Forms;
using NoPass.Utils;
using System.Drawing;
using NoPass.Controller;
using NoPass.Observer;

namespace NoPass.Forms
{
    public partial class About : System.Windows.Forms.Form
    {

        private static About instance;

        /// <summary>
        /// Returns the cached form, building a new one when none exists or the previous one was
        /// disposed, for example after Close, so callers never receive a disposed form.
        /// </summary>
        public static About Instance()
        {
            if(null == instance || instance.IsDisposed)
            {
                instance = new About();
            }
            return instance;
        }


        private About()
        {
            InitializeComponent();
            close.MouseMove += new MouseEventHandler(close_MouseMove);
            close.MouseLeave += new EventHandler(close_MouseLeave); 
        }

        private void About_Load(object sender, EventArgs e)
        {
          
        }

        private void close_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            this.Close();
        }

        protected override void WndProc(ref Message m)
        {
            int WM = m.Msg;
            switch (WM)
            {
                case 513://WM_LBUTTONDOWN
                    // The press is not passed to base.WndProc; instead a message with the fixed
                    // codes 161 and 2 and the original LParam is posted to the form's own window.
                    ConstUtil.PostMessage(this.Handle, 161, 2, m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void close_MouseMove(object sender, MouseEventArgs e)
        {
            this.close.BackColor = FormConstUtil.closeMouseMoveColor;
            close.Image = Properties.Resources.close_move_small;
        }

        private void close_MouseLeave(object sender, EventArgs e)
        {
            this.close.BackColor = Color.Transparent;
            close.Image = Properties.Resources.close;
        }





    }//class
}
