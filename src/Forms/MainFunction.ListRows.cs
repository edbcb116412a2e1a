using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NoPass.Properties;
using NoPass.Utils;

namespace NoPass.Forms
{
    public partial class MainFunction
    {
        /// <summary>
        /// Shows the chosen row in showPanel and records which entry it is: selectSearchIndex is
        /// the row (a position in searchItem while a search is shown), selectListIndex the
        /// entry's position in the list of the view, selectItemIndex its index on the device.
        /// The secret fields start masked; in the favourites view favoritesFlag tells the kind
        /// (1 site, 2 app, 3 note).
        /// </summary>
        internal void infoList_Click(object sender, EventArgs e)
        {
            if (infoList.SelectedItems.Count == 0)
                return;
            ListViewItem row = infoList.FocusedItem != null && infoList.FocusedItem.Selected ? infoList.FocusedItem : infoList.SelectedItems[0];
            List<PassWordLibInfo> list = infotype == 0 ? WebInfo : infotype == 1 ? APPInfo : infotype == 2 ? ImportantInfo : FavoritesInfo;
            List<PassWordLibInfo> shown = searchItem.Count != 0 ? searchItem : list;
            if (row.Index >= shown.Count)
                return;
            PassWordLibInfo p = shown[row.Index];
            int kind = p.flag >> 2;
            selectSearchIndex = row.Index;
            selectListIndex = list.IndexOf(p);
            selectItemIndex = p.index;
            isAuth = (byte)(p.flag & 1);
            isFav = (byte)(p.flag >> 1 & 1);
            if (infotype > 2)
                favoritesFlag = (byte)(kind + 1);
            isEdit = isCopyPass = isRun = isCircle = false;
            selectItemUrl = p.url;
            SelectUserName = p.username;

            showAccount.Text = p.account;
            showUrl.Text = p.url;
            showUsername.Text = p.username;
            showPassword.Text = "●●●●●●●●";
            showInfo.Text = kind == 2 ? "●●●●●●●●" : p.custominfo1;
            verifyAgainSwitch.Image = isAuth == 1 ? Resources.check_box_on : Resources.check_box_off;
            favoritesSwitch.Image = isFav == 1 ? Resources.fav : Resources.nofav;
            int pic = imgAll.Images.IndexOfKey(p.picname + ".png");
            showAccountPic.Image = pic < 0 ? null : imgAll.Images[pic];
            urlLable.Visible = showUrl.Visible = copyUrl.Visible = kind == 0;
            usernameLable.Visible = uNameFrame.Visible = copyUsername.Visible = kind != 2;
            passwordLable.Visible = passwordFrame.Visible = copyPassword.Visible = plainText.Visible = kind != 2;
            showPanel.Visible = true;
        }

        /// <summary>
        /// A right click chooses the row under the mouse and fits the context menu to its kind:
        /// only sites can be run or have a URL, notes have no user name.
        /// </summary>
        internal void infoList_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = infoList.GetItemAt(e.X, e.Y);
            if (e.Button != MouseButtons.Right || item == null)
                return;
            if (!item.Selected)
            {
                infoList.SelectedItems.Clear();
                item.Selected = true;
            }
            item.Focused = true;
            infoList_Click(sender, e);
            int kind = selectListIndex < 0 ? 0 : (infotype > 2 ? favoritesFlag - 1 : infotype);
            Run.Visible = Line1.Visible = CopyURL1.Visible = Line3.Visible = kind == 0;
            CopyUsername1.Visible = Line4.Visible = kind != 2;
        }

        /// <summary>A ticked row is a chosen row (for deleting several at once).</summary>
        internal void infoList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            infoList.Items[e.Index].Selected = e.NewValue == CheckState.Checked;
        }

        /// <summary>The note of a site or app is in the list; a secure note is read from the device.</summary>
        internal void copyInfo_Click(object sender, EventArgs e)
        {
            if (infotype == 2 || favoritesFlag == 3)
            {
                CopyPasswordToClipboard_Click(sender, e);
                return;
            }
            if (showInfo.Text.Length == 0)
                return;
            Clipboard.SetText(showInfo.Text);
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning("信息已复制到剪切板", 0, this, 2000);
        }

        /// <summary>The eye shows the password (read from the device) or masks it again.</summary>
        internal void plainText_Click(object sender, EventArgs e)
        {
            if (showPassword.Text != "●●●●●●●●")
            {
                showPassword.Text = "●●●●●●●●";
                return;
            }
            isEdit = isCircle = false;
            ViewPassword_Click(sender, e);
        }

        /// <summary>
        /// The eye of the info field: a secure note still masked is read from the device first;
        /// otherwise the field switches between hidden and plain.
        /// </summary>
        internal void infoPlain_Click(object sender, EventArgs e)
        {
            if (showInfo.Text == "●●●●●●●●" && (infotype == 2 || favoritesFlag == 3))
            {
                isEdit = isCircle = false;
                ViewPassword_Click(sender, e);
                return;
            }
            bool hide = !showInfo.UseSystemPasswordChar;
            showInfo.UseSystemPasswordChar = hide;
            showInfo.PasswordChar = hide ? '●' : '\0';
        }

        /// <summary>The eye's tip follows whether the password is shown.</summary>
        internal void showAccount_TextChanged(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(plainText, showPassword.Text == "●●●●●●●●" ? "显示密码" : "隐藏密码");
        }
    }
}
