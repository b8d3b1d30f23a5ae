/*
 * Declares one operation that gives a hash string for the file at a path.
 */
namespace Teltarex.VsIde.AvrStudio.Utils
{
    public interface IFileContentHashCalculator
    {
        string GetFileContentHash(string filePath);
    }
}
