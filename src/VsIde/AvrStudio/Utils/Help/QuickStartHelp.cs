/*
 * Opens pages in Microsoft Help Viewer. HelpManagerConfiguration reads the help system's registry
 * settings on first use and caches them in static fields, picking the Wow6432Node path on 64-bit
 * Windows. HelpViewer uses the cached AppRoot as its working directory. It starts HlpViewer.exe
 * with the catalog name, a page query and the launching application's company, product and
 * major.minor version.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace Teltarex.VsIde.AvrStudio.Utils.Help
{
    public class HelpManagerConfiguration
    {
        public static readonly String HelpManagerRegistryKey =
            System.Environment.Is64BitOperatingSystem ?
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Help\v2.2" : @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Help\v2.2";
        public static readonly String HelpManagerCatalogRegistryKey = HelpManagerRegistryKey + @"\Catalogs";

        public static readonly String CatalogName = "TeltarexStudio70";
        public static readonly String CatalogLocale = "en-US";


        public static readonly String DefaultHelpCatalog = @"C:\ProgramData\Microsoft\HelpLibrary2\Catalogs\";
        private static String helpCatalogBase = null;
        private static String appRoot = null;

        public static String HelpCatalogBase
        {
            get
            {
                // Registry.GetValue gives null when the key or the ContentStore value is missing,
                // and then DefaultHelpCatalog is used; an empty string also falls back.
                if (helpCatalogBase == null)
                {
                    String store = Registry.GetValue(HelpManagerCatalogRegistryKey, "ContentStore", null) as String;
                    helpCatalogBase = !String.IsNullOrEmpty(store) ? store : DefaultHelpCatalog;
                }

                return helpCatalogBase;
            }
        }

        public static String AppRoot
        {
            get
            {
                // There is no fallback here: when the value is missing, appRoot stays null and the
                // registry is read again on each access.
                if (appRoot == null)
                {
                    appRoot = Registry.GetValue(HelpManagerRegistryKey, "AppRoot", null) as String;
                }

                return appRoot;
            }
        }
    }

    public class HelpViewer 
    {
        public static void OpenFromId(String id, String locale = "en-us", String sku = "500")
        {
            var processStartInfo = new System.Diagnostics.ProcessStartInfo();
            processStartInfo.WorkingDirectory = HelpManagerConfiguration.AppRoot;

            // Strips whitespace and double quotes, which would otherwise break up the argument
            // string; for example " my id" becomes "myid".
            String safeId = id == null ? null : new String(id.Where(c => !Char.IsWhiteSpace(c) && c != '"').ToArray());

            processStartInfo.FileName = "HlpViewer.exe";
            processStartInfo.Arguments = "/catalogName " + HelpManagerConfiguration.CatalogName + 
                                        " /helpQuery method=page&id=" + safeId +
                                        " /launchingApp " + Teltarex.Studio.Services.ATServiceProvider.StudioInfoService.CompanyName + "," +
                                        Teltarex.Studio.Services.ATServiceProvider.StudioInfoService.ProductName + "," +
                                        Teltarex.Studio.Services.ATServiceProvider.StudioInfoService.ProductVersion.Major + "." +
                                        Teltarex.Studio.Services.ATServiceProvider.StudioInfoService.ProductVersion.Minor;


            // The returned Process, which may be null, is disposed at once; this releases only the
            // handle, and the viewer keeps running.
            System.Diagnostics.Process.Start(processStartInfo)?.Dispose();
        }
    }
}
