using System;

namespace NoPass.Factory
{
	/// <summary>
	/// Builds the serial commands sent to the dongle: 01, opcode (little-endian), parameter
	/// length, parameters. The answers they lead to are decoded by ComPacket.
	/// </summary>
	public class ComPacketFactory
	{
		private static ComPacketFactory instance = null;

		public static ComPacketFactory Instance()
		{
			if (instance == null)
			{
				instance = new ComPacketFactory();
			}
			return instance;
		}

		protected ComPacketFactory()
		{
		}

		/// <summary>
		/// Bytes a rebooted dongle prints after a 0x02; ReBootAdapt looks for them. Event frames
		/// start with 04 FF, so this text does not occur in normal traffic.
		/// </summary>
		public static byte[] ToCheckIsReBootTagArray = { 0x52, 0x45, 0x42, 0x4F, 0x4F, 0x54, 0x0D, 0x0A };

		/// <summary>
		/// GATT write of one device packet to attribute handle 0x0012 on connection 0.
		/// </summary>
		public byte[] MakeToSendPack(byte[] data)
		{
			byte[] pack = new byte[8 + data.Length];
			pack[0] = 0x01;
			pack[1] = 0xB6;
			pack[2] = 0xFD;
			pack[3] = (byte)(4 + data.Length);
			pack[6] = 0x12;
			Array.Copy(data, 0, pack, 8, data.Length);
			return pack;
		}

		/// <summary>
		/// Device discovery (opcode FE04): general mode, active scan, no white list.
		/// </summary>
		public byte[] MakeStartScanPack()
		{
			return new byte[] { 0x01, 0x04, 0xFE, 0x03, 0x03, 0x01, 0x00 };
		}

		/// <summary>
		/// Cancels discovery (FE05); its command-status event carries 05 FE, which ComPacket
		/// turns into tag 0x26.
		/// </summary>
		public byte[] MakeStopScanPack()
		{
			return new byte[] { 0x01, 0x05, 0xFE, 0x00 };
		}

		/// <summary>
		/// Link request (FE09): no high duty cycle, no white list, public address, then the MAC.
		/// </summary>
		public byte[] MakeConnectPack(byte[] mac)
		{
			byte[] pack = new byte[] { 0x01, 0x09, 0xFE, 0x09, 0x00, 0x00, 0x00, 0, 0, 0, 0, 0, 0 };
			Array.Copy(mac, 0, pack, 7, 6);
			return pack;
		}

		/// <summary>
		/// Discovers all primary services (FD90) on the given connection handle.
		/// </summary>
		public byte[] MakeDiscoveryServPack(UInt16 handle)
		{
			return new byte[] { 0x01, 0x90, 0xFD, 0x02, (byte)handle, (byte)(handle >> 8) };
		}

		/// <summary>
		/// Finds the descriptors (FD84) from attribute 0x0001 to 0xFFFF.
		/// </summary>
		public byte[] MakeDiscoveryCharsPack(UInt16 handle)
		{
			return new byte[] { 0x01, 0x84, 0xFD, 0x06, (byte)handle, (byte)(handle >> 8), 0x01, 0x00, 0xFF, 0xFF };
		}

		/// <summary>
		/// Terminates the link on connection 0 with reason 0x13 (remote user).
		/// </summary>
		public byte[] MakeDisconnectPack()
		{
			return new byte[] { 0x01, 0x0A, 0xFE, 0x03, 0x00, 0x00, 0x13 };
		}
	}
}
