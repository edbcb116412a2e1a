using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Forms
{
    public class ConfirmButton : Form
    {
        private static ConfirmButton instance;
        public static ConfirmButton Instance()
        {
            if (instance == null)
                instance = new ConfirmButton();
            return instance;
        }
    }
}
