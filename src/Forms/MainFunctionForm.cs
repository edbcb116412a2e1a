/*
 * Handles the main form's results for saving a password, deleting passwords and enrolling a
 * fingerprint, and keeps the in-memory lists and the visible list view in step with them. A saved
 * record is parsed from its url string and persisted with Util.SaveUserData. It is then added to
 * WebInfo, APPInfo or ImportantInfo according to its flag, and also to FavoritesInfo when the
 * second flag value is 1. A successful delete removes the entry at selectListIndex from the
 * matching lists and from infoList, raises the sync version and signals autoEvent. The caller must
 * set backIndex, selectListIndex, selectSearchIndex, infotype, favoritesFlag and deleteSelectCount
 * before the device answers, and FPPercentCount carries fingerprint progress from one call to the
 * next.
 */
using System;
using System.Collections.Generic;
using NoPass.Properties;
using System.Windows.Forms;
using NoPass.Utils;
using System.Threading;
using System.Windows.Forms.VisualStyles;
using System.Management;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.CustomView;
using System.Drawing;

namespace NoPass.Forms
{
    /// <summary>
    /// 界面:主界面
    /// </summary>
    public partial class MainFunction : shadow.SkinMain, ComObserver, TransObserver
    {
        /// <summary>
        /// Runs once the device has written a password. url carries the record's fields in the form
        /// Util.DataSplit reads, and encryptedPass is stored as given. The record is saved first
        /// and shown second, so a flag outside the twelve handled values is still saved but goes
        /// into no list and leaves infoList unchanged.
        /// </summary>
        public void onWritePassFinishDelegateMethod(string url,string username,byte[] encryptedPass)
        {
			
			// A newly saved record starts with the add-to-favourites button showing and the cancel
			// button hidden.
			addToFav.Visible = true;
			cancelFav.Visible = false;
			// tempurl starts as a copy of url and is the string that gets rewritten and saved.
			string tempurl = "";
			tempurl = url;
			// The new instance is replaced at once by the object DataSplit builds from the url, so
			// only the parsed object is used.
			PassWordLibInfo passinfo = new PassWordLibInfo();
			passinfo = Util.DataSplit(tempurl);
			// The index comes from backIndex and not from the url, so backIndex must already hold
			// the slot the device wrote to when this callback fires.
			passinfo.index = (byte)(this.backIndex);
			// The saved url keeps its first character, puts the text of
			// Util.byteToString(backIndex) in place of the character at position 1, and keeps
			// everything from position 2 on. passinfo was parsed before this rewrite. A url
			// shorter than two characters makes Substring throw.
			tempurl = tempurl.Substring(0, 1) + Util.byteToString((byte)this.backIndex) + tempurl.Substring(2);
			// The same encrypted bytes go into the object and into the saved user data below.
			passinfo.password = encryptedPass;
            // The record is persisted before any list changes, so the saved data holds it even
            // when the flag matches no branch.
            Util.SaveUserData(tempurl,username, encryptedPass);
            //判断保存的密码是web、app、重要
            if (Util.byteToString(passinfo.flag) == Util.MakeFlag(0, 0, 0) || Util.byteToString(passinfo.flag) == Util.MakeFlag(0, 0, 1)
                 || Util.byteToString(passinfo.flag) == Util.MakeFlag(0, 1, 1)
                 || Util.byteToString(passinfo.flag) == Util.MakeFlag(0, 1, 0))
            {
				
                //先关闭web密码面板，再切换到web密码面板
                 WEB.Instance().Close();
                //安全硬盘密码展示列表
                infotype = 0;
                // The web list gets the same object that may also go into FavoritesInfo, so both
                // lists share one instance. The Equals scans in the delete handler can therefore
                // find it in either list.
                WebInfo.Add(passinfo);
                 //如果是常用网站，把查出来的东西放到收藏中
                   if (Util.byteToString(passinfo.flag) == Util.MakeFlag(0, 1, 1)||Util.byteToString(passinfo.flag) == Util.MakeFlag(0, 1, 0))
                  {
                     // custominfo2 is set to a category label only for entries that enter
                     // FavoritesInfo. Because the object is shared, the web list sees the same
                     // label.
                     passinfo.custominfo2 = "站点信息";
                       FavoritesInfo.Add(passinfo);
                  }
                // ListView.Clear removes both items and columns, so the columns must be added
                // again before the rows are refilled.
                infoList.Clear();
                infoList.Columns.Add("名称", 220, HorizontalAlignment.Left);
                infoList.Columns.Add("URL", 330, HorizontalAlignment.Left);
                infoList.Columns.Add("文件夹", 210, HorizontalAlignment.Left);
                 // listSort runs before the rows are added, with infotype already set to the web
                 // category.
                 listSort(infotype);
                // The whole of WebInfo is redrawn, not only the new entry. The last argument is
                // null here, while the important branch passes securityImg.
                deviceListAddItem(WebInfo, 0, null);
            }
            else if (Util.byteToString(passinfo.flag) == Util.MakeFlag(1, 0, 0) || Util.byteToString(passinfo.flag) == Util.MakeFlag(1, 0, 1)
                 || Util.byteToString(passinfo.flag) == Util.MakeFlag(1, 1, 1)
                 || Util.byteToString(passinfo.flag) == Util.MakeFlag(1, 1, 0))
            {
                //先关闭app密码面板，再切换到app密码面板
                APP.Instance().Close();
                //安全硬盘密码展示列表
                infotype = 1;
                // Same steps as the web branch, with infotype 1, two columns and APPInfo as the
                // list shown.
                APPInfo.Add(passinfo);
                 //如果是常用App，把查出来的东西放到收藏中
                     if (Util.byteToString(passinfo.flag) == Util.MakeFlag(1, 1, 1)||Util.byteToString(passinfo.flag) == Util.MakeFlag(1, 1, 0))
                  {
                     // The app category label is written only when the entry also enters
                     // FavoritesInfo.
                     passinfo.custominfo2 = "APP信息";
                       FavoritesInfo.Add(passinfo);
                  }
                 // The columns are cleared and rebuilt for the app layout.
                 infoList.Clear();
                infoList.Columns.Add("应用名", 330, HorizontalAlignment.Left);
                infoList.Columns.Add("用户名", 430, HorizontalAlignment.Left);
                 listSort(infotype);
                // Redraws all of APPInfo as category 1, with no image.
                deviceListAddItem(APPInfo, 1, null);
            }
            else if (Util.byteToString(passinfo.flag) == Util.MakeFlag(2, 0, 0) || Util.byteToString(passinfo.flag) == Util.MakeFlag(2, 0, 1)
                 || Util.byteToString(passinfo.flag) == Util.MakeFlag(2, 1, 1)
                 || Util.byteToString(passinfo.flag) == Util.MakeFlag(2, 1, 0))
            {
                //先关闭重要密码面板,再切换到重要密码面板
                Important.Instance().Close();
                //安全硬盘密码展示列表
                 infotype = 2;
                // Important entries use infotype 2 and a single wide column.
                ImportantInfo.Add(passinfo);
                 //如果是常用重要信息，把查出来的东西放到收藏中
                     if (Util.byteToString(passinfo.flag) == Util.MakeFlag(2, 1, 1)||Util.byteToString(passinfo.flag) == Util.MakeFlag(2, 1, 0))
                  {
                     // The important category label goes onto favourite entries only.
                     passinfo.custominfo2 = "重要信息";
                       FavoritesInfo.Add(passinfo);
                  }
                infoList.Clear();
                infoList.Columns.Add("应用名", 780, HorizontalAlignment.Left);
                 listSort(infotype);
                // Only this category passes securityImg to deviceListAddItem.
                deviceListAddItem(ImportantInfo, 2, this.securityImg);
            }
        }


