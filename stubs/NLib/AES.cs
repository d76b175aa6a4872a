// Stand-in for the maker's NLib: AES, AES-CBC of the save data as Base64 text; the 256-bit key is SHA-256 of the key string, the IV is MD5 of the IV string.
using System;
using System.Security.Cryptography;
using System.Text;

namespace NLib
{
    public static class AES
    {
        public static string Encode(string plainText, string key, string iv)
        {
            using (var aes = create(key, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decode(string encodedText, string key, string iv)
        {
            using (var aes = create(key, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                var bytes = Convert.FromBase64String(encodedText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static Aes create(string key, string iv)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(iv));
            return aes;
        }
    }
}
