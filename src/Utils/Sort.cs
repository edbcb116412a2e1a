using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NoPass.CustomView;
using NoPass.Forms;

namespace NoPass.Utils
{
    /// <summary>
    /// Sorting on a column-header click: the first click on a column sorts it up, the next one
    /// down. A plain list is sorted through its ListViewColumnSorter. For the main window's
    /// password list the lists behind the rows are sorted (column and sortStyle 1 up / 2 down set
    /// as listSort reads them) and the rows added again in that order, so row n stays entry n
    /// of its list; the chosen entries stay chosen.
    /// </summary>
    public class Sort
    {
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView lv = (ListView)sender;
            ListViewEx ex = lv as ListViewEx;
            ListViewColumnSorter sorter = (ex != null ? ex.ListViewItemSorter : lv.ListViewItemSorter) as ListViewColumnSorter ?? new ListViewColumnSorter();
            sorter.Order = e.Column == sorter.SortColumn && sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            sorter.SortColumn = e.Column;
            MainFunction mf = MainFunction.Instance();
            if (ex == null || lv != mf.infoList)
            {
                lv.ListViewItemSorter = sorter;
                lv.Sort();
                return;
            }
            ex.ListViewItemSorter = sorter;
            mf.column = (byte)e.Column;
            mf.sortStyle = (byte)(sorter.Order == SortOrder.Ascending ? 1 : 2);
            // The text each row shows in the column: web rows show url and folder, app rows the
            // user name, favourites the kind (custominfo2), notes only their name.
            byte t = mf.infotype;
            Func<PassWordLibInfo, string> key = p => e.Column == 0 || t == 2 ? p.account
                : t == 0 ? (e.Column == 1 ? p.url : p.filename) : t == 1 ? p.username : p.custominfo2;
            Func<List<PassWordLibInfo>, List<PassWordLibInfo>> order = l =>
                (mf.sortStyle == 1 ? l.OrderBy(key) : l.OrderByDescending(key)).ToList();
            bool search = mf.searchItem.Count != 0;
            List<PassWordLibInfo> shown = search ? mf.searchItem : t == 0 ? mf.WebInfo : t == 1 ? mf.APPInfo : t == 2 ? mf.ImportantInfo : mf.FavoritesInfo;
            List<PassWordLibInfo> chosen = lv.SelectedIndices.Cast<int>().Where(i => i < shown.Count).Select(i => shown[i]).ToList();
            mf.searchItem = order(mf.searchItem);
            if (t == 0) mf.WebInfo = order(mf.WebInfo);
            else if (t == 1) mf.APPInfo = order(mf.APPInfo);
            else if (t == 2) mf.ImportantInfo = order(mf.ImportantInfo);
            else mf.FavoritesInfo = order(mf.FavoritesInfo);
            shown = search ? mf.searchItem : t == 0 ? mf.WebInfo : t == 1 ? mf.APPInfo : t == 2 ? mf.ImportantInfo : mf.FavoritesInfo;
            if (search)
            {
                lv.Items.Clear();
                foreach (PassWordLibInfo p in shown)
                {
                    if (t > 2) mf.deviceListAddItem(p, true);
                    else mf.deviceListAddItem(p);
                }
            }
            else if (t > 2) mf.deviceListAddItem(shown);
            else mf.deviceListAddItem(shown, t, null);
            foreach (PassWordLibInfo p in chosen)
                lv.Items[shown.IndexOf(p)].Selected = true;
            if (chosen.Count > 0)
                mf.infoList_Click(null, null);
        }
    }
}
