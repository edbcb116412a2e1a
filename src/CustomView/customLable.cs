/*
 * A Windows Forms user control that paints its own text and up to two images at positions the
 * caller sets. Each public setter stores its value and calls Invalidate, so the next OnPaint
 * redraws with the new value. OnPaint draws the string first, then each non-null image at its own
 * point. The drawn string is held in the lowercase text property, which is separate from the
 * inherited Text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

namespace NoPass.CustomView
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultEvent("Click")]
    public class customLable : UserControl
    {
        /// <summary>
        /// Backing value for the text property; OnPaint draws this string, not the inherited Text.
        /// </summary>
        private String textValue = "";


        /// <summary>
        /// Top-left positions in client coordinates for the string and the two images; all start at
        /// the origin, so any left unset overlap in the corner.
        /// </summary>
        private Point textPointValue = new Point(0, 0);
        private Point beforeImgPointValue = new Point(0, 0);
        private Point afterImgPointValue = new Point(0, 0);

        [Browsable(true)]
        [Description("beforeImg")]
        [Category("Skin")]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        private Image beforeImgValue = null;

        [Browsable(true)]
        [Description("afterImg")]
        [Category("Skin")]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        private Image afterImgValue = null;
        
        public customLable() {
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true); // 调整大小时重绘 
            this.SetStyle(ControlStyles.UserPaint, true); // 不自动绘制背景 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); // 使闪烁减到最少 
        }

        /// <summary>
        /// Passes straight through to the base control, so changing it does not change what this
        /// control paints.
        /// </summary>
        public override String Text {
            get {
                return base.Text;
            }

            set {
                base.Text = value;
            }
        }

        public String text {
            get {
                return textValue;
            }
            set {
                textValue = value;
                // Invalidate queues a repaint so the new value shows; every setter below follows
                // the same pattern.
                this.Invalidate();
            }
        }

        public Image beforeImg {
            get {
                return beforeImgValue;
            }
            set {
                beforeImgValue = value;
                this.Invalidate();
            }
        }

        public Image afterImg {
            get {
                return afterImgValue;
            }
            set {
                afterImgValue = value;
                this.Invalidate();
            }
        }
        public Point point {
            get {
                return textPointValue;
            }
            set {
                textPointValue = value;
                this.Invalidate();
            }
        }
        public Point beforeImgPoint {
            get {
                return beforeImgPointValue;
            }
            set {
                beforeImgPointValue = value;
                this.Invalidate();
            }
        }
        public Point afterImgPoint {
            get {
                return afterImgPointValue;
            }
            set {
                afterImgPointValue = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // The text is drawn first, so either image painted afterwards covers it where they
            // overlap.
            e.Graphics.DrawString(textValue, this.Font, new SolidBrush(this.ForeColor), textPointValue);

            if (beforeImgValue != null) {
                // Drawn at the image's own pixel size with no scaling to the control; for example,
                // a 16x16 image at (4, 20) covers x 4 to 19 and y 20 to 35.
                e.Graphics.DrawImage(
               beforeImgValue,
               beforeImgPointValue.X,
               beforeImgPointValue.Y,
               beforeImgValue.Width,
              beforeImgValue.Height);
            }
            // Drawn last, so it sits above both the text and the before image.
            if(afterImgValue != null) {
                e.Graphics.DrawImage(
              afterImgValue,
              afterImgPointValue.X,
              afterImgPointValue.Y,
              afterImgValue.Width,
             afterImgValue.Height);
            }
  
            this.BackColor = base.BackColor;
        }
        #region establish default method
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            // The container is disposed only when it exists; the base call then releases the
            // control's own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs once from the constructor with layout suspended. It sets a default size of 208 by
        /// 56 and makes the control scale with its font against a 6 by 12 design unit.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // customLable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "customLable";
            this.Size = new System.Drawing.Size(208, 56);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
