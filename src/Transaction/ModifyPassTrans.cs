/*
 * Runs one modify-password exchange with the device. The base transaction parses incoming bytes
 * into packets, and each packet's tag moves the state and resets the controller's timer count.
 * Packets tagged 0xF6 or TAG_GOT_MODIFY_FINISHED are buffered in mTransTmpRecvedGroup until a
 * TAG_TRANSFERRED_GROUP packet closes the group. That packet is acknowledged, the group goes to
 * the result or finish handler by its first tag, and the buffer is emptied. Results and timeouts
 * are reported to every observer registered on TransController.
 */
using System;
using System.Collections.Generic;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Observer;

namespace NoPass.Transaction
{
    public class ModifyPassTrans : Transaction
    {
        /// <summary>
        /// The url and username are used only in onModifyPassFinish, so observers know which entry
        /// was changed.
        /// </summary>
        private string mUrl;
        private string mUsername;

        public ModifyPassTrans(string url, string username)
        {
            mUrl = url;
            mUsername = username;
            SetTransType(Util.TransType.ModifyPass);
        }

        /// <summary>
        /// Base bookkeeping runs first, then outgoing tags advance the state. A success tag starts
        /// sending the group, and a transferred group waits for the device's receive-success reply.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            switch (packet.getTag())
            {
                case Util.TAG_MODIFYPASS_SUCCESS: //0x06
                    SetTransState(Util.TransState.SendingGroup);
                    break;
                case Util.TAG_TRANSFERRED_GROUP: //0xF0  
                    SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
                default:
                    break;
            }
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);
            // The list is taken and then cleared, so each packet is handled once even when more
            // bytes arrive in a later call.
            List<TransPacket> packets = GetRecvedTransPackets();
            ClearRecvedTransPackets();
            foreach (TransPacket packet in packets)
            {
                byte tag = packet.getTag();
                switch (tag)
                {
                    case 0xF1: //收到回復  


                        // Resetting mTimerCount to 10 with each state change restarts the wait
                        // after every reply.
                        SetTransState(Util.TransState.SendingGroup);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    case 0xF6: //F6 已取得修改密碼結果 
                    case Util.TAG_GOT_MODIFY_FINISHED: //15
                        mTransTmpRecvedGroup.addPacket(packet);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    // The group-end packet is acknowledged before the group is handled. A group
                    // whose first tag is neither 0xF6 nor the finished tag is cleared without
                    // being handled.
                    case Util.TAG_TRANSFERRED_GROUP:
                        mTransTmpRecvedGroup.addPacket(packet);
                        //回復收到群組
                        TransPacket recvSuccPack = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                        byte[] recvSuccPackByte = recvSuccPack.getPack();              
                        ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(recvSuccPackByte));

                        if(mTransTmpRecvedGroup.getPacketCount() != 0)
                        {
                            if (mTransTmpRecvedGroup.getPacket(0).getTag() == 0xF6)
                            {
                                HandleModifyPassResultGroup(mTransTmpRecvedGroup);
                            }
                            else if (mTransTmpRecvedGroup.getPacket(0).getTag() == Util.TAG_GOT_MODIFY_FINISHED)
                            {
                                HandleModifyPassFinishGroup(mTransTmpRecvedGroup);
                            }
                            mTransTmpRecvedGroup.clear();
                        }                     
                        break;
                    default:
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                        break;
                }
            }
        }

        /// <summary>
        /// Only the first value byte is read. 0x20 keeps waiting for device data and any other
        /// value finishes; for example, 0x21 finishes and observers receive 33.
        /// </summary>
        private void HandleModifyPassResultGroup(TransGroup group)
        {
            byte[] val = group.getPacket(0).getVal();
            //byte state = 0x20 uncommited 0x21 commited
            int state = val[0];
            if (state == 0x20)
            {
                SetTransState(Util.TransState.WaitRecvDataFromDev);
            }
            else
            {
                SetTransState(Util.TransState.Finish);
            }

            List<TransObserver> observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in observers)
            {
                observer.onModifyPassTransResult(state);
            }
        }

        /// <summary>
        /// Finishes the transaction and hands observers the stored url and username with the value
        /// returned by group.getVal().
        /// </summary>
        private void HandleModifyPassFinishGroup(TransGroup group)
        {
            SetTransState(Util.TransState.Finish);

            List<TransObserver> observers = TransController.Instance().GetTransObservers();

            foreach (TransObserver observer in observers)
            {
                observer.onModifyPassFinish(mUrl, mUsername, group.getVal());
            }
        }

        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> observers = TransController.Instance().GetTransObservers();

            foreach (TransObserver observer in observers)
            {
                observer.onModifyPassTransTimeout();
            }
        }
    }
}
