/*
 * Modal singleton dialog that lists stored site records with their URL, user name, password and a
 * matching favicon, and passes all of them, or the selected ones, to TransController.WritePass one
 * at a time. AddItems copies the records into AllInfo, fills the list and shows the dialog. A save
 * click starts a background thread that, for each record, builds a packet, calls WritePass, copies
 * the record into MainFunction fields and blocks on autoEvent. When the loop ends, the thread
 * resets saveRunning and posts closeWindowDelegate, which clears the singleton and closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NoPass.Controller;
using NoPass.CustomView;
using NoPass.Utils;
using NoPass.Factory;
using System.IO;
using NoPass.Properties;

namespace NoPass.Forms
{
    public partial class WebInfoStored : Form{
        
        /// <summary>
        /// Cleared by CloseWindowDelegateMethod, so the next Instance call builds a new dialog with
        /// a fresh favicon list.
        /// </summary>
        private static WebInfoStored instance;

        public delegate void CloseWindowDelegate();

        public CloseWindowDelegate closeWindowDelegate;

        private WebInfoStored()
        {
            InitializeComponent();
            WebInfoList.Columns.Add("WebInfo", WebInfoList.Width, HorizontalAlignment.Center);
            this.WebInfoList.SmallImageList = this.imageList1;
            // A relative path, so favicons are looked up under the process's current directory; if
            // the folder is missing, only the designer's default icon at index 0 is available.
            DirectoryInfo di = new DirectoryInfo("WebFavicon");
          
            if (di.Exists)
            {
                foreach (FileInfo fiTemp in di.GetFiles())
                {
                    // filename[k] lines up with image k+1 because the designer already put the
                    // default icon at index 0, and AddItems relies on that offset.
                    filename.Add(fiTemp.Name.Substring(0, fiTemp.Name.Length - fiTemp.Extension.Length));//将文件名做存储
                    this.imageList1.Images.Add(Util.ReadImageFile("WebFavicon/" + fiTemp.Name));
                }
                foreach (string key in this.imageList1.Images.Keys)
                {
                    Logger.WriteLine(key);
                }
            }


            closeWindowDelegate = new CloseWindowDelegate(CloseWindowDelegateMethod);

            Tip.Text = Resources.WebTip;
            SaveAll.Text = Resources.SaveAll;
            SaveToolStripMenuItem.Text = Resources.SaveData;

            ///添加鼠标事件
            this.close.MouseMove += new MouseEventHandler(close_MouseMove);
            this.close.MouseLeave += new EventHandler(close_MouseLeave);
        }

        public static WebInfoStored Instance()
        {
            if (instance == null)
            {
                instance = new WebInfoStored();
            }

            return instance;
        }

        private List<string> filename=new List<string>();
        private AppWebInfo webinfo = new AppWebInfo();

        private int storedcount;//保存记录个数
        /// <summary>
        /// storedinfo must hold at least storedcount entries. Rows are added in AllInfo order, so a
        /// row's Index is also its AllInfo index, which SaveSelectData depends on. ShowDialog
        /// blocks the caller until the dialog closes.
        /// </summary>
        public void AddItems(Struct.WebInfo[] storedinfo,int storedcount)
        {
            this.storedcount = storedcount;

            this.AllInfo = new Struct.WebInfo[storedcount];
            for (int i = 0; i < storedcount; i++)
            {
                this.AllInfo[i] = new Struct.WebInfo();
                this.AllInfo[i] = storedinfo[i];
            }
            

            ListViewItem item;
            this.WebInfoList.Items.Clear();
            
            bool isHava = false;
            int flag = 0;//用作下面的方式缓存
            for (int i = 0; i < storedcount; i++)
            {
                item = new ListViewItem();

                item.Text = @"URL:" + storedinfo[i].url + "\n" + @"用户名:" + storedinfo[i].username +
                "   " + @"密码:" + storedinfo[i].password;
                ///如果保存图片,则不进行默认显示

                flag = 0;
                // The first file name contained in the URL wins: for a URL containing "site" and
                // filename ["logo", "site"], the loop stops at flag 1 and the row gets image 2.
                // With no match, the loop ends with isHava false and default icon 0 is used.
                for (; flag < filename.Count; flag++)
                {

                    if (storedinfo[i].url.Contains(filename[flag]))
                    {

                        isHava = true;
                        break;
                    }
                    else
                    {
                        isHava = false;
                    }
                }

                if (isHava)
                {
                    item.ImageIndex = flag+1; 
                }
                else
                {
                    item.ImageIndex = 0;
                }
                this.WebInfoList.Items.Add(item);
            }
            this.ShowDialog(MainFunction.Instance());
        }


        private List<int> isSelectIndex = new List<int>();//保存选中项的index

        public bool isSending = false;//是否写数据
        public AutoResetEvent autoEvent;
        /// <summary>
        /// Volatile because it is set on the UI thread and cleared on the save thread; while a save
        /// runs, a second click does nothing.
        /// </summary>
        private volatile bool saveRunning = false;

        public void CloseWindowDelegateMethod()
        {
            instance=null;
            this.Close();
        }
        /// <summary>
        /// 一键保存
        /// </summary>
        public void WriteData()//写入数据
        {

            // Counts processed records and, being a byte, wraps back to 0 after 255.
            index = 0;
            MainFunction.Instance().AppWebFlag = 2;

            foreach (Struct.WebInfo info in AllInfo)
            {
                index++;
                // A new event for each record. WaitOne below blocks this worker until the event is
                // set, and nothing in this class sets it, so records go out strictly one after
                // another.
                autoEvent = new AutoResetEvent(false);
                string[] data = info.url.Split(new String[] { "//", ".com" }, StringSplitOptions.RemoveEmptyEntries);
                String str = TransPacketFactory.Instance().makeUrl(Util.MakeFlag((byte)0, (byte)0, (byte)0), (byte)0, "web_default", data[1], "其他", info.url, info.username, "", 3);
                TransController.Instance().WritePass(data[1], str, info.username, info.password);//写入的时候一个个来写;

                MainFunction.Instance().webTitle = data[1];
                MainFunction.Instance().webUserName = info.username;
                MainFunction.Instance().webUrl = info.url;
                MainFunction.Instance().webPassword = info.password;
                //添加一个阻塞过程,获取一个再进行另一个
                autoEvent.WaitOne();
            }
            saveRunning = false;
            // The close is posted to the UI thread rather than run on this worker.
            this.BeginInvoke(closeWindowDelegate);
        }

        public byte index;

        private void SaveAll_Click(object sender, EventArgs e)
        {
            if (saveRunning)
            {
                return;
            }
            saveRunning = true;

            Thread a = new Thread(new ThreadStart(WriteData));
            a.IsBackground = true;
            a.Start();
        }

        public void SaveSelectData()//写入数据
        {

            MainFunction.Instance().AppWebFlag = 2;

            foreach (int index in isSelectIndex)
            {
                autoEvent = new AutoResetEvent(false);
                string[] data = AllInfo[index].url.Split(new String[] { "//", ".com" }, StringSplitOptions.RemoveEmptyEntries);
                String str = TransPacketFactory.Instance().makeUrl(Util.MakeFlag((byte)0, (byte)0, (byte)0), (byte)0, "web_default", data[1], "其他", AllInfo[index].url, AllInfo[index].username, "", 3);
                TransController.Instance().WritePass(data[1], str, AllInfo[index].username, AllInfo[index].password);//写入的时候一个个来写;

                MainFunction.Instance().webTitle = data[1];
                MainFunction.Instance().webUserName = AllInfo[index].username;
                MainFunction.Instance().webUrl = AllInfo[index].url;
                MainFunction.Instance().webPassword = AllInfo[index].password;
                //添加一个阻塞过程,获取一个再进行另一个
                autoEvent.WaitOne();
            }
            saveRunning = false;
            this.BeginInvoke(closeWindowDelegate);
        }
        /// <summary>
        /// 选中保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveRunning)
            {
                return;
            }
            saveRunning = true;
            // Selected rows are collected on the UI thread before the worker starts, so the worker
            // only reads indexes and never the ListView.
            foreach (ListViewItem item in WebInfoList.Items)
            {
                if (item.Selected)
                {
                    isSelectIndex.Add(item.Index);//添加选中index
                }
            }
            Thread a = new Thread(new ThreadStart(SaveSelectData));
            a.IsBackground = true;
            a.Start();
        }



        private Struct.WebInfo[] AllInfo;



        private void close_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().glassBack.CloseWaitingPanel();

            if (MainFunction.Instance().searchItem.Count != 0)
            {
                MainFunction.Instance().selectListIndex = MainFunction.Instance().selectSearchIndex;
            }


            this.Close();
        }

        private void WebInfoStored_Load(object sender, EventArgs e)
        {

        }

        private void close_MouseMove(object sender, MouseEventArgs e)
        {
             this.close.BackColor = FormConstUtil.closeMouseMoveColor;
             this.close.Image = Resources.close_move_small;


        }

        private void close_MouseLeave(object sender, EventArgs e)
        {
            this.close.BackColor= Color.Transparent;
            this.close.Image = Resources.close;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                //当用户按下标题栏时，使程序知道用户正在试图拖动窗体，从而解决拖动时的掉帧现象：  
                case (int)WM.WM_LBUTTONDOWN:
                    // The form has no border, so a left press on its own surface is reposted as a
                    // press on the caption, which lets the user drag the window by it.
                    ConstUtil.PostMessage(this.Handle, (uint)WM.WM_NCLBUTTONDOWN, (int)HTF.HTCAPTION, m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

    }
}
