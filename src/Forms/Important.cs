/*
 * Borderless dialog for entering a security-information item: a name, an info text, an icon picked
 * from picList, and favourite and second-verification toggles. On save it validates the two text
 * fields and builds a flag and URL. It then modifies the selected item or writes a new one through
 * TransController and shows a rotation overlay. It shares state with the MainFunction singleton,
 * which supplies edit mode and the selected index and receives modifyUrl, imgIndex and isCircle.
 * The form can be dragged from any point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Controller;
using NoPass.Events;
using NoPass.Factory;
using NoPass.Properties;
using NoPass.Utils;

namespace NoPass.Forms
{
    public class Important : Form
    {
        static Important instance = null;
        private Important()
        {
            InitializeComponent();
            this.save.Paint += this.save_Paint;
            this.cancel.Paint += this.cancel_Paint;
            this.picList.Click += this.picList_Click;

            // Each non-empty line of the resource text is parsed as JSON into a PicName; the list
            // keeps line order, which picList_Click relies on when it counts imgIndex.
            this.security = Resources.security.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

            PicName pic;
            foreach (string str in security)
            {
                pic = NoPass.Utils.JsonConvert<NoPass.Utils.PicName>.JsonToObject(str);
                picName.Add(pic);
            }

            this.close.MouseMove += this.close_MouseMove;
            this.close.MouseLeave += this.close_MouseLeave;

			// Hover visuals for the two painted buttons come from the shared ButtonEvent handlers.
			this.save.MouseMove += new MouseEventHandler(ButtonEvent.button_move); // move
			this.cancel.MouseMove += new MouseEventHandler(ButtonEvent.button_move); // move
			this.save.MouseLeave += new EventHandler(ButtonEvent.button_save_leave);
			this.cancel.MouseLeave += new EventHandler(ButtonEvent.button_cancle_delete_leave);
        }

        /// <summary>
        /// Builds a fresh form when none exists or the previous one is disposed, so a closed dialog
        /// is rebuilt on the next call.
        /// </summary>
        public static Important Instance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new Important();
            }

            return instance;
        }

        //部分字段
        private String[] security;
        private List<PicName> picName = new List<PicName>();
        /// <summary>
        /// Stays empty until an icon is clicked, and is passed to makeUrl as is.
        /// </summary>
        public String securityPicName = "";
        public String selectItemName = "";

        public bool isSelectFavorites = false;
        /// <summary>
        /// isFavorites and isAuth are the 0/1 values passed to MakeFlag; isSelectFavorites and
        /// isCheck track the same toggles as booleans.
        /// </summary>
        public byte isFavorites = 0;
        public bool isCheck = false;
        public byte isAuth = 0;
        /// <summary>
        /// Number of pictures moveToRight has added, kept between 0 and 12 by the arrow handlers.
        /// </summary>
        private int i = 0;

        private System.ComponentModel.IContainer components = null;
        public PictureBox verifySwitch;
        public TextBox appnameText;
        private Label applicationname;
        public PictureBox addFavorites;
        private Label favorites;
        private Label verifyAgain;
        public RichTextBox infoText;
        private Label info;
        private Label folder;
        private Label label1;
        private PictureBox close;
        public FlowLayoutPanel picList;
        private PictureBox cancel;
        private PictureBox save;
        private ImageList imageList1;
        private Label wifi_pic;
        private Label net_pic;
        private Label note_pic;
        private Label bank_pic;
        private GroupBox groupBox2;
        private GroupBox groupBox5;

        private void ImportantInfo_Load(object sender, EventArgs e)
        {
        }

        private void addFavorites_Click(object sender, EventArgs e)
        {
            if (isSelectFavorites)
            {
                this.isFavorites = 0;
                this.addFavorites.Image = Resources.nofav;
                this.isSelectFavorites = false;
            }
            else
            {
                this.isFavorites = 1;
                this.addFavorites.Image = Resources.fav;
                this.isSelectFavorites = true;
            }
        }

        /// <summary>
        /// The name is checked before the info; an empty field shows a two-second warning and
        /// nothing is sent.
        /// </summary>
        private void save_Click(object sender, EventArgs e)
        {
            if(this.appnameText.Text.Length == 0)
            {
                WarningWindow.Instance().ShowWarning("名称不能为空", 0, this, 2000);
                return;
            }

            if (this.infoText.Text.Length == 0)
            {
                WarningWindow.Instance().ShowWarning("信息不能为空", 0, this, 2000);
                return;
            }
            string flag = Util.MakeFlag(2, isFavorites, isAuth);

            // Edit mode: the URL is built with the selected item index; a new item uses index 0
            // instead.
            if (MainFunction.Instance().isEdit == true)
            {
                MainFunction.Instance().modifyUrl = TransPacketFactory.Instance().makeUrl(flag, MainFunction.Instance().selectItemIndex, this.securityPicName, this.appnameText.Text, "Important", "", "", "", 3);
                // Any info other than the eight-dot string is sent as the new value; the eight-dot
                // string itself is never sent.
                if (this.infoText.Text != "●●●●●●●●")
                {
                    TransController.Instance().ModifyPass(MainFunction.Instance().selectItemIndex, MainFunction.Instance().modifyUrl, "", this.infoText.Text);
                }
                else
                {
                    // Records which item is being modified and requests the stored entry. When
                    // MainFunction.isAuth is 1, it shows a 20-second fingerprint prompt and
                    // returns before the rotation overlay.
                    MainFunction.Instance().modifyItemIndex = MainFunction.Instance().selectItemIndex;
                    TransController.Instance().ReadPass(MainFunction.Instance().selectItemIndex, 0);
                    if (MainFunction.Instance().isAuth == 1)
                    {
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            else
            {
                string writeUrl = TransPacketFactory.Instance().makeUrl(flag, 0, this.securityPicName, this.appnameText.Text, "Important", "", "", "", 3);
                // A duplicate is detected by the built URL, so the name, icon and flag together
                // decide whether an entry already exists.
                if (Util.isDataExist(writeUrl))
                {
                    WarningWindow.Instance().ShowWarning("数据已存在", 0, this, 2000);
                    return;
                }

                TransController.Instance().WritePass(this.applicationname.Text, writeUrl, "", this.infoText.Text);
            }
            // Reached after a write, a modify, or a read that needs no fingerprint.
            MainFunction.Instance().isCircle = true;
            Transparent.Instance().ShowRotation(this);
        }

        private void verifySwitch_Click(object sender, EventArgs e)
        {
            // Set on every click, whichever way the switch goes.
            MainFunction.Instance().isTwoVerify = true;
            if (isCheck == true)
            {
                this.isAuth = 0;
                this.verifySwitch.Image = Resources.check_box_off;
                this.isCheck = false;
            }
            else
            {
                this.isAuth = 1;
                this.verifySwitch.Image = Resources.check_box_on;
                this.isCheck = true;
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            this.Close();
        }

        private void close_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            // Unlike cancel, closing restores selectListIndex from the search selection when
            // search results exist.
            if (MainFunction.Instance().searchItem.Count != 0)
            {
                MainFunction.Instance().selectListIndex = MainFunction.Instance().selectSearchIndex;
            }
            this.Close();
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // A left-button press is turned into a title-bar press (WM_NCLBUTTONDOWN with
                // HTCAPTION), so dragging anywhere moves the borderless form; the press is not
                // passed to base.
                case 0x0201:
                    ConstUtil.PostMessage(this.Handle, 0x00A1, 2, m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void save_Paint(object sender, PaintEventArgs e)
        {
            //创建Graphics,利用Graphics的方法DrawString绘制一个字符串
            Graphics g = e.Graphics;
            g.DrawString(Resources.SaveText, new System.Drawing.Font("微软雅黑", 11, FontStyle.Regular),
                new System.Drawing.SolidBrush(Color.Black), 35, 6);
        }

        private void cancel_Paint(object sender, PaintEventArgs e)
        {
            //创建Graphics,利用Graphics的方法DrawString绘制一个字符串
            Graphics g = e.Graphics;
            g.DrawString(Resources.CancelText, new System.Drawing.Font("微软雅黑", 11, FontStyle.Regular),
                new System.Drawing.SolidBrush(Color.Black), 35, 6);
        }

        private void rightMove_Click(object sender, EventArgs e)
        {
            if (this.i < 12)
            {
                this.moveToRight();
            }
        }

        private void leftMove_Click(object sender, EventArgs e)
        {
            if (this.i > 0)
            {
                this.moveToLeft();
            }
        }

        /// <summary>
        /// Takes the image at i + 8 and puts it at child index 0, so the newest picture leads the
        /// panel. With i = 0 it uses image 8 and then sets i to 1.
        /// </summary>
        private void moveToRight()
        {
            PictureBox pb = new PictureBox();
            pb.Image = imageList1.Images[i + 8];
            pb.Location = new System.Drawing.Point(215, 3);
            pb.Name = "pictureBox3";
            pb.Size = new System.Drawing.Size(32, 32);
            pb.SizeMode = PictureBoxSizeMode.AutoSize;
            pb.TabIndex = 2;
            pb.TabStop = false;
            this.picList.Controls.Add(pb);
            this.picList.Controls.SetChildIndex(pb, 0);
            this.i += 1;
        }

        /// <summary>
        /// Removes child 0, which is the picture the latest moveToRight inserted.
        /// </summary>
        private void moveToLeft()
        {
            this.i -= 1;
            this.picList.Controls.RemoveAt(0);
        }

        /// <summary>
        /// Also handles clicks on the panel itself; then no child equals sender, every icon turns
        /// white and selectItemName keeps its old value.
        /// </summary>
        private void picList_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().imgIndex = 0;
            foreach (Control item in this.picList.Controls)
            {
                if (sender.Equals(item))
                {
                    this.selectItemName = item.Text ;
                    item.BackColor = Color.FromArgb(55, 87, 152);
                }
                else
                {
                    item.BackColor = Color.White;
                }
            }
            // imgIndex ends as the number of entries before the match. A match on the third line
            // gives 2; with no match it equals picName.Count and securityPicName is unchanged.
            foreach (PicName str in picName)
            {
                if (this.selectItemName == str.showName)
                {
                    this.securityPicName = str.picName;
                    break;
                }
                MainFunction.Instance().imgIndex += 1;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Separator runs 30 pixels in from each edge of the 574-wide client area.
            e.Graphics.DrawLine(new Pen(new SolidBrush(FormConstUtil.gray)), new Point(30, 340), new Point(574 - 30, 340));
            base.OnPaint(e);
        }

        private void close_MouseMove(object sender, MouseEventArgs e)
        {
            this.close.BackColor = FormConstUtil.closeMouseMoveColor;
            close.Image = Resources.close_move_small;
        }

        private void close_MouseLeave(object sender, EventArgs e)
        {
            this.close.BackColor = System.Drawing.Color.Transparent;
            close.Image = Resources.close;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog as top-most, not shown in the taskbar, and centred on its parent.
        /// Each of the four icon labels is wired to picList_Click. Their Text must equal a showName
        /// in the security resource for the icon lookup to succeed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.verifySwitch = new PictureBox();
            this.appnameText = new TextBox();
            this.applicationname = new Label();
            this.addFavorites = new PictureBox();
            this.favorites = new Label();
            this.verifyAgain = new Label();
            this.infoText = new RichTextBox();
            this.info = new Label();
            this.folder = new Label();
            this.label1 = new Label();
            this.close = new PictureBox();
            this.picList = new FlowLayoutPanel();
            this.wifi_pic = new Label();
            this.net_pic = new Label();
            this.note_pic = new Label();
            this.bank_pic = new Label();
            this.cancel = new PictureBox();
            this.save = new PictureBox();
            this.imageList1 = new ImageList(this.components);
            this.groupBox2 = new GroupBox();
            this.groupBox5 = new GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.verifySwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addFavorites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.close)).BeginInit();
            this.picList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.save)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // verifySwitch
            // 
            this.verifySwitch.Image = Resources.check_box_off;
            this.verifySwitch.Location = new Point(69, 282);
            this.verifySwitch.Name = "verifySwitch";
            this.verifySwitch.Size = new Size(54, 29);
            this.verifySwitch.SizeMode = PictureBoxSizeMode.AutoSize;
            this.verifySwitch.TabIndex = 44;
            this.verifySwitch.TabStop = false;
            this.verifySwitch.Click += new EventHandler(this.verifySwitch_Click);
            // 
            // appnameText
            // 
            this.appnameText.BorderStyle = BorderStyle.None;
            this.appnameText.Location = new Point(4, 11);
            this.appnameText.Name = "appnameText";
            this.appnameText.Size = new Size(185, 14);
            this.appnameText.TabIndex = 43;
            // 
            // applicationname
            // 
            this.applicationname.AutoSize = true;
            this.applicationname.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.applicationname.Location = new Point(30, 70);
            this.applicationname.Name = "applicationname";
            this.applicationname.Size = new Size(44, 17);
            this.applicationname.TabIndex = 42;
            this.applicationname.Text = "名称：";
            // 
            // addFavorites
            // 
            this.addFavorites.Image = Resources.nofav;
            this.addFavorites.Location = new Point(246, 285);
            this.addFavorites.Name = "addFavorites";
            this.addFavorites.Size = new Size(24, 24);
            this.addFavorites.SizeMode = PictureBoxSizeMode.AutoSize;
            this.addFavorites.TabIndex = 39;
            this.addFavorites.TabStop = false;
            this.addFavorites.Click += new EventHandler(this.addFavorites_Click);
            // 
            // favorites
            // 
            this.favorites.AutoSize = true;
            this.favorites.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.favorites.Location = new Point(287, 289);
            this.favorites.Name = "favorites";
            this.favorites.Size = new Size(44, 17);
            this.favorites.TabIndex = 38;
            this.favorites.Text = "收藏夹";
            // 
            // verifyAgain
            // 
            this.verifyAgain.AutoSize = true;
            this.verifyAgain.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.verifyAgain.Location = new Point(132, 289);
            this.verifyAgain.Name = "verifyAgain";
            this.verifyAgain.Size = new Size(56, 17);
            this.verifyAgain.TabIndex = 37;
            this.verifyAgain.Text = "二次验证";
            // 
            // infoText
            // 
            this.infoText.BorderStyle = BorderStyle.None;
            this.infoText.Location = new Point(4, 11);
            this.infoText.Name = "infoText";
            this.infoText.Size = new Size(466, 50);
            this.infoText.TabIndex = 36;
            this.infoText.Text = "";
            // 
            // info
            // 
            this.info.AutoSize = true;
            this.info.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.info.Location = new Point(30, 194);
            this.info.Name = "info";
            this.info.Size = new Size(44, 17);
            this.info.TabIndex = 35;
            this.info.Text = "信息：";
            // 
            // folder
            // 
            this.folder.AutoSize = true;
            this.folder.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.folder.Location = new Point(30, 113);
            this.folder.Name = "folder";
            this.folder.Size = new Size(44, 17);
            this.folder.TabIndex = 46;
            this.folder.Text = "图标：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = Color.FromArgb(55, 87, 152);
            this.label1.Location = new Point(30, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(74, 21);
            this.label1.TabIndex = 47;
            this.label1.Text = "安全信息";
            // 
            // close
            // 
            this.close.Image = Resources.close;
            this.close.Location = new Point(544, 11);
            this.close.Name = "close";
            this.close.Size = new Size(19, 19);
            this.close.SizeMode = PictureBoxSizeMode.CenterImage;
            this.close.TabIndex = 48;
            this.close.TabStop = false;
            this.close.Click += new EventHandler(this.close_Click);
            // 
            // picList
            // 
            this.picList.Controls.Add(this.wifi_pic);
            this.picList.Controls.Add(this.net_pic);
            this.picList.Controls.Add(this.note_pic);
            this.picList.Controls.Add(this.bank_pic);
            this.picList.Location = new Point(77, 116);
            this.picList.Name = "picList";
            this.picList.Size = new Size(357, 53);
            this.picList.TabIndex = 49;
            // 
            // wifi_pic
            // 
            this.wifi_pic.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.wifi_pic.Image = Resources.security_info_wifi;
            this.wifi_pic.ImageAlign = ContentAlignment.TopCenter;
            this.wifi_pic.Location = new Point(3, 1);
            this.wifi_pic.Margin = new Padding(3, 1, 3, 1);
            this.wifi_pic.Name = "wifi_pic";
            this.wifi_pic.Size = new Size(78, 49);
            this.wifi_pic.TabIndex = 4;
            this.wifi_pic.Text = "家庭wifi密码";
            this.wifi_pic.TextAlign = ContentAlignment.BottomCenter;
            this.wifi_pic.Click += new EventHandler(this.picList_Click);
            // 
            // net_pic
            // 
            this.net_pic.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.net_pic.Image = Resources.security_info_net;
            this.net_pic.ImageAlign = ContentAlignment.TopCenter;
            this.net_pic.Location = new Point(87, 1);
            this.net_pic.Margin = new Padding(3, 1, 3, 0);
            this.net_pic.Name = "net_pic";
            this.net_pic.Size = new Size(83, 49);
            this.net_pic.TabIndex = 5;
            this.net_pic.Text = "公司网络账号";
            this.net_pic.TextAlign = ContentAlignment.BottomCenter;
            this.net_pic.Click += new EventHandler(this.picList_Click);
            // 
            // note_pic
            // 
            this.note_pic.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.note_pic.Image = Resources.security_info_note;
            this.note_pic.ImageAlign = ContentAlignment.TopCenter;
            this.note_pic.Location = new Point(176, 1);
            this.note_pic.Margin = new Padding(3, 1, 3, 0);
            this.note_pic.Name = "note_pic";
            this.note_pic.Size = new Size(83, 49);
            this.note_pic.TabIndex = 6;
            this.note_pic.Text = "笔记";
            this.note_pic.TextAlign = ContentAlignment.BottomCenter;
            this.note_pic.Click += new EventHandler(this.picList_Click);
            // 
            // bank_pic
            // 
            this.bank_pic.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.bank_pic.Image = Resources.security_info_bank;
            this.bank_pic.ImageAlign = ContentAlignment.TopCenter;
            this.bank_pic.Location = new Point(265, 1);
            this.bank_pic.Margin = new Padding(3, 1, 3, 0);
            this.bank_pic.Name = "bank_pic";
            this.bank_pic.Size = new Size(83, 49);
            this.bank_pic.TabIndex = 7;
            this.bank_pic.Text = "银行卡信息";
            this.bank_pic.TextAlign = ContentAlignment.BottomCenter;
            this.bank_pic.Click += new EventHandler(this.picList_Click);
            // 
            // cancel
            // 
            this.cancel.BackColor = Color.Gainsboro;
            this.cancel.Location = new Point(301, 363);
            this.cancel.Name = "cancel";
            this.cancel.Size = new Size(107, 31);
            this.cancel.SizeMode = PictureBoxSizeMode.AutoSize;
            this.cancel.TabIndex = 54;
            this.cancel.TabStop = false;
            this.cancel.Click += new EventHandler(this.cancel_Click);
            // 
            // save
            // 
            this.save.BackColor = Color.FromArgb(52, 87, 152);
            this.save.Location = new Point(166, 363);
            this.save.Name = "save";
            this.save.Size = new Size(107, 31);
            this.save.SizeMode = PictureBoxSizeMode.AutoSize;
            this.save.TabIndex = 53;
            this.save.TabStop = false;
            this.save.Click += new EventHandler(this.save_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImageLayout = ImageLayout.None;
            this.groupBox2.Controls.Add(this.appnameText);
            this.groupBox2.Location = new Point(78, 62);
            this.groupBox2.Margin = new Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(0);
            this.groupBox2.Size = new Size(193, 30);
            this.groupBox2.TabIndex = 62;
            this.groupBox2.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.BackgroundImageLayout = ImageLayout.None;
            this.groupBox5.Controls.Add(this.infoText);
            this.groupBox5.Location = new Point(78, 189);
            this.groupBox5.Margin = new Padding(0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new Padding(0);
            this.groupBox5.Size = new Size(474, 66);
            this.groupBox5.TabIndex = 65;
            this.groupBox5.TabStop = false;
            // 
            // Important
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(574, 425);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.save);
            this.Controls.Add(this.picList);
            this.Controls.Add(this.close);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.folder);
            this.Controls.Add(this.verifySwitch);
            this.Controls.Add(this.applicationname);
            this.Controls.Add(this.addFavorites);
            this.Controls.Add(this.favorites);
            this.Controls.Add(this.verifyAgain);
            this.Controls.Add(this.info);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Important";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "安全信息";
            this.TopMost = true;
            this.Load += new EventHandler(this.ImportantInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.verifySwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addFavorites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.close)).EndInit();
            this.picList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.save)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
