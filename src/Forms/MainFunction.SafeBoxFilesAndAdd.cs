/*
 * Manages the safe-box file view and the entry points for adding files and accounts in the main
 * window. The three add handlers each open a file dialog and process every chosen file in turn:
 * they encrypt it into the current `filepath`, store its icon and an "enc"-prefixed name in one
 * library's image list and name list, redraw the tiles, record the source folder, and delete the
 * source file. Each tile is a panel holding a label and a picture; hover and click handlers
 * recolour it, and a double-click decrypts the file into a local Decrypt folder and opens it. A
 * breadcrumb bar in `flowLayoutPanel2` is grown by `addTitleButton`; `item_Click` trims it and
 * rebuilds `filepath`. The last two handlers reset the shared `WEB` editor singleton before
 * showing an account-entry dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
using System.Linq;
using mshtml;

using NoPass.Utils;
using NoPass.CustomView;
using NoPass.shadow;

using NoPass.Observer;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        /// <summary>
        /// Builds one 87x89 tile for a file and adds it to `folderContainer`. The label is added
        /// before the picture box, so `Controls[0]` of the panel is the label, and the double-click
        /// handler reads the file name from there. The child controls forward their mouse events to
        /// the parent-panel handlers, so the whole tile behaves as one item.
        /// </summary>
        private void fileSubitem(string fileName, Image img)
        {
            Label label1 = new Label();
            label1.BackColor = Color.Transparent;
            label1.BorderStyle = BorderStyle.None;
            label1.Location = new Point(0, 68);
            label1.AutoSize = false;
            label1.Name = "textBox1";
            label1.Size = new Size(87, 17);
            label1.TabIndex = 1;
            label1.Text = fileName;
            label1.Leave += fileChildItem_Leave;
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.MouseDoubleClick += childItem_MouseDoubleClick;
            label1.MouseDown += fileChildItem_MouseDown;
            label1.MouseMove += fileChildItem_MouseMove;

            // The label is a fixed 87 pixels wide and does not auto-size, so a long name can be
            // cut off; the tooltips on all three controls show the full text.
            this.toolTip1.SetToolTip(label1, label1.Text);

            Panel panel1 = new Panel();
            panel1.AllowDrop = true;
            panel1.BorderStyle = BorderStyle.None;
            panel1.Location = new Point(136, 648);
            panel1.Name = "panel1";
            panel1.Size = new Size(87, 89);
            panel1.TabIndex = 0;
            panel1.MouseDown += fileItem_MouseDown;
            panel1.MouseDoubleClick += folderItem_MouseDoubleClick;
            panel1.MouseMove += fileItem_MouseMove;
            panel1.MouseLeave += fileItem_MouseLeave;
            panel1.ContextMenuStrip = deleteEncFile;
            panel1.Margin = new Padding(0, 0, 0, 0);

            this.toolTip1.SetToolTip(panel1, label1.Text);

            PictureBox pictureBox1 = new PictureBox();
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Location = new Point(22, 13);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(40, 38);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Image = img;
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.Leave += fileChildItem_Leave;
            pictureBox1.MouseDoubleClick += childItem_MouseDoubleClick;
            pictureBox1.MouseDown += fileChildItem_MouseDown;
            pictureBox1.MouseMove += fileChildItem_MouseMove;

            this.toolTip1.SetToolTip(pictureBox1, label1.Text);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(pictureBox1);
            this.folderContainer.Controls.Add(panel1);
        }
        /// <summary>
        /// Undoes the hover colour when the pointer leaves a tile. Nothing changes while Ctrl is
        /// held or while multi-select is on, so those highlights stay in place.
        /// </summary>
        private void fileItem_MouseLeave(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control) return;
            if (!multipleSelect)
            {
                if (!isFileSelect)
                    ((Control)sender).BackColor = Color.White;
                else
                {
                    // When a file is selected, the selected `folderPanel` keeps its highlight, and
                    // only other tiles return to white.
                    if (!sender.Equals(folderPanel)) ((Control)sender).BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Applies the hover colour, but only while `multipleSelectFileName` is empty. Holding Ctrl
        /// also suppresses it, matching the leave handler.
        /// </summary>
        private void fileItem_MouseMove(object sender, MouseEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control) return;
            if (multipleSelectFileName.Count == 0)
            {
                if (!isFileSelect)
                    ((Control)sender).BackColor = FormConstUtil.safeBoxItemMoveColor;
                else
                {
                    if (!sender.Equals(folderPanel)) ((Control)sender).BackColor = FormConstUtil.safeBoxItemMoveColor;
                }
            }
        }

        /// <summary>
        /// Child controls pass their parent panel on, so the highlight is drawn on the tile rather
        /// than on the label or picture.
        /// </summary>
        private void fileChildItem_MouseMove(object sender, MouseEventArgs e)
        {
            fileItem_MouseMove(((Control)sender).Parent, e);
        }

        /// <summary>
        /// When a different panel is clicked, `folderPanel` is reset to white first. The clicked
        /// panel then becomes `slectPanel` and takes the selection colour.
        /// </summary>
        private void fileItem_Click(object sender, EventArgs e)
        {
            if (!sender.Equals(this.slectPanel))
            {

                folderPanel.BackColor = Color.White;
            }
            this.slectPanel = (Panel)sender;
            ((Control)sender).BackColor = FormConstUtil.listSelectColor;
        }

        /// <summary>
        /// Decrypts the double-clicked tile's file into the relative "Decrypt\" folder, creating it
        /// if needed, and opens the result through `Process.Start`. If opening fails with a
        /// `Win32Exception`, the exception is swallowed and nothing else happens.
        /// </summary>
        private void folderItem_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (!Directory.Exists("Decrypt\\"))
                {
                    Directory.CreateDirectory("Decrypt\\");
                }
                Decrypt(filepath + ((Panel)sender).Controls[0].Text, "<FILE_CRYPT_KEY>", "Decrypt\\");
                // The name is taken from the fourth character onward, which drops the
                // three-character "enc" prefix the add handlers put on stored names. For example,
                // "encphoto.png" opens as "Decrypt\photo.png".
                string f = ((Panel)sender).Controls[0].Text.Substring(3, ((Panel)sender).Controls[0].Text.Length - 3);
                Process.Start("Decrypt\\" + f);
            }
            catch (System.ComponentModel.Win32Exception) { }

        }
        private void childItem_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            folderItem_MouseDoubleClick(((Control)sender).Parent, e);
        }
        /// <summary>
        /// Dispatches to the add handler of the current library: 0 for pictures, 1 for videos, 2
        /// for documents. Any other value of `selectFileType` does nothing.
        /// </summary>
        private void addFile_Click(object sender, EventArgs e)
        {
            if (selectFileType == 0) //图片库
            {
                this.addPic_Click(null, null);//添加图片
            }
            else if (selectFileType == 1)  //视频库
            {
                this.addVideo_Click(null, null);//添加视频
            }
            else if (selectFileType == 2)   //文档库
            {
                this.addDoc_Click(null, null);//添加文档
            }
        }

        /// <summary>
        /// Adds pictures. For each selected file, the list is switched to the picture library when
        /// another library is active, and then the steps above run in order. Because deletion comes
        /// last, an exception thrown earlier in the loop leaves that source file in place.
        /// </summary>
        private void addPic_Click(object sender, EventArgs e)
        {
            List<string> string1 = new List<string>();

            openFileDialog1.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG;*.JPEG)|*.BMP;*.JPG;*.GIF;*.PNG;*.JPEG|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    if (selectFileType == 255 || selectFileType != 0)
                    {
                        this.pic_Click(null, null);
                    }
                    string s = openFileDialog1.FileNames[i];

                    Encrypt(s, "<FILE_CRYPT_KEY>", filepath);

                    this.addFile.Visible = true;

                    // The icon is read from the picture library's path under `safeBoxBackupPath`,
                    // using the file's short name.
                    Icon icon = Util.GetFileIcon(safeBoxBackupPath + "Encrypt\\图片库\\" + openFileDialog1.SafeFileNames[i]);
                    // The image list and `mypicname` are appended together, so entry n of each
                    // describes the same file.
                    MyPicImageList.Images.Add(icon);
                    mypicname.Add("enc" + openFileDialog1.SafeFileNames[i]);

                    // `isBigPicSelect` chooses which of the two views redraws the list.
                    if (isBigPicSelect)
                    {
                        this.AddItemToEncFileContainer(mypicname, MyPicImageList);
                    }
                    else
                    {
                        this.fileItem(mypicname, MyPicImageList);
                    }
                    // The source folder is the full path minus the short name. For example,
                    // "C:\a\b.png" (10 characters) minus "b.png" (5) gives "C:\a\", trailing
                    // separator included.
                    Util.FilePathSave(openFileDialog1.FileNames[i].Substring(0, openFileDialog1.FileNames[i].Length - openFileDialog1.SafeFileNames[i].Length), openFileDialog1.SafeFileNames[i]);
                    File.Delete(openFileDialog1.FileNames[i]);
                }
            }
        }

        /// <summary>
        /// Adds videos the same way as `addPic_Click`, using the video library, `MyVideoImageList`
        /// and `myvideoname`, and it also sets `selectFileType` to 1 for each file.
        /// </summary>
        private void addVideo_Click(object sender, EventArgs e)
        {
            List<string> string1 = new List<string>();

            openFileDialog1.Filter = "Video Files(*.avi;*.wmv;*.mp4;*.rmvb;*.mpe)|*.avi;*.wmv;*.mp4;*.rmvb;*.mpe|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    if (selectFileType == 255 || selectFileType != 1)
                    {
                        this.video_Click(null, null);
                    }
                    string s = openFileDialog1.FileNames[i];
                    Encrypt(s, "<FILE_CRYPT_KEY>", filepath);

                    this.addFile.Visible = true;
                    selectFileType = 1;

                    Icon icon = Util.GetFileIcon(safeBoxBackupPath + "Encrypt\\视频库\\" + openFileDialog1.SafeFileNames[i]);
                    MyVideoImageList.Images.Add(icon);
                    myvideoname.Add("enc" + openFileDialog1.SafeFileNames[i]);

                    if (isBigPicSelect)
                    {
                        this.AddItemToEncFileContainer(myvideoname, MyVideoImageList);
                    }
                    else
                    {
                        this.fileItem(myvideoname, MyVideoImageList);
                    }
                    Util.FilePathSave(openFileDialog1.FileNames[i].Substring(0, openFileDialog1.FileNames[i].Length - openFileDialog1.SafeFileNames[i].Length), openFileDialog1.SafeFileNames[i]);

                    File.Delete(openFileDialog1.FileNames[i]);
                }
            }
        }

        /// <summary>
        /// Adds documents the same way as the other add handlers, using the document library,
        /// `MyDocImageList` and `mydocname`, and it also sets `selectFileType` to 2 for each file.
        /// </summary>
        private void addDoc_Click(object sender, EventArgs e)
        {
            List<string> string1 = new List<string>();

            openFileDialog1.Filter = "Doc Files(*.txt;*.doc;*.docx;*.xls;*.tmp;*.pdf;*.tmp;*.ini;*.pptx;*.xlsx)|*.txt;*.doc;*.docx;*.xls;*.tmp;*.pdf;*.tmp;*.ini;*.pptx;*.xlsx|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    if (selectFileType == 255 || selectFileType != 2)
                    {
                        this.doc_Click(null, null);
                    }
                    string s = openFileDialog1.FileNames[i];
                    Encrypt(s, "<FILE_CRYPT_KEY>", filepath);

                    this.addFile.Visible = true;
                    selectFileType = 2;

                    Icon icon = Util.GetFileIcon(safeBoxBackupPath + "Encrypt\\文档库\\" + openFileDialog1.SafeFileNames[i]);
                    MyDocImageList.Images.Add(icon);
                    mydocname.Add("enc" + openFileDialog1.SafeFileNames[i]);

                    if (isBigPicSelect)
                    {
                        this.AddItemToEncFileContainer(mydocname, MyDocImageList);
                    }
                    else
                    {
                        this.fileItem(mydocname, MyDocImageList);
                    }
                    Util.FilePathSave(openFileDialog1.FileNames[i].Substring(0, openFileDialog1.FileNames[i].Length - openFileDialog1.SafeFileNames[i].Length), openFileDialog1.SafeFileNames[i]);
                    File.Delete(openFileDialog1.FileNames[i]);
                }
            }
        }

        /// <summary>
        /// Appends one breadcrumb title. The first title is added alone; every later one is
        /// preceded by an arrow picture. The bar therefore reads label, then pairs of arrow and
        /// label, so labels sit at even indices, which `item_Click` depends on. Only the label gets
        /// a click handler.
        /// </summary>
        private void addTitleButton(string title)
        {
            PictureBox titleButtonItem = new PictureBox();//右箭头图片
            Label titleButton = new Label();//文件（夹）标题按钮


            titleButton.Location = new Point(3, 3);
            titleButton.Name = "pictureBox3";
            titleButton.Size = new System.Drawing.Size(58, 25);
            titleButton.TabIndex = 0;
            titleButton.TabStop = false;
            titleButton.AutoSize = true;
            titleButton.Text = title;
            titleButton.TextAlign = ContentAlignment.MiddleLeft;
            titleButton.BackColor = Color.Transparent;
            titleButton.Click += new System.EventHandler(item_Click);

            titleButtonItem.Image = global::NoPass.Properties.Resources.right_jiantou;
            titleButtonItem.BackColor = Color.Transparent;
            titleButtonItem.Location = new Point(46, 3);
            titleButtonItem.Name = "pictureBox3";
            titleButtonItem.Size = new System.Drawing.Size(9, 15);
            titleButtonItem.SizeMode = PictureBoxSizeMode.AutoSize;
            titleButtonItem.TabIndex = 1;
            titleButtonItem.TabStop = false;

            if (flowLayoutPanel2.Controls.Count == 0)
            {
                flowLayoutPanel2.Controls.Add(titleButton);
            }
            else
            {
                flowLayoutPanel2.Controls.Add(titleButtonItem);
                flowLayoutPanel2.Controls.Add(titleButton);
            }


        }
        /// <summary>
        /// Handles a click on a breadcrumb label. It finds the label's index, removes every title
        /// after it, rebuilds `filepath` from the "Encrypt\" root plus the remaining folder names,
        /// and reloads the view through `getPic`.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            selectTitleIndex = 0;

            filepath = safeBoxBackupPath + "Encrypt\\";

            // The index is counted across all controls, arrows included. If the sender is not
            // found, the index ends up equal to `Count`, and nothing is removed.
            foreach (Control ctrl in this.flowLayoutPanel2.Controls)
            {
                if (sender.Equals(ctrl))
                {
                    break;
                }
                selectTitleIndex++;
            }
            // Each pass removes one label at index i, its arrow at i-1, and the folder name at
            // i/2. For example, with five controls, clicking index 2 removes name 2 and controls 4
            // and 3, then stops when i reaches 2.
            for (int i = this.flowLayoutPanel2.Controls.Count - 1; i > selectTitleIndex; i -= 2)
            {
                viewFolderName.RemoveAt(((i + 2) / 2) - 1);
                flowLayoutPanel2.Controls.RemoveAt(i);
                flowLayoutPanel2.Controls.RemoveAt(i - 1);
            }
            foreach (string str in viewFolderName)
            {
                filepath = filepath + str + "\\";
            }
            this.getPic(this.filepath);
        }
        /// <summary>
        /// Draws the arrow image at (45,3) on the control being painted.
        /// </summary>
        private void titleButtonitem_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphic = e.Graphics;
            graphic.DrawImage(global::NoPass.Properties.Resources.JiantouPic, new Point(45, 3));
        }

        /// <summary>
        /// Prepares the account editor for adding from a template. It clears the search, leaves
        /// edit mode, resets the `WEB` singleton's fields and switches, and masks `showInfo`. It
        /// then fills the `AddFromModule` dialog with email templates and shows it modally.
        /// </summary>
        private void addFromModule_Click(object sender, EventArgs e)
        {
            WEB.Instance().isModule = true;
            int i = 0;
            string[] webs;
            List<WebItem> webItems = new List<WebItem>();
            this.searchItem.Clear();
            this.isEdit = false;
            this.favoritesFlag = 0;
            glassBack.ShowWaitingPanel();
            this.showInfo.UseSystemPasswordChar = true;
            WEB.Instance().usernameText.Text = "";
            WEB.Instance().appnameText.Text = "";
            WEB.Instance().infoText.Text = "";
            WEB.Instance().passwordText.Text = "";
            WEB.Instance().isAuth = 0;
            WEB.Instance().isCheck = false;
            WEB.Instance().isFavorites = 0;
            WEB.Instance().isSelectFavorites = false;
            WEB.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
            WEB.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;



            // The email resource holds one JSON `WebItem` per line. Splitting on "\n" with
            // `RemoveEmptyEntries` skips blank lines, and each remaining line is parsed into an
            // item.
            webs = Properties.Resources.email.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var web in webs)
            {
                WebItem wi = JsonConvert<WebItem>.JsonToObject(web);
                webItems.Add(wi);
            }

            AddFromModule.Instance().folderType.Text = "电子邮件";
            AddFromModule.Instance().sitebShow.Items.Clear();
            // Copies every image whose key contains "mail" into `webClassifyImg`, and `SetKeyName`
            // labels position i with that key. The counter i counts only the matches.
            foreach (var key in Instance().webImg.Images.Keys)
            {
                if (key.Contains("mail"))
                {
                    Instance().webClassifyImg.Images.Add(Instance().webImg.Images[key]);
                    Instance().webClassifyImg.Images.SetKeyName(i, key);
                    i++;
                }
            }

            AddFromModule.Instance().deviceListAddItem(this.webClassifyImg, webItems);
            AddFromModule.Instance().ShowDialog(this);
        }


        /// <summary>
        /// Resets the same `WEB` editor state as `addFromModule_Click`, but also clears `urlText`
        /// and sets `picName` to "web_default". It marks `isModule` false instead of true and opens
        /// the blank `WEB` dialog modally, without a template list.
        /// </summary>
        public void addFromCustom_Click(object sender, EventArgs e)
        {
            WEB.Instance().isModule = false;
            glassBack.ShowWaitingPanel();
            this.isEdit = false;
            this.searchItem.Clear();
            this.favoritesFlag = 0;
            this.showInfo.UseSystemPasswordChar = true;
            WEB.Instance().usernameText.Text = "";
            WEB.Instance().appnameText.Text = "";
            WEB.Instance().infoText.Text = "";
            WEB.Instance().passwordText.Text = "";
            WEB.Instance().urlText.Text = "";
            WEB.Instance().isAuth = 0;
            WEB.Instance().isCheck = false;
            WEB.Instance().isFavorites = 0;
            WEB.Instance().isSelectFavorites = false;
            WEB.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
            WEB.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
            WEB.Instance().picName = "web_default";
            WEB.Instance().ShowDialog(this);
        }
    }
}
