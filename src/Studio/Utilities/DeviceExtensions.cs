/*
 * Turns an identifier typed in the editor into a help keyword for a device by matching it,
 * ignoring case, against the names of the device's registers and bitfields. Results, including
 * misses, are cached in a static dictionary until ExpireHelpKeywordCache empties it.
 */
using Teltarex.Studio.Services.Device;

using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections;

namespace Teltarex.Studio.Utilities
{
    public static class DeviceExtensions
    {
        /// <summary>
        /// Shared across all devices and never bounded; the key is the lowercased device name, a
        /// ';' and the lowercased identifier, e.g. "dev" and "portb" give "dev;portb".
        /// </summary>
        static readonly Dictionary<string, string> KeywordCache = new Dictionary<string, string>();
        
        public static string GetHelpKeywordString(this IDevice device, string identifier)
        {
            string cacheKey = device.Name.ToLower() + ";" + identifier.ToLower();
            if (KeywordCache.ContainsKey(cacheKey))
            {
                return KeywordCache[cacheKey];
            }

            // Walks every register group of every peripheral. For each register it yields the
            // register keyword on a name match, then one keyword per matching bitfield.
            var keywordList = device.Peripherals.SelectMany(peripheral => peripheral.RegisterGroups).SelectMany(r => SearchRegisters(device, identifier, r)).ToList();

            // Ambiguous matches fall back to the bare identifier: a register "PORTB" and a
            // bitfield "PORTB" give two keywords, so "PORTB" itself is cached. A single match,
            // such as register PORTB on device "dev", gives "teltarex;device:dev;register:PORTB".
            // No match caches the empty string.
            if (keywordList.Count > 1)
            {
                KeywordCache[cacheKey] = identifier;
            }
            else if (keywordList.Any())
            {
                KeywordCache[cacheKey] = keywordList.First();
            }
            else
            {
                KeywordCache[cacheKey] = string.Empty;
            }

            return KeywordCache[cacheKey];
        }

        static IEnumerable<string> SearchRegisters(IDevice device, string identifier, IRegisterGroup registerGroup)
        {
            foreach (IRegister register in registerGroup.Registers)
            {
                if (string.Equals(identifier, register.Name, StringComparison.OrdinalIgnoreCase))
                {
                    yield return string.Format("teltarex;device:{0};register:{1}", device.Name, register.Name);
                }

                foreach (string keyword in SearchBitfields(device, identifier, register))
                    yield return keyword;
            }
        }

        static IEnumerable<string> SearchBitfields(IDevice device, string identifier, IRegister register)
        {
            return register.Bitfields.Where(bitfield => string.Equals(identifier, bitfield.Name, StringComparison.OrdinalIgnoreCase)).Select(bitfield => string.Format("teltarex;device:{0};register:{1};bitfield:{2}", device.Name, register.Name, bitfield.Name));
        }
        
        /// <summary>
        /// Clears cached keywords for all devices, not only the one it is called on.
        /// </summary>
        public static void ExpireHelpKeywordCache(this IDevice device)
        {
            KeywordCache.Clear();
        }
    }
}
