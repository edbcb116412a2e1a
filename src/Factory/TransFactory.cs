/*
 * Builds the command transactions sent to the device. Each Make method creates a specific
 * transaction object and asks the TransGroupFactory singleton for a header group that comes first.
 * It then appends data groups in a fixed order: url, username, a password group built with a key,
 * a random group or a file image. The group tags 16, 18, 20 and 22 are chosen here. Several
 * methods call AesHelper.Instance().Get16ByteRandom() before building the groups after it.
 * Firmware upgrade and file recovery share one layout: a header group with length, file id,
 * version and checksum, then the image. Recovery images are assembled here from DeviceManager data
 * or from the saved backup account list.
 */
using NoPass.Controller;
using NoPass.Data;
using NoPass.Secret;
using NoPass.Transaction;
using NoPass.Utils;
using System;
using System.Collections.Generic;
using System.Text;

namespace NoPass.Factory
{
    /// <summary>
    /// 事物工厂
    /// </summary>
    public class TransFactory
    {
        #region 单例模式
        private static TransFactory instance = null;
        /// <summary>
        /// Returns the one shared factory, creating it on the first call; every later call gets the
        /// same object.
        /// </summary>
        public static TransFactory Instance()
        {
            if (instance == null)
            {
                instance = new TransFactory();
            }
            return instance;
        }
        /// <summary>
        /// Protected, so outside code has to go through Instance() while subclasses can still
        /// construct.
        /// </summary>
        protected TransFactory() { }
        #endregion

        #region 请求设备状态事物
        public Transaction.Transaction MakeRequestDeviceStateTrans()
        {
            Logger.WriteLine("TransFactory MakeRequestDeviceStateTrans");
            // Starts a fresh device-state query, so the retry counter kept on TransController is
            // reset to zero here before the transaction is built.
            TransController.Instance().mDeviceStateTransRetryCount = 0;//记录重试次数
            DeviceStateTrans deviceStateTrans = new DeviceStateTrans();
            // A device-state query is just one header group from TransGroupFactory, with no data
            // groups after it.
            TransGroup deviceStateGroup = TransGroupFactory.Instance().MakeRequestDeviceStateGroup();
            deviceStateTrans.AddGroup(deviceStateGroup);
            return deviceStateTrans;
        }
        #endregion

        #region 请求设备状态事物retry
        /// <summary>
        /// Builds the same single-group transaction as MakeRequestDeviceStateTrans but leaves
        /// TransController's retry counter untouched, so a resend keeps the count already reached.
        /// </summary>
        public Transaction.Transaction MakeRequestDeviceStateRetryTrans()
        {
            Logger.WriteLine("TransFactory MakeRequestDeviceStateTrans");

            DeviceStateTrans deviceStateTrans = new DeviceStateTrans();
            TransGroup deviceStateGroup = TransGroupFactory.Instance().MakeRequestDeviceStateGroup();
            deviceStateTrans.AddGroup(deviceStateGroup);
            return deviceStateTrans;
        }
        #endregion

        #region 请求采集指纹状态事物
        public Transaction.Transaction MakeRequestGatherStateTrans()
        {
            Logger.WriteLine("TransFactory MakeRequestGatherStateTrans");
            GatherStateTrans gatherStateTrans = new GatherStateTrans();
            // The gather-state request is likewise one header group and nothing else.
            TransGroup deviceStateGroup = TransGroupFactory.Instance().MakeRequestGatherStateGroup();
            gatherStateTrans.AddGroup(deviceStateGroup);
            return gatherStateTrans;
        }
        #endregion

        #region 请求采集指纹事物
        public Transaction.Transaction MakeGatherFpTrans()
        {
            Logger.WriteLine("TransFactory MakeGatherFpTrans");
            GatherFpTrans gatherFpTrans = new GatherFpTrans();
            // Fingerprint gathering sends only its header group; progress and results come back
            // through the transaction object.
            TransGroup deviceStateGroup = TransGroupFactory.Instance().MakeRequestGatherFpGroup();
            gatherFpTrans.AddGroup(deviceStateGroup);
            return gatherFpTrans;
        }
        #endregion

