/*
 * Holds the constants and native declarations used by the forms and the device monitor: shared RGB
 * colours, Win32 message and hit-test numbers, and P/Invoke signatures for user32 PostMessage and
 * the setupapi device enumeration. Several values appear more than once: WM_NCLBUTTONDOWN 0xA1 is
 * in ConstUtil, Constants, WinMsgType and WM, WM_LBUTTONDOWN 0x201 is in three of them, and
 * HTCAPTION 2 is in three places. A change therefore has to be made in whichever copy the caller
 * reads. The colour fields are static and not readonly, so a change to one is seen by every form
 * that reads it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace NoPass.Utils
{
    /// <summary>
    /// Colours shared by the forms.
    /// </summary>
    public class FormConstUtil
    {
        public static Color lightBlue = Color.FromArgb(230, 243, 252);
        public static Color inBlue = Color.FromArgb(0, 122, 204);
        public static Color closeMouseMoveColor = Color.FromArgb(232, 17, 35);
        public static Color gray = Color.FromArgb(128, 128, 128);
        public static Color safeBoxItemMoveColor = Color.FromArgb(229, 243, 255);
        /// <summary>
        /// MyMenuRender also paints the menu item under the mouse with this colour.
        /// </summary>
        public static Color listSelectColor = Color.FromArgb(204, 232, 255);
        /// <summary>
        /// MyMenuRender forces this text colour on menu items.
        /// </summary>
        public static Color foreColor = Color.FromArgb(51, 51, 51);
        public static Color glassCoverColor = Color.FromArgb(0, 0, 0);
    }

    /// <summary>
    /// Window messages for dragging a borderless form by its body.
    /// </summary>
    public class ConstUtil
    {
        public const int WM_LBUTTONDOWN = 0x201;
        /// <summary>
        /// Posting WM_NCLBUTTONDOWN with HTCAPTION on a mouse-down makes Windows treat the press as
        /// one on the caption, so it starts moving the window.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HTCAPTION = 2;

        /// <summary>
        /// PostMessage queues the message and returns at once, without waiting for the window to
        /// handle it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam);
    }

    public class NoPassConstService
    {
        public const int WM_KEYDOWN = 0x100;
    }

    public class Constants
    {
        /// <summary>
        /// WM_NCHITTEST asks a window which part lies under a point. Answering HTCAPTION lets a
        /// borderless form be dragged.
        /// </summary>
        public const int WM_NCHITTEST = 0x84;
        public const int WM_NCLBUTTONDOWN = 0xA1;
    }

    public enum WinMsgType
    {
        WM_LBUTTONDOWN = 0x201,
        WM_NCLBUTTONDOWN = 0xA1
    }

    public class My32
    {
        public enum HitTest
        {
            HTCAPTION = 2
        }
    }

    public enum WM
    {
        WM_LBUTTONDOWN = 0x201,
        WM_NCLBUTTONDOWN = 0xA1
    }

    public enum HTF
    {
        HTCAPTION = 2
    }

    /// <summary>
    /// The list shown in MainFunction (infotype): 0 is the website list.
    /// </summary>
    public enum InfoType : byte
    {
        WebInfo = 0
    }

    /// <summary>
    /// The setupapi calls DeviceMonitor uses to find the dongle's port by VID and PID.
    /// </summary>
    public class HardWareLib
    {
        /// <summary>
        /// Property codes for SetupDiGetDeviceRegistryProperty: the hardware IDs (a list of
        /// strings, which for USB devices carries the VID and PID), the setup class name and the
        /// friendly name.
        /// </summary>
        public const uint SPDRP_HARDWAREID = 1;
        public const uint SPDRP_CLASS = 7;
        public const uint SPDRP_FRIENDLYNAME = 12;

        /// <summary>
        /// Sequential layout mirrors the native struct. cbSize must be set to the marshalled size
        /// before SetupDiEnumDeviceInfo, or the call fails. Because it is a class, it is passed by
        /// reference without ref.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid classGuid;
            public int devInst;
            public int reserved;
        }

        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, string enumerator, IntPtr hwndParent, uint flags);

        /// <summary>
        /// Returns false once memberIndex passes the last device, which is how an enumeration loop
        /// ends.
        /// </summary>
        [DllImport("setupapi.dll")]
        public static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, SP_DEVINFO_DATA deviceInfoData);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        public static extern bool SetupDiGetDeviceRegistryProperty(IntPtr deviceInfoSet, SP_DEVINFO_DATA deviceInfoData, uint property, uint propertyRegDataType, StringBuilder propertyBuffer, uint propertyBufferSize, IntPtr requiredSize);

        /// <summary>
        /// Frees a list obtained from SetupDiGetClassDevs; each list must be released this way.
        /// </summary>
        [DllImport("setupapi.dll")]
        public static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
    }
}
