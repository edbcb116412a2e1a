using System;

namespace NoPass.Utils
{
    /// <summary>
    /// A firmware image the program carries. Its resource name (M0Filename, M5Filename) reads
    /// "file name&lt;&gt;file id&lt;&gt;version"; the M0 image is file id 3, the M5 image file id 2.
    /// </summary>
    public class DeviceSoftware
    {
        private string fileName;
        private byte fileId;
        private byte ver;

        public DeviceSoftware(string fileName)
        {
            this.fileName = fileName;
            string[] parts = fileName.Split(new string[] { "<>" }, StringSplitOptions.None);
            if (parts.Length > 2)
            {
                byte.TryParse(parts[1], out fileId);
                byte.TryParse(parts[2], out ver);
            }
        }
        public byte getVer()
        {
            return ver;
        }
        public byte getFileId()
        {
            return fileId;
        }
        public string getFileName()
        {
            return fileName;
        }
    }
}
