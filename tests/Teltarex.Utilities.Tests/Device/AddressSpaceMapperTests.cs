/*
 * Checks that AddressSpaceMapper turns a memory type name into a canonical address-space or
 * memory-segment name. Any name it does not recognise gives "unknown".
 */
using Teltarex.AVRStudio.Internal.Device;
using Xunit;

namespace Teltarex.Utilities.Tests.Device
{
    public class AddressSpaceMapperTests
    {
        /// <summary>
        /// Canonical names such as "prog" come back unchanged. Aliases map to their space, and
        /// "bogus" falls through to "unknown".
        /// </summary>
        [Theory]
        [InlineData("prog", "prog")]
        [InlineData("FLASH", "prog")]
        [InlineData("sramx", "data")]
        [InlineData("psig", "prod_signatures")]
        [InlineData("bogus", "unknown")]
        public void AddressSpaceType_KeepsCanonicalNamesAndMapsAliases(string memoryType, string expected)
        {
            Assert.Equal(expected, AddressSpaceMapper.GetValidAddressSpaceType(memoryType));
        }

        /// <summary>
        /// "PROG" giving "flash" shows that case is ignored here. "regs" maps to itself.
        /// </summary>
        [Theory]
        [InlineData("PROG", "flash")]
        [InlineData("data", "ram")]
        [InlineData("regs", "regs")]
        [InlineData("bogus", "unknown")]
        public void MemorySegmentType_MapsIgnoringCase(string memoryType, string expected)
        {
            Assert.Equal(expected, AddressSpaceMapper.GetValidMemorySegmentType(memoryType));
        }
    }
}