        #region 请求认证指纹事物
        public Transaction.Transaction MakeAuthFpTrans()
        {
            Logger.WriteLine("TransFactory MakeAuthFpTrans");
            AuthFpTrans authFpTrans = new AuthFpTrans();
            // Fingerprint authentication is also a single header group.
            TransGroup deviceStateGroup = TransGroupFactory.Instance().MakeRequestAuthFpGroup();
            authFpTrans.AddGroup(deviceStateGroup);
            return authFpTrans;
        }
        #endregion

        #region 写入密码
        public Transaction.Transaction MakeWritePassTrans(string accountname,string url, string username, string password)
        {
            Logger.WriteLine("TransFactory MakeWritePassTrans url :" + url + ", username:" + username);
            // Only url and username are kept on the transaction object; the username is not sent
            // as a group in this request.
            WritePassTrans writePassTrans = new WritePassTrans(url, username);
            TransGroup writePassGroup = TransGroupFactory.Instance().MakeRequestWritePassGroup();
            writePassTrans.AddGroup(writePassGroup);
            // Groups are appended in this order: write header, url under tag 16, password through
            // MakeGroupWithKey under tag 18, then a random group.
            TransGroup urlGroup = TransGroupFactory.Instance().MakeGroup((byte)16, url);
            writePassTrans.AddGroup(urlGroup);
            TransGroup passwordGroup = TransGroupFactory.Instance().MakeGroupWithKey((byte)18, password);
            writePassTrans.AddGroup(passwordGroup);
            TransGroup randomGroup = TransGroupFactory.Instance().MakeRandomGroup();
            writePassTrans.AddGroup(randomGroup);
            return writePassTrans;
        }
        #endregion

        #region 写入无密码
        public Transaction.Transaction MakeWriteUnTrans(string accountname,string url, string username, string nickname)
        {
            Logger.WriteLine("TransFactory MakeWriteUnTrans");
            byte[] fixbytes = new byte[] 
            {
              0x91
            };
            // The url argument is overwritten with a one-character string made from the single
            // byte 0x91 by the platform default encoding, so the caller's url never reaches the
            // transaction or its groups.
            url = System.Text.Encoding.Default.GetString(fixbytes);

            WriteUnTrans writeUnTrans = new WriteUnTrans(url, username);
           
            // Reuses the write-password header. The url group comes from MakeUrlGroupForUn with no
            // string, and the nickname goes under tag 20, where other methods put the username.
            TransGroup writePassGroup = TransGroupFactory.Instance().MakeRequestWritePassGroup();
            writeUnTrans.AddGroup(writePassGroup);
            TransGroup urlGroup = TransGroupFactory.Instance().MakeUrlGroupForUn((byte)16);
            writeUnTrans.AddGroup(urlGroup);
            TransGroup nicknameGroup = TransGroupFactory.Instance().MakeNickNameGroup((byte)20, nickname);
            writeUnTrans.AddGroup(nicknameGroup);
            return writeUnTrans;
        }
        #endregion

