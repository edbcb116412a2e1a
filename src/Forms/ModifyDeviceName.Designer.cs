namespace NoPass.Forms
{
    partial class ModifyDeviceName
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.newDeviceName = new System.Windows.Forms.Label();
            this.deviceName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.close = new System.Windows.Forms.PictureBox();
            this.cancel = new System.Windows.Forms.PictureBox();
            this.save = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.save)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // newDeviceName
            // 
            this.newDeviceName.AutoSize = true;
            this.newDeviceName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.newDeviceName.Location = new System.Drawing.Point(30, 71);
            this.newDeviceName.Name = "newDeviceName";
            this.newDeviceName.Size = new System.Drawing.Size(68, 17);
            this.newDeviceName.TabIndex = 1;
            this.newDeviceName.Text = "设备名称：";
            // 
            // deviceName
            // 
            this.deviceName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.deviceName.Location = new System.Drawing.Point(4, 11);
            this.deviceName.Name = "deviceName";
            this.deviceName.Size = new System.Drawing.Size(145, 14);
            this.deviceName.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.label1.Location = new System.Drawing.Point(30, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 48;
            this.label1.Text = "修改设备名";
            // 
            // close
            // 
            this.close.Image = global::NoPass.Properties.Resources.close;
            this.close.Location = new System.Drawing.Point(270, 11);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(19, 19);
            this.close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.close.TabIndex = 49;
            this.close.TabStop = false;
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // cancel
            // 
            this.cancel.BackColor = System.Drawing.Color.Gainsboro;
            this.cancel.Location = new System.Drawing.Point(161, 125);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(104, 31);
            this.cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.cancel.TabIndex = 56;
            this.cancel.TabStop = false;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // save
            // 
            this.save.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.save.Location = new System.Drawing.Point(31, 125);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(104, 31);
            this.save.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.save.TabIndex = 55;
            this.save.TabStop = false;
            this.save.Click += new System.EventHandler(this.save_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.groupBox4.Controls.Add(this.deviceName);
            this.groupBox4.Location = new System.Drawing.Point(100, 62);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox4.Size = new System.Drawing.Size(153, 30);
            this.groupBox4.TabIndex = 64;
            this.groupBox4.TabStop = false;
            // 
            // ModifyDeviceName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 187);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.save);
            this.Controls.Add(this.close);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.newDeviceName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyDeviceName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ModifyDeviceName";
            this.Load += new System.EventHandler(this.ModifyDeviceName_Load);
            ((System.ComponentModel.ISupportInitialize)(this.close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.save)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label newDeviceName;
        public System.Windows.Forms.TextBox deviceName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox close;
        private System.Windows.Forms.PictureBox cancel;
        private System.Windows.Forms.PictureBox save;
        private System.Windows.Forms.GroupBox groupBox4;
    }
}
