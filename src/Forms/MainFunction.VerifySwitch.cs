/*
 * Flips whether the selected password-book entry requires authentication, then sends the change
 * through TransController. The handler toggles isAuth and finds the entry's position in the list
 * for the current infotype. When favoritesFlag is 1, 2 or 3 it finds the position again in
 * FavoritesInfo, and that result replaces the first. From the chosen entry it rebuilds the flag
 * with the new authentication bit and builds modifyUrl through TransPacketFactory. A masked
 * password box leads to a ReadPass request, and to a fingerprint prompt and early return when
 * authentication is being switched off. A plain-text box leads to ModifyPass, and every path that
 * reaches the end shows the rotation overlay.
 */
using System;
using System.Windows.Forms;
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Utils;
using NoPass.Observer;
using Microsoft.Win32;
using mshtml;

namespace NoPass.Forms
{
    /// <summary>
    /// 密码本界面
    /// </summary>
    public partial class MainFunction : NoPass.shadow.SkinMain, ComObserver,TransObserver
    {
        #region 修改密码认证方式按钮被点击

        /// <summary>
        /// Click handler for the authentication switch. The early returns skip both the final
        /// isCircle = true and the rotation overlay, so those two only happen when the handler runs
        /// to its end.
        /// </summary>
        private void verifyAgainSwitch_Click(object sender, EventArgs e)
        {
            // The handler treats selectListIndex 1000 as no selection. It only shows the prompt
            // and returns, so no field, flag or request changes on this path.
            if (selectListIndex == 1000)
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("请选择修改项", 0, this, 2000);
                return;
            }

            // These fields are set before every later return, so they keep these values even when
            // the handler stops at the fingerprint prompt. isCircle stays false unless the last
            // lines are reached.
            isEditSelect = false;//不是直接点编辑转过来的
            isCircle = false;
            isFavClick = false;

            isTwoVerify = true;//由勾选按钮的点击事件转过来的

            isEdit = true; //是编辑密码点击的密码库中的编辑按钮

            // item_flag stays empty if the stored flag matches none of the compared patterns, and
            // that empty value then goes into makeUrl.
            string item_flag = "";

            string moduleUrl = "";

            // Each counter holds a position in the list being scanned, not an item index value.
            // One is used for the search match and the other for the category match.
            int wIndex = 0;//在web列表中的index/
            int wIndex_1 = 0;//在web列表中选中项的index/

