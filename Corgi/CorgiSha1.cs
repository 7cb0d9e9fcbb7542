using System.IO;
using System.Security.Cryptography ;
using System.Text ;

namespace Corgi
{
    public static class CorgiSha1
    {
        public static string GetParialKey()
        {
            return "PARTIAL_KEY_PLACEHOLDER_2";
        }
        
        /// <summary>
        /// Returns null when the file is missing. path and fileName are joined directly, so path
        /// needs its own trailing separator. The SHA-1 hash is returned as 40
        /// uppercase hex characters.
        /// </summary>
        public static string ComputeSha1(string path, string fileName)
        {
            byte[] result;

            string filePath = CorgiFile.PathForDocumentsFile(path + fileName);

            if (!File.Exists(filePath))
            {
                return null;
            }

            FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);

            System.Security.Cryptography.HashAlgorithm sha = SHA1.Create();

            file.Position = 0;
            result = sha.ComputeHash(file);

            file.Close();

            var sBuilder = new StringBuilder(result.Length * 2);
            for (int i = 0; i < result.Length; i++)
            {
                sBuilder.Append(result[i].ToString("X2"));
            }

            return sBuilder.ToString();

        }
    }
}
