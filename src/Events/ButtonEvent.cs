/*
 * Shared hover handlers that recolour whichever control raised the event. Moving the mouse over a
 * control turns it light blue, and leaving restores either an inner blue or light gray, depending
 * on which leave handler that control has wired.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Forms;
using NoPass.Utils;
using NoPass.Controller;

namespace NoPass.Events
{
    public static class ButtonEvent
    {
        /// <summary>
        /// The sender must be a Control, or the cast throws; no other property is touched.
        /// </summary>
        public static void button_move(object sender, MouseEventArgs e)
        {
            ((Control)sender).BackColor = FormConstUtil.lightBlue;
        }
        public static void button_save_leave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = FormConstUtil.inBlue;
        }
        public static void button_cancle_delete_leave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = Color.LightGray;
        }
       
    }
}
