/*
 * Builds TransGroup objects, the outgoing request units of the device protocol. Each group has a
 * type tag and one or more TransPackets from TransPacketFactory, and is closed by a
 * group-send-finish packet. Fixed requests wrap a single prebuilt packet. String and byte payloads
 * are cut into data packets of at most 14 bytes, in some builders after AES encryption through
 * AesHelper. The builders keep no state between calls, so each call on the shared instance from
 * Instance() returns a fresh group.
 */
using System;
using NoPass.Transaction;
using NoPass.Utils;
using System.Text;
using NoPass.Secret;
using NoPass.CustomView;
using System.Windows.Forms;
using NoPass.Controller;

namespace NoPass.Factory
{
    public class TransGroupFactory
    {     
 		private static TransGroupFactory instance = null;		// member variable that holds the single instance
																// lazy instantiated
		public static TransGroupFactory Instance()				// Singleton method
		{
		   // Every call after the first returns the object made on the first call.
		   if (instance == null)								// if no instance was instantiated
				instance = new TransGroupFactory();				// instantiate an object, and
			return instance;									// always return single instance
		}
		
		/// <summary>
		/// Protected, so outside code goes through Instance() rather than new; a subclass can still
		/// call it.
		/// </summary>
		protected TransGroupFactory()
		{
		}
        public TransGroup MakeRequestDeviceStateGroup()
        {
            Logger.WriteLine("TransGroupFactory MakeRequestDeviceStateGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.GetDeviceState);
            // Two adapt packets are queued ahead of the state request, which no other builder here
            // does, so this group carries four packets in all.
            group.addPacket(TransPacketFactory.Instance().MakeAdaptPacket());
            group.addPacket(TransPacketFactory.Instance().MakeAdaptPacket());
            group.addPacket(TransPacketFactory.Instance().MakeRequestDeviceStatePacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeRequestGatherStateGroup()
        {
            Logger.WriteLine("TransGroupFactory makeRequestGatherStateGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.GetGatherState);
            group.addPacket(TransPacketFactory.Instance().MakeRequestGatherStatePacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeRequestGatherFpGroup()
        {
            Logger.WriteLine("TransGroupFactory MakeRequestGatherFpGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.GatherFp);
            group.addPacket(TransPacketFactory.Instance().MakeRequestGatherFpPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeRequestAuthFpGroup()
        {
            Logger.WriteLine("TransGroupFactory MakeRequestAuthFpGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.AuthFp);
            group.addPacket(TransPacketFactory.Instance().MakeRequestAuthFpPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeRequestWritePassGroup()
        {
            Logger.WriteLine("TransGroupFactory MakeRequestWritePassGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.WritePass);			
            group.addPacket(TransPacketFactory.Instance().MakeRequestWritePassPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeRequestReadPassGroup()
        {
            Logger.WriteLine("TransGroupFactory MakeRequestReadPassGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.ReadPass);
            group.addPacket(TransPacketFactory.Instance().MakeRequestReadPassPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
        //重载上述方法 比上述方法增添了两个参数，分别为index和isAuth
        public TransGroup MakeRequestReadPassGroup(byte index,byte isAuth)
        {
            Logger.WriteLine("TransGroupFactory MakeRequestReadPassGroup()");
            TransGroup group = new TransGroup((byte)Util.TransType.ReadPass);
            group.addPacket(TransPacketFactory.Instance().MakeRequestReadPassPacket(index,isAuth));
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeModifyPassRequestGroup(byte index)
        {
            TransGroup group = new TransGroup((byte)Util.TransType.ModifyPass);
            group.addPacket(TransPacketFactory.Instance().MakeModifyPassReqPacket(index));
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeDeletePassGroup()
        {
            TransGroup group = new TransGroup((byte)Util.TransType.DeletePass);
            group.addPacket(TransPacketFactory.Instance().MakeDeletePassReqPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
        /// <summary>
        /// type and index are handed straight to MakeDeletePassReqPacket; the tag stays DeletePass,
        /// as in the parameterless overload.
        /// </summary>
        public TransGroup MakeDeletePassGroup(byte type,byte index)
        {
            TransGroup group = new TransGroup((byte)Util.TransType.DeletePass);
            group.addPacket(TransPacketFactory.Instance().MakeDeletePassReqPacket(type,index));
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeDumpTriadPassGroup()
        {
            TransGroup group = new TransGroup((byte)Util.TransType.DumperTriadPass);
            group.addPacket(TransPacketFactory.Instance().MakeDumpTriadPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeNickNameGroup(byte tag, string val)
        {
            TransGroup group = new TransGroup(tag);
            TransPacket packet;
// 定义暂存用数组 开始            
            byte[] tmp = new byte[16];								// 设了个byte[16]的数组
            //将val的类型变为byte[]类型
            byte[] buffer = Encoding.UTF8.GetBytes(val);			
            int len = buffer.Length;								// 返回buffer字符串长度
            if (len >= 16)											// 如果字符串长度大于等于16
                len = 16;											// len设置为16
            for (int i = 0; i < len; ++i)							// 把buffer拆成单个byte 放到暂存数组中
                tmp[i] = buffer[i];
// 定义暂存用数组 结束            
			
            int len2 = 16;
            // With len2 fixed at 16, quotient is 1 and remainder 2, so the group is always one
            // 14-byte packet, one 2-byte packet and the finish packet.
            int quotient = len2/14;// 商
	  		int remainder = len2 % 14;// 余数
            for (int i = 0; i < quotient; ++i)						// 按14字节一段分包
            {
                packet = TransPacketFactory.Instance().makePacket(tag, 14, Util.getSubBytes(tmp, i * 14, 14)); // 取tmp数组的第i段14字节
                group.addPacket(packet);								// 并把它们的值赋给group中的packet成员
            }

            if (remainder > 0)						// 取得余数 判断余数是否大于0
            {
                packet = TransPacketFactory.Instance().makePacket(tag, (byte)remainder, Util.getSubBytes(tmp, quotient * 14, remainder));
                group.addPacket(packet);
            }

            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
        /// <summary>
        /// Sends one data packet holding the single byte 0x91 under the caller's tag, followed by
        /// the finish packet.
        /// </summary>
        public TransGroup MakeUrlGroupForUn(byte tag)
        {
            TransGroup group = new TransGroup(tag);
            TransPacket packet;
            byte []buffer=new byte [1];
            buffer[0] = 0x91;
            packet = TransPacketFactory.Instance().makePacket(tag, 1, buffer);
            group.addPacket(packet);                   // 并把它们的值赋给group中的packet成员
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
		/// <summary>
		/// Splits the UTF-8 bytes of val into 14-byte packets and one shorter tail. For example, a
		/// 30-byte string gives quotient 2 and remainder 2, so packets of 14, 14 and 2 bytes, then
		/// the finish packet. An empty string yields only the finish packet.
		/// </summary>
		public TransGroup MakeGroup(byte tag, string val)
        {
            TransGroup group = new TransGroup(tag);
            TransPacket packet;
          
            byte[] buffer = Encoding.UTF8.GetBytes(val);			
            int len = buffer.Length;								// 返回buffer字符串长度
            int quotient = len / 14;// 商
            int remainder = len % 14;// 余数
            for (int i = 0; i < quotient; ++i)						// 按14字节一段分包
            {
                packet = TransPacketFactory.Instance().makePacket(tag, 14, Util.getSubBytes(buffer, i * 14, 14)); // 取buffer数组的第i段14字节
                group.addPacket(packet);                   // 并把它们的值赋给group中的packet成员
            }

            if (remainder > 0)						// 取得余数 判断余数是否大于0
            {
                // remainder is always below 14 here, so the cast to byte cannot overflow.
                packet = TransPacketFactory.Instance().makePacket(tag, (byte)remainder, Util.getSubBytes(buffer, quotient * 14, remainder));
                group.addPacket(packet);
            }
            
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
        /// <summary>
        /// Same chunking as the string overload, applied to the caller's bytes as given. buffer is
        /// the caller's array itself, so a null val throws at buffer.Length.
        /// </summary>
        public TransGroup MakeGroup(byte tag, byte[] val)
        {
            TransGroup group = new TransGroup(tag);
            TransPacket packet;
          
            byte[] buffer = val;
            int len = buffer.Length;								// 返回buffer数组长度
            int quotient = len / 14;// 商
            int remainder = len % 14;// 余数
            for (int i = 0; i < quotient; ++i)						// 按14字节一段分包
            {
                packet = TransPacketFactory.Instance().makePacket(tag, 14, Util.getSubBytes(buffer, i * 14, 14)); // 取buffer数组的第i段14字节
                group.addPacket(packet);                   // 并把它们的值赋给group中的packet成员
            }

            if (remainder > 0)						// 取得余数 判断余数是否大于0
            {
                packet = TransPacketFactory.Instance().makePacket(tag, (byte)remainder, Util.getSubBytes(buffer, quotient * 14, remainder));
                group.addPacket(packet);
            }
            
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        /// <summary>
        /// The group tag is a PackType value, not a TransType. File length, id, version and
        /// checksum are all handed to MakeUpdateSoftWarePacket, which supplies the single request
        /// packet.
        /// </summary>
        public TransGroup MakeUpdateSoftWareGroup(Int16 fileLen, byte fileId, byte version, byte[] checkSum)
        {
            TransGroup group = new TransGroup((byte)Util.PackType.PackSetUpgradeFile);
            group.addPacket(TransPacketFactory.Instance().MakeUpdateSoftWarePacket(fileLen, fileId, version, checkSum));
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes with AesHelper before chunking, so the packet count follows the
        /// ciphertext length, not the text length.
        /// </summary>
        public TransGroup MakeGroupWithKey(byte tag, string val)
        {
            TransGroup group = new TransGroup(tag);
            TransPacket packet;
            byte [] buffer =  AesHelper.Instance().Encrypt(Encoding.UTF8.GetBytes(val));
           
            int len = buffer.Length;
            int quotient = len / 14;// 商
            int remainder = len % 14;// 余数
            for (int i = 0; i < quotient; ++i)						// 按14字节一段分包
            {
                packet = TransPacketFactory.Instance().makePacket(tag, 14, Util.getSubBytes(buffer, i * 14, 14)); // 取buffer数组的第i段14字节
                group.addPacket(packet);                   // 并把它们的值赋给group中的packet成员
            }

            if (remainder > 0)						// 取得余数 判断余数是否大于0
            {
                packet = TransPacketFactory.Instance().makePacket(tag, (byte)remainder, Util.getSubBytes(buffer, quotient * 14, remainder));
                group.addPacket(packet);
            }
            
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
                /// <summary>
                /// Same as MakeGroupWithKey except that EncryptWithTmpKey does the encryption.
                /// </summary>
                public TransGroup MakeGroupWithTmpKey(byte tag, string val)
        {
            TransGroup group = new TransGroup(tag);
            TransPacket packet;
            byte [] buffer =  AesHelper.Instance().EncryptWithTmpKey(Encoding.UTF8.GetBytes(val));
           
            int len = buffer.Length;
            int quotient = len / 14;// 商
            int remainder = len % 14;// 余数
            for (int i = 0; i < quotient; ++i)						// 按14字节一段分包
            {
                packet = TransPacketFactory.Instance().makePacket(tag, 14, Util.getSubBytes(buffer, i * 14, 14)); // 取buffer数组的第i段14字节
                group.addPacket(packet);                   // 并把它们的值赋给group中的packet成员
            }

            if (remainder > 0)						// 取得余数 判断余数是否大于0
            {
                packet = TransPacketFactory.Instance().makePacket(tag, (byte)remainder, Util.getSubBytes(buffer, quotient * 14, remainder));
                group.addPacket(packet);
            }
            
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }        

        /// <summary>
        /// Takes the first 16 bytes of GetEncryptRandom's result and sends them as a 14-byte
        /// packet, then a 2-byte packet, both tagged GetRandom. Bytes past 16 are not sent, and a
        /// buffer shorter than 16 makes the copy loops throw IndexOutOfRangeException.
        /// </summary>
        public TransGroup MakeRandomGroup()
        {
            Byte[] buffer = AesHelper.Instance().GetEncryptRandom();
            Logger.WriteLine("GroupFactory makeRandomGroup:", BitConverter.ToString(buffer));
            TransGroup group = new TransGroup((byte)Util.TransType.GetRandom);
            TransPacket packet;
            byte[] tmp1 = new byte[14];								
                       
            for (int i = 0; i < 14; ++i)							
                tmp1[i] = buffer[i];			   
            
            packet = TransPacketFactory.Instance().makePacket((byte)Util.TransType.GetRandom, 14, tmp1);
            group.addPacket(packet);
            byte[] tmp2 = new byte[2];
            
            for (int i = 0; i < 2; ++i)							
                tmp2[i] = buffer[14 + i];							

            packet = TransPacketFactory.Instance().makePacket((byte)Util.TransType.GetRandom, 2, tmp2);
            group.addPacket(packet);
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }

        public TransGroup MakeResetDeviceGroup()
        {
            TransGroup group = new TransGroup((byte)Util.TransType.ResetDevice);
            group.addPacket(TransPacketFactory.Instance().MakeResetDevicePacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        public TransGroup MakeModifyNickNameGroup()
        {
            TransGroup group = new TransGroup((byte)Util.TransType.ResetDevice);
            group.addPacket(TransPacketFactory.Instance().MakeModifyNickNamePacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        public TransGroup MakeSynDeviceInfoGroup()
        {
            TransGroup group = new TransGroup((byte)Util.TransType.ResetDevice);
            group.addPacket(TransPacketFactory.Instance().MakeSynDeviceInfoPacket());
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        /// <summary>
        /// index is passed unchanged to MakeSetFPModuleNamePacket; the group tag is ResetDevice.
        /// </summary>
        public TransGroup MakeSetFPModuleNameGroup(byte index)
        {
            TransGroup group = new TransGroup((byte)Util.TransType.ResetDevice);
            group.addPacket(TransPacketFactory.Instance().MakeSetFPModuleNamePacket(index));
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        /// <summary>
        /// index is passed unchanged to MakeDeleteFPPacket; the group is tagged ResetDevice, like
        /// the three builders above.
        /// </summary>
        public TransGroup MakeDeleteFPGroup(byte index)
        {
            TransGroup group = new TransGroup((byte)Util.TransType.ResetDevice);
            group.addPacket(TransPacketFactory.Instance().MakeDeleteFPPacket(index));
            group.addPacket(TransPacketFactory.Instance().MakeGroupSendFinishPacket());
            return group;
        }
        
    }
}