        #region 读取密码
        public Transaction.Transaction MakeReadPassTrans(string url, string username)
        {
            Logger.WriteLine("TransFactory MakeReadPassTrans");
            ReadPassTrans readPassTrans = new ReadPassTrans();
            // Url and username are set by field assignment rather than through a constructor. They
            // are also sent as tag 16 and tag 20 groups below.
            readPassTrans.mUrl = url;
            readPassTrans.mUsername = username;
            TransGroup readPassGroup = TransGroupFactory.Instance().MakeRequestReadPassGroup();
            readPassTrans.AddGroup(readPassGroup);
            TransGroup urlGroup = TransGroupFactory.Instance().MakeGroup((byte)16, url);
            readPassTrans.AddGroup(urlGroup);
            TransGroup usernameGroup = TransGroupFactory.Instance().MakeGroup((byte)20, username);
            readPassTrans.AddGroup(usernameGroup);
            // The return value is discarded. The call is placed ahead of MakeGroupWithTmpKey and
            // MakeRandomGroup, so any state it sets in AesHelper exists before those groups are
            // built.
            AesHelper.Instance().Get16ByteRandom();
            // The device UN string from DeviceManager goes under tag 18 through
            // MakeGroupWithTmpKey, not the MakeGroupWithKey used when writing passwords.
            TransGroup encryptedUNGroup = TransGroupFactory.Instance().MakeGroupWithTmpKey((byte)18, DeviceManager.Instance().GetUNStrFromNewDev());
            readPassTrans.AddGroup(encryptedUNGroup);
            TransGroup randomGroup = TransGroupFactory.Instance().MakeRandomGroup();
            readPassTrans.AddGroup(randomGroup);
            return readPassTrans;
        }
        #endregion

        #region 读取密码(通过 Fp3.0)
        /// <summary>
        /// This overload names the entry by index and an isAuth flag, both passed into the header
        /// group. No url, username or UN groups are sent, only the header and a random group.
        /// </summary>
        public Transaction.Transaction MakeReadPassTrans(byte index , byte isAuth)
        {
            Logger.WriteLine("TransFactory MakeReadPassTrans");
            ReadPassTrans readPassTrans = new ReadPassTrans();
            TransGroup readPassGroup = TransGroupFactory.Instance().MakeRequestReadPassGroup(index, isAuth);
            readPassTrans.AddGroup(readPassGroup);
            AesHelper.Instance().Get16ByteRandom();
            TransGroup randomGroup = TransGroupFactory.Instance().MakeRandomGroup();
            readPassTrans.AddGroup(randomGroup);
            return readPassTrans;
        }
        #endregion

        #region 一键登录
        public Transaction.Transaction MakeWatchPassTrans(string url, string username)
        {
            Logger.WriteLine("TransFactory MakeWatchPassTrans");
            // Same group layout as the url/username MakeReadPassTrans, but the groups are wrapped
            // in a WatchPassTrans instead of a ReadPassTrans.
            WatchPassTrans watchPassTrans = new WatchPassTrans(url, username);
            TransGroup readPassGroup = TransGroupFactory.Instance().MakeRequestReadPassGroup();
            watchPassTrans.AddGroup(readPassGroup);
            TransGroup urlGroup = TransGroupFactory.Instance().MakeGroup((byte)16, url);
            watchPassTrans.AddGroup(urlGroup);
            TransGroup usernameGroup = TransGroupFactory.Instance().MakeGroup((byte)20, username);
            watchPassTrans.AddGroup(usernameGroup);
            AesHelper.Instance().Get16ByteRandom();
            TransGroup encryptedUNGroup = TransGroupFactory.Instance().MakeGroupWithTmpKey((byte)18, DeviceManager.Instance().GetUNStrFromNewDev());
            watchPassTrans.AddGroup(encryptedUNGroup);
            TransGroup randomGroup = TransGroupFactory.Instance().MakeRandomGroup();
            watchPassTrans.AddGroup(randomGroup);
            return watchPassTrans;
        }
        #endregion

        #region 修改密码
        public Transaction.Transaction MakeModifyPassTransaction(byte index, string url, string username, string password)
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory makeModifyPassTransaction()");
            ModifyPassTrans transaction = new ModifyPassTrans(url, username);
            // The entry to change is picked by index in the header. The url and new password then
            // follow as in MakeWritePassTrans, with no username group.
            TransGroup modifyPassGroup = TransGroupFactory.Instance().MakeModifyPassRequestGroup(index);
            transaction.AddGroup(modifyPassGroup);
            TransGroup urlGroup = TransGroupFactory.Instance().MakeGroup((byte)16, url);
            transaction.AddGroup(urlGroup);
            TransGroup passwordGroup = TransGroupFactory.Instance().MakeGroupWithKey((byte)18, password);
            transaction.AddGroup(passwordGroup);
            TransGroup randomGroup = TransGroupFactory.Instance().MakeRandomGroup();
            transaction.AddGroup(randomGroup);
            return transaction;
        }
        #endregion

