namespace NoPass.Forms
{
    public partial class MainFunction
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoPass.Forms.MainFunction));
            this.Run = new System.Windows.Forms.ToolStripMenuItem();
            this.Line1 = new System.Windows.Forms.ToolStripSeparator();
            this.Edit1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Line2 = new System.Windows.Forms.ToolStripSeparator();
            this.Line3 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyUsername1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Line4 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyPassword1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Line5 = new System.Windows.Forms.ToolStripSeparator();
            this.WatchPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.Line6 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyAccount1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Line8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Line7 = new System.Windows.Forms.ToolStripSeparator();
            this.Delete1 = new System.Windows.Forms.ToolStripMenuItem();
            this.BatteryPercent = new System.Windows.Forms.PictureBox();
            this.mBleState = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.MyPicImageList = new System.Windows.Forms.ImageList(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.显示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minPic = new System.Windows.Forms.PictureBox();
            this.closePic = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FileRecover = new System.Windows.Forms.ToolStripMenuItem();
            this.FileDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyURL1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addToFav = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelFav = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.MyVideoImageList = new System.Windows.Forms.ImageList(this.components);
            this.MyDocImageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip4 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFromModule1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addFromCustom1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addAPP1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addImportant1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.addVideo1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addPic1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addDoc1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip6 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFromModule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.addFromCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.addAPP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.addImportant = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.addPic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.addDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.sidebar = new System.Windows.Forms.FlowLayoutPanel();
            this.Favorites = new NoPass.CustomView.customLable();
            this.panel3 = new System.Windows.Forms.Panel();
            this.appInform = new NoPass.CustomView.customLable();
            this.siteInfo = new NoPass.CustomView.customLable();
            this.accountPassword = new NoPass.CustomView.customLable();
            this.importantLable = new NoPass.CustomView.customLable();
            this.panel4 = new System.Windows.Forms.Panel();
            this.doc = new NoPass.CustomView.customLable();
            this.video = new NoPass.CustomView.customLable();
            this.pic = new NoPass.CustomView.customLable();
            this.fileSafeBox = new NoPass.CustomView.customLable();
            this.addFile = new System.Windows.Forms.PictureBox();
            this.folderContainer = new System.Windows.Forms.FlowLayoutPanel();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.paste = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFile = new System.Windows.Forms.ToolStripMenuItem();
            this.folderContainerTitle = new System.Windows.Forms.Panel();
            this.safeBoxLine2 = new System.Windows.Forms.PictureBox();
            this.bigPic = new System.Windows.Forms.PictureBox();
            this.safeBoxLine1 = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.details = new System.Windows.Forms.PictureBox();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.lockSoftware = new System.Windows.Forms.Panel();
            this.ulockTips = new NoPass.lab();
            this.FPTips = new System.Windows.Forms.Label();
            this.FPPic = new System.Windows.Forms.PictureBox();
            this.placeFP = new System.Windows.Forms.Label();
            this.dataShow = new System.Windows.Forms.FlowLayoutPanel();
            this.infoList = new NoPass.CustomView.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.showPanel = new NoPass.CustomView.MyPanel(this.components);
            this.infoFrame = new System.Windows.Forms.GroupBox();
            this.showInfo = new System.Windows.Forms.TextBox();
            this.passwordFrame = new System.Windows.Forms.GroupBox();
            this.showPassword = new System.Windows.Forms.TextBox();
            this.uNameFrame = new System.Windows.Forms.GroupBox();
            this.showUsername = new System.Windows.Forms.TextBox();
            this.p4 = new System.Windows.Forms.PictureBox();
            this.p3 = new System.Windows.Forms.PictureBox();
            this.p2 = new System.Windows.Forms.PictureBox();
            this.p1 = new System.Windows.Forms.PictureBox();
            this.infoPlain = new System.Windows.Forms.PictureBox();
            this.copyInfo = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.copyUsername = new System.Windows.Forms.PictureBox();
            this.copyUrl = new System.Windows.Forms.PictureBox();
            this.showUrl = new System.Windows.Forms.LinkLabel();
            this.urlLable = new System.Windows.Forms.Label();
            this.passwordLable = new System.Windows.Forms.Label();
            this.showAccountPic = new System.Windows.Forms.PictureBox();
            this.plainText = new System.Windows.Forms.PictureBox();
            this.copyPassword = new System.Windows.Forms.PictureBox();
            this.infoLable = new System.Windows.Forms.Label();
            this.usernameLable = new System.Windows.Forms.Label();
            this.delete = new System.Windows.Forms.PictureBox();
            this.edit = new System.Windows.Forms.PictureBox();
            this.favoritesSwitch = new System.Windows.Forms.PictureBox();
            this.verifyAgainSwitch = new System.Windows.Forms.PictureBox();
            this.verifyAgain = new System.Windows.Forms.Label();
            this.showAccount = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.securityImg = new System.Windows.Forms.ImageList(this.components);
            this.appClassifyImg = new System.Windows.Forms.ImageList(this.components);
            this.webImg = new System.Windows.Forms.ImageList(this.components);
            this.fileImg = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip5 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.reName = new System.Windows.Forms.ToolStripMenuItem();
            this.cutFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteEncFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cut = new System.Windows.Forms.ToolStripMenuItem();
            this.recoverFile = new System.Windows.Forms.ToolStripMenuItem();
            this.fileDelet = new System.Windows.Forms.ToolStripMenuItem();
            this.appImg = new System.Windows.Forms.ImageList(this.components);
            this.imgAll = new System.Windows.Forms.ImageList(this.components);
            this.webClassifyImg = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bigFolderPic = new System.Windows.Forms.ImageList(this.components);
            this.bigFolderImg = new System.Windows.Forms.ImageList(this.components);
            this.添加APP账号信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.添加APP账号信息ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon2 = new System.Windows.Forms.NotifyIcon(this.components);
            this.maxPic = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lockForm = new System.Windows.Forms.Label();
            this.add = new System.Windows.Forms.Label();
            this.setting = new System.Windows.Forms.Label();
            this.contextMenuStrip7 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modifyDeviceName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.synData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.dadaRecover = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.synDnumAndFPInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.fpManage = new System.Windows.Forms.ToolStripMenuItem();
            this.addfp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.deviceUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.resetDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.deviceName = new System.Windows.Forms.ToolStripMenuItem();
            this.about = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.searchPanel = new System.Windows.Forms.Panel();
            this.searchPic = new System.Windows.Forms.PictureBox();
            this.searchContent = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.connectState = new System.Windows.Forms.PictureBox();
            this.battery_percent = new System.Windows.Forms.Label();
            this.smallFolderPic = new System.Windows.Forms.ImageList(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.BatteryPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBleState)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePic)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.Menu.SuspendLayout();
            this.contextMenuStrip4.SuspendLayout();
            this.contextMenuStrip6.SuspendLayout();
            this.sidebar.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addFile)).BeginInit();
            this.folderContainer.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.folderContainerTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.safeBoxLine2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bigPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeBoxLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.details)).BeginInit();
            this.lockSoftware.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FPPic)).BeginInit();
            this.dataShow.SuspendLayout();
            this.showPanel.SuspendLayout();
            this.infoFrame.SuspendLayout();
            this.passwordFrame.SuspendLayout();
            this.uNameFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.p4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.p3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.p2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.p1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoPlain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyUsername)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showAccountPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plainText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.favoritesSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.verifyAgainSwitch)).BeginInit();
            this.contextMenuStrip5.SuspendLayout();
            this.deleteEncFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxPic)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.contextMenuStrip7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.searchPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectState)).BeginInit();
            this.SuspendLayout();
            // 
            // Run
            // 
            this.Run.Image = ((System.Drawing.Image)(resources.GetObject("Run.Image")));
            this.Run.Name = "Run";
            this.Run.Size = new System.Drawing.Size(182, 22);
            this.Run.Text = "运行";
            this.Run.Click += new System.EventHandler(this.Run_Click);
            // 
            // Line1
            // 
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(179, 6);
            // 
            // Edit1
            // 
            this.Edit1.Image = ((System.Drawing.Image)(resources.GetObject("Edit1.Image")));
            this.Edit1.Name = "Edit1";
            this.Edit1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.Edit1.Size = new System.Drawing.Size(182, 22);
            this.Edit1.Text = "编辑";
            this.Edit1.Click += new System.EventHandler(this.edit_Click);
            // 
            // Line2
            // 
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(179, 6);
            this.Line2.Visible = false;
            // 
            // Line3
            // 
            this.Line3.Name = "Line3";
            this.Line3.Size = new System.Drawing.Size(179, 6);
            // 
            // CopyUsername1
            // 
            this.CopyUsername1.Image = ((System.Drawing.Image)(resources.GetObject("CopyUsername1.Image")));
            this.CopyUsername1.Name = "CopyUsername1";
            this.CopyUsername1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
            this.CopyUsername1.Size = new System.Drawing.Size(182, 22);
            this.CopyUsername1.Text = "复制用户名";
            this.CopyUsername1.Click += new System.EventHandler(this.CopyUsernameToClipboard_Click);
            // 
            // Line4
            // 
            this.Line4.Name = "Line4";
            this.Line4.Size = new System.Drawing.Size(179, 6);
            // 
            // CopyPassword1
            // 
            this.CopyPassword1.Image = ((System.Drawing.Image)(resources.GetObject("CopyPassword1.Image")));
            this.CopyPassword1.Name = "CopyPassword1";
            this.CopyPassword1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.CopyPassword1.Size = new System.Drawing.Size(182, 22);
            this.CopyPassword1.Text = "复制密码";
            this.CopyPassword1.Click += new System.EventHandler(this.CopyPasswordToClipboard_Click);
            // 
            // Line5
            // 
            this.Line5.Name = "Line5";
            this.Line5.Size = new System.Drawing.Size(179, 6);
            // 
            // WatchPassword
            // 
            this.WatchPassword.Image = ((System.Drawing.Image)(resources.GetObject("WatchPassword.Image")));
            this.WatchPassword.Name = "WatchPassword";
            this.WatchPassword.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.WatchPassword.Size = new System.Drawing.Size(182, 22);
            this.WatchPassword.Text = "查看密码";
            this.WatchPassword.Visible = false;
            this.WatchPassword.Click += new System.EventHandler(this.ViewPassword_Click);
            // 
            // Line6
            // 
            this.Line6.Name = "Line6";
            this.Line6.Size = new System.Drawing.Size(179, 6);
            this.Line6.Visible = false;
            // 
            // CopyAccount1
            // 
            this.CopyAccount1.Image = ((System.Drawing.Image)(resources.GetObject("CopyAccount1.Image")));
            this.CopyAccount1.Name = "CopyAccount1";
            this.CopyAccount1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
            this.CopyAccount1.Size = new System.Drawing.Size(182, 22);
            this.CopyAccount1.Text = "复制账号";
            this.CopyAccount1.Visible = false;
            this.CopyAccount1.Click += new System.EventHandler(this.CopyAccount_Click);
            // 
            // Line8
            // 
            this.Line8.Name = "Line8";
            this.Line8.Size = new System.Drawing.Size(179, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // Line7
            // 
            this.Line7.Name = "Line7";
            this.Line7.Size = new System.Drawing.Size(179, 6);
            this.Line7.Visible = false;
            // 
            // Delete1
            // 
            this.Delete1.Image = ((System.Drawing.Image)(resources.GetObject("Delete1.Image")));
            this.Delete1.Name = "Delete1";
            this.Delete1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.Delete1.Size = new System.Drawing.Size(182, 22);
            this.Delete1.Text = "删除";
            this.Delete1.Click += new System.EventHandler(this.Delete1_Click);
            // 
            // BatteryPercent
            // 
            this.BatteryPercent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.BatteryPercent.Enabled = false;
            this.BatteryPercent.Location = new System.Drawing.Point(252, 35);
            this.BatteryPercent.Name = "BatteryPercent";
            this.BatteryPercent.Size = new System.Drawing.Size(40, 20);
            this.BatteryPercent.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.BatteryPercent.TabIndex = 12;
            this.BatteryPercent.TabStop = false;
            // 
            // mBleState
            // 
            this.mBleState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mBleState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.mBleState.Location = new System.Drawing.Point(950, 40);
            this.mBleState.Name = "mBleState";
            this.mBleState.Size = new System.Drawing.Size(10, 10);
            this.mBleState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.mBleState.TabIndex = 15;
            this.mBleState.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MyPicImageList
            // 
            this.MyPicImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.MyPicImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.MyPicImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.显示ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 显示ToolStripMenuItem
            // 
            this.显示ToolStripMenuItem.Name = "显示ToolStripMenuItem";
            this.显示ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.显示ToolStripMenuItem.Text = "显示";
            this.显示ToolStripMenuItem.Click += new System.EventHandler(this.显示ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // minPic
            // 
            this.minPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.minPic.BackColor = System.Drawing.Color.Transparent;
            this.minPic.Image = global::NoPass.Properties.Resources.min_leave;
            this.minPic.Location = new System.Drawing.Point(897, 0);
            this.minPic.Name = "minPic";
            this.minPic.Size = new System.Drawing.Size(28, 30);
            this.minPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.minPic.TabIndex = 23;
            this.minPic.TabStop = false;
            this.minPic.Click += new System.EventHandler(this.MinPic_Click);
            // 
            // closePic
            // 
            this.closePic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closePic.BackColor = System.Drawing.Color.Transparent;
            this.closePic.Image = global::NoPass.Properties.Resources.close_leave;
            this.closePic.Location = new System.Drawing.Point(970, 0);
            this.closePic.Name = "closePic";
            this.closePic.Size = new System.Drawing.Size(30, 30);
            this.closePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.closePic.TabIndex = 24;
            this.closePic.TabStop = false;
            this.closePic.Click += new System.EventHandler(this.ClosePic_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileRecover,
            this.FileDelete});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(125, 48);
            // 
            // FileRecover
            // 
            this.FileRecover.Name = "FileRecover";
            this.FileRecover.Size = new System.Drawing.Size(124, 22);
            this.FileRecover.Text = "恢复文件";
            this.FileRecover.Click += new System.EventHandler(this.FileRecover_Click);
            // 
            // FileDelete
            // 
            this.FileDelete.Image = ((System.Drawing.Image)(resources.GetObject("FileDelete.Image")));
            this.FileDelete.Name = "FileDelete";
            this.FileDelete.Size = new System.Drawing.Size(124, 22);
            this.FileDelete.Text = "删除文件";
            // 
            // timer3
            // 
            this.timer3.Interval = 1000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // Menu
            // 
            this.Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Run,
            this.Line1,
            this.Edit1,
            this.Line2,
            this.CopyURL1,
            this.Line3,
            this.CopyUsername1,
            this.Line4,
            this.CopyPassword1,
            this.Line5,
            this.WatchPassword,
            this.Line6,
            this.CopyAccount1,
            this.Line7,
            this.addToFav,
            this.cancelFav,
            this.Line8,
            this.Delete1});
            this.Menu.Name = "contextMenuStrip1";
            this.Menu.Size = new System.Drawing.Size(183, 294);
            this.Menu.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_Opening);
            // 
            // CopyURL1
            // 
            this.CopyURL1.Image = ((System.Drawing.Image)(resources.GetObject("CopyURL1.Image")));
            this.CopyURL1.Name = "CopyURL1";
            this.CopyURL1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
            this.CopyURL1.Size = new System.Drawing.Size(182, 22);
            this.CopyURL1.Text = "复制网址";
            this.CopyURL1.Visible = false;
            this.CopyURL1.Click += new System.EventHandler(this.CopyURLToClipboard_Click);
            // 
            // addToFav
            // 
            this.addToFav.Image = global::NoPass.Properties.Resources.fav;
            this.addToFav.Name = "addToFav";
            this.addToFav.Size = new System.Drawing.Size(182, 22);
            this.addToFav.Text = "添加到常用";
            this.addToFav.Click += new System.EventHandler(this.addToOfenUsed_Click);
            // 
            // cancelFav
            // 
            this.cancelFav.Image = global::NoPass.Properties.Resources.nofav;
            this.cancelFav.Name = "cancelFav";
            this.cancelFav.Size = new System.Drawing.Size(182, 22);
            this.cancelFav.Text = "取消常用";
            this.cancelFav.Click += new System.EventHandler(this.favoritesSwitch_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // MyVideoImageList
            // 
            this.MyVideoImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.MyVideoImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.MyVideoImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MyDocImageList
            // 
            this.MyDocImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.MyDocImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.MyDocImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip4
            // 
            this.contextMenuStrip4.BackColor = System.Drawing.SystemColors.Control;
            this.contextMenuStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFromModule1,
            this.addFromCustom1,
            this.addAPP1,
            this.addImportant1,
            this.toolStripSeparator7,
            this.addVideo1,
            this.addPic1,
            this.addDoc1});
            this.contextMenuStrip4.Name = "contextMenuStrip4";
            this.contextMenuStrip4.Size = new System.Drawing.Size(209, 164);
            // 
            // addFromModule1
            // 
            this.addFromModule1.Name = "addFromModule1";
            this.addFromModule1.Size = new System.Drawing.Size(208, 22);
            this.addFromModule1.Text = "从模板添加站点账号密码";
            this.addFromModule1.Click += new System.EventHandler(this.addFromModule_Click);
            // 
            // addFromCustom1
            // 
            this.addFromCustom1.Name = "addFromCustom1";
            this.addFromCustom1.Size = new System.Drawing.Size(208, 22);
            this.addFromCustom1.Text = "自定义添加站点账号密码";
            this.addFromCustom1.Click += new System.EventHandler(this.addFromCustom_Click);
            // 
            // addAPP1
            // 
            this.addAPP1.Name = "addAPP1";
            this.addAPP1.Size = new System.Drawing.Size(208, 22);
            this.addAPP1.Text = "添加APP账号信息";
            this.addAPP1.Click += new System.EventHandler(this.addAPP_Click_1);
            // 
            // addImportant1
            // 
            this.addImportant1.Name = "addImportant1";
            this.addImportant1.Size = new System.Drawing.Size(208, 22);
            this.addImportant1.Text = "添加安全信息";
            this.addImportant1.Click += new System.EventHandler(this.addImportant_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(205, 6);
            // 
            // addVideo1
            // 
            this.addVideo1.Name = "addVideo1";
            this.addVideo1.Size = new System.Drawing.Size(208, 22);
            this.addVideo1.Text = "添加视频";
            this.addVideo1.Click += new System.EventHandler(this.addVideo_Click);
            // 
            // addPic1
            // 
            this.addPic1.AutoSize = false;
            this.addPic1.Name = "addPic1";
            this.addPic1.Size = new System.Drawing.Size(208, 22);
            this.addPic1.Text = "添加图片";
            this.addPic1.Click += new System.EventHandler(this.addPic_Click);
            // 
            // addDoc1
            // 
            this.addDoc1.Name = "addDoc1";
            this.addDoc1.Size = new System.Drawing.Size(208, 22);
            this.addDoc1.Text = "添加文档";
            this.addDoc1.Click += new System.EventHandler(this.addDoc_Click);
            // 
            // contextMenuStrip6
            // 
            this.contextMenuStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFromModule,
            this.toolStripSeparator15,
            this.addFromCustom,
            this.toolStripSeparator16,
            this.addAPP,
            this.toolStripSeparator17,
            this.addImportant,
            this.toolStripSeparator2,
            this.addVideo,
            this.toolStripSeparator18,
            this.addPic,
            this.toolStripSeparator19,
            this.addDoc});
            this.contextMenuStrip6.Name = "contextMenuStrip6";
            this.contextMenuStrip6.Size = new System.Drawing.Size(209, 194);
            // 
            // addFromModule
            // 
            this.addFromModule.AutoSize = false;
            this.addFromModule.Image = ((System.Drawing.Image)(resources.GetObject("addFromModule.Image")));
            this.addFromModule.Name = "addFromModule";
            this.addFromModule.Size = new System.Drawing.Size(208, 22);
            this.addFromModule.Text = "从模板添加站点账号密码";
            this.addFromModule.Click += new System.EventHandler(this.addFromModule_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(205, 6);
            // 
            // addFromCustom
            // 
            this.addFromCustom.AutoSize = false;
            this.addFromCustom.Image = ((System.Drawing.Image)(resources.GetObject("addFromCustom.Image")));
            this.addFromCustom.Name = "addFromCustom";
            this.addFromCustom.Size = new System.Drawing.Size(208, 22);
            this.addFromCustom.Text = "自定义添加站点账号密码";
            this.addFromCustom.Click += new System.EventHandler(this.addFromCustom_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(205, 6);
            // 
            // addAPP
            // 
            this.addAPP.Image = ((System.Drawing.Image)(resources.GetObject("addAPP.Image")));
            this.addAPP.Name = "addAPP";
            this.addAPP.Size = new System.Drawing.Size(208, 22);
            this.addAPP.Text = "添加APP账号信息";
            this.addAPP.Click += new System.EventHandler(this.addAPP_Click_1);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(205, 6);
            // 
            // addImportant
            // 
            this.addImportant.Image = ((System.Drawing.Image)(resources.GetObject("addImportant.Image")));
            this.addImportant.Name = "addImportant";
            this.addImportant.Size = new System.Drawing.Size(208, 22);
            this.addImportant.Text = "添加安全信息";
            this.addImportant.Click += new System.EventHandler(this.addImportant_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // addVideo
            // 
            this.addVideo.AutoSize = false;
            this.addVideo.Image = ((System.Drawing.Image)(resources.GetObject("addVideo.Image")));
            this.addVideo.Name = "addVideo";
            this.addVideo.Size = new System.Drawing.Size(208, 22);
            this.addVideo.Text = "添加视频";
            this.addVideo.Click += new System.EventHandler(this.addVideo_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(205, 6);
            // 
            // addPic
            // 
            this.addPic.Image = ((System.Drawing.Image)(resources.GetObject("addPic.Image")));
            this.addPic.Name = "addPic";
            this.addPic.Size = new System.Drawing.Size(208, 22);
            this.addPic.Text = "添加图片";
            this.addPic.Click += new System.EventHandler(this.addPic_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(205, 6);
            // 
            // addDoc
            // 
            this.addDoc.Image = ((System.Drawing.Image)(resources.GetObject("addDoc.Image")));
            this.addDoc.Name = "addDoc";
            this.addDoc.Size = new System.Drawing.Size(208, 22);
            this.addDoc.Text = "添加文档";
            this.addDoc.Click += new System.EventHandler(this.addDoc_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(205, 6);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(205, 6);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(205, 6);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(205, 6);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(205, 6);
            // 
            // sidebar
            // 
            this.sidebar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
            this.sidebar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(57)))), ((int)(((byte)(61)))));
            this.sidebar.Controls.Add(this.Favorites);
            this.sidebar.Controls.Add(this.panel3);
            this.sidebar.Controls.Add(this.importantLable);
            this.sidebar.Controls.Add(this.panel4);
            this.sidebar.ForeColor = System.Drawing.Color.Black;
            this.sidebar.Location = new System.Drawing.Point(2, 76);
            this.sidebar.Margin = new System.Windows.Forms.Padding(0);
            this.sidebar.Name = "sidebar";
            this.sidebar.Size = new System.Drawing.Size(205, 573);
            this.sidebar.TabIndex = 45;
            // 
            // Favorites
            // 
            this.Favorites.afterImg = null;
            this.Favorites.afterImgPoint = new System.Drawing.Point(0, 0);
            this.Favorites.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(57)))), ((int)(((byte)(61)))));
            this.Favorites.beforeImg = ((System.Drawing.Image)(resources.GetObject("Favorites.beforeImg")));
            this.Favorites.beforeImgPoint = new System.Drawing.Point(35, 17);
            this.Favorites.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Favorites.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.Favorites.Location = new System.Drawing.Point(0, 0);
            this.Favorites.Margin = new System.Windows.Forms.Padding(0);
            this.Favorites.Name = "Favorites";
            this.Favorites.point = new System.Drawing.Point(69, 18);
            this.Favorites.Size = new System.Drawing.Size(208, 56);
            this.Favorites.TabIndex = 4;
            this.Favorites.text = "收藏夹";
            this.Favorites.Click += new System.EventHandler(this.Favorites_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.appInform);
            this.panel3.Controls.Add(this.siteInfo);
            this.panel3.Controls.Add(this.accountPassword);
            this.panel3.Location = new System.Drawing.Point(0, 56);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(205, 135);
            this.panel3.TabIndex = 5;
            // 
            // appInform
            // 
            this.appInform.afterImg = null;
            this.appInform.afterImgPoint = new System.Drawing.Point(0, 0);
            this.appInform.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.appInform.beforeImg = ((System.Drawing.Image)(resources.GetObject("appInform.beforeImg")));
            this.appInform.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.appInform.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.appInform.ForeColor = System.Drawing.Color.White;
            this.appInform.Location = new System.Drawing.Point(0, 90);
            this.appInform.Margin = new System.Windows.Forms.Padding(0);
            this.appInform.Name = "appInform";
            this.appInform.point = new System.Drawing.Point(70, 14);
            this.appInform.Size = new System.Drawing.Size(208, 45);
            this.appInform.TabIndex = 7;
            this.appInform.text = "APP信息";
            this.appInform.Click += new System.EventHandler(this.appInform_Click);
            // 
            // siteInfo
            // 
            this.siteInfo.afterImg = null;
            this.siteInfo.afterImgPoint = new System.Drawing.Point(0, 0);
            this.siteInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.siteInfo.beforeImg = ((System.Drawing.Image)(resources.GetObject("siteInfo.beforeImg")));
            this.siteInfo.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.siteInfo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.siteInfo.ForeColor = System.Drawing.Color.White;
            this.siteInfo.Location = new System.Drawing.Point(0, 45);
            this.siteInfo.Margin = new System.Windows.Forms.Padding(0);
            this.siteInfo.Name = "siteInfo";
            this.siteInfo.point = new System.Drawing.Point(70, 14);
            this.siteInfo.Size = new System.Drawing.Size(208, 45);
            this.siteInfo.TabIndex = 6;
            this.siteInfo.text = "站点信息";
            this.siteInfo.Click += new System.EventHandler(this.siteInfo_Click);
            // 
            // accountPassword
            // 
            this.accountPassword.afterImg = global::NoPass.Properties.Resources.jiantou_down;
            this.accountPassword.afterImgPoint = new System.Drawing.Point(175, 15);
            this.accountPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(69)))), ((int)(((byte)(73)))));
            this.accountPassword.beforeImg = ((System.Drawing.Image)(resources.GetObject("accountPassword.beforeImg")));
            this.accountPassword.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.accountPassword.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.accountPassword.ForeColor = System.Drawing.Color.White;
            this.accountPassword.Location = new System.Drawing.Point(0, 0);
            this.accountPassword.Margin = new System.Windows.Forms.Padding(0);
            this.accountPassword.Name = "accountPassword";
            this.accountPassword.point = new System.Drawing.Point(70, 14);
            this.accountPassword.Size = new System.Drawing.Size(208, 45);
            this.accountPassword.TabIndex = 5;
            this.accountPassword.text = "账号密码";
            this.accountPassword.Click += new System.EventHandler(this.accountPassword_Click);
            // 
            // importantLable
            // 
            this.importantLable.afterImg = null;
            this.importantLable.afterImgPoint = new System.Drawing.Point(0, 0);
            this.importantLable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(69)))), ((int)(((byte)(73)))));
            this.importantLable.beforeImg = ((System.Drawing.Image)(resources.GetObject("importantLable.beforeImg")));
            this.importantLable.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.importantLable.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.importantLable.ForeColor = System.Drawing.Color.White;
            this.importantLable.Location = new System.Drawing.Point(0, 191);
            this.importantLable.Margin = new System.Windows.Forms.Padding(0);
            this.importantLable.Name = "importantLable";
            this.importantLable.point = new System.Drawing.Point(70, 14);
            this.importantLable.Size = new System.Drawing.Size(208, 45);
            this.importantLable.TabIndex = 6;
            this.importantLable.text = "安全信息";
            this.importantLable.Click += new System.EventHandler(this.safeInfo_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.doc);
            this.panel4.Controls.Add(this.video);
            this.panel4.Controls.Add(this.pic);
            this.panel4.Controls.Add(this.fileSafeBox);
            this.panel4.Location = new System.Drawing.Point(0, 236);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(205, 180);
            this.panel4.TabIndex = 7;
            // 
            // doc
            // 
            this.doc.afterImg = null;
            this.doc.afterImgPoint = new System.Drawing.Point(0, 0);
            this.doc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.doc.beforeImg = ((System.Drawing.Image)(resources.GetObject("doc.beforeImg")));
            this.doc.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.doc.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.doc.ForeColor = System.Drawing.Color.White;
            this.doc.Location = new System.Drawing.Point(0, 135);
            this.doc.Margin = new System.Windows.Forms.Padding(0);
            this.doc.Name = "doc";
            this.doc.point = new System.Drawing.Point(70, 14);
            this.doc.Size = new System.Drawing.Size(208, 45);
            this.doc.TabIndex = 8;
            this.doc.text = "文档";
            this.doc.Click += new System.EventHandler(this.doc_Click);
            // 
            // video
            // 
            this.video.afterImg = null;
            this.video.afterImgPoint = new System.Drawing.Point(0, 0);
            this.video.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.video.beforeImg = ((System.Drawing.Image)(resources.GetObject("video.beforeImg")));
            this.video.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.video.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.video.ForeColor = System.Drawing.Color.White;
            this.video.Location = new System.Drawing.Point(0, 90);
            this.video.Margin = new System.Windows.Forms.Padding(0);
            this.video.Name = "video";
            this.video.point = new System.Drawing.Point(70, 14);
            this.video.Size = new System.Drawing.Size(208, 45);
            this.video.TabIndex = 7;
            this.video.text = "视频";
            this.video.Click += new System.EventHandler(this.video_Click);
            // 
            // pic
            // 
            this.pic.afterImg = null;
            this.pic.afterImgPoint = new System.Drawing.Point(0, 0);
            this.pic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.pic.beforeImg = ((System.Drawing.Image)(resources.GetObject("pic.beforeImg")));
            this.pic.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.pic.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.pic.ForeColor = System.Drawing.Color.White;
            this.pic.Location = new System.Drawing.Point(0, 45);
            this.pic.Margin = new System.Windows.Forms.Padding(0);
            this.pic.Name = "pic";
            this.pic.point = new System.Drawing.Point(70, 14);
            this.pic.Size = new System.Drawing.Size(208, 45);
            this.pic.TabIndex = 6;
            this.pic.text = "图片";
            this.pic.Click += new System.EventHandler(this.pic_Click);
            // 
            // fileSafeBox
            // 
            this.fileSafeBox.afterImg = global::NoPass.Properties.Resources.jiantou_down;
            this.fileSafeBox.afterImgPoint = new System.Drawing.Point(175, 15);
            this.fileSafeBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(69)))), ((int)(((byte)(73)))));
            this.fileSafeBox.beforeImg = ((System.Drawing.Image)(resources.GetObject("fileSafeBox.beforeImg")));
            this.fileSafeBox.beforeImgPoint = new System.Drawing.Point(35, 11);
            this.fileSafeBox.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.fileSafeBox.ForeColor = System.Drawing.Color.White;
            this.fileSafeBox.Location = new System.Drawing.Point(0, 0);
            this.fileSafeBox.Margin = new System.Windows.Forms.Padding(0);
            this.fileSafeBox.Name = "fileSafeBox";
            this.fileSafeBox.point = new System.Drawing.Point(70, 14);
            this.fileSafeBox.Size = new System.Drawing.Size(208, 45);
            this.fileSafeBox.TabIndex = 5;
            this.fileSafeBox.text = "文件保险箱";
            this.fileSafeBox.Click += new System.EventHandler(this.fileSafeBox_Click);
            // 
            // addFile
            // 
            this.addFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addFile.Image = global::NoPass.Properties.Resources.AddFile;
            this.addFile.Location = new System.Drawing.Point(930, 585);
            this.addFile.Name = "addFile";
            this.addFile.Size = new System.Drawing.Size(50, 50);
            this.addFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.addFile.TabIndex = 49;
            this.addFile.TabStop = false;
            this.addFile.Visible = false;
            this.addFile.Click += new System.EventHandler(this.addFile_Click);
            // 
            // folderContainer
            // 
            this.folderContainer.AllowDrop = true;
            this.folderContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderContainer.AutoScroll = true;
            this.folderContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.folderContainer.BackColor = System.Drawing.Color.Transparent;
            this.folderContainer.ContextMenuStrip = this.contextMenuStrip3;
            this.folderContainer.Controls.Add(this.folderContainerTitle);
            this.folderContainer.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.folderContainer.Location = new System.Drawing.Point(208, 76);
            this.folderContainer.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.folderContainer.Name = "folderContainer";
            this.folderContainer.Size = new System.Drawing.Size(790, 576);
            this.folderContainer.TabIndex = 48;
            this.folderContainer.Visible = false;
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMenu,
            this.paste,
            this.deleteFile});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(146, 70);
            // 
            // addMenu
            // 
            this.addMenu.Name = "addMenu";
            this.addMenu.Size = new System.Drawing.Size(145, 22);
            this.addMenu.Text = "新建文件夹";
            this.addMenu.Click += new System.EventHandler(this.newFolder_Click);
            // 
            // paste
            // 
            this.paste.Name = "paste";
            this.paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.paste.Size = new System.Drawing.Size(145, 22);
            this.paste.Text = "粘贴";
            this.paste.Click += new System.EventHandler(this.paste_Click);
            // 
            // deleteFile
            // 
            this.deleteFile.Name = "deleteFile";
            this.deleteFile.Size = new System.Drawing.Size(145, 22);
            this.deleteFile.Text = "删除";
            this.deleteFile.Visible = false;
            this.deleteFile.Click += new System.EventHandler(this.deleteFile_Click);
            // 
            // folderContainerTitle
            // 
            this.folderContainerTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderContainerTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.folderContainerTitle.Controls.Add(this.safeBoxLine2);
            this.folderContainerTitle.Controls.Add(this.bigPic);
            this.folderContainerTitle.Controls.Add(this.safeBoxLine1);
            this.folderContainerTitle.Controls.Add(this.flowLayoutPanel2);
            this.folderContainerTitle.Controls.Add(this.details);
            this.folderContainerTitle.Location = new System.Drawing.Point(1, 1);
            this.folderContainerTitle.Margin = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this.folderContainerTitle.Name = "folderContainerTitle";
            this.folderContainerTitle.Size = new System.Drawing.Size(789, 35);
            this.folderContainerTitle.TabIndex = 0;
            // 
            // safeBoxLine2
            // 
            this.safeBoxLine2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.safeBoxLine2.Image = global::NoPass.Properties.Resources.gray_line;
            this.safeBoxLine2.Location = new System.Drawing.Point(711, 5);
            this.safeBoxLine2.Name = "safeBoxLine2";
            this.safeBoxLine2.Size = new System.Drawing.Size(7, 27);
            this.safeBoxLine2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.safeBoxLine2.TabIndex = 5;
            this.safeBoxLine2.TabStop = false;
            // 
            // bigPic
            // 
            this.bigPic.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bigPic.BackColor = System.Drawing.Color.Transparent;
            this.bigPic.Image = global::NoPass.Properties.Resources.file_big_default;
            this.bigPic.Location = new System.Drawing.Point(662, 4);
            this.bigPic.Name = "bigPic";
            this.bigPic.Size = new System.Drawing.Size(29, 27);
            this.bigPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.bigPic.TabIndex = 2;
            this.bigPic.TabStop = false;
            this.bigPic.Click += new System.EventHandler(this.bigPic_Click);
            // 
            // safeBoxLine1
            // 
            this.safeBoxLine1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.safeBoxLine1.Image = global::NoPass.Properties.Resources.gray_line;
            this.safeBoxLine1.Location = new System.Drawing.Point(636, 5);
            this.safeBoxLine1.Name = "safeBoxLine1";
            this.safeBoxLine1.Size = new System.Drawing.Size(7, 27);
            this.safeBoxLine1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.safeBoxLine1.TabIndex = 4;
            this.safeBoxLine1.TabStop = false;
            this.safeBoxLine1.Click += new System.EventHandler(this.pictureBox6_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 8);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(627, 20);
            this.flowLayoutPanel2.TabIndex = 3;
            // 
            // details
            // 
            this.details.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.details.BackColor = System.Drawing.Color.Transparent;
            this.details.Image = global::NoPass.Properties.Resources.file_details_default;
            this.details.Location = new System.Drawing.Point(739, 4);
            this.details.Name = "details";
            this.details.Size = new System.Drawing.Size(29, 27);
            this.details.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.details.TabIndex = 1;
            this.details.TabStop = false;
            this.details.Click += new System.EventHandler(this.details_Click);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Width = 776;
            // 
            // lockSoftware
            // 
            this.lockSoftware.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lockSoftware.BackColor = System.Drawing.Color.White;
            this.lockSoftware.Controls.Add(this.ulockTips);
            this.lockSoftware.Controls.Add(this.mBleState);
            this.lockSoftware.Controls.Add(this.FPTips);
            this.lockSoftware.Controls.Add(this.FPPic);
            this.lockSoftware.Controls.Add(this.placeFP);
            this.lockSoftware.Location = new System.Drawing.Point(0, 0);
            this.lockSoftware.Name = "lockSoftware";
            this.lockSoftware.Size = new System.Drawing.Size(1000, 655);
            this.lockSoftware.TabIndex = 0;
            this.lockSoftware.Paint += new System.Windows.Forms.PaintEventHandler(this.lockSoftware_Paint);
            this.lockSoftware.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lockSoftware_MouseDown);
            // 
            // ulockTips
            // 
            this.ulockTips.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ulockTips.Enabled = false;
            this.ulockTips.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ulockTips.ForeColor = System.Drawing.Color.White;
            this.ulockTips.Location = new System.Drawing.Point(350, 400);
            this.ulockTips.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ulockTips.Name = "ulockTips";
            this.ulockTips.Size = new System.Drawing.Size(300, 48);
            this.ulockTips.TabIndex = 1;
            this.ulockTips.text = "请刷指纹解锁";
            this.ulockTips.Click += new System.EventHandler(this.label1_Click);
            // 
            // FPTips
            // 
            this.FPTips.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.FPTips.BackColor = System.Drawing.Color.Transparent;
            this.FPTips.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.FPTips.Location = new System.Drawing.Point(384, 318);
            this.FPTips.Name = "FPTips";
            this.FPTips.Size = new System.Drawing.Size(233, 12);
            this.FPTips.TabIndex = 2;
            this.FPTips.Text = "将手指放置指纹按钮上再移开，重复此步骤";
            this.FPTips.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FPPic
            // 
            this.FPPic.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.FPPic.BackColor = System.Drawing.Color.Transparent;
            this.FPPic.Location = new System.Drawing.Point(444, 374);
            this.FPPic.Name = "FPPic";
            this.FPPic.Size = new System.Drawing.Size(117, 170);
            this.FPPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.FPPic.TabIndex = 0;
            this.FPPic.TabStop = false;
            // 
            // placeFP
            // 
            this.placeFP.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.placeFP.BackColor = System.Drawing.Color.Transparent;
            this.placeFP.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.placeFP.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.placeFP.Location = new System.Drawing.Point(450, 280);
            this.placeFP.Name = "placeFP";
            this.placeFP.Size = new System.Drawing.Size(100, 24);
            this.placeFP.TabIndex = 3;
            this.placeFP.Text = "请放置手指";
            this.placeFP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataShow
            // 
            this.dataShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataShow.Controls.Add(this.infoList);
            this.dataShow.Controls.Add(this.showPanel);
            this.dataShow.Location = new System.Drawing.Point(208, 76);
            this.dataShow.Margin = new System.Windows.Forms.Padding(0);
            this.dataShow.Name = "dataShow";
            this.dataShow.Size = new System.Drawing.Size(789, 574);
            this.dataShow.TabIndex = 48;
            // 
            // infoList
            // 
            this.infoList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.infoList.ContextMenuStrip = this.Menu;
            this.infoList.FullRowSelect = true;
            this.infoList.Location = new System.Drawing.Point(0, 0);
            this.infoList.Margin = new System.Windows.Forms.Padding(0);
            this.infoList.Name = "infoList";
            this.infoList.OwnerDraw = true;
            this.infoList.Size = new System.Drawing.Size(789, 280);
            this.infoList.TabIndex = 46;
            this.infoList.UseCompatibleStateImageBehavior = false;
            this.infoList.View = System.Windows.Forms.View.Details;
            this.infoList.SelectedIndexChanged += new System.EventHandler(this.infoList_SelectedIndexChanged);
            this.infoList.Click += new System.EventHandler(this.infoList_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 215;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "URL";
            this.columnHeader2.Width = 222;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "文件夹";
            this.columnHeader3.Width = 350;
            // 
            // showPanel
            // 
            this.showPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.showPanel.BackColor = System.Drawing.Color.Transparent;
            this.showPanel.Controls.Add(this.infoFrame);
            this.showPanel.Controls.Add(this.passwordFrame);
            this.showPanel.Controls.Add(this.uNameFrame);
            this.showPanel.Controls.Add(this.p4);
            this.showPanel.Controls.Add(this.p3);
            this.showPanel.Controls.Add(this.p2);
            this.showPanel.Controls.Add(this.p1);
            this.showPanel.Controls.Add(this.infoPlain);
            this.showPanel.Controls.Add(this.copyInfo);
            this.showPanel.Controls.Add(this.pictureBox4);
            this.showPanel.Controls.Add(this.copyUsername);
            this.showPanel.Controls.Add(this.copyUrl);
            this.showPanel.Controls.Add(this.showUrl);
            this.showPanel.Controls.Add(this.urlLable);
            this.showPanel.Controls.Add(this.passwordLable);
            this.showPanel.Controls.Add(this.showAccountPic);
            this.showPanel.Controls.Add(this.plainText);
            this.showPanel.Controls.Add(this.copyPassword);
            this.showPanel.Controls.Add(this.infoLable);
            this.showPanel.Controls.Add(this.usernameLable);
            this.showPanel.Controls.Add(this.delete);
            this.showPanel.Controls.Add(this.edit);
            this.showPanel.Controls.Add(this.favoritesSwitch);
            this.showPanel.Controls.Add(this.verifyAgainSwitch);
            this.showPanel.Controls.Add(this.verifyAgain);
            this.showPanel.Controls.Add(this.showAccount);
            this.showPanel.Location = new System.Drawing.Point(0, 280);
            this.showPanel.Margin = new System.Windows.Forms.Padding(0);
            this.showPanel.Name = "showPanel";
            this.showPanel.Size = new System.Drawing.Size(789, 292);
            this.showPanel.TabIndex = 47;
            this.showPanel.Visible = false;
            this.showPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.showPanel_Paint_1);
            // 
            // infoFrame
            // 
            this.infoFrame.Controls.Add(this.showInfo);
            this.infoFrame.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.infoFrame.Location = new System.Drawing.Point(70, 192);
            this.infoFrame.Name = "infoFrame";
            this.infoFrame.Size = new System.Drawing.Size(628, 94);
            this.infoFrame.TabIndex = 57;
            this.infoFrame.TabStop = false;
            // 
            // showInfo
            // 
            this.showInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showInfo.BackColor = System.Drawing.Color.White;
            this.showInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.showInfo.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.showInfo.Location = new System.Drawing.Point(5, 11);
            this.showInfo.Multiline = true;
            this.showInfo.Name = "showInfo";
            this.showInfo.ReadOnly = true;
            this.showInfo.Size = new System.Drawing.Size(617, 79);
            this.showInfo.TabIndex = 48;
            // 
            // passwordFrame
            // 
            this.passwordFrame.Controls.Add(this.showPassword);
            this.passwordFrame.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.passwordFrame.Location = new System.Drawing.Point(70, 148);
            this.passwordFrame.Name = "passwordFrame";
            this.passwordFrame.Size = new System.Drawing.Size(260, 37);
            this.passwordFrame.TabIndex = 57;
            this.passwordFrame.TabStop = false;
            // 
            // showPassword
            // 
            this.showPassword.BackColor = System.Drawing.Color.White;
            this.showPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.showPassword.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.showPassword.Location = new System.Drawing.Point(5, 12);
            this.showPassword.Name = "showPassword";
            this.showPassword.ReadOnly = true;
            this.showPassword.Size = new System.Drawing.Size(249, 19);
            this.showPassword.TabIndex = 12;
            this.showPassword.TextChanged += new System.EventHandler(this.showAccount_TextChanged);
            // 
            // uNameFrame
            // 
            this.uNameFrame.Controls.Add(this.showUsername);
            this.uNameFrame.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.uNameFrame.Location = new System.Drawing.Point(70, 102);
            this.uNameFrame.Name = "uNameFrame";
            this.uNameFrame.Size = new System.Drawing.Size(260, 37);
            this.uNameFrame.TabIndex = 56;
            this.uNameFrame.TabStop = false;
            // 
            // showUsername
            // 
            this.showUsername.BackColor = System.Drawing.Color.White;
            this.showUsername.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.showUsername.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.showUsername.Location = new System.Drawing.Point(5, 12);
            this.showUsername.Name = "showUsername";
            this.showUsername.ReadOnly = true;
            this.showUsername.Size = new System.Drawing.Size(249, 19);
            this.showUsername.TabIndex = 23;
            // 
            // p4
            // 
            this.p4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.p4.BackColor = System.Drawing.Color.LightGray;
            this.p4.Location = new System.Drawing.Point(720, 7);
            this.p4.Margin = new System.Windows.Forms.Padding(0);
            this.p4.Name = "p4";
            this.p4.Size = new System.Drawing.Size(1, 30);
            this.p4.TabIndex = 55;
            this.p4.TabStop = false;
            // 
            // p3
            // 
            this.p3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.p3.BackColor = System.Drawing.Color.LightGray;
            this.p3.Location = new System.Drawing.Point(651, 7);
            this.p3.Margin = new System.Windows.Forms.Padding(0);
            this.p3.Name = "p3";
            this.p3.Size = new System.Drawing.Size(1, 30);
            this.p3.TabIndex = 54;
            this.p3.TabStop = false;
            // 
            // p2
            // 
            this.p2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.p2.BackColor = System.Drawing.Color.LightGray;
            this.p2.Location = new System.Drawing.Point(582, 7);
            this.p2.Margin = new System.Windows.Forms.Padding(0);
            this.p2.Name = "p2";
            this.p2.Size = new System.Drawing.Size(1, 30);
            this.p2.TabIndex = 53;
            this.p2.TabStop = false;
            // 
            // p1
            // 
            this.p1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.p1.BackColor = System.Drawing.Color.LightGray;
            this.p1.Location = new System.Drawing.Point(428, 7);
            this.p1.Margin = new System.Windows.Forms.Padding(0);
            this.p1.Name = "p1";
            this.p1.Size = new System.Drawing.Size(1, 30);
            this.p1.TabIndex = 52;
            this.p1.TabStop = false;
            // 
            // infoPlain
            // 
            this.infoPlain.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.infoPlain.BackColor = System.Drawing.Color.White;
            this.infoPlain.Image = global::NoPass.Properties.Resources.eye;
            this.infoPlain.Location = new System.Drawing.Point(738, 128);
            this.infoPlain.Name = "infoPlain";
            this.infoPlain.Size = new System.Drawing.Size(35, 21);
            this.infoPlain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.infoPlain.TabIndex = 51;
            this.infoPlain.TabStop = false;
            this.infoPlain.Click += new System.EventHandler(this.infoPlain_Click);
            // 
            // copyInfo
            // 
            this.copyInfo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.copyInfo.BackColor = System.Drawing.Color.White;
            this.copyInfo.Image = global::NoPass.Properties.Resources.copy;
            this.copyInfo.Location = new System.Drawing.Point(710, 128);
            this.copyInfo.Name = "copyInfo";
            this.copyInfo.Size = new System.Drawing.Size(23, 23);
            this.copyInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.copyInfo.TabIndex = 50;
            this.copyInfo.TabStop = false;
            this.copyInfo.Click += new System.EventHandler(this.copyInfo_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox4.Location = new System.Drawing.Point(1, 46);
            this.pictureBox4.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(798, 1);
            this.pictureBox4.TabIndex = 49;
            this.pictureBox4.TabStop = false;
            // 
            // copyUsername
            // 
            this.copyUsername.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.copyUsername.BackColor = System.Drawing.Color.White;
            this.copyUsername.Image = global::NoPass.Properties.Resources.copy;
            this.copyUsername.Location = new System.Drawing.Point(701, 111);
            this.copyUsername.Name = "copyUsername";
            this.copyUsername.Size = new System.Drawing.Size(23, 23);
            this.copyUsername.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.copyUsername.TabIndex = 26;
            this.copyUsername.TabStop = false;
            this.copyUsername.Click += new System.EventHandler(this.CopyUsernameToClipboard_Click);
            // 
            // copyUrl
            // 
            this.copyUrl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.copyUrl.BackColor = System.Drawing.Color.White;
            this.copyUrl.Image = global::NoPass.Properties.Resources.copy;
            this.copyUrl.Location = new System.Drawing.Point(701, 71);
            this.copyUrl.Name = "copyUrl";
            this.copyUrl.Size = new System.Drawing.Size(23, 23);
            this.copyUrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.copyUrl.TabIndex = 25;
            this.copyUrl.TabStop = false;
            this.copyUrl.Click += new System.EventHandler(this.CopyURLToClipboard_Click);
            // 
            // showUrl
            // 
            this.showUrl.ActiveLinkColor = System.Drawing.Color.Blue;
            this.showUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showUrl.BackColor = System.Drawing.Color.White;
            this.showUrl.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.showUrl.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.showUrl.Location = new System.Drawing.Point(70, 74);
            this.showUrl.Name = "showUrl";
            this.showUrl.Size = new System.Drawing.Size(246, 17);
            this.showUrl.TabIndex = 24;
            this.showUrl.TabStop = true;
            this.showUrl.Text = "text";
            this.showUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.showUrl_LinkClicked);
            // 
            // urlLable
            // 
            this.urlLable.AutoSize = true;
            this.urlLable.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.urlLable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.urlLable.Location = new System.Drawing.Point(21, 73);
            this.urlLable.Name = "urlLable";
            this.urlLable.Size = new System.Drawing.Size(43, 17);
            this.urlLable.TabIndex = 22;
            this.urlLable.Text = "URL：";
            this.urlLable.Click += new System.EventHandler(this.CopyURLToClipboard_Click);
            // 
            // passwordLable
            // 
            this.passwordLable.AutoSize = true;
            this.passwordLable.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.passwordLable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.passwordLable.Location = new System.Drawing.Point(21, 160);
            this.passwordLable.Name = "passwordLable";
            this.passwordLable.Size = new System.Drawing.Size(44, 17);
            this.passwordLable.TabIndex = 21;
            this.passwordLable.Text = "密码：";
            // 
            // showAccountPic
            // 
            this.showAccountPic.BackColor = System.Drawing.Color.Transparent;
            this.showAccountPic.Location = new System.Drawing.Point(19, 7);
            this.showAccountPic.Name = "showAccountPic";
            this.showAccountPic.Size = new System.Drawing.Size(32, 32);
            this.showAccountPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.showAccountPic.TabIndex = 20;
            this.showAccountPic.TabStop = false;
            // 
            // plainText
            // 
            this.plainText.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.plainText.BackColor = System.Drawing.Color.White;
            this.plainText.Image = global::NoPass.Properties.Resources.eye;
            this.plainText.Location = new System.Drawing.Point(738, 154);
            this.plainText.Name = "plainText";
            this.plainText.Size = new System.Drawing.Size(35, 21);
            this.plainText.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.plainText.TabIndex = 18;
            this.plainText.TabStop = false;
            this.plainText.Click += new System.EventHandler(this.plainText_Click);
            // 
            // copyPassword
            // 
            this.copyPassword.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.copyPassword.BackColor = System.Drawing.Color.White;
            this.copyPassword.Image = global::NoPass.Properties.Resources.copy;
            this.copyPassword.Location = new System.Drawing.Point(701, 154);
            this.copyPassword.Name = "copyPassword";
            this.copyPassword.Size = new System.Drawing.Size(23, 23);
            this.copyPassword.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.copyPassword.TabIndex = 17;
            this.copyPassword.TabStop = false;
            this.copyPassword.Click += new System.EventHandler(this.CopyPasswordToClipboard_Click);
            // 
            // infoLable
            // 
            this.infoLable.AutoSize = true;
            this.infoLable.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.infoLable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.infoLable.Location = new System.Drawing.Point(20, 200);
            this.infoLable.Name = "infoLable";
            this.infoLable.Size = new System.Drawing.Size(44, 17);
            this.infoLable.TabIndex = 10;
            this.infoLable.Text = "信息：";
            // 
            // usernameLable
            // 
            this.usernameLable.AutoSize = true;
            this.usernameLable.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.usernameLable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.usernameLable.Location = new System.Drawing.Point(21, 115);
            this.usernameLable.Name = "usernameLable";
            this.usernameLable.Size = new System.Drawing.Size(44, 17);
            this.usernameLable.TabIndex = 8;
            this.usernameLable.Text = "账号：";
            // 
            // delete
            // 
            this.delete.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.delete.BackColor = System.Drawing.Color.Transparent;
            this.delete.Image = global::NoPass.Properties.Resources.delete_mouseLeave;
            this.delete.Location = new System.Drawing.Point(740, 7);
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(27, 30);
            this.delete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.delete.TabIndex = 5;
            this.delete.TabStop = false;
            this.delete.Click += new System.EventHandler(this.Delete1_Click);
            // 
            // edit
            // 
            this.edit.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.edit.BackColor = System.Drawing.Color.Transparent;
            this.edit.Image = global::NoPass.Properties.Resources.edit_mouseLeave;
            this.edit.Location = new System.Drawing.Point(674, 11);
            this.edit.Name = "edit";
            this.edit.Size = new System.Drawing.Size(24, 24);
            this.edit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.edit.TabIndex = 4;
            this.edit.TabStop = false;
            this.edit.Click += new System.EventHandler(this.edit_Click);
            // 
            // favoritesSwitch
            // 
            this.favoritesSwitch.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.favoritesSwitch.Image = global::NoPass.Properties.Resources.nofav;
            this.favoritesSwitch.Location = new System.Drawing.Point(606, 11);
            this.favoritesSwitch.Name = "favoritesSwitch";
            this.favoritesSwitch.Size = new System.Drawing.Size(24, 24);
            this.favoritesSwitch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.favoritesSwitch.TabIndex = 3;
            this.favoritesSwitch.TabStop = false;
            this.favoritesSwitch.Click += new System.EventHandler(this.favoritesSwitch_Click);
            // 
            // verifyAgainSwitch
            // 
            this.verifyAgainSwitch.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.verifyAgainSwitch.Image = global::NoPass.Properties.Resources.check_box_off;
            this.verifyAgainSwitch.Location = new System.Drawing.Point(444, 8);
            this.verifyAgainSwitch.Name = "verifyAgainSwitch";
            this.verifyAgainSwitch.Size = new System.Drawing.Size(54, 29);
            this.verifyAgainSwitch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.verifyAgainSwitch.TabIndex = 2;
            this.verifyAgainSwitch.TabStop = false;
            this.verifyAgainSwitch.Click += new System.EventHandler(this.verifyAgainSwitch_Click);
            // 
            // verifyAgain
            // 
            this.verifyAgain.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.verifyAgain.AutoSize = true;
            this.verifyAgain.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.verifyAgain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.verifyAgain.Location = new System.Drawing.Point(509, 14);
            this.verifyAgain.Name = "verifyAgain";
            this.verifyAgain.Size = new System.Drawing.Size(56, 17);
            this.verifyAgain.TabIndex = 1;
            this.verifyAgain.Text = "二次验证";
            // 
            // showAccount
            // 
            this.showAccount.AutoSize = true;
            this.showAccount.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.showAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.showAccount.Location = new System.Drawing.Point(62, 16);
            this.showAccount.Name = "showAccount";
            this.showAccount.Size = new System.Drawing.Size(43, 17);
            this.showAccount.TabIndex = 0;
            this.showAccount.Text = "label1";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 160);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(201, 38);
            this.label3.TabIndex = 6;
            this.label3.Text = "安全信息";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label3.Click += new System.EventHandler(this.safeInfo_Click);
            // 
            // securityImg
            // 
            this.securityImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("securityImg.ImageStream")));
            this.securityImg.TransparentColor = System.Drawing.Color.Transparent;
            this.securityImg.Images.SetKeyName(0, "security_info_wifi.png");
            this.securityImg.Images.SetKeyName(1, "security_info_net.png");
            this.securityImg.Images.SetKeyName(2, "security_info_note.png");
            this.securityImg.Images.SetKeyName(3, "security_info_bank.png");
            // 
            // appClassifyImg
            // 
            this.appClassifyImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.appClassifyImg.ImageSize = new System.Drawing.Size(40, 31);
            this.appClassifyImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // webImg
            // 
            this.webImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("webImg.ImageStream")));
            this.webImg.TransparentColor = System.Drawing.Color.Transparent;
            this.webImg.Images.SetKeyName(0, "mail_126.png");
            this.webImg.Images.SetKeyName(1, "mail_163.png");
            this.webImg.Images.SetKeyName(2, "mail_aliyun.png");
            this.webImg.Images.SetKeyName(3, "mail_aol.png");
            this.webImg.Images.SetKeyName(4, "mail_hotmail.png");
            this.webImg.Images.SetKeyName(5, "mail_icloud.png");
            this.webImg.Images.SetKeyName(6, "mail_qq.png");
            this.webImg.Images.SetKeyName(7, "mail_sina.png");
            this.webImg.Images.SetKeyName(8, "mail_sohu.png");
            this.webImg.Images.SetKeyName(9, "shopping_1688.png");
            this.webImg.Images.SetKeyName(10, "shopping_alipay.png");
            this.webImg.Images.SetKeyName(11, "shopping_amazon.png");
            this.webImg.Images.SetKeyName(12, "shopping_benlai.png");
            this.webImg.Images.SetKeyName(13, "shopping_brandnewchina.png");
            this.webImg.Images.SetKeyName(14, "shopping_dangdang.png");
            this.webImg.Images.SetKeyName(15, "shopping_dongxi.png");
            this.webImg.Images.SetKeyName(16, "shopping_gome.png");
            this.webImg.Images.SetKeyName(17, "shopping_iliangcang.png");
            this.webImg.Images.SetKeyName(18, "shopping_jd.png");
            this.webImg.Images.SetKeyName(19, "shopping_jumei.png");
            this.webImg.Images.SetKeyName(20, "shopping_meilishuo.png");
            this.webImg.Images.SetKeyName(21, "shopping_mogujie.png");
            this.webImg.Images.SetKeyName(22, "shopping_nuandao.png");
            this.webImg.Images.SetKeyName(23, "shopping_sfbest.png");
            this.webImg.Images.SetKeyName(24, "shopping_suning.png");
            this.webImg.Images.SetKeyName(25, "shopping_taobao.png");
            this.webImg.Images.SetKeyName(26, "shopping_tenpay.png");
            this.webImg.Images.SetKeyName(27, "shopping_tmail.png");
            this.webImg.Images.SetKeyName(28, "shopping_vip.png");
            this.webImg.Images.SetKeyName(29, "shopping_yhd.png");
            this.webImg.Images.SetKeyName(30, "shopping_yohobuy.png");
            this.webImg.Images.SetKeyName(31, "shopping_youppie.png");
            this.webImg.Images.SetKeyName(32, "shopping_zhe800.png");
            this.webImg.Images.SetKeyName(33, "social_douban.png");
            this.webImg.Images.SetKeyName(34, "social_facebook.png");
            this.webImg.Images.SetKeyName(35, "social_instagram.png");
            this.webImg.Images.SetKeyName(36, "social_qq.png");
            this.webImg.Images.SetKeyName(37, "social_twitter.png");
            this.webImg.Images.SetKeyName(38, "social_weibo.png");
            this.webImg.Images.SetKeyName(39, "social_weixin.png");
            this.webImg.Images.SetKeyName(40, "social_yy.png");
            this.webImg.Images.SetKeyName(41, "social_zhihu.png");
            this.webImg.Images.SetKeyName(42, "entertainment_56.png");
            this.webImg.Images.SetKeyName(43, "entertainment_163music.png");
            this.webImg.Images.SetKeyName(44, "entertainment_228.png");
            this.webImg.Images.SetKeyName(45, "entertainment_baidumusic.png");
            this.webImg.Images.SetKeyName(46, "entertainment_baiduv.png");
            this.webImg.Images.SetKeyName(47, "entertainment_bilibili.png");
            this.webImg.Images.SetKeyName(48, "entertainment_dota2.png");
            this.webImg.Images.SetKeyName(49, "entertainment_doubanmusic.png");
            this.webImg.Images.SetKeyName(50, "entertainment_funtv.png");
            this.webImg.Images.SetKeyName(51, "entertainment_gewara.png");
            this.webImg.Images.SetKeyName(52, "entertainment_iqiyi.png");
            this.webImg.Images.SetKeyName(53, "entertainment_kugou.png");
            this.webImg.Images.SetKeyName(54, "entertainment_le.png");
            this.webImg.Images.SetKeyName(55, "entertainment_lol.png");
            this.webImg.Images.SetKeyName(56, "entertainment_pptv.png");
            this.webImg.Images.SetKeyName(57, "entertainment_qqmusic.png");
            this.webImg.Images.SetKeyName(58, "entertainment_qqv.png");
            this.webImg.Images.SetKeyName(59, "entertainment_sohuv.png");
            this.webImg.Images.SetKeyName(60, "entertainment_tudou.png");
            this.webImg.Images.SetKeyName(61, "entertainment_xiami.png");
            this.webImg.Images.SetKeyName(62, "entertainment_yinyuetai.png");
            this.webImg.Images.SetKeyName(63, "entertainment_youku.png");
            this.webImg.Images.SetKeyName(64, "entertainment_youtube.png");
            this.webImg.Images.SetKeyName(65, "forum_5i01.png");
            this.webImg.Images.SetKeyName(66, "forum_17k.png");
            this.webImg.Images.SetKeyName(67, "forum_19lou.png");
            this.webImg.Images.SetKeyName(68, "forum_51cto.png");
            this.webImg.Images.SetKeyName(69, "forum_55bbs.png");
            this.webImg.Images.SetKeyName(70, "forum_360doc.png");
            this.webImg.Images.SetKeyName(71, "forum_700bike.png");
            this.webImg.Images.SetKeyName(72, "forum_babytree.png");
            this.webImg.Images.SetKeyName(73, "forum_baidutieba.png");
            this.webImg.Images.SetKeyName(74, "forum_cnblogs.png");
            this.webImg.Images.SetKeyName(75, "forum_cq69.png");
            this.webImg.Images.SetKeyName(76, "forum_csdn.png");
            this.webImg.Images.SetKeyName(77, "forum_duowan.png");
            this.webImg.Images.SetKeyName(78, "forum_hongxiu.png");
            this.webImg.Images.SetKeyName(79, "forum_hupu.png");
            this.webImg.Images.SetKeyName(80, "forum_iteye.png");
            this.webImg.Images.SetKeyName(81, "forum_mop.png");
            this.webImg.Images.SetKeyName(82, "forum_newsmth.png");
            this.webImg.Images.SetKeyName(83, "forum_qidian.png");
            this.webImg.Images.SetKeyName(84, "forum_qzone.png");
            this.webImg.Images.SetKeyName(85, "forum_sjeat.png");
            this.webImg.Images.SetKeyName(86, "forum_tianya.png");
            this.webImg.Images.SetKeyName(87, "forum_tiexue.png");
            this.webImg.Images.SetKeyName(88, "forum_wailaike.png");
            this.webImg.Images.SetKeyName(89, "forum_yododo.png");
            this.webImg.Images.SetKeyName(90, "forum_yzz.png");
            this.webImg.Images.SetKeyName(91, "forum_zixia.png");
            this.webImg.Images.SetKeyName(92, "tools_51job.png");
            this.webImg.Images.SetKeyName(93, "tools_58.png");
            this.webImg.Images.SetKeyName(94, "tools_115.png");
            this.webImg.Images.SetKeyName(95, "tools_360yunpan.png");
            this.webImg.Images.SetKeyName(96, "tools_anjuke.png");
            this.webImg.Images.SetKeyName(97, "tools_baidu.png");
            this.webImg.Images.SetKeyName(98, "tools_baiduyun.png");
            this.webImg.Images.SetKeyName(99, "tools_docin.png");
            this.webImg.Images.SetKeyName(100, "tools_ganji.png");
            this.webImg.Images.SetKeyName(101, "tools_google.png");
            this.webImg.Images.SetKeyName(102, "tools_ikangevergreen.png");
            this.webImg.Images.SetKeyName(103, "tools_kuaipan.png");
            this.webImg.Images.SetKeyName(104, "tools_lagou.png");
            this.webImg.Images.SetKeyName(105, "tools_liepin.png");
            this.webImg.Images.SetKeyName(106, "tools_nipic.png");
            this.webImg.Images.SetKeyName(107, "tools_wenku.png");
            this.webImg.Images.SetKeyName(108, "tools_yinxiang.png");
            this.webImg.Images.SetKeyName(109, "tools_zhaopin.png");
            this.webImg.Images.SetKeyName(110, "tools_zool.png");
            this.webImg.Images.SetKeyName(111, "entertainment_9377c.png");
            this.webImg.Images.SetKeyName(112, "web_default.png");
            // 
            // fileImg
            // 
            this.fileImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("fileImg.ImageStream")));
            this.fileImg.TransparentColor = System.Drawing.Color.Transparent;
            this.fileImg.Images.SetKeyName(0, "小标-图片-01_副本.png");
            this.fileImg.Images.SetKeyName(1, "小标-视频-01_副本.png");
            this.fileImg.Images.SetKeyName(2, "小标-文件-01_副本.png");
            // 
            // contextMenuStrip5
            // 
            this.contextMenuStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reName,
            this.cutFolder,
            this.deleteFolder});
            this.contextMenuStrip5.Name = "contextMenuStrip5";
            this.contextMenuStrip5.Size = new System.Drawing.Size(146, 70);
            // 
            // reName
            // 
            this.reName.Name = "reName";
            this.reName.Size = new System.Drawing.Size(145, 22);
            this.reName.Text = "重命名";
            this.reName.Click += new System.EventHandler(this.reName_Click);
            // 
            // cutFolder
            // 
            this.cutFolder.Name = "cutFolder";
            this.cutFolder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.cutFolder.Size = new System.Drawing.Size(145, 22);
            this.cutFolder.Text = "剪切";
            this.cutFolder.Click += new System.EventHandler(this.cut_Click);
            // 
            // deleteFolder
            // 
            this.deleteFolder.Name = "deleteFolder";
            this.deleteFolder.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteFolder.Size = new System.Drawing.Size(145, 22);
            this.deleteFolder.Text = "删除";
            this.deleteFolder.Click += new System.EventHandler(this.deleteFolder_Click);
            // 
            // deleteEncFile
            // 
            this.deleteEncFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cut,
            this.recoverFile,
            this.fileDelet});
            this.deleteEncFile.Name = "fileD";
            this.deleteEncFile.Size = new System.Drawing.Size(146, 70);
            this.deleteEncFile.Opening += new System.ComponentModel.CancelEventHandler(this.deleteEncFile_Opening);
            // 
            // cut
            // 
            this.cut.Name = "cut";
            this.cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.cut.Size = new System.Drawing.Size(145, 22);
            this.cut.Text = "剪切";
            this.cut.Click += new System.EventHandler(this.cut_Click);
            // 
            // recoverFile
            // 
            this.recoverFile.Name = "recoverFile";
            this.recoverFile.Size = new System.Drawing.Size(145, 22);
            this.recoverFile.Text = "恢复";
            this.recoverFile.Click += new System.EventHandler(this.recoverFile_Click);
            // 
            // fileDelet
            // 
            this.fileDelet.Name = "fileDelet";
            this.fileDelet.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.fileDelet.Size = new System.Drawing.Size(145, 22);
            this.fileDelet.Text = "删除";
            this.fileDelet.Click += new System.EventHandler(this.fileDelet_Click);
            // 
            // appImg
            // 
            this.appImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("appImg.ImageStream")));
            this.appImg.TransparentColor = System.Drawing.Color.Transparent;
            this.appImg.Images.SetKeyName(0, "efficiency_163mail.png");
            this.appImg.Images.SetKeyName(1, "efficiency_360yun.png");
            this.appImg.Images.SetKeyName(2, "efficiency_12306piao.png");
            this.appImg.Images.SetKeyName(3, "efficiency_baiduyun.png");
            this.appImg.Images.SetKeyName(4, "efficiency_doumi.png");
            this.appImg.Images.SetKeyName(5, "efficiency_kuaishipin.png");
            this.appImg.Images.SetKeyName(6, "efficiency_tencentyun.png");
            this.appImg.Images.SetKeyName(7, "efficiency_wps.png");
            this.appImg.Images.SetKeyName(8, "efficiency_yinxiangbiji.png");
            this.appImg.Images.SetKeyName(9, "efficiency_youdao.png");
            this.appImg.Images.SetKeyName(10, "efficiency_youdaoyun.png");
            this.appImg.Images.SetKeyName(11, "entertainment_baiduv.png");
            this.appImg.Images.SetKeyName(12, "entertainment_bilibili.png");
            this.appImg.Images.SetKeyName(13, "entertainment_changba.png");
            this.appImg.Images.SetKeyName(14, "entertainment_douyuv.png");
            this.appImg.Images.SetKeyName(15, "entertainment_iqiyi.png");
            this.appImg.Images.SetKeyName(16, "entertainment_ksong.png");
            this.appImg.Images.SetKeyName(17, "entertainment_lev.png");
            this.appImg.Images.SetKeyName(18, "entertainment_mangov.png");
            this.appImg.Images.SetKeyName(19, "entertainment_sohuv.png");
            this.appImg.Images.SetKeyName(20, "entertainment_tencentv.png");
            this.appImg.Images.SetKeyName(21, "entertainment_tudouv.png");
            this.appImg.Images.SetKeyName(22, "entertainment_xiaoka.png");
            this.appImg.Images.SetKeyName(23, "entertainment_xunlei.png");
            this.appImg.Images.SetKeyName(24, "entertainment_youku.png");
            this.appImg.Images.SetKeyName(25, "food_baiduwaimai.png");
            this.appImg.Images.SetKeyName(26, "food_douguo.png");
            this.appImg.Images.SetKeyName(27, "food_ele.png");
            this.appImg.Images.SetKeyName(28, "food_hongpei.png");
            this.appImg.Images.SetKeyName(29, "food_kfc.png");
            this.appImg.Images.SetKeyName(30, "food_mcdonald.png");
            this.appImg.Images.SetKeyName(31, "food_meishicaipu.png");
            this.appImg.Images.SetKeyName(32, "food_meishijie.png");
            this.appImg.Images.SetKeyName(33, "food_meituanwaimai.png");
            this.appImg.Images.SetKeyName(34, "food_pizzahut.png");
            this.appImg.Images.SetKeyName(35, "food_starburk.png");
            this.appImg.Images.SetKeyName(36, "food_xiachufang.png");
            this.appImg.Images.SetKeyName(37, "game_buluo.png");
            this.appImg.Images.SetKeyName(38, "game_chuanyuehuoxian.png");
            this.appImg.Images.SetKeyName(39, "game_doudizhu.png");
            this.appImg.Images.SetKeyName(40, "game_gangqinkuai.png");
            this.appImg.Images.SetKeyName(41, "game_qiuqiu.png");
            this.appImg.Images.SetKeyName(42, "game_rongyao.png");
            this.appImg.Images.SetKeyName(43, "game_shushan.png");
            this.appImg.Images.SetKeyName(44, "game_sifu.png");
            this.appImg.Images.SetKeyName(45, "game_xiaoxiaole.png");
            this.appImg.Images.SetKeyName(46, "health_pingan.png");
            this.appImg.Images.SetKeyName(47, "health_weiyi.png");
            this.appImg.Images.SetKeyName(48, "health_xunyiwenyao.png");
            this.appImg.Images.SetKeyName(49, "live_58.png");
            this.appImg.Images.SetKeyName(50, "live_anjuke.png");
            this.appImg.Images.SetKeyName(51, "live_dianping.png");
            this.appImg.Images.SetKeyName(52, "live_ganji.png");
            this.appImg.Images.SetKeyName(53, "live_meituantuangou.png");
            this.appImg.Images.SetKeyName(54, "live_nuomi.png");
            this.appImg.Images.SetKeyName(55, "live_qichezhijia.png");
            this.appImg.Images.SetKeyName(56, "live_youxin.png");
            this.appImg.Images.SetKeyName(57, "shopping_1688.png");
            this.appImg.Images.SetKeyName(58, "shopping_amazon.png");
            this.appImg.Images.SetKeyName(59, "shopping_darling.png");
            this.appImg.Images.SetKeyName(60, "shopping_fanli.png");
            this.appImg.Images.SetKeyName(61, "shopping_gome.png");
            this.appImg.Images.SetKeyName(62, "shopping_jd.png");
            this.appImg.Images.SetKeyName(63, "shopping_jumeiyoupin.png");
            this.appImg.Images.SetKeyName(64, "shopping_mogujie.png");
            this.appImg.Images.SetKeyName(65, "shopping_suning.png");
            this.appImg.Images.SetKeyName(66, "shopping_taobao.png");
            this.appImg.Images.SetKeyName(67, "shopping_tmall.png");
            this.appImg.Images.SetKeyName(68, "shopping_vip.png");
            this.appImg.Images.SetKeyName(69, "shopping_xianyu.png");
            this.appImg.Images.SetKeyName(70, "shopping_xiaohongshu.png");
            this.appImg.Images.SetKeyName(71, "shopping_yoho.png");
            this.appImg.Images.SetKeyName(72, "shopping_zhe800.png");
            this.appImg.Images.SetKeyName(73, "social_baidutieba.png");
            this.appImg.Images.SetKeyName(74, "social_douban.png");
            this.appImg.Images.SetKeyName(75, "social_facebook.png");
            this.appImg.Images.SetKeyName(76, "social_huajiao.png");
            this.appImg.Images.SetKeyName(77, "social_momo.png");
            this.appImg.Images.SetKeyName(78, "social_paipai.png");
            this.appImg.Images.SetKeyName(79, "social_qq.png");
            this.appImg.Images.SetKeyName(80, "social_qqzone.png");
            this.appImg.Images.SetKeyName(81, "social_same.png");
            this.appImg.Images.SetKeyName(82, "social_tantan.png");
            this.appImg.Images.SetKeyName(83, "social_wechat.png");
            this.appImg.Images.SetKeyName(84, "social_weibo.png");
            this.appImg.Images.SetKeyName(85, "social_yy.png");
            this.appImg.Images.SetKeyName(86, "social_zhihu.png");
            this.appImg.Images.SetKeyName(87, "sport_bohe.png");
            this.appImg.Images.SetKeyName(88, "sport_dongdong.png");
            this.appImg.Images.SetKeyName(89, "sport_gudong.png");
            this.appImg.Images.SetKeyName(90, "sport_keep.png");
            this.appImg.Images.SetKeyName(91, "sport_nike.png");
            this.appImg.Images.SetKeyName(92, "sport_yuepao.png");
            this.appImg.Images.SetKeyName(93, "travel_airbnb.png");
            this.appImg.Images.SetKeyName(94, "travel_booking.png");
            this.appImg.Images.SetKeyName(95, "travel_didi.png");
            this.appImg.Images.SetKeyName(96, "travel_elong.png");
            this.appImg.Images.SetKeyName(97, "travel_hanglv.png");
            this.appImg.Images.SetKeyName(98, "travel_lvmama.png");
            this.appImg.Images.SetKeyName(99, "travel_mafengwo.png");
            this.appImg.Images.SetKeyName(100, "travel_qunr.png");
            this.appImg.Images.SetKeyName(101, "travel_tielu12306.png");
            this.appImg.Images.SetKeyName(102, "travel_tongcheng.png");
            this.appImg.Images.SetKeyName(103, "travel_tujia.png");
            this.appImg.Images.SetKeyName(104, "travel_tuniu.png");
            this.appImg.Images.SetKeyName(105, "travel_uber.png");
            this.appImg.Images.SetKeyName(106, "travel_xiecheng.png");
            this.appImg.Images.SetKeyName(107, "app_default.png");
            // 
            // imgAll
            // 
            this.imgAll.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgAll.ImageSize = new System.Drawing.Size(40, 31);
            this.imgAll.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // webClassifyImg
            // 
            this.webClassifyImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.webClassifyImg.ImageSize = new System.Drawing.Size(40, 31);
            this.webClassifyImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(50, 50);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bigFolderPic
            // 
            this.bigFolderPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bigFolderPic.ImageStream")));
            this.bigFolderPic.TransparentColor = System.Drawing.Color.Transparent;
            this.bigFolderPic.Images.SetKeyName(0, "图片库+列表页_33.png");
            // 
            // bigFolderImg
            // 
            this.bigFolderImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.bigFolderImg.ImageSize = new System.Drawing.Size(16, 16);
            this.bigFolderImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // 添加APP账号信息ToolStripMenuItem
            // 
            this.添加APP账号信息ToolStripMenuItem.Name = "添加APP账号信息ToolStripMenuItem";
            this.添加APP账号信息ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.添加APP账号信息ToolStripMenuItem.Text = "添加APP账号信息";
            // 
            // 添加APP账号信息ToolStripMenuItem1
            // 
            this.添加APP账号信息ToolStripMenuItem1.Name = "添加APP账号信息ToolStripMenuItem1";
            this.添加APP账号信息ToolStripMenuItem1.Size = new System.Drawing.Size(208, 22);
            this.添加APP账号信息ToolStripMenuItem1.Text = "添加APP账号信息";
            // 
            // notifyIcon2
            // 
            this.notifyIcon2.Text = "notifyIcon2";
            this.notifyIcon2.Visible = true;
            this.notifyIcon2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon2_MouseDoubleClick);
            // 
            // maxPic
            // 
            this.maxPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxPic.BackColor = System.Drawing.Color.Transparent;
            this.maxPic.Image = global::NoPass.Properties.Resources.max_leave;
            this.maxPic.Location = new System.Drawing.Point(932, 0);
            this.maxPic.Name = "maxPic";
            this.maxPic.Size = new System.Drawing.Size(30, 30);
            this.maxPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.maxPic.TabIndex = 16;
            this.maxPic.TabStop = false;
            this.maxPic.Click += new System.EventHandler(this.maxPic_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.flowLayoutPanel1.Controls.Add(this.lockForm);
            this.flowLayoutPanel1.Controls.Add(this.add);
            this.flowLayoutPanel1.Controls.Add(this.setting);
            this.flowLayoutPanel1.Controls.Add(this.pictureBox3);
            this.flowLayoutPanel1.Controls.Add(this.searchPanel);
            this.flowLayoutPanel1.Controls.Add(this.pictureBox5);
            this.flowLayoutPanel1.Controls.Add(this.connectState);
            this.flowLayoutPanel1.Controls.Add(this.battery_percent);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(2, 30);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(996, 46);
            this.flowLayoutPanel1.TabIndex = 50;
            // 
            // lockForm
            // 
            this.lockForm.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lockForm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.lockForm.Location = new System.Drawing.Point(0, 0);
            this.lockForm.Margin = new System.Windows.Forms.Padding(0);
            this.lockForm.Name = "lockForm";
            this.lockForm.Size = new System.Drawing.Size(205, 46);
            this.lockForm.TabIndex = 0;
            this.lockForm.Text = "锁定     ";
            this.lockForm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lockForm.Click += new System.EventHandler(this.lockForm_Click);
            // 
            // add
            // 
            this.add.ContextMenuStrip = this.contextMenuStrip4;
            this.add.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.add.ForeColor = System.Drawing.Color.White;
            this.add.Location = new System.Drawing.Point(205, 0);
            this.add.Margin = new System.Windows.Forms.Padding(0);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(120, 46);
            this.add.TabIndex = 1;
            this.add.Text = "   添加";
            this.add.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // setting
            // 
            this.setting.ContextMenuStrip = this.contextMenuStrip7;
            this.setting.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.setting.ForeColor = System.Drawing.Color.White;
            this.setting.Location = new System.Drawing.Point(328, 0);
            this.setting.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.setting.Name = "setting";
            this.setting.Size = new System.Drawing.Size(120, 46);
            this.setting.TabIndex = 2;
            this.setting.Text = "   设置";
            this.setting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.setting.Click += new System.EventHandler(this.setting_Click);
            // 
            // contextMenuStrip7
            // 
            this.contextMenuStrip7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modifyDeviceName,
            this.toolStripSeparator1,
            this.synData,
            this.toolStripSeparator3,
            this.dadaRecover,
            this.toolStripSeparator4,
            this.synDnumAndFPInfo,
            this.toolStripSeparator5,
            this.fpManage,
            this.toolStripSeparator6,
            this.deviceUpdate,
            this.toolStripSeparator8,
            this.resetDevice,
            this.toolStripSeparator9,
            this.deviceName,
            this.about});
            this.contextMenuStrip7.Name = "contextMenuStrip7";
            this.contextMenuStrip7.Size = new System.Drawing.Size(197, 244);
            // 
            // modifyDeviceName
            // 
            this.modifyDeviceName.Name = "modifyDeviceName";
            this.modifyDeviceName.Size = new System.Drawing.Size(196, 22);
            this.modifyDeviceName.Text = "修改设备名称";
            this.modifyDeviceName.Click += new System.EventHandler(this.modifyDeviceName_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
            // 
            // synData
            // 
            this.synData.Name = "synData";
            this.synData.Size = new System.Drawing.Size(196, 22);
            this.synData.Text = "同步数据到本地";
            this.synData.Click += new System.EventHandler(this.Synchrony_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(193, 6);
            // 
            // dadaRecover
            // 
            this.dadaRecover.Name = "dadaRecover";
            this.dadaRecover.Size = new System.Drawing.Size(196, 22);
            this.dadaRecover.Text = "恢复数据到新设备";
            this.dadaRecover.Click += new System.EventHandler(this.Recovery_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(193, 6);
            // 
            // synDnumAndFPInfo
            // 
            this.synDnumAndFPInfo.Name = "synDnumAndFPInfo";
            this.synDnumAndFPInfo.Size = new System.Drawing.Size(196, 22);
            this.synDnumAndFPInfo.Text = "同步设备名和指纹信息";
            this.synDnumAndFPInfo.Click += new System.EventHandler(this.synDnumAndFPInfo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(193, 6);
            // 
            // fpManage
            // 
            this.fpManage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addfp});
            this.fpManage.Name = "fpManage";
            this.fpManage.Size = new System.Drawing.Size(196, 22);
            this.fpManage.Text = "指纹管理";
            // 
            // addfp
            // 
            this.addfp.Name = "addfp";
            this.addfp.Size = new System.Drawing.Size(124, 22);
            this.addfp.Text = "添加指纹";
            this.addfp.Click += new System.EventHandler(this.addfp_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(193, 6);
            // 
            // deviceUpdate
            // 
            this.deviceUpdate.Name = "deviceUpdate";
            this.deviceUpdate.Size = new System.Drawing.Size(196, 22);
            this.deviceUpdate.Text = "固件升级";
            this.deviceUpdate.Click += new System.EventHandler(this.deviceUpdate_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(193, 6);
            // 
            // resetDevice
            // 
            this.resetDevice.Name = "resetDevice";
            this.resetDevice.Size = new System.Drawing.Size(196, 22);
            this.resetDevice.Text = "恢复出厂设置";
            this.resetDevice.Click += new System.EventHandler(this.Reset_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(193, 6);
            // 
            // deviceName
            // 
            this.deviceName.Name = "deviceName";
            this.deviceName.Size = new System.Drawing.Size(196, 22);
            this.deviceName.Text = "设备名";
            // 
            // about
            // 
            this.about.Name = "about";
            this.about.Size = new System.Drawing.Size(196, 22);
            this.about.Text = "关于";
            this.about.Click += new System.EventHandler(this.about_Click_1);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::NoPass.Properties.Resources.blue_line;
            this.pictureBox3.Location = new System.Drawing.Point(448, 3);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(2, 46);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 9;
            this.pictureBox3.TabStop = false;
            // 
            // searchPanel
            // 
            this.searchPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(63)))), ((int)(((byte)(113)))));
            this.searchPanel.Controls.Add(this.searchPic);
            this.searchPanel.Controls.Add(this.searchContent);
            this.searchPanel.Controls.Add(this.pictureBox2);
            this.searchPanel.Location = new System.Drawing.Point(464, 13);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(11, 13, 3, 3);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(365, 21);
            this.searchPanel.TabIndex = 8;
            // 
            // searchPic
            // 
            this.searchPic.Image = global::NoPass.Properties.Resources.search_pic;
            this.searchPic.Location = new System.Drawing.Point(2, 0);
            this.searchPic.Margin = new System.Windows.Forms.Padding(2, 12, 3, 0);
            this.searchPic.Name = "searchPic";
            this.searchPic.Size = new System.Drawing.Size(22, 23);
            this.searchPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.searchPic.TabIndex = 3;
            this.searchPic.TabStop = false;
            // 
            // searchContent
            // 
            this.searchContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(63)))), ((int)(((byte)(113)))));
            this.searchContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.searchContent.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.searchContent.ForeColor = System.Drawing.Color.White;
            this.searchContent.Location = new System.Drawing.Point(27, 4);
            this.searchContent.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.searchContent.Name = "searchContent";
            this.searchContent.Size = new System.Drawing.Size(315, 16);
            this.searchContent.TabIndex = 4;
            this.searchContent.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = global::NoPass.Properties.Resources.delete_pic;
            this.pictureBox2.Location = new System.Drawing.Point(347, 4);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(3, 12, 3, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(13, 14);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::NoPass.Properties.Resources.blue_line;
            this.pictureBox5.Location = new System.Drawing.Point(845, 3);
            this.pictureBox5.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(2, 46);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox5.TabIndex = 10;
            this.pictureBox5.TabStop = false;
            // 
            // connectState
            // 
            this.connectState.Image = global::NoPass.Properties.Resources.connect;
            this.connectState.Location = new System.Drawing.Point(873, 10);
            this.connectState.Margin = new System.Windows.Forms.Padding(23, 10, 3, 0);
            this.connectState.Name = "connectState";
            this.connectState.Size = new System.Drawing.Size(25, 25);
            this.connectState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.connectState.TabIndex = 6;
            this.connectState.TabStop = false;
            // 
            // battery_percent
            // 
            this.battery_percent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            this.battery_percent.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.battery_percent.ForeColor = System.Drawing.Color.White;
            this.battery_percent.Image = global::NoPass.Properties.Resources.battery_0_10;
            this.battery_percent.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.battery_percent.Location = new System.Drawing.Point(906, 0);
            this.battery_percent.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.battery_percent.Name = "battery_percent";
            this.battery_percent.Size = new System.Drawing.Size(68, 46);
            this.battery_percent.TabIndex = 7;
            this.battery_percent.Text = "10%";
            this.battery_percent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // smallFolderPic
            // 
            this.smallFolderPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallFolderPic.ImageStream")));
            this.smallFolderPic.TransparentColor = System.Drawing.Color.Transparent;
            this.smallFolderPic.Images.SetKeyName(0, "文件夹-25pt-01.png");
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // MainFunction
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1000, 655);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.maxPic);
            this.Controls.Add(this.minPic);
            this.Controls.Add(this.closePic);
            this.Controls.Add(this.dataShow);
            this.Controls.Add(this.sidebar);
            this.Controls.Add(this.addFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 655);
            this.Name = "MainFunction";
            this.ShowInTaskbar = false;
            this.Text = "NoPass";
            this.Load += new System.EventHandler(this.MainFunction_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BatteryPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBleState)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePic)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.Menu.ResumeLayout(false);
            this.contextMenuStrip4.ResumeLayout(false);
            this.contextMenuStrip6.ResumeLayout(false);
            this.sidebar.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.addFile)).EndInit();
            this.folderContainer.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.folderContainerTitle.ResumeLayout(false);
            this.folderContainerTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.safeBoxLine2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bigPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.safeBoxLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.details)).EndInit();
            this.lockSoftware.ResumeLayout(false);
            this.lockSoftware.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FPPic)).EndInit();
            this.dataShow.ResumeLayout(false);
            this.showPanel.ResumeLayout(false);
            this.showPanel.PerformLayout();
            this.infoFrame.ResumeLayout(false);
            this.infoFrame.PerformLayout();
            this.passwordFrame.ResumeLayout(false);
            this.passwordFrame.PerformLayout();
            this.uNameFrame.ResumeLayout(false);
            this.uNameFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.p4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.p3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.p2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.p1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoPlain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyUsername)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showAccountPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plainText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.favoritesSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.verifyAgainSwitch)).EndInit();
            this.contextMenuStrip5.ResumeLayout(false);
            this.deleteEncFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maxPic)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.contextMenuStrip7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.searchPanel.ResumeLayout(false);
            this.searchPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolStripMenuItem Run;
        public System.Windows.Forms.ToolStripSeparator Line1;
        public System.Windows.Forms.ToolStripMenuItem Edit1;
        public System.Windows.Forms.ToolStripSeparator Line2;
        public System.Windows.Forms.ToolStripSeparator Line3;
        public System.Windows.Forms.ToolStripMenuItem CopyUsername1;
        public System.Windows.Forms.ToolStripSeparator Line4;
        public System.Windows.Forms.ToolStripMenuItem CopyPassword1;
        public System.Windows.Forms.ToolStripSeparator Line5;
        public System.Windows.Forms.ToolStripMenuItem WatchPassword;
        public System.Windows.Forms.ToolStripSeparator Line6;
        public System.Windows.Forms.ToolStripMenuItem CopyAccount1;
        public System.Windows.Forms.ToolStripSeparator Line8;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        public System.Windows.Forms.ToolStripSeparator Line7;
        public System.Windows.Forms.ToolStripMenuItem Delete1;
        public System.Windows.Forms.PictureBox BatteryPercent;
        public System.Windows.Forms.PictureBox mBleState;
        public System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.ImageList MyPicImageList;
        public System.Windows.Forms.NotifyIcon notifyIcon1;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public System.Windows.Forms.PictureBox minPic;
        public System.Windows.Forms.PictureBox closePic;
        public System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        public System.Windows.Forms.ToolStripMenuItem FileRecover;
        public System.Windows.Forms.ToolStripMenuItem FileDelete;
        public System.Windows.Forms.Timer timer3;
        public System.Windows.Forms.ToolStripMenuItem CopyURL1;
        public System.Windows.Forms.ToolStripMenuItem addToFav;
        public System.Windows.Forms.ToolStripMenuItem cancelFav;
        public System.Windows.Forms.OpenFileDialog openFileDialog1;
        public System.Windows.Forms.ImageList MyVideoImageList;
        public System.Windows.Forms.ImageList MyDocImageList;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        public System.Windows.Forms.ToolStripMenuItem addFromModule1;
        public System.Windows.Forms.ToolStripMenuItem addFromCustom1;
        public System.Windows.Forms.ToolStripMenuItem addAPP1;
        public System.Windows.Forms.ToolStripMenuItem addImportant1;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        public System.Windows.Forms.ToolStripMenuItem addVideo1;
        public System.Windows.Forms.ToolStripMenuItem addPic1;
        public System.Windows.Forms.ToolStripMenuItem addDoc1;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip6;
        public System.Windows.Forms.ToolStripMenuItem addFromModule;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        public System.Windows.Forms.ToolStripMenuItem addFromCustom;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        public System.Windows.Forms.ToolStripMenuItem addAPP;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        public System.Windows.Forms.ToolStripMenuItem addImportant;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        public System.Windows.Forms.ToolStripMenuItem addVideo;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        public System.Windows.Forms.ToolStripMenuItem addPic;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        public System.Windows.Forms.ToolStripMenuItem addDoc;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        public System.Windows.Forms.FlowLayoutPanel sidebar;
        public NoPass.CustomView.customLable Favorites;
        public System.Windows.Forms.Panel panel3;
        public NoPass.CustomView.customLable appInform;
        public NoPass.CustomView.customLable siteInfo;
        public NoPass.CustomView.customLable accountPassword;
        public NoPass.CustomView.customLable importantLable;
        public System.Windows.Forms.Panel panel4;
        public NoPass.CustomView.customLable doc;
        public NoPass.CustomView.customLable video;
        public NoPass.CustomView.customLable pic;
        public NoPass.CustomView.customLable fileSafeBox;
        public System.Windows.Forms.PictureBox addFile;
        public System.Windows.Forms.FlowLayoutPanel folderContainer;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        public System.Windows.Forms.ToolStripMenuItem addMenu;
        public System.Windows.Forms.ToolStripMenuItem paste;
        public System.Windows.Forms.ToolStripMenuItem deleteFile;
        public System.Windows.Forms.Panel folderContainerTitle;
        public System.Windows.Forms.PictureBox safeBoxLine2;
        public System.Windows.Forms.PictureBox bigPic;
        public System.Windows.Forms.PictureBox safeBoxLine1;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        public System.Windows.Forms.PictureBox details;
        public System.Windows.Forms.ColumnHeader columnHeader4;
        public System.Windows.Forms.Panel lockSoftware;
        public NoPass.lab ulockTips;
        public System.Windows.Forms.Label FPTips;
        public System.Windows.Forms.PictureBox FPPic;
        public System.Windows.Forms.Label placeFP;
        public System.Windows.Forms.FlowLayoutPanel dataShow;
        public NoPass.CustomView.ListViewEx infoList;
        public System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.ColumnHeader columnHeader2;
        public System.Windows.Forms.ColumnHeader columnHeader3;
        public NoPass.CustomView.MyPanel showPanel;
        public System.Windows.Forms.GroupBox infoFrame;
        public System.Windows.Forms.TextBox showInfo;
        public System.Windows.Forms.GroupBox passwordFrame;
        public System.Windows.Forms.TextBox showPassword;
        public System.Windows.Forms.GroupBox uNameFrame;
        public System.Windows.Forms.TextBox showUsername;
        public System.Windows.Forms.PictureBox p4;
        public System.Windows.Forms.PictureBox p3;
        public System.Windows.Forms.PictureBox p2;
        public System.Windows.Forms.PictureBox p1;
        public System.Windows.Forms.PictureBox infoPlain;
        public System.Windows.Forms.PictureBox copyInfo;
        public System.Windows.Forms.PictureBox pictureBox4;
        public System.Windows.Forms.PictureBox copyUsername;
        public System.Windows.Forms.PictureBox copyUrl;
        public System.Windows.Forms.LinkLabel showUrl;
        public System.Windows.Forms.Label urlLable;
        public System.Windows.Forms.Label passwordLable;
        public System.Windows.Forms.PictureBox showAccountPic;
        public System.Windows.Forms.PictureBox plainText;
        public System.Windows.Forms.PictureBox copyPassword;
        public System.Windows.Forms.Label infoLable;
        public System.Windows.Forms.Label usernameLable;
        public System.Windows.Forms.PictureBox delete;
        public System.Windows.Forms.PictureBox edit;
        public System.Windows.Forms.PictureBox favoritesSwitch;
        public System.Windows.Forms.PictureBox verifyAgainSwitch;
        public System.Windows.Forms.Label verifyAgain;
        public System.Windows.Forms.Label showAccount;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.ImageList securityImg;
        public System.Windows.Forms.ImageList appClassifyImg;
        public System.Windows.Forms.ImageList webImg;
        public System.Windows.Forms.ImageList fileImg;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip5;
        public System.Windows.Forms.ToolStripMenuItem reName;
        public System.Windows.Forms.ToolStripMenuItem cutFolder;
        public System.Windows.Forms.ToolStripMenuItem deleteFolder;
        public System.Windows.Forms.ContextMenuStrip deleteEncFile;
        public System.Windows.Forms.ToolStripMenuItem cut;
        public System.Windows.Forms.ToolStripMenuItem recoverFile;
        public System.Windows.Forms.ToolStripMenuItem fileDelet;
        public System.Windows.Forms.ImageList appImg;
        public System.Windows.Forms.ImageList imgAll;
        public System.Windows.Forms.ImageList webClassifyImg;
        public System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.ImageList bigFolderPic;
        public System.Windows.Forms.ImageList bigFolderImg;
        public System.Windows.Forms.NotifyIcon notifyIcon2;
        public System.Windows.Forms.PictureBox maxPic;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        public System.Windows.Forms.Label lockForm;
        public System.Windows.Forms.Label add;
        public System.Windows.Forms.Label setting;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip7;
        public System.Windows.Forms.ToolStripMenuItem modifyDeviceName;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem synData;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public System.Windows.Forms.ToolStripMenuItem dadaRecover;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        public System.Windows.Forms.ToolStripMenuItem synDnumAndFPInfo;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        public System.Windows.Forms.ToolStripMenuItem fpManage;
        public System.Windows.Forms.ToolStripMenuItem addfp;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        public System.Windows.Forms.ToolStripMenuItem deviceUpdate;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        public System.Windows.Forms.ToolStripMenuItem resetDevice;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        public System.Windows.Forms.ToolStripMenuItem deviceName;
        public System.Windows.Forms.ToolStripMenuItem about;
        public System.Windows.Forms.PictureBox pictureBox3;
        public System.Windows.Forms.Panel searchPanel;
        public System.Windows.Forms.PictureBox searchPic;
        public System.Windows.Forms.TextBox searchContent;
        public System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.PictureBox pictureBox5;
        public System.Windows.Forms.PictureBox connectState;
        public System.Windows.Forms.Label battery_percent;
        public System.Windows.Forms.ImageList smallFolderPic;
        public System.Windows.Forms.Timer timer2;
        public System.Windows.Forms.ToolStripMenuItem 显示ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 添加APP账号信息ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 添加APP账号信息ToolStripMenuItem1;
    }
}
