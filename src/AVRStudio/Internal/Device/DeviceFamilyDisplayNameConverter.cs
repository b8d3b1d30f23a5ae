/*
 * Maps device family names to the labels shown to users and back again. The ten family/label pairs
 * are held in one array, and the static constructor copies each pair into two case-insensitive
 * dictionaries, one for each direction, so both lookups always stay in step. Each conversion
 * method looks up its input and returns it unchanged, after writing a trace line, when it has no
 * entry. This means callers never get an error for an unknown non-null name, and can pass family
 * names that have no entry straight through to the display.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Teltarex.AVRStudio.Internal.Device
{
    /// <summary>
    /// Class that provides an API to convert the device family names and display names
    /// </summary>
    public static class DeviceFamilyDisplayNameConverter
    {
        public const string DisplayNameSAM3 = "SAM3, 32-bit";
        public const string DisplayNameSAM4 = "SAM4, 32-bit";
        public const string DisplayNameSAMD = "SAM D, 32-bit";
        public const string DisplayNameSAMG = "SAM G, 32-bit";
        public const string DisplayNameSAMR = "SAM R, 32-bit";
        public const string DisplayNameUC3 = "AVR UC3, 32-bit";
        public const string DisplayNameMega = "megaAVR, 8-bit";
        public const string DisplayNameTiny = "tinyAVR, 8-bit";
        public const string DisplayNameXmega = "AVR XMEGA, 8-bit";

        /// <summary>
        /// The family key "All" and the display label "All" are the same text, so this pair
        /// converts to itself in both directions.
        /// </summary>
        private const string DeviceFamilyNameAll = "All";
        public const string DisplayNameAll = "All";

        // private member variables
        static readonly Tuple<string, string>[] TuplesDeviceFamilyAndDisplayName = new[]
        {
            new Tuple<string, string>("SAM3S", DisplayNameSAM3),
            new Tuple<string, string>("SAM4L", DisplayNameSAM4),
            new Tuple<string, string>("SAMD", DisplayNameSAMD),
            new Tuple<string, string>("SAMG", DisplayNameSAMG),
            new Tuple<string, string>("SAMR", DisplayNameSAMR),
            new Tuple<string, string>("UC3A", DisplayNameUC3),
            new Tuple<string, string>("XMEGA", DisplayNameXmega),
            new Tuple<string, string>("ATmega", DisplayNameMega),
            new Tuple<string, string>("ATtiny", DisplayNameTiny),
            new Tuple<string, string>(DeviceFamilyNameAll, DisplayNameAll)
        };

        /// <summary>
        /// Keys are matched without regard to case or culture, so "xmega", "XMEGA" and "Xmega" all
        /// give "AVR XMEGA, 8-bit".
        /// </summary>
        private static readonly IDictionary<string, string> DeviceFamilyNameToDisplayNameDictionary =
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// This is the reverse table, so "avr xmega, 8-bit" gives back "XMEGA".
        /// </summary>
        private static readonly IDictionary<string, string> DisplayNameToDeviceFamilyNameDictionary =
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        // static constructor
        static DeviceFamilyDisplayNameConverter()
        {
            // Field initializers run before this body does, so the array and both dictionaries
            // already exist here. Filling the tables with the indexer means a repeated key would
            // overwrite the earlier pair rather than throw. The ten keys and the ten labels are
            // each distinct at present.
            foreach (var tuple in TuplesDeviceFamilyAndDisplayName)
            {
                DeviceFamilyNameToDisplayNameDictionary[tuple.Item1] = tuple.Item2;
                DisplayNameToDeviceFamilyNameDictionary[tuple.Item2] = tuple.Item1;
            }
        }

        /// <summary>
        /// Convert the device family names to the display names
        /// </summary>
        /// <param name="deviceFamilyName"></param>
        /// <returns></returns>
        public static string DeviceFamilyNameToDisplayName(string deviceFamilyName)
        {
            if (!DeviceFamilyNameToDisplayNameDictionary.ContainsKey(deviceFamilyName))
            {
                // The second argument is the trace category, not part of the message.
                Trace.WriteLine("Could not find the display name for device family " + deviceFamilyName, deviceFamilyName ?? string.Empty);
                return deviceFamilyName;
            }

            return DeviceFamilyNameToDisplayNameDictionary[deviceFamilyName];
        }

        /// <summary>
        /// Convert list of device family names to display names
        /// </summary>
        /// <param name="deviceFamilyNames"></param>
        /// <returns></returns>
        public static IList<string> DeviceFamilyNamesToDisplayNames(IEnumerable<string> deviceFamilyNames)
        {
            IList<string> deviceFamilyDisplayNames = new List<string>();

            // The output has one entry for each input, in the same order. An unknown name is kept
            // as it was, so the output list's index i always matches input i.
            foreach (var deviceFamilyName in deviceFamilyNames)
            {
                if (!DeviceFamilyNameToDisplayNameDictionary.ContainsKey(deviceFamilyName))
                {
                    Trace.WriteLine("Could not find the display name for device family " + deviceFamilyName, deviceFamilyName ?? string.Empty);
                    deviceFamilyDisplayNames.Add(deviceFamilyName);
                    continue;
                }

                deviceFamilyDisplayNames.Add(DeviceFamilyNameToDisplayNameDictionary[deviceFamilyName]);
            }

            return deviceFamilyDisplayNames;
        }

        /// <summary>
        /// Convert the display name to device family name
        /// </summary>
        /// <param name="displayName"></param>
        /// <returns></returns>
        public static string DisplayNameToDeviceFamilyName(string displayName)
        {
            // This lookup is the reverse of the one in DeviceFamilyNameToDisplayName. An unknown
            // label is returned unchanged, so a value that is already a family name passes through
            // as it is.
            if (!DisplayNameToDeviceFamilyNameDictionary.ContainsKey(displayName))
            {
                Trace.WriteLine("Could not find the display name for display name" + displayName, displayName ?? string.Empty);
                return displayName;
            }

            return DisplayNameToDeviceFamilyNameDictionary[displayName];
        }
    }
}
