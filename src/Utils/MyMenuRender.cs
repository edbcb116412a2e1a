using System.Windows.Forms;

namespace NoPass.Utils
{
    public class MyMenuRender : ToolStripRenderer
    {
    }
}
