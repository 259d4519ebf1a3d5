using System.Data;

namespace TorveVo
{
    static class Program
    {
        /// <summary>
        /// One upload run: the company, its users and selected years, then for each selected year
        /// the accounts, phones, documents and cheques of that year's database db_year.
        /// </summary>
        static void Main()
        {
            string cid = AddCompany.GetCID();
            if (cid == "ERROR")
            {
                return;
            }
            AddCompany.ADD(cid);
            AddUser.ADD(cid);
            AddFYear.ADD(cid);

            DataTable years = Table.ReadOldTableData("[FYear]");
            if (years == null)
            {
                return;
            }
            foreach (DataRow year in years.Rows)
            {
                // The same years AddFYear sends: those with Selected = 1.
                if (year["Selected"].ToString() != "1")
                {
                    continue;
                }
                string dbyear = year["Name"].ToString();
                AddKol.ADD(cid, dbyear);
                AddMoeen.ADD(cid, dbyear);
                AddTafsili.ADD(cid, dbyear);
                AddTell.ADD(cid, dbyear);
                AddCard.ADD(cid, dbyear);
                AddCheck check = new AddCheck();
                check.fillhesabdata(dbyear);
                check.ADD(cid, dbyear);
            }
        }
    }
}
