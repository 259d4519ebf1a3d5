namespace TorveVo
{
    /// <summary>
    /// Company record built from the Company row; its Code is the company id every upload carries.
    /// </summary>
    class CMYCLS
    {
        public string company_id;
        public string name;

        public CMYCLS(System.Data.DataRow tbl)
        {
            company_id = tbl["Code"].ToString();
            name = tbl["Name"].ToString();
        }
    }
}
