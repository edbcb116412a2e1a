namespace NoPass.Forms
{
    partial class WarningWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Mono: a dialog disposed inside its own loop never leaves that loop (its owner stays
            // disabled); it is closed instead and disposed once ShowDialog returns, and Instance()
            // builds a new one meanwhile (the lock screen shows one from the click that closed this).
            // A dialog under another one is disabled, and Mono ignores Close on a disabled form.
            if (disposing && Modal) { Enabled = true; Close(); if (instance == this) instance = null; return; }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BackPanel = new System.Windows.Forms.Panel();
            this.WarningText = new System.Windows.Forms.Label();
            this.Yes = new System.Windows.Forms.Button();
            this.No = new System.Windows.Forms.Button();
            this.Complete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.BackColor = System.Drawing.Color.Transparent;
            this.BackPanel.BackgroundImage = global::NoPass.Properties.Resources.SetupWarning;
            this.BackPanel.Location = new System.Drawing.Point(8, 8);
            this.BackPanel.Name = "BackPanel";
            this.BackPanel.Size = new System.Drawing.Size(234, 75);
            this.BackPanel.TabIndex = 0;
            // 
            // WarningText
            // 
            this.WarningText.BackColor = System.Drawing.Color.Transparent;
            this.WarningText.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.WarningText.ForeColor = System.Drawing.Color.FromArgb(52, 52, 52);
            this.WarningText.Location = new System.Drawing.Point(10, 0);
            this.WarningText.Name = "WarningText";
            this.WarningText.Size = new System.Drawing.Size(240, 75);
            this.WarningText.TabIndex = 0;
            this.WarningText.Text = "label1";
            this.WarningText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Yes
            // 
            this.Yes.FlatAppearance.BorderSize = 0;
            this.Yes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Yes.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Yes.ForeColor = System.Drawing.Color.Black;
            this.Yes.Location = new System.Drawing.Point(10, 78);
            this.Yes.Name = "Yes";
            this.Yes.Size = new System.Drawing.Size(104, 31);
            this.Yes.TabIndex = 1;
            this.Yes.Text = global::NoPass.Properties.Resources.Yes;
            this.Yes.UseVisualStyleBackColor = true;
            // 
            // No
            // 
            this.No.FlatAppearance.BorderSize = 0;
            this.No.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.No.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.No.ForeColor = System.Drawing.Color.Black;
            this.No.Location = new System.Drawing.Point(133, 78);
            this.No.Name = "No";
            this.No.Size = new System.Drawing.Size(104, 31);
            this.No.TabIndex = 2;
            this.No.Text = global::NoPass.Properties.Resources.No;
            this.No.UseVisualStyleBackColor = true;
            // 
            // Complete
            // 
            this.Complete.BackColor = System.Drawing.Color.FromArgb(55, 87, 152);
            this.Complete.BackgroundImage = global::NoPass.Properties.Resources.SetupWarning;
            this.Complete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Complete.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.Complete.ForeColor = System.Drawing.Color.White;
            this.Complete.Location = new System.Drawing.Point(73, 80);
            this.Complete.Name = "Complete";
            this.Complete.Size = new System.Drawing.Size(104, 31);
            this.Complete.TabIndex = 3;
            this.Complete.Text = "确认";
            this.Complete.UseVisualStyleBackColor = false;
            this.Complete.Visible = false;
            // 
            // WarningWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(250, 120);
            this.Controls.Add(this.Complete);
            this.Controls.Add(this.No);
            this.Controls.Add(this.Yes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WarningWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WarningWindow";
            this.Load += new System.EventHandler(this.WarningWindow_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel BackPanel;
        private System.Windows.Forms.Label WarningText;
        public System.Windows.Forms.Button Yes;
        public System.Windows.Forms.Button No;
        private System.Windows.Forms.Button Complete;
    }
}
