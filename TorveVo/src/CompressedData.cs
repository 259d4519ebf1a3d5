namespace TorveVo
{
    /// <summary>
    /// The v3 envelope: the compressed records of one company and year.
    /// </summary>
    class CompressedData
    {
        public string company_id;
        public string year;
        public string data;

        public CompressedData(string CID, string year, string data)
        {
            company_id = CID;
            this.year = year;
            this.data = data;
        }
    }
}
