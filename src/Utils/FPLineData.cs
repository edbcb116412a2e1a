using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NoPass.Utils
{
    /// <summary>
    /// The fingerprint figure that shows enrolment progress in a 117 x 170 picture: 16 ridge
    /// arcs round one core, the innermost first. Each lift of the finger marks the next arc
    /// (drawGroupN in red); a step the device takes back is drawn grey again; drawGroup0 draws
    /// the whole figure in one colour (grey = empty, red = done).
    /// </summary>
    public class FPLineData
    {
        private static FPLineData instance;
        public static FPLineData Instance()
        {
            if (instance == null)
                instance = new FPLineData();
            return instance;
        }

        private const float CX = 58.5f, CY = 88f;

        /// <summary>
        /// Arc n (1..16): an ellipse round the core, open at the bottom like a finger's loop;
        /// the gap turns a little from arc to arc so that the ridges look drawn by hand.
        /// Drawn without anti-aliasing so that redrawing it in another colour covers it exactly.
        /// </summary>
        private void DrawArc(Graphics g, Color c, int n)
        {
            float rx = 4 + 3.2f * n, ry = 6 + 4.8f * n;
            float gap = n < 3 ? 40 : 70 - n;
            float start = 90 + gap / 2 + (n % 2 == 0 ? 6 : -6);
            g.SmoothingMode = SmoothingMode.None;
            using (Pen p = new Pen(c, 2f))
                g.DrawArc(p, CX - rx, CY - ry, 2 * rx, 2 * ry, start, 360 - gap);
        }

        /// <summary>The whole figure in one colour.</summary>
        public void drawGroup0(Graphics g, Color c)
        {
            for (int n = 1; n <= 16; n++)
                DrawArc(g, c, n);
        }

        // done: the arc is being marked (true) or taken back (false); the colour shows which.
        public void drawGroup1(Graphics g, Color c, bool done) { DrawArc(g, c, 1); }
        public void drawGroup2(Graphics g, Color c, bool done) { DrawArc(g, c, 2); }
        public void drawGroup3(Graphics g, Color c, bool done) { DrawArc(g, c, 3); }
        public void drawGroup4(Graphics g, Color c, bool done) { DrawArc(g, c, 4); }
        public void drawGroup5(Graphics g, Color c, bool done) { DrawArc(g, c, 5); }
        public void drawGroup6(Graphics g, Color c, bool done) { DrawArc(g, c, 6); }
        public void drawGroup7(Graphics g, Color c, bool done) { DrawArc(g, c, 7); }
        public void drawGroup8(Graphics g, Color c, bool done) { DrawArc(g, c, 8); }
        public void drawGroup9(Graphics g, Color c, bool done) { DrawArc(g, c, 9); }
        public void drawGroup10(Graphics g, Color c, bool done) { DrawArc(g, c, 10); }
        public void drawGroup11(Graphics g, Color c, bool done) { DrawArc(g, c, 11); }
        public void drawGroup12(Graphics g, Color c, bool done) { DrawArc(g, c, 12); }
        public void drawGroup13(Graphics g, Color c, bool done) { DrawArc(g, c, 13); }
        public void drawGroup14(Graphics g, Color c, bool done) { DrawArc(g, c, 14); }
        public void drawGroup15(Graphics g, Color c, bool done) { DrawArc(g, c, 15); }
        public void drawGroup16(Graphics g, Color c, bool done) { DrawArc(g, c, 16); }
    }
}
