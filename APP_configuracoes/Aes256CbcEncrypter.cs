using System;
using System.Security.Cryptography;
using System.Text;

namespace APP_configuracoes
{
    /// <summary>
    /// AES-256-CBC: a chave de 32 bytes é o SHA-256 do texto da chave; o texto cifrado é o IV
    /// aleatório seguido dos blocos cifrados, em Base64.
    /// </summary>
    public static class Aes256CbcEncrypter
    {
        public static string Encrypt(string texto, string chave)
        {
            using (Aes aes = cria_aes(chave))
            {
                // A new random IV on every call means the same text and key give a different
                // result each time. Decrypt reads the IV back from the first 16 bytes.
                aes.GenerateIV();
                using (ICryptoTransform cifra = aes.CreateEncryptor())
                {
                    byte[] dados = Encoding.UTF8.GetBytes(texto);
                    byte[] cifrado = cifra.TransformFinalBlock(dados, 0, dados.Length);
                    // Example: 5 UTF-8 bytes pad to one 16-byte block, so the output is 16 IV
                    // bytes plus 16 cipher bytes, which is 32 bytes or 44 Base64 characters.
                    byte[] saida = new byte[aes.IV.Length + cifrado.Length];
                    aes.IV.CopyTo(saida, 0);
                    cifrado.CopyTo(saida, aes.IV.Length);
                    return Convert.ToBase64String(saida);
                }
            }
        }

        // Um texto que Encrypt não gerou com esta chave volta vazio.
        public static string Decrypt(string cifrado, string chave)
        {
            try
            {
                // Trim drops whitespace around the text, such as a line break left in the XML. Bad
                // Base64 or fewer than 16 bytes throw and come back as an empty string.
                byte[] dados = Convert.FromBase64String(cifrado.Trim());
                using (Aes aes = cria_aes(chave))
                {
                    // 16 is the AES block and IV size, matching the prefix that Encrypt writes.
                    byte[] iv = new byte[16];
                    Array.Copy(dados, iv, 16);
                    aes.IV = iv;
                    using (ICryptoTransform decifra = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decifra.TransformFinalBlock(dados, 16, dados.Length - 16));
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static Aes cria_aes(string chave)
        {
            Aes aes = Aes.Create();
            // SHA-256 always yields 32 bytes, so key text of any length gives a full 256-bit key.
            aes.KeySize = 256;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(chave));
            return aes;
        }
    }
}
