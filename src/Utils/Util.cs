/*
 * Static helpers for a Windows Forms app that works with an external device and with Internet
 * Explorer. The helpers group Win32 and COM declarations, Internet Explorer automation, JSON-lines
 * record stores and byte and image utilities. The IE path runs through getWindowObject and
 * gethtmltxt for page HTML and titles, and through EnumWindows, documentFromDOM and BackFillData
 * to find the rendering window, obtain its IHTMLDocument2 and fill login inputs. documentFromDOM
 * and BackFillData share the static document field. Each record store keeps one JSON object per
 * line; deletions and edits read every line, filter or change records, then rewrite the file and
 * delete it when nothing remains. initShare must succeed before writeShare, because both work
 * through the static shared-memory fields.
 */
using System;
using System.IO; 
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NoPass.Forms;
using NoPass.Secret;
using NoPass.Controller;
using mshtml;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;


namespace NoPass.Utils
{
    //公共类
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    [ComVisibleAttribute(true)]
    public partial class Util
    {
        public Util(Form parent)
        {
        }
        public enum GatherState
        {
            HasGatherred = 0,
            NotGatherred = 1,
        };

        public enum TransState
        {
            SendingGroup = 0,
            WaitGroupRecvSuccessPack = 1,
            WaitRecvDataFromDev = 2,
            WaitGroupSendFinish = 3,
            Timeout = 4,
            Finish = 5,
        };
        /// <summary>
        /// Values 0 to 18 run in order; GetRandom is written in hex as 0x13, which is 19, so it
        /// still follows DumperTriadPass.
        /// </summary>
        public enum TransType
        {
            DeviceState = 0, //读取设备状态.红绿灯
            GatherState = 1, //设置设备进入捺印状态
            GatherFp = 2, //捺印
            AuthFp = 3, //认证
            WritePass = 4, //写密码
            WriteUn = 5, //写姓名
            ReadPass = 6, //读密码
            WatchPass = 7, //面对面
            DeletePass = 8, //删除
            ModifyPass = 9, //修改密码        
            DumpTriad = 10, //转储
            UpgradeDevSoft = 11, //升级
            ResetDevice = 12, //重置

            ModifyNickName = 13, //修改设备昵称
            SetFPModuleName=14, //设置指纹模块名称
            DeleteFP = 15, //删除FP            
            GetDeviceState = 16, //读取设备状态的分组
            GetGatherState = 17, //读取捺印状态的分组
            DumperTriadPass = 18, //转储的分组
            GetRandom = 0x13, //随机数分组
        };

        // Tags of the packets that the transactions' switches test.
        public enum PackageType : byte
        {
            ACKCODE_VERIFY = 0x05,
            DATAEND = 0x0B,
            DATATRANSFEREND = 0xFE,
            DATATRANSFERSTOP = 0xF5,
            DATAREQUEST = 0xF1,
            TRANSCATION_SUCCESS = 0xF0
        };

        /// <summary>
        /// Several tags here share values with PackageType: 0x0B is also DATAEND, 0xF0 is also
        /// TRANSCATION_SUCCESS, and 0xF1 is also DATAREQUEST, so a received byte matches either
        /// name.
        /// </summary>
        public enum PackType : byte
        {
            PackSendFinish0 = 0x0B,
            PackSendFinish1 = 0xF0,
            PackRecvFinish0 = 0xF1,
            PackSendFinish2 = 0xFB,
            PackSetUpgradeFile = 0x85
        };

        public const byte TAG_MODIFYPASS_SUCCESS = 0x06;
        /// <summary>
        /// 0xF0 is the same value as PackageType.TRANSCATION_SUCCESS and PackType.PackSendFinish1,
        /// so a test against any of the three accepts the same byte.
        /// </summary>
        public const byte TAG_TRANSFERRED_GROUP = 0xF0;
        public const byte TAG_GOT_MODIFY_FINISHED = 0x15;

        /// <summary>
        /// Written by documentFromDOM through ObjectFromLresult and read by BackFillData, which
        /// resets it to null when it finishes so that the next fill fetches a fresh document.
        /// </summary>
        public static IHTMLDocument2 document;
        private static string title;
        private static HtmlDocument htmlDoc;
        /// <summary>
        /// Requires cbSize to be set to the struct's size before the call; GetLastInputTime does
        /// this.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, uint hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(int hWnd, int msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        static extern void SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// dwTime is a tick count in milliseconds from the same clock as Environment.TickCount, so
        /// subtracting it from the current tick count gives the idle time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public int cbSize;

            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwTime;
        }

