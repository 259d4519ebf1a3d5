/*
 * Flattens one DataRow into a string record that carries the caller's company id, year and
 * timestamps alongside the row's code and contact columns.
 */
namespace TorveVo
{
    class PhoneCLS
    {
       public string company_id;
       public string year;
       public string kol;
       public string moein;
       public string tafsili;
       public string title;
       public string Tell;
       public string Mobile;
       public string Address;
       public string Email;
       public string created_at;
       public string updated_at;
    
    public PhoneCLS(System.Data.DataRow tbl,string CID,string year,string Create,string Update)
        {
            company_id = CID;
            this.year = year;
            created_at = Create;
            updated_at = Update;

            kol=tbl["KolCode"].ToString();
            moein = tbl["MoeenCode"].ToString();
            tafsili = tbl["TafsiliCode"].ToString();
            // An empty CName, Tel, Mobile, Address or Email becomes null, and DBNull.ToString also
            // gives an empty string, so a database null becomes null too; the three code columns
            // above keep empty text as it is.
            title = (tbl["CName"].ToString()==""?null: tbl["CName"].ToString());
            Tell = (tbl["Tel"].ToString() == "" ? null : tbl["Tel"].ToString());
            Mobile = (tbl["Mobile"].ToString() == "" ? null : tbl["Mobile"].ToString());
            Address = (tbl["Address"].ToString() == "" ? null : tbl["Address"].ToString());
            Email = (tbl["Email"].ToString() == "" ? null : tbl["Email"].ToString());
        }

    }
}
