namespace TorveVo
{
    /// <summary>
    /// Cheque record: the kol, moeen and tafsili codes of its bank, VP, counterparty and cheque
    /// accounts. The *_text names are left null here; AddCheck resolves them.
    /// </summary>
    class CheckCLS
    {
        public string Bank_K, Bank_M, Bank_T;
        public string VP_K, VP_M, VP_T;
        public string Taraf_K, Taraf_M, Taraf_T;
        public string Acc_K, Acc_M, Acc_T;
        public string bank_text, vp_text, taraf_text, account_text;
        public string company_id;
        public string Year;
        public string created_at;
        public string updated_at;

        public CheckCLS(System.Data.DataRow tbl, string CID, string year, string Create, string Update)
        {
            // A missing code (DBNull) becomes null, which ReadHesab reads as not defined.
            Bank_K = Code(tbl, "Bank_K"); Bank_M = Code(tbl, "Bank_M"); Bank_T = Code(tbl, "Bank_T");
            VP_K = Code(tbl, "VP_K"); VP_M = Code(tbl, "VP_M"); VP_T = Code(tbl, "VP_T");
            Taraf_K = Code(tbl, "Taraf_K"); Taraf_M = Code(tbl, "Taraf_M"); Taraf_T = Code(tbl, "Taraf_T");
            Acc_K = Code(tbl, "Acc_K"); Acc_M = Code(tbl, "Acc_M"); Acc_T = Code(tbl, "Acc_T");
            company_id = CID;
            Year = year;
            created_at = Create;
            updated_at = Update;
        }

        private static string Code(System.Data.DataRow tbl, string column)
        {
            return tbl[column].ToString() == "" ? null : tbl[column].ToString();
        }
    }
}