        /// <summary>
        /// Writes ANSI bytes into retVal, stopping at size-1 characters and ending them with a NUL,
        /// and writes defVal when the key is absent.
        /// </summary>
        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section, string key, string defVal, byte[] retVal, int size, string filePath);

        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }


        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        static extern int GetWindowRect(IntPtr hwnd, out Rect lpRect);


        /// <summary>
        /// CS_DropSHADOW is the window-class drop-shadow style bit; GCL_STYLE is the index that
        /// makes GetClassLong and SetClassLong read or write the class style.
        /// </summary>
        public const int CS_DropSHADOW = 0x20000; //去掉标题栏阴影
        public const int GCL_STYLE = (-26);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassLong(IntPtr hwnd, int nIndex);

        public const int SW_HIDE = 0; //隐藏窗口（激活并显示其它窗口）
        public const int SW_RESTORE = 9;

        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };
        public enum SHGFI : int
        {
            SHGFI_ICON = 0x000000100,     // get icon
            SHGFI_LARGEICON = 0x000000000,     // get large icon                                                                                                                         
            SHGFI_USEFILEATTRIBUTES = 0x000000010,     // use passed dwFileAttribute  
        };
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11,
        };
        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath,
        uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        public const int SPI_GETDESKWALLPAPER = 0x0073;
        public const int SPI_SETDROPSHADOW = 0x1025;
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int SystemParametersInfo(int uAction, int uParam, StringBuilder lpvParam, int fuWinIni);

        [DllImport("user32.dll")]
        public static extern bool LockWorkStation();
        /* 以指定方式显示窗口 */
        [DllImport("user32.dll")]
        public static extern int ShowWindow(int hwnd, int nCmdShow);
        /* 查找窗口 */
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);


        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// hFile is an int so that INVALID_HANDLE_VALUE (-1) can be passed, which makes the mapping
        /// backed by the paging file instead of a disk file.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateFileMapping(int hFile, IntPtr lpAttributes, uint
            flProtect, uint dwMaxSizeHi, uint dwMaxSizeLow, string lpName);
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr OpenFileMapping(int dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)]
            bool bInheritHandle, string lpName);
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMapping, uint dwDesiredAccess,
            uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool UnmapViewOfFile(IntPtr pvBaseAddress);
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);
        [DllImport("kernel32", EntryPoint = "GetLastError")]
        public static extern int GetLastError();
        /// <summary>
        /// CreateFileMapping still returns a handle when the named mapping already exists, and sets
        /// this code as the last error; initShare tests for it.
        /// </summary>
        const int ERROR_ALREADY_EXISTS = 183;
        [Flags]
        public enum FileMapAccess : uint
        {
            FileMapCopy = 0x0001,
            FileMapWrite = 0x0002,
            FileMapRead = 0x0004,
            FileMapAllAccess = 0x001f,
            fileMapExecute = 0x0020
        }
        private const int FILE_MAP_COPY = 0x0001;
        private const int FILE_MAP_WRITE = 0x0002;
        private const int FILE_MAP_READ = 0x0004;
        private const int FILE_MAP_ALL_ACCESS = 0x0004 | 0x0002;

        private const int PAGE_READONLY = 0x02;
        private const int PAGE_READWRITE = 0x04;
        private const int PAGE_WRITECOPY = 0x08;
        private const int PAGE_EXECUTE = 0x10;
        private const int PAGE_EXECUTE_READ = 0x20;
        private const int PAGE_EXECUTE_READWRITE = 0x40;
        private const int SEC_COMMIT = 0x8000000;
        private const int SEC_IMAGE = 0x1000000;
        private const int SEC_NOCACHE = 0x10000000;
        private const int SEC_RESERVE = 0x4000000;
        private const int INVALID_HANDLE_VALUE = -1;

        /// <summary>
        /// Shared state of the mapping: the handle and view pointer set by initShare, m_bInit
        /// telling writeShare a view is mapped, and m_MemSize giving the upper bound writeShare
        /// checks.
        /// </summary>
        static IntPtr m_hSharedMemoryFile = IntPtr.Zero;
        static IntPtr m_pwData = IntPtr.Zero;
        static bool m_bAlreadyExist = false;
        static bool m_bInit = false;
        static long m_MemSize = 0;

        public const int SMTO_ABORTIFHUNG = 0x0002;
        private const int WM_MOUSEMOVE = 0x0200;

        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(
        int uAction, int uParam,
        bool lpvParam, int fuWinIni);
        [DllImport("user32.dll", EntryPoint = "GetClassNameA")]
        public extern static int GetClassName(IntPtr hwnd, StringBuilder lpClassName, int nMaxCount);
        [DllImport("user32.dll")]
        public extern static int EnumChildWindows
        (IntPtr hWndParent, EnumProc lpEnumFunc, ref IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA")]
        public static extern int RegisterWindowMessage(string lpString);

        /// <summary>
        /// With SMTO_ABORTIFHUNG the call returns without waiting the full timeout if the target
        /// thread is hung; lpdwResult receives the window procedure's result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageTimeoutA")]
        public extern static int SendMessageTimeout(
            IntPtr hwnd,          // handle to window whose window procedure will receive the message
            int msg,         // message identifier
            int wParam,      // first message parameter
            int lParam,      // second message parameter
            int fuFlags,     // how to send the message
            int uTimeout,    // time-out duration
            out int lpdwResult   // receives message result
        );
        /// <summary>
        /// Turns an LRESULT obtained from a window message into an interface pointer of the type
        /// named by riid, written into ppvObject.
        /// </summary>
        [DllImport("OLEACC.dll")]
        public static extern int ObjectFromLresult(
            int lResult,      // object identifier
            ref Guid riid,         // reference identifier
            int wParam,       // no used
            ref IHTMLDocument2 ppvObject                // interface pointer
        );

        #region 取本地浏览器里缓存的站点信息(重要)
        [DllImport("GetStoredWebData.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetStoredWebData(IntPtr WebInfo, ref int StoredCount);
        #endregion

        #region "同时只能开启0个站点"

        /// <summary>
        /// A relative name, so it resolves against the process's current directory, as do the other
        /// bare data file names used below.
        /// </summary>
        public static string UrlDataPath = "URL.dat";
        #endregion


        #region 关闭网页，至多关闭一个网页
        /// <summary>
        /// 关闭网页，该账户的
        /// </summary>
        /// <param name="accoutname"></param>
        public static void CloseWebWindow(string accoutname)
        {
            // Closes the first IE window whose title begins with the account name. A title shorter
            // than the name is skipped.
            Process[] processes = Process.GetProcessesByName("iexplore");
            if (processes.Length > 0)
            {
                for (int i = 0; i < processes.Length; i++)
                {

                    if (processes[i].MainWindowTitle == "")                    
                        continue;
                    // The compare is case-sensitive. An empty account name matches the first
                    // process with a non-empty title, because a zero-length prefix always compares
                    // equal.
                    if(processes[i].MainWindowTitle.Length >= accoutname.Length && 0==string.Compare(accoutname, processes[i].MainWindowTitle.Substring(0, accoutname.Length)))
                    {
                        processes[i].CloseMainWindow();
                        break;
                    }                        
                }

            }


        }
        #endregion
        #region 一个站点只允许打开一个tab
        /// <summary>
        /// 通过遍历已开启浏览器网页url来判断是否只能打开一个tab
        /// </summary>
        /// <param name="url">网站标题</param>
        /// <returns>ture是可以打开一个，false代表不能打开</returns>
        public static bool WebTabOpenOnlyOne(string url)
        {
            // url must split on '/' into at least two non-empty parts, or indexing throws. The
            // result is false only when no open IE window's LocationURL contains the url, because
            // gethtmltxt then returns "0".
            string[] split4 = url.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            split4[0] = split4[0] + "//" + split4[1];
            String htmltxt = gethtmltxt(url);
            if (htmltxt == "0")
            {
                return false;
            }
            else
                return true;
        }
        // function to get IE window object
        private static SHDocVw.InternetExplorer getWindowObject(string ieWindowName)
        {

            // check to see window name specified
            if (ieWindowName == String.Empty || ieWindowName.Equals(""))
                return null;


            // window object to return
            SHDocVw.InternetExplorer ieObject = null;

            // creates instance of InternetExplorer
            SHDocVw.ShellWindows ieBrowsers = new SHDocVw.ShellWindows();

            // loop through tabbed windows
            foreach (SHDocVw.InternetExplorer browser in ieBrowsers)
            {
                // There is no break, so when several windows match, the last one enumerated is
                // returned.
                if (browser.LocationURL.Contains(ieWindowName))
                {
                    ieObject = browser;
                }
            }
            // return InternetExplorer object 
            return ieObject;

        }

        // function that returns HTML of a page using interwebs
        public static String gethtmltxt(String ieWindowName)
        {
            // pageHTMLSource returned
            string pageHTMLSource;
            // get window object
            SHDocVw.InternetExplorer ieObject = getWindowObject(ieWindowName);

            // break out function if ieWindowName held in ieObject = null
            if (ieObject != null)
            {
                // innerHTML of documentElement is the markup inside the html element, that is, the
                // head and body without the html tag itself.
                HTMLDocument document = (HTMLDocument)ieObject.Document;

                IHTMLElement body = ((DispHTMLDocument)document).documentElement;

                // get the pages html
                pageHTMLSource = body.innerHTML;

                return pageHTMLSource;
            }
                // The literal "0" is the not-found marker that WebTabOpenOnlyOne and GetWebTitle
                // test for.
                return "0";
            
        }
        #endregion

        public static void CleanCookie1()
        {
            try
            {
               
                // Deletes each file in the Cookies folder unless its lower-cased full path
                // contains "index.dat". The first exception ends the loop silently, leaving the
                // remaining files in place.
                string [] strFiles=Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
                foreach(string x in strFiles )
                {
                    //如果cookie为index.dat，则不能删除
                    if (x.ToLower().IndexOf("index.dat") == -1)
                    {
                        File.Delete(x);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        [DllImport("Shell32.dll")]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);
        //清除IE的Cookies
        public static bool CleanCookie()
        {
            try
            {
                // Starts rundll32 hidden with these arguments. ShellExecute reports failure
                // through its return value, which is not examined, so true means only that the
                // call didn't throw.
                ShellExecute(IntPtr.Zero, "open", "rundll32.exe", " InetCpl.cpl,ClearMyTracksByProcess 32", "", ShowCommands.SW_HIDE);
                return true;
            }
            catch
            {
                return false;
            }
        }

        //获取网页标题
        public static string GetWebTitle(string url)
        {
            string[] split4 = url.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            split4[0]=split4[0]+"//"+split4[1];
            String htmltxt = gethtmltxt(split4[0]);
            if (htmltxt == "0")
            {
                return "0";
            }

            String m_regular = @"<title>.+</title>|<TITLE>.+</TITLE>";
            // Matches only an all-lowercase or all-uppercase tag pair, and "." stops at line ends.
            // For "<title>Home</title>", splitting on ">" and "</" gives "<title", "Home" and
            // "title", so element 1 is "Home".
            String betTitle = Regex.Match(htmltxt, m_regular).ToString();
            betTitle = Regex.Replace(betTitle, "[\\\"]+", ""); //去掉字符串中的双引号           
            String[] split5 = betTitle.Split(new String[] { ">", "</" }, StringSplitOptions.RemoveEmptyEntries);

            return split5[1];
        }
        #region 检查读写器和设备存在链接状态
        /// <summary>
        /// 检查读写器和设备存在链接状态
        /// </summary>
        /// <returns>即存在链接返回true如果没有则返回false</returns>
        public static bool CheckDongleAndDeviceConnect(Form parent)
        {
            // The connection test comes first and is the only one that clears isConnect and shows
            // the warning; a failed adapter check returns false silently.
            if (!ComController.Instance().IsDevConnected())
            {
                isConnect = false;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("设备已断开连接，请靠近连接", 0, parent,2000);
                return false;
            }
            if (!ComController.Instance().IsComAdapted())
                return false;

            return true;
        }


        #endregion
        /// 按比例缩放图片文件。
        public static Bitmap ResizeImage(Bitmap bmp, int newW, int newH, int Mode)
        {
            try
            {
                // Stretches the whole source to exactly newW by newH, so the aspect ratio is kept
                // only if the caller passes matching sizes. Any exception, for example a zero size
                // rejected by the Bitmap constructor, yields null.
                Bitmap b = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(b);

                // 插值算法的质量
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                g.Dispose();

                return b;
            }
            catch
            {
                return null;
            }
        }
        public static Bitmap ReadImageFile(String path)
        {
            // The whole file is read into memory and closed before decoding. Copying into a new
            // Bitmap gives an image that doesn't depend on the MemoryStream that Image.FromStream
            // needs to stay open.
            FileStream fs = File.OpenRead(path);//OpenRead
            int filelength = 0;
            filelength = (int)fs.Length;//获得文件长度 
            byte[] image = new byte[filelength];//创建一个数组来存储图像数据 
            fs.Read(image, 0, filelength);//按字节流读取 
            fs.Close();
            System.Drawing.Image result = System.Drawing.Image.FromStream(new MemoryStream(image));
            Bitmap bit = new Bitmap(result);
            return bit;
        }



        /// <summary>
        /// Each GB2312 byte is written in lowercase base 16 without padding, so bytes 0x41 and 0x0A
        /// give "41a". The output can't be split back into bytes unambiguously.
        /// </summary>
        public static string StringToHexString(string s)
        {
            Encoding encoding = Encoding.GetEncoding("gb2312");
            byte[] b = encoding.GetBytes(s);
            string result = string.Empty;
            for (int i = 0; i < b.Length; i++)
            {
                result += Convert.ToString(b[i], 16);
            }
            return result;
        }

        /// <summary>
        /// Uppercase and unpadded, so bytes 0x0A and 0xFF give "AFF"; null gives an empty string.
        /// </summary>
        public static string byteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X");
                }
            }
            return returnStr;
        }

        /// <summary>
        /// 将要共享的数据转换为16进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] strToHexByte(string str)
        {
            // Returns the GB2312 encoding of str as is, with no hex step.
            byte[] chars = Encoding.GetEncoding("GB2312").GetBytes(str);
            return chars;

        }

        public static long GetLastInputTime()
        {
            // Returns the milliseconds since the last keyboard or mouse input, or 0 if the call
            // fails.
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
            lastInputInfo.cbSize = Marshal.SizeOf(lastInputInfo);
            if (!GetLastInputInfo(ref lastInputInfo))
                return 0;
            return Environment.TickCount - lastInputInfo.dwTime;
        }

        public static void WriteDataToShare(string indata)
        {
            // Sizes the mapping to the text's GB2312 byte count and writes those bytes from offset
            // 0. An empty string gives a length of 0, which initShare turns into 8 MB.
            initShare("NoPassShare", strToHexByte(indata).Length);
            writeShare(strToHexByte(indata), 0, strToHexByte(indata).Length);

        }
        /// <summary>
        /// Return codes: 0 means mapped, 1 an empty name, 2 CreateFileMapping failed, 3
        /// MapViewOfFile failed, after which the handle is closed.
        /// </summary>
        public static int initShare(String strName, long lngSize)
        {//lngSize是缓冲区大小，strName是缓冲区名称
            // 8388608 is 8 × 1024 × 1024. A request of 0, a negative size or anything above 8 MB
            // becomes exactly 8 MB.
            if (lngSize <= 0 || lngSize > 8388608) lngSize = 8388608;
            //如果大小小于0或者大于8M，则把大小设定为8M
            m_MemSize = lngSize;//设定成员变量m_MemSize是缓冲区大小

            //如果字符串长度大于0，那么调用CreateFileMapping函数建立共享内存实例 
            if (strName.Length > 0)
            {
                m_hSharedMemoryFile = CreateFileMapping(INVALID_HANDLE_VALUE, IntPtr.Zero, PAGE_READWRITE,
                    0, (uint)lngSize, strName);//PAGE_READWRITE是读写访问权限，（uint）lngSize是缓冲区大小，strName是缓冲区名称
                // A null handle is failure. After a successful call, the last error must be read
                // before any other API call so that it still tells whether an existing mapping of
                // this name was opened.
                if (m_hSharedMemoryFile == IntPtr.Zero)//如果没有返回，那么说明没有建立内存实例
                {
                    m_bAlreadyExist = false;
                    m_bInit = false;
                    return 2;
                }
                //返回错误码 ERROR_ALREADY_EXISTS，那么说明共享内存已经建立
                if (GetLastError() == ERROR_ALREADY_EXISTS)
                    m_bAlreadyExist = true;
                else
                    m_bAlreadyExist = false;
                //否则调用MapViewOfFile函数返回共享内存的起始地址
                m_pwData = MapViewOfFile(m_hSharedMemoryFile, FILE_MAP_WRITE, 0, 0, (uint)lngSize);
                //如果没有返回，那么说明没有共享成功
                if (m_pwData == IntPtr.Zero)
                {
                    m_bInit = false;
                    CloseHandle(m_hSharedMemoryFile);
                    return 3;
                }
                //否则说明共享内存设置OK
                m_bInit = true;
                if (!m_bAlreadyExist)
                {
                }
            }
            else
                return 1;
            return 0;
        }


        //写操作
        public static int writeShare(byte[] bytData, int lngAddr, int lngSize)
        {
            // Rejects a write that would run past m_MemSize: with a 3-byte mapping, lngAddr 0 and
            // lngSize 3 pass, and lngAddr 1 with lngSize 3 returns 2.
            if (lngAddr + lngSize > m_MemSize )
                return 2;
            if (m_bInit)
            {
                // lngAddr is the start index in bytData; the bytes always land at the start of the
                // mapped view.
                System.Runtime.InteropServices.Marshal.Copy(bytData, lngAddr, m_pwData, lngSize);
                //把bytData里的数据以lngAddr为偏移地址存储到m_pwData所在的内存里，并且写入lngSize大小的数据
            }
            else
                return 1;
            return 0;
        }

        public static bool isDataExist(string url)
        {
            // Reads UserData.dat without a try, so a malformed line or a url shorter than two
            // characters throws to the caller.
            if (!File.Exists("UserData.dat"))
                return false;
            string[] readline = File.ReadAllLines("UserData.dat");
            List<URLUserNameInfo> infos = new List<URLUserNameInfo>();
            if (readline.Length == 0)
                return false;
            for (int i = 0; i < readline.Length; i++)
            {
                URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(readline[i]);
                infos.Add(info);
            }
            foreach(URLUserNameInfo userInfo in infos)
            {
                if(userInfo.url.Substring(2, userInfo.url.Length-2).Contains(url.Substring(2, url.Length-2)))
                    return true;
            }
            return false;
        }




        /// <summary>
        /// Compare the text and jpeg data is same or not
        /// </summary>
        /// <param name="bSrc">source data</param>
        /// <param name="bDest">destination data</param>
        /// <returns></returns>
        public static bool IsSameArray(byte[] bSrc, byte[] bDest)
        {
            // Both arrays must be non-null. Arrays of different length are unequal without
            // comparing bytes.
            if (bSrc.Length != bDest.Length) return false;
            for (int i = 0; i < bSrc.Length; i++)
            {
                if (bSrc[i] != bDest[i]) return false;
            }
            return true;
        }
        /// <summary>
        /// Get xor check sum( a ^ b ^ c)
        /// </summary>
        /// <param name="data">source data</param>
        /// <returns></returns>
        public static byte GetCheckSum(Byte[] data)
        {
            // XOR of all bytes: {0x01, 0x02, 0x03} gives 0x00 and {0x5A} gives 0x5A. An empty
            // array gives 0.
            byte sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                sum = (byte)(data[i] ^ sum);
            }
            return sum;
        }
        public static int GetBatteryPercent(Byte[] battery)
        {
            int power = 0;
            int W = 0;
            float V = 0;
            // Reads a signed 16-bit value from the first two bytes in the machine's byte order,
            // little-endian on x86 Windows, and scales it so that 4096 counts are 6 volts.
            W = BitConverter.ToInt16(battery, 0);
            Logger.WriteLine("getBatteryPercent W = {0}", W);
            V = (float)(6.0f * W / 4096.0f);
            Logger.WriteLine("getBatteryPercent V = {0}", V);
            // The pieces join at their ends: 3.3 V gives 1, 3.6 V gives 10, 3.8 V gives 60, 4.0 V
            // gives 85 and 4.15 V gives 100. For example, W = 2560 gives V = 3.75 and power =
            // (int)(10 + 250 × 0.15) = 47.
            if (V <= 3)
                power = 0;
            else if (3 < V && V <= 3.3)
                power = 1;
            else if (3.3 < V && V <= 3.6)
                power = (int)(1+30 * (V - 3.3));
            else if (3.6 < V && V <= 3.8)
                power = (int)(10+250 * (V - 3.6));
            else if (3.8 < V && V <= 4.0)
                power = (int)(60+125 * (V - 3.8));
            else if (4.0 < V && V <= 4.15)
                power = (int)(85+100 * (V - 4.0));
            else if (V > 4.15)
                power = 100;
            return power;
        }
        public static byte[] getSubBytes(byte[] bytes, int start, int len)
        {
            // Returns null when start + len runs past the end. A negative len throws when the
            // array is allocated.
            byte[] result = new byte[len];
            if (start + len > bytes.Length) return null;
            for (int i = 0; i < len; i++)
            {
                result[i] = bytes[start + i];
            }
            return result;

        }
        //delete the end 0 
        public static byte[] RemovePadding(byte[] data)
        {
            // Cuts at the first zero byte anywhere, not only at trailing ones: {0x41, 0, 0x42, 0}
            // gives {0x41}. Without a zero byte, the same array instance is returned.
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 0)
                {
                    byte[] result = new byte[i];
                    for (int j = 0; j < i; j++)
                    {
                        result[j] = data[j];
                    }
                    return result;
                }
            }
            return data;
        }
        public static int IndexOfByte(byte[] data, byte bt)
        {
            // Index of the first occurrence of bt, or -1 for a null or empty array or no match.
            int result=-1;
            if (data == null || data.Length == 0)
                return result;
            for (int i = 0; i < data.Length;i++)
            {
                if (data[i] == bt)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        #region "backup the data"
        public static void BackupUserData()
        {
            // The backup is rewritten from scratch and closed before DeleteUserData removes
            // UserData.dat. If GetUserData stopped on a bad line, only the records parsed up to it
            // are backed up.
            List<URLUserNameInfo> infos = Util.GetUserData("UserData.dat");
            string backupData = "BackupUserData.dat";
            if (File.Exists(backupData))
            {
                File.Delete(backupData);
            }
            StreamWriter swriter = new StreamWriter(backupData,true);
            foreach (URLUserNameInfo info in infos)
            {
                string odata = JsonConvert<URLUserNameInfo>.ObjectToJson(info);
                swriter.WriteLine(odata);
            }
            swriter.Close();
            DeleteUserData();

        }
        #endregion
        #region "组合应用"
        #region "userdata"
        /// <summary>
        /// Delete The User Data
        /// </summary>
        public static void DeleteUserData()
        {
            string userData = "UserData.dat";
            if (File.Exists(userData))
            {
                File.Delete(userData);
            }
        }
        /// <summary>
        /// save user data 
        /// </summary>
        /// <param name="url"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public static void SaveUserData(string url,string username,byte[] password)
        {
            // The username is stored after passing through Crypt.Encode, and the password bytes
            // are stored as given. Each call appends one JSON line, and opening in append mode
            // creates the file if it is absent.
            string encryptdName = Crypt.Encode(username);
            URLUserNameInfo info = new URLUserNameInfo(url,encryptdName,password);
            string userData = "UserData.dat";
            string data = JsonConvert<URLUserNameInfo>.ObjectToJson(info);
            if(data!=null)
            {
                StreamWriter swriter = new StreamWriter(userData,true);
                swriter.WriteLine(data);
                swriter.Close();
            }

        }

        #endregion
        #region "ofenused"
        /// <summary>
        /// save ofenused data 
        /// </summary>
        /// <param name="url"></param>
        /// <param name="username"></param>
        public static void SaveOfenUsedData(string url, string username)
        {
            // Same line format as SaveUserData but without a password. Write errors are swallowed,
            // so the record may not be saved.
            string encryptdName = Crypt.Encode(username);
            OfenUsedData info = new OfenUsedData(url, encryptdName);
            string ofenUsedData = "OfenUsedData.dat";
            string data = JsonConvert<OfenUsedData>.ObjectToJson(info);
            if (data != null)
            {
                try{
                StreamWriter swriter = new StreamWriter(ofenUsedData, true);
                swriter.WriteLine(data);
                swriter.Close();
                }
                catch (Exception)
                {

                }
            }

        }
        #endregion
        #region "SynDataVersion" 
        static public void SaveSynDataVersion(int version)
        {
            // Opened without append, so the file always holds only the latest version as a single
            // JSON line.
            SynDataVersion info = new SynDataVersion(version);
            string synDataVersionFile = Properties.Resources.SynDataVersion;
            string data = JsonConvert<SynDataVersion>.ObjectToJson(info);
            if (data != null)
            {                
                StreamWriter swriter = new StreamWriter(synDataVersionFile, false);
                swriter.WriteLine(data);
                swriter.Close();
            }
        }
        static public int GetSynDataVersion()
        {
            // Returns 0 when the file is absent or empty. If parsing throws, the error is shown in
            // a message box and the version of the default-constructed SynDataVersion is returned.
            var info = new SynDataVersion();
            try
            {
                if(!File.Exists(Properties.Resources.SynDataVersion))
                    return 0;
                string datastr = File.ReadAllText(Properties.Resources.SynDataVersion);
                if(datastr.Length==0)
                    return 0;
                info = JsonConvert<SynDataVersion>.JsonToObject(datastr);
                
            }
            catch(Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            return info.version;
        }
        #endregion
        #region "filepath"
        /// <summary>
        /// save filepath
        /// </summary>
        static public void FilePathSave(string path, string filename)
        {
            // The backup path and the name are joined by plain concatenation, so safeBoxBackupPath
            // must already end with a separator.
            string filepathFtxt = NoPass.Forms.MainFunction.Instance().safeBoxBackupPath + "FilePath.dat";
            RecordPath info = new RecordPath(path, filename);
            string data = JsonConvert<RecordPath>.ObjectToJson(info);
            if (data != null)
            {
                StreamWriter swriter = new StreamWriter(filepathFtxt, true);
                swriter.WriteLine(data);
                swriter.Close();
            }
        }
        #endregion
        #region "fpmodule"
        /// <summary>
        /// Appends one record; nothing stops two records from having the same index.
        /// </summary>
        static public void FPModuleSave(string fpmodulename, int index)
        {
            string fpmodulelogFpTXT = Properties.Resources.FileNameFP;
            FPModuleName info = new FPModuleName(fpmodulename, index);
            string data = JsonConvert<FPModuleName>.ObjectToJson(info);
            if (data != null)
            {
                StreamWriter swriter = new StreamWriter(fpmodulelogFpTXT, true);
                swriter.WriteLine(data);
                swriter.Close();
            }
        }
        static public List<FPModuleName> GetFPModule()
        {
            // On a parse error, the message box is shown and the records read before the bad line
            // are returned.
            List<FPModuleName>  infos = new List<FPModuleName> ();
            try
            {
                if(!File.Exists(Properties.Resources.FileNameFP))
                    return infos;
                string[] datastr = File.ReadAllLines(Properties.Resources.FileNameFP);
                if(datastr.Length==0)
                    return infos;
                for(int i=0;i<datastr.Length;i++)
                {
                    FPModuleName info = JsonConvert<FPModuleName>.JsonToObject(datastr[i]);
                    infos.Add(info);
                }
 
            }
            catch(Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            return infos;
        }
        static public void ModifyFPModule(int index,string fpmodulename)
        {
            List<FPModuleName> infos = new List<FPModuleName>();

            if(!File.Exists(Properties.Resources.FileNameFP))
                return ;
            string[] datastr = File.ReadAllLines(Properties.Resources.FileNameFP);
            // The file is deleted before the records are written back through FPModuleSave, so an
            // exception partway through leaves only the records written so far. A file that exists
            // but is empty ends up deleted.
            File.Delete(Properties.Resources.FileNameFP);
            if(datastr.Length==0)
                return ;
            for(int i=0;i<datastr.Length;i++)
            {
                 FPModuleName info = JsonConvert<FPModuleName>.JsonToObject(datastr[i]);
                 // Every record with the matching index is renamed, not just the first, and
                 // records keep their original order.
                 if (info.index == index)
                     info.name = fpmodulename;
                 FPModuleSave(info.name, info.index);
            }

        }
        static public void DeleteFPModule(int index)
        {
            int count = 0;
            List<FPModuleName> infos = new List<FPModuleName>();

            if (!File.Exists(Properties.Resources.FileNameFP))
                return;
            string[] datastr = File.ReadAllLines(Properties.Resources.FileNameFP);
            // Deleted up front; the survivors are then written back in their original order.
            File.Delete(Properties.Resources.FileNameFP);
            if(datastr.Length==0)
                return ;
            for(int i=0;i<datastr.Length;i++)
            {
                 FPModuleName info = JsonConvert<FPModuleName>.JsonToObject(datastr[i]);
                 if(info.index!=index)
                    infos.Add(info);
            }
            count = 0;
            foreach (FPModuleName info in infos)
            {
                string data = JsonConvert<FPModuleName>.ObjectToJson(info);
                StreamWriter swriter;
                // The first surviving record overwrites and the rest append. When no record
                // survives, File.Delete on the already-removed file does not throw.
                if (count == 0)
                {
                    swriter = new StreamWriter(Properties.Resources.FileNameFP, false);
                }
                else
                {
                    swriter = new StreamWriter(Properties.Resources.FileNameFP, true);
                }
                swriter.WriteLine(data);
                swriter.Close();
                count++;
            }
            if (infos.Count == 0)
            {
                File.Delete(Properties.Resources.FileNameFP);
            }

        }

        #endregion
        #region "todouble"
        /// <summary>
        /// 获得用户本段数据
        /// <param name="filePath">路劲</param>
        /// <returns>数据链表</returns>
        /// </summary>
        public static List<URLUserNameInfo> GetUserData(string filePath)
        {
            // On a parse error, a message box is shown and the records before the bad line are
            // returned.
            List<URLUserNameInfo> infos = new List<URLUserNameInfo>();
            bool isExist = false;
            try
            {
                isExist = File.Exists(filePath);
                if (!isExist)
                    return infos;
                string[] readline = File.ReadAllLines(filePath);
                if (readline.Length == 0)
                    return infos;
                for (int i = 0; i < readline.Length; i++)
                {
                    URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(readline[i]);
                    infos.Add(info);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            return infos;
        }

        /// <summary>
        /// 获得用户本段数据(新）
        /// <param name="filePath">路劲</param>
        /// <returns>数据链表</returns>
        /// </summary>
        public static List<PassWordLibInfo> GetUserData(string filePath, bool AppWebFlag)
        {
            List<PassWordLibInfo> infos1 = new List<PassWordLibInfo>();
            PassWordLibInfo info1 = new PassWordLibInfo();
            bool isExist = false;
            try
            {
                isExist = File.Exists(filePath);
                if (!isExist)
                    return infos1;
                string[] readline = File.ReadAllLines(filePath);
                if (readline.Length == 0)
                    return infos1;
                for (int i = 0; i < readline.Length; i++)
                {
                    URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(readline[i]);
                    // Each record's url field carries a packed record that DataSplit unpacks. Only
                    // the password comes from the outer record, and a record that DataSplit can't
                    // parse still appears with custominfo2 set to "error".
                    info1 = DataSplit(info.url);
                    info1.password = info.password;
                    infos1.Add(info1);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            return infos1;
        }
        #endregion
        #region "获取ofenUsed数据"
       /// <summary>
       /// 获得OfenUsed数据
       /// <returns>数据链表</returns>
       /// </summary>
        public static List<OfenUsedData> GetOfenUsedData()
        {
            string filePath = "OfenUsedData.dat";
            List<OfenUsedData> infos = new List<OfenUsedData>();
            bool isExist = false;
            try
            {
                isExist = File.Exists(filePath);
                if (!isExist)
                    return infos;
                string[] readline = File.ReadAllLines(filePath);
                if (readline.Length == 0)
                    return infos;
                for (int i = 0; i < readline.Length; i++)
                {
                    OfenUsedData info = JsonConvert<OfenUsedData>.JsonToObject(readline[i]);
                    string name=info.username;
                    // Usernames are stored encoded by SaveOfenUsedData and are returned decoded.
                    info.username = Crypt.Decode(name); 
                    infos.Add(info);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            return infos;
        }
        #endregion 
        #region "删除ofenused数据"
        public static void DeleteOfenUsedData(string url,string UserName)
        {
            int i;
            string filePath = "OfenUsedData.dat";
            bool isExist = false;
            List<OfenUsedData> infos = new List<OfenUsedData>();
            isExist = File.Exists(filePath);
            if (!isExist)
                return;
            string[] readline = File.ReadAllLines(filePath);
            if (readline.Length == 0)
                return;
            i = 0;
            for (; i < readline.Length; i++)
            {
                OfenUsedData info = JsonConvert<OfenUsedData>.JsonToObject(readline[i]);
                // The given name is encoded and compared with the stored encoded form. A record is
                // dropped only when both the url and the name match, and every such duplicate is
                // dropped.
                if ((url != info.url) || (Crypt.Encode(UserName) != info.username))
                    infos.Add(info);
            }
            i = 0;
            foreach (OfenUsedData info in infos)
            {
                string data = JsonConvert<OfenUsedData>.ObjectToJson(info);
                StreamWriter swriter;
                if (i == 0)
                {
                    swriter = new StreamWriter(filePath, false);
                }
                else
                {
                    swriter = new StreamWriter(filePath, true);
                }
                swriter.WriteLine(data);
                swriter.Close();
                i++;
            }
            if (infos.Count == 0)
            {
                File.Delete(filePath);
            }
        
        }
        #endregion
        #region "删除用户数据"
        public static void DeleteUserData(string url,string UserName)
        {
            int i;
            string filePath = "UserData.dat";
            bool isExist = false;
            List<URLUserNameInfo> infos = new List<URLUserNameInfo>();
            isExist = File.Exists(filePath);
            if (!isExist)
                return;
            string[] readline = File.ReadAllLines(filePath);
            if (readline.Length == 0)
                return;
            i = 0;
            for (; i < readline.Length; i++)
            {
                URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(readline[i]);
                // Every record whose url equals the given one is dropped, whatever its username.
                if (url.CompareTo(info.url) != 0)
                    infos.Add(info);
            }
            i = 0;
            foreach (URLUserNameInfo info in infos)
            {
                string data = JsonConvert<URLUserNameInfo>.ObjectToJson(info);
                StreamWriter swriter;
                if (i == 0)
                {
                    swriter = new StreamWriter(filePath, false);
                }
                else
                {
                    swriter = new StreamWriter(filePath, true);
                }
                swriter.WriteLine(data);
                swriter.Close();
                i++;
            }
            if (infos.Count == 0)
            {
                File.Delete(filePath);
            }
        }

        #endregion
        #region "删除文件"
        static public void DeleteFileData(string filename)
        {
            int i;
            // The same location FilePathSave appends to.
            string filepath = Forms.MainFunction.Instance().safeBoxBackupPath+"FilePath.dat";
            bool isExist = false;
            List<RecordPath> infos = new List<RecordPath>();
            isExist = File.Exists(filepath);
            if (!isExist)
                return;
            string[] readline = File.ReadAllLines(filepath);
            if (readline.Length == 0)
                return;
            i = 0;
            for (; i < readline.Length; i++)
            {
                RecordPath info = JsonConvert<RecordPath>.JsonToObject(readline[i]);
                // The given name is the safe box's "enc" + the record's filename; only that record
                // is removed, not those of other files whose names end the same way.
                if (filename != "enc" + info.filename)
                    infos.Add(info);
            }
            i = 0;
            foreach (RecordPath info in infos)
            {
                string data = JsonConvert<RecordPath>.ObjectToJson(info);
                StreamWriter swriter;
                if (i == 0)
                {
                    swriter = new StreamWriter(filepath, false);
                }
                else
                {
                    swriter = new StreamWriter(filepath, true);
                }
                swriter.WriteLine(data);
                swriter.Close();
                i++;
            }
            if (infos.Count == 0)
            {
                File.Delete(filepath);
            }

        }
        #endregion
        #region "url"
        /// <summary>
        /// 用户的站点地址
        /// <param name="url">站点地址</param>
        /// </summary>
        public static void SaveUserData(string url)
        {
            if (url != null)
            {
                // Appends the url as a raw line, not as JSON, so duplicates accumulate; a null url
                // writes nothing.
                StreamWriter swriter = new StreamWriter(UrlDataPath, true);
                swriter.WriteLine(url);
                swriter.Close();
            }
        }

		
		/// <summary>
        /// 删除
        /// <param name="url">需要删除的信息</param>
        /// </summary>
        public static void DeleteUserData(string url)
        {
            int i = 0;
            int count = 0;
            List<string> infos = new List<string>();
            if (!File.Exists(UrlDataPath))
                return;
            string[] readline = File.ReadAllLines(UrlDataPath);
            if (readline.Length == 0)
                return;
            i = 0;
            for (; i < readline.Length; i++)
            {
                // count lets only the first exact match be dropped: lines "a", "b", "a" with url
                // "a" become "b", "a".
                if (url == readline[i] && 0 == count)
                {
                    count++;
                    continue;
                }
                infos.Add(readline[i]);

            }
            i = 0;
            foreach (string info in infos)
            {
                StreamWriter swriter;
                if (i == 0)
                {
                    swriter = new StreamWriter(UrlDataPath, false);
                }
                else
                {
                    swriter = new StreamWriter(UrlDataPath, true);
                }
                swriter.WriteLine(info);
                swriter.Close();
                i++;
            }
            if (infos.Count == 0)
            {
                File.Delete(UrlDataPath);
            }
        }
        #endregion
        #region "修改密码"
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="oldurl"></param>
        /// <param name="newurl"></param>
        /// <param name="encryptedPass"></param>
        public static void ModifyPassWord(string oldurl, string newurl, byte[] encryptedPass)
        {
            List<URLUserNameInfo> infos = new List<URLUserNameInfo>();
            int count = 0;
            string fileName = "UserData.dat";
            if (!File.Exists(fileName))
                return;
            var lines = File.ReadAllLines(fileName);
            count = 0;
            for (; count < lines.Length; count++)
            {
                URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(lines[count]);
                // Substring match, so every record whose url contains oldurl is rewritten to the
                // same newurl and password.
                if (info.url.Contains(oldurl))
                {
                    info.url = newurl;
                    // The record gets its own copy of the password, so later changes to
                    // encryptedPass don't reach it.
                    info.password = new byte[encryptedPass.Length];
                    Array.Copy(encryptedPass, info.password, encryptedPass.Length);
                }
                infos.Add(info);
            }
            count = 0;
            // Rewritten in full with every record, changed or not. Without any lines, nothing is
            // written and the file stays as it was.
            foreach (URLUserNameInfo info in infos)
            {
                string data = JsonConvert<URLUserNameInfo>.ObjectToJson(info);
                StreamWriter swriter;
                if (count == 0)
                {
                    swriter = new StreamWriter("UserData.dat", false);
                }
                else
                {
                    swriter = new StreamWriter("UserData.dat", true);
                }
                swriter.WriteLine(data);
                swriter.Close();
                count++;
            }
        }
        #endregion
        #region "检查用户数据是否存在"
        /// <summary>
        /// 检查用户数据是否存在
        /// </summary>
        /// <param name="webtitle"></param>
        /// <returns></returns>
        public static List<URLUserNameInfo> CheckDataExist(string webtitle)
        {
            List<URLUserNameInfo> infos = new List<URLUserNameInfo>();

            string filePath = "UserData.dat";
            bool isExist = false;
            try
            {
                isExist = File.Exists(filePath);
                if (!isExist)
                    return infos;
                string[] readline = File.ReadAllLines(filePath);
                if (readline.Length == 0)
                    return infos;
                for (int i = 0; i < readline.Length; i++)
                {
                    URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(readline[i]);
                    // Records whose url begins with "0" are skipped. For the rest, the title is
                    // matched starting at character 1, and a url too short to hold the title is
                    // skipped.
                    if (info.url.Length > webtitle.Length && info.url.Substring(0, 1) != "0")
                    {
                        // For a url "1Shop login" and the title "Shop", Substring(1, 4) is "Shop",
                        // so the record is returned.
                        if (webtitle == info.url.Substring(1, webtitle.Length))
                        {
                            infos.Add(info);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            return infos;
        }
        #endregion
        #region "图片旋转"
        public static Bitmap Rotate(Bitmap b, int angle)
        {
            // C# % keeps the sign, so -90 stays -90; it then rotates by 450 degrees, the same as
            // 90.
            angle = angle % 360;

            //弧度转换
            double radian = angle * Math.PI / 180.0;
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);

            //原图的宽和高
            int w = b.Width;
            int h = b.Height;
            // Size of the box that holds the rotated image. For a 100×50 bitmap at 90 degrees, cos
            // is about 0 and sin is 1, so W = 50 and H = 100.
            int W = (int)(Math.Max(Math.Abs(w * cos - h * sin), Math.Abs(w * cos + h * sin)));
            int H = (int)(Math.Max(Math.Abs(w * sin - h * cos), Math.Abs(w * sin + h * cos)));

            //目标位图
            Bitmap dsImage = new Bitmap(W, H);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(dsImage);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //计算偏移量
            Point Offset = new Point((W - w) / 2, (H - h) / 2);

            //构造图像显示区域：让图像的中心与窗口的中心点一致
            Rectangle rect = new Rectangle(Offset.X, Offset.Y, w, h);
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            g.TranslateTransform(center.X, center.Y);
            // GDI+ rotates clockwise for positive angles, so 360 - angle turns the image
            // counterclockwise by angle about that center.
            g.RotateTransform(360 - angle);

            //恢复图像在水平和垂直方向的平移
            g.TranslateTransform(-center.X, -center.Y);
            g.DrawImage(b, rect);

            //重至绘图的所有变换
            g.ResetTransform();

            g.Save();
            g.Dispose();

            return dsImage;
        }
        #endregion
        #region "网站标题、密码页面填充"
        /// <summary>
        /// 填充数据页面
        /// </summary>
        /// <param name="webtitle"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public static void BackFillData(string webtitle, string username, string password)
        {
            int count = 0;
            // Busy-waits on a loaded document before filling.
            title = webtitle;
            // Busy-loops until an IE document is found and fully loaded. If no IE process
            // runs, the loop ends without filling.
            while (Util.document==null || Util.document.readyState != "complete")
            {
                document = documentFromDOM();
                // documentFromDOM also stores the document in the static field, so the loop
                // condition sees it. The loop spins for as long as IE runs without returning a
                // complete document.
                if (document == null && Process.GetProcessesByName("iexplore").Length == 0)
                    break;
            }
            if (document != null)
            {
                List<IHTMLElement> htmlElements = new List<IHTMLElement>();
                int i = 0;
                // The INPUT elements are collected into a list so they can be walked from the last
                // one back to the first.
                IHTMLElementCollection elecollection = (IHTMLElementCollection)document.all.tags("INPUT");//IHTMLElement
                foreach (HTMLInputElementClass element in elecollection)
                {
                    htmlElements.Add(element);
                    i++;
                }
                bool passwordflag = false;
                i--;
                // Walks from the last input backward. Each password field met gets the password;
                // after the first one, the nearest earlier text, email or hidden input gets the
                // username and the walk stops. For inputs hidden token, text name, password, the
                // name field gets the username.
                for (; i >= 0; i--)
                {
                    HTMLInputElementClass input = (HTMLInputElementClass)htmlElements[i];
                    Logger.WriteLine("*********************************{0}" + input.type + "------" + input.title, i);
                    // When the document's title equals one of two fixed login-page titles, the
                    // last password input is skipped once, so the password goes to the one before
                    // it.
                    if ((document.title == "登录_蘑菇街" || document.title == "用户登录 - 途牛通行证") && count == 0)
                    {
                        if (input.type.Equals("password") && count == 0)
                        {
                            count++;
                            continue;
                        }
                    }
                    if (input.type.Equals("password"))
                    {
                        input.value = password;
                        passwordflag = true;
                    }
                    else if (passwordflag)
                    {
                        if (input.type.Equals("text") || input.type.Equals("email") || input.type.Equals("hidden"))
                        {
                            input = (HTMLInputElementClass)htmlElements[i];
                            input.value = username;
                            break;
                        }
                    }
                }
            }
            // Cleared so that the next call obtains a fresh document instead of reusing this one.
            document = null;
        }

        /// <summary>
        /// Callback for EnumChildWindows. The class name is read through the ANSI entry into a
        /// 128-character buffer, and returning 0 ends the enumeration with the handle of the first
        /// matching child in lParam.
        /// </summary>
        public static int EnumWindows(IntPtr hWnd, ref IntPtr lParam)
        {
            int result = 1;

            // Create and initialize stringbuilder with a block of the size
            // of the longest string output in the procedure declaration.
            StringBuilder className = new StringBuilder(128);

            // Check parameter hWnd
            Util.GetClassName(hWnd, className, className.Capacity);

            // Compare class name with "Internet Explorer_Server".  When found, 
            // stop enumeration, copy hWnd to lParam and return 0 to caller.
            if (String.Compare(className.ToString(), "Internet Explorer_Server") == 0)
            {
                lParam = hWnd;
                result = 0;
            }
            return (result);
        }
        //返回网页的Document对象
        public static IHTMLDocument2 documentFromDOM()
        {
            // Only the first iexplore process with a non-empty main window title is examined,
            // because every path after the title check ends in break. If no process qualifies, the
            // current value of the static document is returned.
            Process[] pp = Process.GetProcessesByName("iexplore");
            if (pp.Length > 0)
            {
                for (int i = 0; i < pp.Length; i++)
                {

                    if (pp[i].MainWindowTitle == "")
                        continue;
                    IntPtr hh = pp[i].MainWindowHandle;
                    int wm_getobj_msg;
                    int ret;

                    EnumProc ef = new EnumProc(EnumWindows);
                    // hh starts as the main window handle and is replaced by the handle of the
                    // first child whose class is "Internet Explorer_Server", if one is found.
                    Util.EnumChildWindows(hh, ef, ref hh);
                    if (hh.Equals(IntPtr.Zero))
                        break;
                    // The registered WM_HTML_GETOBJECT message makes that child window return an
                    // LRESULT from which ObjectFromLresult builds its document interface.
                    wm_getobj_msg = Util.RegisterWindowMessage ("WM_HTML_GETOBJECT");
                    if (wm_getobj_msg == 0)
                        break;
                    // SMTO_ABORTIFHUNG, with a 10 s timeout. ret carries the
                    // LRESULT that ObjectFromLresult turns into the document.
                    SendMessageTimeout(hh,wm_getobj_msg, 0, 0, SMTO_ABORTIFHUNG, 10000,out ret);
                    if (ret == 0)
                        break;
                    // Writes straight into the static document field, which is also the return
                    // value.
                    Util.ObjectFromLresult(ret, ref IID_IHTMLDocument, 0, ref document);
                    if (document != null)
                        break;
                    // Reached only when the message returned a result but no document could be
                    // built from it.
                    System.Windows.Forms.MessageBox.Show("NoLDocument Found!", "Warning");
                    break;
                }
            }

            return document;
        }

        /// <summary>
        /// The interface id handed to ObjectFromLresult to ask for the document interface.
        /// </summary>
        public static Guid IID_IHTMLDocument = new Guid("626FC520-A41E-11CF-A731-00A0C9082637");

        // 声明API EnumChildWindows的回调事件是类型
        public delegate int EnumProc(IntPtr hWnd, ref IntPtr lParam);
        #endregion

        #region 对读卡器的检测
        /// <summary>
        /// Starts true. CheckDongleAndDeviceConnect sets it to false when the device is found
        /// disconnected and doesn't set it back.
        /// </summary>
        public static bool isConnect = true;//记录设备是否已经断开的标志
        #endregion


        #region 图片透明
        public static void SetWindowRegion(System.Windows.Forms.Form parent)
        {
            System.Drawing.Drawing2D.GraphicsPath FormPath;
            FormPath = new System.Drawing.Drawing2D.GraphicsPath();
            // The rectangle starts at (-1, -1) and is one pixel wider than the form, so the left
            // and top edges are clipped slightly; the result replaces the form's Region.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(-1, -1, parent.Width + 1, parent.Height);
            FormPath = GetRoundedRectPath(rect, 8);
            parent.Region = new System.Drawing.Region(FormPath);
        }
        private static System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(System.Drawing.Rectangle rect, int radius)
        {
            // The radius is used as the arc's bounding-box size, so each corner of a call with
            // radius 8 is an arc in an 8×8 box.
            int diameter = radius;
            System.Drawing.Rectangle arcRect = new System.Drawing.Rectangle(rect.Location, new System.Drawing.Size(diameter, diameter));
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // 左上角
            path.AddArc(arcRect, 185, 90);

            // 右上角
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 275, 90);

            // 右下角
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 356, 90);

            // 左下角
            arcRect.X = rect.Left;
            // The bottom-left arc's box grows by 2 pixels each way; the width and height are not
            // reset afterwards, but no arc follows.
            arcRect.Width += 2;
            arcRect.Height += 2;
            path.AddArc(arcRect, 90, 90);

            path.CloseFigure();
            return path;
        }




        #endregion
        #region 按命令行参数启动图标程序
        public static string Language = null;
        public static void IniReadValues(string section, string key, string path)
        {
            // A 3-byte buffer holds at most two characters plus the NUL, so a value of "ja-JP" is
            // read as "ja". Language keeps the trailing NUL bytes, which is why Contains is used
            // and not equality.
            byte[] retVal = new byte[3];
            GetPrivateProfileString(section, key, "", retVal, retVal.Length, path);
            Language = System.Text.Encoding.Default.GetString(retVal);
            if (Language.Contains("en"))
            {
            System.Threading.Thread.CurrentThread.CurrentUICulture =
              new CultureInfo("en");
            }
            else if (Language.Contains("ja"))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture =
                new CultureInfo("ja");
            }
            else
            {
             
                // Any value without "en" or "ja", including a missing key that yields the empty
                // default, selects Chinese (zh-CN).
                System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("zh-CN");
            }
        }
        #endregion
        #region 解析短链接数据
        /// <summary>
        /// 解析短连接方法
        /// </summary>
        /// <param name="url">key数据结构</param>
        public static PassWordLibInfo DataSplit(string url)
        {
            PassWordLibInfo info1 = new PassWordLibInfo();
            // Layout: byte 0 is flag, byte 1 is index, byte 3 is the picname length followed by
            // picname. Then come account, filename, a typed value, username and custominfo1, each
            // preceded by one byte that is not read and a length byte. The bytes come from the
            // UTF-8 encoding of the string, so any byte of 0x80 or above in the source shifts
            // every later offset.
            byte[] bytes = Encoding.UTF8.GetBytes(url);
            Logger.WriteLog("同步回来的数据："+BitConverter.ToString(bytes, 0, bytes.Length));
            try
            {              
                info1.flag = bytes[0];
                info1.index = bytes[1];
                int cnt1 = bytes[3];
                byte[] bytes1 = new byte[cnt1];
                Array.ConstrainedCopy(bytes, 4, bytes1, 0,cnt1);
                info1.picname = Encoding.UTF8.GetString(bytes1);
                // The account length sits two bytes after picname; the byte right after picname is
                // not read.
                int cnt = bytes[4+cnt1+1];
                bytes1 = new byte[cnt];
                Array.ConstrainedCopy(bytes, 4+cnt1+2, bytes1, 0, cnt);
                info1.account = Encoding.UTF8.GetString(bytes1);
                int cnt2 = bytes[4+cnt1+2+cnt+1];
                bytes1 = new byte[cnt2];
                Array.ConstrainedCopy(bytes, 4+cnt1+2+cnt+2, bytes1, 0, cnt2);
                info1.filename = Encoding.UTF8.GetString(bytes1);
                byte[] bytes2=new byte[2];
                bytes2[0] = bytes[4+cnt1+2+cnt+2+cnt2+1];
                bytes2[1] = bytes[4+cnt1+2+cnt+2+cnt2+2];
                // The typed value's length is two base-32 digits, low first, the same form
                // shortToString produces: bytes 4 and 1 give 4 + 1 × 32 = 36.
                int cnt3 = bytes2[0]+bytes2[1]*32;               
                info1.T = bytes[4 + cnt1 + 2 + cnt + 2 + cnt2];
                // Type 3 carries the url alone. Type 6 starts with the module type index and
                // module index and gives the remaining cnt3 - 2 bytes to url. Any other type
                // leaves url unset, but the offsets still skip cnt3 bytes.
                if (info1.T == 0x03)
                {
                    bytes1 = new byte[cnt3];
                    Array.ConstrainedCopy(bytes, 4 + cnt1 + 2 + cnt + 2 + cnt2 + 3, bytes1, 0, cnt3);
                    info1.url = Encoding.UTF8.GetString(bytes1);
                }
                else if(info1.T==0x06)
                {
                    //moduletypeindex and moduleindex
                    info1.moduleTypeIndex = bytes[4 + cnt1 + 2 + cnt + 2 + cnt2 + 3];
                    info1.moduleIndex = bytes[4 + cnt1 + 2 + cnt + 2 + cnt2 + 3+1];
                    bytes1 = new byte[cnt3-2];
                    Array.ConstrainedCopy(bytes, 4 + cnt1 + 2 + cnt + 2 + cnt2 + 1+2+ 2, bytes1, 0, cnt3-2);
                    info1.url = Encoding.UTF8.GetString(bytes1);
                }

                // Username and custominfo1 follow the typed value, each with the same unread byte
                // and length byte in front.
                int cnt4 = bytes[4+cnt1+2+cnt+2+cnt2+1+2+cnt3+1];
                bytes1 = new byte[cnt4];
                Array.ConstrainedCopy(bytes, 4+cnt1+2+cnt+2+cnt2+1+2+cnt3+2, bytes1, 0, cnt4);
                info1.username = Encoding.UTF8.GetString(bytes1);
                int cnt5 = bytes[4 + cnt1 + 2 + cnt + 2 + cnt2+1+2+cnt3+2+cnt4+1];
                bytes1 = new byte[cnt5];
                Array.ConstrainedCopy(bytes, 4+cnt1+2+cnt+2+cnt2+1+2+cnt3+2+cnt4+2, bytes1, 0, cnt5);
                info1.custominfo1 = Encoding.UTF8.GetString(bytes1);
               
                // The three-argument MakeFlag gives 0x02 or 0x03 for site records, 0x06 or 0x07
                // for app records and 0x0A or 0x0B for the third kind; any other flag leaves
                // custominfo2 unset.
                if(byteToString(info1.flag)==MakeFlag(0, 1, 0) || byteToString(info1.flag)==MakeFlag(0, 1, 1))
                {
                    info1.custominfo2 = "站点信息";
                }
                else if(byteToString(info1.flag) == MakeFlag(1, 1, 0) || byteToString(info1.flag) == MakeFlag(1, 1, 1))
                {
                    info1.custominfo2 = "APP信息";
                }
                else if (byteToString(info1.flag) == MakeFlag(2, 1, 0) || byteToString(info1.flag) == MakeFlag(2, 1, 1))
                {
                    info1.custominfo2 = "重要信息";
                }
                  
            }
            catch (Exception)
            {
                // Any out-of-range index or copy while parsing ends up here, so a short or
                // malformed record returns the fields read so far, with custominfo2 set to
                // "error".
                info1.custominfo2 = "error";
            }
            return info1;
        }
        //制作Flag|0|0|0|0
        public static string MakeFlag(byte hasType, byte hasIndex, byte isAuth, byte isWeb)
        {
            byte[] strByte =new byte[1];
            // Builds one ASCII digit-like character from the bits on top of '0' (0x30): hasType 0,
            // hasIndex 1, isAuth 0, isWeb 1 gives 0x35, which is '5'.
            strByte[0]=(byte)('0'|hasType<<3|hasIndex<<2|isAuth<<1|isWeb);
            return Encoding.Default.GetString(strByte);
        }
        //制作Flag|0|0|0
        public static string MakeFlag(byte isType,byte isFavorites,byte isAuth)
        {
            byte[] strByte = new byte[1];
            // isAuth is bit 0, isFavorites bit 1 and isType bit 2, which shifts into bit 3 for
            // isType 2: (2, 1, 1) gives 0x0B. Below 0x80 the character matches the one
            // byteToString produces for the same byte.
            strByte[0]=(byte)(isAuth&0x01|isFavorites<<1|isType<<2);
            return Encoding.Default.GetString(strByte);
        }
        public static string byteToString(byte Byte)
        {
            byte[] strByte = new byte[1];
            strByte[0] = Byte;
            // A single byte decoded as UTF-8, so bytes from 0x80 up become the replacement
            // character.
            return Encoding.UTF8.GetString(strByte);
        }
        public static string shortToString(short shortData)
        {
            byte[] strByte = new byte[2];
            // Splits the value into two base-32 digits, low first: 36 gives bytes 4 and 1. Bits
            // above the tenth are dropped.
            strByte[0] = (byte)(shortData&0x1F);
            strByte[1] = (byte)((shortData>>5) & 0x1F);
            return Encoding.UTF8.GetString(strByte);
        }
        #endregion
        #region 获取文件ICON
        /**//// <summary>
        /// 通过文件名(包含完整路径)获取ICON
        /// </summary>
        /// <param name="p_Path">文件完整路径</param>
        /// <returns></returns>
        public static Icon GetFileIcon(string p_Path)
        {

            SHFILEINFO _SHFILEINFO = new SHFILEINFO();
            // With SHGFI_USEFILEATTRIBUTES and attributes 0, the icon is chosen from the path's
            // name and extension without the file having to exist; a zero return means no
            // information, and null is returned.
            if (SHGetFileInfo(p_Path,
            0,
            ref _SHFILEINFO,
                (uint)Marshal.SizeOf(_SHFILEINFO),
            (uint)(SHGFI.SHGFI_ICON |
            SHGFI.SHGFI_USEFILEATTRIBUTES)).Equals(IntPtr.Zero))
            {
                return null;
            }
           
            Icon icon = Icon.FromHandle(_SHFILEINFO.hIcon);
            return icon;

        }
        #endregion
        #region 文件遍历
        public static FileInfo[] FileEnum(string filepath)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(@filepath);
            // Lists only the files directly in the folder, not in subfolders; a missing folder
            // throws.
            FileInfo[] fileinfo = dirInfo.GetFiles();//获取当前目录的所有文件列表信息
            return fileinfo;

        }
        #endregion
        #region 链表排序
       /**//// <summary>
	    /// 根据属性和规则排序
	    /// </summary>
	    /// <param name="items">泛型对象</param>
	    /// <param name="field">要排序的属性名称</param>
	    /// <param name="rule">排序规则，该参数可设为"desc"、"asc"</param>
         public static void ListSort(List<PassWordLibInfo> items, string field, string rule)
	    {
		    if(!string.IsNullOrEmpty(rule))
		    {
			    // For any non-empty rule, this test is true, so every such call sorts.
			    if(!rule.ToLower().Equals("desc") || !rule.ToLower().Equals("asc"))
			    {
				    try
				    {
                         // Compares the named property's values by their ToString text, so numbers
                         // sort as text ("10" before "9"). An absent property or a null value
                         // throws inside the sort, and the catch prints the message.
                         items.Sort((info1, info2) =>
                        {
                            Type type1 = info1.GetType();
                            Type type2 = info2.GetType();
                            System.Reflection.PropertyInfo propInfo1 = type1.GetProperty(field);
                            System.Reflection.PropertyInfo propInfo2 = type2.GetProperty(field);
                            // Only "asc", in any case, sorts ascending; every other rule sorts
                            // descending.
                            if (!rule.ToLower().Equals("asc"))
                            {
                                return (propInfo2.GetValue(info2, null).ToString().CompareTo(propInfo1.GetValue(info1, null).ToString()));
                            }
                            else
                            {
                                return (propInfo1.GetValue(info1, null).ToString().CompareTo(propInfo2.GetValue(info2, null).ToString()));
                            }
                        });
                        Console.WriteLine("*****ListSort**********");
                        foreach (PassWordLibInfo info in items)
                        {
                        }

				    }
				    catch(Exception ex)
				    {
					    Console.WriteLine(ex.Message);
				    }
			    }
		    }
			Console.WriteLine("ruls is wrong");
	    }

        #endregion
        #region 控件图片透明
        public static void ControlTrans(Control control,Image img)
        {
            // A null image leaves the control's region unchanged.
            GraphicsPath gp = subGraphicsPath(img);
            if (gp == null)
                return;
            control.Region = new Region(gp);
        }

        // The outline of the image's opaque pixels, a rectangle per run of them in each row.
        public static GraphicsPath subGraphicsPath(Image img)
        {
            if (img == null)
                return null;
            Bitmap bmp = new Bitmap(img);
            GraphicsPath gp = new GraphicsPath();
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    if (bmp.GetPixel(x, y).A == 0)
                        continue;
                    int x0 = x;
                    // Extends the run to the first transparent pixel or the row end. A row with
                    // alpha 0, 255, 255, 0, 255 adds rectangles (1, y, 2, 1) and (4, y, 1, 1); the
                    // outer x++ then steps over the transparent pixel that ended the run.
                    while (x < bmp.Width && bmp.GetPixel(x, y).A != 0)
                        x++;
                    gp.AddRectangle(new Rectangle(x0, y, x - x0, 1));
                }
            }
            bmp.Dispose();
            return gp;
        }
        #endregion
        #endregion

       public enum DeviceFileType
        {
            CurrentDevice = 0,
            BackupDevice = 1
        }




    }
}
