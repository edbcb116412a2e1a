using System.Windows.Forms;

namespace NoPass.Utils
{
    public class LoadingPanel : Control
    {
        public int Alpha;
        public bool TransparentBG;

        public void ShowWaitingPanel()
        {
        }
        public void CloseWaitingPanel()
        {
        }
    }
}
