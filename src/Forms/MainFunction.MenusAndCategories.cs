/*
 * Handles the main form's menu and sidebar clicks. It resets the singleton entry dialogs (APP,
 * Important, AddFP, ModifyDeviceName) and then shows them modally over a waiting panel. It
 * switches the main area between a list of site or app records and a folder view of one of the
 * three encrypted file libraries. It also marks the selected record as a favourite through a
 * password read request. The handlers share form fields such as favoritesFlag, infotype,
 * selectListIndex, searchItem and filepath: one handler sets them, and later handlers rely on
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.shadow;
using System.Runtime.Serialization.Json;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        //菜单

        //菜单打开前动作
        private void Menu_Opening(object sender, CancelEventArgs e)
        {

        }

        //效率打开前
        private void addAPP_Click_1(object sender, EventArgs e)
        {
            // A fresh sorter is installed on every open, so any column sort left on infoList is
            // discarded; siteInfo_Click later casts this property back to ListViewColumnSorter.
            infoList.ListViewItemSorter = new ListViewColumnSorter();
            // Position of the next image added to appClassifyImg, so SetKeyName below names the
            // image just added.
            int count = 0;
            searchItem.Clear();
            favoritesFlag = 0;
            showInfo.UseSystemPasswordChar = true;
            APP.Instance().usernameText.Text = "";
            APP.Instance().infoText.Text = "";
            APP.Instance().passwordText.Text = "";
            APP.Instance().isAuth = 0;
            APP.Instance().isCheck = false;
            APP.Instance().isFavorites = 0;
            APP.Instance().i = 8;
            APP.Instance().isSelectFavorites = false;
            APP.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_off;
            APP.Instance().addFavorites.Image = NoPass.Properties.Resources.nofav;

            // The new array is replaced on the next line, so appName ends up referring to the
            // efficiencyName array itself; efficiencyName must have at least one entry, or reading
            // entry 0 throws.
            APP.Instance().appName = new string[APP.Instance().efficiencyName.Length];
            APP.Instance().appName = APP.Instance().efficiencyName;
            APP.Instance().appnameText.Text = APP.Instance().appName[0];
            APP.Instance().leftMove.Visible = true;
            APP.Instance().rightMove.Visible = true;
            // On a repeat open, selectImgList may already refer to appClassifyImg, and then this
            // Clear empties it before the loop refills it, so the indexes restart at 0 instead of
            // following the old images.
            APP.Instance().selectImgList.Images.Clear();

            APP.Instance().selectImgList = appClassifyImg;
            APP.Instance().comboBox1.Text = "效率";
            glassBack.ShowWaitingPanel();

            //添加效率类中的图片
            foreach (string key in Instance().appImg.Images.Keys)
            {
                // Picks images by substring match on the key, in the order of appImg's keys; a key
                // such as "xefficiencyx.png" also matches.
                if (key.Contains("efficiency"))
                {
                    Instance().appClassifyImg.Images.Add(Instance().appImg.Images[key]);
                    // count equals the index of the image just added only when appClassifyImg was
                    // empty before the loop; otherwise keys attach to the wrong images.
                    Instance().appClassifyImg.Images.SetKeyName(count, key);
                    count++;
                }
            }

            // Drops the last four characters (".png".Length) of the first key, e.g. "abc.png"
            // becomes "abc". It assumes at least one efficiency image and that the key is at least
            // four characters long, else Keys[0] or Substring throws.
            APP.Instance().picName = appClassifyImg.Images.Keys[0].Substring(0, appClassifyImg.Images.Keys[0].Length - ".png".Length);


            // Rebuilds picList with the eight boxes in a fixed order, so their layout position
            // matches the image index each receives below.
            APP.Instance().picList.Controls.Clear();
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox1);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox2);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox3);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox4);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox5);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox6);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox7);
            APP.Instance().picList.Controls.Add(APP.Instance().pictureBox8);
            // Needs at least eight efficiency images in appClassifyImg; with fewer, the first
            // missing index throws before the dialog opens.
            APP.Instance().pictureBox1.Image = Instance().appClassifyImg.Images[0];
            APP.Instance().pictureBox2.Image = Instance().appClassifyImg.Images[1];
            APP.Instance().pictureBox3.Image = Instance().appClassifyImg.Images[2];
            APP.Instance().pictureBox4.Image = Instance().appClassifyImg.Images[3];
            APP.Instance().pictureBox5.Image = Instance().appClassifyImg.Images[4];
            APP.Instance().pictureBox6.Image = Instance().appClassifyImg.Images[5];
            APP.Instance().pictureBox7.Image = Instance().appClassifyImg.Images[6];
            APP.Instance().pictureBox8.Image = Instance().appClassifyImg.Images[7];
            // The preview takes entry 0 of the full appImg list, not of the filtered efficiency
            // list.
            APP.Instance().showPic.Image = appImg.Images[0];

            // ShowDialog blocks until the APP dialog closes, so everything it reads must be set
            // above.
            APP.Instance().ShowDialog(this);

        }

        //重要信息打开前
        private void addImportant_Click(object sender, EventArgs e)
        {
            // Same sorter reset as for the APP dialog, so sort state does not carry across opens.
            infoList.ListViewItemSorter = new ListViewColumnSorter();
            favoritesFlag = 0;
            Important.Instance().appnameText.Text = "";
            Important.Instance().infoText.Text = "";
            Important.Instance().isAuth = 0;
            Important.Instance().isCheck = false;
            Important.Instance().isFavorites = 0;
            Important.Instance().isSelectFavorites = false;
            Important.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_off;
            Important.Instance().addFavorites.Image = NoPass.Properties.Resources.nofav;
            // Clears any earlier selection highlight by painting every picList control white.
            foreach (Control item in Important.Instance().picList.Controls)
            {
                item.BackColor = Color.White;
            }
            searchItem.Clear();
            glassBack.ShowWaitingPanel();
            Important.Instance().ShowDialog(this);

        }

        //修改设备名称打开前
        private void modifyDeviceName_Click(object sender, EventArgs e)
        {
            glassBack.ShowWaitingPanel();
            ModifyDeviceName.Instance().ShowDialog(this);
        }

        //检查更新
        private void deviceUpdate_Click(object sender, EventArgs e)
        {
            // The three fields are set before the prompt appears, so handlers that react to the
            // prompt can read them and treat this as a manual update check.
            if (DeviceSoftUpdater.Instance().NeedUpdate())
            {
                WarningWindowClickFlag = 10;
                isAutoUpdata = false;
                mIsUpdate = true;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Properties.Resources.UpdateYesOrNo, 2, this, 0);
            }
            else
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("当前已是最新版本", 0, this, 2000);
            }
        }

        /// <summary>
        /// Blocks the calling thread for 500 ms, then draws the idle fingerprint outline in light
        /// grey directly on FingerPic. Drawing through CreateGraphics is not kept, so a later
        /// repaint of FingerPic erases it.
        /// </summary>
        public void showImg()
        {
            Thread.Sleep(500);
            FPLineData.Instance().drawGroup0(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray);
        }
        //添加指纹打开前检查
        private void addfp_Click(object sender, EventArgs e)
        {
          
            // At most three fingerprints: with three names stored, it shows a notice and returns
            // before any gather state changes or any request is sent.
            if (FPName.Count == 3)
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("指纹已到上限", 0, this, 2000);
                return;
            }
            // Resets the progress counter and raises the gather flag before the request, so
            // progress updates start from zero.
            FPPercentCount = 0;
            isGatherFP = true;
            glassBack.ShowWaitingPanel();
            AddFP.Instance().PlaceFinger.ForeColor = Color.FromArgb(55, 87, 152);
            AddFP.Instance().PlaceFinger.Text = Properties.Resources.PlaceFingerText;

            // Redraws the empty outline so a drawing left from an earlier enrolment does not show.
            FPLineData.Instance().drawGroup0(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray);



            // The gather request is sent before ShowDialog, because ShowDialog does not return
            // until the dialog closes.
            TransController.Instance().RequestGatherFp();
            AddFP.Instance().ShowDialog(this);

        }




        private void baseTreeView1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
        }

        private void baseTreeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Switches infoList by the clicked node's visible text. Any other node only hides the
        /// panels and resets the flags. After the two assignments below, the password box is left
        /// masked.
        /// </summary>
        private void baseTreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            isEdit = false;
            folderContainer.Visible = false;
            showPanel.Visible = false;
            showInfo.UseSystemPasswordChar = false;
            favoritesFlag = 0;
            showInfo.UseSystemPasswordChar = true;
            if (e.Node.Text == "站点信息")
            {


                infoList.Visible = true;
                // ListView.Clear removes columns as well as items, so the columns are added again
                // each time.
                infoList.Clear();
                infoList.Columns.Add("名称", 220, HorizontalAlignment.Left);
                infoList.Columns.Add("URL", 330, HorizontalAlignment.Left);
                infoList.Columns.Add("文件夹", 210, HorizontalAlignment.Left);
                // infotype records which list is shown (0 site records, 1 app records).
                // addToOfenUsed_Click uses it to choose WebInfo, APPInfo or ImportantInfo.
                infotype = 0;
                deviceListAddItem(WebInfo, 0, null);
            }
            else if (e.Node.Text == "APP信息")
            {
                infoList.Visible = true;
                infotype = 1;
                infoList.Clear();
                infoList.Columns.Add("应用名", 285, HorizontalAlignment.Left);
                infoList.Columns.Add("用户名", 285, HorizontalAlignment.Left);
                deviceListAddItem(APPInfo, 1, null);

            }

        }

        /// <summary>
        /// Toggles the account-password group: its panel is 45 pixels tall when collapsed and 135
        /// when expanded. The arrow image follows the state.
        /// </summary>
        private void accountPassword_Click(object sender, EventArgs e)
        {
            searchItem.Clear();
            showInfo.UseSystemPasswordChar = true;
            favoritesFlag = 0;
            if (isSelectAccountPass == true)
            {
                isSelectAccountPass = false;
                accountPassword.afterImg = NoPass.Properties.Resources.jiantou_down;
                panel3.Size = new System.Drawing.Size(205, 45);
            }
            else
            {
                isSelectAccountPass = true;
                accountPassword.afterImg = NoPass.Properties.Resources.jiantou_up;
                panel3.Size = new Size(205, 135);
            }
            // A null sender means a call from code rather than a click, and then only the expand
            // state changes; the highlight colours stay as they were.
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                // sidebar.Controls[0] and [2] are reached by position, so reordering the sidebar's
                // children changes which items get these colours.
                sidebar.Controls[0].BackColor = Color.FromArgb(52, 57, 61);
                sidebar.Controls[2].BackColor = Color.FromArgb(64, 69, 73);
                fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                appInform.BackColor = Color.FromArgb(79, 77, 77);
                video.BackColor = Color.FromArgb(79, 77, 77);
                pic.BackColor = Color.FromArgb(79, 77, 77);
                doc.BackColor = Color.FromArgb(79, 77, 77);
            }
        }

        /// <summary>
        /// Same toggle as the account group, but the safe-box panel grows to 183 pixels to fit its
        /// three library entries.
        /// </summary>
        private void fileSafeBox_Click(object sender, EventArgs e)
        {
            if (isSelectSafeBox == true)
            {
                isSelectSafeBox = false;
                fileSafeBox.afterImg = NoPass.Properties.Resources.jiantou_down;
                panel4.Size = new System.Drawing.Size(205, 45);
            }
            else
            {
                isSelectSafeBox = true;
                fileSafeBox.afterImg = NoPass.Properties.Resources.jiantou_up;
                panel4.Size = new System.Drawing.Size(205, 183);
            }
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                sidebar.Controls[0].BackColor = Color.FromArgb(52, 57, 61);
                accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                sidebar.Controls[2].BackColor = Color.FromArgb(64, 69, 73);
                video.BackColor = Color.FromArgb(79, 77, 77);
                pic.BackColor = Color.FromArgb(79, 77, 77);
                doc.BackColor = Color.FromArgb(79, 77, 77);
                siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                appInform.BackColor = Color.FromArgb(79, 77, 77);
            }
        }

        /// <summary>
        /// Opens the picture library in the folder view. The view is reset to the library root and
        /// is then filled by getPic.
        /// </summary>
        private void pic_Click(object sender, EventArgs e)
        {
            toolTip1.Active = true;
            addFile.Visible = true;
            folderContainer.Visible = true;
            dataShow.Visible = false;
            infoList.Visible = false;
            showPanel.Visible = false;
            // The breadcrumb list and its buttons are cleared before the root name is added, so
            // the path always starts at the library.
            viewFolderName.Clear();
            flowLayoutPanel2.Controls.Clear();
            // Builds the library folder from safeBoxBackupPath, which must end with a separator.
            // Example: "X\\" gives "X\\Encrypt\\图片库\\".
            filepath = safeBoxBackupPath + "Encrypt" + "\\" + "图片库" + "\\";
            viewFolderName.Add("图片库");
            addTitleButton("图片库");
            // Clearing removes folderContainerTitle too, so it is added back first and stays ahead
            // of the items getPic adds.
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            // selectFileType tells the file handlers which library is open: 0 pictures, 1 videos,
            // 2 documents.
            selectFileType = 0;
            getPic(filepath);
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                Favorites.BackColor = Color.FromArgb(52, 57, 61);
                importantLable.BackColor = Color.FromArgb(64, 69, 73);
                fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                video.BackColor = Color.FromArgb(79, 77, 77);
                doc.BackColor = Color.FromArgb(79, 77, 77);
                accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                appInform.BackColor = Color.FromArgb(79, 77, 77);
            }
        }


        /// <summary>
        /// Same steps as pic_Click for the video library, with selectFileType 1 and getVideo
        /// filling the view.
        /// </summary>
        private void video_Click(object sender, EventArgs e)
        {

            toolTip1.Active = true;
            addFile.Visible = true;
            folderContainer.Visible = true;
            dataShow.Visible = false;
            infoList.Visible = false;
            showPanel.Visible = false;
            viewFolderName.Clear();
            flowLayoutPanel2.Controls.Clear();
            filepath = safeBoxBackupPath + "Encrypt" + "\\" + "视频库" + "\\";
            viewFolderName.Add("视频库");
            addTitleButton("视频库");
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            selectFileType = 1;
            getVideo(filepath);

            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                Favorites.BackColor = Color.FromArgb(52, 57, 61);
                importantLable.BackColor = Color.FromArgb(64, 69, 73);
                fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                pic.BackColor = Color.FromArgb(79, 77, 77);
                doc.BackColor = Color.FromArgb(79, 77, 77);
                siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                appInform.BackColor = Color.FromArgb(79, 77, 77);
            }
        }

        /// <summary>
        /// Same steps as pic_Click for the document library, with selectFileType 2 and getDoc
        /// filling the view.
        /// </summary>
        private void doc_Click(object sender, EventArgs e)
        {
            toolTip1.Active = true;
            addFile.Visible = true;
            folderContainer.Visible = true;
            dataShow.Visible = false;
            infoList.Visible = false;
            showPanel.Visible = false;
            viewFolderName.Clear();
            flowLayoutPanel2.Controls.Clear();
            filepath = safeBoxBackupPath + "Encrypt" + "\\" + "文档库" + "\\";
            viewFolderName.Add("文档库");
            addTitleButton("文档库");
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            selectFileType = 2;
            getDoc(filepath);
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                Favorites.BackColor = Color.FromArgb(52, 57, 61);
                importantLable.BackColor = Color.FromArgb(64, 69, 73);
                fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                video.BackColor = Color.FromArgb(79, 77, 77);
                pic.BackColor = Color.FromArgb(79, 77, 77);
                siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                appInform.BackColor = Color.FromArgb(79, 77, 77);
            }
        }
        /// <summary>
        /// Shows the site-record list. It resets the sort fields, search state and edit flags, then
        /// fills infoList from WebInfo.
        /// </summary>
        private void siteInfo_Click(object sender, EventArgs e)
        {
            // Both sort fields are reset to 0xFF. The cast on the next line requires
            // infoList.ListViewItemSorter to already hold a ListViewColumnSorter; otherwise it
            // throws before the list is rebuilt.
            column = 0xFF;
            sortStyle = 0xFF;
            ((ListViewColumnSorter)infoList.ListViewItemSorter).Order = SortOrder.None;

            searchContent.Text = "";
            searchItem.Clear();
            folderContainer.Visible = false;
            dataShow.Visible = true;
            isCopyPass = false;
            favoritesFlag = 0;
            infotype = 0;
            showInfo.UseSystemPasswordChar = true;
            isEdit = false;
            folderContainer.Visible = false;
            showPanel.Visible = false;
            // Shows only the add-to-favourites button, because the list has just been rebuilt and
            // no record is selected.
            addToFav.Visible = true;
            cancelFav.Visible = false;
            addFile.Visible = false;
            infoList.Visible = true;
            // Clear drops the old columns, and the same three columns as in the tree view's site
            // node are rebuilt.
            infoList.Clear();
            infoList.Columns.Add("名称", 220, HorizontalAlignment.Left);
            infoList.Columns.Add("URL", 330, HorizontalAlignment.Left);
            infoList.Columns.Add("文件夹", 210, HorizontalAlignment.Left);

            deviceListAddItem(WebInfo, 0, null);
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                Favorites.BackColor = Color.FromArgb(52, 57, 61);
                importantLable.BackColor = Color.FromArgb(64, 69, 73);
                fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                appInform.BackColor = Color.FromArgb(79, 77, 77);
                video.BackColor = Color.FromArgb(79, 77, 77);
                pic.BackColor = Color.FromArgb(79, 77, 77);
                doc.BackColor = Color.FromArgb(79, 77, 77);
            }
        }

        /// <summary>
        /// Marks the selected record of the list named by infotype as a favourite. It fills that
        /// type's dialog with the record, computes the new flag and requests the record's password.
        /// selectListIndex must be a valid index into the chosen array.
        /// </summary>
        private void addToOfenUsed_Click(object sender, EventArgs e)
        {
            // Holds the new flag built by MakeFlag; it stays empty for flag values that none of
            // the branches below handle.
            string flag = "";
            isEditSelect = false;
            isEdit = true;
            isFavClick = true;
            if (infotype == 0)
            {
                // A second MakeFlag argument of 1 means the record is already a favourite. All six
                // such flags are checked, and a match stops with a notice before any dialog field
                // or request changes.
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1)
                    || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1)
                    || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("已在常用中存在", 0, this, 2000);
                    return;
                }
                // Copies the record into the WEB dialog. The password comes from the form's
                // showPassword box rather than from the record.
                WEB.Instance().appnameText.Text = WebInfo[selectListIndex].account;
                WEB.Instance().urlText.Text = WebInfo[selectListIndex].url;
                WEB.Instance().usernameText.Text = WebInfo[selectListIndex].username;
                WEB.Instance().infoText.Text = WebInfo[selectListIndex].custominfo1;
                WEB.Instance().folderType.Text = WebInfo[selectListIndex].filename; //网页信息中文件夹
                WEB.Instance().passwordText.Text = showPassword.Text;
                //验证状态
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                {
                    WEB.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_on;
                }
                else
                {
                    WEB.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_off;
                }
                //常用状态
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                {
                    WEB.Instance().addFavorites.Image = NoPass.Properties.Resources.fav;
                }
                else
                {
                    WEB.Instance().addFavorites.Image = NoPass.Properties.Resources.nofav;
                }
                // Only unfavourited site flags go on. Example: MakeFlag(0,0,1) becomes
                // MakeFlag(0,1,1), which sets the favourite argument and keeps the verification
                // argument of 1. A verified record also gets the waiting panel and a 20000-length
                // fingerprint prompt.
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1))
                {
                    flag = Util.MakeFlag(0, 1, 1);
                    modifyItemIndex = WebInfo[selectListIndex].index;
                    // The index and the rebuilt record with its new flag are stored in
                    // modifyItemIndex and modifyUrl before ReadPass, so they are already set when
                    // the password request goes out.
                    modifyUrl = TransPacketFactory.Instance().makeUrl(flag, WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname, WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, WebInfo[selectListIndex].url, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, 3);
                    TransController.Instance().ReadPass(WebInfo[selectListIndex].index, 0);
                    glassBack.ShowWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                }
                else if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 0))
                {
                    // Unverified site record: MakeFlag(0,0,0) becomes MakeFlag(0,1,0), and no
                    // fingerprint prompt is shown.
                    flag = Util.MakeFlag(0, 1, 0);
                    modifyItemIndex = WebInfo[selectListIndex].index;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(flag, WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname, WebInfo[selectListIndex].account,WebInfo[selectListIndex].filename, WebInfo[selectListIndex].url, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, 3);
                    TransController.Instance().ReadPass(WebInfo[selectListIndex].index, 0);
                }
            }
            else if (infotype == 1)
            {
                // Same already-favourite check as for site records, run against the app record at
                // selectListIndex.
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1)
                    || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1)
                    || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("已在常用中存在", 0, this, 2000);
                    return;
                }
                // The APP dialog has no URL or folder box, so only name, user name, info and the
                // shown password are copied.
                APP.Instance().appnameText.Text = APPInfo[selectListIndex].account;
                APP.Instance().usernameText.Text = APPInfo[selectListIndex].username;
                APP.Instance().infoText.Text = APPInfo[selectListIndex].custominfo1;
                APP.Instance().passwordText.Text = showPassword.Text;
                //验证状态
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    APP.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_on;
                }
                else
                {
                    APP.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_off;
                }
                //常用状态
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    APP.Instance().addFavorites.Image = NoPass.Properties.Resources.fav;
                }
                else
                {
                    APP.Instance().addFavorites.Image = NoPass.Properties.Resources.nofav;
                }
                // Verified app record: MakeFlag(1,0,1) becomes MakeFlag(1,1,1), with the
                // fingerprint prompt and waiting panel as for sites.
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1))
                {
                    flag = Util.MakeFlag(1, 1, 1);
                    modifyItemIndex = APPInfo[selectListIndex].index;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(flag, APPInfo[selectListIndex].index, APPInfo[selectListIndex].picname, APPInfo[selectListIndex].account, APPInfo[selectListIndex].filename, APPInfo[selectListIndex].url, APPInfo[selectListIndex].username, APPInfo[selectListIndex].custominfo1, 3);
                    TransController.Instance().ReadPass(APPInfo[selectListIndex].index, 0);
                    glassBack.ShowWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                }
                else if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 0))
                {
                    // Unverified app record: MakeFlag(1,0,0) becomes MakeFlag(1,1,0), and only the
                    // password read is requested.
                    flag = Util.MakeFlag(1, 1, 0);
                    modifyItemIndex = APPInfo[selectListIndex].index;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(flag, APPInfo[selectListIndex].index, APPInfo[selectListIndex].picname, APPInfo[selectListIndex].account, APPInfo[selectListIndex].filename, APPInfo[selectListIndex].url, APPInfo[selectListIndex].username, APPInfo[selectListIndex].custominfo1, 3);
                    TransController.Instance().ReadPass(APPInfo[selectListIndex].index, 0);
                }
            }
            else if (infotype == 2)
            {
                // Same already-favourite check, run against ImportantInfo.
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1)
                    || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1)
                    || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("已在常用中存在", 0, this, 2000);
                    return;
                }
                Important.Instance().appnameText.Text = ImportantInfo[selectListIndex].account;
                // The info text is taken from the form's showInfo box, not from a record field.
                Important.Instance().infoText.Text = showInfo.Text;
                //验证状态
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    Important.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_on;
                }
                else
                {
                    Important.Instance().verifySwitch.Image = NoPass.Properties.Resources.check_box_off;
                }
                //常用状态
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    Important.Instance().addFavorites.Image = NoPass.Properties.Resources.fav;
                }
                else
                {
                    Important.Instance().addFavorites.Image = NoPass.Properties.Resources.nofav;
                }
                // Verified important record: MakeFlag(2,0,1) becomes MakeFlag(2,1,1), and the
                // fingerprint prompt is shown.
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1))
                {
                    flag = Util.MakeFlag(2, 1, 1);
                    modifyItemIndex = ImportantInfo[selectListIndex].index;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(flag, ImportantInfo[selectListIndex].index, ImportantInfo[selectListIndex].picname, ImportantInfo[selectListIndex].account, ImportantInfo[selectListIndex].filename, ImportantInfo[selectListIndex].url, ImportantInfo[selectListIndex].username, ImportantInfo[selectListIndex].custominfo1, 3);
                    TransController.Instance().ReadPass(ImportantInfo[selectListIndex].index, 0);
                    glassBack.ShowWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                }
                else if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 0))
                {
                    // Unverified important record: MakeFlag(2,0,0) becomes MakeFlag(2,1,0).
                    flag = Util.MakeFlag(2, 1, 0);
                    modifyItemIndex = ImportantInfo[selectListIndex].index;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(flag, ImportantInfo[selectListIndex].index, ImportantInfo[selectListIndex].picname, ImportantInfo[selectListIndex].account, ImportantInfo[selectListIndex].filename, ImportantInfo[selectListIndex].url, ImportantInfo[selectListIndex].username, ImportantInfo[selectListIndex].custominfo1, 3);
                    TransController.Instance().ReadPass(ImportantInfo[selectListIndex].index, 0);
                }
            }
            // Reached by every path that did not return early, including a flag that matched no
            // branch and sent no request; the rotation overlay is then shown over this form.
            isCircle = true;
            NoPass.Forms.Transparent.Instance().ShowRotation(this);
        }
    }
}
