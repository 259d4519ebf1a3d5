/*
 * Maps one account-card row to a flat object whose public string fields are what the card upload
 * serializes.
 */
namespace TorveVo
{
    class CardCLS
    {
        public string id, company_id, Year, KolCode, MoeenCode, TafsiliCode, Sanad_Num, SanadDate, Bed, Bes, Comment, created_at, updated_at;
        public CardCLS(System.Data.DataRow tbl, string CID, string year, string Create, string Update)
        {
            // ID is copied as text without the empty-to-null conversion used below.
            id = tbl["ID"].ToString();
            // Empty text, including a database null (which converts to an empty string), becomes
            // null, so the JSON holds null rather than "".
            Sanad_Num = tbl["Sanad_Num"].ToString() == "" ? null : tbl["Sanad_Num"].ToString();
            KolCode = tbl["KolCode"].ToString() == "" ? null : tbl["KolCode"].ToString();
            MoeenCode = tbl["MoeenCode"].ToString() == "" ? null : tbl["MoeenCode"].ToString();
            TafsiliCode = tbl["TafsiliCode"].ToString() == "" ? null : tbl["TafsiliCode"].ToString();
            SanadDate = tbl["SanadDate"].ToString() == "" ? null : tbl["SanadDate"].ToString();
            Bed = tbl["Bed"].ToString() == "" ? null : tbl["Bed"].ToString();
            Bes = tbl["Bes"].ToString() == "" ? null : tbl["Bes"].ToString();
            Comment = tbl["Comment"].ToString() == "" ? null : tbl["Comment"].ToString();
            updated_at = Update;
            Year = year;

            company_id = CID;
            created_at = Create;
        }
    }
}
