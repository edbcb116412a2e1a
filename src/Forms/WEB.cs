using System;
using System.Windows.Forms;
using NoPass.Factory;
using NoPass.Utils;

namespace NoPass.Forms
{
    /// <summary>
    /// Add or edit a website login. A site from a template (AddFromModule: isModule, module =
    /// category and template index) is stored as T 6 with the two module bytes before the URL,
    /// a custom one as T 3; an edit keeps the entry's own T.
    /// </summary>
    public class WEB : EntryForm
    {
        private static WEB instance;
        public static WEB Instance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new WEB();
            return instance;
        }

        public TextBox urlText;
        public TextBox folderType;
        public byte[] module = new byte[2];
        public bool isModule;
        public byte T;

        private WEB() : base("站点信息", 0)
        {
            appnameText = AddField("名称：", 30, 70, 190);
            urlText = AddField("URL：", 300, 70, 190);
            usernameText = AddField("账号：", 30, 110, 190);
            passwordText = AddField("密码：", 300, 110, 190);
            passwordText.UseSystemPasswordChar = true;
            folderType = AddField("文件夹：", 30, 150, 190);
            infoText = AddField("信息：", 30, 190, 450, 66);
        }

        protected override string Record(string flag, byte index)
        {
            byte t = MainFunction.Instance().isEdit ? T : (byte)(isModule ? 6 : 3);
            string url = t == 6 ? Util.byteToString(module[0]) + Util.byteToString(module[1]) + urlText.Text : urlText.Text;
            return TransPacketFactory.Instance().makeUrl(flag, index, picName, appnameText.Text, folderType.Text, url, usernameText.Text, infoText.Text, t);
        }
    }
}
