/*
 * Runs the exchange that renames the device on top of the Transaction base. The constructor keeps
 * the new name and sets the transaction type. UpdateTransState moves the state for packets that
 * pass through it, and OnComDataRecv reacts to the device's replies. A data request or a
 * transfer-stop packet restarts the controller's shared countdown at 10. The stop packet is kept
 * until a success packet arrives; that packet is acknowledged, and only then are the stop packet's
 * first value byte and the name logged and reported to every observer. A timeout reaches observers
 * through onModifyNickNameTransTimeout after the base has handled it.
 */
using System;
using System.Collections.Generic;
using NoPass.Factory;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Observer;

namespace NoPass.Transaction
{
    /// <summary>
    /// Sends a new device name and reports the result byte of the device's stop packet, or a
    /// timeout, to observers.
    /// </summary>
    public class ModifyNickNameTrans : Transaction
    {
        private string mNickName;

        public ModifyNickNameTrans(string nickname)
        {
            mNickName = nickname;
            SetTransType(Util.TransType.ModifyNickName);
        }

        /// <summary>
        /// Base bookkeeping comes first. Then a DATAEND packet puts the transaction back in
        /// SendingGroup, and a TRANSCATION_SUCCESS packet makes it wait for the group's
        /// receive-success packet.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);
            if (packet.getTag() == (byte)Util.PackageType.DATAEND)
                SetTransState(Util.TransState.SendingGroup);
            else if (packet.getTag() == (byte)Util.PackageType.TRANSCATION_SUCCESS)
                SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);
            List<TransPacket> packets = GetRecvedTransPackets();
            // The buffer is cleared before the loop, so these packets are not handled again on the
            // next call.
            ClearRecvedTransPackets();
            foreach (TransPacket packet in packets)
            {
                switch (packet.getTag())
                {
                    case (byte)Util.PackageType.DATAREQUEST:
                        SetTransState(Util.TransState.SendingGroup);
                        // Restarts the shared TransController countdown at 10 because the device
                        // is still answering.
                        TransController.Instance().mTimerCount = 10;
                        break;
                    case (byte)Util.PackageType.DATATRANSFERSTOP:
                        mTransTmpRecvedGroup.addPacket(packet);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    case (byte)Util.PackageType.TRANSCATION_SUCCESS:
                        mTransTmpRecvedGroup.addPacket(packet);
                        // Every success packet is acknowledged, including one that did not follow
                        // a stop packet.
                        byte[] ack = TransPacketFactory.Instance().MakeRecvSuccessPacket().getPack();
                        ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(ack));
                        // Reports only when the first packet kept in the group is the stop packet.
                        // Index 0 exists because the success packet was just added. Example: a
                        // stop packet with value 00 followed by a success packet reports result 0.
                        if (mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)Util.PackageType.DATATRANSFERSTOP)
                        {
                            SetTransState(Util.TransState.Finish);
                            int result = mTransTmpRecvedGroup.getPacket(0).getVal()[0];
                            Logger.WriteLine("modify nick name {0} result:{1}", mNickName, result);
                            foreach (TransObserver observer in TransController.Instance().GetTransObservers())
                                observer.onModifyNickNameResult(result);
                        }
                        // Cleared in both branches, so the next stop packet starts a fresh group.
                        mTransTmpRecvedGroup.clear();
                        break;
                    default:
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                        break;
                }
            }
        }

        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            foreach (TransObserver observer in TransController.Instance().GetTransObservers())
                observer.onModifyNickNameTransTimeout();
        }
    }
}
