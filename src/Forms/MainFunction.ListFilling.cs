/*
 * Rebuilds the main window's list view when a sidebar category is picked. Each click handler
 * resets search text, sort state and edit/copy flags, shows the list panel, recolors the sidebar,
 * re-adds the column headers and then fills the list through one of the deviceListAddItem
 * overloads. The handlers share fields of the partial class, chiefly infotype, which is set before
 * filling because two overloads read it to choose each row's subitems. Row icons come from the
 * shared imgAll list, looked up by each entry's picname plus ".png". regexdom and IsMatch are
 * small regex helpers.
 */
using System;
using NoPass.shadow;
using System.Drawing;
using NoPass.CustomView;
using System.Windows.Forms;
using System.Collections.Generic;
using NoPass.Utils;
using NoPass.Observer;
using System.IO.Pipes;
using System.Text.RegularExpressions;

namespace NoPass.Forms
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        /// <summary>
        /// Shows the APP entries, with infotype 1 so each row carries the username. A call with a
        /// null sender refreshes the list without recoloring the sidebar.
        /// </summary>
        private void appInform_Click(object sender, EventArgs e)
        {
            // 255 in column and sortStyle, together with Order None on the current sorter, drops
            // any sort chosen on the previous view before the list is rebuilt.
            column = 255;
            sortStyle = 255;
            ((ListViewColumnSorter)infoList.ListViewItemSorter).Order = SortOrder.None;
            this.searchContent.Text = "";
            searchItem.Clear();
            this.folderContainer.Visible = false;
            this.dataShow.Visible = true;
            // A fresh sorter replaces the one reset above. The cast above needs the current sorter
            // to already be a ListViewColumnSorter, or it throws.
            this.infoList.ListViewItemSorter = new ListViewColumnSorter();
            this.isCopyPass = false;
            this.favoritesFlag = 0; //默认不在收藏夹
            this.infotype = 1;
            this.isEdit = false;
            this.folderContainer.Visible = false;
            this.showPanel.Visible = false;
            this.showInfo.UseSystemPasswordChar = true;
            this.addToFav.Visible = true;
            this.cancelFav.Visible = false;
            this.addFile.Visible = false;
            this.infoList.Visible = true;
            // Clear() on a ListView removes the columns as well as the items, so the headers are
            // added again below, with widths in pixels.
            this.infoList.Clear();
            this.infoList.Columns.Add("应用名", 330, HorizontalAlignment.Left);
            this.infoList.Columns.Add("用户名", 430, HorizontalAlignment.Left);
            // With infotype 1, the three-argument overload gives each row a name and a username,
            // matching the two headers just added.
            deviceListAddItem(this.APPInfo, 1, null);
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                // Every other sidebar entry is set back to an unselected grey, so only the clicked
                // control keeps the blue highlight.
                this.Favorites.BackColor = Color.FromArgb(52, 57, 61);
                this.importantLable.BackColor = Color.FromArgb(64, 69, 73); ;
                this.fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                this.accountPassword.BackColor = Color.FromArgb(64, 69, 73);

                this.siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                this.video.BackColor = Color.FromArgb(79, 77, 77);
                this.pic.BackColor = Color.FromArgb(79, 77, 77);
                this.doc.BackColor = Color.FromArgb(79, 77, 77);
            }
        }
        /// <summary>
        /// Shows the favorites. Infotype 255 matches none of the infotype branches in the other
        /// overloads. The single-list overload used here labels the second column from each entry's
        /// flag instead. Add-to-favorites is hidden and cancel-favorite shown, the reverse of the
        /// other two handlers.
        /// </summary>
        private void Favorites_Click(object sender, EventArgs e)
        {
            column = 255;
            sortStyle = 255;
            ((ListViewColumnSorter)infoList.ListViewItemSorter).Order = SortOrder.None;
            this.searchContent.Text = "";
            searchItem.Clear();
            this.infoList.ListViewItemSorter = new ListViewColumnSorter();
            this.isCopyPass = false;
            this.addToFav.Visible = false;
            this.cancelFav.Visible = true;
            this.addFile.Visible = false;
            this.favoritesFlag = 0; //默认不在收藏夹
            this.infotype = 255;
            this.isEdit = false;
            this.showPanel.Visible = false;
            this.showPassword.UseSystemPasswordChar = false;
            this.folderContainer.Visible = false;
            this.dataShow.Visible = true;
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                this.accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                // This entry is reached by its index in the sidebar's control collection, so
                // reordering the sidebar's children changes which control is recolored.
                this.sidebar.Controls[2].BackColor = Color.FromArgb(64, 69, 73);
                this.fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);


                this.doc.BackColor = Color.FromArgb(79, 77, 77);
                this.video.BackColor = Color.FromArgb(79, 77, 77);
                this.pic.BackColor = Color.FromArgb(79, 77, 77);
                this.siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                this.appInform.BackColor = Color.FromArgb(79, 77, 77);
            }
            this.infoList.Visible = true;
            this.infoList.Clear();
            this.infoList.Columns.Add("应用名", 330, HorizontalAlignment.Left);
            this.infoList.Columns.Add("类型", 430, HorizontalAlignment.Left);
            // This overload clears the items itself and fills a name column and a type column.
            deviceListAddItem(this.FavoritesInfo);
        }
        /// <summary>
        /// Shows the important entries under one wide column. Infotype 2 makes the three-argument
        /// overload add the account again as a second subitem, which has no header of its own here.
        /// </summary>
        private void safeInfo_Click(object sender, EventArgs e)
        {
            column = 255;
            sortStyle = 255;
            ((ListViewColumnSorter)infoList.ListViewItemSorter).Order = SortOrder.None;
            this.searchContent.Text = "";
            searchItem.Clear();
            this.infoList.ListViewItemSorter = new ListViewColumnSorter();
            this.isCopyPass = false;
            this.favoritesFlag = 0; //默认不在收藏夹
            this.infotype = 2;
            this.isEdit = false;
            this.favoritesFlag = 0; //默认不在收藏夹
            this.folderContainer.Visible = false;
            this.dataShow.Visible = true;
            this.addToFav.Visible = true;
            this.cancelFav.Visible = false;
            this.addFile.Visible = false;
            if (sender != null)
            {
                ((Control)sender).BackColor = Color.FromArgb(55, 87, 152);
                // Index 0 of the sidebar's controls is recolored by position, not by name.
                this.sidebar.Controls[0].BackColor = Color.FromArgb(52, 57, 61);
                this.accountPassword.BackColor = Color.FromArgb(64, 69, 73);
                this.fileSafeBox.BackColor = Color.FromArgb(64, 69, 73);
                this.doc.BackColor = Color.FromArgb(79, 77, 77);
                this.video.BackColor = Color.FromArgb(79, 77, 77);
                this.pic.BackColor = Color.FromArgb(79, 77, 77);
                this.siteInfo.BackColor = Color.FromArgb(79, 77, 77);
                this.appInform.BackColor = Color.FromArgb(79, 77, 77);
            }
            this.infoList.Visible = true;
            this.showPanel.Visible = false;
            this.infoList.Clear();
            this.infoList.Columns.Add("应用名", 760, HorizontalAlignment.Left);
            deviceListAddItem(this.ImportantInfo, 2, this.securityImg);
        }
        /// <summary>
        /// 加入一个列表项目
        /// </summary>
        /// <param name="items"></param>
        public void deviceListAddItem(List<PassWordLibInfo> items)
        {
            ImageList imgList = new ImageList();
            int imgIndex = 0;
            // Replaces all rows with one row per entry, in list order. Headers are left untouched,
            // so callers add them first.
            this.infoList.Items.Clear();
            infoList.SmallImageList = imgAll;
            foreach (PassWordLibInfo item in items)
            {
                imgIndex = 0;
                ListViewItem lvi = new ListViewItem();
                lvi.Text = item.account;
                // The type label comes from the flag, compared as a string with Util.MakeFlag
                // results. First argument 0 gives site, 1 gives APP and 2 gives important; third
                // argument 0 or 1 is accepted for each. A flag matching none of them gets no
                // second column.
                if (Util.byteToString(item.flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(item.flag) == Util.MakeFlag(0, 1, 1)) lvi.SubItems.Add("站点信息");
                else if (Util.byteToString(item.flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(item.flag) == Util.MakeFlag(1, 1, 1)) lvi.SubItems.Add("APP信息");
                else if (Util.byteToString(item.flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(item.flag) == Util.MakeFlag(2, 1, 1)) lvi.SubItems.Add("重要信息");
                // IndexOfKey returns -1 when no image has that key, which leaves the row without
                // an icon.
                imgIndex = imgAll.Images.IndexOfKey(item.picname + ".png");
                lvi.ImageIndex = imgIndex;
                // Begin/EndUpdate wrap each single add. EnsureVisible scrolls to the newest row,
                // so after the loop the last entry is in view.
                this.infoList.BeginUpdate();
                this.infoList.Items.Add(lvi);
                this.infoList.Items[infoList.Items.Count-1].EnsureVisible();
                this.infoList.EndUpdate();
            }
        }
        /// <summary>
        /// 加入一个列表项目
        /// </summary>
        /// <param name="subitem"></param>
        public void deviceListAddItem(PassWordLibInfo subitem, bool isFav)
        {
            // Appends one row without clearing the list, labels its type from the flag exactly as
            // the list overload does, and scrolls to it.
            int imgIndex = 0;
            ListViewItem lvi = new ListViewItem();
            lvi.Text = subitem.account;
            infoList.SmallImageList = imgAll;
            if (Util.byteToString(subitem.flag) == Util.MakeFlag(0, 1, 0) || Util.byteToString(subitem.flag) == Util.MakeFlag(0, 1, 1)) lvi.SubItems.Add("站点信息");
            else if (Util.byteToString(subitem.flag) == Util.MakeFlag(1, 1, 0) || Util.byteToString(subitem.flag) == Util.MakeFlag(1, 1, 1)) lvi.SubItems.Add("APP信息");
            else if (Util.byteToString(subitem.flag) == Util.MakeFlag(2, 1, 0) || Util.byteToString(subitem.flag) == Util.MakeFlag(2, 1, 1)) lvi.SubItems.Add("重要信息");
            imgIndex = imgAll.Images.IndexOfKey(subitem.picname + ".png");
            lvi.ImageIndex = imgIndex;
            this.infoList.BeginUpdate();
            this.infoList.Items.Add(lvi);
            this.infoList.Items[infoList.Items.Count - 1].EnsureVisible();
            this.infoList.EndUpdate();
        }
        /// <summary>
        /// 加入一个列表项目
        /// </summary>
        /// <param name="items"></param>
        public void deviceListAddItem(PassWordLibInfo items)
        {
            // Appends one row whose subitems follow the current view: infotype 0 adds url and
            // filename, 1 adds username, and any other value leaves only the name. The caller
            // keeps infotype in step with the headers on screen.
            int imgIndex = 0;
            infoList.SmallImageList = imgAll;
            ListViewItem lvi = new ListViewItem();
            lvi.Text = items.account;
            if (infotype == 0)
            {
                lvi.SubItems.Add(items.url);
                lvi.SubItems.Add(items.filename);
            }
            else if (infotype == 1)
            {
                lvi.SubItems.Add(items.username);
            }
            imgIndex = imgAll.Images.IndexOfKey(items.picname + ".png");
            lvi.ImageIndex = imgIndex;
            this.infoList.BeginUpdate();
            this.infoList.Items.Add(lvi);
            this.infoList.Items[infoList.Items.Count - 1].EnsureVisible();
            this.infoList.EndUpdate();
        }
        private string regexdom(string url)
        {
            string web = url;
            string pattern = @"(?<=\.)[^.]*\.[^.]*$";
            string siteName1 = web;
            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(web, pattern);
            // Because each match runs to the end of the string, the collection holds at most one
            // match. The loop just copies it out.
            foreach (System.Text.RegularExpressions.Match m in mc)
            {
                siteName1 = m.ToString();
            }
            string[] parts = siteName1.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            // When nothing matches, siteName1 keeps the whole address, and its part before the
            // first "/" is returned.
            return parts[0];
        }
        /// <summary>
        /// Does the match.
        /// </summary>
        public bool IsMatch(string pattern, string input)
        {
            // If we are passed a null or empty string, return false.
            if (input == null || input == "") { return false; }

            // Create the regex object.
            Regex reg = new Regex(pattern);
            // An invalid pattern makes the Regex constructor above throw ArgumentException rather
            // than return false. Only null or empty input gets the early false.
            return reg.IsMatch(input);
        }
        /// <summary>
        /// 加入一个列表项目
        /// </summary>
        /// <param name="items"></param>
        public void deviceListAddItem(List<PassWordLibInfo> items, byte type, ImageList imgList)
        {
            ImageList imgList1 = new ImageList();
            // Replaces all rows with the given entries. Subitems follow infotype: 0 adds url and
            // filename, 1 adds username, 2 repeats the account. Other values add none.
            infoList.Items.Clear();
            infoList.SmallImageList = imgAll;
            int imgIndex = 0;
            foreach (PassWordLibInfo item in items)
            {
                imgIndex = 0;
                ListViewItem lvi = new ListViewItem();
                lvi.Text = item.account;
                if (infotype == 0) { lvi.SubItems.Add(item.url); lvi.SubItems.Add(item.filename); }
                else if (infotype == 1) lvi.SubItems.Add(item.username);
                else if (infotype == 2) lvi.SubItems.Add(item.account);
                imgIndex = imgAll.Images.IndexOfKey(item.picname + ".png");
                lvi.ImageIndex = imgIndex;
                this.infoList.BeginUpdate();
                this.infoList.Items.Add(lvi);
                // EnsureVisible(0) keeps the first row in view after each add, so this list opens
                // at its top. The other overloads scroll to the newest row instead.
                this.infoList.EnsureVisible(0);
                this.infoList.EndUpdate();
            }
        }
    }
}
