/*
 * Builds the command packets and record strings exchanged with a device, behind a single shared
 * factory instance. Each Make…Packet method fills a new TransPacket with a fixed tag byte, a
 * length and an optional value array. Commands without arguments carry length zero and a null
 * value. The make…Url methods instead concatenate a flag, header bytes and numbered fields, each
 * followed by its length and then its text, with every byte rendered through Util.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NoPass.Utils;
using NoPass.Transaction;

namespace NoPass.Factory
{
    public class TransPacketFactory
    {
        /// <summary>
        /// Lazily created on the first Instance() call and returned unchanged by every later call.
        /// </summary>
        private static TransPacketFactory instance = null;

        public static TransPacketFactory Instance()
        {
            if (instance == null)
	        {
                instance = new TransPacketFactory();
	        }

            return instance;
        }

        /// <summary>
        /// Protected, so outside code must go through Instance(), while a subclass can still
        /// construct itself.
        /// </summary>
        protected TransPacketFactory()
        {

        }

        public TransPacket MakeAdaptPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x5A);
            msg.setLen(0xF);
            // Only the first eight of the fifteen value bytes are set to 0x5A; indexes 8 to 14
            // keep the zero that new byte[] gives them.
            byte[] val = new byte[0xF];
            for (int i = 0; i < 8; ++i)
			{
                val[i] = 0x5A;
			}
            msg.setVal(val);

            return msg;
        }

        //stateQuery 设备状态
        public TransPacket MakeRequestDeviceStatePacket()
        {
            // Length 0 is paired with a null value, the form every argument-free request in this
            // class uses.
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x80);
            msg.setLen(0);
            msg.setVal(null);

            return msg;
        }

        //get device fingerprint template counter
        public TransPacket MakeRequestGatherStatePacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x81);
            msg.setLen(0);
            msg.setVal(null);

            return msg;
        }

        //get one device fingerprint template 
        public TransPacket MakeRequestGatherFpPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x02);
            msg.setLen(0);
            msg.setVal(null);

            return msg;
        }

        //auth device fingerprint template
        public TransPacket MakeRequestAuthFpPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x09);
            msg.setLen(0);
            msg.setVal(null);

            return msg;
        }

        //write pass to device
        public TransPacket MakeRequestWritePassPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x01);
            msg.setLen(0);
            msg.setVal(null);

            return msg;
        }

        //read pass from device
        public TransPacket MakeRequestReadPassPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x03);
            msg.setLen(0x00);
            msg.setVal(null);
            
            return msg;
        }

        /// <summary>
        /// The value bytes are in the reverse of the parameter order: isAuth goes in byte 0 and
        /// index in byte 1, so index 4 with isAuth 1 gives {0x01, 0x04}.
        /// </summary>
        public TransPacket MakeRequestReadPassPacket(byte index, byte isAuth)
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x03);
            msg.setLen(0x02);
            byte[] val = new byte[0x02];
            val[0] = isAuth;
            val[1] = index;
            msg.setVal(val);

            return msg;
        }

        //request update pass from device
        public TransPacket MakeModifyPassReqPacket(byte index)
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x06);
            msg.setLen(0x02);
            byte[] val = new byte[0x02];
            // The first value byte is fixed at zero here, with the caller's index in the second,
            // matching the two-byte layout of the indexed read request.
            val[0] = 0x00;
            val[1] = index;
            msg.setVal(val);            
            return msg;

        }

        //delete pass on device
        public TransPacket MakeDeletePassReqPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x05);
            msg.setLen(0x00);
            msg.setVal(null);
            

            return msg;
        }

        /// <summary>
        /// Same tag as the argument-free delete request, but with a two-byte value holding type
        /// first and index second.
        /// </summary>
        public TransPacket MakeDeletePassReqPacket(byte type, byte index)
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x05);
            msg.setLen(0x02);
            byte[] val = new byte[0x02];
            val[0] = type;
            val[1] = index;
            msg.setVal(val);


            return msg;
        }

        //request dump triad
        public TransPacket MakeDumpTriadPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x07);
            msg.setLen(0x00);
            msg.setVal(null);

            return msg;
        }

        public TransPacket MakeUpdateSoftWarePacket(short fileLen, byte fileId, byte version, byte[] checkSum)
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x85);
            msg.setLen(0x08);
            byte[] val = new byte[0x08];
            // BitConverter follows the machine's byte order, so on a little-endian host a fileLen
            // of 0x1234 puts 0x34 in val[0] and 0x12 in val[1].
            byte[] fileLenBuf = BitConverter.GetBytes(fileLen);
            val[0] = fileLenBuf[0];
            val[1] = fileLenBuf[1];
            val[2] = fileId;
            val[3] = version;
            // Only the first four checksum bytes are copied; a shorter array throws
            // IndexOutOfRangeException, and any extra bytes are ignored.
            for (int i = 0; i < 4; ++i)
			{
                val[4 + i] = checkSum[i];
			}
            msg.setVal(val);

            return msg;           
        }

        public TransPacket MakeGroupSendFinishPacket()
        {

            TransPacket msg = new TransPacket();
            msg.setTag((byte)0xF0);
            msg.setLen(0x00);
            msg.setVal(null);

            return msg;           
        }
        
        public TransPacket MakeRecvSuccessPacket()
        {

            TransPacket msg = new TransPacket();
            msg.setTag((byte)0xF1);
            msg.setLen(0x00);
            msg.setVal(null);

            return msg;
        }


        /// <summary>
        /// len is stored exactly as passed and is not derived from val, so the caller must keep the
        /// two consistent.
        /// </summary>
        public TransPacket makePacket(byte tag, byte len, byte[] val)
        {
            TransPacket msg = new TransPacket();
            msg.setTag(tag);
            msg.setLen(len);
            msg.setVal(val);
            return msg;
        }



        /// <summary>
        /// Produces flag, type, an optional index, then field 0 (icon name) and field 1 (account),
        /// each as a field number, a length byte and the text, with url appended last and no number
        /// or length of its own.
        /// </summary>
        public string makeLoginUrl(string flag, byte type, byte index, string iconname, string account, string url)
        {
            string result = null;
            byte[] accountbytes = Encoding.UTF8.GetBytes(account);
            // A zero index is left out of the string entirely rather than written as a zero byte,
            // so every later field starts one byte earlier.
            if (index != 0)
            {
                // The icon name's length is its char count, while the account's length is its
                // UTF-8 byte count; the two agree only for ASCII text. The (byte) casts keep the
                // low eight bits, so a 300-byte account is recorded as 44.
                result = flag + Util.byteToString(type) + Util.byteToString(index) + Util.byteToString((byte)0) + Util.byteToString((byte)iconname.Length) + iconname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)accountbytes.Length) + account + url;
            }
            else
            {
                result = flag + Util.byteToString(type) + Util.byteToString((byte)0) + Util.byteToString((byte)iconname.Length) + iconname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)accountbytes.Length) + account + url;
            }
            return result;
        }

        /// <summary>
        /// Same layout as makeLoginUrl, but with three numbered fields: 0 for the icon name, 1 for
        /// the account name and 2 for the account, and nothing appended after them.
        /// </summary>
        public string makeImportantUrl(string flag, byte type, byte index, string iconname, string accountname, string account)
        {
            string result = null;
            // The UTF-8 byte counts are computed up front because they, and not the char counts,
            // are the lengths written in front of fields 1 and 2.
            byte[] accountnamebytes = Encoding.UTF8.GetBytes(accountname);
            byte[] accountbytes = Encoding.UTF8.GetBytes(account);
            if (index != 0)
            {
                result = flag + Util.byteToString(type) + Util.byteToString(index) + Util.byteToString((byte)0) + Util.byteToString((byte)iconname.Length) + iconname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)accountnamebytes.Length) + accountname
                            + Util.byteToString((byte)2) + Util.byteToString((byte)accountbytes.Length) + account;
            }
            else
            {
                result = flag + Util.byteToString(type) + Util.byteToString((byte)0) + Util.byteToString((byte)iconname.Length) + iconname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)accountnamebytes.Length) + accountname
                            + Util.byteToString((byte)2) + Util.byteToString((byte)accountbytes.Length) + account;
            }
            return result;
        }

        /// <summary>
        /// Extends the same pattern to fields 0 through 4: icon name, custom name, custom account
        /// and the two info strings. A null argument throws, from Encoding.UTF8.GetBytes or from
        /// iconname.Length.
        /// </summary>
        public string makeOtherUrl(string flag, byte type, byte index,string iconname,string customname,string customaccount,string custominfo1,string custominfo2)
        {
            string result=null;
            byte[] customnamebytes = Encoding.UTF8.GetBytes(customname);
            byte[] customaccountbytes = Encoding.UTF8.GetBytes(customaccount);
            byte[] custominfo1bytes = Encoding.UTF8.GetBytes(custominfo1);
            byte[] custominfo2bytes = Encoding.UTF8.GetBytes(custominfo2);
            // As in the other builders, a zero index is omitted instead of being written.
            if (index != 0)
            {
                result = flag + Util.byteToString(type) + Util.byteToString(index) + Util.byteToString((byte)0) + Util.byteToString((byte)iconname.Length) + iconname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)customnamebytes.Length) + customname
                            + Util.byteToString((byte)2) + Util.byteToString((byte)customaccountbytes.Length) + customaccount
                            + Util.byteToString((byte)3) + Util.byteToString((byte)custominfo1bytes.Length) + custominfo1 
                            + Util.byteToString((byte)4) + Util.byteToString((byte)custominfo2bytes.Length) + custominfo2;
            }
            else
            {
                result = flag + Util.byteToString(type) + Util.byteToString((byte)0) + Util.byteToString((byte)iconname.Length) + iconname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)customnamebytes.Length) + customname
                            + Util.byteToString((byte)2) + Util.byteToString((byte)customaccountbytes.Length) + customaccount
                            + Util.byteToString((byte)3) + Util.byteToString((byte)custominfo1bytes.Length) + custominfo1 
                            + Util.byteToString((byte)4) + Util.byteToString((byte)custominfo2bytes.Length) + custominfo2;
            }
            return result;
        }

        /// <summary>
        /// Unlike the other builders, this one writes no type and always writes the index. The url
        /// field's number is T3 itself, and its length goes through Util.shortToString instead of
        /// the one-byte form.
        /// </summary>
        public string makeUrl(string flag,byte index,string picname,string accountname,string filename,string url,string username,string info,byte T3)
        {
            string result = "";
            byte[] picnamebytes = Encoding.UTF8.GetBytes(picname);
            byte[] accountnamebytes = Encoding.UTF8.GetBytes(accountname);
            byte[] filenamebytes = Encoding.UTF8.GetBytes(filename);
            byte[] urlbytes = Encoding.UTF8.GetBytes(url);
            byte[] usernamebytes = Encoding.UTF8.GetBytes(username);          
            byte[] infobytes = Encoding.UTF8.GetBytes(info);
            // Both accepted values produce the same layout and differ only in the field number
            // written before the url.
            if (T3 == 3)
            {
                // The other five field lengths are cast to byte, while the url length is cast to
                // short, so a url longer than 255 bytes keeps its full length.
                result = flag + Util.byteToString(index) + Util.byteToString((byte)0) + Util.byteToString((byte)picnamebytes.Length) + picname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)accountnamebytes.Length) + accountname
                            + Util.byteToString((byte)2) + Util.byteToString((byte)filenamebytes.Length) + filename
                            + Util.byteToString(T3) + Util.shortToString((short)urlbytes.Length) + url
                            + Util.byteToString((byte)4) + Util.byteToString((byte)usernamebytes.Length) + username
                            + Util.byteToString((byte)5) + Util.byteToString((byte)infobytes.Length) + info;
            }
            else if (T3 == 6)
            {
                result = flag + Util.byteToString(index) + Util.byteToString((byte)0) + Util.byteToString((byte)picnamebytes.Length) + picname
                            + Util.byteToString((byte)1) + Util.byteToString((byte)accountnamebytes.Length) + accountname
                            + Util.byteToString((byte)2) + Util.byteToString((byte)filenamebytes.Length) + filename
                            + Util.byteToString(T3) + Util.shortToString((short)urlbytes.Length) + url
                            + Util.byteToString((byte)4) + Util.byteToString((byte)usernamebytes.Length) + username
                            + Util.byteToString((byte)5) + Util.byteToString((byte)infobytes.Length) + info;
            }
            // Any T3 other than 3 or 6 skips both branches and returns the empty string set at the
            // start.
            return result;
        }


        //MODIFY_DEVICE_INFO TYPE 0x01
        public TransPacket MakeResetDevicePacket()
        {
            // Device-info requests all share tag 0x0B and are told apart by the subtype in the
            // first value byte; this one uses subtype 0x01.
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x0B);
            msg.setLen(0x01);
            byte[] val = new byte[0x01];
            val[0] = 0x01;
            msg.setVal(val);

            return msg;
        }
        public TransPacket MakeModifyNickNamePacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x0B);
            msg.setLen(0x01);
            byte[] val = new byte[0x01];
            // The same one-byte form as the reset request, with subtype 0x02.
            val[0] = 0x02;
            msg.setVal(val);

            return msg;
        }

        public TransPacket MakeSynDeviceInfoPacket()
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x0B);
            msg.setLen(0x01);
            byte[] val = new byte[0x01];
            // The same one-byte form again, here with subtype 0x04.
            val[0] = 0x04;
            msg.setVal(val);

            return msg;
        }

        /// <summary>
        /// Subtypes that need a target take a two-byte value, with the subtype in byte 0 and the
        /// caller's index in byte 1.
        /// </summary>
        public TransPacket MakeSetFPModuleNamePacket(byte index)
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x0B);
            msg.setLen(0x2);
            byte[] val = new byte[0x2];
            val[0] = 0x03;
            val[1] = index;
            msg.setVal(val);

            return msg;
        }

        /// <summary>
        /// Built like MakeSetFPModuleNamePacket but with subtype 0x05, so index 2 gives the value
        /// {0x05, 0x02}.
        /// </summary>
        public TransPacket MakeDeleteFPPacket(byte index)
        {
            TransPacket msg = new TransPacket();
            msg.setTag((byte)0x0B);
            msg.setLen(0x2);
            byte[] val = new byte[0x2];
            val[0] = 0x05;
            val[1] = index;
            msg.setVal(val);

            return msg; 
        }


        
    }
}
