/*
 * Tracks one SetFPModuleName exchange that holds mFPModuleName. UpdateTransState advances the
 * state on a DATAEND or success packet. OnComDataRecv handles the received packets: a request
 * resets the shared timer count, and a stop packet is held in mTransTmpRecvedGroup. A success
 * packet is answered with a receive-success reply and, when a stop packet came first, finishes the
 * transaction with TransController and reports the logged result. A timeout is reported to every
 * observer.
 */
using System;
using System.Collections.Generic;
using NoPass.Factory;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Observer;


namespace NoPass.Transaction
{
    class SetFPModuleNameTrans : Transaction
    {
        private String mFPModuleName;

        public SetFPModuleNameTrans(String fpmodulename)
        {
            mFPModuleName = fpmodulename;
            this.SetTransType(Util.TransType.SetFPModuleName);
        }//public

        /// <summary>
        /// DATAEND moves to SendingGroup and TRANSCATION_SUCCESS to WaitGroupRecvSuccessPack; any
        /// other tag is ignored without logging, unlike the received-packet handler below.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            switch (packet.getTag())
            {
                case (byte)Util.PackageType.DATAEND:
                    this.SetTransState(Util.TransState.SendingGroup);
                    break;
                case (byte)Util.PackageType.TRANSCATION_SUCCESS:
                    this.SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
                default:
                    break;
            }//case   
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);

            List<TransPacket> transPacketList = GetRecvedTransPackets();
            ClearRecvedTransPackets();

            // The packets were already cleared from the transaction, so each one is processed only
            // once here.
            foreach (TransPacket recvedPacket in transPacketList)
            {
                byte tag = recvedPacket.getTag();

                switch (tag)
                {
                    case (byte)Util.PackageType.DATAREQUEST:
                        this.SetTransState(Util.TransState.SendingGroup);
                        TransController.Instance().mTimerCount = 10;
                        break;

                    case (byte)Util.PackageType.DATATRANSFERSTOP:
                        this.mTransTmpRecvedGroup.addPacket(recvedPacket);

                        this.SetTransState(Util.TransState.WaitGroupSendFinish);
                        // The timer count is reset to 10 on both request and stop packets.
                        TransController.Instance().mTimerCount = 10;
                        break;

                    case (byte)Util.PackageType.TRANSCATION_SUCCESS:
                        this.mTransTmpRecvedGroup.addPacket(recvedPacket);

                        TransPacket replyPacket = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                        byte[] encDataPack = replyPacket.getPack();
                        ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(encDataPack));

                        if (this.mTransTmpRecvedGroup.getPacketCount() != 0)
                        {
                            // Only a group whose first packet is the stop packet counts as
                            // complete, for example [STOP, SUCCESS]; a lone SUCCESS is
                            // acknowledged but leaves the transaction open.
                            if (this.mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)Util.PackageType.DATATRANSFERSTOP)
                            {
                                this.SetTransState(Util.TransState.Finish);
                                // TransController.Finish runs before observers are notified, so
                                // they learn the result after the controller has been told the
                                // transaction ended.
                                TransController.Instance().Finish();
                                this.HandleSetFPModuleNameResultGroup(this.mTransTmpRecvedGroup);
                            }

                            // The group is cleared whether or not the transaction finished, so a
                            // later group starts empty.
                            this.mTransTmpRecvedGroup.clear();
                        }
                        break;
                    default:
                        // Unknown tags are logged with their bytes in hex and skipped; the rest of
                        // the list is still handled.
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(recvedPacket.getPack()));
                        break;
                }//case
            }//for
        }//func

        private void HandleSetFPModuleNameResultGroup(TransGroup group)
        {
            byte[] resultByteArray = group.getPacket(0).getVal();
            // The result is the stop packet's first value byte, for example a value of {0x00}
            // gives 0; it is logged and then passed to each observer.
            int result = resultByteArray[0];

            Logger.WriteLine("modify nick name result:{0}", result);

            List<TransObserver> observerList = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observerList)
            {
                observer.onSetFPModuleNameResult(result);
            }
        }


        public override void OnTransTimeout()
        {
            // The base timeout handling runs before any observer hears onSetFPModuleNameTimeout.
            base.OnTransTimeout();

            List<TransObserver> observerList = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observerList)
            {
                observer.onSetFPModuleNameTimeout();
            }
        }
    }//class
}
