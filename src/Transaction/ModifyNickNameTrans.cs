namespace NoPass.Transaction
{
    public class ModifyNickNameTrans : Transaction
    {
        public ModifyNickNameTrans(string nickname)
        {
        }
    }
}
