/*
 * Base class for an exchange with the device. Outgoing groups are drained one packet at a time by
 * GetToSendPacket, which calls the virtual UpdateTransState so subclasses can change state.
 * Incoming bytes from OnComDataRecv go into a 1024-byte cache. Leading bytes that are not a known
 * tag are dropped, and complete tag-length-value frames are cut from the front into a packet list.
 * Subclasses call the base OnComDataRecv first, then take packets with GetRecvedTransPackets and
 * empty the list with ClearRecvedTransPackets.
 */
using System;
using System.Collections.Generic;

using NoPass.Utils;
using NoPass.Factory;
using NoPass.Data;
using NoPass.Controller;
using NoPass.Observer;

//指事通信流程控制
namespace NoPass.Transaction
{
    public class Transaction
    {
        //可读写事务类型
        private Util.TransType mTransType;
        //事务当前所处的状态
        private Util.TransState mTransState;

        //分包的发送间隔，单位秒
        private int mTransPackSendInterval;

        //事务超时时间，单位秒
        private int mTransTimeoutInterval;
        //已经开始发送的最后一个组的索引
        private int mTransLastSendGroupIdx;

        //要发送的包列表
        public List<TransGroup> mTransToSendGroups = new List<TransGroup>();
        //收到的包列表
        protected List<TransGroup> mTransRecvedGroups = new List<TransGroup>();

        /// <summary>
        /// Group a subclass builds from received packets; subclasses clear it after handling each
        /// reply.
        /// </summary>
        protected TransGroup mTransTmpRecvedGroup = new TransGroup();

        //临时缓冲区,用以解决push结束命令跟最后一个命令同时到达的问题
        private byte[] mRecvBufferCache;
        /// <summary>
        /// Count of valid bytes at the front of mRecvBufferCache; later bytes are not data.
        /// </summary>
        private int mRecvBufferCacheLen;
        //解析缓冲区得到的包
        private List<TransPacket> mRecvTransPackets = new List<TransPacket>();


        /// <summary>
        /// Defaults: a 1024-byte empty cache, group index 0, both intervals 10 and state
        /// SendingGroup; subclasses set their type afterwards.
        /// </summary>
        public Transaction()
        {
            mRecvBufferCacheLen = 0;
            SetLastSendGroupIdx(0);

            mRecvBufferCache = new byte[1024];

            SetPackSendInterval(10);
            SetTransTimeoutInterval(10);

            SetTransState(Util.TransState.SendingGroup);

        }

        /*
         * TransType
         */
        public void SetTransType(Util.TransType type)
        {
            mTransType = type;
        }

        public Util.TransType GetTransType()
        {
            return mTransType;
        }
        
        /*
         * TransState
         */
        public void SetTransState(Util.TransState state)
        {
            mTransState = state;
        }

        public Util.TransState GetTransState()
        {
            return mTransState;
        }

        /*
         * PackSendInterval
         */
        public void SetPackSendInterval(int interval)
        {
            mTransPackSendInterval = interval;
        }

        public int GetPackSendInterval()
        {
            return mTransPackSendInterval;
        }

        /*
         * TransTimeoutInterval
         */
        public void SetTransTimeoutInterval(int interval)
        {
            mTransTimeoutInterval = interval;
        }

        public int GetTransTimeoutInterval()
        {
            return mTransTimeoutInterval;
        }

        /*
         * SetLastSendGroupIdx
         */
        public void SetLastSendGroupIdx(int idx)
        {
            mTransLastSendGroupIdx = idx;
        }

        public int GetLastSendGroupIdx()
        {
            return mTransLastSendGroupIdx;
        }


        /*
         * 是否还有包待发送，因为超时检测是通过检测是否有待发送的
         * 包来实现的，所有就不需要单独启用检测超时的线程了
         */
        public bool HasPackToSend()
        {
            // False only when the last group is current and drained. With no groups the check
            // compares 0 with -1 and reports true, so groups are added with AddGroup before
            // packets are fetched.
            if ((mTransLastSendGroupIdx == (mTransToSendGroups.Count - 1))
                && (!mTransToSendGroups[mTransLastSendGroupIdx].HasPackToSend()))
            {
                return false;
            }

            return true;
        }

        public void AddGroup(TransGroup group)
        {
            mTransToSendGroups.Add(group);
        }

        public TransPacket GetToSendPacket()
        {
            TransPacket packet = null;


            //无包待发送
            if (!HasPackToSend())
            {
                return null;
            }

            //当前组的包已经被取出了
            if (!mTransToSendGroups[mTransLastSendGroupIdx].HasPackToSend())
            {
                // Advances one group once the current one is drained; HasPackToSend has ruled out
                // this being the last group.
                mTransLastSendGroupIdx++;
            }

            packet = (TransPacket)mTransToSendGroups[mTransLastSendGroupIdx].GetToSendPacket();

            //根据状态切换规则，更新事务的状态
            UpdateTransState(packet);

            return packet;
        }

        public void test()
        {
            UpdateTransState(null);
        }

        //根据数据帧CTL位的语意，更新事务的状态
        public virtual void UpdateTransState(TransPacket packet)
        {
        }


        /*
         * data为收到的数据
         */
        public virtual void OnComDataRecv(byte[] data)
        {
            MergeRecvPackToCache(data);

            HandleRecvBuffer();

        }

        public virtual void OnTransTimeout()
        {
        }

        /// <summary>
        /// Builds a new list of new TransPacket objects, so clearing the stored list afterwards
        /// leaves the result intact.
        /// </summary>
        public List<TransPacket> GetRecvedTransPackets()
        {
            List<TransPacket> t = new List<TransPacket>();
            for (int i = 0; i < mRecvTransPackets.Count; i++)
            {
                TransPacket p = new TransPacket(mRecvTransPackets[i]);
                t.Add(p);
            }
            return t;
        }

