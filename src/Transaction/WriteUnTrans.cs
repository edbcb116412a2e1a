/*
 * Sends a request tied to a URL and user name and follows the device's replies. An 0xf2 group
 * carries a result byte that every observer receives. 0x20 keeps the transaction waiting for a
 * 0x15 group, and any other value finishes it. The 0x15 group finishes it and hands the URL, user
 * name and group data to the observers. Each reply group ends with an 0xf0 packet, acknowledged
 * before the group is handled.
 */
using System;
using System.Collections.Generic;



using NoPass.Utils;
using NoPass.Factory;
using NoPass.Data;
using NoPass.Controller;
using NoPass.Observer;

namespace NoPass.Transaction
{
    public class WriteUnTrans : Transaction
    {
        /// <summary>
        /// Kept only to be passed back to observers when the 0x15 group arrives.
        /// </summary>
        private String mUrl;
        private String mUsername;

        public WriteUnTrans(String url, String username)
        {
            mUrl = url;
            mUsername = username;

            SetTransType(Util.TransType.WriteUn);
            SetTransTimeoutInterval(10);
        }

        /// <summary>
        /// For each outgoing packet, tag 0x01 moves to SendingGroup, 0xf0 moves to
        /// WaitGroupRecvSuccessPack, and other tags keep the state.
        /// </summary>
        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            switch (packet.getTag())
            {
                //设备请求传输组
                case (byte)0x01:
                    SetTransState(Util.TransState.SendingGroup);
                    break;
                //设备确认收到传输组
                case (byte)0xf0:
                    SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;
            }
        }

        public override void OnComDataRecv(byte[] data)
        {
            base.OnComDataRecv(data);

            List<TransPacket> packets = GetRecvedTransPackets();

            ClearRecvedTransPackets();

            foreach (TransPacket packet in packets)
            {

                byte tag = packet.getTag();

                switch (tag)
                {
                    case (byte)0xf1://设备确认收到传输开始包
                        SetTransState(Util.TransState.SendingGroup);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    // The group's tag is never set here, so the handler below dispatches on the
                    // tag of the group's first packet.
                    case (byte)0x15:
                    case (byte)0xf2://数据区传输包-写密码指示
                        mTransTmpRecvedGroup.addPacket(packet);
                        SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
                        break;
                    // A group whose first packet is this 0xf0 itself, with no data before it,
                    // matches neither branch and is only cleared.
                    case (byte)0xf0://设备确认成功收到数据区包
                        {
                            mTransTmpRecvedGroup.addPacket(packet);
                            //生成返回包
                            TransPacket success = TransPacketFactory.Instance().MakeRecvSuccessPacket();
                            byte[] success_pack = success.getPack();
                            //添加命令头，加入发送队列
                            ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(success_pack));

                            //有数据才进行处理
                            if (mTransTmpRecvedGroup.getPacketCount() != 0)
                            {
                                //写密码指示
                                if (mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)0xf2)
                                {
                                    HandleWritePassResultGroup(mTransTmpRecvedGroup);
                                }
                                    //写密码和udc处理完毕
                                else if (mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)0x15)
                                {
                                    HandleWritePassFinishGroup(mTransTmpRecvedGroup);
                                }

                                //清空
                                mTransTmpRecvedGroup.clear();

                            }
                        }
                        break;
                    default:
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(packet.getPack()));
                        break;

                }


            }
        }

        /// <summary>
        /// The result is the first value byte of the group's first packet, an 0xf2 packet here.
        /// </summary>
        private void HandleWritePassResultGroup(TransGroup group)
        {

            byte[] data = group.getPacket(0).getVal();

            int ret = data[0];
            //失败
            if (ret != 0x20)
            {
                SetTransState(Util.TransState.Finish);
            }
            else
            {
                //成功 等待录UDC
                SetTransState(Util.TransState.WaitRecvDataFromDev);
            }

            //通知观察着，告知写密码的结果

            List<TransObserver> _Observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in _Observers)
            {
                observer.onWriteUnTransResult(ret);
            }
        }

        /// <summary>
        /// Passes the group's value data, as TransGroup.getVal returns it, with the stored URL and
        /// user name.
        /// </summary>
        private void HandleWritePassFinishGroup(TransGroup group)
        {
            SetTransState(Util.TransState.Finish);

            List<TransObserver> _Observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in _Observers)
            {
                observer.onWriteUnFinish(mUrl, mUsername, group.getVal());
            }
        }

        /// <summary>
        /// The base hook does nothing; every registered observer is told of the timeout.
        /// </summary>
        public override void OnTransTimeout()
        {
            base.OnTransTimeout();
            List<TransObserver> _Observers = TransController.Instance().GetTransObservers();
            foreach (TransObserver observer in _Observers)
            {
                observer.onWriteUnTransTimeout();
            }
        }
    }
}
