// Stand-in for HandyFrame.Interface.RequestHelpers: MD5 digest, AES encryption, form fields from
// an object, and \uXXXX escapes to text.
// AESEncrypt uses AES-128 (ECB, PKCS7) with the key AesKey below and returns Base64.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace HandyFrame.Interface
{
    public static class RequestHelpers
    {
        public const string AesKey = "GarlaZaStandIn16";

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text; length 16 gives its middle 16 characters.
        /// </summary>
        public static string MD5Encrypt(string text, int length = 32)
        {
            using (var md5 = MD5.Create())
            {
                var hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hex.Append(b.ToString("x2"));
                return length == 16 ? hex.ToString(8, 16) : hex.ToString();
            }
        }

        public static string AESEncrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                using (var encryptor = aes.CreateEncryptor())
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// The object's public properties as form fields; a null value becomes "".
        /// </summary>
        public static Dictionary<string, string> EntityToDictionary(this object entity)
        {
            var fields = new Dictionary<string, string>();
            foreach (var property in entity.GetType().GetProperties())
                fields[property.Name] = Convert.ToString(property.GetValue(entity, null)) ?? "";
            return fields;
        }

        public static string UnicodeToString(this string text)
        {
            return Regex.Replace(text, @"\\u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }
    }
}
