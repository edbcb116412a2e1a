using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Utils
{
    public class FPLineData
    {
        private static FPLineData instance;
        public static FPLineData Instance()
        {
            if (instance == null)
                instance = new FPLineData();
            return instance;
        }
        public void drawGroup0(Graphics g, Color c) { }
        public void drawGroup1(Graphics g, Color c, bool b) { }
        public void drawGroup2(Graphics g, Color c, bool b) { }
        public void drawGroup3(Graphics g, Color c, bool b) { }
        public void drawGroup4(Graphics g, Color c, bool b) { }
        public void drawGroup5(Graphics g, Color c, bool b) { }
        public void drawGroup6(Graphics g, Color c, bool b) { }
        public void drawGroup7(Graphics g, Color c, bool b) { }
        public void drawGroup8(Graphics g, Color c, bool b) { }
        public void drawGroup9(Graphics g, Color c, bool b) { }
        public void drawGroup10(Graphics g, Color c, bool b) { }
        public void drawGroup11(Graphics g, Color c, bool b) { }
        public void drawGroup12(Graphics g, Color c, bool b) { }
        public void drawGroup13(Graphics g, Color c, bool b) { }
        public void drawGroup14(Graphics g, Color c, bool b) { }
        public void drawGroup15(Graphics g, Color c, bool b) { }
        public void drawGroup16(Graphics g, Color c, bool b) { }
    }
}
