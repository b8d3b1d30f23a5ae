using System;
using System.ComponentModel.Design;
using Teltarex.Studio.Services;
using Teltarex.Studio.Services.Device;
using Teltarex.Stubs;
using Xunit;

namespace Teltarex.Utilities.Tests
{
    /// <summary>
    /// Does the host's part once for the tests of the "Host" collection: the stand-ins from stubs/
    /// go into a ServiceContainer under their S-types, and the container is handed to
    /// ATServiceProvider. ATServiceProvider is one per process, so these tests run one at a time.
    /// </summary>
    public class Host
    {
        public const string Collection = "Host";

        public Host()
        {
            StudioInfo = new StudioInfo
            {
                CompanyName = "Teltarex",
                ProductName = "Teltarex Studio",
                DisplayName = "Teltarex Studio 7.0",
                ProductVersion = new Version(7, 0, 2542),
                IsolatedShellVersion = "14.0",
                BuildInfo = "build 2542"
            };
            Toolchains.Register("com.Teltarex.AVRGCC8.C", "Native", "AVRGCC8");

            Services.AddService(typeof(SStatusReportService), StatusWindow);
            Services.AddService(typeof(SDeviceInfoService), Devices);
            Services.AddService(typeof(SStudioInfoService), StudioInfo);
            Services.AddService(typeof(SToolchainService), Toolchains);
            ATServiceProvider.SetServiceProvider(Services);
        }

        public ServiceContainer Services { get; } = new ServiceContainer();
        public StatusWindow StatusWindow { get; } = new StatusWindow();
        public DeviceDatabase Devices { get; } = new DeviceDatabase();
        public StudioInfo StudioInfo { get; }
        public ToolchainManager Toolchains { get; } = new ToolchainManager();
    }

    [CollectionDefinition(Host.Collection)]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
