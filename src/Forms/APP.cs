using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Factory;
using NoPass.Utils;

namespace NoPass.Forms
{
    /// <summary>
    /// Add or edit an app account. The icon is picked from the app pictures of a category
    /// (comboBox1; appImg keys "category_name.png"), eight at a time in picList, scrolled with
    /// leftMove/rightMove: i is the position after the last icon shown. Picking an icon sets
    /// picName, showPic and the app's name (appName, in the order of the category's pictures).
    /// The record has no folder and no URL (T 3).
    /// </summary>
    public class APP : EntryForm
    {
        private static APP instance;
        public static APP Instance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new APP();
            return instance;
        }

        private static readonly string[] kinds = { "efficiency", "entertainment", "food", "game", "health", "live", "shopping", "social", "sport", "travel" };
        private static readonly string[] names =
        {
            "网易邮箱,360云盘,12306,百度网盘,斗米,快视频,腾讯云,WPS,印象笔记,有道词典,有道云笔记",
            "百度视频,哔哩哔哩,唱吧,斗鱼,爱奇艺,全民K歌,乐视视频,芒果TV,搜狐视频,腾讯视频,土豆,小咖秀,迅雷,优酷",
            "百度外卖,豆果美食,饿了么,烘焙帮,肯德基,麦当劳,美食菜谱,美食杰,美团外卖,必胜客,星巴克,下厨房",
            "部落冲突,穿越火线,欢乐斗地主,别踩白块儿,球球大作战,王者荣耀,蜀山战纪,神武,开心消消乐",
            "平安好医生,微医,寻医问药",
            "58同城,安居客,大众点评,赶集网,美团,百度糯米,汽车之家,优信二手车",
            "1688,亚马逊,达令,返利,国美,京东,聚美优品,蘑菇街,苏宁易购,淘宝,天猫,唯品会,闲鱼,小红书,有货,折800",
            "百度贴吧,豆瓣,Facebook,花椒直播,陌陌,啪啪,QQ,QQ空间,Same,探探,微信,微博,YY,知乎",
            "薄荷,动动,咕咚,Keep,Nike+,悦跑圈",
            "Airbnb,Booking,滴滴出行,艺龙,航旅纵横,驴妈妈,马蜂窝,去哪儿,铁路12306,同程旅游,途家,途牛,Uber,携程",
        };

        public ImageList selectImgList = new ImageList();
        public ComboBox comboBox1;
        public PictureBox showPic;
        public int i;
        public string[] appName;
        public string[] efficiencyName = names[0].Split(',');
        public PictureBox leftMove;
        public PictureBox rightMove;
        public Panel picList;
        public PictureBox pictureBox1;
        public PictureBox pictureBox2;
        public PictureBox pictureBox3;
        public PictureBox pictureBox4;
        public PictureBox pictureBox5;
        public PictureBox pictureBox6;
        public PictureBox pictureBox7;
        public PictureBox pictureBox8;
        private PictureBox[] boxes;

        private APP() : base("APP信息", 1)
        {
            showPic = new PictureBox { Location = new Point(30, 62), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
            comboBox1 = new ComboBox { Location = new Point(90, 62), Size = new Size(90, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox1.Items.AddRange(new object[] { "效率", "娱乐", "美食", "游戏", "健康", "生活", "购物", "社交", "运动", "出行" });
            comboBox1.SelectionChangeCommitted += comboBox1_SelectedIndexChanged;
            leftMove = Arrow("<", 190, leftMove_Click);
            picList = new Panel { Location = new Point(212, 60), Size = new Size(304, 40) };
            rightMove = Arrow(">", 518, rightMove_Click);
            boxes = new PictureBox[8];
            for (int k = 0; k < 8; k++)
            {
                boxes[k] = new PictureBox { Location = new Point(k * 38 + 3, 3), Size = new Size(34, 34), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand, BorderStyle = BorderStyle.FixedSingle };
                boxes[k].Click += icon_Click;
                picList.Controls.Add(boxes[k]);
            }
            pictureBox1 = boxes[0]; pictureBox2 = boxes[1]; pictureBox3 = boxes[2]; pictureBox4 = boxes[3];
            pictureBox5 = boxes[4]; pictureBox6 = boxes[5]; pictureBox7 = boxes[6]; pictureBox8 = boxes[7];
            Controls.AddRange(new Control[] { showPic, comboBox1, picList });
            appnameText = AddField("名称：", 30, 120, 190);
            usernameText = AddField("账号：", 300, 120, 190);
            passwordText = AddField("密码：", 30, 160, 190);
            passwordText.UseSystemPasswordChar = true;
            infoText = AddField("信息：", 30, 200, 450, 66);
            appName = efficiencyName;
        }

        private PictureBox Arrow(string text, int x, EventHandler click)
        {
            PictureBox p = new PictureBox { Location = new Point(x, 68), Size = new Size(18, 24), Cursor = Cursors.Hand };
            p.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, text, Font, p.ClientRectangle, Color.Gray);
            p.Click += click;
            Controls.Add(p);
            return p;
        }

        /// <summary>Fills selectImgList and appName with the chosen category and shows its first eight icons.</summary>
        public void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int c = Math.Max(0, comboBox1.Items.IndexOf(comboBox1.Text));
            ImageList all = MainFunction.Instance().appImg;
            selectImgList.Images.Clear();
            int n = 0;
            foreach (string key in all.Images.Keys)
            {
                if (key.StartsWith(kinds[c] + "_"))
                {
                    selectImgList.Images.Add(all.Images[key]);
                    selectImgList.Images.SetKeyName(n++, key);
                }
            }
            appName = names[c].Split(',');
            i = 8;
            ShowIcons();
        }

        private void ShowIcons()
        {
            for (int k = 0; k < 8; k++)
            {
                int n = i - 8 + k;
                boxes[k].Image = n < selectImgList.Images.Count ? selectImgList.Images[n] : null;
            }
        }

        private void leftMove_Click(object sender, EventArgs e)
        {
            if (i > 8)
            {
                i--;
                ShowIcons();
            }
        }

        private void rightMove_Click(object sender, EventArgs e)
        {
            if (i < selectImgList.Images.Count)
            {
                i++;
                ShowIcons();
            }
        }

        private void icon_Click(object sender, EventArgs e)
        {
            int n = i - 8 + Array.IndexOf(boxes, sender);
            if (n >= selectImgList.Images.Count)
                return;
            string key = selectImgList.Images.Keys[n];
            picName = key.Substring(0, key.Length - ".png".Length);
            showPic.Image = selectImgList.Images[n];
            if (n < appName.Length)
                appnameText.Text = appName[n];
            foreach (PictureBox b in boxes)
                b.BackColor = b == sender ? FormConstUtil.listSelectColor : Color.White;
        }

        protected override string Record(string flag, byte index)
        {
            return TransPacketFactory.Instance().makeUrl(flag, index, picName, appnameText.Text, "", "", usernameText.Text, infoText.Text, 3);
        }
    }
}
