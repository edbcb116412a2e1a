using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NoPass
{
    public partial class lab : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "lab";
            this.Size = new System.Drawing.Size(150, 42);
            this.Load += new System.EventHandler(this.lab_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
