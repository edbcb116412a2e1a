using System.Collections;
using System.Windows.Forms;

namespace NoPass.Utils
{
    /// <summary>
    /// Orders ListView rows by the text of column SortColumn, up or down as Order says (None
    /// leaves them as they are), with the culture string order that MainFunction.listSort uses.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn;
        public SortOrder Order = SortOrder.None;

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;
            int r = string.Compare(Text((ListViewItem)x), Text((ListViewItem)y));
            return Order == SortOrder.Descending ? -r : r;
        }

        private string Text(ListViewItem item)
        {
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
        }
    }
}
