/*
 * Hashes a file's contents with the algorithm a subclass supplies, returning raw bytes or Base64.
 * The constructor tests that algorithm once, so GetHasher can catch a kind that fails and try the
 * next one.
 */
namespace Teltarex.VsIde.AvrStudio.Utils
{
	using System.IO;
	using System.Security.Cryptography;

	public abstract class FileContentHashCalculator : IFileContentHashCalculator
	{
		#region IFileContentHasher Members

		public abstract HashAlgorithm GetAlgorithm();

		public FileContentHashCalculator()
		{
			// A null algorithm throws here, so the constructor fails instead of later hashing
			// calls.
			using (HashAlgorithm probe = GetAlgorithm())
			{
				if (probe == null)
				{
					throw new System.InvalidOperationException("Failed to create checksum algorithm");
				}
			}
		}

		public string GetFileContentHash(string filePath)
		{
			byte[] hash = GetFileContentHashBytes(filePath);
			if (null != hash)
			{
                return System.Convert.ToBase64String(hash);
			}
			else
			{
				return null;
			}
		}

		public byte[] GetFileContentHashBytes(string filePath)
		{
			// A missing file yields null, which GetFileContentHash passes on instead of a Base64
			// string.
			if (!File.Exists(filePath))
			{
				return null;
			}

			using (HashAlgorithm algorithm = GetAlgorithm())
			{
				using (Stream stream = File.OpenRead(filePath))
				{
					return algorithm.ComputeHash(stream);
				}
			}
		}

		public static IFileContentHashCalculator GetHasher()
		{
			try
			{
				return new Md5FileContentHashCalculator();
			}
			catch(System.Exception)
			{}
		
			try
			{
				return new Sha1FileContentHashCalculator();
			}
			catch(System.Exception)
			{}

			return new DefaultFileContentHashCalculator();
		}

		#endregion
	}
}
