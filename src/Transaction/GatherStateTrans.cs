/*
 * Runs a GatherState request as a tag-driven state machine on the Transaction base class.
 * UpdateTransState sets the send state from a packet tag. OnComDataRecv works through the packets
 * the base has parsed: 0xF1 and 0x91 advance the state, and each 0xF0 is answered with a
 * receive-success packet and closes the buffered group. A closed group starting with 0x91 ends the
 * transaction through TransController, and its first value byte goes to every registered observer.
 */
using NoPass.Factory;
using NoPass.Utils;
using System;
using System.Collections.Generic;

namespace NoPass.Transaction
{
    public class GatherStateTrans : Transaction
    {
        public GatherStateTrans()
            : base()
        {
            // 设置采集状态事务的事务类型
            SetTransType(Util.TransType.GatherState);
        }
        /// <summary>
        /// Tag 0x81 moves to SendingGroup and 0xF0 to WaitGroupRecvSuccessPack; other tags are
        /// logged in hex and otherwise ignored.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            byte tag = packet.getTag();

            switch (tag)
            {
                case 0x81:
                    SetTransState(Util.TransState.SendingGroup);
                    break;
                case 0xF0:
                    SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
                default:
                    Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                    break;
            }
        }
        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);

            List<TransPacket> recvedTransPackets = GetRecvedTransPackets();
            ClearRecvedTransPackets();

            foreach(TransPacket iter in recvedTransPackets)
            {
                switch(iter.getTag())
                {
                    // Unlike the DeleteFP flow, 0xF1 here moves to WaitRecvDataFromDev; both this
                    // case and 0x91 set the controller's mTimerCount back to 10.
                    case 0xF1:
                        SetTransState(Util.TransState.WaitRecvDataFromDev);
                        Controller.TransController.Instance().mTimerCount = 10;
                        break;
                    case 0x91:
                        // The 0x91 result packet is buffered until a 0xF0 closes the group.
                        mTransTmpRecvedGroup.addPacket(iter);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        Controller.TransController.Instance().mTimerCount = 10;
                        break;
                    case 0xF0:
                        {
                            // receive send_success package from device and reply with rev_success package to device
                            TransPacket packet = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] data_to_send = packet.getPack();
                            Controller.ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(data_to_send));

                            // The 0xF0 itself is not buffered here, so an empty buffer means no
                            // 0x91 came first and nothing is recorded or reported.
                            if(mTransTmpRecvedGroup.getPacketCount() != 0)
                            {
                                // The buffered group is wrapped in a new TransGroup and added to
                                // mTransRecvedGroups before the finish check.
                                mTransRecvedGroups.Add(new TransGroup(mTransTmpRecvedGroup));
                                if (IsTransFinish())
                                {
                                    // The state is set to Finish and the controller is told before
                                    // observers hear the result. HandleRecvGroups reads the
                                    // buffer, so it must run before the clear below.
                                    SetTransState(Util.TransState.Finish);
                                    Controller.TransController.Instance().Finish();
                                    HandleRecvGroups();
                                }
                                mTransTmpRecvedGroup.clear();
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// After the base timeout handling, each registered observer gets
        /// onRequestGatherStateTransTimeout; no state is set here.
        /// </summary>
        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<Observer.TransObserver> observers = Controller.TransController.Instance().GetTransObservers();
            foreach(Observer.TransObserver iter in observers)
            {
                iter.onRequestGatherStateTransTimeout();
            }
        }
        /// <summary>
        /// The buffer must hold at least one packet, which the count check before the call ensures.
        /// The result is true only when the first packet has tag 0x91, e.g. [0x91] gives true.
        /// </summary>
        private bool IsTransFinish()
        {
            if(mTransTmpRecvedGroup.getPacket(0).getTag() == 0x91)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The result is the first value byte of the buffered 0x91 packet; e.g. val {0x01} sends 1
        /// to each observer's onRequestGatherStateTransResult.
        /// </summary>
        void HandleRecvGroups()
        {
            byte[] val = mTransTmpRecvedGroup.getPacket(0).getVal();
            byte result = val[0];
            Logger.WriteLine("Request gather state result:{0}", result);
            List<Observer.TransObserver> observers = Controller.TransController.Instance().GetTransObservers();
            foreach(Observer.TransObserver iter in observers)
            {
                iter.onRequestGatherStateTransResult(result);
            }
        }
    }
}