        /// <summary>
        /// Runs when the device does not answer a save in time.
        /// </summary>
        public void onWritePassTransTimeoutDelegateMethod()
        {
			// The waiting window is closed before the connection check, so it goes away even when
			// no warning follows.
			Transparent.Instance().CloseWaitingWindow();
			 if(Util.CheckDongleAndDeviceConnect(this))
			 {
				 // The current warning window is disposed before ShowWarning is called on
				 // Instance() again, so an earlier warning goes away first. 2000 is passed to
				 // ShowWarning as given.
				 WarningWindow.Instance().Dispose();
				 WarningWindow.Instance().ShowWarning(Resources.SavePasswordTimeout, 0, this, 2000);
			 }
			
        }
        /// <summary>
        /// Runs for each delete answer from the device. Code 32 is treated as success, and any
        /// other code closes the waiting window and shows the delete-failed warning. On success the
        /// entry at selectListIndex is removed from the category list named by infotype.
        /// Separately, it is removed from FavoritesInfo when favoritesFlag is 1 to 3, so
        /// selectListIndex must still point at the item that was sent.
        /// </summary>
        public void onDeletePassTransResultDelegateMethod(string accountname, string url, string username,int code)
        {
            // mindex is the position within the list being scanned, and it is reset before each
            // scan.
            int mindex = 0;
            if (code == 32)
            {
                // Counts successes across a multi-item delete; the end of the method compares it
                // with deleteSelectCount.
                this.deleteSuccessCount++;
                // The local sync data version rises by one for each deleted record and is saved at
                // once. For example, version 7 followed by three deletes ends at 10.
                localSynDataVersion++;
                Util.SaveSynDataVersion(localSynDataVersion);
                // infotype selects which category list selectListIndex refers to: 0 for web, 1 for
                // app, 2 for important, matching the values the write handler sets.
                if (infotype == 0)
                {
                    //如果是常用网站，查出来需要在收藏中删掉的索引
                    if (Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(WebInfo[selectListIndex].flag) == Util.MakeFlag(0, 1, 1))
                    {
                        
                        mindex = 0;
                        // Finds the favourite equal to the selected web entry and removes it. Only
                        // the first match is removed.
                        foreach (PassWordLibInfo pwdinfo in FavoritesInfo)
                        {
                            PassWordLibInfo delinfo = WebInfo[selectListIndex];
                            if (delinfo.Equals(pwdinfo))
                            {
                                //删除符合条件的对应项的索引
                                FavoritesInfo.RemoveAt(mindex);
                                // The break must follow RemoveAt, because continuing a foreach
                                // over a List after changing it throws InvalidOperationException.
                                break;
                            }
                            mindex++;
                        }
                    }
                    // a becomes the url argument for makeUrl. It is the plain url when T is 3, the
                    // module type index and module index texts followed by the url when T is 6,
                    // and empty for any other T.
                    string a = "";
                    if (WebInfo[selectListIndex].T == 3)
                    {
                        a = WebInfo[selectListIndex].url;

                    }
                    else if (WebInfo[selectListIndex].T == 6)
                    {
                        // For T 6 the string joins byteToString(moduleTypeIndex),
                        // byteToString(moduleIndex) and url with nothing between them.
                        a = Util.byteToString(WebInfo[selectListIndex].moduleTypeIndex) + Util.byteToString(WebInfo[selectListIndex].moduleIndex) + WebInfo[selectListIndex].url;
                    }

                    // The stored key is rebuilt from the entry's fields through makeUrl and handed
                    // to Util.DeleteUserData. This must run before RemoveAt below, because after
                    // the removal selectListIndex would point at a different entry.
                    Util.DeleteUserData(TransPacketFactory.Instance().makeUrl(Util.byteToString(WebInfo[selectListIndex].flag),
                                       WebInfo[selectListIndex].index,
                                       WebInfo[selectListIndex].picname,
                                       WebInfo[selectListIndex].account,
                                       WebInfo[selectListIndex].filename,
                                       a,
                                       WebInfo[selectListIndex].username,
                                       WebInfo[selectListIndex].custominfo1,
                                       WebInfo[selectListIndex].T), "");
                    // Removed last, after every read of WebInfo[selectListIndex] above.
                    WebInfo.RemoveAt(selectListIndex);
                }
                else if (infotype == 1)
                {
                    //如果是常用App，查出来需要在收藏中删掉的索引
                    if (Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(APPInfo[selectListIndex].flag) == Util.MakeFlag(1, 1, 1))
                    {
                        
                       mindex = 0;
                        foreach (PassWordLibInfo pwdinfo in FavoritesInfo)
                        {
                            PassWordLibInfo delinfo = APPInfo[selectListIndex];
                            if (delinfo.Equals(pwdinfo))
                            {
                                //删除符合条件的对应项的索引
                                FavoritesInfo.RemoveAt(mindex);
                                break;
                            }
                            mindex++;
                        }

                    }
                    // App entries pass their url unchanged and a fixed 3 in place of T, unlike the
                    // web branch.
                    Util.DeleteUserData(TransPacketFactory.Instance().makeUrl(Util.byteToString(APPInfo[selectListIndex].flag),
                                       APPInfo[selectListIndex].index,
                                       APPInfo[selectListIndex].picname,
                                       APPInfo[selectListIndex].account,
                                       APPInfo[selectListIndex].filename,
                                       APPInfo[selectListIndex].url,
                                       APPInfo[selectListIndex].username,
                                       APPInfo[selectListIndex].custominfo1,
                                       3), "");
                    // Removed only after the favourite scan and the delete key have read this
                    // entry.
                    APPInfo.RemoveAt(selectListIndex);
                }
                else if (infotype == 2)
                {
                    //如果是常用重要，查出来需要在收藏中删掉的索引
                    if (Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(ImportantInfo[selectListIndex].flag) == Util.MakeFlag(2, 1, 1))
                    {
                        
                        mindex = 0;
                        foreach (PassWordLibInfo pwdinfo in FavoritesInfo)
                        {
                            PassWordLibInfo delinfo = ImportantInfo[selectListIndex];
                            if (delinfo.Equals(pwdinfo))
                            {
                                //删除符合条件的对应项的索引
                                FavoritesInfo.RemoveAt(mindex);
                                break;
                            }
                            mindex++;
                        }
                    }
                    // Important entries also pass their url unchanged and a fixed 3.
                    Util.DeleteUserData(TransPacketFactory.Instance().makeUrl(Util.byteToString(ImportantInfo[selectListIndex].flag),
                                        ImportantInfo[selectListIndex].index,
                                        ImportantInfo[selectListIndex].picname,
                                        ImportantInfo[selectListIndex].account,
                                        ImportantInfo[selectListIndex].filename,
                                        ImportantInfo[selectListIndex].url,
                                        ImportantInfo[selectListIndex].username,
                                        ImportantInfo[selectListIndex].custominfo1,
                                        3), "");
                    // As in the other branches, the entry is removed only after all reads of it
                    // are done.
                    ImportantInfo.RemoveAt(selectListIndex);
                }
                // favoritesFlag is checked separately from infotype, so when both are set both
                // blocks run, each on its own list at selectListIndex. In this block
                // selectListIndex is read as an index into FavoritesInfo.
                if (this.favoritesFlag == 1)
                {
                    //收藏的网站也要删除相对应的项
                    mindex = 0;
                    // Scans WebInfo for the entry equal to the selected favourite, removes the
                    // first match and breaks out at once for the same reason as above.
                    foreach (PassWordLibInfo pwdinfo in WebInfo)
                    {
                        PassWordLibInfo delinfo = FavoritesInfo[selectListIndex];
                        if (delinfo.Equals(pwdinfo))
                        {
                            //删除符合条件的对应项的索引
                            WebInfo.RemoveAt(mindex);
                            break;
                        }
                        mindex++;
                    }
                    // The url argument follows the web branch's T rule, written as a nested
                    // conditional: T 3 gives the url, T 6 puts the two module index texts before
                    // it, and any other T gives an empty string.
                    Util.DeleteUserData(TransPacketFactory.Instance().makeUrl(Util.byteToString(FavoritesInfo[selectListIndex].flag),
                                        FavoritesInfo[selectListIndex].index,
                                        FavoritesInfo[selectListIndex].picname,
                                        FavoritesInfo[selectListIndex].account,
                                        FavoritesInfo[selectListIndex].filename,
                                        FavoritesInfo[selectListIndex].T == 3 ? FavoritesInfo[selectListIndex].url
                                            : FavoritesInfo[selectListIndex].T == 6 ? Util.byteToString(FavoritesInfo[selectListIndex].moduleTypeIndex) + Util.byteToString(FavoritesInfo[selectListIndex].moduleIndex) + FavoritesInfo[selectListIndex].url
                                            : "",
                                        FavoritesInfo[selectListIndex].username,
                                        FavoritesInfo[selectListIndex].custominfo1,
                                        FavoritesInfo[selectListIndex].T), "");
                    // The favourite is removed only after its fields have been read to build the
                    // delete key.
                    FavoritesInfo.RemoveAt(selectListIndex);
                }
                else if (this.favoritesFlag == 2)
                {
                    //收藏App也要删除对应项
                    mindex = 0;
                    // The same scan, run against APPInfo, for favoritesFlag 2.
                    foreach (PassWordLibInfo pwdinfo in APPInfo)
                    {
                        PassWordLibInfo delinfo = FavoritesInfo[selectListIndex];
                        if (delinfo.Equals(pwdinfo))
                        {
                            //删除符合条件的对应项的索引
                            APPInfo.RemoveAt(mindex);
                            break;
                        }
                        mindex++;
                    }
                    // App favourites pass the plain url and a fixed 3, as in the app branch.
                    Util.DeleteUserData(TransPacketFactory.Instance().makeUrl(Util.byteToString(FavoritesInfo[selectListIndex].flag),
                                       FavoritesInfo[selectListIndex].index,
                                       FavoritesInfo[selectListIndex].picname,
                                       FavoritesInfo[selectListIndex].account,
                                       FavoritesInfo[selectListIndex].filename,
                                       FavoritesInfo[selectListIndex].url,
                                       FavoritesInfo[selectListIndex].username,
                                       FavoritesInfo[selectListIndex].custominfo1,
                                       3), "");
                    FavoritesInfo.RemoveAt(selectListIndex);
                }
				else if (this.favoritesFlag == 3)
                {
                    //收藏的重要信息也要删除对应项
                    mindex = 0;
                    // For favoritesFlag 3 the scan runs over ImportantInfo.
                    foreach (PassWordLibInfo pwdinfo in ImportantInfo)
                    {
                        if (FavoritesInfo[selectListIndex].Equals(pwdinfo))
                        {
                            //删除符合条件的对应项的索引
                            ImportantInfo.RemoveAt(mindex);
                            break;
                        }
                        mindex++;
                    }
                    // Same key shape as the important branch: the plain url and a fixed 3.
                    Util.DeleteUserData(TransPacketFactory.Instance().makeUrl(Util.byteToString(FavoritesInfo[selectListIndex].flag),
                                       FavoritesInfo[selectListIndex].index,
                                       FavoritesInfo[selectListIndex].picname,
                                       FavoritesInfo[selectListIndex].account,
                                       FavoritesInfo[selectListIndex].filename,
                                       FavoritesInfo[selectListIndex].url,
                                       FavoritesInfo[selectListIndex].username,
                                       FavoritesInfo[selectListIndex].custominfo1,
                                       3), "");
                    // The favourite is dropped after its key has been built.
                    FavoritesInfo.RemoveAt(selectListIndex);
                }

                //列表也要删除选中的项
                if (searchItem.Count != 0)
                {
                    // While a search result is shown, searchItem is non-empty and the row to drop
                    // sits at selectSearchIndex in both infoList and searchItem. Otherwise
                    // infoList rows line up with selectListIndex.
                    infoList.Items[selectSearchIndex].Remove();
                    searchItem.RemoveAt(selectSearchIndex);
                }
                else
                {
                    infoList.Items[selectListIndex].Remove();
                }
                // The waiting window closes only after the last expected success. With
                // deleteSelectCount 3, the first two answers only signal autoEvent and the third
                // also closes the window. autoEvent is signalled on every success so that anything
                // waiting on it can go on.
                if (this.deleteSuccessCount == this.deleteSelectCount)
                {
                    Transparent.Instance().CloseWaitingWindow();
                    autoEvent.Set();
                    WarningWindow.Instance().Dispose();
                }
                else
                {
                    autoEvent.Set();
                }


            }
            else
            {
                // Any code other than 32 ends the wait and shows the failure warning. Neither
                // counter changes, and autoEvent is not signalled on this path.
                Transparent.Instance().CloseWaitingWindow();
                 WarningWindow.Instance().Dispose();
                 WarningWindow.Instance().ShowWarning(Resources.DeletePasswordFailed, 0, this, 2000);
            }
        }