        #region 删除密码(通过fpno 和 index 来删除)
        public Transaction.Transaction MakeDeletePassTransaction(byte type, byte index)
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeDeletePassTransaction()");
            // This overload addresses the entry by type and index. Both values are kept on the
            // transaction and go into the single delete header group.
            DeletePassTrans transaction = new DeletePassTrans(type, index);
            TransGroup deletePassGroup = TransGroupFactory.Instance().MakeDeletePassGroup(type, index);
            transaction.AddGroup(deletePassGroup);
            return transaction;
        }
        #endregion

        #region 删除密码
        public Transaction.Transaction MakeDeletePassTransaction(string accountname, string url, string username)
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeDeletePassTransaction()");
            DeletePassTrans transaction = new DeletePassTrans(accountname, url, username);
            // This overload addresses the entry by url and username sent as tag 16 and tag 20
            // groups. The header takes no index, and accountname is kept only on the transaction
            // object.
            TransGroup deletePassGroup = TransGroupFactory.Instance().MakeDeletePassGroup();
            transaction.AddGroup(deletePassGroup);
            TransGroup urlGroup = TransGroupFactory.Instance().MakeGroup((byte)16, url);
            transaction.AddGroup(urlGroup);
            TransGroup usernameGroup = TransGroupFactory.Instance().MakeGroup((byte)20, username);
            transaction.AddGroup(usernameGroup);
            return transaction;
        }
        #endregion

        #region 印迹备份
        public Transaction.Transaction MakeDumpTriadTransaction()
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeDumpTriadTransaction()");
            DumpTriadTrans dumpTriadTrans = new DumpTriadTrans();
            // The backup dump request is one header group with no data groups.
            TransGroup transGroup = TransGroupFactory.Instance().MakeDumpTriadPassGroup();
            dumpTriadTrans.AddGroup(transGroup);
            return dumpTriadTrans;
        }
        #endregion

        #region syn deviceinfo
        public Transaction.Transaction MakeSynDeviceInfoTransaction()
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeModifyNickNameTransaction()");
            SynDeviceInfoTrans synDeviceInfoTransaction = new SynDeviceInfoTrans();
            // Device-info sync sends only its header group.
            TransGroup synDeviceInfoGroup = TransGroupFactory.Instance().MakeSynDeviceInfoGroup();
            synDeviceInfoTransaction.AddGroup(synDeviceInfoGroup);
            return synDeviceInfoTransaction;
        }
        #endregion

        #region reset device
        public Transaction.Transaction MakeResetDeviceTransaction()
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeResetDeviceTransaction()");
            ResetDeviceTrans resetDeviceTransaction = new ResetDeviceTrans();
            // Device reset sends only its header group.
            TransGroup resetDeviceGroup = TransGroupFactory.Instance().MakeResetDeviceGroup();
            resetDeviceTransaction.AddGroup(resetDeviceGroup);
            return resetDeviceTransaction;
        }
        #endregion

        #region modify device nickname
        public Transaction.Transaction MakeModifyNickNameTransaction(string nickname)
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeModifyNickNameTransaction()");
            ModifyNickNameTrans modifyNickNameTransaction = new ModifyNickNameTrans(nickname);
            TransGroup modifyNickNameGroup = TransGroupFactory.Instance().MakeModifyNickNameGroup();
            modifyNickNameTransaction.AddGroup(modifyNickNameGroup);
            // The nickname is both kept on the transaction and sent as a tag 20 group after the
            // header.
            TransGroup nicknameGroup = TransGroupFactory.Instance().MakeGroup((byte)20, nickname);
            modifyNickNameTransaction.AddGroup(nicknameGroup);
            return modifyNickNameTransaction;
        }
        #endregion

        #region set fp module name
        public Transaction.Transaction MakeSetFPModuleNameTransaction(byte index, string fpmodulename)
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeSetFPModuleNameTransaction()");
            SetFPModuleNameTrans setFPModuleNameTrans = new SetFPModuleNameTrans(fpmodulename);
            // The index goes into the header to pick the fingerprint module. The name is sent as a
            // tag 20 group and kept on the transaction, but the index is not.
            TransGroup setFPModuleNameGroup = TransGroupFactory.Instance().MakeSetFPModuleNameGroup(index);
            setFPModuleNameTrans.AddGroup(setFPModuleNameGroup);
            TransGroup fpmodulenameGroup = TransGroupFactory.Instance().MakeGroup((byte)20, fpmodulename);
            setFPModuleNameTrans.AddGroup(fpmodulenameGroup);
            return setFPModuleNameTrans;
        }
        #endregion


        #region delete device fp
        public Transaction.Transaction MakeDeleteFPTransaction(byte index)
        {
            NoPass.Utils.Logger.WriteLine("TransactionFactory MakeDeleteFPTransaction()");
            DeleteFPTrans deleteFPTransaction = new DeleteFPTrans(index);
            // The index is both kept on the transaction and placed in the single delete header
            // group.
            TransGroup deleteFPGroup = TransGroupFactory.Instance().MakeDeleteFPGroup(index);
            deleteFPTransaction.AddGroup(deleteFPGroup);
            return deleteFPTransaction;
        }
        #endregion

        #region update firmware
        public UpgradeDevSoftTrans MakeUpgradeDevSoftTrans(DeviceSoftware software)
        {
            Logger.WriteLine("TransactionFactory MakeUpgradeDevSoftTrans()");
            // The transaction is keyed by the software's file id. The image bytes come from
            // embedded resources chosen by file name, not from the DeviceSoftware object.
            UpgradeDevSoftTrans trans = new UpgradeDevSoftTrans(software.getFileId());
            string fileName = software.getFileName();
            // If the file name matches neither M0Filename nor M5Filename, this 100-byte zeroed
            // array is what gets checksummed and sent, with filelen left at 0.
            byte[] fileimg = new byte[100];
            Int16 filelen = 0;
            if (fileName == NoPass.Properties.Resources.M0Filename)
            {
                fileimg = new byte[NoPass.Properties.Resources.M0.Length];
                // The cast keeps only the low 16 bits of the length. A 1000-byte image gives 1000,
                // but 40000 bytes would give -25536.
                filelen = (Int16)NoPass.Properties.Resources.M0.Length;
                fileimg = NoPass.Properties.Resources.M0;
            }
            else if (fileName == NoPass.Properties.Resources.M5Filename)
            {
                fileimg = new byte[NoPass.Properties.Resources.M5.Length];
                filelen = (Int16)NoPass.Properties.Resources.M5.Length;
                fileimg = NoPass.Properties.Resources.M5;
            }
            Logger.WriteLine("img {0}", software.getFileId() + " len=" + fileimg.Length);
            // Only the first of the four checksum bytes is filled, from Util.GetCheckSum over the
            // image; the other three stay zero.
            byte[] checkSum = new byte[4];
            checkSum[0] = Util.GetCheckSum(fileimg);
            byte ver = software.getVer();
            // The header group carries length, file id, version and checksum, and the tag 22 group
            // with the whole image follows it.
            TransGroup group1 = TransGroupFactory.Instance().MakeUpdateSoftWareGroup(filelen, software.getFileId(), ver, checkSum);
            trans.AddGroup(group1);
            Logger.WriteLine("TransactionFactory make img group");
            TransGroup group2 = TransGroupFactory.Instance().MakeGroup((byte)22, fileimg);
            trans.AddGroup(group2);
            return trans;
        }
        #endregion

        #region 印记文件迁移(主文件. 备份文件)
        //主要用来做主备文件迁移
        public UpgradeDevSoftTrans MakeRecoverFileTransaction(byte fileId)
        {
            Logger.WriteLine("TransactionFactory MakeRecoverFileTransaction()");
            // Reuses the upgrade transaction type with the given fileId. The image is built in
            // this method instead of loaded from resources.
            UpgradeDevSoftTrans trans = new UpgradeDevSoftTrans(fileId);
            byte[] fileimg = null;

            // For file id 0x91 the image is the AesHelper random bytes, old UN, new UN and backup
            // fingerprint feature, joined in that order with no separators or length fields. For
            // example, parts of 16, 8, 8 and 500 bytes give a 532-byte image with the new UN
            // starting at offset 24.
            if (fileId == 0x91)
            {
                // Get16ByteRandom is called before GetEncryptRandom, whose bytes lead the image.
                AesHelper.Instance().Get16ByteRandom();
                byte[] r = AesHelper.Instance().GetEncryptRandom();
                byte[] oldUN = DeviceManager.Instance().GetUNFromOldDev();
                byte[] newUN = DeviceManager.Instance().GetUNFromNewDev();
                byte[] fp2Fea = DeviceManager.Instance().GetBackupFp2();//fingerprint featrue of fp2
                // Any missing part ends the method with null rather than a shorter image, so
                // callers have to check the result. The random bytes have already been fetched by
                // this point.
                if (oldUN == null)
                {
                    Logger.WriteLine("no old UN, return null!!!");
                    return null;
                }
                if (newUN == null)
                {
                    Logger.WriteLine("no new UN, return null!!!");
                    return null;
                }
                if (fp2Fea == null)
                {
                    Logger.WriteLine("no FP2, return null!!!");
                    return null;
                }

                // count is the running write offset across all four parts.
                int count = 0;
                fileimg = new byte[r.Length + oldUN.Length + newUN.Length + fp2Fea.Length];
                for (int i = 0; i < r.Length; i++)
                {
                    fileimg[count++] = r[i];
                }
                for (int i = 0; i < oldUN.Length; i++)
                {
                    fileimg[count++] = oldUN[i];
                }
                for (int i = 0; i < newUN.Length; i++)
                {
                    fileimg[count++] = newUN[i];
                }
                for (int i = 0; i < fp2Fea.Length; i++)
                {
                    fileimg[count++] = fp2Fea[i];
                }
            }
            else if (fileId == 0x90)
            {
                // For file id 0x90 the image comes from the saved backup account list; a null
                // there is caught by the check below.
                fileimg = getTraidFileContent();
            }
            // Catches both a null from getTraidFileContent and any file id other than 0x90 or
            // 0x91, which leave fileimg null.
            if (fileimg == null)
            {
                Logger.WriteLine("no file, id:{0}", fileId);
                return null;
            }
            Int16 filelen = (Int16)fileimg.Length;
            Logger.WriteLine("img {0}", fileId + " len=" + fileimg.Length);
            byte[] checkSum = new byte[4];
            checkSum[0] = Util.GetCheckSum(fileimg);
            // A recovery image's header always carries version 0, while upgrades use the
            // software's version.
            byte ver = 0;
            TransGroup group1 = TransGroupFactory.Instance().MakeUpdateSoftWareGroup(filelen, fileId, ver, checkSum);
            trans.AddGroup(group1);
            Logger.WriteLine("TransactionFactory make img group");
            TransGroup group2 = TransGroupFactory.Instance().MakeGroup((byte)22, fileimg);
            trans.AddGroup(group2);
            return trans;
        }

        /// <summary>
        /// Serializes the backup accounts into the recovery image: a 4-byte header, then for each
        /// entry a 4-byte length key, the url in UTF-8 and the raw password bytes. A first pass
        /// sums the sizes so the buffer is exact, and a second pass copies the bytes in.
        /// </summary>
        private byte[] getTraidFileContent()
        {
            int traidContentLen = 0;
            byte[] traidContent = null;

            //包内容： 4个字节的包头 + n个键值对 
            //4个字节存放密码对数n ， 例如  00 00 00 02
            byte[] headBytes = new byte[4];

            // A null list makes this return null, and the 0x90 recovery then returns null as well.
            List<URLUserNameInfo> data = Util.GetUserData("BackupUserData.dat");
            if (data == null)
            {
                return null;
            }
            else
            {
                // Only the last header byte holds the entry count, so the count reads big-endian
                // and fits in one byte. Two entries give 00 00 00 02, 300 entries would give 00 00
                // 00 2C, and an empty list gives a 4-byte image of zeros.
                headBytes[3]=(byte)data.Count;


                traidContentLen += 4;
                for (int i = 0; i < data.Count; i++)
                {
                    try
                    {
                        URLUserNameInfo info = data[i];
                        //每一个密码： 
                        //  4个字节的长度信息key(2个字节的password长度信息L2， 2个字节的url长度信息L1)  + 长度为L1的url + 长度为L2的password

                        traidContentLen += 4;  //4个字节的长度信息key(2个字节的password长度信息L2， 2个字节的url长度信息L1)
                        // The url length counts UTF-8 bytes, not characters, matching what the
                        // second pass copies. A url with one Chinese character adds 3.
                        traidContentLen += Encoding.UTF8.GetBytes(info.url).Length;  //长度为L1的url
                        traidContentLen += info.password.Length; //长度为L2的password
                    }
                    catch (Exception e)
                    {
                        // An entry that throws is logged, and the loop goes on with the next one.
                        Logger.WriteLine("Exception:{0}", e);
                    }

                }

                // Example: one entry with url a.com and a 16-byte password needs 4 + 4 + 5 + 16 =
                // 29 bytes.
                traidContent = new byte[traidContentLen];

                // A single write offset runs through the header and then every entry.
                int traidContent_i = 0;
                for (int bIndex = 0; bIndex < 4; bIndex++)
                {
                    traidContent[traidContent_i++] = headBytes[bIndex];
                }



                // Reused for every entry and fully overwritten each time before it is copied.
                byte[] usernameAndPasswordLenBytes = new byte[4];

                for (int i = 0; i < data.Count; i++)
                {
                    try
                    {
                        URLUserNameInfo info = data[i];

                        byte[] urlBytes = Encoding.UTF8.GetBytes(info.url);
                        byte[] passwordBytes = info.password;
                        // BitConverter returns the int lengths in the machine's byte order, and
                        // only the first two bytes of each are kept. On a little-endian host, a
                        // 16-byte password and a 5-byte url give the key 10 00 05 00, and lengths
                        // above 65535 lose their high bits.
                        byte[] passLenBytes = BitConverter.GetBytes(info.password.Length);
                        byte[] urlLenBytes = BitConverter.GetBytes(urlBytes.Length);

                        // The password length comes before the url length in the key, even though
                        // the url bytes come before the password bytes in the body.
                        usernameAndPasswordLenBytes[0] = passLenBytes[0];
                        usernameAndPasswordLenBytes[1] = passLenBytes[1];
                        usernameAndPasswordLenBytes[2] = urlLenBytes[0];
                        usernameAndPasswordLenBytes[3] = urlLenBytes[1];

                        for (int bIndex = 0; bIndex < 4; bIndex++)
                        {
                            traidContent[traidContent_i++] = usernameAndPasswordLenBytes[bIndex];
                        }
                        // The url bytes, then the password bytes, follow the key directly with no
                        // padding.
                        for (int bIndex = 0; bIndex < urlBytes.Length; bIndex++)
                        {
                            traidContent[traidContent_i++] = urlBytes[bIndex];
                        }
                        for (int bIndex = 0; bIndex < passwordBytes.Length; bIndex++)
                        {
                            traidContent[traidContent_i++] = passwordBytes[bIndex];
                        }

                    }
                    catch (Exception e)
                    {
                        Logger.WriteLine("Exception:{0}", e);
                    }
                }
            }
            // Null when no account list was loaded, otherwise the filled buffer.
            return traidContent;
        }
        #endregion
    }
}
