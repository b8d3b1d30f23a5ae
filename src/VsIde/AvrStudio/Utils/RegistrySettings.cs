using System;
using Teltarex.Studio.Utilities.Shell;
using Microsoft.Win32;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    /// <summary>
    /// Every value lives under HKCU\&lt;DTE RegistryRoot&gt;\&lt;moduleName&gt;. On exceptions,
    /// getters fall back to the default and setters return false rather than throwing.
    /// </summary>
    public class RegistrySettings
    {
        /// <summary>
        /// Reads a registry settings value from a key in the HKCU/[Environment]/Teltarex Studio/[ModuleName]/[Key] tree.  If the key isn't found
        /// returns defaultValue.
        /// <example>
        /// Example:
        /// RegistrySettings.GetRegistrySetting("MyModule", "SomeKey", false);
        /// </example>
        /// </summary>
        /// <param name="moduleName">The name of the module</param>
        /// <param name="key">The setting to return</param>
        /// <param name="defaultValue">The default value if the setting wasn't set</param>
        /// <returns>The value of the registry key</returns>
        public static bool GetRegistrySetting(string moduleName, string key, bool defaultValue)
        {
            try
            {
                object value = GetRegistrySettings(moduleName, key, defaultValue);
                // Only a DWORD value counts. Any positive number is true, so 0 and negatives read
                // false, and a stored string falls back to the default.
                if (value != null && value is int)
                {
                    return (int) value > 0;
                }
            }
            catch (Exception)
            {
                // defaultValue returned
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads a registry settings value from a key in the HKCU/[Environment]/Teltarex Studio/[ModuleName]/[Key] tree.  If the key isn't found
        /// returns defaultValue.
        /// <example>
        /// Example:
        /// RegistrySettings.GetRegistrySetting("MyModule", "SomeKey", false);
        /// </example>
        /// </summary>
        /// <param name="moduleName">The name of the module</param>
        /// <param name="key">The setting to return</param>
        /// <param name="defaultValue">The default value if the setting wasn't set</param>
        /// <returns>The value of the registry key</returns>
        public static int GetRegistrySetting(string moduleName, string key, int defaultValue)
        {
            try
            {
                object value = GetRegistrySettings(moduleName, key, defaultValue);
                // Only DWORD values come back as int. A QWORD reads as long and falls back to the
                // default.
                if (value is int)
                {
                    return (int) value;
                }
            }
            catch (Exception)
            {
                // defaultValue returned
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads a registry settings value from a key in the HKCU/[Environment]/Teltarex Studio/[ModuleName]/[Key] tree.  If the key isn't found
        /// returns defaultValue.
        /// <example>
        /// Example:
        /// RegistrySettings.GetRegistrySetting("MyModule", "SomeKey", "hello");
        /// </example>
        /// </summary>
        /// <param name="moduleName">The name of the module</param>
        /// <param name="key">The setting to return</param>
        /// <param name="defaultValue">The default value if the setting wasn't set</param>
        /// <returns>The value of the registry key</returns>
        public static string GetRegistrySetting(string moduleName, string key, string defaultValue)
        {
            try
            {
                object value = GetRegistrySettings(moduleName, key, defaultValue);
                // REG_SZ and REG_EXPAND_SZ come back as string. A multi-string reads as string[]
                // and falls back to the default.
                if (value is string)
                {
                    return (string) value;
                }
            }
            catch (Exception)
            {
                // defaultValue returned
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns defaultValue when DTE, the root key, the module key or the value is missing.
        /// Keys are opened read-only.
        /// </summary>
        private static object GetRegistrySettings(string moduleName, string key, object defaultValue)
        {
            try
            {
                EnvDTE.DTE vsObject = ShellServices.DTE();
                if (vsObject == null)
                {
                    return defaultValue;
                }

                using (RegistryKey regRoot = Registry.CurrentUser.OpenSubKey(vsObject.RegistryRoot))
                {
                    if (regRoot == null)
                    {
                        return defaultValue;
                    }

                    using (RegistryKey regKey = regRoot.OpenSubKey(moduleName))
                    {
                        if (regKey == null)
                        {
                            return defaultValue;
                        }

                        object value = regKey.GetValue(key);

                        if (value != null)
                        {
                            return value;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore and return default value
            }

            return defaultValue;
        }





        /// <summary>
        /// Reads File1 to File{maxItems} in order, skipping missing or non-string values. With
        /// maxItems 3 and only File1 and File3 set, the list holds two entries. Add keeps the
        /// stored order and any duplicates.
        /// </summary>
        public static MruList GetRegistryMruList(string moduleName, string key, int maxItems)
        {
            var mruList = new MruList(maxItems);

            // Fetched outside the try, so an exception here reaches the caller.
            EnvDTE.DTE envDte = ShellServices.DTE();
            if (envDte == null)
            {
                return mruList;
            }

            try
            {
                using (RegistryKey regRoot = Registry.CurrentUser.OpenSubKey(envDte.RegistryRoot))
                {
                    if (regRoot == null)
                    {
                        return mruList;
                    }

                    using (RegistryKey regKey = regRoot.OpenSubKey(moduleName))
                    {
                        if (regKey == null)
                        {
                            return mruList;
                        }

                        using (RegistryKey mruKey = regKey.OpenSubKey(key))
                        {
                            if (mruKey == null)
                            {
                                return mruList;
                            }

                            // Stops at maxItems even if more FileN values exist.
                            for (int index = 1; index <= maxItems; ++index)
                            {
                                object value = mruKey.GetValue(string.Format("File{0}", index));
                                if (value is string)
                                {
                                    mruList.Add(value as string);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore and return empty return list
            }

            return mruList;
        }

        public static bool SetRegistrySetting(string moduleName, string key, bool value)
        {
            return SetRegistrySettings(moduleName, key, value);
        }

        public static bool SetRegistrySetting(string moduleName, string key, int value)
        {
            return SetRegistrySettings(moduleName, key, value);
        }

        public static bool SetRegistrySetting(string moduleName, string key, string value)
        {
            return SetRegistrySettings(moduleName, key, value);
        }

        /// <summary>
        /// Returns true whenever nothing throws, including when the root key is missing or the
        /// value type is not written. A missing DTE throws inside the try and gives false.
        /// </summary>
        private static bool SetRegistrySettings(string moduleName, string key, object value)
        {
            try
            {
                EnvDTE.DTE vsObject = ShellServices.DTE();

                // The root must already exist. Only the module key is created.
                using (RegistryKey regRoot = Registry.CurrentUser.OpenSubKey(vsObject.RegistryRoot, true))
                {
                    if (regRoot != null)
                    {
                        using (RegistryKey regKey = regRoot.CreateSubKey(moduleName))
                        {
                            if (regKey != null)
                            {
                                if (value is int || value is bool)
                                {
                                    // SetValue converts a bool with ToInt32, so true is stored as
                                    // 1, which the bool getter reads back as true.
                                    regKey.SetValue(key, value, RegistryValueKind.DWord);
                                }
                                else if (value is string)
                                {
                                    regKey.SetValue(key, value, RegistryValueKind.String);
                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                // unable to save setting
            }

            return false;
        }

        /// <summary>
        /// Writes items as File1, File2 and so on in list order, matching the names
        /// GetRegistryMruList reads.
        /// </summary>
        public static bool SetRegistryMruList(string moduleName, string key, MruList list)
        {
            try
            {
                EnvDTE.DTE vsObject = ShellServices.DTE();

                using (RegistryKey regRoot = Registry.CurrentUser.OpenSubKey(vsObject.RegistryRoot, true))
                {
                    if (regRoot != null)
                    {
                        using (RegistryKey regKey = regRoot.CreateSubKey(moduleName))
                        {
                            if (regKey != null)
                            {
                                using (RegistryKey mruKey = regKey.CreateSubKey(key))
                                {
                                    int index = 1;

                                    foreach (var item in list)
                                    {
                                        mruKey.SetValue(
                                            string.Format("File{0}", index++),
                                            item,
                                            RegistryValueKind.String
                                            );
                                    }
                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                // unable to save setting
            }

            return false;
        }
    }

    // This maintains a most-recently used list, with the most recently added item at the beginning
    public class MruList : System.Collections.ObjectModel.ObservableCollection<string>
    {
        /// <summary>
        /// Only AddToList honours this limit. Add and Insert inherited from the collection do not.
        /// </summary>
        private int Length;

        public MruList(int length)
        {
            Length = length;
        }

        /// <summary>
        /// Moves an existing entry to the front or inserts a new one, keeping at most Length items.
        /// Requires Length of at least 1. With Length 3, ["a","b","c"] plus "d" gives
        /// ["d","a","b"]; then adding "b" gives ["b","d","a"]. Comparison is exact and
        /// case-sensitive.
        /// </summary>
        public void AddToList(string element)
        {
            foreach (string item in this)
            {
                if (item == element)
                {
                    Remove(item);
                    // Leaves the loop at once, since continuing the enumeration after Remove would
                    // throw.
                    break;
                }
            }
            // Trims before inserting, so Insert leaves at most Length items.
            while (Count >= Length)
                RemoveAt(Count - 1);
            Insert(0, element);
        }
    }
}
