/*
 * Checks that DeviceFamilyDisplayNameConverter maps family names to display names and back without
 * regard to case. A name it does not know passes through unchanged, in either direction.
 */
using Teltarex.AVRStudio.Internal.Device;
using Xunit;

namespace Teltarex.Utilities.Tests.Device
{
    public class DeviceFamilyDisplayNameConverterTests
    {
        [Fact]
        public void FamilyAndDisplayName_ConvertBothWaysIgnoringCase()
        {
            // The lower-case "atmega" still finds its display name. "All" converts to itself.
            Assert.Equal("megaAVR, 8-bit", DeviceFamilyDisplayNameConverter.DeviceFamilyNameToDisplayName("atmega"));
            Assert.Equal("UC3A", DeviceFamilyDisplayNameConverter.DisplayNameToDeviceFamilyName("avr uc3, 32-bit"));
            Assert.Equal("All", DeviceFamilyDisplayNameConverter.DisplayNameToDeviceFamilyName("All"));
        }

        [Fact]
        public void UnknownNames_PassThroughUnchanged()
        {
            Assert.Equal("PIC16", DeviceFamilyDisplayNameConverter.DeviceFamilyNameToDisplayName("PIC16"));
            Assert.Equal("Other", DeviceFamilyDisplayNameConverter.DisplayNameToDeviceFamilyName("Other"));
            // The list form keeps the input's order and length. "SAMD" and "samd" both give the
            // same display name.
            Assert.Equal(new[] { "SAM D, 32-bit", "PIC16", "SAM D, 32-bit" },
                DeviceFamilyDisplayNameConverter.DeviceFamilyNamesToDisplayNames(new[] { "SAMD", "PIC16", "samd" }));
        }
    }
}
