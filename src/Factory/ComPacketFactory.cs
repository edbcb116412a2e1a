using System;

namespace NoPass.Factory
{
    public class ComPacketFactory
    {
        private static ComPacketFactory instance;
        public static ComPacketFactory Instance()
        {
            if (instance == null)
                instance = new ComPacketFactory();
            return instance;
        }
        public static byte[] ToCheckIsReBootTagArray;
        public byte[] MakeToSendPack(byte[] data) { return null; }
        public byte[] MakeStartScanPack() { return null; }
        public byte[] MakeStopScanPack() { return null; }
        public byte[] MakeConnectPack(byte[] mac) { return null; }
        public byte[] MakeDiscoveryServPack(UInt16 handle) { return null; }
        public byte[] MakeDiscoveryCharsPack(UInt16 handle) { return null; }
        public byte[] MakeDisconnectPack() { return null; }
    }
}
