using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using System.Windows;

using Teltarex.Studio.Services;

namespace Teltarex.Studio.Utilities.Shell
{
    /// <summary>
    /// This Class should provide all needed Services for Toolwindow
    /// </summary>
    public static class ShellServices
    {
        /// <summary>
        /// Set once in the static constructor; when no DTE exists, every accessor returns null.
        /// </summary>
        static bool runningStudio = false;

        /// <summary>
        /// A DTE from the global service provider is taken as proof that the code runs inside
        /// Visual Studio.
        /// </summary>
        static ShellServices()
        {
            DTE dte = Package.GetGlobalService(typeof(SDTE)) as DTE;
            if (dte != null)
                runningStudio = true;
        }

        /// <summary>
        /// Returns the Interface IVsShell.
        /// If AS7 will run without Visual Studio, it will return null!
        /// </summary>
        public static IVsShell IVsShell()
        {
            if (runningStudio)
                return ATServiceProvider.GetService<SVsShell, IVsShell>();
            return null;
        }

        /// <summary>
        /// Returns the DocView2 Help Service
        /// If AS7 will run without Visual Studio, it will return null!
        /// </summary>
        public static Help Help()
        {
            if (runningStudio)
                return ATServiceProvider.GetService<SVsHelp, Help>();
            return null;
        }

        /// <summary>
        /// Get the IVsUIShellOpenDocument service
        /// </summary>
        public static IVsUIShellOpenDocument IVsUIShellOpenDocument()
        {
            if (runningStudio)
                return ATServiceProvider.GetService<IVsUIShellOpenDocument,IVsUIShellOpenDocument>();
            return null;
        }

        public static DTE DTE()
        {
            if (runningStudio)
                return ATServiceProvider.GetService<SDTE, DTE>();
            return null;
        }

        public static IVsSolution IVsSolution()
        {
            if (runningStudio)
                return ATServiceProvider.GetService<SVsSolution, IVsSolution>();
            return null;
        }
    }
}
