/*
 * Receives a device information reply. The base class frames incoming bytes into packets, and
 * OnComDataRecv sorts them by tag. 0xfB data packets collect in mTransTmpRecvedGroup. The next
 * 0xf0 packet triggers an acknowledgement, parsing of the device name and up to three module
 * entries, and notification of every observer TransController holds. Each device packet restarts
 * TransController's mTimerCount at 10, and OnTransTimeout reports a timeout to the same observers.
 */
using System;
using System.Collections.Generic;
using System.Text;

using NoPass.Utils;
using NoPass.Factory;
using NoPass.Data;
using NoPass.Controller;
using NoPass.Observer;

namespace NoPass.Transaction
{
    class SynDeviceInfoTrans : Transaction
    {
        //登录前准备
        private Account mTmpAccount;
        private String mDevicename;
        /// <summary>
        /// Grows by each parsed module entry; nothing in this class clears it, so entries from
        /// several groups accumulate.
        /// </summary>
        private List<FPModuleName> mFPModuleName = new List<FPModuleName>();


        /// <summary>
        /// Only the type is set; the base constructor already starts in SendingGroup with intervals
        /// of 10.
        /// </summary>
        public SynDeviceInfoTrans()
        {
            SetTransType(Util.TransType.DumpTriad);
        }

        /// <summary>
        /// Called by the base GetToSendPacket for each packet taken for sending. Tag 0x0b moves to
        /// SendingGroup, 0xf0 moves to WaitGroupRecvSuccessPack, and any other tag keeps the state.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            switch (packet.getTag())
            {
                //设备请求传输组
                case (byte)0x0b:
                    SetTransState(Util.TransState.SendingGroup);
                    break;
                //设备确认收到传输组
                case (byte)0xf0:
                    SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
            }
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);

            // Copies the packets the base class framed, then empties its list so the next call
            // sees only new ones.
            List<TransPacket> packets = GetRecvedTransPackets();
            ClearRecvedTransPackets();

