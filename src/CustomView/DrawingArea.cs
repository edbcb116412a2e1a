/*
 * Base panel for custom-drawn controls: it skips background erasing and painting, sets up the
 * paint Graphics with anti-aliased, high-quality settings, and then hands drawing to the subclass
 * through OnDraw. The instance DrawText overloads fill in a default font, size 8.25, regular style
 * or black brush. All of them route to the static DrawText, which measures the string and draws it
 * into a rectangle at the given point. Subclasses may only draw inside OnDraw, because the
 * graphics field is set anew on each paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace NoPass.CustomView {
    public abstract class DrawingArea : Panel {
       /// <summary>
       /// Set at the start of each OnPaint to that paint's Graphics, so it is only valid while
       /// OnDraw runs; the instance DrawText overloads must not be called outside it.
       /// </summary>
       protected Graphics graphics;

       protected override CreateParams CreateParams
       {
           get
           {
               CreateParams cParams = base.CreateParams;
               cParams.ExStyle |= 0x20;
               return cParams;
           }
       }

       protected override void WndProc(ref Message m)
       {
           const int WM_ERASEBKGND = 0x14;
           //handle the erase background windows message
           if (m.Msg == WM_ERASEBKGND)
           {
               //ignore the windows message for erasing the background
               //because the custom panel will always erase its own
               //background
               return;
           }

           //pass all other windows messages to the 
           //base windows procedure
           base.WndProc(ref m);
       }

       /// <summary>
       /// Left empty so nothing is painted under OnDraw's output, and OnDraw alone decides what
       /// appears.
       /// </summary>
       protected override void OnPaintBackground(PaintEventArgs pevent)
       {
       }

       protected override void OnPaint(PaintEventArgs e)
       {
           graphics = e.Graphics;

           //setup the graphics object
           graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
           graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
           graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
           graphics.SmoothingMode = SmoothingMode.HighQuality;
            
           OnDraw();            
       }

       protected abstract void OnDraw();

       protected void DrawText(string text, Point position)
       {
           DrawText(this.graphics, text, "Microsoft Sans Serif", 8.25f, FontStyle.Regular, Brushes.Black, position);
       }

       protected void DrawText(string text, Brush color, Point position)
       {
           DrawText(this.graphics, text, "Microsoft Sans Serif", 8.25f, FontStyle.Regular, color, position);
       }

       protected void DrawText(string text, FontStyle style, Point position)
       {
           DrawText(this.graphics, text, "Microsoft Sans Serif", 8.25f, style, Brushes.Black, position);
       }

       protected void DrawText(string text, FontStyle style, Brush color, Point position)
       {
           DrawText(this.graphics, text, "Microsoft Sans Serif", 8.25f, style, color, position);
       }

       protected void DrawText(string text, float fontSize, FontStyle style, Brush color, Point position)
       {
           DrawText(this.graphics, text, "Microsoft Sans Serif", fontSize, style, color, position);
       }

       protected void DrawText(string text, string fontFamily, float fontSize, FontStyle style, Brush color, Point position)
       {
           DrawText(this.graphics, text, fontFamily, fontSize, style, color, position);
       }

       /// <summary>
       /// Measures the text in the new font and rounds each side up, so a measured 40.3 by 12.6
       /// becomes a 41 by 13 rectangle anchored at position; rounding up keeps the rectangle at
       /// least as large as the measured text.
       /// </summary>
       public static void DrawText(Graphics graphics, string text, string fontFamily, float fontSize, FontStyle style, Brush color, Point position)
       {
           Font font = new Font(fontFamily, fontSize, style);
           SizeF sizef = graphics.MeasureString(text, font);
           int width = (int)Math.Ceiling(sizef.Width);
           int height = (int)Math.Ceiling(sizef.Height);
           Size size = new Size(width, height);
           Rectangle rect = new Rectangle(position, size);
           graphics.DrawString(text, font, color, rect);
       }


   }
}
