/*
 * Encrypts a string to Base64 and decrypts it back with DES, building the key from the first eight
 * characters of a caller-supplied string and using a static IV that both methods share. Text goes
 * to UTF-8 bytes, through a CryptoStream into memory, then to Base64, and decryption runs these
 * steps in reverse, so both calls need the same key string.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.IO;

namespace ZALVERIX
{
    public class Criptografia
    {
        /// <summary>
        /// Eight bytes, matching the DES block size; any change here stops earlier output from
        /// decrypting.
        /// </summary>
        private static byte[] iv = { 12, 34, 56, 78, 90, 102, 114, 126 };

        public Criptografia()
        {

        }

        public string CriptografarURL(string valor, string chaveCriptografia)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();

                Byte[] ByteValor = System.Text.Encoding.UTF8.GetBytes(valor);

                // Keys shorter than eight characters make Substring throw. Non-ASCII characters
                // become more than one UTF-8 byte, which gives a key length DES rejects.
                byte[] chave = System.Text.Encoding.UTF8.GetBytes(chaveCriptografia.Substring(0, 8));
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(chave, iv), CryptoStreamMode.Write);
                cs.Write(ByteValor, 0, ByteValor.Length);
                cs.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string DescriptografarURL(string valor, string chaveCriptografia)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();
                // Spaces are turned back into '+' because URL query decoding reads '+' as a space,
                // which would otherwise break the Base64 decoding.
                Byte[] ByteValor = Convert.FromBase64String(valor.Replace(" ", "+"));

                byte[] chave = System.Text.Encoding.UTF8.GetBytes(chaveCriptografia.Substring(0, 8));

                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(chave, iv), CryptoStreamMode.Write);
                cs.Write(ByteValor, 0, ByteValor.Length);
                cs.FlushFinalBlock();

                return System.Text.Encoding.UTF8.GetString(ms.ToArray());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
