/*
 * Adds a lookup that finds a device in the device manager by name. Names are matched without
 * regard to case. The lookup returns the first match, or the default value when no device has that
 * name.
 */
using System.Linq;
using Teltarex.Studio.Services;
using Teltarex.Studio.Services.Device;
using Teltarex.Studio.Services.Pack;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public static class DeviceExtensions
    {
        public const string flashToolPropertyName = "com.teltarex.tools.flashtool";

        public static PackDeviceInfo GetPackDeviceInfo(this IDeviceManager manager, string deviceName)
        {
            return manager.Devices.Where(device => string.Equals(device.Name, deviceName, System.StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
        }
    }
}
