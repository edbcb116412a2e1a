/*
 * Holds one stored site record: URL, user name and password strings.
 */
using NoPass.CustomView;

namespace NoPass.Utils
{
    public class Struct
    {
        public struct WebInfo
        {
            public string url;
            public string username;
            public string password;
        }

    }
}
