/*
 * Drives one password-deletion exchange with the device. UpdateTransState moves the state on a
 * verify or success packet. OnComDataRecv consumes the packets received so far: progress packets
 * reset the shared timer count, and a stop packet is held in mTransTmpRecvedGroup. A success
 * packet is answered with a receive-success packet and, if a stop packet came first, ends the
 * transaction. The outcome, or a timeout, is reported to every observer registered with
 * TransController.
 */
using System;
using System.Collections.Generic;
using NoPass.Utils;
using NoPass.Factory;
using NoPass.Controller;
using NoPass.Observer;

namespace NoPass.Transaction
{
    public class DeletePassTrans : Transaction
    {
        public DeletePassTrans(String accountname, String url, String username)
        {
            mAccountName = accountname;
            mUrl = url;
            mUsername = username;
            this.SetTransType(Util.TransType.DeletePass);
        }

        /// <summary>
        /// With this constructor mAccountName, mUrl and mUsername stay null and are passed as null
        /// to observers along with the result; type and index are only stored.
        /// </summary>
        public DeletePassTrans(byte type, byte index)
        {
            this.type = type;
            this.index = index;
            this.SetTransType(Util.TransType.DeletePass);
        }

        private string mAccountName;
        private string mUrl;
        private string mUsername;
        private byte type;
        private byte index;

        /// <summary>
        /// Tags other than ACKCODE_VERIFY and TRANSCATION_SUCCESS are logged with the packet bytes
        /// and leave the state unchanged.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);
            byte tag = packet.getTag();

            switch (tag)
            {
                case (byte)Util.PackageType.ACKCODE_VERIFY:
                    this.SetTransState(Util.TransState.SendingGroup);
                    break;
                case (byte)Util.PackageType.TRANSCATION_SUCCESS:
                    this.SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
                default:
                    Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                    break;
            }//case   
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);

            // The list is cleared right after it is taken so a later call does not handle the same
            // packets again.
            List<TransPacket> transPacketList = GetRecvedTransPackets();
            this.ClearRecvedTransPackets();

            TransPacket replyPacket;
            byte[] encDataPack;
            foreach (TransPacket recvedPacket in transPacketList)
            {
                // Tags with no case here are dropped without logging.
                switch (recvedPacket.getTag())
                {
                    case (byte)Util.PackageType.DATAREQUEST:
                        SetTransState(Util.TransState.SendingGroup);
                        // Each progress packet resets TransController's shared mTimerCount to 10.
                        TransController.Instance().mTimerCount = 10;
                        break;

                    case (byte)Util.PackageType.DATATRANSFERSTOP:
                        this.mTransTmpRecvedGroup.addPacket(recvedPacket);

                        this.SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
                        break;

                    case (byte)Util.PackageType.TRANSCATION_SUCCESS:
                        this.mTransTmpRecvedGroup.addPacket(recvedPacket);

                        replyPacket = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                        encDataPack = replyPacket.getPack();
                        ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(encDataPack));

                        // Worked case: STOP then SUCCESS gives the group [STOP, SUCCESS]; its
                        // first tag is DATATRANSFERSTOP, so the state becomes Finish and the
                        // result is read from the STOP packet. A SUCCESS with no earlier STOP
                        // gives [SUCCESS]: the reply is still sent, nothing finishes, and the
                        // group is cleared.
                        if (this.mTransTmpRecvedGroup.getPacketCount() != 0)
                        {
                            if (this.mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)Util.PackageType.DATATRANSFERSTOP)
                            {
                                this.SetTransState(Util.TransState.Finish);
                                this.HandleDeletePassResultGroup(this.mTransTmpRecvedGroup);
                            }

                            // Clearing here whether or not the transaction finished makes the next
                            // group start empty.
                            this.mTransTmpRecvedGroup.clear();
                        }
                        break;

                }//case
            }//for
        }//func


        /// <summary>
        /// Runs the base timeout handling first, then tells each observer the deletion timed out.
        /// </summary>
        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> observerList = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observerList)
            {
                observer.onDeletePassTransTimeout();
            }
        }

        private bool IsTransFinish()
        {
            if (this.mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)Util.PackageType.DATATRANSFEREND)
            {
                return true;
            }
            return false;
        }

        private void HandleDeletePassResultGroup(TransGroup group)
        {
            // The result is the first value byte of the group's first packet, read as 0 to 255; an
            // empty value array throws here before any observer is notified.
            byte[] resultByteArray = group.getPacket(0).getVal();
            int result = resultByteArray[0];
            List<TransObserver> observerList = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observerList)
            {
                observer.onDeletePassTransResult(mAccountName, mUrl, mUsername, result);
            }
        }
    }//class
}//namespace
