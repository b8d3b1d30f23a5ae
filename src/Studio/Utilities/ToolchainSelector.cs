/*
 * Picks toolchain identifiers from a platform and a language, and rewrites toolchain names stored
 * in templates into the language-specific form. Languages compare case-insensitively as "C", "CPP"
 * and "ASSEMBLY". A device name is first resolved to its platform through DeviceUtils, which
 * throws for empty or unknown names.
 */
using System;
using Teltarex.Studio.Extensibility.Toolchain;

namespace Teltarex.Studio.Utilities
{
    public static class ToolchainSelector
    {
        /// <summary>
        /// Any exception from the architecture lookup propagates; otherwise the result is the same
        /// as for the platform overload.
        /// </summary>
        public static string GetToolchain(string deviceName, string language)
        {
            return GetToolchain(DeviceUtils.GetArchitecture(deviceName), language);
        }

        public static string GetToolchain(Platforms platform, string language)
        {
            // A null language throws here. For C and CPP, a platform other than AVR8, AVR32 or ARM
            // throws InvalidOperationException.
            if (language.Equals("C", StringComparison.InvariantCultureIgnoreCase))
            {
                if (platform == Platforms.AVR8)
                {
                    return "com.Teltarex.AVRGCC8.C";
                }
                if (platform == Platforms.AVR32)
                {
                    return "com.Teltarex.AVRGCC32.C";
                }
                if (platform == Platforms.ARM)
                {
                    return "com.Teltarex.ARMGCC.C";
                }
                throw new InvalidOperationException(string.Format("There is no toolchain for the platform {0}, for language C", platform));
            }
            if (language.Equals("CPP", StringComparison.InvariantCultureIgnoreCase))
            {
                if (platform == Platforms.AVR8)
                {
                    return "com.Teltarex.AVRGCC8.CPP";
                }
                if (platform == Platforms.AVR32)
                {
                    return "com.Teltarex.AVRGCC32.CPP";
                }
                if (platform == Platforms.ARM)
                {
                    return "com.Teltarex.ARMGCC.CPP";
                }
                throw new InvalidOperationException(string.Format("There is no toolchain for the platform {0}, for language C++", platform));
            }

            // Assembly returns the AVR assembler whatever platform is passed in, and any other
            // language throws.
            if (language.Equals("ASSEMBLY", StringComparison.InvariantCultureIgnoreCase))
            {
                //so far we only have AVR Support for Assembler
                return "com.Teltarex.AVRAssembler";
            }

            throw new InvalidOperationException(string.Format("The language {0} is not supported by teltarex studio. Please verify the project template.", language));
        }

        public static string GetToolchainNameByOldName(string toolchainName, string language, string deviceName = "")
        {
            // With an empty device name no lookup happens, so the platform keeps its
            // default(Platforms) value, and the generic names below are compared against that
            // value.
            Platforms platform = default(Platforms);
            if (deviceName != "")
            {
                platform = DeviceUtils.GetArchitecture(deviceName);
            }
            // Because && binds tighter than ||, an explicit family name such as
            // "com.Teltarex.AVRGCC8" maps regardless of platform, and only the generic names
            // depend on it. toolchainName must not be null here, since the Equals calls run on it
            // when the first comparison fails.
            if (language.Equals("C", StringComparison.InvariantCultureIgnoreCase))
            {
                // Explicit family names map directly; the generic names rely on the platform. For
                // example, "com.Teltarex.AVRGCC" with an AVR32 device gives
                // "com.Teltarex.AVRGCC32.C".
                if (toolchainName == "com.Teltarex.AVRGCC8" || (toolchainName.Equals("com.Teltarex.AVRGCC.C") || toolchainName.Equals("com.Teltarex.AVRGCC")) && platform == Platforms.AVR8)
                {
                    return "com.Teltarex.AVRGCC8.C";
                }
                if (toolchainName == "com.Teltarex.AVRGCC32" || (toolchainName.Equals("com.Teltarex.AVRGCC.C") || toolchainName.Equals("com.Teltarex.AVRGCC")) && platform == Platforms.AVR32)
                {
                    return "com.Teltarex.AVRGCC32.C";
                }
                if (toolchainName == "com.Teltarex.ARMGCC" || (toolchainName.Equals("com.Teltarex.AVRGCC.C") || toolchainName.Equals("com.Teltarex.AVRGCC")) && platform == Platforms.ARM)
                {
                    return "com.Teltarex.ARMGCC.C";
                }
                // Names already in the C form pass through. A generic name whose platform matched
                // none of the tests above falls to the final return and comes back unchanged.
                if (toolchainName == "com.Teltarex.AVRGCC8.C" || toolchainName == "com.Teltarex.AVRGCC32.C" || toolchainName == "com.Teltarex.ARMGCC.C")
                {
                    return toolchainName;
                }
            }
            else if (language.Equals("CPP", StringComparison.InvariantCultureIgnoreCase))
            {
                // Unlike C, the generic "com.Teltarex.AVRGCC.C" is not upgraded for C++.
                if (toolchainName == "com.Teltarex.AVRGCC8" || (toolchainName.Equals("com.Teltarex.AVRGCC") && platform == Platforms.AVR8))
                {
                    return "com.Teltarex.AVRGCC8.CPP";
                }
                if (toolchainName == "com.Teltarex.AVRGCC32" || (toolchainName.Equals("com.Teltarex.AVRGCC") && platform == Platforms.AVR32))
                {
                    return "com.Teltarex.AVRGCC32.CPP";
                }
                if (toolchainName == "com.Teltarex.ARMGCC" || (toolchainName.Equals("com.Teltarex.AVRGCC") && platform == Platforms.ARM))
                {
                    return "com.Teltarex.ARMGCC.CPP";
                }
                // As for C, current C++ names pass through, and unmatched names, including
                // "com.Teltarex.AVRGCC.C", return unchanged at the end.
                if (toolchainName == "com.Teltarex.AVRGCC8.CPP" || toolchainName == "com.Teltarex.AVRGCC32.CPP" || toolchainName == "com.Teltarex.ARMGCC.CPP")
                {
                    return toolchainName;
                }
            }
            else
            {
                // Languages other than C and CPP, such as assembly, keep the stored name as is.
                return toolchainName;
            }

            return toolchainName;
        }
    }
}
