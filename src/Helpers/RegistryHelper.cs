using System.Collections.Generic;
using Microsoft.Win32;

namespace FSXIODesktop.Helpers
{
    internal class RegistryHelper
    {
        public class UserRegistryInfo
        {
            public string Username { get; set; }
            public string RegistryBasePath { get; set; }

            public override string ToString()
            {
                return Username;
            }
        }

        /// <summary>
        /// Only hives with a Volatile Environment key are listed, which means users with an active
        /// sign-in. RegistryBasePath holds the HKEY_USERS subkey name, not the user name.
        /// </summary>
        public static List<UserRegistryInfo> ListUsers()
        {
            var users = new List<UserRegistryInfo>();

            // List all subkeys under HKEY_USERS
            foreach (string subKeyName in Registry.Users.GetSubKeyNames())
            {
                // Attempt to open the Volatile Environment key for the user
                using (RegistryKey volatileKey = Registry.Users.OpenSubKey($"{subKeyName}\\Volatile Environment"))
                {
                    if (volatileKey != null)
                    {
                        // Get the username from the Volatile Environment key
                        string username = volatileKey.GetValue("USERNAME") as string;
                        // Entries with a missing or blank USERNAME are skipped.
                        if (!string.IsNullOrWhiteSpace(username))
                        {
                            // Add the user information to the list
                            users.Add(new UserRegistryInfo
                            {
                                Username = username,
                                RegistryBasePath = subKeyName
                            });
                        }
                    }
                }
            }

            return users;
        }

        public static void SetUserShell(UserRegistryInfo regInfo, string pathToExec)
        {
            // The path is checked first so Shell is never set to a file that does not exist.
            if (System.IO.File.Exists(pathToExec))
            {
                // Opened writable, so it needs write access to that user's hive; the key is null
                // when it is absent.
                using (RegistryKey regKey = Registry.Users.OpenSubKey(regInfo.RegistryBasePath + "\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", true))
                {
                    if (regKey != null)
                    {
                        // Shell under the user's Winlogon key sets the program Windows starts as
                        // that user's shell.
                        regKey.SetValue("Shell", pathToExec);
                        return;
                    }
                    else
                        throw new System.Exception("Cannot find the required registry key to complete the setup.");
                }
            }
            throw new System.Exception("Executable file not found (" + pathToExec + ")");
        }
    }
}
