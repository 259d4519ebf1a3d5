namespace TorveVo
{
    /// <summary>
    /// Reply to a phone record send; every field is kept as text, including record_inserted.
    /// </summary>
    class PhoneResultCLS
    {
        public string msg;
        public string status;
        public string code;
        public string record_inserted;
    }
}
