/*
 * Transaction that drives a device software upgrade with a timeout interval of 600000, reporting
 * mId with each outcome. Outgoing tags advance the state in UpdateTransState. Received packets
 * advance it in OnComDataRecv, which acknowledges each 0xf0 packet and finishes once a group that
 * began with 0xfa is closed by 0xf0. Results, timeouts and progress steps are broadcast to every
 * observer registered with TransController.
 */
using System;
using System.Collections.Generic;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Observer;
using NoPass.Factory;

namespace NoPass.Transaction
{
    public class UpgradeDevSoftTrans : Transaction
    {
        private byte mId;
        private int mSendIdx;

        public UpgradeDevSoftTrans(byte id)
        {
            mId = id;

            this.SetTransType(Util.TransType.UpgradeDevSoft);
            this.SetTransTimeoutInterval(600000);
            this.SetPackSendInterval(40);
        }

        public override void UpdateTransState(TransPacket packet)
        {
            // The base state update runs first, then tags 0x85 and 0xf0 set the state; any other
            // tag keeps whatever state the base set.
            base.UpdateTransState(packet);

            switch (packet.getTag())
            {
                case 0x85: // upgrade_dev_soft_trans_in_pack
                    this.SetTransState(Util.TransState.SendingGroup);
                    break;
                case 0xf0: // upgrade_dev_soft_trans_out_pack
                    this.SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
                default:
                    break;
            }
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);
            List<TransPacket> packets = GetRecvedTransPackets();

            this.ClearRecvedTransPackets();

            foreach (TransPacket packet in packets)
            {
                Logger.WriteLine("OnComDataRecv start "+BitConverter.ToString(packet.getPack()));
                byte tag = packet.getTag();
                switch (tag)
                {
                    case 0xf1: // upgrade_dev_soft_trans_in_pack						
                        this.SetTransState(Util.TransState.SendingGroup);
                        break;
                    case 0xfa: // last packet, needn't respond				
                        // 0xfa is buffered rather than acted on, because the result is only
                        // handled once the closing 0xf0 arrives.
                        mTransTmpRecvedGroup.addPacket(packet);
                        this.SetTransState(Util.TransState.WaitGroupSendFinish);
                        break;
                    case 0xf0: // upgrade_dev_soft_trans_out_pack		
                        mTransTmpRecvedGroup.addPacket(packet);

                        {
                            // Every 0xf0 is acknowledged with a receive-success packet before the
                            // group is examined.
                            TransPacket toSendPacket = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] sendData = toSendPacket.getPack();
                            ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(sendData));
                        }

                        // it must be last pack in a group
                        if (mTransTmpRecvedGroup.getPacketCount() != 0)
                        {
                            // The group finishes the transaction only if it began with 0xfa; any
                            // other buffered group is discarded, and the group is emptied either
                            // way so the next one starts clean.
                            if (mTransTmpRecvedGroup.getPacket(0).getTag() == 0xfa)
                            {
                                this.SetTransState(Util.TransState.Finish);
                                HandleUpgradeDevSoftResultGroup(mTransTmpRecvedGroup);
                            }

                            mTransTmpRecvedGroup.clear();
                        }

                        break;
                    default:
                        Logger.WriteLine("Unexpect group:{0}, ignore",BitConverter.ToString(packet.getPack()));
                        break;
                }
            }
        }

        private void HandleUpgradeDevSoftResultGroup(TransGroup group)
        {
            // The result is the first value byte of the 0xfa packet, read as a number from 0 to
            // 255 and passed with mId to each observer.
            byte[] val = group.getPacket(0).getVal();

            int result = val[0];

            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onUpgradeDevSoftTransResult(mId, result);
            }
        }

        public override void InrementProgress()
        {
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onIncrementProgress();
            }
        }

        public override void OnTransTimeout()
        {
            // After the base timeout handling, each observer is told which mId timed out.
            base.OnTransTimeout();
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onUpgradeDevSoftTransTimeout(mId);
            }
        }
    }
}
