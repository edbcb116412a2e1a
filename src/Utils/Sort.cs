using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NoPass.Forms;

namespace NoPass.Utils
{
    /// <summary>
    /// Sorting on a column-header click: the first click on a column sorts it up, the next one
    /// down. The rows are sorted through the list's ListViewColumnSorter, and for the main
    /// window's password list the lists behind the rows get the same order, with column and
    /// sortStyle (1 up, 2 down) set as listSort reads them, so row n stays entry n of its list.
    /// </summary>
    public class Sort
    {
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView lv = (ListView)sender;
            ListViewColumnSorter sorter = lv.ListViewItemSorter as ListViewColumnSorter;
            if (sorter == null)
                lv.ListViewItemSorter = sorter = new ListViewColumnSorter();
            sorter.Order = e.Column == sorter.SortColumn && sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            sorter.SortColumn = e.Column;
            lv.Sort();

            MainFunction mf = MainFunction.Instance();
            if (lv != mf.infoList)
                return;
            mf.column = (byte)e.Column;
            mf.sortStyle = (byte)(sorter.Order == SortOrder.Ascending ? 1 : 2);
            // The text each row shows in the column: web rows show url and folder, app rows the
            // user name, favourites the kind (custominfo2), notes only their name.
            byte t = mf.infotype;
            Func<PassWordLibInfo, string> key = p => e.Column == 0 || t == 2 ? p.account
                : t == 0 ? (e.Column == 1 ? p.url : p.filename) : t == 1 ? p.username : p.custominfo2;
            Func<List<PassWordLibInfo>, List<PassWordLibInfo>> order = l =>
                (mf.sortStyle == 1 ? l.OrderBy(key) : l.OrderByDescending(key)).ToList();
            mf.searchItem = order(mf.searchItem);
            if (t == 0) mf.WebInfo = order(mf.WebInfo);
            else if (t == 1) mf.APPInfo = order(mf.APPInfo);
            else if (t == 2) mf.ImportantInfo = order(mf.ImportantInfo);
            else mf.FavoritesInfo = order(mf.FavoritesInfo);
            if (lv.SelectedItems.Count > 0)
                mf.infoList_Click(null, null);
        }
    }
}