        /// <summary>
        /// Same handling as the save timeout, with the delete timeout message.
        /// </summary>
        public void onDeletePassTransTimeoutDelegateMethod()
        {
			Transparent.Instance().CloseWaitingWindow();
			 if(Util.CheckDongleAndDeviceConnect(this))
			 {
				 WarningWindow.Instance().Dispose();
				 WarningWindow.Instance().ShowWarning(Resources.DeletePasswordTimeout, 0, this, 2000);
			 }
        }

        /// <summary>
        /// Receives enrolment progress from the device. -1 shows the place-finger prompt, -2 shows
        /// the lift prompt and counts one more capture, and other values are progress figures. Each
        /// -2 draws the next segment group, 1 to 16, in red. A figure that trails the count greys
        /// out the newest group and steps the count back. Drawing goes to this form's FPPic unless
        /// Search.Instance().isGatherFP is true, in which case it goes to AddFP's FingerPic.
        /// </summary>
        public void onGatherFpPercentDelegateMethod(int percent)
        {
            Logger.WriteLog("指纹录入百分比：" + percent.ToString());
            Logger.WriteLine("start............................................{0}\n", percent);
            if (percent == -1)
            {
                Logger.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>percent == -1");
                // The AddFP prompt and this form's placeFP label get the same text and colour, so
                // whichever is on screen shows the prompt.
                AddFP.Instance().PlaceFinger.ForeColor = FormConstUtil.inBlue;
                AddFP.Instance().PlaceFinger.Text = Resources.PlaceFingerText;
                this.placeFP.ForeColor = FormConstUtil.inBlue;
                this.placeFP.Text = Resources.PlaceFingerText;
            }
            else if (percent == -2)
            {
                // The lift prompt appears in LightCoral on both labels, mirroring the -1 case.
                Logger.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>percent == -2");
                AddFP.Instance().PlaceFinger.ForeColor = Color.LightCoral;
                AddFP.Instance().PlaceFinger.Text = Resources.UpFingerText;
                placeFP.ForeColor = Color.LightCoral;
                placeFP.Text = Resources.UpFingerText;

                // FPPercentCount counts lifts, and its new value picks the group to draw; the
                // third -2, for example, draws group 3. At 17 or more the count still rises but no
                // group is drawn.
                this.FPPercentCount++;
                if (this.FPPercentCount == 1)
                {
                    // isGatherFP chooses the target picture box, and the same rule repeats in
                    // every group branch below.
                    if (!Search.Instance().isGatherFP)
                    {
                        // CreateGraphics draws straight onto the control, so the mark is not kept
                        // if the control repaints itself.
                        FPLineData.Instance().drawGroup1(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup1(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }

                }
                else if (this.FPPercentCount == 2)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup2(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup2(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 3)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup3(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup3(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 4)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup4(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup4(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 5)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup5(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup5(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 6)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup6(FPPic.CreateGraphics(), Color.Red, true);

                    }
                    else
                    {
                        FPLineData.Instance().drawGroup6(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 7)
                {

                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup7(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup7(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }

                }
                else if (this.FPPercentCount == 8)
                {

                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup8(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup8(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }

                }
                else if (this.FPPercentCount == 9)
                {

                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup9(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup9(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);


                    }

                }
                else if (this.FPPercentCount == 10)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup10(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup10(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 11)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup11(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup11(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 12)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup12(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup12(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 13)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup13(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup13(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 14)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup14(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup14(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 15)
                {
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup15(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup15(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
                else if (this.FPPercentCount == 16)
                {
                    // Group 16 is the highest group drawn for a lift.
                    if (!Search.Instance().isGatherFP)
                    {
                        FPLineData.Instance().drawGroup16(FPPic.CreateGraphics(), Color.Red, true);
                    }
                    else
                    {
                        FPLineData.Instance().drawGroup16(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red, true);
                    }
                }
            }
            else
            {
                // The logged values are the two sides of the comparison below.
                Logger.WriteLog("percent+6------------------------" + (percent + 6).ToString());
                Logger.WriteLog("count*6------------------------" + (FPPercentCount * 6).ToString());
                // A value of 100 ends enrolment. After a one-second pause on the calling thread,
                // group 0 is drawn in red on AddFP's FingerPic whatever isGatherFP is.
                if (percent == 100)
                {
                    Thread.Sleep(1000);
                    FPLineData.Instance().drawGroup0(AddFP.Instance().FingerPic.CreateGraphics(), Color.Red);
                }
                else if (percent + 6 < this.FPPercentCount *6)
                {
                    // Reached when percent + 6 < FPPercentCount * 6, that is, when the reported
                    // progress trails the lift count. With count 3 the limit is 18: percent 10
                    // gives 16 and greys group 3, while percent 12 gives 18 and changes nothing.
                    // With count 1, no percent of 0 or more passes, so group 1 is greyed only for
                    // a negative value other than -1 and -2.
                    if (this.FPPercentCount == 1)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup1(FPPic.CreateGraphics(), Color.LightGray, false);
                           
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup1(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 2)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup2(FPPic.CreateGraphics(), Color.LightGray, false);
                          
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup2(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 3)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup3(FPPic.CreateGraphics(), Color.LightGray, false);
                          
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup3(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 4)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup4(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {

                            FPLineData.Instance().drawGroup4(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 5)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup5(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {

                            FPLineData.Instance().drawGroup5(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);

                        }
                    }
                    else if (this.FPPercentCount == 6)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup6(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {

                            FPLineData.Instance().drawGroup6(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);

                        }
                    }
                    else if(this.FPPercentCount==7)
                    {
                        if(!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup7(FPPic.CreateGraphics(),Color.LightGray,false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup7(AddFP.Instance().FingerPic.CreateGraphics(),Color.LightGray,false);
                        }
                    }
                    else if(this.FPPercentCount==8)
                    {
                        if(!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup8(FPPic.CreateGraphics(),Color.LightGray,false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup8(AddFP.Instance().FingerPic.CreateGraphics(),Color.LightGray,false);
                        }
                    }
                    else if(this.FPPercentCount==9)
                    {
                        if(!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup9(FPPic.CreateGraphics(),Color.LightGray,false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup9(AddFP.Instance().FingerPic.CreateGraphics(),Color.LightGray,false);
                        }
                    }
                    else if(this.FPPercentCount==10)
                    {
                        if(!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup10(FPPic.CreateGraphics(),Color.LightGray,false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup10(AddFP.Instance().FingerPic.CreateGraphics(),Color.LightGray,false);
                        }
                    }
                    else if (this.FPPercentCount == 11)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup11(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup11(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 12)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup12(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup12(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 13)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup13(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup13(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 14)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup14(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup14(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 15)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup15(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup15(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    else if (this.FPPercentCount == 16)
                    {
                        if (!Search.Instance().isGatherFP)
                        {
                            FPLineData.Instance().drawGroup16(FPPic.CreateGraphics(), Color.LightGray, false);
                        }
                        else
                        {
                            FPLineData.Instance().drawGroup16(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray, false);
                        }
                    }
                    // The count steps back by one, so the next -2 redraws the same group in red.
                    // Only one group is undone per call, however far percent trails.
                    this.FPPercentCount--;


                }
            }
        }
    }
}
