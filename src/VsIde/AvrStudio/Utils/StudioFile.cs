/*
 * Wraps a file path and computes an MD5 digest from the file's content on each read of Hash. The
 * file is opened for shared reading and decoded to text by StreamReader, and the text's UTF-16
 * code units are hashed, not the file's raw bytes. A missing file gives a 16-byte array of zeros.
 * Length stays 0 until Hash has been read at least once for an existing file.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public class StudioFile
    {
        #region members
        private readonly string _name;
        #endregion

        #region Properties

        public string Name {
            get {
                return _name;
            }
        }

        private double _length;
        public double Length
        {
            get
            {
                return _length;
            }
        }

        /// <summary>
        /// Each get opens a new stream, so the caller must close it. It returns null when the file
        /// does not exist.
        /// </summary>
        private FileStream FileStream
        {
            get
            {
                if (!File.Exists(Name))
                {
                    return null;
                }

                return File.Open(Name, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
        }
        #endregion

        public StudioFile(string fileFullPath)
        {
            _name = fileFullPath;
        }

        public byte[] Hash
        {
            get
            {
                var hashValue = new byte[16];

                var md5 = new MD5CryptoServiceProvider();
                var fileStream = FileStream;
                try
                {
                    if (fileStream != null)
                    {
                        hashValue = md5.ComputeHash(GetBytes(new StreamReader(fileStream).ReadToEnd()));
                        // Length is the file size in bytes, taken after the text has been read,
                        // and stored as a double.
                        _length = fileStream.Length;
                    }
                }
                finally
                {
                    md5.Dispose();
                    if (fileStream != null)
                    {
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                }

                return hashValue;
            }
        }

        /// <summary>
        /// Copies each char as two bytes in memory order. On a little-endian machine "AB" gives 41
        /// 00 42 00.
        /// </summary>
        private static byte[] GetBytes(string str)
        {
            var bytes = new byte[str.Length * 2];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
