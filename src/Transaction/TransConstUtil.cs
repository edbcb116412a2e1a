namespace NoPass.Transaction
{
    public class TransConstUtil
    {
        /// <summary>
        /// Tags of the packets that close a group (F0 00) and acknowledge one (F1 00).
        /// </summary>
        public enum TRANS_SELF_TAG : byte
        {
            TRANS_SELF_TAG_GROUP_SEND_FINISH = 0xF0,
            TRANS_TELF_TAG_RECEIVE_SUCC = 0xF1
        }
    }
}
