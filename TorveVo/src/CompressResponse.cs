namespace TorveVo
{
    /// <summary>
    /// Reply to a compressed (v3) send; every field is kept as text, including record_inserted.
    /// </summary>
    class CompressResponse
    {
        public string msg;
        public string status;
        public string code;
        public string record_inserted;
    }
}
