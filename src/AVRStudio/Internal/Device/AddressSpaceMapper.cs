/*
 * Normalizes memory-type names from device descriptions into two vocabularies. The first is
 * address-space types: names already in the accepted list pass through, and common aliases are
 * folded onto them. The second is memory-segment types, where aliases map to a smaller set of
 * segment names. Any name that neither method recognizes becomes "unknown".
 */
namespace Teltarex.AVRStudio.Internal.Device
{
    using System.Collections.Generic;

    public static class AddressSpaceMapper
    {
        /// <summary>
        /// These address-space names are returned unchanged by GetValidAddressSpaceType, and the
        /// match against this list is case-sensitive.
        /// </summary>
        private static List<string> s_validTypes = new List<string>() { "base", "data", "prog", "eeprom", "io", "fuses", "lockbits", "signatures", "prod_signatures", "user_signatures", "user_page", "unknown" };

        /// <summary>
        /// Gets the valid type for the given address space.
        /// </summary>
        /// <param name="memoryType">The type of a memory segment.</param>
        /// <returns>Either the actual or the corresponding valid address space type.</returns>
        public static string GetValidAddressSpaceType(string memoryType)
        {
            // The exact, case-sensitive match runs first, so "Flash" misses the list, is
            // lowercased to "flash" and returns "prog". A null type is not in the list and throws
            // at ToLower.
            if (s_validTypes.Contains(memoryType))
            {
                return memoryType;
            }

            switch (memoryType.ToLower())
            {
                case "program":
                case "flash":
                    return "prog";
                case "ram":
                case "sram":
                case "sramx":
                    return "data";
                case "sign": return "signatures";
                case "psig": return "prod_signatures";
                case "user": return "user_signatures";
                case "fuse": return "fuses";
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Gets the corresponding memory segment type.
        /// </summary>
        public static string GetValidMemorySegmentType(string memoryType)
        {
            string result;

            // The comparison is case-insensitive through ToLower and accepts both address-space
            // names and raw aliases. For example, "PROG" and "Flash" both give "flash", and "data"
            // gives "ram". A null type throws here.
            switch (memoryType.ToLower())
            {
                case "prog":
                case "flash":
                    result = "flash";
                    break;
                case "sram":
                case "sramx":
                case "ram":
                case "data":
                    result = "ram";
                    break;
                case "eeprom":
                    result = "eeprom";
                    break;
                case "fuses":
                    result = "fuses";
                    break;
                case "lockbits":
                    result = "lockbits";
                    break;
                case "signatures":
                    result = "signatures";
                    break;
                case "user_signatures":
                    result = "user_signatures";
                    break;
                case "user_page":
                    result = "user_page";
                    break;
                case "io":
                    result = "io";
                    break;
                case "regs":
                    result = "regs";
                    break;
                default:
                    // Anything else ends as "unknown", including names the address-space list
                    // accepts, such as "base".
                    result = "unknown";
                    break;
            }

            return result;
        }
    }
}
