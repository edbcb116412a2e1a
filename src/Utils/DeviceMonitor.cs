/*
 * Watches WMI for USB controller-device creation and deletion and reacts to one fixed VID/PID
 * pair. On arrival, the SetupAPI registry properties are searched for the matching COM port. That
 * port name is stored in the static SerialPortName and passed to ComController. On removal, the
 * main form's connection icon is switched to the disconnected image, and ComController is told
 * that the stored port has gone.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NoPass.Controller;
using NoPass.Forms;


namespace NoPass.Utils
{
    public class DeviceMonitor
    {
        #region Data members
        private ManagementEventWatcher insertWatcher;
        private ManagementEventWatcher removeWatcher;
        public static string SerialPortName;
        #region Bind Event
        /// <summary>
        /// Each non-null handler gets its own watcher on root\CIMV2. WMI polls for the event at the
        /// given interval. If any step throws, both watchers are stopped and released, and the
        /// method returns false, so a partial setup is never left running.
        /// </summary>
        public bool AddUSBEventWatcher(EventArrivedEventHandler usbInsertHandler,
                                       EventArrivedEventHandler usbRemoveHandler, TimeSpan withinInterval)
        {
            try
            {
                ManagementScope scope = new ManagementScope(@"root\CIMV2");
                scope.Options.EnablePrivileges = true;


                if (usbInsertHandler != null)
                {
                    WqlEventQuery insertQuery = new WqlEventQuery("__InstanceCreationEvent", withinInterval,
                                                                  "TargetInstance isa 'Win32_USBControllerDevice'");
                    insertWatcher = new ManagementEventWatcher(scope, insertQuery);
                    insertWatcher.EventArrived += usbInsertHandler;
                    insertWatcher.Start();
                }


                if (usbRemoveHandler != null)
                {
                    WqlEventQuery removeQuery = new WqlEventQuery("__InstanceDeletionEvent", withinInterval,
                                                                  "TargetInstance isa 'Win32_USBControllerDevice'");
                    removeWatcher = new ManagementEventWatcher(scope, removeQuery);
                    removeWatcher.EventArrived += usbRemoveHandler;
                    removeWatcher.Start();
                }


                return true;
            }
            catch (Exception)
            {
                RemoveUSBEventWatcher();
                return false;
            }
        }
        #endregion

        #region Unbind Event
        /// <summary>
        /// Stops and disposes whichever watchers exist and sets them to null, so calling it twice,
        /// or before setup, does nothing.
        /// </summary>
        public void RemoveUSBEventWatcher()
        {
            if (insertWatcher != null)
            {
                insertWatcher.Stop();
                insertWatcher.Dispose();
                insertWatcher = null;
            }


            if (removeWatcher != null)
            {
                removeWatcher.Stop();
                removeWatcher.Dispose();
                removeWatcher = null;
            }
        }
        #endregion

        #region USB事件处理
        /// <summary>
        /// Pulls the USB controller-device instance out of the event and keeps the text after the
        /// first '=' in its Antecedent and Dependent references, once quotes are removed. For
        /// example, X.DeviceID="ABC" becomes X.DeviceID=ABC, which yields ABC. It returns null for
        /// events about any other class.
        /// </summary>
        public static USBControllerDevice[] WhoUSBControllerDevice(EventArrivedEventArgs e)
        {
            ManagementBaseObject mbo = e.NewEvent["TargetInstance"] as ManagementBaseObject;
            if (mbo != null && mbo.ClassPath.ClassName == "Win32_USBControllerDevice")
            {
                string Antecedent = (mbo["Antecedent"] as string).Replace("\"", string.Empty).Split(new char[] { '=' })[1];
                string Dependent = (mbo["Dependent"] as string).Replace("\"", string.Empty).Split(new char[] { '=' })[1];


                return new USBControllerDevice[] { new USBControllerDevice() { Antecedent = Antecedent, Dependent = Dependent } };
            }
            return null;
        }
        #endregion

        #region USB Hander
        /// <summary>
        /// Matches the first VID/PID pattern found in each device's Dependent text against the one
        /// accepted pair, and stops at the first match. WMI events arrive off the UI thread, so the
        /// icon change is marshalled to the main form through BeginInvoke. Removal passes the port
        /// saved at arrival time, not a newly looked-up one.
        /// </summary>
        public static void USBEventHandler(object sender, EventArrivedEventArgs e)
        {
            if (e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
            {
                foreach (USBControllerDevice device in DeviceMonitor.WhoUSBControllerDevice(e))
                {
                    Match m = Regex.Match(device.Dependent, @"VID_[0-9|A-F]{4}&PID_[0-9|A-F]{4}");
                    if (m.Success && m.ToString().Equals("VID_0451&PID_16AA"))
                    {
                        SerialPortName=GetPortNameFormVidPid("0451","16AA");
                        ComController.Instance().OnDeviceArrive(SerialPortName);
                        break;
                    }
                }
            }
            else if (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent")
            {
                foreach (USBControllerDevice device in DeviceMonitor.WhoUSBControllerDevice(e))
                {

                    Match m = Regex.Match(device.Dependent, @"VID_[0-9|A-F]{4}&PID_[0-9|A-F]{4}");
                    if (m.Success && m.ToString().Equals("VID_0451&PID_16AA"))
                    {
                        MainFunction.Instance().BeginInvoke((Action)(() => MainFunction.Instance().connectState.Image = global::NoPass.Properties.Resources.disconnect));
                        ComController.Instance().OnDeviceLeave(SerialPortName);
                        break;
                    }
                }
            }

        }

        #endregion

        #endregion

        #region 获取设备属性中的com口
        /// <summary>
        /// Enumerates the present USB devices and skips those whose class is not "ports". It stops
        /// at the first port whose hardware ID contains both the VID and the PID, ignoring case,
        /// and then reads that device's friendly name into the shared buffer. The first COMn match
        /// in the buffer is returned; for example, "Serial Device (COM12)" gives COM12. Null is
        /// returned when nothing matches, when no device list can be opened, or when any step
        /// throws.
        /// </summary>
        public static string GetPortNameFormVidPid(string vid, string pid)
        {
            Guid guid = Guid.Empty;
            string strUSB = "USB";
            //串口 GUID {4D36E978-E325-11CE-BFC1-08002BE10318};


            try
            {
                // DIGCF_PRESENT | DIGCF_ALLCLASSES
                IntPtr hDevInfo = HardWareLib.SetupDiGetClassDevs(ref guid, strUSB, System.IntPtr.Zero, 6);


                // An invalid handle value of -1 means no device list was created. Throwing here
                // lands in the catch below, which returns null.
                if (hDevInfo.ToInt64() == -1)
                {
                    throw new Exception("没有该类设备");
                }


                HardWareLib.SP_DEVINFO_DATA deviceInfoData = new HardWareLib.SP_DEVINFO_DATA();
                deviceInfoData.cbSize = 28;
                deviceInfoData.devInst = 0;
                deviceInfoData.classGuid = System.Guid.Empty;
                deviceInfoData.reserved = 0;


                StringBuilder sb = new StringBuilder(1000);
                for (uint i = 0; HardWareLib.SetupDiEnumDeviceInfo(hDevInfo, i, deviceInfoData); i++)
                {
                    HardWareLib.SetupDiGetDeviceRegistryProperty(hDevInfo, deviceInfoData, HardWareLib.SPDRP_CLASS, 0, sb, (uint)sb.Capacity, System.IntPtr.Zero);
                    if (sb.ToString().ToLower() != "ports") { continue; }


                    HardWareLib.SetupDiGetDeviceRegistryProperty(hDevInfo, deviceInfoData, HardWareLib.SPDRP_HARDWAREID, 0, sb, (uint)sb.Capacity, System.IntPtr.Zero);
                    if (sb.ToString().ToLower().Contains(vid.ToLower()) && sb.ToString().ToLower().Contains(pid.ToLower()))
                    {
                        HardWareLib.SetupDiGetDeviceRegistryProperty(hDevInfo, deviceInfoData, HardWareLib.SPDRP_FRIENDLYNAME, 0, sb, (uint)sb.Capacity, System.IntPtr.Zero);
                        break;
                    }
                }


                HardWareLib.SetupDiDestroyDeviceInfoList(hDevInfo);


                string result = sb.ToString();


                // A port number must start with a nonzero digit, so COM0 is never matched, while
                // multi-digit names such as COM10 are.
                string regexpStr = @"(COM[1-9][0-9]*)";
                if (Regex.IsMatch(result, regexpStr, RegexOptions.IgnoreCase))
                {
                    string port = Regex.Match(result, regexpStr, RegexOptions.IgnoreCase).Value;
                    return port.Trim(new char[] { '(', ')' });
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
