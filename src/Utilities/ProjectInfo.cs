/*
 * Reads the device set for the current startup project. It finds the single startup project
 * through the automation model, then its active configuration name, then the "avrdevice" property
 * stored in the project file for that configuration. Every failed step, such as no shell or no
 * single startup project, gives an empty string.
 */
using System;
using System.Linq;
using EnvDTE;
using Teltarex.Studio.Utilities.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Teltarex.Utilities
{
    public class ProjectInfo
    {
        public ProjectInfo()
        {
            CurrentDevice = GetCurrentDevice();
        }

        private string currentDevice;
        public string CurrentDevice
        {
            get
            {
                // Queries the shell again on every read and stores the result, so the value set by
                // the constructor is only the first reading.
                return currentDevice = GetCurrentDevice();
            }

            private set
            {
                currentDevice = value;
            }
        }

        private static string GetCurrentDevice()
        {
            DTE dte = ShellServices.DTE();
            if (dte == null)
                return string.Empty;
            string projectName = GetStartupProjectName(dte);          
            if (string.IsNullOrEmpty(projectName))
                return string.Empty;

            Solution sln = dte.Solution;

            // The active configuration selects which configuration's property value is read below.
            string configurationName = sln.Projects.Item(projectName).ConfigurationManager.ActiveConfiguration.ConfigurationName;

            IVsSolution vsSolution = ShellServices.IVsSolution();
            if (vsSolution == null)
                return string.Empty;

            IVsHierarchy hierarchy;
            vsSolution.GetProjectOfUniqueName(projectName, out hierarchy);
            IVsBuildPropertyStorage buildPropStorage = hierarchy as IVsBuildPropertyStorage;
            if (buildPropStorage == null)
                return string.Empty;
            string deviceName;

            // A non-zero result from the property storage counts as failure, and a null value that
            // is read successfully also becomes empty.
            if (buildPropStorage.GetPropertyValue("avrdevice", configurationName, (uint)_PersistStorageType.PST_PROJECT_FILE, out deviceName) != 0)
                return string.Empty;
            return deviceName ?? string.Empty;
        }

        private static string GetStartupProjectName(DTE myDte)
        {
            string startupProjectName = string.Empty;
            SolutionBuild sb = myDte.Solution.SolutionBuild;

            if (sb == null)
                return startupProjectName;

            if (sb.StartupProjects == null)
                return startupProjectName;

            // Only one startup project names the project whose device is current; with several
            // (or none) the name stays empty.
            var startupProjects = (Object[])sb.StartupProjects;
            return startupProjects.Length == 1 ? (string)startupProjects[0] : startupProjectName;
        }
    }
}
