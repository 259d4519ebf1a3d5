namespace TorveVo
{
    /// <summary>
    /// Reply to a plain (v1) send of companies, years or users; code is text.
    /// </summary>
    class CMYResultCLS
    {
        public string msg;
        public string status;
        public string code;
    }
}
