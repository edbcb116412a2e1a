/*
 * Holds one paired device's nickname, address, un, fp2, battery level and photo bytes, marked for
 * data-contract serialization so the private fields themselves are what gets written and read. The
 * constructors and setters copy incoming byte arrays element by element, while the getters hand
 * back the stored array itself. A caller that edits a returned array therefore changes this
 * object, but later changes to an array it passed in do not.
 */
using System;
using System.Runtime.Serialization;

namespace NoPass.Data
{
    [DataContract]
    public class Device
    {
        [DataMember]
        private string nickname = null;
        [DataMember]
        private byte[] address = null;
        [DataMember]
        private string un = null;
        [DataMember]
        private byte[] fp2 = null;
        [DataMember]
        private int battery = 0;
        [DataMember]
        private byte[] headphoto;//头像数据


        /// <summary>
        /// Leaves every field at its default: the strings and arrays stay null and battery stays 0.
        /// </summary>
        public Device()
        {

        }
        /// <summary>
        /// Each array argument that is null is skipped, so the matching field keeps its null
        /// default. Any other array is copied into a new array of the same length, for example a
        /// 6-byte address becomes a separate 6-byte copy.
        /// </summary>
        public Device(string nickname, byte[] address, string un, byte[] fp2,int battery,byte[] headphoto)
        {
            this.nickname = nickname;
            if (address != null)
            {
                this.address = new Byte[address.Length];
                for (int i = 0; i < address.Length; i++)
                {
                    this.address[i] = address[i];
                }
            }
            this.un = un;
            if (fp2 != null)
            {
                this.fp2 = new Byte[fp2.Length];
                for (int i = 0; i < fp2.Length; i++)
                {
                    this.fp2[i] = fp2[i];
                }
            }
            this.battery = battery;
            if (headphoto != null)
            {
                this.headphoto = new Byte[headphoto.Length];
                for (int i = 0; i < headphoto.Length; i++)
                {
                    this.headphoto[i] = headphoto[i];
                }
            }
           
        }

        public void setName(string nickname)
        {
            this.nickname = nickname;
        }
        public String getName()
        {
            return this.nickname;
        }
        /// <summary>
        /// A null argument is ignored, so this cannot clear an address that is already stored.
        /// </summary>
        public void setAddress(Byte[] address)
        {
            if (address != null)
            {
                this.address = new Byte[address.Length];
                for (int i = 0; i < address.Length; i++)
                {
                    this.address[i] = address[i];
                }
            }
        }
        /// <summary>
        /// Returns the stored array, not a copy, and null if no address was ever set.
        /// </summary>
        public byte[] getAddress()
        {
            return this.address;
        }
        public void setUn(string un)
        {
            this.un = un;
        }
        public string getUn()
        {
            return this.un;
        }
        /// <summary>
        /// Same copy-or-ignore rule as setAddress: null keeps the previous fp2.
        /// </summary>
        public void setFp2(Byte[] fp2)
        {
            if (fp2 != null)
            {
                this.fp2 = new Byte[fp2.Length];
                for (int i = 0; i < fp2.Length; i++)
                {
                    this.fp2[i] = fp2[i];
                }
            }
        }
        public byte[] getFp2()
        {
            return this.fp2;
        }
        public void setBattery(int battery)
        {
            this.battery = battery;
        }
        public int getBattery()
        {
            return this.battery;
        }
        /// <summary>
        /// Same copy-or-ignore rule as the other byte-array setters: null keeps the previous photo.
        /// </summary>
        public void setHeadPhoto(Byte[] headphoto)
        {
            if (headphoto != null)
            {
                this.headphoto = new Byte[headphoto.Length];
                for (int i = 0; i < headphoto.Length; i++)
                {
                    this.headphoto[i] = headphoto[i];
                }
            }
        }
        public byte[] getHeadPhoto()
        {
            return this.headphoto;
        }
    }  
}
