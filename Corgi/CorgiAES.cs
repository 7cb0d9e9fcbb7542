/*
 * Encrypts and decrypts data with AES (Rijndael) in two forms: file streams keyed from a password,
 * and Base64 strings keyed from a key string. GetFileStream gets its cipher from GetAESObject,
 * which turns the password into a key and IV with a fixed salt, so the same password always yields
 * the same key and IV. AESEncrypt128 and AESDecrypt128 are a matched pair: both derive key and IV
 * the same way, so text decrypts only with the key it was encrypted with. GetKey joins partial
 * keys from three other classes.
 */
using System;
using System.Security.Cryptography ;
using System.IO;
using System.Text;

namespace Corgi
{
    public static class CorgiAES
    {
        /// <summary>
        /// Read mode opens an existing file and decrypts. Any other mode creates or truncates the
        /// file and encrypts. An IOException gives null, other exceptions propagate, and the caller
        /// owns and must close the returned stream.
        /// </summary>
        public static CryptoStream GetFileStream(string filename, string password, CryptoStreamMode mode)
        {
            FileMode fileMode = FileMode.Open;
            ICryptoTransform transform = null;

            try
            {
                RijndaelManaged aes = GetAESObject(password);

                if (mode == CryptoStreamMode.Read)
                {
                    fileMode = FileMode.Open;
                    transform = aes.CreateDecryptor();
                }
                else
                {
                    fileMode = FileMode.Create;
                    transform = aes.CreateEncryptor();
                }

                Stream fileStream = File.Open(filename, fileMode);
                CryptoStream cryptoStream = new CryptoStream(fileStream, transform, mode);

                return cryptoStream;
            }
            catch (System.IO.IOException)
            {
            }

            return null;
        }

        public static string GetKey()
        {
            // The three parts are joined in this order, and reordering them changes the resulting
            // key.
            return CorgiFile.GetPartialKey() + CorgiSha1.GetParialKey() + CorgiTools.GetPartialKey();
        }

        public static RijndaelManaged GetAESObject(string password)
        {
            Byte[] Salt = new Byte[] {0,0,0,0,0,0,0,0};

            // The SHA-256 digest of the UTF-8 password, 32 bytes, serves as the PBKDF2 password.
            Byte[] rgbSalt = Encoding.UTF8.GetBytes(password);
            SHA256 sha = System.Security.Cryptography.SHA256.Create();
            rgbSalt = sha.ComputeHash(rgbSalt);

            RijndaelManaged AES = new RijndaelManaged();
            AES.KeySize = 256;
            AES.BlockSize = 128;
            
            Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(rgbSalt, Salt, 1000);
            // Key and IV come in sequence from one PBKDF2 stream: the first 32 bytes are the key
            // and the next 16 are the IV, so swapping these lines changes both.
            AES.Key = key.GetBytes(AES.KeySize / 8);
            AES.IV = key.GetBytes(AES.BlockSize / 8);
            AES.Mode = CipherMode.CBC;
            
            return AES;
        }

        public static string AESEncrypt128(string Input, string key)
        {
            RijndaelManaged aes = new RijndaelManaged();

            byte[] plainText = System.Text.Encoding.Unicode.GetBytes(Input);
            // The salt is the ASCII digits of the key's length, e.g. a 12-character key gives the
            // bytes of "12".
            byte[] salt = Encoding.ASCII.GetBytes(key.Length.ToString());

            PasswordDeriveBytes pdk = new PasswordDeriveBytes(key, salt);

            // A 32-byte key means AES-256. The key is read before the IV here and in
            // AESDecrypt128, and that order must match.
            ICryptoTransform ct = aes.CreateEncryptor(pdk.GetBytes(32), pdk.GetBytes(16));

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(plainText, 0, plainText.Length);
            // FlushFinalBlock writes the padded last block. UTF-16 text "abc" is 6 bytes, padded
            // to 16 cipher bytes, giving 24 Base64 characters.
            cs.FlushFinalBlock();

            byte[] CipherBytes = ms.ToArray();
            ms.Close();
            cs.Close();

            string encryptedData = Convert.ToBase64String(CipherBytes);

            return encryptedData;
        }

        public static string AESDecrypt128(string Input, string key)
        {
            RijndaelManaged aes = new RijndaelManaged();

            byte[] encryptedBytes = Convert.FromBase64String(Input);
            byte[] salt = Encoding.ASCII.GetBytes(key.Length.ToString());
            PasswordDeriveBytes pdf = new PasswordDeriveBytes(key, salt);

            ICryptoTransform ct = aes.CreateDecryptor(pdf.GetBytes(32), pdf.GetBytes(16));

            MemoryStream ms = new MemoryStream(encryptedBytes);

            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);
            byte[] plainText = new byte[encryptedBytes.Length];
            int decryptedCount = 0;
            int read;
            while ((read = cs.Read(plainText, decryptedCount, plainText.Length - decryptedCount)) > 0)
                decryptedCount += read;

            ms.Close();
            cs.Close();

            string plainTxt = Encoding.Unicode.GetString(plainText, 0, decryptedCount);
            return plainTxt;
        }
    }
}
