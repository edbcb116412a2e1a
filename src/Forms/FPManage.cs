using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Forms
{
    public class FPManage : Form
    {
        private static FPManage instance;
        public static FPManage Instance()
        {
            if (instance == null)
                instance = new FPManage();
            return instance;
        }
        public TextBox FPName;
    }
}
