/*
 * Copies one DataRow's code, name and account columns into a string record tagged with the
 * caller's company id, year and timestamps.
 */
namespace TorveVo
{
    class TafsiliCLS
    {
        public string KolCode;
        public string MoeenCode;
        public string Code;
        public string CName;
        public string MaxCredit;
        public string AccNum;
        public string FirstRemain;
        public string Remain;
        public string company_id;
        public string Year;
        public string created_at;
        public string updated_at;

        public TafsiliCLS(System.Data.DataRow tbl,string CID, string year,string Create, string Update)
        {
            KolCode = tbl["KolCode"].ToString();
            MoeenCode = tbl["MoeenCode"].ToString();
            Code = tbl["Code"].ToString();
            // An empty CName or AccNum becomes null; MaxCredit and FirstRemain are always null,
            // and Remain is never assigned, so it stays null.
            CName= (tbl["CName"].ToString()==""? null : tbl["CName"].ToString());
            MaxCredit = null;
            AccNum = (tbl["AccNum"].ToString() == "" ? null : tbl["AccNum"].ToString());
            FirstRemain = null;
            company_id = CID;
            Year = year;
            created_at = Create;
            updated_at = Update;
        }
    }
}
