/*
 * Rebuilds framed payloads from incoming chunks, and adds or strips the four-byte frame header.
 * OnTradeDataRecv appends each chunk to a static cache that every caller shares. Once the cache
 * holds exactly one whole frame, it publishes the frame's length to Trade.recvdatalen and sets
 * Trade.autoEvent. addHead and removeHead handle the outbound and inbound sides of the same header
 * layout.
 */
using System;
using System.Text;
using NoPass.Observer;
using NoPass.Controller;
using NoPass.Factory;
using NoPass.Utils;
using System.Runtime.InteropServices;

namespace NoPass.Authentication
{
class TradeData
    {
		public static byte[] mRecvBufferCache = new byte[1024];
        public static int mRecvBufferCacheLen = 0;
        /// <summary>
        /// If the chunk would overflow, the partial frame already cached is dropped. A chunk larger
        /// than the whole 1024-byte cache is dropped as well, so the cache is left empty.
        /// </summary>
        private static void MergeRecvPackToCache(byte[] data)
        {
            if (mRecvBufferCacheLen + data.Length > mRecvBufferCache.Length)
            {
                Logger.WriteLine("trade data cache overflow, discard " + mRecvBufferCacheLen + " cached bytes");
                mRecvBufferCacheLen = 0;
                if (data.Length > mRecvBufferCache.Length)
                {
                    return;
                }
            }
            for (int i = 0; i < data.Length; i++)
            {
                mRecvBufferCache[mRecvBufferCacheLen++] = data[i];
            }
        }
        public static void OnTradeDataRecv(byte[] data)
        {
			MergeRecvPackToCache(data);
            Logger.WriteLine("back data >>>>>>>>>>>>>>>>>>>>>>>>> " + BitConverter.ToString(data));

            if (mRecvBufferCache[0] == 0xe0 || mRecvBufferCache[0] == 0xe1)
            {
                // Bytes 2 and 3 hold the payload length, low byte first. For example, 0x2C,0x01
                // gives 300, so the frame is complete at exactly 304 cached bytes.
                if (mRecvBufferCacheLen == mRecvBufferCache[3] * 256 + mRecvBufferCache[2] + 4)
                {
                    Logger.WriteLine(".................................................trans data over");
                    Trade.recvdatalen = mRecvBufferCacheLen;
                    // Only the length is reset. The frame bytes stay in mRecvBufferCache until the
                    // next chunk overwrites them.
                    mRecvBufferCacheLen = 0;
                    Trade.autoEvent.Set();
                }
            }
        }
        /// <summary>
        /// Returns len + 4 bytes of unmanaged memory, which the caller must free with
        /// Marshal.FreeHGlobal. Only the first two bytes of BitConverter's output for len are
        /// stored.
        /// </summary>
        public static IntPtr addHead(IntPtr output, int len)
        {
            IntPtr output_with_head = Marshal.AllocHGlobal(len + 4);
            byte[] group1 = new byte[4];//用于设置帧类型，传输过程中转换用的临时数组

            group1[0] = 0xe0; //0xe0:数据包; 0xe1:协议交互包
            group1[1] = 0x00;
            Array.Copy(BitConverter.GetBytes(len), 0, group1, 2, 2);
            byte[] output1 = new byte[len + 4];
            Array.Copy(group1, 0, output1, 0, 4);
            Marshal.Copy(output, output1, 4, len);
            Marshal.Copy(output1, 0, output_with_head, len + 4);
            return output_with_head;
        }
        /// <summary>
        /// Expects len of at least 4. Returns the len - 4 bytes that follow the header.
        /// </summary>
        public static byte[] removeHead(byte[] output, int len)
        {
            byte[] tmp = new byte[len - 4];
            Array.Copy(output, 4, tmp, 0, len - 4);
            return tmp;
        }

    }
}
