/*
 * Borderless dialog for renaming the device. Save hands the entered text to TransController's
 * ModifyNickName, while cancel and the close icon close the main window's waiting panel and then
 * the form. One lazily created instance is reused, captions are painted onto the picture-box
 * buttons, and left-button presses are turned into window drags.
 */
using NoPass.Controller;
using NoPass.Events;
using NoPass.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Forms
{
    public partial class ModifyDeviceName : Form
    {
        private static ModifyDeviceName instance;
        /// <summary>
        /// Returns the single cached form, creating it on the first call; later calls hand back the
        /// same object.
        /// </summary>
        public static ModifyDeviceName Instance()
        {
            if (instance == null)
            {
                instance = new ModifyDeviceName();
            }
            return instance;
        }

        private ModifyDeviceName()
        {
            InitializeComponent();
            this.save.Paint += new PaintEventHandler(save_Paint);
            this.cancel.Paint += new PaintEventHandler(cancel_Paint);
            this.close.MouseMove += new MouseEventHandler(close_MouseMove);
            this.close.MouseLeave += new EventHandler(close_MouseLeave);
            this.save.MouseMove += ButtonEvent.button_move;
            this.cancel.MouseMove += ButtonEvent.button_move;
            this.save.MouseLeave += ButtonEvent.button_save_leave;
            this.cancel.MouseLeave += ButtonEvent.button_cancle_delete_leave;
        }

        private void save_Click(object sender, EventArgs e)
        {
            // The text box content is sent unchecked, so an empty name is passed along too.
            TransController.Instance().ModifyNickName(this.deviceName.Text);
            Transparent.Instance().ShowRotation(this);
        }
        
        private void cancel_Click(object sender, EventArgs e)
        {
            // Same two steps as close_Click, so either way out leaves the main window's waiting
            // panel closed before the form goes.
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            this.Close();
        }

        private void ModifyDeviceName_Load(object sender, EventArgs e)
        {

        }

        void save_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A PictureBox shows no text of its own, so the caption is drawn on every repaint at a
            // fixed offset of 35,6 inside the 104x31 button.
            g.DrawString(Properties.Resources.SaveText, new Font("微软雅黑", 11, FontStyle.Regular), new SolidBrush(Color.Black), new PointF(35, 6));
        }

        void cancel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawString(Properties.Resources.CancelText, new Font("微软雅黑", 11, FontStyle.Regular), new SolidBrush(Color.Black), new PointF(35, 6));
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // WM_LBUTTONDOWN never reaches the base handler, so the form gets no normal click
                // from it; every other message takes the default path.
                case 0x0201:
                    {
                        // 模拟在标题栏按下鼠标，使无边框窗体可以拖动
                        ConstUtil.PostMessage(this.Handle, 0xA1, 2, m.LParam);
                        break;
                    }
                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }
        private void close_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            this.Close();
        }
        private void close_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover swaps in the highlight color and the small hover image; close_MouseLeave
            // restores the transparent background and the plain image.
            this.close.BackColor = FormConstUtil.closeMouseMoveColor;
            this.close.Image = Properties.Resources.close_move_small;
        }

        private void close_MouseLeave(object sender, EventArgs e)
        {
            this.close.BackColor = System.Drawing.Color.Transparent;
            this.close.Image = Properties.Resources.close;
        }
    }
}
