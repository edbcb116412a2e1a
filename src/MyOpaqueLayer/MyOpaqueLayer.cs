/*代码说明
 
功能
（1）透明，可设置透明度
（2）屏蔽鼠标键盘操作  
（3）显示loading图片框
 
方法（在CloseWindow.cs中）
（1）ShowOpaqueLayer   这个方法用来创建实例（如果没有创建的话）
（2）HideOpaqueLayer   这个方法用来隐藏实例（把Visible属性设置为false）  */

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MyOpaqueLayer
{
    /// <summary>
    /// A full-area overlay control that paints itself as one rectangle in BackColor. The colour is
    /// blended by Alpha when TransparentBG is set. The control can also host a centred loading
    /// PictureBox.
    /// </summary>
    [ToolboxBitmap(typeof(MyOpaqueLayer))]
    public class MyOpaqueLayer : System.Windows.Forms.Control
    {
        /// <summary>
        /// The parameterless constructor uses alpha 125 and shows the loading picture box.
        /// </summary>
        public MyOpaqueLayer() :this(125, true)
        { }

        #region Properties
        private int _alpha = 125;
        private Boolean _transparentBG = true;

        private System.ComponentModel.Container components = new System.ComponentModel.Container();

        #endregion
        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="Alpha">透明度0--255</param>
        /// <param name="IsShowLoadingImage">是否显示图片</param>
        public MyOpaqueLayer(int Alpha, bool IsShowLoadingImage) 
        {
            // ControlStyles.Opaque tells Windows Forms not to paint the background, so the fill in
            // OnPaint is the only drawing of this control's area.
            SetStyle(ControlStyles.Opaque, true);
            CreateControl();
            _alpha = Alpha;

            if (IsShowLoadingImage) 
            {
                PictureBox pictureBox_Loading = new PictureBox();
                pictureBox_Loading.BackColor = Color.White;
                pictureBox_Loading.Name = "pictureBox_Loading";
                pictureBox_Loading.Size = new System.Drawing.Size(48, 48);
                pictureBox_Loading.SizeMode = PictureBoxSizeMode.AutoSize;
                // The centre is computed from the control's size at construction, before Dock or a
                // parent has sized it. Anchor None then keeps the box's position proportional when
                // the control is resized.
                Point pt = new Point(((this.Location.X + (this.Width - pictureBox_Loading.Width) / 2)),(this.Location.Y + (this.Height - pictureBox_Loading.Height) / 2));
                pictureBox_Loading.Location = pt;
                pictureBox_Loading.Anchor = AnchorStyles.None;
                this.Controls.Add(pictureBox_Loading);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 是否使用透明,默认为True
        /// </summary>
        [Description("是否使用透明,默认为True")]
        [Category("MyOpaqueLayer")]
        public bool TransparentBG
        {
            set
            {
                // Both setters invalidate, so a new value shows on the next paint.
                _transparentBG = value;
                this.Invalidate();
            }
            get
            {
                return _transparentBG;
            }
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        [Category("MyOpaqueLayer")]
        [Description("设置透明度")]
        public int Alpha
        {
            set
            {
                _alpha = value;
                this.Invalidate();
            }

            get
            {
                return _alpha;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Pen p;
            SolidBrush sb;
            //半透明
            if (_transparentBG) 
            {
                // FromArgb keeps the RGB of BackColor and replaces only its alpha; an Alpha
                // outside 0-255 makes it throw ArgumentException. For example, 125 on white gives
                // a fill about 49 percent opaque.
                Color col = Color.FromArgb(this._alpha, this.BackColor);
                p = new Pen(col, 0);
                sb = new SolidBrush(col);
            }
            //不透明
            else 
            {
                p = new Pen(this.BackColor, 0);
                sb = new SolidBrush(this.BackColor);
            }
            base.OnPaint(e);
            // Border and fill both span the full control size; the width-0 pen is drawn by GDI+
            // one pixel wide.
            var width = this.Size.Width;
            var height = this.Size.Height;
            //画边框
            e.Graphics.DrawRectangle(p, 0, 0, width, height);
            //画图层
            e.Graphics.FillRectangle(sb, 0, 0, width, height);
        }
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // ORs bit 0x20 into the extended window style used when the native handle is
                // created, so changing it later needs the handle recreated.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }
    }
}
