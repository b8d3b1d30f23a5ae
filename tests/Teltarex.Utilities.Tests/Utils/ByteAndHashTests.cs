/*
 * Checks byte-order reversal and the two file hashing helpers, including their results for a
 * missing file.
 */
using System;
using System.IO;
using Teltarex.VsIde.AvrStudio.Utils;
using Teltarex.VsIde.AvrStudio.Utils.ByteOperations;
using Xunit;

namespace Teltarex.Utilities.Tests.Utils
{
    public class ByteAndHashTests
    {
        [Fact]
        public void LittleEndian_ReversesBigEndianBytesAndKeepsOthers()
        {
            var bytes = new byte[] { 0x12, 0x34, 0x56 };

            // Reversal returns the bytes in new order; with false the same array instance comes
            // back untouched, and a null input gives null.
            Assert.Equal(new byte[] { 0x56, 0x34, 0x12 }, ByteEndianess.LittleEndian(bytes, true));
            Assert.Same(bytes, ByteEndianess.LittleEndian(bytes, false));
            Assert.Null(ByteEndianess.LittleEndian(null, true));
        }

        [Fact]
        public void Hasher_GivesTheMd5OfTheFileInBase64()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            // The expected string is the hasher's Base64 output for a file holding "abc".
            var hasher = FileContentHashCalculator.GetHasher();

            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", hasher.GetFileContentHash(file));
            // A missing file yields null rather than an exception.
            Assert.Null(hasher.GetFileContentHash(file + ".missing"));
        }

        [Fact]
        public void StudioFile_HashesTheTextAndLearnsTheLength()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            var studioFile = new StudioFile(file);

            // Length stays 0 until Hash is read, which reads the file and sets Length to 3, so the
            // order of these asserts matters.
            Assert.Equal(0, studioFile.Length);
            // This expected value differs from the hasher's for the same three bytes, so the two
            // helpers do not produce the same digest.
            Assert.Equal("zhRzz4DGs/2o49/ABq3DFQ==", Convert.ToBase64String(studioFile.Hash));
            Assert.Equal(3, studioFile.Length);
            // A missing file gives a 16-byte hash of zeros instead of throwing.
            Assert.Equal(new byte[16], new StudioFile(file + ".missing").Hash);
        }
    }
}
