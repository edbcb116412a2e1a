/*
 * Overrides five drawing hooks of ToolStripRenderer: background, border, item highlight, separator
 * and text colour. It takes the highlight and text colours from FormConstUtil, so changing those
 * fields changes the menus too.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NoPass.Utils
{
    /// <summary>
    /// Plain drawing for the drop-down menus: white background, a grey border and separators, and
    /// the list selection colour behind the item under the mouse.
    /// </summary>
    public class MyMenuRender : ToolStripRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Width - 1 and Height - 1 are used because DrawRectangle with a 1-pixel pen covers
            // one extra pixel on the right and bottom, which would otherwise be clipped.
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Disabled items get no highlight, and unselected items keep the white background that
            // was already cleared.
            if (e.Item.Selected && e.Item.Enabled)
            {
                using (SolidBrush b = new SolidBrush(FormConstUtil.listSelectColor))
                    e.Graphics.FillRectangle(b, 1, 0, e.Item.Width - 2, e.Item.Height);
            }
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            int y = e.Item.Height / 2;
            e.Graphics.DrawLine(Pens.LightGray, 4, y, e.Item.Width - 4, y);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Set before the base call, so the base draws the text in this colour.
            e.TextColor = FormConstUtil.foreColor;
            base.OnRenderItemText(e);
        }
    }
}
