using System;
using System.Security.Cryptography;
using System.IO;

namespace TTCommons.Utils
{
    public class CryptoHelper
    {
        /// <summary>
        /// Salt used to derive key and IV from the password.
        /// </summary>
        static byte[] _salt = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Encrypts text with the given password.
        /// </summary>
        public static string Encrypt(string text, string password)
        {
            //encode text and password
            byte[] toEncrypt = System.Text.Encoding.UTF8.GetBytes(text);
            Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(password, _salt);
            //get key and IV from password
            byte[] key = keyDerivation.GetBytes(32);
            byte[] iv = keyDerivation.GetBytes(16);

            //encrypt text
            byte[] encoded = Encrypt(toEncrypt, key, iv);

            return Convert.ToBase64String(encoded);
        }

        public static string Iv(string password)
        {
            Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(password, _salt);

            byte[] iv = keyDerivation.GetBytes(16);

            return Convert.ToBase64String(iv);
        }

        /// <summary>
        /// Encrypts data
        /// </summary>
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {
            //Use a memory stream
            using (MemoryStream ms = new MemoryStream())
            {
                //symmetric algorithm is used
                using (Rijndael cipher = Rijndael.Create())
                {
                    cipher.Key = key;
                    cipher.IV = iv;
                    cipher.Padding = PaddingMode.PKCS7;
                    cipher.Mode = CipherMode.CBC;

                    //Encrypt data and write it to the stream
                    using (CryptoStream cs = new CryptoStream(ms, cipher.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                    }
                }
                //Get the result as byte array
                return ms.ToArray();
            }
        }
    }
}
