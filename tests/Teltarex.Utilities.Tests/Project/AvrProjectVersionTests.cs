/*
 * Checks AvrProjectVersion, which parses a "major.minor[.more]" string. It compares, prints and
 * hashes by major and minor only. Its operators accept null, and a string of one part throws.
 */
using System;
using Teltarex.VsIde.AvrStudio.Project.Management;
using Xunit;

namespace Teltarex.Utilities.Tests.Project
{
    public class AvrProjectVersionTests
    {
        [Fact]
        public void Versions_CompareByMajorAndMinorOnly()
        {
            var version = new AvrProjectVersion("6.2.1234");

            // The build part 1234 is dropped when printed.
            Assert.Equal("6.2", version.ToString());
            Assert.True(version == new AvrProjectVersion("6.2"));
            // Equal hashes let "6.2.1234" and "6.2" act as the same dictionary key.
            Assert.Equal(new AvrProjectVersion("6.2").GetHashCode(), version.GetHashCode());
            Assert.True(version < new AvrProjectVersion("7.0"));
            Assert.True(version > new AvrProjectVersion("6.1"));
            Assert.True(version >= new AvrProjectVersion("6.2"));
            Assert.False(version <= new AvrProjectVersion("5.9"));
        }

        [Fact]
        public void NullsAndMalformedVersions()
        {
            AvrProjectVersion none = null;

            Assert.True(none == null);
            Assert.True(new AvrProjectVersion("7.0") != none);
            // Equals with a string gives false; it is not parsed.
            Assert.False(new AvrProjectVersion("7.0").Equals("7.0"));
            // One component without a minor part throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new AvrProjectVersion("7"));
        }
    }
}
