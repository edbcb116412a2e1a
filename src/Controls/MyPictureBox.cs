/*
 * A PictureBox subclass that adds no behaviour of its own; both constructors just run the designer
 * setup, and the container overload also registers the control with the given container first.
 */
using System.Windows.Forms;

namespace NoPass.Controls
{
    public partial class MyPictureBox : PictureBox
    {
        public MyPictureBox()
        {
            InitializeComponent();
        }

        public MyPictureBox(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }
    }
}
