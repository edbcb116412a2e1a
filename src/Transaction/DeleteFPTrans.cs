/*
 * Runs a DeleteFP transaction as a tag-driven state machine on the Transaction base class.
 * UpdateTransState sets the send state from a packet's tag. OnComDataRecv works through the
 * packets the base has parsed and answers each 0xF0 with a receive-success packet over the COM
 * controller. Once a group that starts with 0xFB is closed, its first value byte is passed to the
 * observers registered with TransController.
 */
using NoPass.Factory;
using NoPass.Utils;
using System;
using System.Collections.Generic;

namespace NoPass.Transaction
{
    class DeleteFPTrans : Transaction
    {
        private byte index;

        public DeleteFPTrans(byte index)
        {
            this.index = index;
            // Set up transtype
            SetTransType(Util.TransType.DeleteFP);
        }
        /// <summary>
        /// The base update runs first. Then tag 0x0B moves to SendingGroup and 0xF0 to
        /// WaitGroupRecvSuccessPack, while any other tag only logs the whole packet in hex and
        /// leaves the state unchanged.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            byte tag = packet.getTag();

            switch (tag)
            {
                case 0x0B:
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

            foreach (TransPacket iter in recvedTransPackets)
            {
                switch(iter.getTag())
                {
                    // 0xF1 keeps the transaction in SendingGroup and sets the controller's shared
                    // mTimerCount back to 10.
                    case 0xF1:
                        SetTransState(Util.TransState.SendingGroup);
                        Controller.TransController.Instance().mTimerCount = 10;
                        break;
                    // A 0xFB packet starts the result group; it stays buffered until the 0xF0 that
                    // closes the group.
                    case 0xFB:
                        mTransTmpRecvedGroup.addPacket(iter);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        Controller.TransController.Instance().mTimerCount = 10;
                        break;
                    case 0xF0:
                        {
                            // The 0xF0 packet is buffered too, and the receive-success reply is
                            // wrapped for the COM link and sent before the buffer is examined.
                            mTransTmpRecvedGroup.addPacket(iter);
                            TransPacket packet = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] data_to_send = packet.getPack();
                            Controller.ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(data_to_send));
                            if (mTransTmpRecvedGroup.getPacketCount() != 0)
                            {
                                // Only a group that began with 0xFB is a result: buffered [0xFB,
                                // 0xF0] finishes and reports, while a lone [0xF0] is discarded.
                                // The buffer is cleared either way.
                                if (mTransTmpRecvedGroup.getPacket(0).getTag() == 0xFB)
                                {
                                    SetTransState(Util.TransState.Finish);
                                    HandleDeleteFPResultGroup(mTransTmpRecvedGroup);
                                }
                                mTransTmpRecvedGroup.clear();
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// The result is the first value byte of the group's first packet, so that packet needs at
        /// least one value byte; e.g. val {0x00} passes 0 to each observer.
        /// </summary>
        void HandleDeleteFPResultGroup(TransGroup group)
        {
            byte[] val = group.getPacket(0).getVal();

            int result = val[0];
            Logger.WriteLine("Auth fp result:{0}", result);

            List<Observer.TransObserver> observers = Controller.TransController.Instance().GetTransObservers();
            foreach (Observer.TransObserver iter in observers)
            {
                iter.onDeleteFPTransResult(result);
            }
        }
        /// <summary>
        /// After the base timeout handling, every registered observer gets onDeleteFPTransTimeout;
        /// no state is set here.
        /// </summary>
        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            Logger.WriteLine("onAuthFpTransTimeout");
            List<Observer.TransObserver> observers = Controller.TransController.Instance().GetTransObservers();
            foreach (Observer.TransObserver iter in observers)
            {
                iter.onDeleteFPTransTimeout();
            }
        }
    }
}
