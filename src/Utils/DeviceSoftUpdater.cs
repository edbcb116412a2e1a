/*
 * Keeps the remote versions for two software ids, 3 and 2, and compares them with the packages
 * loaded from resources to decide whether an update is due. LoadSoftwareInfo must run first:
 * before it the package list is empty, so NeedUpdate returns false and getPacketCount throws. The
 * single instance is created lazily through Instance().
 */
using NoPass.Controller;
using System.Collections.Generic;

namespace NoPass.Utils
{
    class DeviceSoftUpdater
    {
        private static DeviceSoftUpdater instance;

        /// <summary>
        /// Id 3 maps to mRemoteM0Ver and id 2 to mRemoteM4Ver throughout; both start at 0, so any
        /// package version above 0 counts as newer until a remote version is set.
        /// </summary>
        private byte mRemoteM0Ver;
        private byte mRemoteM4Ver;
        private List<DeviceSoftware> mDeviceSoftwares;
        public static DeviceSoftUpdater Instance()
        {
            if(instance == null)
            {
                instance = new DeviceSoftUpdater();
            }
            return instance;
        }
        protected DeviceSoftUpdater()
        {
            mRemoteM0Ver = 0x0;
            mRemoteM4Ver = 0x0;
            mDeviceSoftwares = new List<DeviceSoftware>();
        }
        public void setM0Ver(byte ver)
        {
            mRemoteM0Ver = ver;
        }
        public void setM4Ver(byte ver)
        {
            mRemoteM4Ver = ver;
        }
        public byte getM0Ver()
        {
            return mRemoteM0Ver;
        }
        public byte getM4Ver()
        {
            return mRemoteM4Ver;
        }
        public void SyncVerToRemote(byte id)
        {
            DeviceSoftware dev = getDeviceSoftwareById(id);
            if(dev != null)
            {
                if(id == 3)
                {
                    // Copies the package version into the stored remote version, so NeedUpdate for
                    // that id returns false afterwards.
                    mRemoteM0Ver = dev.getVer();
                }else if(id == 2)
                {
                    mRemoteM4Ver = dev.getVer();
                }
            }
        }
        public DeviceSoftware getDeviceSoftwareById(byte id)
        {
            // Returns the first match, so loading the info twice adds duplicates that are never
            // reached.
            foreach (DeviceSoftware software in mDeviceSoftwares)
            {
                if (software.getFileId() == id)
                {
                    return software;
                }
            }
            return null;    
        }
        public void LoadSoftwareInfo()
        {
            DeviceSoftware m0Software = new DeviceSoftware(Properties.Resources.M0Filename);
            mDeviceSoftwares.Add(m0Software);

            DeviceSoftware m5Software = new DeviceSoftware(Properties.Resources.M5Filename);
            mDeviceSoftwares.Add(m5Software);
        }
        public bool NeedUpdate()
        {
            bool needUpdate = (this.NeedUpdate((byte)3) || this.NeedUpdate((byte)2));
            return needUpdate;
        }
        public bool NeedUpdate(byte fileId)
        {
            byte localVer = 0;
            DeviceSoftware softWare = getDeviceSoftwareById(fileId);
            if(softWare == null)
            {
                return false;
            }
            if (fileId == 3)
            {
                localVer = mRemoteM0Ver;
            }else if(fileId == 2)
            {
                localVer = mRemoteM4Ver;
            }
            // Only a strictly higher package version triggers an update: package 5 against remote
            // 4 gives true, while package 5 against remote 5 gives false.
            if(softWare.getVer() > localVer)
            {
                return true;
            }
            return false;
        }
        public int update(byte fileId)
        {
            DeviceSoftware dev = getDeviceSoftwareById(fileId);
            return TransController.Instance().UpdateSoftWareTransaction(dev);
        }
        public int getPacketCount(byte fileId)
        {
            DeviceSoftware dev = getDeviceSoftwareById(fileId);
            string name = dev.getFileName();
            int size = 0;
            if (name == Properties.Resources.M0Filename)
            {
                size = Properties.Resources.M0.Length;
            }else if (name == Properties.Resources.M5Filename)
            {
                size = Properties.Resources.M5.Length;
            }
            // Rounds the resource size up to 14-byte chunks: 100 bytes gives 7 full chunks plus a
            // 2-byte remainder, so 8. A file name that matches neither resource gives 0.
            int count = size / 14;
            int remain = size % 14;
            if(remain > 0)
            {
                count++;
            }
            return count;
        }

        public byte getLocalDevVer(byte fileId)
        {
            DeviceSoftware dev = getDeviceSoftwareById(fileId);
            if(dev != null)
            {
                return  dev.getVer();
            }
            // An unknown id also yields 0, the same value as a package version of 0.
            return 0;
        }
    }
}
