namespace Check_Solrirex
{
    /// <summary>
    /// The CheckDB connection string that MainFrm opens its connections with.
    /// </summary>
    static class Setting
    {
        public static string connStr = "Data Source=.;Initial Catalog = CheckDB; Integrated Security=false;User ID=SolrirexUser;Password=YOUR_PASSWORD";
    }
}
