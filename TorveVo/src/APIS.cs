/*
 * Holds the fixed endpoint addresses that the upload classes post to. Each address carries the
 * value returned by APIKEY.API as its key query parameter.
 */
namespace TorveVo
{
    class APIKEY
    {
        public static string API()
        {
            return "YOUR_API_KEY";
        }
    }
    static class APIs
    {
        /// <summary>
        /// These static fields are built once, when APIs is first used, so API() is read only then
        /// and later calls do not rebuild these strings.
        /// </summary>
        public static string
            V3AddCheck = "http://www.sync-service.example/check/public/api/v3/check/gzadd?key=" + APIKEY.API(),
            V3AddCard = "http://www.sync-service.example/check/public/api/v3/card/gzadd?key=" + APIKEY.API(),
            AddCompany = "http://www.sync-service.example/check/public/api/v1/addCompanies?key=" + APIKEY.API(),
            AddFyear = "http://www.sync-service.example/check/public/api/v1/addYears?key=" + APIKEY.API(),
            V3AddKol = "http://www.sync-service.example/check/public/api/v3/kol/gzadd?key=" + APIKEY.API(),
            V3AddMoeen = "http://www.sync-service.example/check/public/api/v3/moeen/gzadd?key=" + APIKEY.API(),
            V3AddTafsili = "http://www.sync-service.example/check/public/api/v3/tafsili/gzadd?key=" + APIKEY.API(),
            V3AddTell = "http://www.sync-service.example/check/public/api/v3/phone/gzadd?key=" + APIKEY.API(),
            AddUser = "http://www.sync-service.example/check/public/api/v1/addUsers?key=" + APIKEY.API();
    }
}
