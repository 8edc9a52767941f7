/*
 * Reads settings policy first: Read looks a value up under the policy key and, only when it is
 * absent there, under the user key, and reports through islocked whether policy supplied it. The
 * overloads with fewer parameters pass a null section, meaning the root key, and discard islocked.
 * Writes and deletes go only to the user key, so a value set by policy keeps winning over anything
 * stored there.
 */
using Microsoft.Win32;

namespace Zentadex
{
    /// <summary>
    /// The settings store. A one-part name is a value under HKCU\Software\Zentadex\Busylight, a
    /// two-part name (section, name) a value of that subkey. A value set by policy under
    /// HKLM\SOFTWARE\Policies\Zentadex\Busylight (same layout) wins and counts as locked.
    /// </summary>
    internal static class Registry
    {
        private const string UserKey = @"HKEY_CURRENT_USER\Software\Zentadex\Busylight";
        private const string PolicyKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Policies\Zentadex\Busylight";

        /// <summary>
        /// Any nonzero number, or a string that parses to one, turns these flags on; a missing
        /// value gives false.
        /// </summary>
        internal static bool UseIconInfo { get { return GetDwordValue("UseTeamsIconInfo", 0) != 0; } }
        internal static bool IgnoreTeamsConfigIssue { get { return GetDwordValue("IgnoreTeamsConfigIssue", 0) != 0; } }

        internal static string WindowsVersion()
        {
            return System.Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// A null section means the root key itself; section "A" under UserKey gives
        /// ...\Busylight\A.
        /// </summary>
        private static string Path(string root, string section)
        {
            return section == null ? root : root + @"\" + section;
        }

        private static object Read(string section, string name, out bool islocked)
        {
            object value = Microsoft.Win32.Registry.GetValue(Path(PolicyKey, section), name, null);
            // Registry.GetValue gives null both for a missing key and for a missing value here, so
            // locked means found under policy; a user value never sets it.
            islocked = value != null;
            return value ?? Microsoft.Win32.Registry.GetValue(Path(UserKey, section), name, null);
        }

        internal static int GetDwordValue(string name, int defaultvalue)
        {
            return GetDwordValue(null, name, defaultvalue, out bool islocked);
        }

        internal static int GetDwordValue(string name, int defaultvalue, out bool islocked)
        {
            return GetDwordValue(null, name, defaultvalue, out islocked);
        }

        internal static int GetDwordValue(string section, string name, int defaultvalue)
        {
            return GetDwordValue(section, name, defaultvalue, out bool islocked);
        }

        internal static int GetDwordValue(string section, string name, int defaultvalue, out bool islocked)
        {
            object value = Read(section, name, out islocked);
            // A DWORD comes back as int and is used as is; a string such as "5" parses to 5; a
            // missing value, text such as "abc", or any other kind such as a QWORD gives
            // defaultvalue.
            return value is int ? (int)value : int.TryParse(value as string, out int parsed) ? parsed : defaultvalue;
        }

        internal static string GetStringValue(string name, string defaultvalue = null)
        {
            return GetStringValue(null, name, defaultvalue, out bool islocked);
        }

        internal static string GetStringValue(string name, string defaultvalue, out bool islocked)
        {
            return GetStringValue(null, name, defaultvalue, out islocked);
        }

        internal static string GetStringValue(string section, string name, string defaultvalue, out bool islocked)
        {
            // Any stored kind becomes text through ToString, so a DWORD 1 reads as "1"; only a
            // value missing from both keys gives defaultvalue.
            return Read(section, name, out islocked)?.ToString() ?? defaultvalue;
        }

        internal static bool ValueExists(string name)
        {
            // True when either key holds the value, policy included.
            return Read(null, name, out bool islocked) != null;
        }

        internal static void SetDwordValue(string name, int value)
        {
            SetDwordValue(null, name, value);
        }

        internal static void SetDwordValue(string section, string name, int value)
        {
            // Registry.SetValue creates the key and any missing subkeys before writing.
            Microsoft.Win32.Registry.SetValue(Path(UserKey, section), name, value, RegistryValueKind.DWord);
        }

        internal static void SetStringValue(string name, string value)
        {
            // There is no section here: the string always goes to the root user key.
            Microsoft.Win32.Registry.SetValue(UserKey, name, value, RegistryValueKind.String);
        }

        internal static void DeleteValue(string section, string name)
        {
            // The path is relative to CurrentUser and matches UserKey. OpenSubKey gives null for a
            // missing subkey, so nothing happens, and false keeps DeleteValue from throwing on a
            // missing value; policy values are never removed.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Path(@"Software\Zentadex\Busylight", section), true))
            {
                key?.DeleteValue(name, false);
            }
        }
    }
}
