/*
 * Asks the device for its state with a 3-unit timeout. The answer is a single packet tagged 241,
 * with no group and no acknowledgement. Its value bytes go to every observer, the transaction
 * finishes, and after a 10 ms pause the controller starts its cached transaction. Any other
 * received tag is only logged.
 */
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace NoPass.Transaction
{
	public class DeviceStateTrans : Transaction
	{
		public DeviceStateTrans()
		{
			SetTransType(Util.TransType.DeviceState);
			SetTransTimeoutInterval(3);
		}

		public override void UpdateTransState(TransPacket packet)
		{
			base.UpdateTransState(packet);
			switch (packet.getTag())
			{
				// Tags 90 and 128 both mean a request is being sent.
				case 90:
					SetTransState(Util.TransState.SendingGroup);
					break;
				case 128:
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
			List<TransPacket> recvedPackets = GetRecvedTransPackets();
			// Clears the received list so the same packets are not handled on the next receive.
			ClearRecvedTransPackets();
			foreach (TransPacket onePacket in recvedPackets)
			{
				byte tag = onePacket.getTag();
				if (tag == 241) {
					// A 241 packet is the whole answer, so it is handled as soon as it arrives.
					mTransTmpRecvedGroup.addPacket(onePacket);
					HandleReqeustDeviceStateResult();
				}
                else
                {
                    //接收错误
					Logger.WriteLine("Unexpect group:{0}, ignore", BitConverter.ToString(onePacket.getPack()));
				}
			}
		}

		public override void OnTransTimeout()
		{
			base.OnTransTimeout();
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers)
			{
				observer.onRequestDeviceStateTransTimeout();
			}
		}
		//处理请求返回结果
		private void HandleReqeustDeviceStateResult()
		{
			// Finish is set before observers run and before the cached transaction starts.
			SetTransState(Util.TransState.Finish);
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers) {
				observer.onRequestDeviceStateTransSuccess(mTransTmpRecvedGroup.getPacket(0).getVal());
            }
			//控制发送太快,发不出去,接收不到
			Thread.Sleep(10);
			// Starts the next transaction the controller has cached, now that this one is
			// finished.
			TransController.Instance().TriggerCacheTrans();
		}
	}
}
