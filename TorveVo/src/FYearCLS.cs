namespace TorveVo
{
    /// <summary>
    /// Fiscal year record: one selected year of the company.
    /// </summary>
    class FYearCLS
    {
        public string company_id;
        public string year;

        public FYearCLS(string CID, string year)
        {
            company_id = CID;
            this.year = year;
        }
    }
}
