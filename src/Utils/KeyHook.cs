/*
 * Installs a system-wide low-level keyboard hook and handles each key event in a static callback.
 * Key presses and releases of Tab, both Windows keys, F1–F4, F6–F8 and F10–F12 are swallowed.
 * Ctrl+W asks MainFunction to lock the screen, and Y or N key-downs are passed to LockScreen.
 * Every other event goes on to the next hook. The hook handle is static, so all instances share a
 * single installed hook.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NoPass.Forms;

namespace NoPass.Utils
{
    public class KeyHook
    {
        #region 常量
        public const int VK_LWIN = 0x5B;
        public const int VK_RWIN = 0x5C; 
        public const int VK_TAB = 0x09;
        public const int VK_F1 = 0x00000070;
        public const int VK_F2 = 0x00000071;
        public const int VK_F3 = 0x00000072;
        public const int VK_F4 = 0x00000073;
        public const int VK_F5 = 0x00000074;
        public const int VK_F6 = 0x00000075;
        public const int VK_F7 = 0x00000076;
        public const int VK_F8 = 0x00000077;
        public const int VK_F9 = 0x00000078;
        public const int VK_F10 = 0x00000079;
        public const int VK_F11 = 0x0000007A;
        public const int VK_F12 = 0x0000007B;
        /// <summary>
        /// Hook type for low-level keyboard events.
        /// </summary>
        public const int WH_KEYBOARD_LL = 13;  
                                              
        #endregion  
        #region 属性  
        /// <summary>
        /// Shared handle for the installed hook; 0 means none is installed. The static callback
        /// reads it when it calls CallNextHookEx.
        /// </summary>
        private static int hHook = 0;         
        /// <summary>
        /// Keeps the delegate referenced so the garbage collector does not reclaim it while native
        /// code still holds its pointer.
        /// </summary>
        private HookProc KeyBoardHookProcedure;  
        #endregion  

        public delegate int HookProc(int nCode, Int32 wParam, IntPtr lParam);

        #region DLL引用  
        //设置全局钩子  
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        //删除全局钩子  
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);
        //缺省钩子函数  
        [DllImport("user32")]
        public static extern int CallNextHookEx(int idHook, int nCode, Int32 wParam, IntPtr lParam);
        //GetCurrentThreadId
        [DllImport("kernel32")]
        public static extern int GetCurrentThreadId(); 
        [DllImport("kernel32.dll")]

        public static extern IntPtr GetModuleHandle(string name);
        #endregion
        #region 结构  
        /// <summary>
        /// Read from lParam with Marshal.PtrToStructure; the callback uses only vkCode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class KeyBoardHookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }
        #endregion  
        #region 方法
        //安装钩子
        public void Hook_Start()
        {
            // 安装键盘钩子  
                if (hHook == 0)
                {
                    // define the callback  
                    KeyBoardHookProcedure = new HookProc(KeyBoardHookProc);
                   
                    // A thread id of 0 makes the hook global. Low-level hooks are called on the
                    // installing thread, so that thread needs a running message loop.
                    hHook = SetWindowsHookEx(WH_KEYBOARD_LL,
                    KeyBoardHookProcedure,
                    GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);

                    // With hHook still 0, Hook_Clear does nothing, and the exception below reports
                    // the failure.
                    if (hHook == 0)
                    {
                        Hook_Clear();
                        throw new Exception("设置Hook失败!");
                    }
                }  
        }  

        //卸载钩子  
        public void Hook_Clear()
        {
            bool retKeyboard = true; 
            if (hHook != 0) 
            {
                retKeyboard = UnhookWindowsHookEx(hHook);
                // The handle is reset even if unhooking failed, so Hook_Start can install again
                // before the exception reaches the caller.
                hHook = 0;
            }

            if (!(retKeyboard)) throw new Exception("UnhookWindowsHookEx failed.");

        }  

        //这就是下面的回调函数,监视系统中KeyDown事件    
        public static int KeyBoardHookProc(int nCode, Int32 wParam, IntPtr lParam)
        {
            // A negative nCode must be passed straight on without handling.
            if (nCode >= 0)
            {
                KeyBoardHookStruct MyKeyBoardHookStruct = (KeyBoardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyBoardHookStruct));
                int vkCode = MyKeyBoardHookStruct.vkCode;

                // ModifierKeys must equal Control exactly, so Ctrl+Shift+W does not lock. Only the
                // key-down acts, and W itself is still passed on afterward.
                if ((wParam == NoPassConstService.WM_KEYDOWN) && (MyKeyBoardHookStruct.vkCode == (int)Keys.W) && (Control.ModifierKeys == Keys.Control))
                {
                    MainFunction.Instance().CtrlAndWToLockScreen();
                }

                // This switch sees both key-down and key-up events; F5 and F9 are not listed and
                // pass through.
                switch ((Keys)vkCode)
                {
                    case Keys.Tab:
                    case Keys.LWin:
                    case Keys.RWin:
                    case Keys.F1:
                    case Keys.F2:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F10:
                    case Keys.F11:
                    case Keys.F12:
                        // A non-zero return stops the event from reaching later hooks and the
                        // focused window.
                        return 1;

                    // Y and N act on key-down only, then break so the key still reaches other
                    // applications.
                    case Keys.Y:
                        if (wParam == NoPassConstService.WM_KEYDOWN)
                        {
                            LockScreen.Instance().KeyClickYAndN("Y");
                        }
                        break;

                    case Keys.N:
                        if (wParam == NoPassConstService.WM_KEYDOWN)
                        {
                            LockScreen.Instance().KeyClickYAndN("N");
                        }
                        break;

                    default:

                        break;
                }
            }
            return (int)CallNextHookEx(hHook, nCode, wParam, lParam);
        }
        #endregion
    
    }
}