        public void ClearRecvedTransPackets()
        {
            mRecvTransPackets.Clear();
        }
        /// <summary>
        /// Packet count of the first outgoing group with this tag, or 0 when none matches.
        /// </summary>
        public int GetPackCount(byte tag)
        {
            if (mTransToSendGroups == null)
                return 0;
            for (int i = 0; i < mTransToSendGroups.Count; i++)
            {
                if (tag == mTransToSendGroups[i].getTag())
                {
                    return mTransToSendGroups[i].getPacketCount();
                }
            }
            return 0;

        }

        public virtual void InrementProgress()
        {
        }

        /*
         * Transaction Private Method
         */

        private void MergeRecvPackToCache(byte[] data)
        {
            // Appends byte by byte. When the cache fills, complete frames are taken out first;
            // only if that frees nothing is the whole cache dropped and logged.
            for (int i = 0; i < data.Length; i++)
            {
                if (mRecvBufferCacheLen >= mRecvBufferCache.Length)
                {
                    //缓冲区已满，先取出完整的包腾出空间
                    HandleRecvBuffer();
                    if (mRecvBufferCacheLen >= mRecvBufferCache.Length)
                    {
                        Logger.WriteLine("recv buffer overflow, drop {0} bytes", mRecvBufferCacheLen);
                        mRecvBufferCacheLen = 0;
                    }
                }
                mRecvBufferCache[mRecvBufferCacheLen++] = data[i];
            }
        }

        /// <summary>
        /// A frame is a tag byte, a length byte L and L value bytes, 2+L in all. Each call removes
        /// one complete frame from the front and recurses, so every frame in a read is taken. An
        /// incomplete frame waits for more bytes. Example: cache f0 01 20 91 yields packet f0 01 20
        /// and leaves 91.
        /// </summary>
        private void HandleRecvBuffer()
        {
            //首先要取出有用的数据
            GiveUpDirtyBytes();

            //还没接响到足够的数据
            if(mRecvBufferCacheLen < 2)
                return;

            //命令中的长度字段
            byte val_len = mRecvBufferCache[1];

            //还没接收到足够的数据
            if (mRecvBufferCacheLen < (2 + val_len))
                return;

            {
                byte[] p = new byte[2 + val_len];
                for (int i = 0; i < (2 + val_len); i++)
                {
                    p[i] = mRecvBufferCache[i];
                }
                Logger.WriteLine("pc<--------device:{0}", BitConverter.ToString(p,0,p.Length));
                TransPacket packet = new TransPacket(p);

                mRecvTransPackets.Add(packet);
            }
            
            //清空取出来的包，并把剩余的数据往前移动
            int cmd_len = 2 + val_len;
            {
                //清空
                for (int i = 0; i < cmd_len; i++)
                {
                    mRecvBufferCache[i] = (byte)0;
                }
                //移动
                int left_len = mRecvBufferCacheLen - (2 + val_len);
                // Shifts the leftover bytes to index 0; copying forward is correct because the
                // source always lies ahead of the destination.
                for(int i = 0 ; i < left_len; i++)
                {
                    mRecvBufferCache[i] = mRecvBufferCache[cmd_len + i];
                }
                mRecvBufferCacheLen = left_len;
            }
            
            //开始处理下一帧数据
            HandleRecvBuffer();
        }

        /*
         * 丢弃没用的字节
         * 调用这个方法后，
         * buffer[0]就是数据帧的tag
         * 
         */
        private void GiveUpDirtyBytes()
        {
            if (mRecvBufferCacheLen == 0)
                return;

            int i = 0;
            // Finds the first known tag; everything before it is discarded. Example: cache 00 7e
            // f1 00 gives i = 2 and leaves f1 00 with length 2.
            for (; i < mRecvBufferCacheLen; i++)
            {
                //当前字节是tag
                if (IsPacketTag(mRecvBufferCache[i]))
                {
                    break;
                }
            }

            //第一个字节就是tag，无需处理
            if (i == 0)
                return;

            //开头的i字节为无效数据
            if (i == mRecvBufferCacheLen)
            {
                //清空
                for (int n = 0; n < mRecvBufferCacheLen; n++)
                {
                    // No tag anywhere, so the whole cache is emptied.
                    mRecvBufferCache[n] = (byte)0;
                }
                mRecvBufferCacheLen = 0;
                return;
            }
            else
            {
                for (int n = 0; n < i; n++)
                {
                    mRecvBufferCache[n] = (byte)0;
                }
            }


            int j = 0;
            for (int k = i; k < mRecvBufferCacheLen; k++)
            {
                mRecvBufferCache[j++] = mRecvBufferCache[k];
            }

            mRecvBufferCacheLen -= i;
        }

        /*
         * 数据帧的tag所能取的值
         */
        private bool IsPacketTag(byte tag)
        {
            // Only these 22 values start a frame. Any other byte at the front of the cache is
            // dropped by GiveUpDirtyBytes, so a new incoming tag must be listed here.
            switch (tag)
            {
                case (byte)0x01:
                case (byte)0x02:
                case (byte)0x10:
                case (byte)0x12:
                case (byte)0x14:
                case (byte)0x15:
                case (byte)0x16:
                case (byte)0x91:
                case (byte)0x92:
                case (byte)0x93:
                case (byte)0xf0:
                case (byte)0xf1:
                case (byte)0xf2:
                case (byte)0xf3:
                case (byte)0xf4:
                case (byte)0xf5:
                case (byte)0xf6:
                case (byte)0xf7:
                case (byte)0xf9:
                case (byte)0xfa:
                case (byte)0xfb:
                case (byte)0xfe:
                    return true;
                default:
                    return false;
            }
        }

    }
}
