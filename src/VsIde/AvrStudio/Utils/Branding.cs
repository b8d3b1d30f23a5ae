/*
 * Exposes the product's branding details as static properties. The static constructor reads the
 * values once, on first use of any member. It takes them from the studio info service when that
 * service exists. Otherwise, it falls back to the WinForms Application assembly attributes.
 */
using System;
using System.Windows.Forms;
using Teltarex.Studio.Services;

namespace Teltarex.VsIde.AvrStudio.Utils
{
	public static class Branding
	{
        public static string CompanyName { get { return companyName; } }
        public static string ProductName { get { return productName; } }
        public static string DisplayName { get { return displayName; } }
        public static Version Version { get { return version; } }
        public static string BuildInfo { get; private set; }
        public static string IsolatedShellVersion { get { return isolatedShellVersion; } }

        private static readonly string companyName;
        private static readonly string productName;
        private static readonly string displayName;
        private static readonly Version version;
        private static readonly string isolatedShellVersion;

        static Branding()
        {
            var service = ATServiceProvider.StudioInfoService;
            if (service != null)
            {
                companyName = service.CompanyName;
                productName = service.ProductName;
                displayName = service.DisplayName;
                version = service.ProductVersion;
                isolatedShellVersion = service.IsolatedShellVersion;
                BuildInfo = service.BuildInfo;
            }
            else /* This is required to support VSIX */
            {
                // In this branch, the display name is the product name and BuildInfo is empty.
                // IsolatedShellVersion is never assigned here, so it stays null.
                companyName = Application.CompanyName;
                productName = Application.ProductName;
                displayName = Application.ProductName;
                // If the version text cannot be parsed, the Version constructor throws inside the
                // type initializer, and Branding becomes unusable for the rest of the process.
                version = new Version(Application.ProductVersion);
                BuildInfo = string.Empty;
            }
        }
 	}
}
