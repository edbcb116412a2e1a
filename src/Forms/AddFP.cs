/*
 * A borderless dialog that guides adding a fingerprint and listens to the communication and
 * transaction controllers as an observer. Callbacks that may arrive off the UI thread go through
 * BeginInvoke to delegate fields, which then run the handler methods on the form's thread. When a
 * gather result with code 32 arrives, the new module name is recorded, saved and shown in the main
 * window's list, and MainFunction is registered with both controllers. Any other code, or a
 * timeout, shows a warning instead. Instance() keeps one live form, and Dispose has a special path
 * for modal use.
 */
using NoPass.Controller;
using NoPass.Observer;
using NoPass.Properties;
using NoPass.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Data;

namespace NoPass.Forms
{
	/// <summary>
	/// Most observer members have empty bodies, so this form reacts only to the gather percent,
	/// gather result, gather timeout and sync result callbacks.
	/// </summary>
	public class AddFP : Form, ComObserver, TransObserver
	{
		private IContainer components = null;

		/// <summary>
		/// Single cached form; it is replaced once it is null or disposed, and Dispose clears it
		/// when a modal form closes.
		/// </summary>
		private static AddFP instance = null;

        public Label PlaceFinger;

        public Label label2;

		public PictureBox FingerPic;

		private PictureBox cancel;
        private Label title;
        private PictureBox close;
		/// <summary>
		/// The constructor does not assign this delegate, so onGatherFpPercent returns early unless
		/// a caller sets it.
		/// </summary>
		public AddFP.OnGatherFpPercentDelegate onGatherFpPercentDelegate = null;

		/// <summary>
		/// These delegate fields are the targets for BeginInvoke; each points at the matching
		/// handler method set up in the constructor.
		/// </summary>
		public AddFP.OnGatherFpTransResultDelegate onGatherFpTransResultDelegate = null;

		public AddFP.OnGatherFpTransTimeoutDelegate onGatherFpTransTimeoutDelegate = null;

		public AddFP.OnSynDeviceInfoResultDelegate onSynDeviceInfoResultDelegate = null;

		/// <summary>
		/// The constructor is private, so callers get the form through Instance().
		/// </summary>
		private AddFP()
		{
			InitializeComponent();
			onGatherFpTransTimeoutDelegate = new AddFP.OnGatherFpTransTimeoutDelegate(onGatherFpTransTimeoutMethod);
			onGatherFpTransResultDelegate = new AddFP.OnGatherFpTransResultDelegate(onGatherFpTransResultmMethod);
			onSynDeviceInfoResultDelegate = new AddFP.OnSynDeviceInfoResultDelegate(onSynDeviceInfoResultDelegateMethod);
            this.cancel.Paint += this.cancel_Paint;
            this.close.MouseMove += this.close_MouseMove;
            this.close.MouseLeave += this.close_MouseLeave;
        }

		/// <summary>
		/// Returns the cached form unless it is missing or disposed. For example, after a modeless
		/// show followed by Close, the form is disposed and the next call builds a new one.
		/// </summary>
		public static AddFP Instance()
		{
			if (instance == null || instance.IsDisposed)
			{
				instance = new AddFP();
			}
			return instance;
		}

		private void AddFP_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Closes the main window's waiting panel before closing this form, so that panel does not
		/// stay open.
		/// </summary>
		private void cancel_Click(object sender, EventArgs e)
		{
            MainFunction.Instance().glassBack.CloseWaitingPanel();
			base.Close();
		}
		/// <summary>
		/// Runs on the UI thread through BeginInvoke. The waiting panel closes in both branches.
		/// With code 32 and index 3, the name is Resources.FPModuleName followed by "3". That same
		/// string goes into FPName, the saved data and the list item.
		/// </summary>
		public void onGatherFpTransResultmMethod(int code, int index)
		{
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            if (code == 32)
            {
                FPModuleName name = new FPModuleName();
                name.index = index;
                name.name = Resources.FPModuleName+ index;
                MainFunction.Instance().FPName.Add(name);
                Util.FPModuleSave(Resources.FPModuleName + index, index);//保存
                MainFunction.Instance().addItemToFPManage(Resources.FPModuleName + index);
                // MainFunction is added back as an observer of both controllers only after a
                // successful gather.
                TransController.Instance().AddObserver(MainFunction.Instance());
                ComController.Instance().AddObserver(MainFunction.Instance());
            }
            else
            {
                // Disposes the current warning window before showing the failure warning, with
                // this form passed as an argument.
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.PrintFpFailed, 2, this, 0);  //提示指纹印取失败
            }
            
		}

