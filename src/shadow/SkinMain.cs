using System.Windows.Forms;

namespace NoPass.shadow
{
    /// <summary>
    /// Base of the borderless, self-drawn main window.
    /// </summary>
    public class SkinMain : Form
    {
    }
}
