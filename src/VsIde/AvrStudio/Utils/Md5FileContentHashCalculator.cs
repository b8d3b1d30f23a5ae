/*
 * Computes an MD5 digest of a file's raw bytes and returns it as Base64, 24 characters for the
 * 16-byte digest. It returns null when File.Exists is false, including for a null path.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public class Md5FileContentHashCalculator : IFileContentHashCalculator
    {
        public string GetFileContentHash(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    return Convert.ToBase64String(md5.ComputeHash(stream));
                }
            }
        }
    }
}
