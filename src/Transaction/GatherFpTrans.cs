/*
 * Follows a GatherFp exchange with the device. Packets tagged 0x93 or 0xF3 are buffered into
 * mTransTmpRecvedGroup until a 0xF0 packet closes the group, which is acknowledged with a
 * receive-success packet and then dispatched by its first packet's tag. A 0x93 group reports a
 * percentage to the observers. An 0xF3 group reports the result code and sets the Finish state. A
 * timeout notifies the observers through onGatherFpTransTimeout.
 */
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Utils;
using System;
using System.Collections.Generic;

namespace NoPass.Transaction
{
    public class GatherFpTrans : NoPass.Transaction.Transaction
    {
        public GatherFpTrans()
        {
            this.SetTransType(Util.TransType.GatherFp);
            // Sets a timeout interval of 10 here; DumpTriadTrans sets none.
            this.SetTransTimeoutInterval(10);
        }
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);
            byte tag = packet.getTag();
            switch (tag)
            {
                case 0x02:
                    {
                        this.SetTransState(Util.TransState.SendingGroup);
                        break;
                    }
                case 0xF0:
                    {
                        this.SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                        break;
                    }
                default:
                    {
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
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
                // Tags not listed below fall through the switch and are dropped without logging.
                switch (packet.getTag())
                {
                    case 0xF1:
                        {
                            // 0xF1 switches to waiting for device data and sets mTimerCount back
                            // to 10, as each data packet below also does.
                            this.SetTransState(Util.TransState.WaitRecvDataFromDev);
                            TransController.Instance().mTimerCount = 10;
                            break;
                        }
                    case 0x93:
                    case 0xF3:
                        {
                            this.mTransTmpRecvedGroup.addPacket(packet);
                            this.SetTransState(Util.TransState.WaitGroupSendFinish);
                            TransController.Instance().mTimerCount = 10;
                            break;
                        }
                    case 0xF0:
                        {
                            TransPacket successPacket = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] successData = successPacket.getPack();
                            ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(successData));
                            // An acknowledgement is sent for every 0xF0, even when the group is
                            // empty and nothing is dispatched.
                            if (this.mTransTmpRecvedGroup.getPacketCount() == 0)
                            {
                                continue;
                            }
                            // Dispatch goes by the first buffered packet's tag, so the whole group
                            // is treated as either progress or result.
                            if (this.mTransTmpRecvedGroup.getPacket(0).getTag() == 0x93)
                            {
                                HandlePercentGroup(this.mTransTmpRecvedGroup);
                            }
                            else if (this.mTransTmpRecvedGroup.getPacket(0).getTag() == 0xF3)
                            {
                                HandleGatherFpResultGroup(this.mTransTmpRecvedGroup);
                            }
                            if (IsTransFinish())
                            {
                                // Finish is set only after the observers have received the result.
                                this.SetTransState(Util.TransState.Finish);
                            }
                            this.mTransTmpRecvedGroup.clear();
                            break;
                        }
                }
            }
        }

        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onGatherFpTransTimeout();
            }
        }

        private bool IsTransFinish()
        {
            // Called only with a non-empty group, since OnComDataRecv skips empty groups before
            // reaching it.
            if (this.mTransTmpRecvedGroup.getPacket(0).getTag() == 0xF3)
            {
                return true;
            }
            return false;
        }

        private void HandlePercentGroup(TransGroup group)
        {
            byte[] percentPacketValue = group.getPacket(0).getVal();
            // The byte is read as signed, so 0x32 gives 50 and 0xFF gives -1.
            int percent = (int)(sbyte)(percentPacketValue[0]);
            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onGatherFpPercent(percent);
            }
        }

        private void HandleGatherFpResultGroup(TransGroup group)
        {
            byte[] gatherFpResultPacketValue = group.getPacket(0).getVal();
            int errorCode = gatherFpResultPacketValue[0];
            int validResource = 0;
            // Only result code 0x20 carries a second value byte; for any other code validResource
            // stays 0. For example, value bytes 0x20 0x05 give (0x20, 5), while 0x21 0x05 give
            // (0x21, 0).
            if (errorCode == 0x20)
            {
                validResource = gatherFpResultPacketValue[1];
            }

            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onGatherFpTransResult(errorCode, validResource);
            }
        }
    }

}
