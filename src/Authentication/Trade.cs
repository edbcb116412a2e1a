/*
 * Sends a byte buffer from native memory to a connected device in framed chunks and waits
 * synchronously for its reply. SendData sets tradeFlag, then hands the buffer to DataBreakUp.
 * DataBreakUp prefixes a 4-byte header and pushes frames of up to 16 bytes through ComController.
 * SendData then blocks on autoEvent until other code signals it. After the signal, the reply is
 * read from TradeData.mRecvBufferCache using recvdatalen, so both must be filled before the event
 * is set; it is then copied back into the caller's native buffer.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using NoPass.Factory;
using NoPass.Utils;
using NoPass.Forms;
using NoPass.Controller;
using NoPass.Transaction;
namespace NoPass.Authentication
{
    class Trade
    {
        /// <summary>
        /// Recreated on every SendData call; whatever code Sets it releases the caller blocked in
        /// SendData.
        /// </summary>
        public static AutoResetEvent autoEvent;
        /// <summary>
        /// True only while SendData is waiting for a reply.
        /// </summary>
        public static bool tradeFlag = false;
        public static bool isSign = false;
        /// <summary>
        /// Reply length including its 4-byte header, read by SendData after autoEvent is signalled.
        /// </summary>
        public static int recvdatalen = 0;
        private static void DataBreakUp(IntPtr pbSendBuffer, int lSendLength)
        {
            byte[] tradehead = new byte[4]{0xE0, 0x00, 0x00, 0x00};
            byte[] sendbufcache = new byte[lSendLength];

            Marshal.Copy(pbSendBuffer, sendbufcache, 0, lSendLength);
            // Header plus payload is cut into 16-byte frames. For 30 payload bytes there are 34 in
            // total, giving 2 full frames and a 2-byte tail: frame 0 is the header plus
            // data[0..11], frame 1 is data[12..27], and the tail is data[28..29].
            int blockcount = (lSendLength + 4) / 16;
            int left = (lSendLength + 4) % 16;
            // Bytes 2 and 3 of the header hold the first two bytes of BitConverter's encoding of
            // the length, so only the low two bytes of the length fit.
            Array.Copy(BitConverter.GetBytes(lSendLength), 0, tradehead, 2, 2);
            byte[] sendbuf = new byte[16];
            int i=0;
            for (; i < blockcount; i++)
            {
                if (i == 0)
                {
                    Array.Copy(tradehead, 0, sendbuf, 0, 4);
                    Array.Copy(sendbufcache, i * 16, sendbuf, 4, 12);
                }
                else
                {
                    // Later frames start 4 bytes back in the payload because the first frame spent
                    // 4 of its 16 bytes on the header.
                    Array.Copy(sendbufcache, i * 16 - 4, sendbuf, 0, 16);
                }
                ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(sendbuf));
                // A 20 ms pause follows every frame sent.
                System.Threading.Thread.Sleep(20);
            }

            if (left != 0 && i != 0)
            {
                sendbuf = new byte[left];
                Array.Copy(sendbufcache, i * 16 - 4, sendbuf, 0, left);
                ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(sendbuf));
                System.Threading.Thread.Sleep(20);
            }
            else if (i == 0)
            {
                // Header plus payload is under 16 bytes, so everything goes out as one short
                // frame.
                sendbuf = new byte[left];
                Array.Copy(tradehead, 0, sendbuf, 0, 4);
                Array.Copy(sendbufcache, 0, sendbuf, 4, left - 4);
                ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(sendbuf));
                System.Threading.Thread.Sleep(20);
            }
        }
        public static int SendData(IntPtr pbSendBuffer, int lSendLength, IntPtr pbRecvBuffer, ref int plRecvLength, bool encrypt)
        {
            byte[] sendbuf = new byte[lSendLength];
            Marshal.Copy(pbSendBuffer, sendbuf, 0, lSendLength);
            Logger.WriteLine("sendata .................." + BitConverter.ToString(sendbuf));
            Logger.WriteLine("sendata len.................." + Convert.ToString(lSendLength));
            autoEvent = new AutoResetEvent(false);
            tradeFlag = true;
            DataBreakUp(pbSendBuffer, lSendLength);
            autoEvent.WaitOne();
            tradeFlag = false;
            byte[] recvbuf = TradeData.removeHead(TradeData.mRecvBufferCache, recvdatalen);
            int recvlen = recvdatalen - 4;
            // The reply is rejected, with length 0 and a return of -1, when it is shorter than its
            // 4-byte header or longer than either the stripped buffer or the caller's capacity
            // given in plRecvLength.
            if (recvbuf == null || recvlen < 0 || recvlen > recvbuf.Length || recvlen > plRecvLength)
            {
                Logger.WriteLine("send back data len invalid:" + Convert.ToString(recvlen) + " buffer len:" + Convert.ToString(plRecvLength));
                plRecvLength = 0;
                return -1;
            }
            Marshal.Copy(recvbuf, 0, pbRecvBuffer, recvlen);
            plRecvLength = recvlen;
            TradeDemo.Instance().vefifySignature.Text = BitConverter.ToString(recvbuf);
            Logger.WriteLine("send back data len:" + Convert.ToString(plRecvLength));
            Logger.WriteLine("send back data:" + BitConverter.ToString(recvbuf));
            return 0;

        }

    }
}
