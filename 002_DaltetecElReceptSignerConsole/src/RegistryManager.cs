using Microsoft.Win32;
using System;
using System.IO;

namespace Daltetec.ElRecept.SignerConsole {
    public class RegistryManager {
        public void AddCustomProtocol(string name, string friendlyName, string path) {
            try {
                // Deleting first keeps subkeys from an earlier registration from surviving.
                RemoveCustomProtocol(name);
                var registryKey = Registry.ClassesRoot.CreateSubKey(name);
                registryKey.SetValue(null, friendlyName);
                // An empty "URL Protocol" value marks the key as a URL scheme handler.
                registryKey.SetValue("URL Protocol", "");
                registryKey.CreateSubKey("DefaultIcon").SetValue(null, GetDefaultIconValue(path));
                registryKey.CreateSubKey("shell").CreateSubKey("open").CreateSubKey("command").SetValue(null, GetCommandValue(path));
            } catch (Exception ex) {
                throw new ApplicationException(string.Format(Resources.EXC_CANNOT_REGISTER_PROTOCOL, name), ex);
            }
        }

        public void RemoveCustomProtocol(string name) {
            try {
                var registryKey = Registry.ClassesRoot;
                if (registryKey.OpenSubKey(name) != null) {
                    registryKey.DeleteSubKeyTree(name);
                }
            } catch {
                // Sucks to fail, but we will not killed
            }
        }

        private string GetDefaultIconValue(string path) {
            var fileName = Path.GetFileName(path);
            // Icon index 1 of the file, e.g. "Lornemex.Sellanor.Clients.Signer.exe,1".
            return $@"{fileName},1";
        }

        private string GetCommandValue(string path) {
            // Both parts are quoted, so paths with spaces work and the whole URL arrives as one
            // argument.
            return string.Format("\"{0}\" \"%1\"", path);
        }
    }
}
