/*
 * Reads one stored password from the device. After the request (tag 3), the device first sends a
 * group led by 244 with a result code; code 32 keeps the transaction open for a data group led by
 * 18. Every 240 from the device is added to the group and acknowledged, then the group is
 * dispatched by its first tag. The data group's value bytes are joined, AES-decrypted, stripped of
 * padding and decoded as UTF-8. Observers receive that password together with mUrl and mUsername.
 */
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Secret;
using NoPass.Utils;
using System;
using System.Collections.Generic;
using System.Text;

namespace NoPass.Transaction
{
	public class ReadPassTrans : Transaction
	{

		/// <summary>
		/// These are not set in this class; they are passed unchanged to onReadPassFinish.
		/// </summary>
		public string mUrl;
		public string mUsername;
		/// <summary>
		/// Filled by parsePasswordFromGroup when the data group ends.
		/// </summary>
		private string mPassword;
		public ReadPassTrans()
		{
			SetTransType(Util.TransType.ReadPass);
			SetTransTimeoutInterval(10);
		}

		public override void UpdateTransState(TransPacket packet)
		{
			base.UpdateTransState(packet);
			switch (packet.getTag())
			{
				case 3:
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
			ClearRecvedTransPackets();
			foreach (TransPacket onePacket in recvedPackets)
			{
				byte tag = onePacket.getTag();
				switch (tag)
				{
					case 241:
						SetTransState(Util.TransState.SendingGroup);
                        TransController.Instance().mTimerCount = 10;
                        //对方接收规定时间只有10秒，调试屏幕取系统时间：数据发送部分只有1秒,修改发送后timer时间，变为10s
						break;
					case 18:
					case 244:
						// Both the 244 result packet and the 18 data packets are held until a 240
						// closes their group.
						mTransTmpRecvedGroup.addPacket(onePacket);
						SetTransState(Util.TransState.WaitGroupSendFinish);
                        TransController.Instance().mTimerCount = 10;
						break;
					case 240:
						// The 240 is added to the group too, because parsePasswordFromGroup uses
						// it as the end marker.
						mTransTmpRecvedGroup.addPacket(onePacket);
						TransPacket packet = TransPacketFactory.Instance().MakeRecvSuccessPacket();
						byte[] toSendData = packet.getPack();
						ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(toSendData));
						if (mTransTmpRecvedGroup.getPacketCount() != 0)
						{
							if (mTransTmpRecvedGroup.getPacket(0).getTag() == 244)
							{
								HandleReadPassResultGroup(mTransTmpRecvedGroup);
							}
							else if (mTransTmpRecvedGroup.getPacket(0).getTag() == 18)
							{
								HandleReadPassFinishGroup(mTransTmpRecvedGroup);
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

		private void HandleReadPassResultGroup(TransGroup group)
		{
			byte[] val = group.getPacket(0).getVal();
			int code = val[0];
			// Any code other than 32 finishes the transaction. Observers are told the code in both
			// cases.
			if (code != 32)
			{
				SetTransState(Util.TransState.Finish);
			}
			else
			{
				SetTransState(Util.TransState.WaitRecvDataFromDev);
			}
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers)
			{
				observer.onReadPassTransResult(code);
			}
		}

		private void HandleReadPassFinishGroup(TransGroup group)
		{
			SetTransState(Util.TransState.Finish);
			parsePasswordFromGroup();
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers)
			{
				observer.onReadPassFinish(mUrl, mUsername, mPassword);
			}
		}

		public override void OnTransTimeout()
		{
			base.OnTransTimeout();
			List<TransObserver> observers = TransController.Instance().GetTransObservers();
			foreach (TransObserver observer in observers)
			{
				observer.onReadPassTransTimeout();
			}
		}
		/// <summary>
		/// Copies the value bytes of each packet before the first 240 into a 900-byte buffer,
		/// starting with the 18-tagged packet itself. For example, packets of length 128 and 32
		/// give offset 160, and the first 160 bytes become the cipher. More than 900 bytes in total
		/// throws IndexOutOfRangeException. With no 240 in the group, mPassword keeps its old
		/// value.
		/// </summary>
		private void parsePasswordFromGroup()
		{
			Logger.WriteLine("parseAccountFromGroup");
			int offset = 0;
			//_buf至少为password_encrypted_max_length + 1，buf的第一个字节为结果(不需要)底层库保证
			byte[] passwordEncrypted = new byte[900];
			for (int i = 0; i < mTransTmpRecvedGroup.getPacketCount(); i++)
			{
				TransPacket packet = mTransTmpRecvedGroup.getPacket(i);
				if (packet.getTag() == 240)
				{
					byte[] cipher = new byte[offset];
					for (int j = 0; j < offset; j++)
					{
						cipher[j] = passwordEncrypted[j];
					}
					// Decrypts the cipher, then strips padding from the result before decoding it.
					byte[] cleanCipher = AesHelper.Instance().Decrypt(cipher);
					mPassword = Encoding.UTF8.GetString(Util.RemovePadding(cleanCipher));
					Logger.WriteLine("mPassword parsed");
					break;
				}
				else
				{
					byte[] val = packet.getVal();
					for (int j = 0; j < packet.getLen(); j++)
					{
						passwordEncrypted[offset + j] = val[j];
					}
					offset += packet.getLen();
				}
			}
		}
	}
}
