using System;
using System.Windows.Forms;

namespace NoPass.Forms
{
    public partial class MainFunction
    {
        internal void infoList_Click(object sender, EventArgs e) { }
        internal void infoList_MouseDown(object sender, MouseEventArgs e) { }
        internal void infoList_ItemCheck(object sender, ItemCheckEventArgs e) { }
        internal void delete_Click(object sender, EventArgs e) { }
        internal void copyPassword_Click(object sender, EventArgs e) { }
        internal void copyUsername_Click(object sender, EventArgs e) { }
        internal void copyUrl_Click(object sender, EventArgs e) { }
        internal void copyInfo_Click(object sender, EventArgs e) { }
        internal void plainText_Click(object sender, EventArgs e) { }
        internal void infoPlain_Click(object sender, EventArgs e) { }
        internal void urlLable_Click(object sender, EventArgs e) { }
        internal void showAccount_TextChanged(object sender, EventArgs e) { }
    }
}
