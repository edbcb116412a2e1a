/*
 * Shows a borderless, taskbar-less modal form with a spinning LoadingCircle centred over a parent
 * form, reusing one cached instance handed out by Instance(). ShowRotation turns the system drop
 * shadow off and opens the dialog, while CloseWarningWindow and CloseWaitingWindow turn it back on
 * and dispose the form. Each of these runs directly on the UI thread, or goes through BeginInvoke
 * when called from another thread. The Load handler assigns closeDelegate and showDelegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using NoPass.Utils;
using NoPass.Controls;

namespace NoPass.Forms
{
    public class Transparent : Form
    {
        private const int CS_DropSHADOW = 0x00020000;
        private const int GCL_STYLE = (-26);

        public delegate void CloseDelegate();
        public CloseDelegate closeDelegate;
        public delegate void ShowDelegate(Form parent);
        public ShowDelegate showDelegate;

        private int i = 0;
        public delegate void ImageRotationDelegate();
        public ImageRotationDelegate imageRotationDelegate;
        public bool RotationStop = true;
        /// <summary>
        /// Shared by every caller of Instance(); it is cleared by Dispose when a modal dialog is
        /// closed there.
        /// </summary>
        static Transparent instance;

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Mono: a dialog disposed inside its own loop never leaves that loop (its owner stays
            // disabled); it is closed instead, and Instance() builds a new one.
            // A dialog under another one is disabled, and Mono ignores Close on a disabled form.
            if (disposing && Modal) { Enabled = true; Close(); if (instance == this) instance = null; return; }
            base.Dispose(disposing);
        }

        private LoadingCircle loadingCircle1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Transparent));
            this.loadingCircle1 = new NoPass.Controls.LoadingCircle();
            this.SuspendLayout();
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.White;
            this.loadingCircle1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.loadingCircle1.InnerCircleRadius = 8;
            this.loadingCircle1.Location = new System.Drawing.Point(12, 12);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 24;
            this.loadingCircle1.OuterCircleRadius = 9;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(60, 56);
            this.loadingCircle1.SpokeThickness = 4;
            this.loadingCircle1.StylePreset = NoPass.Controls.LoadingCircle.StylePresets.IE7;
            this.loadingCircle1.TabIndex = 6;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // Transparent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(91, 80);
            this.Controls.Add(this.loadingCircle1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Transparent";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transparent";
            this.TransparencyKey = System.Drawing.Color.Transparent;
            this.Load += new System.EventHandler(this.Transparent_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds a new form only when none is cached or the cached one is disposed, so a closed
        /// dialog is replaced on the next call.
        /// </summary>
        public static Transparent Instance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new Transparent();
            }

            return instance;
        }

        /// <summary>
        /// Private, so forms are created only through Instance().
        /// </summary>
        private Transparent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loops while RotationStop is true, moving i up by 2 and wrapping from 360 back to 1 (for
        /// example 358, 360, 1). When off the UI thread with a handle, each pass makes an empty
        /// Invoke that waits for the UI thread, and any exception is ignored.
        /// </summary>
        private void Wait()
        {
            while (this.RotationStop)
            {
                if (i < 360)
                    i += 2;
                else
                    i = 1;

                try
                {
                    if (this.IsHandleCreated && this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                        }));
                    }
                }
                catch (Exception ex)
                {

                }   
            }            
        }

        public void closeDelegateMethod()
        {
            this.Dispose();
        }

        /// <summary>
        /// Stores the flag in RotationStop first. From another thread it does nothing if the form
        /// is already disposing or disposed, and otherwise queues closeDelegate.
        /// </summary>
        public void CloseWarningWindow(bool RotationStop)
        {
            NoPass.Utils.Util.SystemParametersInfo(NoPass.Utils.Util.SPI_SETDROPSHADOW, 0, true, 0);
            Logger.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>rotation out start");
            this.RotationStop = RotationStop;
            if (this.InvokeRequired)
            {
                if (this.Disposing || this.IsDisposed)
                {
                    return;
                }
                this.BeginInvoke(this.closeDelegate);
            }
            else
            {
                this.Dispose();
                Logger.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>rotation out end");
            }            
        }

        public void showDelegateMethod(Form parent)
        {
            this.ShowDialog(parent);
        }

        public void ShowRotation(Form parent)
        {
            // The shadow stays off until one of the close methods turns it back on. ShowDialog
            // blocks the calling thread until the form closes.
            NoPass.Utils.Util.SystemParametersInfo(NoPass.Utils.Util.SPI_SETDROPSHADOW, 0, false, 0);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(this.showDelegate, parent);
            }
            else
            {
                this.ShowDialog(parent);
            }
        }

        private void Transparent_Load(object sender, EventArgs e)
        {
            // At designer size, a 91 by 80 form with a 60 by 56 circle gives (15, 12).
            this.loadingCircle1.Location = new Point((this.Width - loadingCircle1.Width) / 2, (this.Height - loadingCircle1.Height) / 2);
            this.loadingCircle1.Active = true;
            loadingCircle1.NumberSpoke = 8;
            loadingCircle1.SpokeThickness = 6;
            loadingCircle1.InnerCircleRadius = 15;
            loadingCircle1.OuterCircleRadius = 18;
            // This static setting turns off the cross-thread control access check for the whole
            // application, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            this.closeDelegate = new CloseDelegate(closeDelegateMethod);
            this.showDelegate = new ShowDelegate(showDelegateMethod);
        }

        /// <summary>
        /// Works like CloseWarningWindow but leaves RotationStop unchanged and writes no log lines.
        /// </summary>
        public void CloseWaitingWindow()
        {
            NoPass.Utils.Util.SystemParametersInfo(NoPass.Utils.Util.SPI_SETDROPSHADOW, 0, true, 0);
            if (this.InvokeRequired)
            {
                if (this.Disposing || this.IsDisposed)
                {
                    return;
                }
                this.BeginInvoke(new CloseDelegate(closeDelegateMethod));
            }
            else
            {
                this.Dispose();
            }
        }
    }
}
