/*
 * An ordered group of TransPackets with a tag and a send cursor. getVal joins the packets' bytes
 * end to end into one array. The send methods step through the packets one at a time, tracking the
 * index of the last packet handed out. The finish and success checks look only at the tag of the
 * last packet in the group.
 */
using System.Collections.Generic;

namespace NoPass.Transaction
{
   public class TransGroup
    {
        /// <summary>
        /// Packets in add order; both byte concatenation and sending follow this order.
        /// </summary>
        private List<TransPacket> mPackets = new List<TransPacket>();

        private byte mTag = 0;
        //组群向量里最后发送包的index
        public int mTransLastSendPacketIdx = -1;
        public TransGroup()
	    {
	    }
	    /// <summary>
	    /// The index starts at -1, so the first GetToSendPacket returns packet 0. The default and
	    /// copy constructors also start it at -1.
	    /// </summary>
	    public TransGroup(byte tag)
	    {
            mTag = tag;
            SetLastSendGroupIdx(-1);
	    }
	    /// <summary>
	    /// Deep-copies each packet through TransPacket's copy constructor. The tag and send index
	    /// are not copied, so the new group starts with tag 0 and nothing sent.
	    /// </summary>
	    public TransGroup(TransGroup other)
	    {
		    if(other==null)
		    {
			    return;
		    }
		    for(int i=0; i<other.getPacketCount(); i++)
		    {
			    TransPacket pack = new TransPacket(other.getPacket(i));
                mPackets.Add(pack);
		    }
	    }
	    public void setTag(byte tag)
	    {
		    mTag = tag;
	    }
	    public byte getTag()
	    {
            return mTag;
	    }
	    /// <summary>
	    /// First adds up every packet's getLen to size the result, then copies each packet's bytes
	    /// in order. For example, packets of 3 and 2 bytes give a 5-byte array, with the second
	    /// packet starting at offset 3.
	    /// </summary>
	    public byte[] getVal()
	    {
		    int nLen = 0;
		    for(int i=0; i<mPackets.Count; i++)
		    {
			    nLen += mPackets[i].getLen();
		    }
		    byte[] val = new byte[nLen];
		    int idx = 0;
		    for(int i=0; i<mPackets.Count; i++)
		    {
			    byte[] data = mPackets[i].getVal();
			    for(int k=0; k<data.Length; k++)
			    {
				    val[idx++] = data[k];
			    }
		    }
		    return val;
	    }
	    public void addPacket(TransPacket packet)
	    {
            mPackets.Add(packet);
	    }
	    public TransPacket getPacket(int index)
	    {
		    return mPackets[index];
	    }
	    public int getPacketCount()
	    {
		    return mPackets.Count;
	    }
	    public void clear()
	    {
            if (mPackets != null)
            {
                mPackets.Clear();
            }
	    }
	    /// <summary>
	    /// Reads the last packet, so the group must hold at least one packet. It returns true only
	    /// when that packet's tag is the group-send-finish tag.
	    /// </summary>
	    public bool isGroupSendFinish()
	    {
            TransPacket packet = mPackets[mPackets.Count - 1];
            if (packet.getTag() == (byte)NoPass.Transaction.TransConstUtil.TRANS_SELF_TAG.TRANS_SELF_TAG_GROUP_SEND_FINISH)
		    {
			    return true;
		    }
		    return false;
	    }
	    public bool isGroupReceiveSucc()
	    {
            TransPacket packet = mPackets[mPackets.Count - 1];
            if (packet.getTag() == (byte)NoPass.Transaction.TransConstUtil.TRANS_SELF_TAG.TRANS_TELF_TAG_RECEIVE_SUCC)
		    {
			    return true;
		    }
		    return false;
	    }

	    public void SetLastSendGroupIdx(int idx)
	    {
		    mTransLastSendPacketIdx = idx;
	    }
	    public int GetLastSendGroupIdx()
	    {
		    return mTransLastSendPacketIdx;
	    }
	    /// <summary>
	    /// True while the cursor is below the last index. With 3 packets the cursor moves -1, 0, 1,
	    /// 2, and HasPackToSend turns false at 2. Packets added later make it true again.
	    /// </summary>
	    public bool HasPackToSend()
	    {
            if (mTransLastSendPacketIdx == (mPackets.Count - 1))
		    { 
			    return false;
		    }
		    return true;
	    }
	    /// <summary>
	    /// Advances the cursor before indexing, then returns that packet. With 3 packets,
	    /// successive calls return packets 0, 1 and 2, and then null.
	    /// </summary>
	    public TransPacket GetToSendPacket()
	    {
		    TransPacket pack = null;
		    if(!HasPackToSend())
		    {
			    return null;
		    }		
		    mTransLastSendPacketIdx ++;
            pack = mPackets[mTransLastSendPacketIdx];
		    return pack;
        }
    }
}
