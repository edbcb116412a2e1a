/*
 * Drives one write-password exchange with the device, turning received packet tags into state
 * changes and observer callbacks. Packets tagged 0xf2 or 0x15 are collected into
 * mTransTmpRecvedGroup. A 0xf0 packet acknowledges the device, then hands that group to the result
 * or finish handler based on its first packet. A result group either ends the transaction or
 * leaves it waiting for a later finish group, which reports the stored url and username to every
 * observer.
 */
using System;
using System.Collections.Generic;
using NoPass.Observer;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Factory;

namespace NoPass.Transaction
{
    public class WritePassTrans : Transaction
    {
        /// <summary>
        /// Kept only to pass back to observers when the write finishes.
        /// </summary>
        private string mUrl;
        private string mUsername;
        public WritePassTrans(string url, string username)
        {
            mUrl = url;
            mUsername = username;
            SetTransType(Util.TransType.WritePass);
            
        }

        /// <summary>
        /// Runs after the base update; tags other than 0x01 and 0xf0 leave the state to the base
        /// class.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);
            switch (packet.getTag())
            {
                case 0x01:
                    SetTransState(Util.TransState.SendingGroup);
                    break;
                case 0xf0:
                    SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
            }
       }
        
        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);
            // The received list is taken and cleared up front so the same packets are not handled
            // again on the next call.
            List<TransPacket> packetRecv = GetRecvedTransPackets();
            ClearRecvedTransPackets();
            foreach (TransPacket recvedPacket in packetRecv)
            {
                switch (recvedPacket.getTag())
                {
                    case 0xf1:
                        SetTransState(Util.TransState.SendingGroup);
                        // Each progress packet sets TransController's mTimerCount back to 10.
                        TransController.Instance().mTimerCount = 10;
                        break;
                    case 0x15:
                    case 0xf2:
                        mTransTmpRecvedGroup.addPacket(recvedPacket);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    case 0xf0:
                        // The acknowledgement goes out for every 0xf0, even when no group was
                        // collected.
                        TransPacket packetRecvSuccessPacket = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                        byte[] data2send = packetRecvSuccessPacket.getPack();
                        ComController.Instance().SendData(
                            ComPacketFactory.Instance().MakeToSendPack(data2send)
                            );
                        if (mTransTmpRecvedGroup.getPacketCount() != 0)
                        {
                            // Only the first packet's tag is checked, so a group holding both tags
                            // goes to the handler for whichever tag arrived first.
                            if (mTransTmpRecvedGroup.getPacket(0).getTag() == 0xf2)
                            {
                                HandleWritePassResultGroup(mTransTmpRecvedGroup);
                            }
                            else if (mTransTmpRecvedGroup.getPacket(0).getTag() == 0x15)
                            {
                                HandleWritePassFinishGroup(mTransTmpRecvedGroup);
                            }
                            mTransTmpRecvedGroup.clear();
                        }
                        break;
                    default:
                        //LOG unknow group and skip
                        Logger.WriteLine("Unexpect group:{0}, ignore",
                                BitConverter.ToString(recvedPacket.getPack()));
                        break;
                }
            }
        }


        private void HandleWritePassResultGroup(TransGroup group)
        {
            byte[] data = group.getPacket(0).getVal();
            // Result 0x20 keeps the transaction open, waiting for device data, and needs a second
            // byte as the flag. For example, value {0x20, 0x03} gives flag 3, while {0x05}
            // finishes the transaction with flag 0.
            int result = data[0];
            int flag = 0;
            if (result == 0x20)
            {
                flag = data[1];
            }
            

            if (result != 0x20)
            {
                SetTransState(Util.TransState.Finish);
            }
            else
            {
                SetTransState(Util.TransState.WaitRecvDataFromDev);
            }
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onWritePassTransResult(result, flag);
            }
       }

        private void HandleWritePassFinishGroup(TransGroup group)
        {
            // State is set to Finish before observers run, so they already see the transaction
            // closed.
            SetTransState(Util.TransState.Finish);
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onWritePassFinish(mUrl, mUsername, group.getVal());
            }
        }

        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onWritePassTransTimeout();
            }
        }

    }
}
