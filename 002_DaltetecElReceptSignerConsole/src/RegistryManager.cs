/*
 * Registers and removes a custom URL protocol under HKEY_CLASSES_ROOT that opens links of that
 * scheme with a given executable. AddCustomProtocol deletes any existing key first, so no old
 * subkeys survive.
 */
using Microsoft.Win32;
using System;

namespace Daltetec.ElRecept.SignerConsole {
    public class RegistryManager {
        public void AddCustomProtocol(string name, string friendlyName, string path) {
            try {
                RemoveCustomProtocol(name);
                using (var registryKey = Registry.ClassesRoot.CreateSubKey(name)) {
                    registryKey.SetValue(null, friendlyName);
                    // An empty URL Protocol value marks the key as a URL scheme handler.
                    registryKey.SetValue("URL Protocol", "");
                    using (var iconKey = registryKey.CreateSubKey("DefaultIcon")) iconKey.SetValue(null, GetDefaultIconValue(path));
                    using (var shellKey = registryKey.CreateSubKey("shell"))
                    using (var openKey = shellKey.CreateSubKey("open"))
                    using (var commandKey = openKey.CreateSubKey("command")) commandKey.SetValue(null, GetCommandValue(path));
                }
            } catch (Exception ex) {
                throw new ApplicationException(string.Format(Resources.EXC_CANNOT_REGISTER_PROTOCOL, name), ex);
            }
        }

        /// <summary>
        /// Errors are swallowed, so AddCustomProtocol goes on even if the old key stays.
        /// </summary>
        public void RemoveCustomProtocol(string name) {
            try {
                var registryKey = Registry.ClassesRoot;
                using (var existingKey = registryKey.OpenSubKey(name)) {
                    if (existingKey != null) {
                        registryKey.DeleteSubKeyTree(name);
                    }
                }
            } catch {
                // Sucks to fail, but we will not killed
            }
        }

        private string GetDefaultIconValue(string path) {
            // Icon index 1 of the file, given by its full path.
            return $@"{path},1";
        }

        private string GetCommandValue(string path) {
            // Example: C:\App\X.exe gives "C:\App\X.exe" "%1". Quoting both keeps paths and URLs
            // with spaces as single arguments.
            return string.Format("\"{0}\" \"%1\"", path);
        }
    }
}
