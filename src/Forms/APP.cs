using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Forms
{
    public class APP : Form
    {
        private static APP instance;
        public static APP Instance()
        {
            if (instance == null)
                instance = new APP();
            return instance;
        }
        public ImageList selectImgList;
        public ComboBox comboBox1;
        public void comboBox1_SelectedIndexChanged(object sender, EventArgs e) { }
        public PictureBox showPic;
        public TextBox appnameText;
        public TextBox usernameText;
        public TextBox infoText;
        public TextBox passwordText;
        public string picName;
        public byte isAuth;
        public bool isCheck;
        public byte isFavorites;
        public bool isSelectFavorites;
        public PictureBox verifySwitch;
        public PictureBox addFavorites;
        public int i;
        public string[] appName;
        public string[] efficiencyName;
        public PictureBox leftMove;
        public PictureBox rightMove;
        public Panel picList;
        public PictureBox pictureBox1;
        public PictureBox pictureBox2;
        public PictureBox pictureBox3;
        public PictureBox pictureBox4;
        public PictureBox pictureBox5;
        public PictureBox pictureBox6;
        public PictureBox pictureBox7;
        public PictureBox pictureBox8;
    }
}
