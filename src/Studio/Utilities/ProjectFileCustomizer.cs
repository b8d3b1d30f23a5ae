/*
 * Fills the template replacements for a new project: creation time, user, selected device and
 * project version. For non-neutral projects with a language set, it then upgrades the toolchain
 * name through ToolchainSelector. The dictionary passed in is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Teltarex.VsIde.AvrStudio.Project.Management;
namespace Teltarex.Studio.Utilities
{
    /// <summary>
    /// This static class is used for creating new project files. The extent of its customization
    /// is contained within the static PerformCustomChangesToProjectFile.
    /// </summary>
    public static class ProjectFileCustomizer
    {
        /// <summary>
        /// Read once, when the class is first used; if it yields an empty string, "6.1" is written
        /// instead.
        /// </summary>
        private static string projectVersion = AvrProjectVersion.LatestProjectVersion.ToString();
        private const string defaultVersion = "6.1";

        public const string DeviceSeriesTemplateName = "$deviceseries$";
        public const string SelectedDeviceTemplateName = "$selecteddevice$";

        public static void PerformCustomChangesToProjectFile(ref Dictionary<string, string> replacementDictionary, string deviceName, bool neutralProject = false)
        {
            replacementDictionary["$date$"] = DateTime.Now.ToString("G", CultureInfo.CurrentCulture);
            replacementDictionary["$user$"] = Environment.UserName;
            replacementDictionary[SelectedDeviceTemplateName] = deviceName;

            // Set project version
            var strProjectVersion = string.IsNullOrEmpty(projectVersion) ? defaultVersion : projectVersion;
            replacementDictionary["$projectversion$"] = strProjectVersion;

            string lang;
            // The toolchain upgrade needs a language and a non-empty toolchain entry. It resolves
            // the device architecture, so an unknown or null device name throws from there.
            if (!neutralProject && replacementDictionary.TryGetValue("$Language$", out lang))
            {              
                string toolchainName;
                replacementDictionary.TryGetValue("$fullyqualifiedtoolchainname$", out toolchainName);
                if (!string.IsNullOrEmpty(toolchainName))
                {
                    replacementDictionary["$fullyqualifiedtoolchainname$"] = ToolchainSelector.GetToolchainNameByOldName(toolchainName, lang, deviceName);
                }
            }
        }
    }
}
