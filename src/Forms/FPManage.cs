using NoPass.Controller;
using NoPass.Events;
using NoPass.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Forms
{
    /// <summary>
    /// Renames or deletes the fingerprint picked in the main window's fingerprint menu
    /// (MainFunction.fpIndex / fpName); the results arrive at MainFunction, which closes this form.
    /// </summary>
    public class FPManage : Form
    {
        private static FPManage instance;
        public static FPManage Instance()
        {
            if (instance == null)
                instance = new FPManage();
            return instance;
        }
        public TextBox FPName;
        private PictureBox save, delete, close;

        private FPManage()
        {
            Font font = new Font("微软雅黑", 9F);
            this.BackColor = Color.White;
            this.ClientSize = new Size(300, 187);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            Label title = new Label { AutoSize = true, Text = "指纹管理", Location = new Point(30, 30), Font = new Font("微软雅黑", 12F), ForeColor = Color.FromArgb(55, 87, 152) };
            Label label = new Label { AutoSize = true, Text = "指纹名称：", Location = new Point(30, 71), Font = font };
            GroupBox box = new GroupBox { Location = new Point(100, 62), Size = new Size(153, 30) };
            FPName = new TextBox { BorderStyle = BorderStyle.None, Location = new Point(4, 9), Size = new Size(145, 14) };
            box.Controls.Add(FPName);
            close = new PictureBox { Image = Properties.Resources.close, Location = new Point(270, 11), Size = new Size(19, 19), SizeMode = PictureBoxSizeMode.CenterImage };
            save = MakeButton(Properties.Resources.SaveText, new Point(31, 125), FormConstUtil.inBlue, ButtonEvent.button_save_leave);
            delete = MakeButton(Properties.Resources.Delete, new Point(161, 125), Color.LightGray, ButtonEvent.button_cancle_delete_leave);
            this.Controls.AddRange(new Control[] { title, label, box, close, save, delete });
            save.Click += (s, e) => Send(true);
            delete.Click += (s, e) => Send(false);
            close.Click += (s, e) => { MainFunction.Instance().glassBack.CloseWaitingPanel(); this.Close(); };
            this.Shown += (s, e) => { FPName.Text = MainFunction.Instance().fpName; FPName.Focus(); };
        }

        private PictureBox MakeButton(string text, Point at, Color back, EventHandler leave)
        {
            PictureBox b = new PictureBox { Location = at, Size = new Size(104, 31), BackColor = back };
            b.Paint += (s, e) => e.Graphics.DrawString(text, new Font("微软雅黑", 11), Brushes.Black, new PointF(35, 6));
            b.MouseMove += ButtonEvent.button_move;
            b.MouseLeave += leave;
            return b;
        }

        private void Send(bool rename)
        {
            byte index = MainFunction.Instance().fpIndex;
            if (rename)
                TransController.Instance().SetFPModuleName(index, FPName.Text);
            else
                TransController.Instance().DeleteFP(index);
            Transparent.Instance().ShowRotation(this);
        }
    }
}
