using System.Collections.Generic;
using Teltarex.Studio.Extensibility.Toolchain;

namespace Teltarex.Studio.Services.Device
{
    public interface SDeviceInfoService
    {
    }

    /// <summary>
    /// The device database of the studio.
    /// </summary>
    public interface IDeviceInfoService
    {
        IEnumerable<string> GetFamilies();

        IEnumerable<IDevice> GetDevices(IEnumerable<string> families);

        /// <summary>
        /// Null when the database holds no device of that name.
        /// </summary>
        IDevice GetDeviceFromName(string deviceName);

        Platforms GetPlatform(string deviceName);
    }
}