		public void onGatherFpTransTimeoutMethod()
		{
			Logger.WriteLine("onGatherFpTransTimeoutMethod>>>>>>>>>>>>>>>>>>>>>>>>>>");
			// Redraws the group-0 finger outline in light gray on FingerPic, which resets the
			// progress drawing.
			FPLineData.Instance().drawGroup0(FingerPic.CreateGraphics(), Color.LightGray);
			// If the connection check fails, the method returns here and the timeout warning is
			// not shown.
			if (!Util.CheckDongleAndDeviceConnect(this))
			{
				return;
			}
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.PrintFpTimeout, 2, this, 0);  //采集指纹超时
		}

		public void onSynDeviceInfoResultDelegateMethod(int code)
		{
		}

		public void onComAdapt(bool success)
		{
		}

		public void onLeScan(string name, byte[] mac, byte rssi)
		{
		}

		public void onConnectStateChange(byte state)
		{
		}

		public void onDataRecv(byte[] data)
		{
		}

		public void onNotify(byte code)
		{
		}

		public void onRequestDeviceStateTransSuccess(byte[] val)
		{
		}

		public void onRequestDeviceStateTransTimeout()
		{
		}

		public void onRequestGatherStateTransResult(byte code)
		{
		}

		public void onRequestGatherStateTransTimeout()
		{
		}

		public void onGatherFpPercent(int percent)
		{
			if (onGatherFpPercentDelegate == null)
			{
				return;
			}
			// The percent is boxed into the argument array, in the order of the delegate's
			// parameters.
			BeginInvoke(onGatherFpPercentDelegate, new object[]
			{
				percent
			});
		}

		/// <summary>
		/// Marshals the timeout to the UI thread, where onGatherFpTransTimeoutMethod touches
		/// controls.
		/// </summary>
		public void onGatherFpTransTimeout()
		{
			BeginInvoke(onGatherFpTransTimeoutDelegate);
		}

		public void onGatherFpTransResult(int code, int index)
		{
			// The arguments must stay in the order code, index to match
			// OnGatherFpTransResultDelegate.
			BeginInvoke(onGatherFpTransResultDelegate, new object[]
			{
				code,
				index
			});
		}

		public void onAuthFpTransTimeout()
		{
		}

		public void onAuthFpTransResult(int code)
		{
		}

		public void onWritePassTransTimeout()
		{
		}

		public void onWritePassTransResult(int code, int index)
		{
		}

		public void onWritePassFinish(string url, string username, byte[] encryptedPass)
		{
		}

		public void onWriteUnTransTimeout()
		{
		}

		public void onWriteUnTransResult(int code)
		{
		}

		public void onWriteUnFinish(string url, string username, byte[] fp2)
		{
		}

		public void onReadPassTransTimeout()
		{
		}

		public void onReadPassTransResult(int code)
		{
		}

		public void onReadPassFinish(string url, string username, string password)
		{
		}

		public void onModifyPassTransTimeout()
		{
		}

		public void onModifyPassTransResult(int code)
		{
		}

		public void onModifyPassFinish(string url, string username, byte[] encryptedPass)
		{
		}

		public void onDeletePassTransTimeout()
		{
		}

		public void onDeletePassTransResult(string accountname, string url, string username, int code)
		{
		}

		public void onDumpTriadTransTimeout()
		{
		}

		public void onDumpTriadTransResult(int code)
		{
		}

		public void onDumpTriadFinish(List<Account> accounts)
		{
		}

		public void onUpgradeDevSoftTransResult(byte fileId, int code)
		{
		}

		public void onUpgradeDevSoftTransTimeout(byte fileId)
		{
		}

		public void onIncrementProgress()
		{
		}

		public void onResetDeviceTransResult(int code)
		{
		}

		public void onResetDeviceTransTimeout()
		{
		}

		public void onModifyNickNameResult(int code)
		{
		}

		public void onModifyNickNameTransTimeout()
		{
		}

		public void onSynDeviceInfoResult(int code)
		{
			// Forwards to onSynDeviceInfoResultDelegateMethod, whose body is empty.
			BeginInvoke(onSynDeviceInfoResultDelegate, new object[]
			{
				code
			});
		}

		public void onSynDeviceInfoFinish(string deviceName, List<FPModuleName> fpModuleName)
		{
		}

		public void onSetFPModuleNameResult(int code)
		{
		}

		public void onSynDeviceInfoTransTimeout()
		{
		}

		public void onSetFPModuleNameTimeout()
		{
		}

		public void onDeleteFPTransResult(int code)
		{
		}

		public void onDeleteFPTransTimeout()
		{
		}

		public delegate void OnGatherFpPercentDelegate(int percent);

		public delegate void OnGatherFpTransResultDelegate(int code, int index);

		public delegate void OnGatherFpTransTimeoutDelegate();//超时

		public delegate void OnSynDeviceInfoResultDelegate(int code);

		/// <summary>
		/// Adds a fixed entry named "9999" to the main fingerprint list without any exchange with
		/// the device.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			MainFunction.Instance().addItemToFPManage("9999");
		}

        /// <summary>
        /// The cancel picture box has no image, so this text, drawn at (35,10) on every paint, is
        /// what the user sees on the button.
        /// </summary>
        private void cancel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawString(Resources.CancelText, new Font("微软雅黑", 11f, FontStyle.Regular), new SolidBrush(Color.Black), new PointF(35, 10));
        }
        /// <summary>
        /// Does the same as cancel: closes the waiting panel, then the form.
        /// </summary>
        private void close_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();
            //退出添加指纹界面
            this.Close();
        }


        /// <summary>
        /// The form has no border, so a left press on its own surface is posted again as a
        /// non-client press on the caption. Windows then drags the form as if its title bar were
        /// held. The original WM_LBUTTONDOWN never reaches base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case ConstUtil.WM_LBUTTONDOWN:
                    ConstUtil.PostMessage(this.Handle, ConstUtil.WM_NCLBUTTONDOWN, ConstUtil.HTCAPTION, m.LParam);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void close_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover look for the close button; close_MouseLeave puts back the transparent
            // background and the normal image.
            this.close.BackColor = FormConstUtil.closeMouseMoveColor; 
            this.close.Image = Properties.Resources.close_move_small;
        }

        private void close_MouseLeave(object sender, EventArgs e)
        {
            this.close.BackColor = Color.Transparent;
            this.close.Image = Properties.Resources.close;
        }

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

        private void InitializeComponent()
        {
            this.PlaceFinger = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.FingerPic = new System.Windows.Forms.PictureBox();
            this.cancel = new System.Windows.Forms.PictureBox();
            this.title = new System.Windows.Forms.Label();
            this.close = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.FingerPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.close)).BeginInit();
            this.SuspendLayout();
            // 
            // PlaceFinger
            // 
            this.PlaceFinger.AutoSize = true;
            this.PlaceFinger.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PlaceFinger.ForeColor = System.Drawing.Color.FromArgb(55, 87, 152);
            this.PlaceFinger.Location = new System.Drawing.Point(113, 65);
            this.PlaceFinger.Name = "PlaceFinger";
            this.PlaceFinger.Size = new System.Drawing.Size(74, 21);
            this.PlaceFinger.TabIndex = 0;
            this.PlaceFinger.Text = "放置手指";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(55, 87, 152);
            this.label2.Location = new System.Drawing.Point(30, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(236, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "将手指放置指纹按钮上再移开，重复此步骤";
            // 
            // FingerPic
            // 
            this.FingerPic.Location = new System.Drawing.Point(91, 135);
            this.FingerPic.Name = "FingerPic";
            this.FingerPic.Size = new System.Drawing.Size(117, 170);
            this.FingerPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.FingerPic.TabIndex = 2;
            this.FingerPic.TabStop = false;
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(97, 322);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(104, 31);
            this.cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.cancel.TabIndex = 4;
            this.cancel.TabStop = false;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // title
            // 
            this.title.AutoSize = true;
            this.title.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.title.ForeColor = System.Drawing.Color.FromArgb(55, 87, 152);
            this.title.Location = new System.Drawing.Point(30, 30);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(74, 21);
            this.title.TabIndex = 24;
            this.title.Text = "添加指纹";
            // 
            // close
            // 
            this.close.Image = Properties.Resources.close;
            this.close.Location = new System.Drawing.Point(270, 11);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(19, 19);
            this.close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.close.TabIndex = 25;
            this.close.TabStop = false;
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // AddFP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 393);
            this.Controls.Add(this.close);
            this.Controls.Add(this.title);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.FingerPic);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PlaceFinger);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AddFP";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddFP";
            this.Load += new System.EventHandler(this.AddFP_Load);
            ((System.ComponentModel.ISupportInitialize)(this.FingerPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
