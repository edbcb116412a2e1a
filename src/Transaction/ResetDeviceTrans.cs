/*
 * Runs the reset-device transaction as a state machine. Outgoing packet tags move the state
 * through UpdateTransState, and packets from received com data are handled in OnComDataRecv. The
 * device reply is gathered in mTransTmpRecvedGroup, from a PackSendFinish2 packet up to a
 * PackSendFinish1 packet, and acknowledged with a receive-success packet. The first value byte
 * then goes to each registered TransObserver. A timeout notifies the same observers instead.
 */
using NoPass.Observer;
using NoPass.Controller;
using NoPass.Utils;
using NoPass.Factory;

using System;
using System.Collections.Generic;

namespace NoPass.Transaction
{
	class ResetDeviceTrans :Transaction
	{
		public ResetDeviceTrans()
        {
            this.SetTransType(Util.TransType.ResetDevice);
		}

        public override void UpdateTransState(TransPacket packet)
        {
            base.UpdateTransState(packet);

            // Runs after the base update; PackSendFinish0 moves the state to SendingGroup and
            // PackSendFinish1 to waiting for the device's receive-success pack. Other tags leave
            // the state as the base set it.
            switch (packet.getTag())
            {
                case (byte)Util.PackType.PackSendFinish0:
                    this.SetTransState(Util.TransState.SendingGroup);
                    break;

                case (byte)Util.PackType.PackSendFinish1:
                    this.SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
                    break;

            }
        }

		public override void OnComDataRecv(byte[] data)
		{
			base.OnComDataRecv(data);
			List<TransPacket> unpacks = GetRecvedTransPackets();
			// Cleared right after reading, so the next OnComDataRecv call does not handle these
			// packets again.
			ClearRecvedTransPackets();
			
			foreach(TransPacket pack in unpacks)
			{
				byte tag = pack.getTag();
				switch(tag)
				{
				
				   case (byte)Util.PackType.PackRecvFinish0:
	                   this.SetTransState(Util.TransState.WaitRecvDataFromDev);
	                   // mTimerCount is set back to 10 each time the device answers during this
	                   // transaction.
	                   TransController.Instance().mTimerCount = 10;
	                   break;
				
					case (byte)Util.PackType.PackSendFinish2:
						mTransTmpRecvedGroup.setTag(pack.getTag());
						mTransTmpRecvedGroup.addPacket(pack);
						this.SetTransState(Util.TransState.WaitGroupSendFinish);
						
	                    TransController.Instance().mTimerCount = 10;
						break;
						
		            // The receive-success packet is sent for every PackSendFinish1. A group whose
		            // first packet is not PackSendFinish2 is cleared without reporting.
		            case (byte)Util.PackType.PackSendFinish1:
		                mTransTmpRecvedGroup.addPacket(pack);
		                //send recv success pack
		                TransPacket recvSuccPack = TransPacketFactory.Instance().MakeRecvSuccessPacket();
		                Byte[] comData = recvSuccPack.getPack();
		                ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(comData));
		                
		                if (mTransTmpRecvedGroup.getPacketCount() != 0)
		                {
		                    if (mTransTmpRecvedGroup.getPacket(0).getTag() == (byte)Util.PackType.PackSendFinish2)
		                    {
		                    	// The state becomes Finish and the controller finishes before
		                    	// observers hear the result.
		                    	this.SetTransState(Util.TransState.Finish);
			                    TransController.Instance().Finish();
		                        HandleResetDeviceResultGroup(mTransTmpRecvedGroup);
		                    }
		
		                    mTransTmpRecvedGroup.clear();
		                }
		                break;
		                
                    default:		                
                        Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(pack.getPack()));
                        break;
					}
				}
		}
		
        private void HandleResetDeviceResultGroup(TransGroup group)
        {
            byte[] value = group.getPacket(0).getVal();
            // Only value[0] of the first packet is read, widened to int; an empty value array
            // throws IndexOutOfRangeException.
            int success = value[0];
            Logger.WriteLine("Auth fp result:{0}", success);

            List<TransObserver> OBs = TransController.Instance().GetTransObservers();

            foreach (TransObserver ob in OBs)
            {
                ob.onResetDeviceTransResult(success);
            }
        }

        public override void OnTransTimeout()
        {
        	base.OnTransTimeout();
            Logger.WriteLine("onAuthFpTransTimeout");
            List<TransObserver> OBs = TransController.Instance().GetTransObservers();

            foreach (TransObserver ob in OBs)
            {
            	ob.onResetDeviceTransTimeout();
            }
        }
	}
}
