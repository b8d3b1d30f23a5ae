/*
 * Extension helpers that read state from the IDE and from project properties. GetActiveProject
 * asks the DTE automation object for the first selected solution project. The IProjectHandle
 * extensions read named properties: the toolchain name and flavour are resolved through the
 * toolchain service, OutputType is mapped to a short extension, and the ASF framework
 * configuration XML is inspected.
 */
using EnvDTE;
using Teltarex.Studio.Services;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    using Project = EnvDTE.Project;

    public static class ProjectHelper
    {
        /// <summary>
        /// Get active project handle.
        /// </summary>
        /// <returns>project</returns>
        public static Project GetActiveProject()
        {
            // Throws when the DTE service is unavailable. When no project is selected it returns
            // null rather than throwing.
            DTE dte = ATServiceProvider.GetServiceProvider().GetService(typeof(SDTE)) as DTE;

            if (dte == null)
                throw new InvalidOperationException("Unable to get DTE");

            Project project = null;

            System.Array activeSolutionProjects = dte.ActiveSolutionProjects as System.Array;
            if (activeSolutionProjects != null && activeSolutionProjects.Length > 0)
            {
                // ActiveSolutionProjects can hold several projects when several are selected, and
                // only index 0 is used.
                project = activeSolutionProjects.GetValue(0) as Project;
            }

            return project;
        }

        /// <summary>
        /// Throws when the toolchain service is missing or ToolchainFlavour is empty or whitespace,
        /// because the lookup needs both name and flavour.
        /// </summary>
        public static string GetCurrentToolchainType(this IProjectHandle projectHandle)
        {
            string toolChainName = projectHandle.GetProperty("ToolchainName");

            var toolchainService = ATServiceProvider.ToolchainService;

            if (toolchainService != null)
            {
                string flavour = projectHandle.GetProperty("ToolchainFlavour");
                if (!string.IsNullOrWhiteSpace(flavour))
                    return toolchainService.GetToolchain(toolChainName, flavour).Info.ToolchainType;
            }
            throw new Exception("Unable to get current tool chain type");
        }

        /// <summary>
        /// "Executable" gives "exe", "StaticLibrary" gives "lib", and any other value gives an
        /// empty string.
        /// </summary>
        public static string GetOutputTypeAsString(this IProjectHandle projectHandle)
        {
            switch (projectHandle.GetProperty("OutputType"))
            {
                case "Executable":
                    return "exe";

                case "StaticLibrary":
                    return "lib";

                default:
                    return string.Empty;
            }
        }

        public static bool IsAsfSamProject(this IProjectHandle projectHandle)
        {
            string deviceName = projectHandle.GetProperty("avrdevice");

            // The Contains checks are case-sensitive, so "ATSAMD21" passes and "atsamd21" does
            // not.
            if (deviceName.Contains("SAM") || deviceName.Contains("WISC"))
            {
                var frameconfig = projectHandle.GetProperty("AsfFrameworkConfig");
                if (!string.IsNullOrEmpty(frameconfig))
                {
                    var doc = new System.Xml.XmlDocument();
                    // With no resolver, the parser does not fetch external DTDs or entities that
                    // the configuration text refers to.
                    doc.XmlResolver = null;
                    doc.Load(new System.IO.StringReader(frameconfig));
                    // Returns true when the configuration contains at least one option element at
                    // any depth.
                    return doc.GetElementsByTagName("option").Count > 0;
                }
            }

            return false;
        }
    }
}
