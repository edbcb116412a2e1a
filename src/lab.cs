/*
 * A user control that draws its text string centered both ways in its client area, using the
 * control's ForeColor. Setting the text property invalidates the control so OnPaint redraws it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass
{
    public partial class lab : UserControl
    {
        private string textValue;//定義字符串
        public lab()
        {
            InitializeComponent();
        }
        private void lab_Load(object sender, EventArgs e)
        {
        }
        //當text屬性被讀取的時候調用，也可以在這裡添加限制修改權限
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string text
        {
            set { textValue = value; Invalidate(); } //當text屬性被修改的時候，還調用了invalidate，這時自動調用OnPaint,重新繪製。
            get { return textValue; }
        }
        //實現文本的繪製
        protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat stringFormat = new StringFormat();
            //讓繪製出來的文字垂直居中
            stringFormat.LineAlignment = StringAlignment.Center;
            //讓繪製出來的文字水平居中
            stringFormat.Alignment = StringAlignment.Center;
            // A new Font and SolidBrush are created on every paint, and the text is centered
            // within ClientRectangle.
            e.Graphics.DrawString(textValue, new Font("微软雅黑", 10, FontStyle.Regular ),

                (new SolidBrush(this.ForeColor)), this.ClientRectangle, stringFormat);
                //DrawString(繪製的內容，繪製的字體，繪製的顏色，繪製的範圍，其他格式)
            base.OnPaint(e); //加上這一行，保證父類的繪製也能調用
        }
    }
}
