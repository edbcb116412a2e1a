using System.Collections;
using System.Windows.Forms;

namespace NoPass.Utils
{
    public class ListViewColumnSorter : IComparer
    {
        public SortOrder Order;

        public int Compare(object x, object y)
        {
            return 0;
        }
    }
}
