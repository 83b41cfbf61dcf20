using System;
using Microsoft.Win32;

namespace UtilityClassLibrary
{
    /// <summary>
    /// Reads values under HKEY_CURRENT_USER, below a home path that is joined to each sub-path as
    /// plain text; a null home path is no prefix.
    /// </summary>
    public class RegistryMgr
    {
        private readonly string homePath;

        public RegistryMgr(string homePath)
        {
            this.homePath = homePath;
        }

        /// <summary>
        /// Opens the key read-only, or returns null where it does not exist. A trailing backslash is
        /// dropped, as Windows does; Mono would open another key.
        /// </summary>
        public RegistryKey GetRegKey(string subPath)
        {
            return Registry.CurrentUser.OpenSubKey((homePath + subPath).TrimEnd('\\'));
        }

        public bool RegKeyExists(string subPath)
        {
            return GetRegKey(subPath) != null;
        }

        public string GetString(RegistryKey key, string name, string defaultValue)
        {
            return key == null ? defaultValue : Convert.ToString(key.GetValue(name, defaultValue));
        }

        /// <summary>
        /// A stored value that is not a number throws FormatException.
        /// </summary>
        public int GetInt(RegistryKey key, string name, int defaultValue)
        {
            return key == null ? defaultValue : Convert.ToInt32(key.GetValue(name, defaultValue));
        }
    }
}
