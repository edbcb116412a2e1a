using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Forms
{
    public class WEB : Form
    {
        private static WEB instance;
        public static WEB Instance()
        {
            if (instance == null)
                instance = new WEB();
            return instance;
        }
        public TextBox appnameText;
        public TextBox urlText;
        public TextBox usernameText;
        public TextBox infoText;
        public TextBox passwordText;
        public TextBox folderType;
        public string picName;
        public byte[] module = new byte[2];
        public bool isModule;
        public byte isAuth;
        public bool isCheck;
        public byte isFavorites;
        public bool isSelectFavorites;
        public PictureBox verifySwitch;
        public PictureBox addFavorites;
        public byte T;
    }
}
