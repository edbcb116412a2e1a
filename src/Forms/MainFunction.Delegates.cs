/*
 * Holds nested types and static state for the MainFunction form. A message filter clears the
 * shared iOperCount counter whenever a mouse button goes down anywhere in the application, and
 * returns false so every message still reaches its control. Interop structs mirror the Win32
 * layouts used with device-change broadcasts and WM_COPYDATA. The long list of delegate types
 * gives one signature per callback the form receives from device transactions. Static fields hold
 * a fixed table of WebInfo entries with a separate integer counter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NoPass.Data;
using NoPass.Observer;
using NoPass.Utils;
using static NoPass.Utils.Struct;
using NoPass.shadow;


namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        internal class MyMessager : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // 513, 516 and 519 are WM_LBUTTONDOWN, WM_RBUTTONDOWN and WM_MBUTTONDOWN; this
                // only takes effect once the filter is registered with
                // Application.AddMessageFilter.
                if (m.Msg == 513 || m.Msg == 516 || m.Msg == 519)
                {
                    MainFunction.iOperCount = 0;
                }
                // False means the message is not consumed and is dispatched as usual.
                return false;
            }
        }
        public delegate void CloseRotaDelegate();
        public delegate void CloseTransparentWindowDelegate();
        public delegate void CloseWindowDelegate();
        /// <summary>
        /// Field order and uint widths must match the native DEV_BROADCAST_HDR, because the struct
        /// is marshaled with sequential layout.
        /// </summary>
        private struct DEV_BROADCAST_HDR
        {
            public uint dbch_size;
            public uint dbch_devicetype;
            public uint dbch_reserved;
        }
        /// <summary>
        /// Covers only the fixed leading fields of a port broadcast; the variable-length port name
        /// that follows in native memory is not part of this struct.
        /// </summary>
        protected struct DEV_BROADCAST_PORT_Fixed
        {
            public uint dbcp_size;
            public uint dbcp_devicetype;
            public uint dbcp_reserved;
        }
        /// <summary>
        /// Layout for WM_COPYDATA; lpData is marshaled as a pointer to an ANSI string, and cData
        /// carries the byte count separately.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
        public delegate int EnumProc(IntPtr hWnd, ref IntPtr lParam);
        /// <summary>
        /// Most transaction operations come in sets: a Result delegate taking an int code, a
        /// Timeout delegate with no arguments, and for some a Finish delegate carrying the decoded
        /// data.
        /// </summary>
        public delegate void GetPassWordDelegate();
        public delegate void OnAuthFpTransResultDelegate(int code);
        public delegate void OnAuthFpTransTimeoutDelegate();
        public delegate void OnConnectStateChangeDelegate(byte state);
        public delegate void OnDeleteFPTransResultDelegate(int code);
        public delegate void OnDeleteFPTransTimeoutDelegate();
        public delegate void OnDeletePassTransResultDelegate(string accountname, string url, string username, int code);
        public delegate void OnDeletePassTransTimeoutDelegate();
        public delegate void OnDumpTriadFinishDelegate(List<Account> accounts);
        public delegate void OnDumpTriadTransResultDelegate(int code);
        public delegate void OnDumpTriadTransTimeoutDelegate();
        public delegate void OnGatherFpPercentDelegate(int percent);
        public delegate void OnGatherFpTransResultDelegate(int code, int index);
        public delegate void OnGatherFpTransTimeoutDelegate();
        public delegate void OnModifyNickNameResultDelegate(int code);
        public delegate void OnModifyNickNameTransTimeoutDelegate();
        public delegate void OnModifyPassFinishDelegate(string url, string username, byte[] encryptedPass);
        public delegate void OnModifyPassTransResultDelegate(int code);
        public delegate void OnModifyPassTransTimeoutDelegate();
        public delegate void OnNotifyDelegate(int code);
        public delegate void OnReadPassFinishDelegate(string password);
        public delegate void OnReadPassTransResultDelegate(int code);
        public delegate void OnReadPassTransTimeoutDelegate();
        public delegate void OnRequestDeviceStateTransSuccessDelegate(byte[] val);
        public delegate void OnRequestDeviceStateTransTimeoutDelegate();
        public delegate void OnResetDeviceTransResultDelegate(int code);
        public delegate void OnResetDeviceTransTimeoutDelegate();
        public delegate void OnSetFPModuleNameResultDelegate(int code);
        public delegate void OnSetFPModuleNameTimeoutDelegate();
        public delegate void OnSynDeviceInfoFinishDelegate(string deviceName, List<FPModuleName> fpModuleName);
        public delegate void OnSynDeviceInfoResultDelegate(int code);
        public delegate void OnSynDeviceInfoTransTimeoutDelegate();
        public delegate void OnUpgradeDevSoftTransResultDelegate(byte fileId, int code);
        public delegate void OnUpgradeDevSoftTransTimeoutDelegate();
        public delegate void OnWritePassFinishDelegate(string url, string username, byte[] encryptedPass);
        public delegate void OnWritePassTransResultDelegate(int code, int index);
        public delegate void OnWritePassTransTimeoutDelegate();
        public delegate void OnWriteUnFinishDelegate(string url, string username, byte[] fp2);
        public delegate void OnWriteUnTransResultDelegate(int code);
        public delegate void OnWriteUnTransTimeoutDelegate();
        public delegate void ShowDelegate();
        public delegate void ShowStoredWebDataDelegate();
        public delegate void ShowTransparentWindowDelegate();
        public delegate void ShowTransprentWindowDelegate();
        public delegate void UpdateDelegate();
        /// <summary>
        /// Because the field is static, every MainFunction instance shares one count, which
        /// MyMessager resets.
        /// </summary>
        private static int iOperCount = 0;
        private static object obj = new object();
        /// <summary>
        /// Fixed at 500 slots; entries stay null until assigned.
        /// </summary>
        public static WebInfo[] infos = new WebInfo[500];
        public static int stroedcount = 0;
    }
}
