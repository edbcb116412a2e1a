/*
 * Tag-length-value packet made of one tag byte, one length byte and then the value bytes. Packets
 * are built from fields, copied from another packet, or parsed from a byte array. getPack
 * serialises them back, with a separate layout for tag 0x5a and a 14-byte value limit for other
 * tags.
 */
using NoPass.Utils;


namespace NoPass.Transaction
{
    public class TransPacket
    {
        private byte mTag;
        private byte mLen;
        private byte[] mVal;

        public TransPacket() { }

        public TransPacket(TransPacket packet)
        {
            this.mTag = packet.getTag();
            this.mLen = packet.getLen();
            this.mVal = new byte[this.mLen];

            byte[] val = packet.getVal();
            for (int i = 0; i < this.mLen; i++)
            {
                this.mVal[i] = val[i];
            }
        }

       /// <summary>
       /// Reads the tag from data[0] and the length from data[1], then copies that many bytes
       /// starting at data[2]; data must hold at least length + 2 bytes.
       /// </summary>
       public TransPacket(byte[] data)
        {
            this.mTag = data[0];
            this.mLen = data[1];
            this.mVal = new byte[this.mLen];

           for (int ix=0;ix<this.mLen;ix++)
           {
               this.mVal[ix] = data[ix + 2];
           }
        }
        /// <summary>
        /// Keeps a reference to val rather than copying it, and does not check that len matches its
        /// length.
        /// </summary>
        public TransPacket(byte tag, byte len, byte[] val)
        {
            this.mTag = tag;
            this.mLen = len;
            this.mVal = val;
        }

        public void setTag(byte tag)
        {
            this.mTag = tag;
        }

        public byte getTag()
        {
            return this.mTag;
        }

        public void setLen(byte len)
        {
            this.mLen = len;
        }

        public byte getLen()
        {
            return this.mLen;
        }

        public void setVal(byte[] val)
        {
            this.mVal = val;
        }

        public byte[] getVal()
        {
            return this.mVal;
        }

        public byte[] getPack()
        {
            int packetLen = 2 + this.mLen;

            byte[] packet = new byte[packetLen];

            packet[0] = this.mTag;
            packet[1] = this.mLen;

            if (0x5a == this.mTag)
            {
                // The buffer size and packet[1] were already taken from the old mLen, so 15
                // applies from the next getPack call. With mLen 15 on entry the packet is 17
                // bytes, with bytes 10 to 16 left zero. Up to 8 value bytes are copied, as many as the buffer holds.
                this.mLen = 15;//长度需要等于15
                if (mVal != null)
                {
                    for (int ix = 0; ix < 8 && ix + 2 < packet.Length; ix++)
                    {
                        packet[ix + 2] = this.mVal[ix];
                    }
                }
            }
            else
            {
                // For other tags the whole packet may be at most 16 bytes: mLen 14 gives 16 and is
                // serialised, while mLen 15 gives 17 and returns null.
                if (packetLen > (2 + 0x0E))
                {
                    // packet size error
                    return null;
                }

                // With a null value the value bytes stay zero; otherwise mVal must hold at least
                // mLen bytes.
                if (mVal != null)
                {
                    for (int idx = 0; idx < this.mLen; idx++)
                    {
                        packet[idx + 2] = this.mVal[idx];
                    }
                }
            }
            
            return packet;
        }
    }
}
