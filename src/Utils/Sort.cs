using System.Windows.Forms;

namespace NoPass.Utils
{
    public class Sort
    {
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }
    }
}
