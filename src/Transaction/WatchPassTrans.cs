namespace NoPass.Transaction
{
    public class WatchPassTrans : Transaction
    {
        public WatchPassTrans(string url, string username)
        {
        }
    }
}
