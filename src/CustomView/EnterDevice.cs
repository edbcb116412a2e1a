/*
 * Draws a background image inside a custom drawing area, with a round picture button on top that
 * closes the overlay when clicked. show moves the image to y=318, adds the control to the parent
 * form and brings it to the front. dismiss moves the image back to POS_Y and removes the control.
 * OnDraw paints the image wherever mPosY currently points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NoPass.CustomView
{
    public class EnterDevice:DrawingArea
    {
        /// <summary>
        /// Resting y for the image while the overlay is hidden; a negative value starts drawing
        /// above the control's top edge.
        /// </summary>
        private const int POS_Y=-160;
        private const int MAX_COUNT=100;
    
        /// <summary>
        /// OnDraw reads this as the image's top edge; show sets it to 318 and dismiss puts it back
        /// to POS_Y.
        /// </summary>
        private int mPosY=POS_Y;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The round button; clicking it runs dismiss.
        /// </summary>
        private System.Windows.Forms.PictureBox EnterDevicePicture= new System.Windows.Forms.PictureBox();
        public Image mBackground;

        /// <summary>
        /// The form this control adds itself to in show and removes itself from in dismiss.
        /// </summary>
        private System.Windows.Forms.Form mParent;

        /// <summary>
        /// Only InitializeComponent creates components; while it is null, only the base disposal
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }


        public EnterDevice(System.Windows.Forms.Form parent, Image image)
        {
            this.mParent = parent;
            this.mBackground = image;
            // Builds the elliptical clip region during the first paint, when the picture's size is
            // settled.
            EnterDevicePicture.Paint+= new System.Windows.Forms.PaintEventHandler(EnterDevice_Paint);
            EnterDevicePicture.Size = new System.Drawing.Size(112, 111);
            EnterDevicePicture.Location = new System.Drawing.Point(89, 330);
            EnterDevicePicture.Click += new EventHandler(EnterDevice_Click);
            this.Controls.Add(EnterDevicePicture);
        }

        /// <summary>
        /// The picture's region is clipped to the ellipse on the first paint. Clicks and drawing
        /// outside the circle therefore do not reach it.
        /// </summary>
        public void EnterDevice_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // A non-null Region means the ellipse is already in place, so it is built only once
            // per picture.
            if (EnterDevicePicture.Region != null)
            {
                return;
            }
            using (System.Drawing.Drawing2D.GraphicsPath graph = new System.Drawing.Drawing2D.GraphicsPath())
            {
                // The ellipse fills the picture's own 112x111 bounds, with its origin at the
                // picture's top-left corner.
                graph.AddEllipse(0, 0, EnterDevicePicture.Width, EnterDevicePicture.Height);
                EnterDevicePicture.Region = new System.Drawing.Region(graph);
            }

        }
        private void EnterDevice_Click(object sender, System.EventArgs e)
        {
            this.dismiss();
        }


        /// <summary>
        /// Draws the image at its natural size with its left edge at x=70; after show its top is at
        /// y=318, after dismiss at y=-160.
        /// </summary>
        protected override void OnDraw()
        {
            int width = this.mBackground.Size.Width;
            int height = this.mBackground.Size.Height;
            Rectangle rect=new Rectangle();
            rect=new Rectangle(70, mPosY, width, height);
            graphics.DrawImage(this.mBackground, rect);
        }
        public void show() {
            mPosY=318;
            mParent.Controls.Add(this);
            // Index 0 puts the control at the front of the z-order, so it covers the parent's
            // other controls.
            mParent.Controls.SetChildIndex(this, 0);
            this.Invalidate();
        }
        public void dismiss() {
            mPosY=POS_Y;
            this.Invalidate();
            // Invalidate runs before removal, so the cleared state is requested while the control
            // still has a parent.
            mParent.Controls.Remove(this);
        }


    }
}
