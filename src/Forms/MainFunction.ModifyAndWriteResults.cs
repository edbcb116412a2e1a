/*
 * Applies a finished password change to the form's in-memory lists and widgets, and reacts to the
 * timeout of a change and to the result of a password write. onModifyPassFinishDelegateMethod
 * parses the changed record out of url and rebuilds the key of the record as it was with
 * TransPacketFactory.makeUrl. It passes both to Util.ModifyPassWord, then swaps the new record
 * into WebInfo, APPInfo or ImportantInfo (chosen by infotype), into searchItem and FavoritesInfo,
 * and refreshes the detail labels, the infoList row and the two switch images. It reads
 * selectListIndex, selectSearchIndex, infotype and favoritesFlag as they stand when it is called,
 * so these must already point at the edited record. onWritePassTransResultDelegateMethod advances
 * or ends a multi-record store driven through WebInfoStored and, on code 32, raises and saves the
 * local sync data version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.CustomView;
using System.Drawing.Drawing2D;
using NoPass.Properties;
using NoPass.Utils;
using NoPass.shadow;
using NoPass.Factory;
using System.Management;
using NoPass.Observer;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        /// <summary>
        /// url carries the changed record in packed form and encryptedPass its password. Every path
        /// replaces a record in place with RemoveAt followed by Insert at the same index, so
        /// positions and the saved selection indexes stay valid. Reads after the swap, such as
        /// WebInfo[selectListIndex].flag, therefore return the new record, not the old one.
        /// </summary>
        public void onModifyPassFinishDelegateMethod(String url, String username, byte[] encryptedPass)
        {
            // i, j and m are positions counted by hand inside foreach loops, so that the matched
            // entry can be removed or replaced by index once the loop finds it.
            int i = 0;
            int j = 0;
            // Set when the favourites loop finds an entry whose key equals tempUrl; if it stays
            // false, the new record is appended to FavoritesInfo instead.
            bool isResult = false;

            // Holds the key of the selected record as it was before the change. Each branch builds
            // it before the record is replaced, because it is read from the very slot that gets
            // overwritten. It is then given to Util.ModifyPassWord and compared against the
            // favourites.
            String tempUrl;
            PassWordLibInfo crypto = new PassWordLibInfo();
            // The parsed new record; its flag, T and module indexes drive every decision below.
            crypto = Util.DataSplit(url);

            // infotype picks which list the selection refers to. Only 0, 1 and 2 have branches,
            // and each reads its list at selectListIndex.
            if (infotype == 0)
            {
                // For T == 3 the stored url goes into the key as it is; for other values it is
                // prefixed with the module indexes. The test reads T of the new record, and that
                // same value is passed to makeUrl as its last argument.
                if (crypto.T == 3)
                {
                    tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(WebInfo[selectListIndex].flag), WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname, WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, WebInfo[selectListIndex].url, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, crypto.T);
                }
                else
                {
                    // The prefix uses the new record's module indexes and the old record's url.
                    // Example: if the two indexes convert to "a" and "b" and the url is "x", type
                    // is "abx".
                    String type = Util.byteToString(crypto.moduleTypeIndex) + Util.byteToString(crypto.moduleIndex) + WebInfo[selectListIndex].url;
                    tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(WebInfo[selectListIndex].flag), WebInfo[selectListIndex].index, WebInfo[selectListIndex].picname, WebInfo[selectListIndex].account, WebInfo[selectListIndex].filename, type, WebInfo[selectListIndex].username, WebInfo[selectListIndex].custominfo1, crypto.T);
                }
                // The old key, the new packed record and the encrypted password go to
                // Util.ModifyPassWord before any in-memory list is touched.
                Util.ModifyPassWord(tempUrl, url, encryptedPass);

                // Replacing at the same index keeps the new record at selectListIndex, which every
                // line below still reads.
                WebInfo.RemoveAt(selectListIndex);
                WebInfo.Insert(selectListIndex, crypto);

                // The detail labels are filled from the record just inserted.
                showAccount.Text = WebInfo[selectListIndex].account;
                showUrl.Text = WebInfo[selectListIndex].url;
                showUsername.Text = WebInfo[selectListIndex].username;
                showInfo.Text = WebInfo[selectListIndex].custominfo1;

                // When the change came from the edit window, the shown password takes that
                // window's text if it differs from selectPassword, and the window is then closed.
                if (isEditSelect)
                {
                    if (selectPassword != WEB.Instance().passwordText.Text)
                    {
                        this.showPassword.Text = WEB.Instance().passwordText.Text;
                    }
                    WEB.Instance().Close();
                }
                //修改infolist信息
                if (searchItem.Count != 0)
                {
                    // While searchItem has entries, the code addresses the infoList row by
                    // selectSearchIndex and replaces the search entry too; otherwise it uses
                    // selectListIndex.
                    searchItem.RemoveAt(selectSearchIndex);
                    searchItem.Insert(selectSearchIndex, crypto);
                    // Columns 0, 1 and 2 of the row get account, url and filename.
                    this.infoList.Items[this.selectSearchIndex].SubItems[0].Text = crypto.account;
                    this.infoList.Items[this.selectSearchIndex].SubItems[1].Text = crypto.url;
                    this.infoList.Items[this.selectSearchIndex].SubItems[2].Text = crypto.filename;
                }
                else
                {
                    this.infoList.Items[this.selectListIndex].SubItems[0].Text = crypto.account;
                    this.infoList.Items[this.selectListIndex].SubItems[1].Text = crypto.url;
                    this.infoList.Items[this.selectListIndex].SubItems[2].Text = crypto.filename;
                }


                //当编辑界面保存后，关闭编辑界面，然后按钮验证改变
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                {
                    // The code reads a third MakeFlag argument of 1 as re-verify on. Example: a
                    // flag equal to MakeFlag(0, 1, 1) sets both isAuth and isFav to 1, while
                    // MakeFlag(0, 0, 0) sets both to 0.
                    isAuth = 1;
                    this.verifyAgainSwitch.Image = Resources.check_box_on;
                }
                else
                {
                    isAuth = 0;
                    this.verifyAgainSwitch.Image = Resources.check_box_off;
                }

                // A second MakeFlag argument of 1 is read as favourite; the switch image follows
                // isFav.
                if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                {
                    isFav = 1;
                    this.favoritesSwitch.Image = Resources.fav;
                }
                else
                {
                    isFav = 0;
                    this.favoritesSwitch.Image = Resources.nofav;
                }

                //判断情况 1.从非收藏到收藏 2.收藏内修改
                if (Util.byteToString(crypto.flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(0, 1, 1))
                {
                    // For a record that is now a favourite, the favourites entry whose rebuilt key
                    // equals tempUrl is replaced in place. If none matches, the record was not a
                    // favourite before, and it is appended.
                    isResult = false;
                    i = 0;
                    foreach (PassWordLibInfo temp in this.FavoritesInfo)
                    {
                        // Favourites are matched by rebuilding each one's key and comparing it
                        // with the old key. The url part is built the same way as tempUrl was
                        // built: raw for T == 3, prefixed with the module indexes otherwise.
                        String favUrl = temp.T == 3 ? temp.url : Util.byteToString(temp.moduleTypeIndex) + Util.byteToString(temp.moduleIndex) + temp.url;
                        // The break right after the change ends the loop before it steps again
                        // over the list it has just altered.
                        if (tempUrl == TransPacketFactory.Instance().makeUrl(Util.byteToString(temp.flag), temp.index, temp.picname, temp.account, temp.filename, favUrl, temp.username, temp.custominfo1, temp.T))
                        {
                            isResult = true;
                            this.FavoritesInfo.RemoveAt(i);
                            this.FavoritesInfo.Insert(i, crypto);
                            break;
                        }
                        i++;
                    }
                    if (!isResult)
                    {
                        // Reached only when no favourites key matched tempUrl, so a new favourite
                        // lands at the end of the list.
                        this.FavoritesInfo.Add(crypto);
                    }
                }
                else if (Util.byteToString(crypto.flag) == Util.MakeFlag(0, 0, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(0, 0, 1))
                {
                    // For a record that is no longer a favourite, the first favourites entry whose
                    // key matches tempUrl is removed. If none matches, FavoritesInfo is left as it
                    // is.
                    i = 0;
                    foreach (PassWordLibInfo result in this.FavoritesInfo)
                    {
                        // ss stays empty for T values other than 3 and 6, so such entries are
                        // keyed with an empty url part and cannot match through their url.
                        String ss = "";
                        if (result.T == 3)
                        {
                            ss = result.url;
                        }
                        else if (result.T == 6)
                        {
                            ss = Util.byteToString(result.moduleTypeIndex) + Util.byteToString(result.moduleIndex) + result.url;
                        }
                        if (tempUrl == TransPacketFactory.Instance().makeUrl(Util.byteToString(result.flag), result.index, result.picname, result.account, result.filename, ss, result.username, result.custominfo1, result.T))
                        {
                            this.FavoritesInfo.RemoveAt(i);
                            break;
                        }
                        i++;
                    }
                }
                // Re-sorts the list that belongs to the current infotype after the swap.
                this.listSort(this.infotype);
            }
            if (infotype == 1)
            {
                // APPInfo keys are always built with T fixed at 3, so the url field goes in
                // without a module prefix.
                tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(APPInfo[selectListIndex].flag), APPInfo[selectListIndex].index, APPInfo[selectListIndex].picname, APPInfo[selectListIndex].account, APPInfo[selectListIndex].filename, APPInfo[selectListIndex].url, APPInfo[selectListIndex].username, APPInfo[selectListIndex].custominfo1, 3);
                Util.ModifyPassWord(tempUrl, url, encryptedPass);
                //infoType=1
                //修改searchItem内容
                if (searchItem.Count != 0)
                {
                    // The search entry is replaced before APPInfo, so both hold the same new
                    // record.
                    searchItem.RemoveAt(selectSearchIndex);
                    searchItem.Insert(selectSearchIndex, crypto);
                }

                //修改APPInfo内容
                APPInfo.RemoveAt(selectListIndex);
                APPInfo.Insert(selectListIndex, crypto);

                showAccount.Text = APPInfo[selectListIndex].account;
                showUsername.Text = APPInfo[selectListIndex].username;
                showInfo.Text = APPInfo[selectListIndex].custominfo1;

                // Whatever the comparison gives, showPassword ends with the edit window's password
                // text, and the window is closed.
                if (isEditSelect)
                {
                    if (selectPassword != APP.Instance().passwordText.Text)
                    {
                        this.showPassword.Text = APP.Instance().passwordText.Text;
                    }
                    this.showPassword.Text = APP.Instance().passwordText.Text;
                    APP.Instance().Close();
                }

                //显示列表数据
                if (searchItem.Count != 0)
                {
                    // Columns 0 and 1 get account and username. The list that backs the rows is
                    // then passed to deviceListAddItem with 1 and null.
                    this.infoList.Items[this.selectSearchIndex].SubItems[0].Text = crypto.account;
                    this.infoList.Items[this.selectSearchIndex].SubItems[1].Text = crypto.username;
                    this.deviceListAddItem(this.searchItem, 1, null);
                }
                else
                {
                    this.infoList.Items[this.selectListIndex].SubItems[0].Text = crypto.account;
                    this.infoList.Items[this.selectListIndex].SubItems[1].Text = crypto.username;
                    this.deviceListAddItem(this.APPInfo, 1, null);
                }

                // Same flag reading as in the first branch, but with 1 as the first MakeFlag
                // argument for this list.
                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    isAuth = 1;
                    this.verifyAgainSwitch.Image = Resources.check_box_on;
                }
                else
                {
                    isAuth = 0;
                    this.verifyAgainSwitch.Image = Resources.check_box_off;
                }


                if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                {
                    isFav = 1;
                    this.favoritesSwitch.Image = Resources.fav;
                }
                else
                {
                    isFav = 0;
                    this.favoritesSwitch.Image = Resources.nofav;
                }

                //判断情况 1.从非收藏到收藏 2.收藏内修改
                if (Util.byteToString(crypto.flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(1, 1, 1))
                {
                    // Same favourites update as in the first branch, except that every key is
                    // built with T 3 and the url taken as it is.
                    isResult = false;
                    i = 0;
                    foreach (PassWordLibInfo temp in this.FavoritesInfo)
                    {
                        if (tempUrl == TransPacketFactory.Instance().makeUrl(Util.byteToString(temp.flag), temp.index, temp.picname, temp.account, temp.filename, temp.url, temp.username, temp.custominfo1, 3))
                        {
                            isResult = true;
                            this.FavoritesInfo.RemoveAt(i);
                            this.FavoritesInfo.Insert(i, crypto);
                            break;
                        }
                        i++;
                    }
                    if (!isResult)
                    {
                        this.FavoritesInfo.Add(crypto);
                    }

                }
                else if (Util.byteToString(crypto.flag) == Util.MakeFlag(1, 0, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(1, 0, 1))
                {
                    // Removes the matching favourite when the new flag no longer marks the record
                    // as one.
                    i = 0;
                    foreach (PassWordLibInfo temp in this.FavoritesInfo)
                    {
                        if (tempUrl == TransPacketFactory.Instance().makeUrl(Util.byteToString(temp.flag), temp.index, temp.picname, temp.account, temp.filename, temp.url, temp.username, temp.custominfo1, 3))
                        {
                            this.FavoritesInfo.RemoveAt(i);
                            break;
                        }
                        i++;
                    }
                }
                this.listSort(this.infotype);
            }
            if (infotype == 2)
            {
                // ImportantInfo keys are also built with T fixed at 3 and the raw url.
                tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(ImportantInfo[selectListIndex].flag), ImportantInfo[selectListIndex].index, ImportantInfo[selectListIndex].picname, ImportantInfo[selectListIndex].account, ImportantInfo[selectListIndex].filename, ImportantInfo[selectListIndex].url, ImportantInfo[selectListIndex].username, ImportantInfo[selectListIndex].custominfo1, 3);
                Util.ModifyPassWord(tempUrl, url, encryptedPass);
                //infoType=2
                //修改searchItem内容

                if (searchItem.Count != 0)
                {
                    searchItem.RemoveAt(selectSearchIndex);
                    searchItem.Insert(selectSearchIndex, crypto);
                }
                //修改ImportantInfo内容
                ImportantInfo.RemoveAt(selectListIndex);
                ImportantInfo.Insert(selectListIndex, crypto);

                // Only the account label is filled from the record. With the edit window, showInfo
                // and, if it differs from selectPassword, showPassword take that window's
                // infoText.
                showAccount.Text = ImportantInfo[selectListIndex].account;
                if (isEditSelect)
                {
                    if (selectPassword != Important.Instance().infoText.Text)
                    {
                        this.showPassword.Text = Important.Instance().infoText.Text;
                    }
                    this.showInfo.Text = Important.Instance().infoText.Text;
                    Important.Instance().Close();
                }
                //显示列表数据
                if (searchItem.Count != 0)
                {
                    this.infoList.Items[this.selectSearchIndex].SubItems[0].Text = crypto.account;
                    this.deviceListAddItem(this.searchItem, 1, null);
                }
                else
                {
                    this.infoList.Items[this.selectListIndex].SubItems[0].Text = crypto.account;
                    this.deviceListAddItem(this.ImportantInfo, 1, null);
                }

                // Flags for this list use 2 as the first MakeFlag argument.
                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    isAuth = 1;
                    this.verifyAgainSwitch.Image = Resources.check_box_on;
                }
                else
                {
                    isAuth = 0;
                    this.verifyAgainSwitch.Image = Resources.check_box_off;
                }


                if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                {
                    isFav = 1;
                    this.favoritesSwitch.Image = Resources.fav;
                }
                else
                {
                    isFav = 0;
                    this.favoritesSwitch.Image = Resources.nofav;
                }

                //判断情况 1.从非收藏到收藏 2.收藏内修改
                if (Util.byteToString(crypto.flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(2, 1, 1))
                {
                    // Replace-or-append of the favourite, keyed as for ImportantInfo with T 3.
                    isResult = false;
                    i = 0;
                    foreach (PassWordLibInfo temp in this.FavoritesInfo)
                    {
                        if (tempUrl == TransPacketFactory.Instance().makeUrl(Util.byteToString(temp.flag), temp.index, temp.picname, temp.account, temp.filename, temp.url, temp.username, temp.custominfo1, 3))
                        {
                            isResult = true;
                            this.FavoritesInfo.RemoveAt(i);
                            this.FavoritesInfo.Insert(i, crypto);
                            break;
                        }
                        i++;
                    }
                    if (!isResult)
                    {
                        this.FavoritesInfo.Add(crypto);
                    }
                }
                else if (Util.byteToString(crypto.flag) == Util.MakeFlag(2, 0, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(2, 0, 1))
                {
                    // Removes the matching favourite for a record no longer flagged as one.
                    i = 0;
                    foreach (PassWordLibInfo temp in this.FavoritesInfo)
                    {
                        if (tempUrl == TransPacketFactory.Instance().makeUrl(Util.byteToString(temp.flag), temp.index, temp.picname, temp.account, temp.filename, temp.url, temp.username, temp.custominfo1, 3))
                        {
                            this.FavoritesInfo.RemoveAt(i);
                            break;
                        }
                        i++;
                    }
                }
                this.listSort(this.infotype);
            }
            {
                // This block runs after the infotype branches on every call. favoritesFlag alone
                // chooses its branch: 1, 2 and 3 pair the favourites entry with WebInfo, APPInfo
                // and ImportantInfo, matching the first MakeFlag argument 0, 1 and 2 each branch
                // checks.
                int m;
                if (favoritesFlag == 1)//1 - 标准登录
                {
                    i = 0;
                    string type = "";
                    // The branch tests T of the favourites entry, while the prefix is built from
                    // the new record's module indexes and the entry's url.
                    if (FavoritesInfo[selectListIndex].T == 3)
                    {
                        type = FavoritesInfo[selectListIndex].url;
                    }
                    else
                    {
                        type = Util.byteToString(crypto.moduleTypeIndex) + Util.byteToString(crypto.moduleIndex) + FavoritesInfo[selectListIndex].url;
                    }

                    // The key is built from FavoritesInfo[selectListIndex] before that slot is
                    // overwritten further down.
                    tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(FavoritesInfo[selectListIndex].flag), FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname, FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, type, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, FavoritesInfo[selectListIndex].T);
                    //infoType=3;modifyType=1  修改搜索内容           
                    if (searchItem.Count != 0)
                    {
                        // The search entry is replaced even when the record is about to leave the
                        // favourites.
                        searchItem.RemoveAt(selectSearchIndex);
                        searchItem.Insert(selectSearchIndex, crypto);
                    }
                    // Finds the same record in WebInfo by Equals against the favourites entry and
                    // replaces it. This has to run while FavoritesInfo[selectListIndex] still
                    // holds the old entry, because that entry is what is searched for. With no
                    // match, WebInfo is unchanged.
                    foreach (PassWordLibInfo temp in WebInfo)
                    {
                        if (FavoritesInfo[selectListIndex].Equals(temp))
                        {
                            WebInfo.RemoveAt(i);
                            WebInfo.Insert(i, crypto);
                            break;
                        }
                        i++;
                    }
                    // Here the server-side change is handed off after the WebInfo swap, whereas
                    // the infotype branches call it first.
                    Util.ModifyPassWord(tempUrl, url, encryptedPass);

                    // A new flag that still marks a favourite keeps the entry in this view;
                    // otherwise the else branch drops it.
                    if (Util.byteToString(crypto.flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(0, 1, 1))
                    {
                        //修改FavoritesInfo内容
                        FavoritesInfo.RemoveAt(selectListIndex);
                        FavoritesInfo.Insert(selectListIndex, crypto);

                        showAccount.Text = FavoritesInfo[selectListIndex].account;
                        showUrl.Text = FavoritesInfo[selectListIndex].url;
                        showUsername.Text = FavoritesInfo[selectListIndex].username;
                        showInfo.Text = FavoritesInfo[selectListIndex].custominfo1;
                        if (isEditSelect)
                        {
                            if (selectPassword != WEB.Instance().passwordText.Text)
                            {
                                this.showPassword.Text = WEB.Instance().passwordText.Text;
                            }
                            this.showPassword.Text = WEB.Instance().passwordText.Text;
                            WEB.Instance().Close();
                        }
                        //显示列表数据
                        if (searchItem.Count != 0)
                        {
                            this.infoList.Items[this.selectSearchIndex].SubItems[0].Text = crypto.account;
                            // In the favourites view the second column shows fixed category text
                            // rather than the url.
                            this.infoList.Items[this.selectSearchIndex].SubItems[1].Text = "站点信息";
                            this.deviceListAddItem(this.searchItem);
                        }
                        else
                        {
                            this.infoList.Items[this.selectListIndex].SubItems[0].Text = crypto.account;
                            this.infoList.Items[this.selectListIndex].SubItems[1].Text = "站点信息";
                            this.deviceListAddItem(this.FavoritesInfo);
                        }
                        if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 0, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                        {
                            isAuth = 1;
                            this.verifyAgainSwitch.Image = Resources.check_box_on;
                        }
                        else
                        {
                            isAuth = 0;
                            this.verifyAgainSwitch.Image = Resources.check_box_off;
                        }

                        if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                        {
                            isFav = 1;
                            this.favoritesSwitch.Image = Resources.fav;
                        }
                        else
                        {
                            isFav = 0;
                            this.favoritesSwitch.Image = Resources.nofav;
                        }
                    }
                    else
                    {
                        // A record that is no longer a favourite leaves this view. The edit window
                        // closes, the entry and its infoList row at selectListIndex are removed,
                        // and the detail panel is hidden.
                        if (isEditSelect)
                        {
                            WEB.Instance().Close();
                        }
                        this.FavoritesInfo.RemoveAt(selectListIndex);
                        this.infoList.Items.RemoveAt(selectListIndex);
                        this.showPanel.Visible = false;
                    }
                    // listSort is given 3 here, the favourites view, whatever infotype holds.
                    this.listSort(3);
                }
                else if (favoritesFlag == 2)
                {
                    j = 0;
                    // Favourites of this kind are keyed with T fixed at 3 and the raw url.
                    tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(FavoritesInfo[selectListIndex].flag), FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname, FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, FavoritesInfo[selectListIndex].url, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, 3);
                    //infoType=3;modifyType=2
                    if (searchItem.Count != 0)
                    {
                        searchItem.RemoveAt(selectSearchIndex);
                        searchItem.Insert(selectSearchIndex, crypto);
                    }
                    // Same lookup by Equals as for WebInfo. It must run before the favourites slot
                    // is overwritten.
                    foreach (PassWordLibInfo temp in this.APPInfo)
                    {
                        if (this.FavoritesInfo[this.selectListIndex].Equals(temp))
                        {
                            this.APPInfo.RemoveAt(j);
                            this.APPInfo.Insert(j, crypto);
                            break;
                        }
                        j++;
                    }
                    Util.ModifyPassWord(tempUrl, url, encryptedPass);

                    if (Util.byteToString(crypto.flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(1, 1, 1))
                    {
                        //修改FavoritesInfo内容
                        FavoritesInfo.RemoveAt(selectListIndex);
                        FavoritesInfo.Insert(selectListIndex, crypto);

                        showAccount.Text = FavoritesInfo[selectListIndex].account;
                        showUsername.Text = FavoritesInfo[selectListIndex].username;
                        showInfo.Text = FavoritesInfo[selectListIndex].custominfo1;
                        if (isEditSelect)
                        {
                            if (selectPassword != APP.Instance().passwordText.Text)
                            {
                                this.showPassword.Text = APP.Instance().passwordText.Text;
                            }
                            // showInfo takes the APP window's infoText, while showPassword takes
                            // its passwordText only when it differs from selectPassword.
                            this.showInfo.Text = APP.Instance().infoText.Text;
                            APP.Instance().Close();
                        }

                        //显示列表数据
                        if (searchItem.Count != 0)
                        {
                            this.infoList.Items[this.selectSearchIndex].SubItems[0].Text = crypto.account;
                            // Second column shows fixed category text for this kind of favourite.
                            this.infoList.Items[this.selectSearchIndex].SubItems[1].Text = "APP信息";
                            this.deviceListAddItem(this.searchItem);
                        }
                        else
                        {
                            this.infoList.Items[this.selectListIndex].SubItems[0].Text = crypto.account;
                            this.infoList.Items[this.selectListIndex].SubItems[1].Text = "APP信息";
                            this.deviceListAddItem(this.FavoritesInfo);
                        }


                        // Flag reading with 1 as the first MakeFlag argument, as in the APPInfo
                        // branch.
                        if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 0, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                        {
                            isAuth = 1;
                            this.verifyAgainSwitch.Image = Resources.check_box_on;
                        }
                        else
                        {
                            isAuth = 0;
                            this.verifyAgainSwitch.Image = Resources.check_box_off;
                        }


                        if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                        {
                            isFav = 1;
                            this.favoritesSwitch.Image = Resources.fav;
                        }
                        else
                        {
                            isFav = 0;
                            this.favoritesSwitch.Image = Resources.nofav;
                        }
                    }
                    else
                    {
                        // Dropping a record that is no longer a favourite mirrors the first
                        // favourites branch.
                        if (isEditSelect)
                        {
                            APP.Instance().Close();
                        }
                        this.FavoritesInfo.RemoveAt(selectListIndex);
                        this.infoList.Items.RemoveAt(selectListIndex);
                        this.showPanel.Visible = false;
                    }
                    this.listSort(3);
                }
                else if (favoritesFlag == 3)
                {
                    m = 0;
                    // Key for the third favourites kind, also with T 3.
                    tempUrl = TransPacketFactory.Instance().makeUrl(Util.byteToString(FavoritesInfo[selectListIndex].flag), FavoritesInfo[selectListIndex].index, FavoritesInfo[selectListIndex].picname, FavoritesInfo[selectListIndex].account, FavoritesInfo[selectListIndex].filename, FavoritesInfo[selectListIndex].url, FavoritesInfo[selectListIndex].username, FavoritesInfo[selectListIndex].custominfo1, 3);
                    //infoType=3;modifyType=3  修改重要信息内容
                    if (searchItem.Count != 0)
                    {
                        searchItem.RemoveAt(selectSearchIndex);
                        searchItem.Insert(selectSearchIndex, crypto);
                    }
                    // Looks up the same record in ImportantInfo by Equals and replaces it, before
                    // the favourites slot changes.
                    foreach (PassWordLibInfo temp in ImportantInfo)
                    {
                        if (FavoritesInfo[selectListIndex].Equals(temp))
                        {
                            ImportantInfo.RemoveAt(m);
                            ImportantInfo.Insert(m, crypto);
                            break;
                        }
                        m++;
                    }
                    Util.ModifyPassWord(tempUrl, url, encryptedPass);

                    if (Util.byteToString(crypto.flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(crypto.flag) == Util.MakeFlag(2, 1, 1))
                    {
                        //修改FavoritesInfo内容
                        FavoritesInfo.RemoveAt(selectListIndex);
                        FavoritesInfo.Insert(selectListIndex, crypto);

                        showAccount.Text = FavoritesInfo[selectListIndex].account;
                        if (isEditSelect)
                        {
                            if (selectPassword != Important.Instance().infoText.Text)
                            {
                                this.showPassword.Text = Important.Instance().infoText.Text;
                            }
                            // As in the ImportantInfo branch, showInfo takes the window's
                            // infoText.
                            this.showInfo.Text = Important.Instance().infoText.Text;
                            Important.Instance().Close();
                        }

                        //显示列表数据
                        if (searchItem.Count != 0)
                        {
                            this.infoList.Items[this.selectSearchIndex].SubItems[0].Text = crypto.account;
                            this.infoList.Items[this.selectSearchIndex].SubItems[1].Text = "重要信息";
                            this.deviceListAddItem(this.searchItem);
                        }
                        else
                        {
                            this.infoList.Items[this.selectListIndex].SubItems[0].Text = crypto.account;
                            this.infoList.Items[this.selectListIndex].SubItems[1].Text = "重要信息";
                            this.deviceListAddItem(this.FavoritesInfo);
                        }

                        if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 0, 1) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                        {
                            isAuth = 1;
                            this.verifyAgainSwitch.Image = Resources.check_box_on;
                        }
                        else
                        {
                            isAuth = 0;
                            this.verifyAgainSwitch.Image = Resources.check_box_off;
                        }


                        if (Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(FavoritesInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                        {
                            isFav = 1;
                            this.favoritesSwitch.Image = Resources.fav;
                        }
                        else
                        {
                            isFav = 0;
                            this.favoritesSwitch.Image = Resources.nofav;
                        }
                    }
                    else
                    {
                        // Closes the Important edit window before the entry and its row are
                        // removed.
                        if (isEditSelect)
                        {
                            Important.Instance().Close();
                        }
                        this.FavoritesInfo.RemoveAt(selectListIndex);
                        this.infoList.Items.RemoveAt(selectListIndex);
                        this.showPanel.Visible = false;
                    }
                    this.listSort(3);
                }
                // isEdit is cleared on every call, even when favoritesFlag matched none of the
                // branches.
                isEdit = false;
                //选择infolist
                int filepicindex = this.imgAll.Images.IndexOfKey(crypto.picname + ".png");
                if (filepicindex != -1)
                {
                    this.showAccountPic.Image = this.imgAll.Images[filepicindex];
                }
                // After a search, selectListIndex is set to selectSearchIndex, so both indexes
                // refer to the same row position.
                if (searchItem.Count != 0)
                {
                    this.selectListIndex = this.selectSearchIndex;
                }
            }
        }

        /// <summary>
        /// Runs when a password change gets no answer in time. It closes the waiting windows and
        /// shows the timeout warning.
        /// </summary>
        public void onModifyPassTransTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWaitingWindow();
            // The click flag is set before the warning is shown.
            WarningWindowClickFlag = 7;
            // The glassBack waiting panel is closed only when isFavClick or isTwoVerify is set.
            if (isFavClick || isTwoVerify)
            {
                glassBack.CloseWaitingPanel();
            }
            // The warning singleton is disposed before ShowWarning is called on Instance() again,
            // with 0, this form and 2000 as arguments.
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.ModifyPasswordTimeout, 0, this, 2000);
        }

        /// <summary>
        /// code is the result of a password write, and index is the index returned with it; only
        /// code 32 counts as success.
        /// </summary>
        public void onWritePassTransResultDelegateMethod(int code, int index)
        {
            // The warning window is closed first, on every result.
            Transparent.Instance().CloseWarningWindow(false);

            //单条添加如果只超时一条则直接执行下面
            if (stroedcount != 0)
            {
                // A nonzero stroedcount means a stored batch is running. While WebInfoStored's
                // index has not reached stroedcount, autoEvent is set so the waiting side carries
                // on; once they are equal, the store window and waiting panel close. Example:
                // stroedcount 3 with index 1 signals, and index 3 closes. This runs before code is
                // checked, so it happens on failure too.
                if (WebInfoStored.Instance().index != stroedcount)
                {
                    WebInfoStored.Instance().autoEvent.Set();
                }
                else
                {
                    WebInfoStored.Instance().Close();
                    glassBack.CloseWaitingPanel();
                }
            }

            // On success the waiting windows close; for a batch the store window and panel are
            // closed again here.
            if (code == 32)//执行成功，服务器写入数据库成功，更新本地SynData,写入本地数据库
            {
                Transparent.Instance().CloseWaitingWindow();
                if (stroedcount != 0)
                {
                    glassBack.CloseWaitingPanel();
                    WebInfoStored.Instance().Close();
                }
                // The local sync data version goes up by one and is saved at once, so the stored
                // value follows every successful write.
                localSynDataVersion++;
                Util.SaveSynDataVersion(this.localSynDataVersion);
                // The index from the result is kept in backIndex.
                backIndex = index;//标记服务器自动增长的主键索引
                // AddFlag is cleared only on success.
                AddFlag = false;

                glassBack.CloseWaitingPanel();
                // Returning here keeps the failure warning below from showing.
                return;
            }
            // Any code other than 32 ends here with the save-failed warning.
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.SavePasswordFailed, 0, this, 2000);
        }
    }
}
