/*
 * Loads a selected password record into one of three singleton edit dialogs, runs the fingerprint
 * menu, device sync and about actions, and filters the main list as the user types. The search
 * handler rebuilds infoList on every key release and fills searchItem in the same order as the
 * rows it adds. edit_Click then uses searchItem[selectSearchIndex] to map a search row back to its
 * position in WebInfo, APPInfo, ImportantInfo or FavoritesInfo. infotype, and favoritesFlag for
 * favorites, decide which list and which dialog (WEB, APP or Important) are used. If the secret is
 * already shown on the main form, the dialog opens at once; otherwise TransController.ReadPass is
 * requested and a fingerprint prompt or rotation overlay is shown instead. Fingerprint menu items
 * created by addItemToFPManage send their clicks to FP_Click, which maps an item's position in the
 * menu to an FPName entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Observer;
using NoPass.Controller;
using NoPass.Utils;
using NoPass.Properties;
using NoPass.shadow;
using NoPass.CustomView;
using System.Management;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        /// <summary>
        /// Resolves the selected row to a position in the active list, stores it in
        /// selectListIndex, copies that record's fields and flag bits into the matching dialog,
        /// then opens the dialog or starts a password read. Every later index into WebInfo,
        /// APPInfo, ImportantInfo or FavoritesInfo uses selectListIndex, so a wrong value here puts
        /// another record's data in the dialog.
        /// </summary>
        private void edit_Click(object sender, EventArgs e)
        {
            // When selectListIndex equals 1000, the method shows a 2000 ms warning and returns
            // before any flag is changed and before the waiting panel is shown.
            if (selectListIndex == 1000)
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("请选择修改项", 0, this, 2000);
                return;
            }

            // These count positions while the lists below are walked. Each counter equals the
            // matching item's list position only at the moment of the break.
            int weblistCount = 0;
            int applistCount = 0;
            // Shared mode flags are reset so that only the edit and edit-select flags stay set
            // while this record is loaded.
            isCircle = false;
            isFavClick = false;
            isTwoVerify = false;
            isEdit = true;        //修改为是

            isEditSelect = true;
            // The glass waiting panel goes up before the branch is chosen. Within this method,
            // only the empty-favorites returns take it down again.
            glassBack.ShowWaitingPanel();
            // infotype picks the source list: 0 is web, 1 is app, 2 is important, and any other
            // value means favorites.
            if (infotype == 0)
            {
                // With active search results, the record's index field identifies the row. For
                // example, if searchItem[selectSearchIndex].index is 7 and the WebInfo item at
                // position 4 has index 7, selectListIndex becomes 4. If nothing matches, the loop
                // ends without an assignment and selectListIndex keeps its old value.
                if (searchItem.Count != 0)
                {
                    foreach (var etem in WebInfo)
                    {
                        if (etem.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;  //解决搜索后重要信息选择图片问题
                            selectListIndex = weblistCount;
                            break;
                        }
                        weblistCount++;
                    }
                }
                else
                {
                    // Without a search, selectItemIndex is matched against each item's index. When
                    // column is 255, neither loop runs and selectListIndex is used exactly as it
                    // was before the click.
                    if (column != 255)  //选中列的情况
                    {
                        foreach (var etem in WebInfo)
                        {
                            if (selectItemIndex == etem.index)   //若实在无信息条中点击修改按钮的话，在重要信息区存在问题
                            {
                                selectListIndex = weblistCount;
                                break;
                            }
                            weblistCount++;
                        }
                    }
                }


                // The record's text fields go into the WEB dialog's controls, so the dialog opens
                // pre-filled.
                WEB.Instance().appnameText.Text = WebInfo[selectListIndex].account;
                WEB.Instance().urlText.Text = WebInfo[selectListIndex].url;
                WEB.Instance().usernameText.Text = WebInfo[selectListIndex].username;
                WEB.Instance().infoText.Text = WebInfo[selectListIndex].custominfo1;
                WEB.Instance().folderType.Text = WebInfo[selectListIndex].filename;

                WEB.Instance().picName = WebInfo[selectListIndex].picname;
                // module holds a pair: slot 0 gets the module type index and slot 1 gets the
                // module index.
                WEB.Instance().module[0] = WebInfo[selectListIndex].moduleTypeIndex;
                WEB.Instance().module[1] = WebInfo[selectListIndex].moduleIndex;

                WEB.Instance().T = WebInfo[selectListIndex].T;
                // The flag bytes are turned into a string and compared with MakeFlag strings. A
                // first argument of 0 matches web records, and a third argument of 1 marks
                // verification. So a flag equal to MakeFlag(0,1,1) passes this test and the
                // favorites test below, while MakeFlag(0,1,0) passes only the favorites test.
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                {
                    WEB.Instance().isAuth = 1;
                    WEB.Instance().isCheck = true;
                    WEB.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_on;
                }
                else
                {
                    // Any flag that matches neither verification pattern, including one for
                    // another category, leaves the dialog with verification off.
                    WEB.Instance().isAuth = 0;
                    WEB.Instance().isCheck = false;
                    WEB.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
                }

                // The middle MakeFlag argument is the favorite bit. Both 0,1,0 and 0,1,1 turn the
                // dialog's favorite toggle on.
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                {
                    WEB.Instance().isFavorites = 1;
                    WEB.Instance().isSelectFavorites = true;
                    WEB.Instance().addFavorites.Image = global::NoPass.Properties.Resources.fav;
                }
                else
                {
                    WEB.Instance().isFavorites = 0;
                    WEB.Instance().isSelectFavorites = false;
                    WEB.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
                }


                // If the main form already shows the password rather than the eight-dot mask, that
                // text is copied in and the dialog is shown modally at once.
                if (showPassword.Text != "●●●●●●●●")   //显示密码
                {
                    WEB.Instance().passwordText.Text = showPassword.Text;
                    WEB.Instance().ShowDialog(this);
                }
                else
                {
                    // While the password is still masked, the dialog is not opened here. ReadPass
                    // is asked for the record's index, and a verified record also shows a
                    // fingerprint prompt lasting 20000 ms.
                    if (WEB.Instance().isAuth == 1)
                    {
                        TransController.Instance().ReadPass(WebInfo[selectListIndex].index, 0);
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                    }
                    else
                    {
                        // An unverified record only gets the rotation overlay while the read is
                        // pending.
                        TransController.Instance().ReadPass(WebInfo[selectListIndex].index, 0);
                        Transparent.Instance().ShowRotation(this);
                    }
                }
            }
            else if (infotype == 1)
            {
                // The app branch repeats the web mapping against APPInfo, using applistCount as
                // the position counter.
                if (searchItem.Count != 0)
                {
                    foreach (var etem in APPInfo)
                    {
                        if (etem.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;
                            selectListIndex = applistCount;
                            break;
                        }
                        applistCount++;
                    }
                }
                else
                {
                    if (column != 255)
                    {
                        foreach (var etem in APPInfo)
                        {
                            if (selectItemIndex == etem.index)
                            {
                                selectListIndex = applistCount;
                                break;
                            }
                            applistCount++;
                        }
                    }
                }
                // The combo box text is set and then its SelectedIndexChanged handler is called
                // directly with null sender and args, so that handler must work without them.
                APP.Instance().selectImgList = appClassifyImg;
                APP.Instance().comboBox1.Text = "效率";
                APP.Instance().comboBox1_SelectedIndexChanged(null, null);
                // The app icon is looked up in appImg by the key picname plus ".png".
                APP.Instance().showPic.Image = appImg.Images[APPInfo[selectListIndex].picname + ".png"];
                APP.Instance().appnameText.Text = APPInfo[selectListIndex].account;

                APP.Instance().usernameText.Text = APPInfo[selectListIndex].username;
                APP.Instance().infoText.Text = APPInfo[selectListIndex].custominfo1;
                APP.Instance().picName = APPInfo[selectListIndex].picname;
                // The first MakeFlag argument is 1 for app records. The verification and favorite
                // bits are read the same way as for web records.
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    APP.Instance().isAuth = 1;
                    APP.Instance().isCheck = true;
                    APP.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_on;
                }
                else
                {
                    APP.Instance().isAuth = 0;
                    APP.Instance().isCheck = false;
                    APP.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
                }
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    APP.Instance().isFavorites = 1;
                    APP.Instance().isSelectFavorites = true;
                    APP.Instance().addFavorites.Image = global::NoPass.Properties.Resources.fav;
                }
                else
                {
                    APP.Instance().isFavorites = 0;
                    APP.Instance().isSelectFavorites = false;
                    APP.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
                }
                // This is the same mask test as in the web branch, with the APP dialog as the
                // target.
                if (showPassword.Text != "●●●●●●●●")   //显示密码
                {
                    APP.Instance().passwordText.Text = showPassword.Text;
                    APP.Instance().ShowDialog(this);
                }
                else
                {
                    if (APP.Instance().isAuth == 1)
                    {
                        TransController.Instance().ReadPass(APPInfo[selectListIndex].index, 0);
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                    }
                    else
                    {
                        TransController.Instance().ReadPass(APPInfo[selectListIndex].index, 0);
                        Transparent.Instance().ShowRotation(this);
                    }
                }
            }
            else if (infotype == 2)
            {
                // i tracks the control's position in the foreach loop over picList below, because
                // foreach gives no index.
                int i = 0;
                // The important list is walked with applistCount as its position counter.
                // weblistCount stays unused in this branch.
                if (searchItem.Count != 0)
                {
                    foreach (var etem in ImportantInfo)
                    {
                        if (etem.index == searchItem[selectSearchIndex].index)
                        {
                            selectListIndex = 0;  //解决搜索后重要信息选择图片问题
                            selectListIndex = applistCount;
                            break;  //这时候已经指向了最终选择的列表对象
                        }
                        applistCount++;
                    }
                }
                else
                {
                    if (column != 255)
                    {
                        foreach (var etem in ImportantInfo)
                        {
                            if (selectItemIndex == etem.index)   //若实在无信息条中点击修改按钮的话，在重要信息区存在问题
                            {
                                selectListIndex = applistCount;
                                break;
                            }
                            applistCount++;
                        }
                    }
                }
                // Only the name is filled from the record here. The info text is set later from
                // showInfo, and only when it is already unmasked.
                Important.Instance().appnameText.Text = ImportantInfo[selectListIndex].account;

                // Important records use 2 as the first MakeFlag argument. The remaining two
                // arguments are the favorite and verification bits, as before.
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    Important.Instance().isAuth = 1;
                    Important.Instance().isCheck = true;
                    Important.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_on;
                }
                else
                {
                    Important.Instance().isAuth = 0;
                    Important.Instance().isCheck = false;
                    Important.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
                }
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    Important.Instance().isFavorites = 1;
                    Important.Instance().isSelectFavorites = true;
                    Important.Instance().addFavorites.Image = global::NoPass.Properties.Resources.fav;
                }
                else
                {
                    Important.Instance().isFavorites = 0;
                    Important.Instance().isSelectFavorites = false;
                    Important.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
                }
                // The picture name is stored in the dialog before its tile is highlighted below.
                Important.Instance().securityPicName = ImportantInfo[selectListIndex].picname;

                // The position of picname plus ".png" in securityImg is used as an index into
                // picList.Controls, which assumes the tiles are in the same order as the images.
                int index = securityImg.Images.IndexOfKey(ImportantInfo[selectListIndex].picname + ".png");
                Important.Instance().picList.Controls[index].BackColor = FormConstUtil.inBlue;
                // Every tile except the one at index is set to white, so only the record's picture
                // stays inBlue. For example, with index 2, tiles 0, 1, 3 and so on become white.
                foreach (Control btem in Important.Instance().picList.Controls)
                {
                    if (index != i)
                    {
                        btem.BackColor = Color.White;
                    }
                    i++;
                }

                // The important branch tests showInfo rather than showPassword, because its secret
                // is the info text.
                if (showInfo.Text != "●●●●●●●●")
                {
                    Important.Instance().infoText.Text = showInfo.Text;
                    Important.Instance().ShowDialog(this);
                }
                else
                {
                    if (Important.Instance().isAuth == 1)
                    {
                        TransController.Instance().ReadPass(ImportantInfo[selectListIndex].index, 0);
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                    }
                    else
                    {
                        TransController.Instance().ReadPass(ImportantInfo[selectListIndex].index, 0);
                        Transparent.Instance().ShowRotation(this);
                    }
                }
            }

            else   //收藏
            {
                // favoritesFlag picks the dialog for a favorites record: 1 uses WEB, 2 uses APP,
                // and 3 uses Important.
                if (favoritesFlag == 1)  //收藏web
                {
                    // An empty favorites list opens no dialog, so the glass panel shown above is
                    // taken down before returning.
                    if (FavoritesInfo.Count == 0)
                    {
                        glassBack.CloseWaitingPanel();
                        return;
                    }
                    // Search rows are mapped into FavoritesInfo by index, just as in the web
                    // branch. If there is no match, the old selectListIndex stays.
                    if (searchItem.Count != 0)
                    {
                        foreach (var etem in FavoritesInfo)
                        {
                            if (etem.index == searchItem[selectSearchIndex].index)
                            {
                                selectListIndex = 0;  //解决搜索后重要信息选择图片问题
                                selectListIndex = weblistCount;
                                break;  //这时候已经指向了最终选择的列表对象
                            }
                            weblistCount++;
                        }
                    }
                    else
                    {
                        if (column != 255)
                        {
                            foreach (var etem in FavoritesInfo)
                            {
                                if (selectItemIndex == etem.index)   //若实在无信息条中点击修改按钮的话，在重要信息区存在问题
                                {
                                    selectListIndex = weblistCount;
                                    break;
                                }
                                weblistCount++;
                            }
                        }
                    }
                    // The favorites web path fills the same WEB controls as the plain web path,
                    // but from FavoritesInfo.
                    WEB.Instance().appnameText.Text = FavoritesInfo[selectListIndex].account;
                    WEB.Instance().urlText.Text = FavoritesInfo[selectListIndex].url;
                    WEB.Instance().usernameText.Text = FavoritesInfo[selectListIndex].username;
                    WEB.Instance().infoText.Text = FavoritesInfo[selectListIndex].custominfo1;
                    WEB.Instance().folderType.Text = FavoritesInfo[selectListIndex].filename;
                    // The password box is filled from showPassword before the mask test. So when
                    // the password is still masked, it holds the mask text until the read result
                    // arrives.
                    WEB.Instance().passwordText.Text = showPassword.Text; //传密码

                    WEB.Instance().picName = FavoritesInfo[selectListIndex].picname;
                    WEB.Instance().T = FavoritesInfo[selectListIndex].T;
                    WEB.Instance().module[0] = FavoritesInfo[selectListIndex].moduleTypeIndex;
                    WEB.Instance().module[1] = FavoritesInfo[selectListIndex].moduleIndex;

                    // A favorites web record is tested with category 0 patterns, so it must carry
                    // web-style flag bytes for the toggles to turn on.
                    if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                    {
                        WEB.Instance().isAuth = 1;
                        WEB.Instance().isCheck = true;
                        WEB.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_on;
                    }
                    else
                    {
                        WEB.Instance().isAuth = 0;
                        WEB.Instance().isCheck = false;
                        WEB.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
                    }

                    if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                    {
                        WEB.Instance().isFavorites = 1;
                        WEB.Instance().isSelectFavorites = true;
                        WEB.Instance().addFavorites.Image = global::NoPass.Properties.Resources.fav;
                    }
                    else
                    {
                        WEB.Instance().isFavorites = 0;
                        WEB.Instance().isSelectFavorites = false;
                        WEB.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
                    }

                    // When the password is already shown, the dialog opens at once. Otherwise the
                    // same read and prompt sequence as for plain records starts.
                    if (showPassword.Text != "●●●●●●●●")
                    {
                        WEB.Instance().passwordText.Text = showPassword.Text;
                        WEB.Instance().ShowDialog(this);
                    }
                    else
                    {
                        if (WEB.Instance().isAuth == 1)
                        {
                            TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                            WarningWindow.Instance().Dispose();
                            WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        }
                        else
                        {
                            TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                            Transparent.Instance().ShowRotation(this);
                        }
                    }

                }
                else if (favoritesFlag == 2)    //收藏APP
                {
                    // As in the web favorites path, an empty favorites list closes the waiting
                    // panel and returns before any indexing.
                    if (FavoritesInfo.Count == 0)
                    {
                        glassBack.CloseWaitingPanel();
                        return;
                    }
                    // The app favorites path maps its row with applistCount in the same way as the
                    // plain app branch.
                    if (searchItem.Count != 0)
                    {
                        foreach (var etem in FavoritesInfo)
                        {
                            if (etem.index == searchItem[selectSearchIndex].index)
                            {
                                selectListIndex = 0;  //解决搜索后重要信息选择图片问题
                                selectListIndex = applistCount;
                                break;  //这时候已经指向了最终选择的列表对象
                            }
                            applistCount++;
                        }
                    }
                    else
                    {
                        if (column != 255)
                        {
                            foreach (var etem in FavoritesInfo)
                            {
                                if (selectItemIndex == etem.index)   //若实在无信息条中点击修改按钮的话，在重要信息区存在问题
                                {
                                    selectListIndex = applistCount;
                                    break;
                                }
                                applistCount++;
                            }
                        }
                    }

                    // The combo box and image list are set up as in the plain app branch before
                    // the icon is chosen.
                    APP.Instance().selectImgList = appClassifyImg;
                    APP.Instance().comboBox1.Text = "效率";
                    APP.Instance().comboBox1_SelectedIndexChanged(null, null);
                    APP.Instance().picName = FavoritesInfo[selectListIndex].picname;
                    APP.Instance().showPic.Image = appImg.Images[FavoritesInfo[selectListIndex].picname + ".png"];
                    APP.Instance().appnameText.Text = FavoritesInfo[selectListIndex].account;
                    APP.Instance().usernameText.Text = FavoritesInfo[selectListIndex].username;
                    APP.Instance().infoText.Text = FavoritesInfo[selectListIndex].custominfo1;
                    // The password text is copied before the mask test, as in the web favorites
                    // path.
                    APP.Instance().passwordText.Text = showPassword.Text;
                    // Category 1 patterns are used, so only app-style flags turn on verification
                    // or favorite here.
                    if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                    {
                        APP.Instance().isAuth = 1;
                        APP.Instance().isCheck = true;
                        APP.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_on;
                    }
                    else
                    {
                        APP.Instance().isAuth = 0;
                        APP.Instance().isCheck = false;
                        APP.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
                    }
                    if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                    {
                        APP.Instance().isFavorites = 1;
                        APP.Instance().isSelectFavorites = true;
                        APP.Instance().addFavorites.Image = global::NoPass.Properties.Resources.fav;
                    }
                    else
                    {
                        APP.Instance().isFavorites = 0;
                        APP.Instance().isSelectFavorites = false;
                        APP.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
                    }

                    // The dialog opens directly only when the password is not masked.
                    if (showPassword.Text != "●●●●●●●●")
                    {
                        APP.Instance().passwordText.Text = showPassword.Text;
                        APP.Instance().ShowDialog(this);
                    }
                    else
                    {
                        if (APP.Instance().isAuth == 1)
                        {
                            TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                            WarningWindow.Instance().Dispose();
                            WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        }
                        else
                        {
                            TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                            Transparent.Instance().ShowRotation(this);
                        }
                    }
                }
                else if (favoritesFlag == 3)     //收藏Important
                {
                    // The important favorite path sets the picture highlight as the plain
                    // important path does.
                    if (FavoritesInfo.Count == 0)
                    {
                        glassBack.CloseWaitingPanel();
                        return;
                    }
                    // Search rows are mapped into FavoritesInfo by matching index values.
                    if (searchItem.Count != 0)
                    {
                        foreach (var etem in FavoritesInfo)
                        {
                            if (etem.index == searchItem[selectSearchIndex].index)
                            {
                                selectListIndex = 0;  //解决搜索后重要信息选择图片问题
                                selectListIndex = applistCount;
                                break;  //这时候已经指向了最终选择的列表对象
                            }
                            applistCount++;
                        }
                    }
                    else
                    {
                        if (column != 255)
                        {
                            foreach (var etem in FavoritesInfo)
                            {
                                if (selectItemIndex == etem.index)   //若实在无信息条中点击修改按钮的话，在重要信息区存在问题
                                {
                                    selectListIndex = applistCount;
                                    break;
                                }
                                applistCount++;
                            }
                        }
                    }
                    // Unlike the plain important branch, the info text is first filled from the
                    // record and may be replaced from showInfo below.
                    Important.Instance().appnameText.Text = FavoritesInfo[selectListIndex].account;
                    Important.Instance().infoText.Text = FavoritesInfo[selectListIndex].custominfo1;
                    Important.Instance().securityPicName = FavoritesInfo[selectListIndex].picname;
                    // i counts tile positions for the highlight loop.
                    int i = 0;
                    // As above, the image's position in securityImg picks the tile in picList, and
                    // all other tiles are set to white.
                    int index = securityImg.Images.IndexOfKey(FavoritesInfo[selectListIndex].picname + ".png");
                    Important.Instance().picList.Controls[index].BackColor = FormConstUtil.inBlue;
                    foreach (Control btem in Important.Instance().picList.Controls)
                    {
                        if (index != i)
                        {
                            btem.BackColor = Color.White;
                        }
                        i++;
                    }
                    // Important favorites are matched against category 2 patterns.
                    if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                    {
                        Important.Instance().isAuth = 1;
                        Important.Instance().isCheck = true;
                        Important.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_on;
                    }
                    else
                    {
                        Important.Instance().isAuth = 0;
                        Important.Instance().isCheck = false;
                        Important.Instance().verifySwitch.Image = global::NoPass.Properties.Resources.check_box_off;
                    }
                    if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                    {
                        Important.Instance().isFavorites = 1;
                        Important.Instance().isSelectFavorites = true;
                        Important.Instance().addFavorites.Image = global::NoPass.Properties.Resources.fav;
                    }
                    else
                    {
                        Important.Instance().isFavorites = 0;
                        Important.Instance().isSelectFavorites = false;
                        Important.Instance().addFavorites.Image = global::NoPass.Properties.Resources.nofav;
                    }


                    // The important favorites path tests showInfo, as the plain important branch
                    // does.
                    if (showInfo.Text != "●●●●●●●●")
                    {
                        Important.Instance().infoText.Text = showInfo.Text;
                        Important.Instance().ShowDialog(this);
                    }
                    else
                    {
                        if (Important.Instance().isAuth == 1)
                        {
                            TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                            WarningWindow.Instance().Dispose();
                            WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        }
                        else
                        {
                            TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, 0);
                            Transparent.Instance().ShowRotation(this);
                        }
                    }
                }
            }

        }



        /// <summary>
        /// Finds the clicked item's position among fpManage's drop-down items and uses it as an
        /// index into FPName. For example, clicking the third item gives selectFpIndex 2 and
        /// fpIndex FPName[2].index. The menu order must therefore match FPName order.
        /// </summary>
        public void FP_Click(object sender, EventArgs e)
        {
            selectFpIndex = 0;
            foreach (ToolStripMenuItem fp in fpManage.DropDownItems)
            {
                if (sender.Equals(fp))
                {
                    break;
                }
                selectFpIndex++;
            }
            // The entry's index is narrowed to a Byte for fpIndex.
            fpIndex = (Byte)FPName[selectFpIndex].index;
            // fpName is set to the menu item's text, not to any field of the FPName entry.
            fpName = ((ToolStripMenuItem)sender).Text;
            // The waiting panel and the modal FPManage dialog follow once fpIndex and fpName are
            // set.
            glassBack.ShowWaitingPanel();
            FPManage.Instance().ShowDialog(this);
        }

        /// <summary>
        /// Creates a fingerprint menu item and inserts it just before the last drop-down item, so
        /// that last item always stays at the end. For example, with two fingerprints plus that
        /// last item, the new item goes in at position 2.
        /// </summary>
        public void addItemToFPManage(string fpname)
        {
            ToolStripMenuItem _fpitem = new ToolStripMenuItem();
            _fpitem.Name = "fpitem";
            _fpitem.Size = new System.Drawing.Size(152, 22);
            _fpitem.Text = fpname;
            // The click handler is taken from MainFunction.Instance(), so clicks reach the
            // singleton's FP_Click.
            _fpitem.Click += new EventHandler(MainFunction.Instance().FP_Click);
            // The insert position is read from the singleton's fpManage, but the item is inserted
            // into this instance's fpManage.
            fpManage.DropDownItems.Insert(MainFunction.Instance().fpManage.DropDownItems.Count - 1, _fpitem);
        }

        /// <summary>
        /// Starts a device sync from the menu and shows the rotation overlay while the request is
        /// pending.
        /// </summary>
        private void synDnumAndFPInfo_Click(object sender, EventArgs e)  //手动同步
        {
            // isAutoSynFP is cleared first, so that this sync is marked as started by the user and
            // not automatic.
            isAutoSynFP = false;
            TransController.Instance().SynDeviceInfo();
            Transparent.Instance().ShowRotation(this);
        }
        /// <summary>
        /// Fills the About dialog's version labels and shows it modally.
        /// </summary>
        private void about_Click_1(object sender, EventArgs e)
        {
            // The hardware string is built as L, local versions 3 and 2, R, then the M0 and M4
            // versions. For example, values 1, 5, 2 and 7 give "L1.5R2.7".
            About.Instance().HardwareVersion.Text = "L" + DeviceSoftUpdater.Instance().getLocalDevVer(3).ToString() + "." + DeviceSoftUpdater.Instance().getLocalDevVer(2).ToString() + "R" + DeviceSoftUpdater.Instance().getM0Ver().ToString() + "." + DeviceSoftUpdater.Instance().getM4Ver().ToString();
            About.Instance().SoftwareVersion.Text = Properties.Resources.Version;
            // The waiting panel is shown before the modal About dialog, as it is before every
            // other dialog in this file.
            glassBack.ShowWaitingPanel();
            About.Instance().ShowDialog(this);
        }

        /// <summary>
        /// Shows contextMenuStrip6 just below the clicked label and hides showPanel.
        /// </summary>
        private void add_Click(object sender, EventArgs e)
        {
            // isClick is set and the label's colour changes to titleClickBackColor, marking the
            // title label as pressed while the menu is open.
            isClick = true;
            showPanel.Visible = false;
            Label add = sender as Label;
            add.BackColor = titleClickBackColor;
            // The label's position is relative to the form, so the form's Left and Top are added
            // to get screen coordinates, plus offsets of 2 and 75. For example, a label at
            // (100,10) on a form at (200,300) gives (302,385).
            Point p = new Point(add.Left + this.Left + 2, add.Top + this.Top + 75);
            contextMenuStrip6.Show(p);
        }

        /// <summary>
        /// Filters the active list on each key release. searchItem and existCount are cleared
        /// first, so every key release starts a new search. Matches are added both to infoList and
        /// to searchItem in the same order, and edit_Click relies on that order to map a result row
        /// back to a record.
        /// </summary>
        private void toolStripTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            showPanel.Visible = false;
            searchItem.Clear();
            existCount = 0;
            if (infotype == 0)//web
            {
                // Empty text in the web branch reloads the full list and returns, leaving
                // searchItem empty, so edit_Click falls back to selectItemIndex.
                if (((Control)sender).Text == "")
                {
                    existCount = 0;   //重新从0开始查找
                    deviceListAddItem(WebInfo, 0, null);
                    return;
                }

                // Web records match if the text occurs in the account, URL or filename. The other
                // branches search only the account.
                foreach (var etem in WebInfo)
                {
                    if (etem.account.Contains(((Control)sender).Text) || etem.url.Contains(((Control)sender).Text) || etem.filename.Contains(((Control)sender).Text))
                    {
                        exist = true;           //搜索到结果
                        existCount++;
                        // The first match clears the list, so old rows disappear only once there
                        // is something new to show.
                        if (existCount == 1)
                        {
                            infoList.Items.Clear();   //重新搜索，把原来结果干掉只显示最新结果
                            deviceListAddItem(etem);
                            searchItem.Add(etem);
                        }
                        else
                        {
                            deviceListAddItem(etem);
                            searchItem.Add(etem);
                        }
                    }
                    else if (existCount == 0 && exist == true)
                    {
                        exist = false;   //没搜索到结果
                        infoList.Items.Clear();
                    }
                }
            }
            else if (infotype == 1)//app
            {
                // There is no return here, so the loop below still runs. Because Contains with an
                // empty string is true, every record matches, the list is cleared at the first one
                // and rebuilt record by record, and searchItem ends up holding all of them.
                if (((Control)sender).Text == "")
                {
                    existCount = 0;   //重新从0开始查找
                    deviceListAddItem(APPInfo, 0, null);
                }

                // Only the account field is compared for app records.
                foreach (var etem in APPInfo)
                {
                    if (etem.account.Contains(((Control)sender).Text))
                    {
                        exist = true;           //搜索到结果
                        existCount++;
                        if (existCount == 1)
                        {
                            infoList.Items.Clear();   //重新搜索，把原来结果干掉只显示最新结果
                            deviceListAddItem(etem);
                            searchItem.Add(etem);
                        }
                        else
                        {
                            deviceListAddItem(etem);
                            searchItem.Add(etem);
                        }
                    }
                    else if (existCount == 0 && exist == true)
                    {
                        exist = false;   //没搜索到结果
                        infoList.Items.Clear();
                    }
                }
            }
            else if (infotype == 2)//sec
            {
                // Here too the loop runs after the reload, so every important record is added
                // again and put into searchItem.
                if (((Control)sender).Text == "")  //如果text为空的话，要重新加载所有列表
                {
                    existCount = 0;   //重新从0开始查找
                    deviceListAddItem(ImportantInfo, 0, securityImg);
                }

                foreach (var etem in ImportantInfo)
                {
                    // Important records are matched by account only, in the same way as app
                    // records.
                    if (etem.account.Contains(((Control)sender).Text))
                    {
                        exist = true;   //搜到结果
                        existCount++;
                        if (existCount == 1)
                        {
                            infoList.Items.Clear();   //查找到第一次结果要先清除以往结果
                            searchItem.Add(etem);
                            deviceListAddItem(etem);
                        }
                        else
                        {
                            deviceListAddItem(etem);
                            searchItem.Add(etem);
                        }
                    }
                    else if (existCount == 0 && exist == true)
                    {
                        exist = false;   //没搜索到东西
                        infoList.Items.Clear();
                    }
                }
            }
            else//收藏夹
            {
                // This branch casts the sender to TextBox, while the others cast to Control, so it
                // needs a TextBox sender.
                if (((TextBox)sender).Text == "")
                {
                    existCount = 0;   //重新从0开始查找
                    deviceListAddItem(FavoritesInfo);
                }
                foreach (var etem in FavoritesInfo)
                {
                    if (etem.account.Contains(((TextBox)sender).Text))
                    {
                        exist = true;           //搜索到结果
                        existCount++;
                        if (existCount == 1)
                        {
                            infoList.Items.Clear();   //重新搜索，把原来结果干掉只显示最新结果
                            // Favorites rows are added through the overload that takes a true
                            // argument, unlike the other branches.
                            deviceListAddItem(etem, true);
                            searchItem.Add(etem);
                        }
                        else
                        {
                            deviceListAddItem(etem, true);
                            searchItem.Add(etem);
                        }
                    }
                    else if (existCount == 0 && exist == true)
                    {
                        exist = false;   //没搜索到结果
                        infoList.Items.Clear();
                    }
                }
            }
        }
    }
}
