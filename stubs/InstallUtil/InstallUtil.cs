// Stand-in for the .NET Framework's InstallUtil.exe. Mono's installutil.exe rejects /key=value
// options, gives the installers no InstallContext parameters and runs Install for /u.
// Usage: mono InstallUtil.exe [/u] [/key=value ...] assembly ...
// Install: Install, then Commit, or Rollback when Install fails. /u: Uninstall.
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;

namespace InstallUtil {
    static class Program {
        static int Main(string[] args) {
            var uninstall = args.Any(a => a == "/u" || a == "/uninstall");
            var assemblies = args.Where(File.Exists).ToArray();
            var options = args.Except(assemblies).Where(a => a != "/u" && a != "/uninstall").ToArray();
            if (assemblies.Length == 0) {
                Console.Error.WriteLine("Usage: InstallUtil [/u] [/key=value ...] assembly ...");
                return 1;
            }
            try {
                foreach (var path in assemblies) {
                    var installer = new AssemblyInstaller(Path.GetFullPath(path), options) { UseNewContext = false };
                    var state = new Hashtable();
                    if (uninstall) {
                        installer.Uninstall(state);
                        continue;
                    }
                    try {
                        installer.Install(state);
                    } catch {
                        installer.Rollback(state);
                        throw;
                    }
                    installer.Commit(state);
                }
            } catch (Exception ex) {
                Console.Error.WriteLine(ex);
                return 1;
            }
            return 0;
        }
    }
}
