namespace NoPass.Forms
{
    partial class AddFromModule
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.folder = new System.Windows.Forms.Label();
            this.folderType = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.itemPic = new System.Windows.Forms.PictureBox();
            this.itemText = new System.Windows.Forms.Label();
            this.close = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sitebShow = new NoPass.CustomView.ListViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.itemPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.close)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // folder
            // 
            this.folder.AutoSize = true;
            this.folder.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.folder.Location = new System.Drawing.Point(383, 34);
            this.folder.Name = "folder";
            this.folder.Size = new System.Drawing.Size(56, 17);
            this.folder.TabIndex = 19;
            this.folder.Text = "文件夹：";
            // 
            // folderType
            // 
            this.folderType.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.folderType.FormattingEnabled = true;
            this.folderType.Items.AddRange(new object[] {
            "电子邮件",
            "购物",
            "社交",
            "娱乐",
            "论坛",
            "工具"});
            this.folderType.Location = new System.Drawing.Point(444, 31);
            this.folderType.Name = "folderType";
            this.folderType.Size = new System.Drawing.Size(96, 25);
            this.folderType.TabIndex = 18;
            this.folderType.Text = "电子邮件";
            this.folderType.SelectedIndexChanged += new System.EventHandler(this.folderType_SelectedIndexChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 63);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(448, 281);
            this.flowLayoutPanel1.TabIndex = 20;
            // 
            // itemPic
            // 
            this.itemPic.Location = new System.Drawing.Point(0, 0);
            this.itemPic.Name = "itemPic";
            this.itemPic.Size = new System.Drawing.Size(100, 50);
            this.itemPic.TabIndex = 0;
            this.itemPic.TabStop = false;
            // 
            // itemText
            // 
            this.itemText.Location = new System.Drawing.Point(0, 0);
            this.itemText.Name = "itemText";
            this.itemText.Size = new System.Drawing.Size(100, 23);
            this.itemText.TabIndex = 0;
            // 
            // close
            // 
            this.close.Image = global::NoPass.Properties.Resources.close;
            this.close.Location = new System.Drawing.Point(544, 11);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(19, 19);
            this.close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.close.TabIndex = 50;
            this.close.TabStop = false;
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.label1.Location = new System.Drawing.Point(30, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 21);
            this.label1.TabIndex = 49;
            this.label1.Text = "从模板添加站点账号密码";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.sitebShow);
            this.groupBox1.Location = new System.Drawing.Point(34, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(506, 343);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            // 
            // sitebShow
            // 
            this.sitebShow.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sitebShow.FullRowSelect = true;
            this.sitebShow.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.sitebShow.Location = new System.Drawing.Point(4, 11);
            this.sitebShow.Name = "sitebShow";
            this.sitebShow.OwnerDraw = true;
            this.sitebShow.Size = new System.Drawing.Size(498, 327);
            this.sitebShow.TabIndex = 51;
            this.sitebShow.UseCompatibleStateImageBehavior = false;
            this.sitebShow.View = System.Windows.Forms.View.Details;
            this.sitebShow.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.sitebShow.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            // 
            // AddFromModule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(574, 425);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.close);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.folder);
            this.Controls.Add(this.folderType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFromModule";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddFromModule";
            this.Load += new System.EventHandler(this.AddFromModule_Load);
            ((System.ComponentModel.ISupportInitialize)(this.itemPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.close)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label folder;
        public System.Windows.Forms.ComboBox folderType;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label itemText;
        private System.Windows.Forms.PictureBox itemPic;
        private System.Windows.Forms.PictureBox close;
        public NoPass.CustomView.ListViewEx sitebShow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
