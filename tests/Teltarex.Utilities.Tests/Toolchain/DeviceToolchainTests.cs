/*
 * Checks how a device name picks its platform and toolchain, how legacy toolchain names are
 * upgraded for a device, and how a new project's template values are filled in. The device-name
 * overload of GetToolchain throws a plain Exception, while the platform overload in
 * ToolchainSelectorTests throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Moq;
using Teltarex.Studio.Extensibility.Toolchain;
using Teltarex.Studio.Services;
using Teltarex.Studio.Utilities;
using Teltarex.VsIde.AvrStudio.Project.Management;
using Teltarex.VsIde.AvrStudio.Utils;
using Xunit;

namespace Teltarex.Utilities.Tests.Toolchain
{
    /// <summary>
    /// Puts the class in the xUnit collection named by Host.Collection, so its tests do not run in
    /// parallel with other classes in that collection.
    /// </summary>
    [Collection(Host.Collection)]
    public class DeviceToolchainTests
    {
        [Fact]
        public void DevicesPlatform_SelectsTheToolchain()
        {
            // A lower-case SAM device name still resolves, so the device lookup ignores case.
            Assert.Equal(Platforms.ARM, DeviceUtils.GetArchitecture("atsamd21g18a"));
            Assert.Equal("com.Teltarex.AVRGCC8.C", ToolchainSelector.GetToolchain("ATmega328P", "C"));
            // The language "cpp" comes back upper-cased as the ".CPP" suffix, and a UC3 device
            // picks the 32-bit AVR toolchain.
            Assert.Equal("com.Teltarex.AVRGCC32.CPP", ToolchainSelector.GetToolchain("AT32UC3A0512", "cpp"));

            // An unknown device fails with the device name in single quotes in the message.
            var error = Assert.Throws<Exception>(() => ToolchainSelector.GetToolchain("ATmega9999", "C"));
            Assert.Contains("'ATmega9999'", error.Message);
        }

        /// <summary>
        /// A bare legacy name gains the device's platform and the language; "AVRGCC.C" becomes
        /// ARMGCC for a SAM device, but stays unchanged when the language is CPP and the device is
        /// a UC3.
        /// </summary>
        [Theory]
        [InlineData("com.Teltarex.AVRGCC", "C", "ATtiny85", "com.Teltarex.AVRGCC8.C")]
        [InlineData("com.Teltarex.AVRGCC", "C", "AT32UC3A0512", "com.Teltarex.AVRGCC32.C")]
        [InlineData("com.Teltarex.AVRGCC.C", "C", "ATSAMD21G18A", "com.Teltarex.ARMGCC.C")]
        [InlineData("com.Teltarex.AVRGCC", "CPP", "ATSAMD21G18A", "com.Teltarex.ARMGCC.CPP")]
        [InlineData("com.Teltarex.AVRGCC.C", "CPP", "AT32UC3A0512", "com.Teltarex.AVRGCC.C")]
        public void LegacyToolchainName_IsUpgradedForTheDevicesPlatform(string oldName, string language, string device, string expected)
        {
            Assert.Equal(expected, ToolchainSelector.GetToolchainNameByOldName(oldName, language, device));
        }

        [Fact]
        public void NewProjectFile_GetsTemplateValuesAndTheDevicesToolchain()
        {
            var values = new Dictionary<string, string> { { "$Language$", "C" }, { "$fullyqualifiedtoolchainname$", "com.Teltarex.AVRGCC" } };
            // The dictionary is passed by ref and filled in place: the device, project version,
            // user and date entries are added, and the toolchain name is upgraded for the device.
            ProjectFileCustomizer.PerformCustomChangesToProjectFile(ref values, "AT32UC3A0512");

            Assert.Equal("AT32UC3A0512", values[ProjectFileCustomizer.SelectedDeviceTemplateName]);
            Assert.Equal(AvrProjectVersion.LatestProjectVersion.ToString(), values["$projectversion$"]);
            Assert.Equal(Environment.UserName, values["$user$"]);
            Assert.NotEmpty(values["$date$"]);
            Assert.Equal("com.Teltarex.AVRGCC32.C", values["$fullyqualifiedtoolchainname$"]);

            var neutral = new Dictionary<string, string> { { "$Language$", "C" }, { "$fullyqualifiedtoolchainname$", "com.Teltarex.AVRGCC" } };
            // For a neutral project the toolchain name is left as the template gave it.
            ProjectFileCustomizer.PerformCustomChangesToProjectFile(ref neutral, "AT32UC3A0512", neutralProject: true);
            Assert.Equal("com.Teltarex.AVRGCC", neutral["$fullyqualifiedtoolchainname$"]);
        }

        [Fact]
        public void CurrentToolchainType_ComesFromTheToolchainManager()
        {
            // The type is the middle part of the toolchain name: "com.Teltarex.AVRGCC8.C" gives
            // "AVRGCC8".
            var project = Mock.Of<IProjectHandle>(p => p.GetProperty("ToolchainName") == "com.Teltarex.AVRGCC8.C" && p.GetProperty("ToolchainFlavour") == "Native");
            Assert.Equal("AVRGCC8", project.GetCurrentToolchainType());

            // A flavour of only whitespace makes the lookup throw instead of returning a type.
            var blankFlavour = Mock.Of<IProjectHandle>(p => p.GetProperty("ToolchainName") == "com.Teltarex.AVRGCC8.C" && p.GetProperty("ToolchainFlavour") == " ");
            Assert.Throws<Exception>(() => blankFlavour.GetCurrentToolchainType());
        }
    }
}
