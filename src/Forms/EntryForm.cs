using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Controller;
using NoPass.Properties;
using NoPass.Utils;

namespace NoPass.Forms
{
    /// <summary>
    /// What the website (WEB) and app (APP) add/edit dialogs share, laid out like Important: a
    /// title, labelled text boxes, the verify-again and favourite switches, save, cancel and
    /// close. Save builds the record with Record(flag, index) and, as Important does, writes it
    /// (WritePass, refused when it already exists) or, while MainFunction edits, sends it for
    /// the selected entry (ModifyPass); MainFunction closes the dialog when the device has it.
    /// </summary>
    public abstract class EntryForm : Form
    {
        public TextBox appnameText;
        public TextBox usernameText;
        public TextBox infoText;
        public TextBox passwordText;
        public string picName;
        public byte isAuth;
        public bool isCheck;
        public byte isFavorites;
        public bool isSelectFavorites;
        public PictureBox verifySwitch;
        public PictureBox addFavorites;
        private readonly byte kind;

        protected EntryForm(string title, byte kind)
        {
            this.kind = kind;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            ClientSize = new Size(574, 425);
            Font = new Font("微软雅黑", 9F);
            Text = title;
            AddLabel(title, 30, 26).Font = new Font("微软雅黑", 12F);
            PictureBox close = new PictureBox { Image = Resources.close, Location = new Point(544, 11), Size = new Size(19, 19), SizeMode = PictureBoxSizeMode.CenterImage };
            close.Click += cancel_Click;
            Controls.Add(close);
            verifySwitch = Switch(Resources.check_box_off, 69, 282, "二次验证", verifySwitch_Click);
            addFavorites = Switch(Resources.nofav, 246, 285, "收藏夹", addFavorites_Click);
            AddButton(Resources.SaveText, 166, Color.FromArgb(52, 87, 152), Color.White, save_Click);
            AddButton(Resources.CancelText, 301, Color.Gainsboro, Color.Black, cancel_Click);
        }

        /// <summary>The record string of the entry (TransPacketFactory.makeUrl) for this flag and device index.</summary>
        protected abstract string Record(string flag, byte index);

        protected Label AddLabel(string text, int x, int y)
        {
            Label l = new Label { Text = text, AutoSize = true, Location = new Point(x, y), ForeColor = Color.FromArgb(55, 87, 152) };
            Controls.Add(l);
            return l;
        }

        protected TextBox AddField(string label, int x, int y, int width, int height = 23)
        {
            AddLabel(label, x, y + 3).ForeColor = Color.FromArgb(52, 52, 52);
            TextBox t = new TextBox { Location = new Point(x + 60, y), Size = new Size(width, height), Multiline = height > 23 };
            Controls.Add(t);
            return t;
        }

        private PictureBox Switch(Image image, int x, int y, string label, EventHandler click)
        {
            PictureBox p = new PictureBox { Image = image, Location = new Point(x, y), SizeMode = PictureBoxSizeMode.AutoSize };
            p.Click += click;
            Controls.Add(p);
            Label l = AddLabel(label, x + 60, y + 4);
            l.ForeColor = Color.FromArgb(52, 52, 52);
            l.Click += click;
            return p;
        }

        private void AddButton(string text, int x, Color back, Color fore, EventHandler click)
        {
            Button b = new Button { Text = text, Location = new Point(x, 363), Size = new Size(107, 31), BackColor = back, ForeColor = fore, FlatStyle = FlatStyle.Flat };
            b.FlatAppearance.BorderSize = 0;
            b.Click += click;
            Controls.Add(b);
        }

        private void verifySwitch_Click(object sender, EventArgs e)
        {
            isCheck = !isCheck;
            isAuth = (byte)(isCheck ? 1 : 0);
            verifySwitch.Image = isCheck ? Resources.check_box_on : Resources.check_box_off;
        }

        private void addFavorites_Click(object sender, EventArgs e)
        {
            isSelectFavorites = !isSelectFavorites;
            isFavorites = (byte)(isSelectFavorites ? 1 : 0);
            addFavorites.Image = isSelectFavorites ? Resources.fav : Resources.nofav;
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (appnameText.Text.Length == 0)
            {
                WarningWindow.Instance().ShowWarning("名称不能为空", 0, this, 2000);
                return;
            }
            if (passwordText.Text.Length == 0)
            {
                WarningWindow.Instance().ShowWarning("密码不能为空", 0, this, 2000);
                return;
            }
            MainFunction mf = MainFunction.Instance();
            string flag = Util.MakeFlag(kind, isFavorites, isAuth);
            if (mf.isEdit)
            {
                mf.modifyUrl = Record(flag, mf.selectItemIndex);
                TransController.Instance().ModifyPass(mf.selectItemIndex, mf.modifyUrl, "", passwordText.Text);
            }
            else
            {
                // A new entry carries index 0; the device gives it its own.
                string writeUrl = Record(flag, 0);
                if (Util.isDataExist(writeUrl))
                {
                    WarningWindow.Instance().ShowWarning("数据已存在", 0, this, 2000);
                    return;
                }
                TransController.Instance().WritePass(appnameText.Text, writeUrl, usernameText.Text, passwordText.Text);
            }
            mf.isCircle = true;
            Transparent.Instance().ShowRotation(this);
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(FormConstUtil.gray), 30, 340, ClientSize.Width - 30, 340);
            e.Graphics.DrawRectangle(new Pen(FormConstUtil.inBlue), 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            base.OnPaint(e);
        }
    }
}
