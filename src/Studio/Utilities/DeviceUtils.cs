/*
 * Resolves a device name to its platform through the device service. An empty name throws
 * ArgumentNullException just as null does, and a name the service does not know throws a plain
 * Exception. The platform lookup uses the name the service returns.
 */
using System;
using Teltarex.Studio.Extensibility.Toolchain;
using Teltarex.Studio.Services;
using Teltarex.Studio.Services.Device;

namespace Teltarex.Studio.Utilities
{
    public static class DeviceUtils
    {
        public static Platforms GetArchitecture(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                throw new ArgumentNullException("deviceName");
            }

            IDeviceInfoService deviceInfoService = ATServiceProvider.DeviceService;

            IDevice device = deviceInfoService.GetDeviceFromName(deviceName);
            if (device == null)
            {
                throw new Exception(string.Format("Could not get the device information for the specified device '{0}'.", deviceName ?? string.Empty));
            }

            return deviceInfoService.GetPlatform(device.Name);
        }
    }
}
