/*
 * Receives the device's stored accounts one field at a time and gathers them into a list. Incoming
 * packets are buffered into mTransTmpRecvedGroup until a 0xF0 packet closes the group. Each closed
 * group is acknowledged with a receive-success packet and then parsed by its tag: 0x10 starts a
 * new Account with its URL, 0x14 adds the username, and 0x15 adds the password and stores the
 * account. A 0xF7 group ends the transfer and publishes the account list when its first value byte
 * is 0x20, then reports that byte as the result.
 */
using NoPass.Controller;
using NoPass.Data;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Utils;
using System;
using System.Collections.Generic;
using System.Text;

namespace NoPass.Transaction
{
    public class DumpTriadTrans : NoPass.Transaction.Transaction
    {
        /// <summary>
        /// The account being filled in; it is replaced on each 0x10 group, so accounts already
        /// added to mAccounts are not overwritten by later fields.
        /// </summary>
        Account mTmpAccount;
        List<Account> mAccounts = new List<Account>();

        public DumpTriadTrans()
        {
            this.SetTransType(Util.TransType.DumpTriad);
        }

        public override void UpdateTransState(TransPacket packet)
        {
            // Tags other than 0x07 and 0xF0 leave the state as the base method set it.
            base.UpdateTransState(packet);
            byte tag = packet.getTag();
            switch (tag)
            {
                case 0x07:
                    {
                        this.SetTransState(Util.TransState.SendingGroup);
                        break;
                    }
                case 0xF0:
                    {
                        this.SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                        break;
                    }
            }
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);
            List<TransPacket> packets = this.GetRecvedTransPackets();
            ClearRecvedTransPackets();

            foreach (TransPacket packet in packets)
            {

                byte tag = packet.getTag();
                switch (tag)
                {
                    case 0x10:
                    case 0x14:
                    case 0x15:
                    case 0xF7:
                        {
                            // The group takes the tag of its latest data packet, and mTimerCount
                            // is set back to 10 as each data packet arrives.
                            this.mTransTmpRecvedGroup.setTag(tag);

                            this.mTransTmpRecvedGroup.addPacket(packet);
                            this.SetTransState(Util.TransState.WaitGroupSendFinish);
                            TransController.Instance().mTimerCount = 10;
                            break;
                        }
                    case 0xF1:
                        {
                            this.SetTransState(Util.TransState.SendingGroup);
                            TransController.Instance().mTimerCount = 10;
                            break;
                        }
                    case 0xF0:
                        {
                            this.mTransTmpRecvedGroup.addPacket(packet);

                            // The success packet is sent before the group is parsed, so the
                            // acknowledgement goes out even if parsing later throws.
                            TransPacket packetSuccess = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] successData = packetSuccess.getPack();
                            Logger.WriteLine("DumpTriadTrans SendData");
                            ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(successData));
                            if (this.mTransTmpRecvedGroup.getPacketCount() == 0)
                            {
                                continue;
                            }
                            HandleRecvedGroup();
                            // Clearing after handling lets the next group start empty; its tag is
                            // set again by its first data packet.
                            this.mTransTmpRecvedGroup.clear();
                            break;
                        }
                    default:
                        {
                            Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                            break;
                        }
                }
            }
        }
        public void HandleRecvedGroup()
        {
            if (mTransTmpRecvedGroup.getTag() == 0x10)
            {
                // Each account's fields are expected in the order 0x10, 0x14, 0x15, since only a
                // 0x10 group creates mTmpAccount.
                mTmpAccount = new Account("", "", null);
                string url = parseRecordFromGroup("url");
                Console.WriteLine("url----------------------------------------------------");
                Console.WriteLine(url);
                Logger.WriteLine("app--------url:{0}", url);
                mTmpAccount.setUrl(url);
            }
            if (mTransTmpRecvedGroup.getTag() == 0x14)
            {
                string username = parseRecordFromGroup("username");
                Logger.WriteLine("app--------username:{0}", username);
                mTmpAccount.setUsername(username);
            }
            if (mTransTmpRecvedGroup.getTag() == 0x15)
            {
                byte[] data = mTransTmpRecvedGroup.getVal();
                Logger.WriteLine("app--------backpass length:{0}", data == null ? 0 : data.Length);
                mTmpAccount.setPassword(data);
                // Only the password group adds the account, so a record whose 0x15 group never
                // arrives is left out of the list.
                mAccounts.Add(mTmpAccount);

            }
            if (isTransFinished())
            {
                Logger.WriteLine("Dump trans finish");
                this.SetTransState(Util.TransState.Finish);
                // Value byte 0x20 in the first packet of the 0xF7 group gates delivery of the
                // account list; the observers get the result byte in either case.
                if (this.mTransTmpRecvedGroup.getPacket(0).getVal()[0] == 0x20)
                {
                    HandleDumpTriadResult();
                }
                this.HandleDumpTriadFinish();
            }
        }
        /**
         * 解析url或者用户名
         */
        public string parseRecordFromGroup(string type)
        {
            Logger.WriteLine("parseAccountFromGroup");
            int recordLen = 0;
            string result;
            byte[] record = new byte[600];
            // Concatenates the value bytes of the group's packets in order until the first 0xF0
            // packet, then decodes them as UTF-8. For example, packets of 14 and 5 bytes followed
            // by 0xF0 give a 19-byte string. With no 0xF0 packet it returns null, and a combined
            // value longer than 600 bytes makes the copy throw IndexOutOfRangeException.
            for (int i = 0; i < mTransTmpRecvedGroup.getPacketCount(); i++)
            {
                TransPacket tmpPacket = this.mTransTmpRecvedGroup.getPacket(i);
                if (tmpPacket.getTag() == 0xF0)
                {
                    byte[] record2 = new byte[recordLen];
                    for (int k = 0; k < recordLen; k++)
                    {
                        record2[k] = record[k];
                    }
                    result = System.Text.Encoding.UTF8.GetString(record2);
                    return result;
                }
                byte[] val = tmpPacket.getVal();
                for (int j = 0; j < tmpPacket.getLen(); j++)
                {
                    record[recordLen + j] = val[j];
                }
                recordLen += tmpPacket.getLen();
            }
            return null;
        }
        public bool isTransFinished()
        {
            bool finish = false;
            // Only the tag of the current group counts; the end marker is a 0xF7 group.
            if (mTransTmpRecvedGroup.getTag() == 0xF7)
            {
                finish = true;
            }
            return finish;
        }

        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                // Every observer is told of the timeout after the base handling has run.
                observer.onDumpTriadTransTimeout();
            }
        }
        public void HandleDumpTriadFinish()
        {
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onDumpTriadTransResult(this.mTransTmpRecvedGroup.getPacket(0).getVal()[0]);
            }
        }
        public void HandleDumpTriadResult()
        {
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onDumpTriadFinish(this.mAccounts);
            }
        }
    }

}
