/*
 * Reads devices through ATServiceProvider, so these tests rely on the shared Host having
 * registered the DeviceDatabase and on the entries in its Devices.xml. They cover the
 * family-to-device map, the selection-grid columns, help keywords and pack lookup by name.
 */
using System.Linq;
using Moq;
using Teltarex.AVRStudio.Internal.Device;
using Teltarex.Studio.Services;
using Teltarex.Studio.Services.Device;
using Teltarex.Studio.Utilities;
using Teltarex.VsIde.AvrStudio.Utils;
using Xunit;

namespace Teltarex.Utilities.Tests.Device
{
    /// <summary>
    /// xUnit shares one Host instance across this collection and runs its tests one at a time.
    /// </summary>
    [Collection(Host.Collection)]
    public class DeviceServiceTests
    {
        private readonly Host host;

        public DeviceServiceTests(Host host)
        {
            this.host = host;
        }

        [Fact]
        public void FamilyMap_ListsEachFamilysDevicesAndAllOfThem()
        {
            var mapper = new AvrDeviceFamilyToDeviceNamesMapper();
            // Load is called before the map is read.
            mapper.Load();

            var map = mapper.MapDeviceFamilyNameToDeviceNames;
            // "ATmega" holds only ATmega328P, not ATtiny85, so tiny devices sit under a family of
            // their own.
            Assert.Equal(new[] { "ATmega328P" }, map["ATmega"]);
            Assert.Equal(new[] { "ATxmega128A1" }, map["xmega"]);
            // The AllDeviceFamilies key lists all five devices in the database.
            Assert.Equal(new[] { "ATmega328P", "ATtiny85", "ATxmega128A1", "AT32UC3A0512", "ATSAMD21G18A" }, map[AvrDeviceFamilyToDeviceNamesMapper.AllDeviceFamilies]);
        }

        [Fact]
        public void SelectionColumns_ShowTheDeviceAndNAForWhatIsMissing()
        {
            var device = ATServiceProvider.DeviceService.GetDeviceFromName("ATmega328P");
            var columns = DeviceSelectionQuery.QueryFields.Select(field => DeviceSelectionQuery.QueryInfoTable[field].FieldValue(device));
            // Values follow the order of QueryFields. Vcc shows as min/max, here "1.8/5.5".
            Assert.Equal(new[] { "ATmega328P", "2004239", "0", "32", "2048", "1024", "20", "1.8/5.5", "ATmega" }, columns);

            // This entry gives no EEPROM size, so the column shows "N/A" rather than a number.
            Assert.Equal("N/A", DeviceSelectionQuery.GetEeprom(ATServiceProvider.DeviceService.GetDeviceFromName("AT32UC3A0512")));
            // A mock device with no variants makes both speed and vcc fall back to "N/A".
            var withoutVariant = Mock.Of<IDevice>(d => d.Variants == Enumerable.Empty<IVariant>());
            Assert.Equal("N/A", DeviceSelectionQuery.QueryInfoTable["speed"].FieldValue(withoutVariant));
            Assert.Equal("N/A", DeviceSelectionQuery.QueryInfoTable["vcc"].FieldValue(withoutVariant));
        }

        [Fact]
        public void HelpKeyword_NamesTheRegisterOrBitfieldThatMatches()
        {
            var mega = ATServiceProvider.DeviceService.GetDeviceFromName("ATmega328P");
            var samd = ATServiceProvider.DeviceService.GetDeviceFromName("ATSAMD21G18A");

            // Matching ignores case, but the keyword uses the register's own spelling.
            Assert.Equal("teltarex;device:ATmega328P;register:ADCSRA", mega.GetHelpKeywordString("adcsra"));
            // A bitfield match also names the register that holds it.
            Assert.Equal("teltarex;device:ATmega328P;register:ADCSRA;bitfield:ADEN", mega.GetHelpKeywordString("ADEN"));
            // For this device the keyword is just the name it was given.
            Assert.Equal("CTRLA", samd.GetHelpKeywordString("CTRLA"));
            // A name that no register or bitfield matches gives the empty string.
            Assert.Equal(string.Empty, mega.GetHelpKeywordString("TCCR0A"));
        }

        [Fact]
        public void PackDevice_IsFoundIgnoringCase()
        {
            // The lookup ignores case and gives null for a name that is not there.
            Assert.Equal("ATtiny85", host.Devices.GetPackDeviceInfo("attiny85").Name);
            Assert.Null(host.Devices.GetPackDeviceInfo("ATtiny9999"));
        }
    }
}
