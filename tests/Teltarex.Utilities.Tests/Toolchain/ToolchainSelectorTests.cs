/*
 * Checks toolchain choice by platform and language, and how legacy toolchain names are mapped when
 * no device is given.
 */
using System;
using Teltarex.Studio.Extensibility.Toolchain;
using Teltarex.Studio.Utilities;
using Xunit;

namespace Teltarex.Utilities.Tests.Toolchain
{
    public class ToolchainSelectorTests
    {
        /// <summary>
        /// Assembly gives the assembler toolchain whatever the platform, so ARM plus "Assembly"
        /// yields AVRAssembler.
        /// </summary>
        [Theory]
        [InlineData(Platforms.ARM, "c", "com.Teltarex.ARMGCC.C")]
        [InlineData(Platforms.AVR32, "CPP", "com.Teltarex.AVRGCC32.CPP")]
        [InlineData(Platforms.ARM, "Assembly", "com.Teltarex.AVRAssembler")]
        public void Toolchain_IsChosenByPlatformAndLanguage(Platforms platform, string language, string expected)
        {
            Assert.Equal(expected, ToolchainSelector.GetToolchain(platform, language));
        }

        [Fact]
        public void UnknownLanguageOrPlatform_Throws()
        {
            Assert.Throws<InvalidOperationException>(() => ToolchainSelector.GetToolchain(Platforms.AVR8, "Pascal"));
            // 7 is cast to Platforms as a value outside the platforms the selector handles, to
            // reach its failure path.
            Assert.Throws<InvalidOperationException>(() => ToolchainSelector.GetToolchain((Platforms)7, "CPP"));
        }

        /// <summary>
        /// Without a device a bare "AVRGCC" is treated as 8-bit AVR and gets the language suffix;
        /// names that already carry a suffix, unknown names, and Assembly are returned as given.
        /// </summary>
        [Theory]
        [InlineData("com.Teltarex.AVRGCC", "C", "com.Teltarex.AVRGCC8.C")]
        [InlineData("com.Teltarex.AVRGCC32", "CPP", "com.Teltarex.AVRGCC32.CPP")]
        [InlineData("com.Teltarex.ARMGCC.C", "C", "com.Teltarex.ARMGCC.C")]
        [InlineData("com.Teltarex.Other", "C", "com.Teltarex.Other")]
        [InlineData("com.Teltarex.AVRGCC", "Assembly", "com.Teltarex.AVRGCC")]
        public void LegacyToolchainName_WithoutDevice_MapsByAvr8(string oldName, string language, string expected)
        {
            Assert.Equal(expected, ToolchainSelector.GetToolchainNameByOldName(oldName, language));
        }
    }
}
