/*
 * Returns a byte array in little-endian order: null stays null, non-big-endian input comes back as
 * the same array, and big-endian input becomes a reversed copy.
 */
namespace Teltarex.VsIde.AvrStudio.Utils.ByteOperations
{
    public class ByteEndianess
    {
        public static byte[] LittleEndian(byte[] src, bool isBigEndian)
        {
            if (src == null)
            {
                return null;
            }
            int numBytes = src.Length;

            if (!isBigEndian)
            {
                return src;
            }

            byte[] returnVal = new byte[numBytes];
            int i = 0;

            // Example: {0x12, 0x34} becomes {0x34, 0x12}; src itself is left untouched.
            for (int j=numBytes-1; j>=0; j--)
            {
                returnVal[j] = src[i++];
            }

            return returnVal;
        }
    }
}
