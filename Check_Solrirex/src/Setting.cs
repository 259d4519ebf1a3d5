namespace Check_Solrirex
{
    /// <summary>
    /// The CheckDB connection string that the forms open their connections with; the login is
    /// the SolrirexUser connection string of App.config.
    /// </summary>
    static class Setting
    {
        public static string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["SolrirexUser"].ConnectionString + ";Initial Catalog = CheckDB";
    }
}
