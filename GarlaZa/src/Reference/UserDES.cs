/*
 * Encrypts and decrypts strings with DES, using one ASCII key as both key and IV. Encrypt turns
 * text into bytes with Encoding.Default, encrypts them and returns Base64, and Decrypt undoes
 * those steps in reverse order.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GarlaZa.Reference
{
    public class UserDES
    {
        private readonly DESCryptoServiceProvider des;

        public UserDES()
        {
        }

        /// <summary>
        /// The key string must give exactly 8 ASCII bytes, the DES key and block size. The
        /// parameterless constructor leaves des null, so Encrypt and Decrypt need this constructor.
        /// </summary>
        public UserDES(string mKey)
        {
            des = new DESCryptoServiceProvider
            {
                Key = Encoding.ASCII.GetBytes(mKey),
                IV = Encoding.ASCII.GetBytes(mKey)
            };
        }

        public string Decrypt(string StrInput)
        {
            var inputByteArray = Convert.FromBase64String(StrInput);
            var mStream = new MemoryStream();
            var cStream = new CryptoStream(mStream, des.CreateDecryptor(des.Key, des.IV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.Default.GetString(mStream.ToArray());
        }

        public string Encrypt(string StrInput)
        {
            var inputByteArray = Encoding.Default.GetBytes(StrInput);
            var mStream = new MemoryStream();
            var cStream = new CryptoStream(mStream, des.CreateEncryptor(des.Key, des.IV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }
    }
}
