using System.Collections.Generic;

namespace Teltarex.Studio.Services.Pack
{
    /// <summary>
    /// The devices of the installed device packs.
    /// </summary>
    public interface IDeviceManager
    {
        IEnumerable<PackDeviceInfo> Devices { get; }
    }

    public class PackDeviceInfo
    {
        public string Name { get; set; }
    }
}
