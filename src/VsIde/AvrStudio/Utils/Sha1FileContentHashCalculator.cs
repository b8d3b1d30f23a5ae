/*
 * Supplies the hash algorithm named SHA1, which GetHasher tries after the MD5 calculator and
 * before the default one.
 */
namespace Teltarex.VsIde.AvrStudio.Utils
{
	using System.Security.Cryptography;

	internal class Sha1FileContentHashCalculator : FileContentHashCalculator
	{
		public Sha1FileContentHashCalculator()
		{ }

		#region FileContentHasher Members

		public override HashAlgorithm GetAlgorithm()
		{
			return HashAlgorithm.Create("SHA1");
		}

		#endregion
	}
}