            #region
            // Toggles the authentication bit: 1 becomes 0, and any other value becomes 1. Every
            // flag choice and fingerprint check below reads the toggled value.
            if (isAuth == 1)   
            {
                isAuth = 0;
            }
            else
            {
                isAuth = 1;
            }
            if (this.infotype == 0)   //web
            {
                // A non-empty search result list takes priority. The entry at selectSearchIndex is
                // matched against WebInfo by its index field, and the matching position becomes
                // selectListIndex. If nothing matches, selectListIndex keeps its earlier value.
                if (this.searchItem.Count != 0)  //搜索结果
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in WebInfo)
                    {
                        if (info.index == searchItem[this.selectSearchIndex].index)
                        {
                            this.selectListIndex = 0;
                            this.selectListIndex = wIndex;
                            break;
                        }
                        wIndex++;
                    }
                }
                else if (this.column != 255) //点击了下分类列表
                {
                    // With no search, a column other than 255 maps selectItemIndex, which is an
                    // item index, to a list position. For example, if the entry whose index is 7
                    // sits third in WebInfo and selectItemIndex is 7, selectListIndex becomes 2.
                    foreach (NoPass.Utils.PassWordLibInfo info in WebInfo)
                    {
                        if (this.selectItemIndex == info.index)
                        {
                            this.selectListIndex = wIndex_1;
                            break;
                        }
                        wIndex_1++;
                    }
                }
                #region
                // The stored flag is compared against both authentication variants of each
                // pattern, so only the third argument changes. For example, a stored MakeFlag(0,
                // 1, 0) with isAuth now 1 gives item_flag = MakeFlag(0, 1, 1).
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1))
                {
                    item_flag = Util.MakeFlag(0, 0, isAuth); //区分是否认证
                }
                else if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0))
                {
                    item_flag = Util.MakeFlag(0, 1, isAuth); //区分是否认证
                }

                // T decides how the URL is built: 3 passes url as stored, and 6 prefixes it with
                // the module type and module indexes converted to strings. For any other T this
                // branch leaves modifyUrl with its previous value.
                if (WebInfo[selectListIndex].T == 3)
                {
                    modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname,
                    WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, WebInfo[selectListIndex].url, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, 3);
                }
                else if (WebInfo[selectListIndex].T == 6)
                {
                    moduleUrl = Util.byteToString(WebInfo[selectListIndex].moduleTypeIndex) + Util.byteToString(WebInfo[selectListIndex].moduleIndex) + WebInfo[selectListIndex].url;
                    modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname,
                    WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, moduleUrl, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, 6);
                }
                #endregion 
                // The masked text means the real password is not shown. The entry's index is kept
                // in modifyItemIndex, and a read of that entry is requested with byte 0.
                if (showPassword.Text == "●●●●●●●●")
                {
                    modifyItemIndex = WebInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(WebInfo[selectListIndex].index, (byte)0); //读取密码
                    // When authentication is being switched off, the handler shows the waiting
                    // panel and the fingerprint prompt and returns. The favorites block,
                    // ModifyPass and the rotation overlay are all skipped. When it is being
                    // switched on, the read is requested and execution goes on.
                    if (isAuth == 0)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            else if (this.infotype == 1)
            {
                // Same position lookup as the web branch, done against APPInfo.
                if (this.searchItem.Count != 0)  //搜索结果
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in APPInfo)
                    {
                        if (info.index == searchItem[this.selectSearchIndex].index)
                        {
                            this.selectListIndex = 0;
                            this.selectListIndex = wIndex;
                            break;
                        }
                        wIndex++;
                    }
                }
                else if (this.column != 255) //点击了下分类列表
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in APPInfo)
                    {
                        if (this.selectItemIndex == info.index)
                        {
                            this.selectListIndex = wIndex_1;
                            break;
                        }
                        wIndex_1++;
                    }
                }
                // These entries use 1 as the first MakeFlag argument. The second argument carries
                // over and the third takes the new isAuth, as in the web branch.
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1))
                {
                    item_flag = Util.MakeFlag(1, 0, isAuth); //区分是否认证
                }
                else if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0))
                {
                    item_flag = Util.MakeFlag(1, 1, isAuth); //区分是否认证
                }
                // The last argument is always 3 here, and url is passed unchanged whatever the
                // entry's T is.
                modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, APPInfo[selectListIndex].index, APPInfo[selectListIndex].picname,
                    APPInfo[selectListIndex].account, APPInfo[selectListIndex].filename, APPInfo[selectListIndex].url, APPInfo[selectListIndex].username, APPInfo[selectListIndex].custominfo1, 3);
                if (showPassword.Text == "●●●●●●●●")
                {
                    modifyItemIndex = APPInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(APPInfo[selectListIndex].index, (byte)0);
                    if (isAuth == 0)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            else if (this.infotype == 2)
            {
                // Same position lookup, done against ImportantInfo.
                if (this.searchItem.Count != 0)  //搜索结果
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in ImportantInfo)
                    {
                        if (info.index == searchItem[this.selectSearchIndex].index)
                        {
                            this.selectListIndex = 0;
                            this.selectListIndex = wIndex;
                            break;
                        }
                        wIndex++;
                    }
                }
                else if (this.column != 255) //点击了下分类列表
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in ImportantInfo)
                    {
                        if (this.selectItemIndex == info.index)
                        {
                            this.selectListIndex = wIndex_1;
                            break;
                        }
                        wIndex_1++;
                    }
                }
                // These entries use 2 as the first MakeFlag argument, with the same carry-over of
                // the second argument.
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1))
                {
                    item_flag = Util.MakeFlag(2, 0, isAuth); //区分是否认证
                }
                else if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0))
                {
                    item_flag = Util.MakeFlag(2, 1, isAuth); //区分是否认证
                }
                modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, ImportantInfo[selectListIndex].index, ImportantInfo[selectListIndex].picname,
                    ImportantInfo[selectListIndex].account, ImportantInfo[selectListIndex].filename, ImportantInfo[selectListIndex].url, ImportantInfo[selectListIndex].username, ImportantInfo[selectListIndex].custominfo1, 3);
                // Same masked-password handling as the other branches: a read request, then a
                // return only when authentication is being switched off.
                if (showPassword.Text == "●●●●●●●●")
                {
                    modifyItemIndex = ImportantInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(ImportantInfo[selectListIndex].index, (byte)0);
                    if (isAuth == 0)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            #endregion
            #region
            wIndex = 0;
            wIndex_1 = 0;
            // This block runs after the infotype block. So when favoritesFlag is 1, 2 or 3, the
            // selectListIndex, item_flag and modifyUrl it produces replace the ones computed
            // above. Value 1 uses the first-argument-0 flag patterns, 2 uses 1, and 3 uses 2, all
            // over FavoritesInfo.
            if (favoritesFlag == 1)
            {
                // wIndex and wIndex_1 are reset after the infotype block, so the position found
                // here counts from the start of FavoritesInfo.
                if (this.searchItem.Count != 0)  //搜索结果
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in FavoritesInfo)
                    {
                        if (info.index == searchItem[this.selectSearchIndex].index)
                        {
                            this.selectListIndex = 0;
                            this.selectListIndex = wIndex;
                            break;
                        }
                        wIndex++;
                    }
                }
                else if (this.column != 255) //点击了下分类列表
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in FavoritesInfo)
                    {
                        if (this.selectItemIndex == info.index)
                        {
                            this.selectListIndex = wIndex_1;
                            break;
                        }
                        wIndex_1++;
                    }
                }
                // If the stored flag matches neither pattern, item_flag keeps the value set in the
                // infotype block, because it is not cleared before this point.
                if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1))
                {
                    item_flag = Util.MakeFlag(0, 0, isAuth); //区分是否认证
                }
                else if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0))
                {
                    item_flag = Util.MakeFlag(0, 1, isAuth); //区分是否认证
                }

                // Unlike the web branch, an entry whose T is neither 3 nor 6 still gets a makeUrl
                // call, with an empty url. The entry's own T is passed as the last argument
                // instead of a fixed 3.
                string item_url_1 = "";
                if (FavoritesInfo[selectListIndex].T == 3)
                {
                    item_url_1 = FavoritesInfo[selectListIndex].url;
                }
                else if (FavoritesInfo[selectListIndex].T == 6)
                {
                    item_url_1 = Util.byteToString(FavoritesInfo[selectListIndex].moduleTypeIndex) + Util.byteToString(FavoritesInfo[selectListIndex].moduleIndex) + FavoritesInfo[selectListIndex].url;
                }

                modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname,
                FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, item_url_1, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, FavoritesInfo[selectListIndex].T);
                // With a masked password and authentication switched on, the infotype block has
                // already requested one read, so this can issue a second ReadPass for the same
                // click.
                if (showPassword.Text == "●●●●●●●●")
                {
                    modifyItemIndex = FavoritesInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, (byte)0);
                    if (isAuth == 0)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            else if (favoritesFlag == 2)
            {
                if (this.searchItem.Count != 0)  //搜索结果
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in FavoritesInfo)
                    {
                        if (info.index == searchItem[this.selectSearchIndex].index)
                        {
                            this.selectListIndex = 0;
                            this.selectListIndex = wIndex;
                            break;
                        }
                        wIndex++;
                    }
                }
                else if (this.column != 255) //点击了下分类列表
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in FavoritesInfo)
                    {
                        if (this.selectItemIndex == info.index)
                        {
                            this.selectListIndex = wIndex_1;
                            break;
                        }
                        wIndex_1++;
                    }
                }
                // Favorites under flag value 2 are matched with first argument 1, like APPInfo
                // entries.
                if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1))
                {
                    item_flag = Util.MakeFlag(1, 0, isAuth); //区分是否认证
                }
                else if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0))
                {
                    item_flag = Util.MakeFlag(1, 1, isAuth); //区分是否认证
                }
                // As in the APPInfo branch, the url goes through unchanged and the last argument
                // is fixed at 3.
                modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname,
                FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, FavoritesInfo[selectListIndex].url, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, 3);
                if (showPassword.Text == "●●●●●●●●")
                {
                    modifyItemIndex = FavoritesInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, (byte)0);
                    if (isAuth == 0)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            else if (favoritesFlag == 3)
            {
                if (this.searchItem.Count != 0)  //搜索结果
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in FavoritesInfo)
                    {
                        if (info.index == searchItem[this.selectSearchIndex].index)
                        {
                            this.selectListIndex = 0;
                            this.selectListIndex = wIndex;
                            break;
                        }
                        wIndex++;
                    }
                }
                else if (this.column != 255) //点击了下分类列表
                {
                    foreach (NoPass.Utils.PassWordLibInfo info in FavoritesInfo)
                    {
                        if (this.selectItemIndex == info.index)
                        {
                            this.selectListIndex = wIndex_1;
                            break;
                        }
                        wIndex_1++;
                    }
                }
                // Favorites under flag value 3 are matched with first argument 2, like
                // ImportantInfo entries.
                if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1))
                {
                    item_flag = Util.MakeFlag(2, 0, isAuth); //区分是否认证
                }
                else if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0))
                {
                    item_flag = Util.MakeFlag(2, 1, isAuth); //区分是否认证
                }
                // Same fixed last argument 3 and unchanged url as the ImportantInfo branch.
                modifyUrl = TransPacketFactory.Instance().makeUrl(item_flag, FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname,
                FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, FavoritesInfo[selectListIndex].url, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, 3);
                if (showPassword.Text == "●●●●●●●●")
                {
                    modifyItemIndex = FavoritesInfo[selectListIndex].index;
                    TransController.Instance().ReadPass(FavoritesInfo[selectListIndex].index, (byte)0);
                    if (isAuth == 0)
                    {
                        glassBack.ShowWaitingPanel();
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                        return;
                    }
                }
            }
            #endregion
            // Plain text in the box is sent as the new password. The call passes selectItemIndex,
            // not the list position or modifyItemIndex, together with the modifyUrl built above
            // and an empty string.
            if (showPassword.Text != "●●●●●●●●")
            {
                TransController.Instance().ModifyPass(selectItemIndex, modifyUrl, "", showPassword.Text);  //修改密码
            }
            // Reached whenever no early return fired. That includes a masked password with
            // authentication switched on, where ModifyPass is not called and only the read request
            // has gone out.
            isCircle = true;
            Transparent.Instance().ShowRotation(this);
        }
        #endregion
    }
}
