using NoPass.Utils;

namespace NoPass.Transaction
{
    /// <summary>
    /// One-click login: reads the password stored for url and username. The exchange and the
    /// onReadPass* reports are those of the url-based password read.
    /// </summary>
    public class WatchPassTrans : ReadPassTrans
    {
        public WatchPassTrans(string url, string username)
        {
            mUrl = url;
            mUsername = username;
            SetTransType(Util.TransType.WatchPass);
        }
    }
}
