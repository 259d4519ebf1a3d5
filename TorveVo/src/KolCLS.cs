namespace TorveVo
{
    /// <summary>
    /// Top-level account record; the caller sets Remain from VW_ListBed.
    /// </summary>
    class KolCLS
    {
        public string Code;
        public string CName;
        public string Remain;
        public string company_id;
        public string Year;
        public string created_at;
        public string updated_at;

        public KolCLS(System.Data.DataRow tbl, string CID, string year, string Create, string Update)
        {
            Code = tbl["Code"].ToString();
            // Empty CName becomes null.
            CName = (tbl["CName"].ToString() == "" ? null : tbl["CName"].ToString());
            company_id = CID;
            Year = year;
            created_at = Create;
            updated_at = Update;
        }
    }
}
