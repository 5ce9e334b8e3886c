/*
 * Turns a string into a URL-safe token and back. Encrypt joins the IV, the ciphertext and an HMAC,
 * then writes the result as unpadded base64url. Decrypt reverses those steps and returns null when
 * the signature check, the length check or any step fails. Both methods derive their keys from the
 * same SHA-512 hash.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WebAppDortabexPrivados.Classes
{
    public static class UrlEncryptionHelper
    {
        // AES-CBC con IV aleatorio, firmado con HMAC-SHA256; ambas llaves salen de la llave en appSettings.
        private const int TamanoIV = 16, TamanoFirma = 32;

        public static string Encrypt(string texto)
        {
            byte[] llave = Llave();
            using (var aes = Aes.Create())
            {
                // The 64-byte SHA-512 digest splits in two: the first 32 bytes are the AES-256
                // key, and the last 32 are the HMAC key that Firmar uses.
                aes.Key = llave.Take(32).ToArray();
                byte[] datos = Encoding.UTF8.GetBytes(texto);
                byte[] cuerpo;
                using (var cifrador = aes.CreateEncryptor())
                {
                    cuerpo = aes.IV.Concat(cifrador.TransformFinalBlock(datos, 0, datos.Length)).ToArray();
                }
                // Base64url without padding. A short text gives 16 IV bytes + 16 cipher bytes + 32
                // signature bytes = 64 bytes, which is 88 base64 characters, or 86 once the two
                // '=' are trimmed.
                return Convert.ToBase64String(cuerpo.Concat(Firmar(llave, cuerpo)).ToArray())
                    .TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public static string Decrypt(string token)
        {
            try
            {
                string base64 = token.Replace('-', '+').Replace('_', '/');
                // Restores the padding: 86 characters get (4 - 2) % 4 = 2 '=' signs, and a length
                // already divisible by four gets none.
                byte[] datos = Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
                byte[] llave = Llave();
                // A token shorter than 32 bytes makes Take's count negative, which gives an empty
                // body that the next check rejects.
                byte[] cuerpo = datos.Take(datos.Length - TamanoFirma).ToArray();
                if (cuerpo.Length <= TamanoIV || !Firmar(llave, cuerpo).SequenceEqual(datos.Skip(cuerpo.Length)))
                {
                    return null;
                }
                using (var aes = Aes.Create())
                using (var descifrador = aes.CreateDecryptor(llave.Take(32).ToArray(), cuerpo.Take(TamanoIV).ToArray()))
                {
                    return Encoding.UTF8.GetString(descifrador.TransformFinalBlock(cuerpo, TamanoIV, cuerpo.Length - TamanoIV));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static byte[] Llave()
        {
            using (var sha = SHA512.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["UrlEncryptionKey"]));
            }
        }

        private static byte[] Firmar(byte[] llave, byte[] cuerpo)
        {
            using (var hmac = new HMACSHA256(llave.Skip(32).ToArray()))
            {
                return hmac.ComputeHash(cuerpo);
            }
        }
    }
}
