using System;
using Microsoft.VisualStudio.Shell;
using Teltarex.Studio.Services.Device;

namespace Teltarex.Studio.Services
{
    /// <summary>
    /// Resolves the studio's services from one service provider: the one the host handed in, or
    /// Visual Studio's global provider when none was. Services are keyed by their S-type.
    /// </summary>
    public static class ATServiceProvider
    {
        private static IServiceProvider serviceProvider;

        public static IStatusReportService StatusService
        {
            get { return GetService<SStatusReportService, IStatusReportService>(); }
        }

        public static IDeviceInfoService DeviceService
        {
            get { return GetService<SDeviceInfoService, IDeviceInfoService>(); }
        }

        public static IStudioInfoService StudioInfoService
        {
            get { return GetService<SStudioInfoService, IStudioInfoService>(); }
        }

        public static IToolchainService ToolchainService
        {
            get { return GetService<SToolchainService, IToolchainService>(); }
        }

        /// <summary>
        /// Called once by the host when it starts; null falls back to Visual Studio's provider.
        /// </summary>
        public static void SetServiceProvider(IServiceProvider provider)
        {
            serviceProvider = provider;
        }

        public static IServiceProvider GetServiceProvider()
        {
            return serviceProvider ?? ServiceProvider.GlobalProvider;
        }

        /// <summary>
        /// Asks the provider for typeof(S) and returns it as I, or null when it is not there.
        /// </summary>
        public static I GetService<S, I>() where I : class
        {
            return GetServiceProvider().GetService(typeof(S)) as I;
        }
    }
}
