/*
 * A borderless, single-instance dialog for picking a site template. Choosing a category in
 * folderType rebuilds the shared classified image list from the main form's web images and fills
 * sitebShow with that category's WebItem list. Double-clicking a row then copies the chosen item's
 * name, URL, picture name and category/module numbers into the WEB singleton, shows WEB modally,
 * and closes this dialog once WEB returns. Left-button presses on the form's own surface are
 * turned into caption drags, so the window can be moved without a title bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Utils;
using NoPass.CustomView;
using NoPass.Properties;

namespace NoPass.Forms
{
    public partial class AddFromModule : Form
    {
        /// <summary>
        /// The single shared instance handed out by Instance(); it is created on first use and
        /// reused after that.
        /// </summary>
        private static AddFromModule instance = null;
        /// <summary>
        /// Zero-based position of the chosen template inside the current category's list,
        /// recomputed on every double-click.
        /// </summary>
        private int selectIndex = 0;
        #region 单例
        /// <summary>
        /// Creates the dialog on the first call and returns that same object on later calls, so its
        /// controls keep their state between uses.
        /// </summary>
        public static AddFromModule Instance()
        {
            if (instance == null)
            {
                instance = new AddFromModule();
            }
            return instance;
        }
        private AddFromModule()
        {
            InitializeComponent();
            // The close icon's hover handlers are wired here rather than in the designer, so they
            // are attached once, when the single instance is built.
            close.MouseMove += new MouseEventHandler(close_MouseMove);
            close.MouseLeave += new EventHandler(close_MouseLeave);
        }
        #endregion

        private void AddFromModule_Load(object sender, EventArgs e)
        {
            // Because the same instance can be loaded again, the column count check stops the two
            // columns being added a second time. The narrow first column holds only the icon, and
            // the wide second column shows the name subitem.
            if (sitebShow.Columns.Count == 0)
            {
                sitebShow.Columns.Add("应用名");
                sitebShow.Columns.Add("类型");
                sitebShow.Columns[0].Width = 45;
                sitebShow.Columns[1].Width = 435;
                sitebShow.Columns[0].TextAlign = HorizontalAlignment.Center;
                sitebShow.Columns[1].TextAlign = HorizontalAlignment.Left;
            }
            // Removes any tiles that AddItemToList built earlier.
            flowLayoutPanel1.Controls.Clear();

        }
        /// <summary>
        /// Builds one 222x44 tile, with the image on the left and the text label to its right, and
        /// appends it to flowLayoutPanel1. Double-clicks on the picture or the label are forwarded
        /// to the parent panel's handler, so the whole tile reacts as one item.
        /// </summary>
        private void AddItemToList(Image img, string text)
        {
            Panel panel = new Panel();
            PictureBox pictureBox = new PictureBox();
            Label label = new Label();
            panel.Location = new System.Drawing.Point(3, 3);
            panel.Name = "item";
            panel.Size = new Size(222, 44);
            panel.TabIndex = 0;
            panel.MouseDoubleClick += new MouseEventHandler(item_MouseDoubleClick);
            pictureBox.Location = new System.Drawing.Point(3, 0);
            pictureBox.Name = "itemPic";
            pictureBox.Size = new System.Drawing.Size(54, 41);
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            pictureBox.Image = img;
            pictureBox.BackColor = Color.Transparent;
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.MouseDoubleClick += new MouseEventHandler(itemPic_MouseDoubleClick);
            label.Location = new System.Drawing.Point(94, 11);
            label.Name = "itemText";
            label.Size = new Size(100, 23);
            label.TabIndex = 1;
            // The placeholder text is replaced two lines later by the caller's text.
            label.Text = "label1";
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = text;
            label.BackColor = Color.Transparent;
            label.MouseDoubleClick += new MouseEventHandler(itemPic_MouseDoubleClick);
           
            // Order matters: the picture becomes Controls[0] and the label Controls[1], and
            // item_MouseDoubleClick reads the name from Controls[1].
            panel.Controls.Add(pictureBox);
            panel.Controls.Add(label);
            flowLayoutPanel1.Controls.Add(panel);
        }
        /// <summary>
        /// Walks the tiles in order, counting every tile before the clicked one, so selectIndex
        /// ends up as the clicked tile's position; for example, a double-click on the third tile
        /// gives 2. The clicked tile is highlighted yellow and all other tiles are reset to the
        /// default colour. The WEB dialog is filled from the label text and the emails list entry
        /// at that position, shown modally, and this dialog is closed after WEB returns.
        /// </summary>
        private void item_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            selectIndex = 0;
            foreach (Control c in flowLayoutPanel1.Controls)
            {
                if (sender.Equals(c))
                {
                    c.BackColor = Color.Yellow;
                    WEB.Instance().appnameText.Text = c.Controls[1].Text;
                    WEB.Instance().urlText.Text = MainFunction.Instance().emails[selectIndex].url;
                    WEB.Instance().folderType.Text = folderType.Text;
                    WEB.Instance().ShowDialog(this);
                    Close();
                }
                else
                {
                    selectIndex++;
                    c.BackColor = SystemColors.Control;
                }
            }
        }
        private void itemPic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Forwards to the tile's panel, so a double-click on the icon or label counts as one
            // on the whole tile.
            item_MouseDoubleClick(((Control)sender).Parent, e);
        }

        private void item_MouseMove(object sender, MouseEventArgs e)
        {
            ((Panel)sender).BackColor = Color.Yellow;
        }

        private void item_MouseLeave(object sender, EventArgs e)
        {
            ((Panel)sender).BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Clears the shared classified image list, then copies in each main-form web image whose
        /// key contains the selected category's keyword. The keyword is mail, shopping, social,
        /// entertainment, forum or tools, in combo-box order. Each copied image is renamed with its
        /// original key, so deviceListAddItem can still find it by name. For example, keys
        /// a_mail.png, b_shop.png and c_mail.png under the email category give indexes 0 and 1,
        /// keyed a_mail.png and c_mail.png. The matching WebItem list is then loaded into
        /// sitebShow.
        /// </summary>
        private void folderType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = 0;
            MainFunction.Instance().webClassifyImg.Images.Clear();
            if (folderType.Text == "电子邮件")
            {
                foreach (string key in MainFunction.Instance().webImg.Images.Keys)
                {
                    if (key.Contains("mail"))
                    {
                        MainFunction.Instance().webClassifyImg.Images.Add(MainFunction.Instance().webImg.Images[key]);
                        // The counter i follows the position of each added image. SetKeyName needs
                        // that index, because Images.Add(Image) does not store a key.
                        MainFunction.Instance().webClassifyImg.Images.SetKeyName(i, key);
                        i++;
                    }
                }
                deviceListAddItem(MainFunction.Instance().webClassifyImg, MainFunction.Instance().emails);
            }
            else if (folderType.Text == "购物")
            {
                foreach (string key in MainFunction.Instance().webImg.Images.Keys)
                {
                    if (key.Contains("shopping"))
                    {
                        MainFunction.Instance().webClassifyImg.Images.Add(MainFunction.Instance().webImg.Images[key]);
                        MainFunction.Instance().webClassifyImg.Images.SetKeyName(i, key);
                        i++;
                    }
                }
                deviceListAddItem(MainFunction.Instance().webClassifyImg, MainFunction.Instance().shopping);
            }
            else if (folderType.Text == "社交")
            {
                foreach (string key in MainFunction.Instance().webImg.Images.Keys)
                {
                    if (key.Contains("social"))
                    {
                        MainFunction.Instance().webClassifyImg.Images.Add(MainFunction.Instance().webImg.Images[key]);
                        MainFunction.Instance().webClassifyImg.Images.SetKeyName(i, key);
                        i++;
                    }
                }
                deviceListAddItem(MainFunction.Instance().webClassifyImg, MainFunction.Instance().social);
            }
            else if (folderType.Text == "娱乐")
            {
                foreach (string key in MainFunction.Instance().webImg.Images.Keys)
                {
                    if (key.Contains("entertainment"))
                    {
                        MainFunction.Instance().webClassifyImg.Images.Add(MainFunction.Instance().webImg.Images[key]);
                        MainFunction.Instance().webClassifyImg.Images.SetKeyName(i, key);
                        i++;
                    }
                }
                deviceListAddItem(MainFunction.Instance().webClassifyImg, MainFunction.Instance().entertainment);
            }
            else if (folderType.Text == "论坛")
            {
                foreach (string key in MainFunction.Instance().webImg.Images.Keys)
                {
                    if (key.Contains("forum"))
                    {
                        MainFunction.Instance().webClassifyImg.Images.Add(MainFunction.Instance().webImg.Images[key]);
                        MainFunction.Instance().webClassifyImg.Images.SetKeyName(i, key);
                        i++;
                    }
                }
                deviceListAddItem(MainFunction.Instance().webClassifyImg, MainFunction.Instance().forum);
            }
            else if (folderType.Text == "工具")
            {
                foreach (string key in MainFunction.Instance().webImg.Images.Keys)
                {
                    if (key.Contains("tools"))
                    {
                        MainFunction.Instance().webClassifyImg.Images.Add(MainFunction.Instance().webImg.Images[key]);
                        MainFunction.Instance().webClassifyImg.Images.SetKeyName(i, key);
                        i++;
                    }
                }
                deviceListAddItem(MainFunction.Instance().webClassifyImg, MainFunction.Instance().tools);
            }
            
        }

        //加sitebShow
        public void deviceListAddItem(ImageList img, List<WebItem> webName)
        {
            sitebShow.Items.Clear();
            int i = 0;
            sitebShow.SmallImageList = img;
            foreach (WebItem web in webName)
            {
               
                ListViewItem item = new ListViewItem();
                // The icon is looked up by key, as picname plus ".png". If no image has that key,
                // IndexOfKey returns -1 and the row shows no icon.
                i = img.Images.IndexOfKey(web.picname + ".png");
                item.ImageIndex = i;
                item.SubItems.Add(web.name);
                sitebShow.BeginUpdate();
                sitebShow.Items.Add(item);
                //这行代码可以保证 sitebShow取得最新添加的项目 
                sitebShow.Items[sitebShow.Items.Count - 1].EnsureVisible();
                //允许sitebShow显示
                sitebShow.EndUpdate();
            }
            //确保显示第一条
            sitebShow.EnsureVisible(0);
        }

        /// <summary>
        /// Closes the main form's waiting overlay before this dialog, so the owner does not stay
        /// covered.
        /// </summary>
        private void close_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            Close();
        }

        /// <summary>
        /// Acts only when a row is selected, and takes the first selected row's index as the
        /// position in the current category list. module[0] records the category as 1 to 6, in the
        /// same order as the folderType choices, and module[1] records the item's own moduleIndex.
        /// If folderType's text matches no category, name and URL stay empty, but WEB is still
        /// shown.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            selectIndex = 0;
            
            string name = "";
            string url = "";
            if (sitebShow.SelectedIndices != null&&sitebShow.SelectedIndices.Count>0)
            {
                selectIndex = sitebShow.SelectedItems[0].Index;
                if (folderType.Text == "电子邮件")
                {
                    name = MainFunction.Instance().emails[selectIndex].name;
                    url = MainFunction.Instance().emails[selectIndex].url;
                    WEB.Instance().picName = MainFunction.Instance().emails[selectIndex].picname;
                    WEB.Instance().module[0] = 1;
                    WEB.Instance().module[1] = MainFunction.Instance().emails[selectIndex].moduleIndex;

                }
                else if (folderType.Text == "购物")
                {
                    name = MainFunction.Instance().shopping[selectIndex].name;
                    url = MainFunction.Instance().shopping[selectIndex].url;
                    WEB.Instance().picName = MainFunction.Instance().shopping[selectIndex].picname;
                    WEB.Instance().module[0] = 2;
                    WEB.Instance().module[1] = MainFunction.Instance().shopping[selectIndex].moduleIndex;
                }
                else if (folderType.Text == "社交")
                {
                    name = MainFunction.Instance().social[selectIndex].name;
                    url = MainFunction.Instance().social[selectIndex].url;
                    WEB.Instance().picName = MainFunction.Instance().social[selectIndex].picname;
                    WEB.Instance().module[0] = 3;
                    WEB.Instance().module[1] = MainFunction.Instance().social[selectIndex].moduleIndex;
                }
                else if (folderType.Text == "娱乐")
                {
                    name = MainFunction.Instance().entertainment[selectIndex].name;
                    url = MainFunction.Instance().entertainment[selectIndex].url;
                    WEB.Instance().picName = MainFunction.Instance().entertainment[selectIndex].picname;
                    WEB.Instance().module[0] = 4;
                    WEB.Instance().module[1] = MainFunction.Instance().entertainment[selectIndex].moduleIndex;
                }
                else if (folderType.Text == "论坛")
                {
                    name = MainFunction.Instance().forum[selectIndex].name;
                    url = MainFunction.Instance().forum[selectIndex].url;
                    WEB.Instance().picName = MainFunction.Instance().forum[selectIndex].picname;
                    WEB.Instance().module[0] = 5;
                    WEB.Instance().module[1] = MainFunction.Instance().forum[selectIndex].moduleIndex;
                }
                else if (folderType.Text == "工具")
                {
                    name = MainFunction.Instance().tools[selectIndex].name;
                    url = MainFunction.Instance().tools[selectIndex].url;
                    WEB.Instance().picName = MainFunction.Instance().tools[selectIndex].picname;
                    WEB.Instance().module[0] = 6;
                    WEB.Instance().module[1] = MainFunction.Instance().tools[selectIndex].moduleIndex;
                }

                WEB.Instance().appnameText.Text = name;
                WEB.Instance().urlText.Text = url;
                WEB.Instance().folderType.Text = folderType.Text;
                // Shown modally with this dialog as owner, so the Close below runs only after WEB
                // is dismissed.
                WEB.Instance().ShowDialog(this);
                
                this.Close();
            }
            
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hover feedback for the close icon: a highlight colour and alternate image while the
        /// mouse is over it, then a transparent background and the normal image once it leaves.
        /// </summary>
        private void close_MouseMove(object sender, MouseEventArgs e)
        {
            close.BackColor = FormConstUtil.closeMouseMoveColor;
            close.Image = global::NoPass.Properties.Resources.close_move_small;
        }
        private void close_MouseLeave(object sender, EventArgs e)
        {
            close.BackColor = Color.Transparent;
            close.Image = global::NoPass.Properties.Resources.close;
        }

        /// <summary>
        /// A left-button press on the form's own client area is posted back as a non-client press
        /// on the caption. Windows then starts a normal window drag, which this borderless form
        /// otherwise could not get. Clicks on child controls go to those controls' own window
        /// procedures and are not affected. Every other message takes the default path.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case (int)WinMsgType.WM_LBUTTONDOWN:
                    ConstUtil.PostMessage(Handle, (int)WinMsgType.WM_NCLBUTTONDOWN, (int)My32.HitTest.HTCAPTION, m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
