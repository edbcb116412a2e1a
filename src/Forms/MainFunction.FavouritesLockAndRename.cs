/*
 * Handles several MainFunction actions: flipping the favourite state of a selected password entry
 * and sending the rebuilt record to TransController, clearing a search, locking and
 * fingerprint-unlocking the window, showing the file folder in icon or detail layout, and renaming
 * a folder in place. The favourite toggle first finds the entry's position in the active list
 * (WebInfo, APPInfo, ImportantInfo or FavoritesInfo). It then rebuilds the entry's flag with
 * Util.MakeFlag and packs the record with makeUrl into the shared modifyUrl. If the password is on
 * screen it sends ModifyPass; otherwise it records modifyItemIndex and requests the password with
 * ReadPass. Renaming runs reName_Click, then EditItem, which lays m_tb over the folder label;
 * m_tb_TextChanged marks a change, and leaving the box runs tb_Leave and m_tb_LostFocus, which
 * checks for duplicates, moves the directory and updates the label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NoPass.Controller;
using NoPass.Data;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Properties;
using NoPass.shadow;
using NoPass.Utils;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {  
        /// <summary>
        /// Toggles isFav and resubmits the selected entry with the new flag. The infotype block and
        /// the favoritesFlag block are separate if-chains, so both can run in one click. Each block
        /// resolves selectListIndex, derives the flag string, builds modifyUrl, then either
        /// modifies directly or reads the password first. The method ends with the rotation overlay
        /// unless a fingerprint prompt returns early.
        /// </summary>
        private void favoritesSwitch_Click(object sender, EventArgs e)
        {
            // A selectListIndex of 1000 is treated as "nothing selected"; the user is asked to
            // pick an item and no state below is touched.
            if (selectListIndex == 1000)
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("请选择修改项", 0, this, 2000);
                return;
            }
            // num counts list positions in the search-driven lookups and num2 in the column-driven
            // lookups; both are declared once for the whole method.
            int num = 0;
            // These mode flags are set before any request goes out, marking this as a favourite
            // click in edit mode with the rotation overlay not yet active.
            isEditSelect = false;
            isCircle = false;
            isFavClick = true;
            isTwoVerify = false;
            isEdit = true;
            string str = "";
            string str2 = "";
            int num2 = 0;
            // Flips the favourite value: 1 becomes 0 and any other value becomes 1 (0 gives 1, an
            // unexpected 2 also gives 1).
            if (isFav == 1)
            {
                isFav = 0;
            }
            else
            {
                isFav = 1;
            }
            // infotype picks the source list: 0 is WebInfo, 1 is APPInfo and 2 is ImportantInfo;
            // the first MakeFlag argument in each block matches that number.
            if (infotype == 0)
            {
                // While search results exist, the selected search hit is mapped back to its
                // position in WebInfo by matching index values. For example, a hit with index 7
                // against entries indexed 3, 7, 9 stops with num at 1, so selectListIndex becomes
                // 1. If nothing matches, selectListIndex keeps its old value.
                if (searchItem.Count != 0)
                {
                    foreach (PassWordLibInfo info in WebInfo)
                    {
                        if (info.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = num;
                            break;
                        }
                        num++;
                    }
                }
                else if (column != 0xff)
                {
                    // Without a search, a column value other than 0xff means the list position is
                    // found by matching selectItemIndex against each entry's index; with 0xff the
                    // existing selectListIndex is used unchanged.
                    foreach (PassWordLibInfo info2 in WebInfo)
                    {
                        if (selectItemIndex == info2.index)
                        {
                            selectListIndex = num2;
                            break;
                        }
                        num2++;
                    }
                }
                // The stored flag is compared against both favourite variants for the same first
                // and third arguments, and only the middle argument is replaced by isFav. For
                // example, a stored MakeFlag(0, 0, 1) with isFav now 1 yields MakeFlag(0, 1, 1). A
                // flag matching none of the four leaves str empty.
                if ((Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0)) || (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 0)))
                {
                    str = Util.MakeFlag(0, isFav, 0);
                }
                else if ((Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1)) || (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1)))
                {
                    str = Util.MakeFlag(0, isFav, 1);
                }
                // Only T values 3 and 6 rebuild modifyUrl here. For 6, the string forms of
                // moduleTypeIndex and moduleIndex are prefixed to the url before packing, and the
                // last makeUrl argument repeats the type. Any other T leaves modifyUrl as it was.
                if (WebInfo[selectListIndex].T == 3)
                {
                    modifyUrl = TransPacketFactory.Instance().makeUrl(str, WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname, WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, WebInfo[selectListIndex].url, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, 3);
                }
                else if (WebInfo[selectListIndex].T == 6)
                {
                    str2 = (Util.byteToString(WebInfo[selectListIndex].moduleTypeIndex) + Util.byteToString(WebInfo[selectListIndex].moduleIndex)) + WebInfo[selectListIndex].url;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(str, WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname, WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, str2, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, 6);
                }
                // The eight-dot placeholder means the password is not shown, so there is no value
                // to resend. In that case the entry's index is stored in modifyItemIndex, next to
                // modifyUrl, and ReadPass is requested first.
                if (this.showPassword.Text != "●●●●●●●●")
                {
                    // The modify request is keyed by selectItemIndex and carries the password
                    // currently visible in showPassword.
                    TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", this.showPassword.Text);
                }
                else
                {
                    modifyItemIndex = WebInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(WebInfo[selectListIndex].index, 0);
                    // When isAuth is 1, the method shows the waiting panel and a fingerprint
                    // prompt (20000 here, ten times the 2000 used for the other warnings) and
                    // returns. This skips the rotation overlay at the end and leaves isCircle
                    // false.
                    if (isAuth == 1)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 0x4e20);
                        return;
                    }
                }
            }
            else if (infotype == 1)
            {
                // Same resolution for the APPInfo list, using 1 as the first MakeFlag argument.
                if (searchItem.Count != 0)
                {
                    foreach (PassWordLibInfo info3 in APPInfo)
                    {
                        if (info3.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = num;
                            break;
                        }
                        num++;
                    }
                }
                else if (column != 0xff)
                {
                    foreach (PassWordLibInfo info4 in APPInfo)
                    {
                        if (selectItemIndex == info4.index)
                        {
                            selectListIndex = num2;
                            break;
                        }
                        num2++;
                    }
                }
                if ((Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 0)) || (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0)))
                {
                    str = Util.MakeFlag(1, isFav, 0);
                }
                else if ((Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1)) || (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1)))
                {
                    str = Util.MakeFlag(1, isFav, 1);
                }
                // APPInfo records are always packed with type 3, whatever the entry's own T.
                modifyUrl = TransPacketFactory.Instance().makeUrl(str, APPInfo[selectListIndex].index, APPInfo[selectListIndex].picname, APPInfo[selectListIndex].account, APPInfo[selectListIndex].filename, APPInfo[selectListIndex].url, APPInfo[selectListIndex].username, APPInfo[selectListIndex].custominfo1, 3);
                if (this.showPassword.Text != "●●●●●●●●")
                {
                    TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", this.showPassword.Text);
                }
                else
                {
                    modifyItemIndex = APPInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(APPInfo[selectListIndex].index, 0);
                    if (isAuth == 1)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 0x4e20);
                        return;
                    }
                }
            }
            else if (infotype == 2)
            {
                // Same resolution for the ImportantInfo list, using 2 as the first MakeFlag
                // argument.
                if (searchItem.Count != 0)
                {
                    foreach (PassWordLibInfo info5 in ImportantInfo)
                    {
                        if (info5.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = num;
                            break;
                        }
                        num++;
                    }
                }
                else if (column != 0xff)
                {
                    foreach (PassWordLibInfo info6 in ImportantInfo)
                    {
                        if (selectItemIndex == info6.index)
                        {
                            selectListIndex = num2;
                            break;
                        }
                        num2++;
                    }
                }
                if ((Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 0)) || (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0)))
                {
                    str = Util.MakeFlag(2, isFav, 0);
                }
                else if ((Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1)) || (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1)))
                {
                    str = Util.MakeFlag(2, isFav, 1);
                }
                modifyUrl = TransPacketFactory.Instance().makeUrl(str, ImportantInfo[selectListIndex].index, ImportantInfo[selectListIndex].picname, ImportantInfo[selectListIndex].account, ImportantInfo[selectListIndex].filename, ImportantInfo[selectListIndex].url, ImportantInfo[selectListIndex].username, ImportantInfo[selectListIndex].custominfo1, 3);
                if (this.showPassword.Text != "●●●●●●●●")
                {
                    // For this list the value passed to ModifyPass is the showInfo text, while the
                    // placeholder check reads showPassword.
                    TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", this.showInfo.Text);
                }
                else
                {
                    modifyItemIndex = ImportantInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(ImportantInfo[selectListIndex].index, 0);
                    if (isAuth == 1)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 0x4e20);
                        return;
                    }
                }
            }
            // The favoritesFlag blocks work on FavoritesInfo. favoritesFlag 1, 2 and 3 use
            // MakeFlag first arguments 0, 1 and 2, matching the Web, APP and Important groups
            // above.
            if (favoritesFlag == 1)
            {
                if (searchItem.Count != 0)
                {
                    foreach (PassWordLibInfo info7 in FavoritesInfo)
                    {
                        if (info7.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = num;
                            break;
                        }
                        num++;
                    }
                }
                else if (column != 0xff)
                {
                    foreach (PassWordLibInfo info8 in FavoritesInfo)
                    {
                        if (selectItemIndex == info8.index)
                        {
                            selectListIndex = num2;
                            break;
                        }
                        num2++;
                    }
                }
                if ((Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 0)) || (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0)))
                {
                    str = Util.MakeFlag(0, isFav, 0);
                }
                else if ((Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1)) || (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1)))
                {
                    str = Util.MakeFlag(0, isFav, 1);
                }
                // For favourites the url depends on T: 3 keeps the plain url, and every other T
                // gets the module index prefix. The entry's own T is then passed to makeUrl,
                // unlike the fixed 3 used by the other favourite groups.
                str2 = "";
                if (FavoritesInfo[selectListIndex].T == 3)
                {
                    str2 = FavoritesInfo[selectListIndex].url;
                }
                else
                {
                    str2 = (Util.byteToString(FavoritesInfo[selectListIndex].moduleTypeIndex) + Util.byteToString(FavoritesInfo[selectListIndex].moduleIndex)) + FavoritesInfo[selectListIndex].url;
                }
                modifyUrl = TransPacketFactory.Instance().makeUrl(str, FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname, FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, str2, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, FavoritesInfo[selectListIndex].T);
                if (this.showPassword.Text != "●●●●●●●●")
                {
                    TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", this.showPassword.Text);
                }
                else
                {
                    modifyItemIndex = FavoritesInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                    if (isAuth == 1)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 0x4e20);
                        return;
                    }
                }
            }
            else if (favoritesFlag == 2)
            {
                if (searchItem.Count != 0)
                {
                    foreach (PassWordLibInfo info9 in FavoritesInfo)
                    {
                        if (info9.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = num;
                            break;
                        }
                        num++;
                    }
                }
                else if (column != 0xff)
                {
                    foreach (PassWordLibInfo info10 in FavoritesInfo)
                    {
                        if (selectItemIndex == info10.index)
                        {
                            selectListIndex = num2;
                            break;
                        }
                        num2++;
                    }
                }
                if ((Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 0)) || (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0)))
                {
                    str = Util.MakeFlag(1, isFav, 0);
                }
                else if ((Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1)) || (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1)))
                {
                    str = Util.MakeFlag(1, isFav, 1);
                }
                modifyUrl = TransPacketFactory.Instance().makeUrl(str, FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname, FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, FavoritesInfo[selectListIndex].url, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, 3);
                if (this.showPassword.Text != "●●●●●●●●")
                {
                    TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", this.showPassword.Text);
                }
                else
                {
                    modifyItemIndex = FavoritesInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                    if (isAuth == 1)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 0x4e20);
                        return;
                    }
                }
            }
            else if (favoritesFlag == 3)
            {
                if (searchItem.Count != 0)
                {
                    foreach (PassWordLibInfo info11 in FavoritesInfo)
                    {
                        if (info11.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = num;
                            break;
                        }
                        num++;
                    }
                }
                else if (column != 0xff)
                {
                    foreach (PassWordLibInfo info12 in FavoritesInfo)
                    {
                        if (selectItemIndex == info12.index)
                        {
                            selectListIndex = num2;
                            break;
                        }
                        num2++;
                    }
                }
                if ((Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 0)) || (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0)))
                {
                    str = Util.MakeFlag(2, isFav, 0);
                }
                else if ((Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1)) || (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1)))
                {
                    str = Util.MakeFlag(2, isFav, 1);
                }
                modifyUrl = TransPacketFactory.Instance().makeUrl(str, FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname, FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, FavoritesInfo[selectListIndex].url, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, 3);
                if (this.showPassword.Text != "●●●●●●●●")
                {
                    TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", this.showInfo.Text);
                }
                else
                {
                    modifyItemIndex = FavoritesInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                    if (isAuth == 1)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 0x4e20);
                        return;
                    }
                }
            }
            // Reached only when no fingerprint prompt returned early; the rotation overlay is
            // shown while the modify or read request is pending.
            isCircle = true;
            Transparent.Instance().ShowRotation(this);
        }

        /// <summary>
        /// Clears the search text and redraws the full list for the current infotype. Any infotype
        /// outside 0 to 2 shows FavoritesInfo through the shorter overload. searchItem is emptied
        /// last, so later lookups such as the favourite toggle take the column path instead of the
        /// search path.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            searchContent.Text = "";
            switch (infotype)
            {
                case 0:
                    this.deviceListAddItem(this.WebInfo, 0, null);
                    break;

                case 1:
                    this.deviceListAddItem(this.APPInfo, 0, null);
                    break;

                case 2:
                    this.deviceListAddItem(this.ImportantInfo, 0, null);
                    break;

                default:
                    this.deviceListAddItem(this.FavoritesInfo);
                    break;
            }
            searchItem.Clear();
        }

        /// <summary>
        /// Shows the lock screen. Adding minPic, maxPic and closePic to lockSoftware reparents
        /// them, because a WinForms control belongs to one parent at a time, so they appear inside
        /// the lock panel. The current device name is read from its file, the unlock tip is reset
        /// to an enabled white "unlock" label, and DeleteFolder is called with "Decrypt".
        /// </summary>
        private void lockForm_Click(object sender, EventArgs e)
        {
            lockSoftware.Controls.Add(minPic);
            lockSoftware.Controls.Add(maxPic);
            lockSoftware.Controls.Add(closePic);
            Device device = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            currentDevice.Text = "当前设备：" + device.getName();
            LOCK.Visible = true;
            lockSoftware.Visible = true;
            ulockTips.text = "解锁";
            ulockTips.ForeColor = Color.White;
            ulockTips.Enabled = true;
            DeleteFolder("Decrypt");
        }

        /// <summary>
        /// Sets isScreenLock and stores Fenvolin_HTTOPLEFT in WarningWindowClickFlag before showing
        /// the lock-screen message with mode 2, so those values are in place when the warning
        /// window is answered.
        /// </summary>
        private void LOCK_Click(object sender, EventArgs e)
        {
            isScreenLock = true;
            WarningWindowClickFlag = Fenvolin_HTTOPLEFT;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.isLockScreen, 2, this, 0);
        }

        /// <summary>
        /// Starts fingerprint unlock: the tip text changes to "please swipe fingerprint to unlock"
        /// and is disabled until lockForm_Click resets it, then RequestAuthFp is sent.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            ulockTips.text = "请刷指纹解锁";
            ulockTips.Enabled = false;
            TransController.Instance().RequestAuthFp();
        }

        /// <summary>
        /// Switches the folder view to large icons. The container is emptied, then
        /// folderContainerTitle is re-added, because Controls.Clear also removes the title.
        /// mypicname is cleared before getPicDir, and the directory and file items are then rebuilt
        /// through AddDir and AddItemsToEncFileContainer.
        /// </summary>
        private void bigPic_Click(object sender, EventArgs e)
        {
            toolTip1.Active = true;
            isBigPicSelect = true;
            bigPic.Image = Resources.file_big_select;
            details.Image = Resources.file_details_default;
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            mypicname.Clear();
            getPicDir();
            AddDir(picChildDir);
            AddItemsToEncFileContainer(mypicname, MyPicImageList);
        }

        /// <summary>
        /// Switches to the detail layout with the same reset sequence, then builds one row per
        /// directory in picChildDir and one row per file in myPic.
        /// </summary>
        private void details_Click(object sender, EventArgs e)
        {
            toolTip1.Active = true;
            isBigPicSelect = false;
            bigPic.Image = Resources.file_big_default;
            details.Image = Resources.file_details_select;
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            mypicname.Clear();
            getPicDir();
            folderItems(picChildDir);
            fileItems(myPic, MyPicImageList);
        }

        /// <summary>
        /// Adds one smallFolderItem per directory, in array order; an empty array adds nothing.
        /// </summary>
        public void folderItems(DirectoryInfo[] diritems)
        {
            foreach (DirectoryInfo info in diritems)
            {
                smallFolderItem(info.Name);
            }
        }

        /// <summary>
        /// Forwards a click on a child control to its parent row, so clicking the label or icon
        /// behaves like clicking the folder row itself.
        /// </summary>
        private void folderSubitem_Click(object sender, EventArgs e)
        {
            this.folderItem_Click(((Control)sender).Parent, e);
        }

        /// <summary>
        /// Builds one row panel per file, holding a name label and an icon. num pairs the i-th file
        /// with the i-th image, so imgList must hold at least as many images as there are files;
        /// otherwise the ImageList indexer throws. Child controls get the fileChildItem handlers
        /// and the panel gets the fileItem handlers, and every row shares the deleteEncFile context
        /// menu.
        /// </summary>
        public void fileItems(FileInfo[] mypic, ImageList imgList)
        {
            int num = 0;
            foreach (FileInfo info in mypic)
            {
                Panel panel = new Panel();
                PictureBox box = new PictureBox();
                Label label = new Label
                {
                    AutoSize = false
                };
                label.Location = new Point(0x49, 9);
                label.Name = "label2";
                label.Size = new Size(0x5f, Fenvolin_HTBOTTOMRIGHT);
                label.TabIndex = 1;
                label.Text = info.Name;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.MouseDoubleClick += new MouseEventHandler(childItem_MouseDoubleClick);
                label.MouseDown += new MouseEventHandler(fileChildItem_MouseDown);
                label.MouseMove += new MouseEventHandler(fileChildItem_MouseMove);
                label.MouseLeave += new EventHandler(fileChildItem_Leave);
                toolTip1.SetToolTip(label, label.Text);
                panel.Location = new Point(3, 0x33);
                panel.Name = "panel5";
                // Row width follows the form width: 700 + (Width - 1000), so a 1200-pixel form
                // gives 900-pixel rows and a 1000-pixel form gives 700.
                panel.Size = new Size(700 + (Width - 0x3e8), 0x23);
                panel.TabIndex = 1;
                panel.ContextMenuStrip = deleteEncFile;
                panel.MouseDoubleClick += new MouseEventHandler(folderItem_MouseDoubleClick);
                panel.MouseDown += new MouseEventHandler(fileItem_MouseDown);
                panel.MouseLeave += new EventHandler(fileItem_MouseLeave);
                panel.MouseMove += new MouseEventHandler(fileItem_MouseMove);
                panel.Margin = new Padding(3, 0, 0, 0);
                panel.Paint += new PaintEventHandler(folderItem_Paint);
                toolTip1.SetToolTip(panel, label.Text);
                box.Location = new Point(Fenvolin_HTTOPLEFT, 0);
                box.Name = "pictureBox1";
                box.Size = new Size(40, 0x26);
                box.TabIndex = 0;
                box.TabStop = false;
                box.Image = imgList.Images[num];
                box.MouseDoubleClick += new MouseEventHandler(childItem_MouseDoubleClick);
                box.MouseDown += new MouseEventHandler(fileChildItem_MouseDown);
                box.MouseMove += new MouseEventHandler(fileChildItem_MouseMove);
                box.MouseLeave += new EventHandler(fileChildItem_Leave);
                toolTip1.SetToolTip(box, label.Text);
                panel.Controls.Add(label);
                panel.Controls.Add(box);
                folderContainer.Controls.Add(panel);
                num++;
            }
        }

        /// <summary>
        /// Appends a single row for the most recently added file. The name is taken at position
        /// fileName.Count - 1 from the name list chosen by selectFileType (0 pictures, 1 videos, 2
        /// documents), and the icon is the last image in imgList. fileName is used only for its
        /// count, so an empty list gives index -1 and throws. A selectFileType outside 0 to 2
        /// leaves the label empty.
        /// </summary>
        public void fileItem(List<string> fileName, ImageList imgList)
        {
            string str = "";
            if (selectFileType == 0)
            {
                str = mypicname[fileName.Count - 1];
            }
            else if (selectFileType == 1)
            {
                str = myvideoname[fileName.Count - 1];
            }
            else if (selectFileType == 2)
            {
                str = mydocname[fileName.Count - 1];
            }
            Panel panel = new Panel();
            PictureBox box = new PictureBox();
            Label label = new Label
            {
                AutoSize = false
            };
            label.Location = new Point(0x49, 9);
            label.Name = "label2";
            label.Size = new Size(0x5f, Fenvolin_HTBOTTOMRIGHT);
            label.TabIndex = 1;
            label.Text = str;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.MouseDoubleClick += new MouseEventHandler(childItem_MouseDoubleClick);
            label.MouseDown += new MouseEventHandler(fileChildItem_MouseDown);
            label.MouseMove += new MouseEventHandler(fileChildItem_MouseMove);
            label.MouseLeave += new EventHandler(fileChildItem_Leave);
            toolTip1.SetToolTip(label, label.Text);
            panel.Location = new Point(3, 0x33);
            panel.Name = "panel5";
            // Unlike fileItems, this row has a fixed width of 500 rather than one derived from the
            // form width.
            panel.Size = new Size(500, 0x23);
            panel.TabIndex = 1;
            panel.ContextMenuStrip = deleteEncFile;
            panel.MouseDoubleClick += new MouseEventHandler(folderItem_MouseDoubleClick);
            panel.MouseDown += new MouseEventHandler(fileItem_MouseDown);
            panel.MouseLeave += new EventHandler(fileItem_MouseLeave);
            panel.MouseMove += new MouseEventHandler(fileItem_MouseMove);
            panel.Margin = new Padding(3, 0, 0, 0);
            panel.Paint += new PaintEventHandler(folderItem_Paint);
            toolTip1.SetToolTip(panel, label.Text);
            box.Location = new Point(Fenvolin_HTTOPLEFT, 0);
            box.Name = "pictureBox1";
            box.Size = new Size(40, 0x26);
            box.TabIndex = 0;
            box.TabStop = false;
            box.Image = imgList.Images[imgList.Images.Count - 1];
            box.MouseDoubleClick += new MouseEventHandler(childItem_MouseDoubleClick);
            box.MouseDown += new MouseEventHandler(fileChildItem_MouseDown);
            box.MouseMove += new MouseEventHandler(fileChildItem_MouseMove);
            box.MouseLeave += new EventHandler(fileChildItem_Leave);
            toolTip1.SetToolTip(box, label.Text);
            panel.Controls.Add(label);
            panel.Controls.Add(box);
            folderContainer.Controls.Add(panel);
        }

        /// <summary>
        /// Before editing, the multi-selection highlight is cleared. Each container control whose
        /// first child's text matches a selected name is turned white, which assumes every control
        /// in folderContainer has at least one child. Editing then starts on folderPanel's first
        /// control, which must be a Label or the cast throws InvalidCastException.
        /// </summary>
        private void reName_Click(object sender, EventArgs e)
        {
            if (selectFolderName.Count != 0)
            {
                foreach (string str in selectFolderName)
                {
                    foreach (Control control in folderContainer.Controls)
                    {
                        if (str == control.Controls[0].Text)
                        {
                            control.BackColor = Color.White;
                        }
                    }
                }
            }
            selectFolderName.Clear();
            EditItem((Label)folderPanel.Controls[0]);
        }

        /// <summary>
        /// Lays m_tb over folderPanel's first control, raised by 2 pixels and 2 pixels narrower.
        /// For example, bounds at (73, 9) with width 95 give a box at (73, 7) with width 93. The
        /// edited label is kept in Tag so the lost-focus handler can write the new name back to it.
        /// tb_Leave later removes the TextChanged subscription added here.
        /// </summary>
        private void EditItem(Label subItem)
        {
            Rectangle bounds = folderPanel.Controls[0].Bounds;
            folderPanel.Controls.Add(m_tb);
            m_tb.Bounds = new Rectangle(bounds.Left, bounds.Top - 2, bounds.Width - 2, bounds.Height);
            m_tb.BorderStyle = BorderStyle.FixedSingle;
            m_tb.TextAlign = HorizontalAlignment.Center;
            m_tb.BringToFront();
            m_tb.Text = subItem.Text;
            m_tb.Leave += new EventHandler(tb_Leave);
            m_tb.TextChanged += new EventHandler(m_tb_TextChanged);
            m_tb.LostFocus += new EventHandler(m_tb_LostFocus);
            m_tb.Visible = true;
            m_tb.Tag = subItem;
            m_tb.Select();
        }

        /// <summary>
        /// Commits a rename only when isTextChange is set. The folder list for the current
        /// selectFileType is refreshed, and the new name is compared case-insensitively with
        /// existing folders, so "Photos" is rejected when "PHOTOS" exists. A name typed back to the
        /// folder's current name also matches itself and is rejected. Every early return clears
        /// isTextChange first, so a repeated call only resets the colour and focus.
        /// </summary>
        private void m_tb_LostFocus(object sender, EventArgs e)
        {
            isSelect = false;
            folderPanel.BackColor = Color.White;
            if (isTextChange)
            {
                if (selectFileType == 0)
                {
                    getPicDir();
                    foreach (DirectoryInfo info in picChildDir)
                    {
                        if (m_tb.Text.ToUpper().Equals(info.Name.ToUpper()))
                        {
                            isTextChange = false;
                            WarningWindow.Instance().Dispose();
                            WarningWindow.Instance().ShowWarning("已存在同名文件夹", 0, this, 0x7d0);
                            return;
                        }
                    }
                    // If the directory cannot be moved, the method returns before the label
                    // changes, so the displayed name stays in step with the disk.
                    if (!TryMoveFolder())
                    {
                        return;
                    }
                    (m_tb.Tag as Label).Text = m_tb.Text;
                }
                else if (selectFileType == 1)
                {
                    getVideoDir();
                    foreach (DirectoryInfo info2 in videoChildDir)
                    {
                        if (m_tb.Text.ToUpper().Equals(info2.Name.ToUpper()))
                        {
                            isTextChange = false;
                            WarningWindow.Instance().Dispose();
                            WarningWindow.Instance().ShowWarning("已存在同名文件夹", 0, this, 0x7d0);
                            return;
                        }
                    }
                    if (!TryMoveFolder())
                    {
                        return;
                    }
                    (m_tb.Tag as Label).Text = m_tb.Text;
                }
                else if (selectFileType == 2)
                {
                    getDocDir();
                    foreach (DirectoryInfo info3 in docChildDir)
                    {
                        if (m_tb.Text.ToUpper().Equals(info3.Name.ToUpper()))
                        {
                            isTextChange = false;
                            WarningWindow.Instance().Dispose();
                            WarningWindow.Instance().ShowWarning("已存在同名文件夹", 0, this, 0x7d0);
                            return;
                        }
                    }
                    if (!TryMoveFolder())
                    {
                        return;
                    }
                    (m_tb.Tag as Label).Text = m_tb.Text;
                }
                // After a successful rename, the panel and each of its child controls get the new
                // name as their tooltip.
                isTextChange = false;
                toolTip1.SetToolTip(folderPanel, m_tb.Text);
                for (int i = 0; i < folderPanel.Controls.Count; i++)
                {
                    toolTip1.SetToolTip(folderPanel.Controls[i], m_tb.Text);
                }
            }
            // Moving focus to the container takes it away from the edit box.
            folderContainer.Select();
        }

        /// <summary>
        /// TextChanged is unsubscribed first, so no further edits mark a change. Removing it with a
        /// new delegate instance works because delegates with the same target and method compare
        /// equal. The commit logic then runs and the box is hidden and detached from folderPanel.
        /// If LostFocus also fires, the second call finds isTextChange already false.
        /// </summary>
        private void tb_Leave(object sender, EventArgs e)
        {
            m_tb.TextChanged -= new EventHandler(m_tb_TextChanged);
            this.m_tb_LostFocus(sender, e);
            ((TextBox)sender).Visible = false;
            folderPanel.Controls.Remove(m_tb);
        }

        private void m_tb_TextChanged(object sender, EventArgs e)
        {
            isTextChange = true;
        }

        /// <summary>
        /// Builds both paths by plain concatenation of filepath with folderName and with the typed
        /// text, so filepath must already end with a directory separator. Any exception from
        /// Directory.Move, for example when the target exists or the name holds invalid characters,
        /// is caught. It clears isTextChange, shows "rename failed" and returns false.
        /// </summary>
        private bool TryMoveFolder()
        {
            try
            {
                Directory.Move(filepath + folderName, filepath + m_tb.Text);
                return true;
            }
            catch (Exception)
            {
                isTextChange = false;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("重命名失败", 0, this, 0x7d0);
                return false;
            }
        }

        /// <summary>
        /// Clears the selection. Every control in the container, including the title, is set to
        /// white, and the title is then set back to the gray colour, so the order of these two
        /// steps matters. The container then takes focus.
        /// </summary>
        private void folderContainer_Click(object sender, EventArgs e)
        {
            selectFolderName.Clear();
            foreach (Control control in folderContainer.Controls)
            {
                control.BackColor = Color.White;
            }
            folderContainerTitle.BackColor = FormConstUtil.gray;
            folderContainer.Select();
        }

        /// <summary>
        /// Any mouse button press on the container empty area takes focus, which ends an active
        /// rename by moving focus away from m_tb.
        /// </summary>
        private void folderContainer_MouseDown(object sender, MouseEventArgs e)
        {
            folderContainer.Select();
        }
    }
}
