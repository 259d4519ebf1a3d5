/*
 * Derives a Base64 code from a text and a password. MyCodeGenerator hashes the password's ASCII
 * bytes with SHA-256 into a 32-byte key and stores it in KEY. It then passes that key and the
 * fixed IV to EncryptString, which runs Rijndael in CBC mode over the text. Because both key and
 * IV depend only on the password, the same text and password always give the same code.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Check_Solrirex
{
    class CodeGeneration
    {
        /// <summary>
        /// Sixteen bytes, matching the 128-bit Rijndael block size, and shared by every call.
        /// </summary>
        byte[] IV = { 0x1, 0x0, 0x9, 0x1, 0x3, 0x2, 0x6, 0x1, 0x2, 0x4, 0x5, 0x1, 0x2, 0x3, 0x8, 0x0 };
        private byte[] KEY;


        /// <summary>
        /// Get The hash key based on the inputted password and generate code based on
        /// hashed key and inputed input.
        /// </summary>
        public string MyCodeGenerator(string text, string password)
        {
            SHA256Managed sha256_obj = new SHA256Managed();
            // Encoding.ASCII turns any non-ASCII password character into '?', so passwords that
            // differ only in such characters produce the same key.
            KEY = sha256_obj.ComputeHash(Encoding.ASCII.GetBytes(password));
            return EncryptString(text, KEY, IV);
        }

        /// <summary>
        /// Encryt the string for security rates
        /// </summary>
        private string EncryptString(string plainText, byte[] key, byte[] iv)
        {
            string encrypted;

            using (Rijndael rijndaelAlgorithm = Rijndael.Create())
            {
                rijndaelAlgorithm.Key = key;
                rijndaelAlgorithm.IV = iv;
                rijndaelAlgorithm.Mode = CipherMode.CBC;
                byte[] cipherText;

                ICryptoTransform encryptor = rijndaelAlgorithm.CreateEncryptor(rijndaelAlgorithm.Key, rijndaelAlgorithm.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {

                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {

                        // The StreamWriter encodes the text as UTF-8. Disposing it at the end of
                        // this block closes the CryptoStream, which then writes the final padded
                        // block.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {

                            //Write all data to the stream.

                            char[] charTxt = plainText.ToCharArray();
                            swEncrypt.Write(charTxt, 0, charTxt.Length);
                        }
                        // This is read only after the writer is disposed, so the last block is
                        // included. With the default PKCS7 padding, a 5-byte text gives 16 cipher
                        // bytes and 24 Base64 characters.
                        cipherText = msEncrypt.ToArray();

                    }
                }
                encrypted = System.Convert.ToBase64String(cipherText, 0, cipherText.Length);
            }
            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }
        private string DecryptString(string cipherText, byte[] key, byte[] iv)
        {
            return "salam";
        }

    }
}
