using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace TorveVo
{
    static class Compressor
    {
        /// <summary>
        /// Gzips the UTF-8 bytes of the text for the v3 "gzadd" endpoints; base64, since the
        /// result travels as a JSON string field.
        /// </summary>
        public static string Compress(string text)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
