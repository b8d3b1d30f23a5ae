// Stand-in for the studio's product information service, which belongs to the host. It gives
// the values its host set.
using System;
using Teltarex.Studio.Services;

namespace Teltarex.Stubs
{
    public class StudioInfo : SStudioInfoService, IStudioInfoService
    {
        public string CompanyName { get; set; }
        public string ProductName { get; set; }
        public string DisplayName { get; set; }
        public Version ProductVersion { get; set; }
        public string IsolatedShellVersion { get; set; }
        public string BuildInfo { get; set; }
    }
}
