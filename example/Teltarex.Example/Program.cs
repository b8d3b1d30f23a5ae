using System;
using System.ComponentModel.Design;
using Teltarex.AVRStudio.Internal.Device;
using Teltarex.Studio.Internal;
using Teltarex.Studio.Services;
using Teltarex.Studio.Services.Device;
using Teltarex.Studio.Utilities;
using Teltarex.Stubs;

namespace Teltarex.Example
{
    /// <summary>
    /// Does the host's part with the stand-ins from stubs/, then prints what the library tells
    /// about one device: its family, its selection-grid columns, its platform and its toolchain.
    /// Usage: Teltarex.Example.exe device [language], language being C, CPP or Assembly.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: Teltarex.Example.exe device [C|CPP|Assembly]");
                return 2;
            }
            string deviceName = args[0];
            string language = args.Length > 1 ? args[1] : "C";

            var services = new ServiceContainer();
            services.AddService(typeof(SStatusReportService), new StatusWindow());
            services.AddService(typeof(SDeviceInfoService), new DeviceDatabase());
            services.AddService(typeof(SStudioInfoService), new StudioInfo { CompanyName = "Teltarex", ProductName = "Teltarex Studio" });
            services.AddService(typeof(SToolchainService), new ToolchainManager());
            ATServiceProvider.SetServiceProvider(services);

            try
            {
                // Throws the library's own error when the device database does not hold the device.
                var platform = DeviceUtils.GetArchitecture(deviceName);
                IDevice device = ATServiceProvider.DeviceService.GetDeviceFromName(deviceName);

                Console.WriteLine("Family: {0}", DeviceFamilyDisplayNameConverter.DeviceFamilyNameToDisplayName(device.Family));
                foreach (string field in DeviceSelectionQuery.QueryFields)
                {
                    DeviceSelectionQueryInfo column = DeviceSelectionQuery.QueryInfoTable[field];
                    Console.WriteLine("  {0}: {1}", column.DisplayName, column.FieldValue(device));
                }
                Console.WriteLine("Platform: {0}", platform);
                string toolchain = ToolchainSelector.GetToolchain(platform, language);
                Console.WriteLine("Toolchain ({0}): {1}", language, toolchain);

                Logger.LogInfo(string.Format("{0} uses the toolchain {1} for {2}.", device.Name, toolchain, language));
                return 0;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return 1;
            }
        }
    }
}
