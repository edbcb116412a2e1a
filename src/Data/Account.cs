/*
 * Holds one stored login: a URL, a username and password bytes. The private fields are marked for
 * data-contract serialization, so they are read and written directly rather than through the
 * get/set methods.
 */
using System.Runtime.Serialization;

namespace NoPass.Data
{
    [DataContract]
    public class Account
    {
        [DataMember]
        private string url;
        [DataMember]
        private string username;
        [DataMember]
        private byte[] password;

        public Account(string url, string username, byte[] password)
        {
            this.url = url;
            this.username = username;
            // Copies the bytes so that later changes to the caller's array do not reach this
            // account; a null password leaves the field null.
            if (password != null)
            {
                this.password = new byte[password.Length];
                for (int i = 0; i < password.Length; i++)
                {
                    this.password[i] = password[i];
                }
            }

        }
        public void setUrl(string url)
        {
            this.url = url;
        }
        public string getUrl()
        {
            return url;
        }
        public void setUsername(string username)
        {
            this.username = username;
        }
        public string getUsername()
        {
            return username;
        }
        public void setPassword(byte[] password)
        {
            // Unlike the constructor, a null argument here keeps the previous password.
            if (password != null)
            {
                this.password = new byte[password.Length];
                for (int i = 0; i < password.Length; i++)
                {
                    this.password[i] = password[i];
                }
            }
        }
        public byte[] getPassword()
        {
            // Returns the stored array itself, not a copy.
            return password;
        }
    }
}
