/*
 * Supplies the platform's default hash algorithm, which GetHasher uses only after both the MD5 and
 * SHA-1 calculators fail to construct.
 */
namespace Teltarex.VsIde.AvrStudio.Utils
{
	using System.Security.Cryptography;

	internal class DefaultFileContentHashCalculator : FileContentHashCalculator
	{
		public DefaultFileContentHashCalculator()
		{ }

		#region FileContentHasher Members

		public override HashAlgorithm GetAlgorithm()
		{
			return HashAlgorithm.Create();
		}

		#endregion
	}
}
