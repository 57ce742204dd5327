// Stand-in for the .NET Framework's InstallUtil.exe. Mono's installutil.exe rejects /key=value
// options, gives the installers no InstallContext parameters and runs Install for /u; Mono's
// InstallContext keeps the "/" in keys and lower-cases values, and its Installer base class leaves
// the On* events to the host.
// Usage: mono InstallUtil.exe [/u] [/key=value ...] assembly ...
// Install: Install, then Commit, or Rollback when Install fails. /u: Uninstall.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;

namespace InstallUtil {
    public static class Program {
        static int Main(string[] args) {
            var uninstall = args.Any(a => a == "/u" || a == "/uninstall");
            var assemblies = args.Where(File.Exists).ToArray();
            var options = args.Except(assemblies).Where(a => a != "/u" && a != "/uninstall").ToArray();
            if (assemblies.Length == 0) {
                Console.Error.WriteLine("Usage: InstallUtil [/u] [/key=value ...] assembly ...");
                return 1;
            }
            try {
                foreach (var type in assemblies.SelectMany(a => Assembly.LoadFrom(Path.GetFullPath(a)).GetTypes())) {
                    if (typeof(Installer).IsAssignableFrom(type) && type.GetCustomAttributes(typeof(RunInstallerAttribute), false).Cast<RunInstallerAttribute>().Any(r => r.RunInstaller)) {
                        // Each installer runs on its own here, while the .NET Framework tool runs
                        // all of them in one transaction and rolls every one back when any fails.
                        Run((Installer)Activator.CreateInstance(type), options, uninstall);
                    }
                }
            } catch (Exception ex) {
                Console.Error.WriteLine(ex);
                return 1;
            }
            return 0;
        }

        public static void Run(Installer installer, string[] options, bool uninstall) {
            var parameters = options.Select(o => o.StartsWith("/") || o.StartsWith("-") ? o.Substring(1) : o).ToArray();
            installer.Context = new InstallContext(null, parameters);
            foreach (var parameter in parameters.Where(p => p.Contains("="))) {
                installer.Context.Parameters[parameter.Substring(0, parameter.IndexOf('='))] = parameter.Substring(parameter.IndexOf('=') + 1);
            }
            var state = new Hashtable();
            if (uninstall) {
                Raise(installer, "OnBeforeUninstall", state);
                // Uninstall gets null here, while the .NET Framework tool passes the state it
                // saved at install time in an .InstallState file.
                installer.Uninstall(null);
                Raise(installer, "OnAfterUninstall", state);
                return;
            }
            try {
                Raise(installer, "OnBeforeInstall", state);
                installer.Install(state);
                Raise(installer, "OnAfterInstall", state);
            } catch {
                Raise(installer, "OnBeforeRollback", state);
                installer.Rollback(state);
                Raise(installer, "OnAfterRollback", state);
                throw;
            }
            Raise(installer, "OnCommitting", state);
            installer.Commit(state);
            Raise(installer, "OnCommitted", state);
        }

        static void Raise(Installer installer, string method, IDictionary state) {
            try {
                typeof(Installer).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
            } catch (TargetInvocationException ex) {
                throw ex.InnerException;
            }
        }
    }
}
