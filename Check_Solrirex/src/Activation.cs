using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Check_Solrirex
{
    /// <summary>
    /// The vendor's activation addresses, on the host the uploader posts to, and the two steps
    /// that ActiveBySWFrm and ActiveByWebFrm share: asking the vendor whether the software code
    /// was bought, and writing the Company row once it was.
    /// </summary>
    static class Activation
    {
        public static string
            Payment = "http://www.sync-service.example/check/public/payment?software_code=",
            Verification = "http://www.sync-service.example/check/public/api/v1/paymentVerification";

        /// <summary>
        /// True only when the vendor answers status "success" for this code; any other answer
        /// shows the vendor's message.
        /// </summary>
        public static bool Verify(string swcode, string mobile)
        {
            PeymentVerificationCLS request = new PeymentVerificationCLS();
            request.set(swcode, mobile);
            PaymentVerificationResultCLS result;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Verification);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";
            httpWebRequest.ServicePoint.Expect100Continue = false;
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(JsonConvert.SerializeObject(request));
                }
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    result = JsonConvert.DeserializeObject<PaymentVerificationResultCLS>(streamReader.ReadToEnd());
                }
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, "خطا در ارتباط با سرور فعال سازی");
                return false;
            }
            if (result == null || result.status != "success")
            {
                MessageBox.Show(result == null ? "پاسخ سرور فعال سازی نامعتبر است" : result.msg, "فعال سازی");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the Company row of a verified purchase; Code is what the uploads send as
        /// company_id.
        /// </summary>
        public static bool SaveCompany(string name, string code)
        {
            SqlConnection conn = new SqlConnection(Setting.connStr);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "INSERT INTO [Company](Name, Code) values (@Name, @Code)";
            cmd.Parameters.AddWithValue("@Name", name);
            cmd.Parameters.AddWithValue("@Code", code);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message, "خطای دیتابیس");
                return false;
            }
            MessageBox.Show("نرم افزار با موفقیت فعال شد، مجددا نرم افزار را اجرا نمایید");
            return true;
        }
    }
}
