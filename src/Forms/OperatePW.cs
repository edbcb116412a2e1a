/*
 * Creates and saves password entries by reading and setting fields of the MainFunction singleton.
 * CreatNewPw checks the title and account lengths, then switches the main form into editing for a
 * new entry. WritePW saves the entry through the form and, when the device check passes, writes it
 * to the device. CheckPwIsFull reports whether the saved title and account both hold real values.
 */
using System.Windows.Forms;
using NoPass.Utils;
using NoPass.shadow;
using NoPass.Forms;

namespace NoPass.Forms
{
    //操作密码类
    public class OperatePW
    {
        private string title;//创建新密码时，标题
        private string account;//创建新密码时，账号
        private string realtitle;
        private string realaccount;
        private bool isClose;
        private string resetFilePath;//恢复密码时，需要恢复的文件名
        public bool CreatNewPw(string newTitle, string newAccount)
        {
            title = newTitle;
            account = newAccount;
            // A title over 32 or an account over 64 characters returns false before any form state
            // changes. A null argument throws on Length.
            if ((title.Length > 32)||(account.Length>64))
            {
                return false;
            }
            MainFunction.Instance().saveURL = title;
            MainFunction.Instance().saveName = account;
            WarningWindow.Instance().CloseWarningWindow();
            MainFunction.Instance().realSavedTitle = title;
            MainFunction.Instance().realSavedAccout = account;
            MainFunction.Instance().userNameTextBox.Visible = true;
            MainFunction.Instance().passwordTextBox.Visible = true;
            MainFunction.Instance().userNameText.Visible = true;
            MainFunction.Instance().passwordText.Visible = true;
            MainFunction.Instance().userNameTextBox.Text = "";
            MainFunction.Instance().passwordTextBox.Text = "";
            MainFunction.Instance().SavePassWd.Visible = true;
            MainFunction.Instance().returnText.Visible = true;
            MainFunction.Instance().ModifyPress.Visible = false;
            MainFunction.Instance().generatePress.Visible = false;
            MainFunction.Instance().savePress.Visible = true;
            // PasswordChar '\0' shows both text boxes as plain text.
            MainFunction.Instance().userNameTextBox.PasswordChar = '\0';
            MainFunction.Instance().passwordTextBox.PasswordChar = '\0';
            MainFunction.Instance().add.Visible = false;
            MainFunction.Instance().generatePress.Visible = true;
            WarningWindow.Instance().CloseWarningWindow();
            MainFunction.Instance().transPictureCover1.Visible = false;
            MainFunction.Instance().transPictureCover2.Visible = false;
            MainFunction.Instance().xiugai.Visible = false;
            return true;
        }

        public void WritePW()
        {
            // SavePwd runs whether or not the device check passes. Only the write to the device is
            // skipped when the check fails.
            MainFunction.Instance().SavePwd(MainFunction.Instance().userNameTextBox.Text, MainFunction.Instance().savedTitle, MainFunction.Instance().savedAccount);
            if (Util.CheckDongleAndDeviceConnect(MainFunction.Instance()))
            {
                TransController.Instance().WritePass(MainFunction.Instance().savedAccount, MainFunction.Instance().saveURL, MainFunction.Instance().saveName, MainFunction.Instance().passwordTextBox.Text);
            }
            //密码写入
        }

        public bool CheckPwIsFull()
        {
            // Returns false when the saved title or account is null, empty, a single NUL character
            // or Untitled. For example, title Mail with account Untitled returns false.
            if ((MainFunction.Instance().savedTitle == null) || (MainFunction.Instance().savedAccount == null))
            {

                return false;
            }

            if ((MainFunction.Instance().savedTitle == "") || (MainFunction.Instance().savedAccount == "") || (MainFunction.Instance().savedTitle == "\0") || (MainFunction.Instance().savedAccount == "\0"))
            {

                return false;
            }

            if ((MainFunction.Instance().savedTitle == "Untitled") || (MainFunction.Instance().savedAccount == "Untitled"))
            {

                return false;
            }
            return true;
        }
    }
}
