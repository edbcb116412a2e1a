/*
 * Keeps a single shared record of the bonded device. Each record is stored as JSON on the first
 * line of a ".dat" file named after the DeviceFileType value. The current-device file lives under
 * the user's Documents\NoPass\Backups folder, and the backup-device file is resolved against the
 * working directory. The un strings, nickname and battery are read from these files on first use
 * and cached in fields afterwards. The class also derives a new un from a six-byte seed and keeps
 * two request index slots used for the forgot-password flow.
 */
using System;
using System.Linq;
using System.Text;

using NoPass.Data;
using NoPass.Secret;
using System.IO;
using NoPass.Utils;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace NoPass.Utils
{
    class DeviceManager
    {
        private static DeviceManager instance = null;
        
        /// <summary>
        /// A null here means "not loaded yet"; once read, an empty string stands for "no file", so
        /// the file is not read again.
        /// </summary>
        private String mUNNew = null;
        private String mUNOld = null;

        private String mConnectedDeviceName;
        private byte[] mConnectedDeviceMac;

        /// <summary>
        /// Holds the cached nickname; null makes GetNickName read the file, and "unknow" is cached
        /// when no device file exists.
        /// </summary>
        public String mNickname;

        private bool mIsSwitchUserState = false;

        //for forgot pass , add index in individual device , record transaction or request index id
        byte mIndex1 = 0x00;
        byte mIndex2 = 0x00;
       
        /// <summary>
        /// Created lazily on first call with no locking, so the first call should come from a
        /// single thread.
        /// </summary>
        public static DeviceManager Instance()
        {
            if(instance == null)
            {
                instance = new DeviceManager();
            }
            return instance;
        }

        private int mBattery = -1;
        private string documentPath = "";

        protected DeviceManager()
        {
             // Environment.SpecialFolder.Personal is the user's Documents folder, and the trailing
             // backslash lets file names be appended directly.
             documentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\NoPass" + "\\Backups\\";

            SetDefaultConnectedInfo();
        }

        public bool IsSwitchUserState()
        {
           return mIsSwitchUserState;
        }

        public void SetIsSwitchUserState(bool state)
        {
            mIsSwitchUserState = state;
        }

        //get current un
        public String GetUNStrFromNewDev()
        {
            //exist un
            if (mUNNew == null)
            {
                NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
                if (device != null)
                    mUNNew = device.getUn();
                else
                    mUNNew = "";
            }

            Logger.WriteLine("getUNStrFromNewDev");
            return mUNNew;
        }//end getUN()


        /// <summary>
        /// 後台中的un，用來當作key生成AES.EncryptWithTmpKey(user.getUn())。
        /// un用來解manipulateCipherData，後台根據user un取出user這筆data再去解資料
        /// 另一個是用fp_2+un，去加解密使用者原密碼
        /// </summary>
        /// <returns></returns>
        public String GetUNStrFromOldDev()
        {
            if (mUNOld == null)
            {
                NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.BackupDevice);
                if (device != null)
                    mUNOld = device.getUn();
                else
                    mUNOld = "";
                    
            }

            Logger.WriteLine("GetUNStrFromOldDev");
            return mUNOld;
        }//end getUN()

        /// <summary>
        /// The un string is UTF-8 encoded and then encrypted with the temporary AES key, so callers
        /// get ciphertext rather than the plain un.
        /// </summary>
        public byte[] GetUNFromOldDev()
        {
            byte[] un = System.Text.Encoding.UTF8.GetBytes( GetUNStrFromOldDev() );

            Logger.WriteLine("getUNFromOldDev from file, length:{0}", un.Length);
            byte[] cipher = AesHelper.Instance().EncryptWithTmpKey(un);

            Logger.WriteLine("getUNFromOldDev encrypt : {0}", BitConverter.ToString(cipher));

            return cipher;
        }

        public byte[] GetUNFromNewDev()
        {
            byte[] un = System.Text.Encoding.UTF8.GetBytes(GetUNStrFromNewDev());
            
            Logger.WriteLine("GetUNFromNewDev from file, length:{0}", un.Length);
            byte[] cipher = AesHelper.Instance().EncryptWithTmpKey(un);
            Logger.WriteLine("GetUNFromNewDev encrypt : {0}", BitConverter.ToString(cipher));

            return cipher;
        }

        /// <summary>
        /// Reads the file on every call without using the cache, so it reflects the latest write.
        /// </summary>
        public bool HasFp2(Util.DeviceFileType fileId)
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(fileId);

            if (device == null || device.getFp2() == null)
                return false;

            return true;
        }

        public byte[] GetBackupFp2()
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Util.DeviceFileType.BackupDevice);

            if (device == null || device.getFp2() == null)
                return null;

            return device.getFp2();
        }

        /// <summary>
        /// The current-device file must already exist, because the loaded record is modified in
        /// place before it is rewritten.
        /// </summary>
        public void UpdateFp2(byte[] fp2)
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            device.setFp2(fp2);
            UpdateDevice(Util.DeviceFileType.CurrentDevice, device);
        }

        //由6byte建立16字元不可逆的un
        public void GenerateUN(byte[] seed)
        {
            // The seed must be exactly six bytes: index 6 - i - 1 reads past the end for shorter
            // seeds and goes negative for longer ones.
            byte[] mSharekey = new byte[seed.Length];
            for (int i = 0; i < seed.Length; i++)
            {
                mSharekey[i] = seed[6 - i - 1]; //seed的byte順序反轉 小端轉大端
            }
            // Example: seed 01 02 03 04 05 06 is reversed to 06-05-04-03-02-01 and becomes
            // "06:05:04:03:02:01" before PBKDF2.
            string hexString = BitConverter.ToString(mSharekey);
            hexString = hexString.Replace("-", ":");
            byte[] cipher = AesHelper.Instance().EncryptPBKDF2(hexString);

            //取固定長度用
            byte[] subValue = new byte[8];
            // The first eight bytes of the PBKDF2 output give 16 lowercase hex characters, which
            // replace the cached new un directly.
            for (int i = 0; i < 8; i++)
            {
                subValue[i] = cipher[i];
            }

            //新的un是由fp0 或 fp1透過 pbkdf2轉成lowercase 取得
            mUNNew = BitConverter.ToString(subValue).Replace("-", "").ToLower();

        }//end generateUN

        public NoPass.Data.Device LoadDeviceInfoFromFile(Util.DeviceFileType fileId)
        {
            string sFile = "";
            // Example: CurrentDevice maps to documentPath + "CurrentDevice.dat", and BackupDevice
            // maps to "BackupDevice.dat" in the working directory.
            if (fileId.Equals(Util.DeviceFileType.CurrentDevice))
            {
                sFile = documentPath + fileId.ToString() + ".dat";
            }
            else
            {
                sFile = fileId.ToString() + ".dat";
            }

            bool fileExist = false;

            try
            {
                fileExist = System.IO.File.Exists(sFile);
                if (!fileExist)
                    return null;
            }
            catch (Exception err)
            {
                Logger.WriteLine(err.ToString());
            }

            // Only the first line is parsed as JSON, and an empty file yields null just like a
            // missing one.
            string[] rows = System.IO.File.ReadAllLines(sFile);

            if (rows.Length == 0)
                return null;

            NoPass.Data.Device device = JsonConvert<NoPass.Data.Device>.JsonToObject(rows[0]);
            return device;
        }

        public void UpdateDevice(Util.DeviceFileType fileId, NoPass.Data.Device device)
        {
            string sFile = "";

            if (fileId.Equals(Util.DeviceFileType.CurrentDevice))
            {
                sFile = documentPath + fileId.ToString() + ".dat";
            }
            else
            {
                sFile = fileId.ToString() + ".dat";
            }

            var jsonStr = JsonConvert<NoPass.Data.Device>.ObjectToJson(device);

            // Passing false overwrites the file. Unlike SaveDevice, write errors here are not
            // caught.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(sFile, false);

            writer.WriteLine(jsonStr);
            writer.Close();
        }

        /// <summary>
        /// Copies the current-device record into the backup file, which GetUNStrFromOldDev and
        /// GetBackupFp2 read from.
        /// </summary>
        public void BackupDeviceInfo()
        {
            NoPass.Data.Device device;

            device = LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);

            UpdateDevice(Util.DeviceFileType.BackupDevice, device);
        }

        public void SaveDevice( Util.DeviceFileType fileId, NoPass.Data.Device device)
        {
            string sFile = "";

            if (fileId.Equals(Util.DeviceFileType.CurrentDevice))
            {
                sFile = documentPath + fileId.ToString() + ".dat";
            }
            else
            {
                sFile = fileId.ToString() + ".dat";
            }

            bool fileExist = false;

            var jsonStr = JsonConvert<NoPass.Data.Device>.ObjectToJson(device);

            // Writes only when the file is missing or its first line differs from the new JSON,
            // which avoids rewriting unchanged data. An existing empty file is left as it is, and
            // any exception is logged and swallowed.
            try
            {
                fileExist = System.IO.File.Exists(sFile);
                if (!fileExist)
                {
                    System.IO.StreamWriter writer = new System.IO.StreamWriter(sFile, false);

                    writer.WriteLine(jsonStr);
                    writer.Close();

                    return;
                }

                string[] rows = System.IO.File.ReadAllLines(sFile);

                 if (rows.Length == 0)
                     return;

                //比對是否與先前存的一樣，否則再寫入
                if (rows[0] != jsonStr)
                {  
                    System.IO.StreamWriter writer = new System.IO.StreamWriter(sFile, false);

                    writer.WriteLine(jsonStr);
                    writer.Close();
                }

                return;
            }
            catch (Exception err)
            {
                Logger.WriteLine(err.ToString());
            }

        }

        /// <summary>
        /// Called from the constructor; when no device file exists, the name and MAC stay null.
        /// </summary>
        public void SetDefaultConnectedInfo()
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                 mConnectedDeviceName = device.getName();
                mConnectedDeviceMac  =  device.getAddress();
            }
        }

        public void SetConnectedDeviceName(String name)
        {
            mConnectedDeviceName = name;
        }

        public String GetConnectedDeviceName()
        {
            return mConnectedDeviceName;
        }

        /// <summary>
        /// A null argument keeps the previous MAC. Otherwise the bytes are copied, so later changes
        /// to the caller's array do not affect the stored MAC.
        /// </summary>
        public void SetConnectedDeviceMac(byte[] mac)
        {
            if (mac != null)
            {
                mConnectedDeviceMac = new byte[mac.Length];
                for (int i = 0; i < mac.Length; i++)
                    mConnectedDeviceMac[i] = mac[i];
            }
        }

        public byte[] GetConnectedDeviceMac()
        {
            return mConnectedDeviceMac;
        }

        public bool HasSaveDevice()
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
            if (device == null)
                return false;

            return true;
        }

        /// <summary>
        /// Rewrites the file only when the name differs; the cached mNickname is left as it is.
        /// </summary>
        public void SyncNickName(string name)
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                if (!name.Equals(device.getName()))
                {
                    device.setName(name);
                    UpdateDevice(Utils.Util.DeviceFileType.CurrentDevice, device);
                }
            }
        }

        //設備暱稱
        public string GetNickName()
        {
            if (mNickname == null)
            {
                NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
                if (device != null)
                    mNickname = device.getName();
                else
                    mNickname = "unknow";
            }

            return mNickname;
        }//end GetNickName

        public void SetNickName(string nickname)
        {
            mNickname = nickname;
        }


        /// <summary>
        /// -1 marks the cache as empty. A value of 50 is cached when no device file exists.
        /// </summary>
        public int GetBattery()
        {
            if (mBattery == -1)
            {
                NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
                if (device == null)
                    mBattery = 50;
                else
                    mBattery = device.getBattery();
            }
            return mBattery;
        }

        /// <summary>
        /// The cache is always updated, but the file is written only when a current-device record
        /// exists.
        /// </summary>
        public void SetBattery(int battery)
        {
            mBattery = battery;
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                device.setBattery(battery);
                UpdateDevice(Utils.Util.DeviceFileType.CurrentDevice, device);
            }
            
        }

        public bool HasBondDevice()
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
            if (device != null)
                return true;

            return false;
        }

        /// <summary>
        /// The given MAC is compared with the address stored in the current-device file, not with
        /// the connected-device field.
        /// </summary>
        public bool IsBondedDevice(byte[] mac)
        {
            NoPass.Data.Device device = LoadDeviceInfoFromFile(Utils.Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                if (Utils.Util.IsSameArray(mac, device.getAddress()))
                    return true;
                else
                    return false;
            }
            return false;
        }


        public void setIndex1(byte index1)
        {
            mIndex1 = index1;
        }

        public void setIndex2(byte index2)
        {
            mIndex2 = index2;
        }

        /// <summary>
        /// Both 0x00 and 0xFF mark a slot as unused, and setIndex only replaces a slot that is
        /// already in use. Example: with mIndex1 = 0x00 and mIndex2 = 0x03, setIndex(0x05) sets
        /// mIndex2; with both slots unused, nothing changes.
        /// </summary>
        public void setIndex(byte index)
        {
            if (mIndex1 != 0x00 && mIndex1 != 0xFF)
                mIndex1 = index;
            else if (mIndex2 != 0x00 && mIndex2 != 0xFF)
                mIndex2 = index;
        }

        /// <summary>
        /// Reads the same slot that setIndex would write: the first slot that is neither 0x00 nor
        /// 0xFF, or 0x00 when both are unused.
        /// </summary>
        public byte getIndex()
        {
            if (mIndex1 != 0x00 && mIndex1 != 0xFF)
                return mIndex1;
            else if (mIndex2 != 0x00 && mIndex2 != 0xFF)
                return mIndex2;
            else
                return 0x00;
        }

    }//end class
}
