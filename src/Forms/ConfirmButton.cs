using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Properties;
using NoPass.Utils;

namespace NoPass.Forms
{
    /// <summary>
    /// The modal prompt shown while the device waits for its button to be pressed to accept the
    /// connection; the main window and the lock screen close it when the link comes up.
    /// </summary>
    public class ConfirmButton : Form
    {
        private static ConfirmButton instance;
        public static ConfirmButton Instance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new ConfirmButton();
            return instance;
        }

        private ConfirmButton()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 130);
            BackColor = Color.White;
            Label text = new Label();
            text.SetBounds(10, 20, 300, 50);
            text.Font = new Font("微软雅黑", 11f);
            text.ForeColor = FormConstUtil.inBlue;
            text.TextAlign = ContentAlignment.MiddleCenter;
            text.Text = "请按一下设备上的按键确认连接";
            Button cancel = new Button();
            cancel.SetBounds(115, 82, 90, 30);
            cancel.Text = Resources.Cancel;
            cancel.BackColor = FormConstUtil.gray;
            cancel.ForeColor = Color.White;
            cancel.FlatStyle = FlatStyle.Flat;
            cancel.Click += delegate { Close(); };
            Controls.Add(text);
            Controls.Add(cancel);
        }

        protected override void Dispose(bool disposing)
        {
            // Mono: a dialog disposed inside its own loop never leaves that loop (its owner stays
            // disabled); it is closed instead, and Instance() builds a new one.
            if (disposing && Modal) { Close(); if (instance == this) instance = null; return; }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
        }
    }
}