            byte tag;
            foreach (TransPacket packet in packets)
            {

                tag = packet.getTag();

                switch (tag)
                {
                    //设备确认收到传输开始包
                    case (byte)0xf1:
                        SetTransState(Util.TransState.WaitRecvDataFromDev);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    //设备信息数据包
                    case (byte)0xfB:
                        // Tagging the group 0xfB is what makes HandleRecvedGroup parse it and
                        // isTransFinished return true.
                        mTransTmpRecvedGroup.setTag(packet.getTag());
                        mTransTmpRecvedGroup.addPacket(packet);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    case (byte)0xf0://设备确认成功收到数据区包
                        {
                            mTransTmpRecvedGroup.addPacket(packet);
                            //生成返回包
                            TransPacket success = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] success_pack = success.getPack();
                            //添加命令头，加入发送队列
                            ComController.Instance().
                                SendData(ComPacketFactory.Instance().MakeToSendPack(success_pack));
                            
                            //有数据才进行处理
                            if (mTransTmpRecvedGroup.getPacketCount() != 0)
                            {
                                // Runs after the acknowledgement is queued; the group is then
                                // cleared so the next reply starts empty.
                                HandleRecvedGroup();
                                //清空
                                mTransTmpRecvedGroup.clear();
                            }
                        }
                        break;
                    default:
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                        break;
                }

            }
        }

        /// <summary>
        /// Only a group tagged 0xfB is parsed and ends the transaction; any other group is just
        /// cleared by the caller. On finish, the result observers hear only when packet 0, the
        /// first 0xfB packet, starts with 0x20; the finish observers always hear.
        /// </summary>
        public void HandleRecvedGroup()
        {
            //解析数据
            if(mTransTmpRecvedGroup.getTag() == (byte)0xfB)
            {
                parseRecordFromGroup();
            }

            //一次updatadata的数据是否接收完全  接受完全才能进行下一步处理
            if(isTransFinished())
            {
                Logger.WriteLine("syn device info trans finish");
                SetTransState(Util.TransState.Finish);

                if(mTransTmpRecvedGroup.getPacket(0).getVal()[0] == ((byte)0x20))
                {
                    HandleSynDeviceInfoResult();
                }

                HandleSynDeviceInfoFinish();
            }

        }

        /// <summary>
        /// Joins the values of the 0xfB packets into a zero-filled 600-byte buffer. Byte 2 is the
        /// name length n, and the UTF-8 name starts at byte 3. Up to three entries follow, each
        /// after two bytes whose second is its length c; an entry is an index byte plus c-1 bytes
        /// of UTF-8 name. Example, n=4 and c1=3: name at 3..6, c1 at 8, index at 9, name at 10..11,
        /// c2 at 13, second entry from 14.
        /// </summary>
        public void parseRecordFromGroup()
        {
            Logger.WriteLine("parseAccountFromGroup");        
            int totalGroupVal = 0;
            FPModuleName modulename = new FPModuleName();

            byte[] name = new byte[600];

            for (int i = 0; i < mTransTmpRecvedGroup.getPacketCount(); i++)
            {
                TransPacket p = (TransPacket)mTransTmpRecvedGroup.getPacket(i);

                if (p.getTag() == (byte)0xfB)
                {
                    byte[] val = p.getVal();
                    // Uses the declared length but never more bytes than the packet holds.
                    int len = Math.Min(p.getLen(), val.Length);
                    // Data beyond 600 bytes is cut off; the rest of the buffer stays zero.
                    if (totalGroupVal + len > name.Length)
                    {
                        len = name.Length - totalGroupVal;
                    }
                    for (int j = 0; j < len; j++)
                    {
                        name[totalGroupVal + j] = val[j];
                    }
                    totalGroupVal += len;
                }
            }

            // Bytes not received stay zero, so a short reply reads 0 here and at each entry count,
            // and nothing is taken.
            int devicenamelen = name[2];
            int count1 = 0;
            int count2 = 0;
            int count3 = 0;

            byte[] devicenameByte = new byte[devicenamelen];
            // With length 0, mDevicename keeps its previous value, null if none was parsed.
            if(devicenamelen != 0)
            {
                Array.ConstrainedCopy(name, 3, devicenameByte, 0, devicenamelen);
                mDevicename = Encoding.UTF8.GetString(devicenameByte);
            }


             if(totalGroupVal - 2 - devicenamelen > 0)
             {
                 count1 = name[3 + devicenamelen + 1];
                 if(count1 > 0 && 3 + devicenamelen + 2 + count1 <= name.Length)
                 {
                     byte[] temp = new byte[count1];

                     Array.ConstrainedCopy(name, 3 + devicenamelen + 2, temp, 0, 1);
                     modulename.index = temp[0];
                     if(count1 != 1)
                     {
                         Array.ConstrainedCopy(name, 3 + devicenamelen + 2+1, temp, 0, count1 - 1);
                         modulename.name = Encoding.UTF8.GetString(temp, 0, count1 - 1);
                     }
                     else
                     {
                         modulename.name = "";
                     }
                     mFPModuleName.Add(modulename);

                 }

             }

             if(totalGroupVal - 2 - devicenamelen - count1 > 0)
             {
                 count2 = name[3 + devicenamelen + 2 + count1 + 1];
                 if(count2 > 0 && 3 + devicenamelen + 2 + count1 + 2 + count2 <= name.Length)
                 {
                     byte[] temp = new byte[count2];
                     Array.ConstrainedCopy(name, 3 + devicenamelen + 2 + count1 + 2, temp, 0, 1);
                     modulename.index = temp[0];

                     if(count2 == 1)
                     {
                         modulename.name = "";
                     }
                     else
                     {
                         Array.ConstrainedCopy(name, 3 + devicenamelen + 2 + count1 + 2 + 1, temp, 0, count2 - 1);
                         modulename.name = Encoding.UTF8.GetString(temp, 0, count2 - 1);
                     }

                     mFPModuleName.Add(modulename);
                 }

             }

             // The third count can lie past the buffer. With n, c1 and c2 all 255 its index is
             // 3+255+2+255+2+255+1 = 773, so it is bounds-checked; the second count is at most
             // 516.
             if(totalGroupVal - 2 - devicenamelen - count1 - count2 > 0
                 && 3 + devicenamelen + 2 + count1 + 2 + count2 + 1 < name.Length)
             {
                 count3 = name[3 + devicenamelen + 2 + count1 + 2 + count2 + 1];
                 if(count3 > 0 && 3 + devicenamelen + 2 + count1 + 2 + count2 + 2 + count3 <= name.Length)
                 {
                     byte[] temp = new byte[count3];
                     Array.ConstrainedCopy(name, 3 + devicenamelen + 2 + count1 + 2 + count2 + 2, temp, 0, 1);
                     modulename.index = temp[0];
                     
                       if(count3 == 1)
                       {
                           modulename.name = "";
                       }
                       else
                       {
                           Array.ConstrainedCopy(name, 3 + devicenamelen + 2 + count1 + 2 + count2 + 2 + 1, temp, 0, count3 - 1);
                           modulename.name = Encoding.UTF8.GetString(temp, 0, count3 - 1);
                       }

                     mFPModuleName.Add(modulename);
                 }
             }

        }



        /// <summary>
        /// True only for a 0xfB group, so one data group and its 0xf0 end the transaction.
        /// </summary>
        public bool isTransFinished()
        {
            if(mTransTmpRecvedGroup.getTag() == (byte)0xfB)
            {
                return true;
            }

            return false;
        }

        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> _Observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in _Observers)
            {
                observer.onSynDeviceInfoTransTimeout();
            }
        }

        /// <summary>
        /// Passes the parsed name, possibly null, and the whole accumulated module list.
        /// </summary>
        public void HandleSynDeviceInfoFinish()
        {
            List<TransObserver> _Observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in _Observers)
            {
                observer.onSynDeviceInfoFinish(mDevicename, mFPModuleName);
            }
        }

        /// <summary>
        /// Passes packet 0's first value byte, which the caller has checked is 0x20.
        /// </summary>
        public void HandleSynDeviceInfoResult()
        {
            List<TransObserver> _Observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in _Observers)
            {
                observer.onSynDeviceInfoResult(mTransTmpRecvedGroup.getPacket(0).getVal()[0]);
            }
        }


    }
}
