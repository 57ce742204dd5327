/*
 * Kills all processes with a given name and starts programs by file name.
 */
using System.Diagnostics;

namespace Daltetec.ElRecept.SignerConsole {
    public class ProcessManager {
        public static bool KillProcesses(string name) {
            var hasStoppedAny = false;
            foreach (var process in Process.GetProcessesByName(name)) {
                try {
                    process.Kill();
                    hasStoppedAny = true;
                } catch {
                    // Sucks to fail, but we will not killed
                }
            }
            // True if at least one Kill succeeded. Kill does not wait for the process to exit.
            return hasStoppedAny;
        }
        public static void StartProcess(string fileName) {
            Process.Start(fileName);
        }
    }
}
