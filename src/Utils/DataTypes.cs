using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace NoPass.Utils
{
    /// <summary>
    /// One entry of the password library, unpacked from a device record by Util.DataSplit.
    /// </summary>
    public class PassWordLibInfo
    {
        public byte flag;
        public byte index;
        public byte T;
        public byte moduleTypeIndex;
        public byte moduleIndex;
        public string picname;
        public string account;
        public string filename;
        public string url;
        public string username;
        public string custominfo1;
        public string custominfo2;
        public byte[] password;
    }

    /// <summary>
    /// A fingerprint slot and its name (FingerprintModule.dat lines). A struct, so one variable
    /// reused for several Adds keeps the entries apart.
    /// </summary>
    [DataContract]
    public struct FPModuleName
    {
        [DataMember]
        public string name;
        [DataMember]
        public int index;

        public FPModuleName(string name, int index)
        {
            this.name = name;
            this.index = index;
        }
    }

    /// <summary>
    /// A UserData.dat line; the member names match those of Data.Account, which shares the file.
    /// </summary>
    [DataContract]
    public class URLUserNameInfo
    {
        [DataMember]
        public string url;
        [DataMember]
        public string username;
        [DataMember]
        public byte[] password;

        public URLUserNameInfo() { }
        public URLUserNameInfo(string url, string username, byte[] password)
        {
            this.url = url;
            this.username = username;
            this.password = password;
        }
    }

    [DataContract]
    public class OfenUsedData
    {
        [DataMember]
        public string url;
        [DataMember]
        public string username;

        public OfenUsedData() { }
        public OfenUsedData(string url, string username)
        {
            this.url = url;
            this.username = username;
        }
    }

    [DataContract]
    public class SynDataVersion
    {
        [DataMember]
        public int version;

        public SynDataVersion() { }
        public SynDataVersion(int version)
        {
            this.version = version;
        }
    }

    /// <summary>
    /// Where a file put into the safe box came from.
    /// </summary>
    [DataContract]
    public class RecordPath
    {
        [DataMember]
        public string path;
        [DataMember]
        public string filename;

        public RecordPath() { }
        public RecordPath(string path, string filename)
        {
            this.path = path;
            this.filename = filename;
        }
    }

    /// <summary>
    /// A website template (the email, shopping, ... resources, one JSON line each).
    /// </summary>
    [DataContract]
    public class WebItem
    {
        [DataMember]
        public string name;
        [DataMember]
        public string url;
        [DataMember]
        public string picname;
        [DataMember]
        public byte moduleIndex;
    }

    /// <summary>
    /// A secure-note template (the security resource, one JSON line each).
    /// </summary>
    [DataContract]
    public class PicName
    {
        [DataMember]
        public string showName;
        [DataMember]
        public string picName;
    }

    public class AppWebInfo
    {
        public string ApplicationName;
        public string UserName;
        public string URL;
    }

    public class ModuleInfo
    {
    }

    public class SetScreenLockInfo
    {
    }

    public class MouseHook
    {
    }

    public class USBControllerDevice
    {
        public string Antecedent;
        public string Dependent;
    }

    /// <summary>
    /// JSON text to object and back, with DataContractJsonSerializer like Data/Account.cs uses.
    /// </summary>
    public class JsonConvert<T>
    {
        public static T JsonToObject(string json)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)serializer.ReadObject(ms);
            }
        }

        public static string ObjectToJson(T obj)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
