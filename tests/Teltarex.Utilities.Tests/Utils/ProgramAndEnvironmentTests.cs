/*
 * Checks reading an embedded resource, recognising gdb by what it reports, and adding folders to
 * and removing them from the process Path variable.
 */
using System;
using Teltarex.VsIde.AvrStudio.Utils;
using Xunit;

namespace Teltarex.Utilities.Tests.Utils
{
    public class ProgramAndEnvironmentTests
    {
        [Fact]
        public void EmbeddedResource_IsReadFromTheTypesAssembly()
        {
            // The resource is looked up in the assembly of the type argument.
            Assert.Equal("Blink the LED.\n", ResourceHelper.GetEmbeddedResource<ProgramAndEnvironmentTests>("Greeting.txt"));
            // The name must match in case; "greeting.txt" is not found and the call throws
            // ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ResourceHelper.GetEmbeddedResource<ProgramAndEnvironmentTests>("greeting.txt"));
        }

        [Theory]
        [InlineData("/usr/bin/gdb", true)]
        [InlineData("/bin/ls", false)]
        [InlineData("/usr/bin/no-such-gdb", false)]
        public void Gdb_IsRecognisedByItsVersionText(string program, bool valid)
        {
            // The result depends on the programs present at these paths on the machine that runs
            // the test.
            Assert.Equal(valid, GdbVerifier.IsValidGdbExecutable(program));
        }

        [Fact]
        public void PathVariable_GetsTheFolderFirstOnceAndLosesIt()
        {
            // The name that Properties.Resources.PathVariableName gives.
            const string variable = "Path";
            // Path is shared by the whole process, so it is saved here and restored in the finally
            // block.
            var saved = Environment.GetEnvironmentVariable(variable);
            try
            {
                Environment.SetEnvironmentVariable(variable, null);
                // The trailing backslash is trimmed and a ';' is added, so "C:\Bin\" becomes
                // "C:\Bin;".
                AvrEnvironmentVariableUtil.SetPathVariable(@"C:\Bin\");
                Assert.Equal(@"C:\Bin;", Environment.GetEnvironmentVariable(variable));

                AvrEnvironmentVariableUtil.SetPathVariable("C:/Tools/");
                // "C:/Tools/" is stored as C:\Tools at the front, and the same folder written with
                // backslashes is not added again.
                AvrEnvironmentVariableUtil.SetPathVariable(@"C:\Tools");
                Assert.Equal(@"C:\Tools;C:\Bin;", Environment.GetEnvironmentVariable(variable));

                // A folder already present moves to the front instead of being duplicated.
                AvrEnvironmentVariableUtil.SetPathVariable(@"C:\Bin");
                Assert.Equal(@"C:\Bin;C:\Tools;", Environment.GetEnvironmentVariable(variable));

                // Removal matches on the normalised form, so "C:/Tools/" removes C:\Tools.
                AvrEnvironmentVariableUtil.RemoveFromEnvironmentPathVariable("C:/Tools/");
                Assert.Equal(@"C:\Bin;", Environment.GetEnvironmentVariable(variable));

                // A subfolder's entry is not the folder's: it stays whole.
                Environment.SetEnvironmentVariable(variable, @"C:\Tools\Bin;C:\Bin;C:\Tools");
                AvrEnvironmentVariableUtil.RemoveFromEnvironmentPathVariable(@"C:\Tools");
                // Dropping the last entry also drops its separator, so the result ends without
                // ';'.
                Assert.Equal(@"C:\Tools\Bin;C:\Bin", Environment.GetEnvironmentVariable(variable));
            }
            finally
            {
                Environment.SetEnvironmentVariable(variable, saved);
            }
        }
    }
}
