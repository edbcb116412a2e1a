/*
 * Runs a fingerprint-authentication exchange with the device. UpdateTransState advances the state
 * as packets are sent. OnComDataRecv handles each received packet by its tag: it collects a 249
 * result packet, then acknowledges the closing 240. A group whose first packet is 249 finishes the
 * transaction and reports the result code to every observer. A timeout is reported to every
 * observer instead.
 */
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Utils;
using System;
using System.Collections.Generic;

namespace NoPass.Transaction
{
	public class AuthFpTrans : Transaction
	{
		public AuthFpTrans()
		{
			SetTransType(Util.TransType.AuthFp);
			// The same value 10 is written to TransController.mTimerCount each time the device
			// answers.
			SetTransTimeoutInterval(10);
		}

		/// <summary>
		/// Tag 2 marks the request as being sent, and tag 240 marks the wait for the device's
		/// success packet; other tags keep the state set by the base method.
		/// </summary>
		public override void UpdateTransState(TransPacket packet)
		{
			base.UpdateTransState(packet);
			switch (packet.getTag())
			{
				case 2:
					SetTransState(Util.TransState.SendingGroup);
					break;
				case 240:
					SetTransState(Util.TransState.WaitGroupRecvSuccessPack);
					break;
			}
		}

		public override void OnComDataRecv(byte[] data)
		{
			base.OnComDataRecv(data);
			// The received list is taken and cleared before the loop, so a later call does not
			// handle these packets again.
			List<TransPacket> recvedPackets = GetRecvedTransPackets();
			ClearRecvedTransPackets();
			foreach (TransPacket onePacket in recvedPackets)
			{
				byte tag = onePacket.getTag();
				switch (tag)
				{
					case 241:
						SetTransState(Util.TransState.WaitRecvDataFromDev);
						// Resets the controller's timer count to 10 because the device has
						// answered.
						TransController.Instance().mTimerCount = 10;
						break;
					case 249:
						// The result packet is held in the temporary group until a 240 closes it.
						mTransTmpRecvedGroup.addPacket(onePacket);
						SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
						break;
					case 240:
						// Every 240 from the device is acknowledged, even when the group is empty.
						TransPacket packet = TransPacketFactory.Instance().MakeRecvSuccessPacket();
						byte[] toSendData = packet.getPack();
						ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(toSendData));
						if (mTransTmpRecvedGroup.getPacketCount() != 0)
						{
							// Only a group led by 249 completes the transaction; any other group
							// is dropped by clear.
							if (mTransTmpRecvedGroup.getPacket(0).getTag() == 249)
							{
								// The state is set to Finish and the controller is told before
								// observers run, so their handlers see a finished transaction.
								SetTransState(Util.TransState.Finish);
								TransController.Instance().Finish();
								HandleAuthFpResultGroup(mTransTmpRecvedGroup);
							}
							mTransTmpRecvedGroup.clear();
						}
						break;
					default:
						Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(onePacket.getPack()));
						break;
				}
			}
		}

		private void HandleAuthFpResultGroup(TransGroup group)
		{
			byte[] val = group.getPacket(0).getVal();
			// The code is the first value byte; for example, a byte of 0x20 gives code 32.
			int code = val[0];
			Logger.WriteLine("Auth fp result:{0}", code);
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers)
			{
				observer.onAuthFpTransResult(code);
			}
		}

		public override void OnTransTimeout()
		{
			base.OnTransTimeout();
			Logger.WriteLine("onAuthFpTransTimeout");
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers)
			{
				observer.onAuthFpTransTimeout();
			}
		}
	}
}
