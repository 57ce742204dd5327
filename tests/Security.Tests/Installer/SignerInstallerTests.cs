/*
 * Integration tests for the signer installer on Mono. Each one runs install, rollback or uninstall
 * against a sandbox: a temporary target folder, a fake windir holding a hosts file, and a registry
 * redirected by the RegistryFolder fixture. The install test checks every side effect in turn: the
 * running signer is stopped, the hosts entry is written, the erpsign URL protocol is registered, a
 * root and a TLS certificate are issued, and the Firefox enterprise-roots policy is written.
 * Helper methods start dummy processes and read certificates, and they record what was created.
 * Dispose then kills those processes, removes the root certificates from the machine store, and
 * deletes the registry keys and folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Daltetec.ElRecept.SignerConsole;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Security;
using Xunit;

namespace Security.Tests.Installer {
    // Mono keeps HKCR and HKLM under MONO_REGISTRY_PATH (read once per process), so the class
    // points it at a temporary folder. Mono's LocalMachine stores cannot be moved: the tests remove
    // the certificates they add.
    public sealed class RegistryFolder : IDisposable {
        /// <summary>
        /// A new folder name per fixture, so registry data from other runs is never seen.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "installer-registry-" + Guid.NewGuid().ToString("N"));
        public RegistryFolder() => Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path);
        public void Dispose() {
            if (Directory.Exists(Path)) Directory.Delete(Path, true);
        }
    }

    public sealed class SignerInstallerTests : IClassFixture<RegistryFolder>, IDisposable {
        private const string Marker = "# E-recept - localhost";
        private const string FirefoxKey = @"SOFTWARE\Mozilla\Mozilla Firefox";
        /// <summary>
        /// Each test instance gets its own folder because xUnit builds a new class instance for
        /// every test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
        private readonly string target;
        private readonly string hosts;
        private readonly List<Process> processes = new List<Process>();
        private readonly List<string> roots = new List<string>();

        public SignerInstallerTests(RegistryFolder registry) {
            target = Directory.CreateDirectory(Path.Combine(dir, "target")).FullName;
            var windir = Path.Combine(dir, "windows");
            Directory.CreateDirectory(Path.Combine(windir, "System32", "drivers", "etc"));
            // HostsManager locates the hosts file through windir, so pointing windir here keeps
            // the real hosts file untouched.
            Environment.SetEnvironmentVariable("windir", windir);
            // The path as HostsManager builds it: a nested file with MONO_IOMAP=all, one literal name without.
            hosts = Path.Combine(windir, @"System32\drivers\etc\hosts");
            // Seeds hosts with one line. The install test then checks that the installer's marker
            // and entry are added after it.
            File.WriteAllText(hosts, "127.0.0.1\tlocalhost\n");
        }

        /// <summary>
        /// Passed to the installer as its target directory. The protocol command and the
        /// certificates are placed here.
        /// </summary>
        private string[] Options => new[] { "/targetdir=" + target };

        [Fact]
        public void Install_EndsSignerAndWritesHostsProtocolCertificatesAndFirefoxPolicy() {
            // Two processes whose names differ only by a suffix: install must end the exact name
            // and leave the Updater running.
            var signer = StartProcess("Lornemex.Sellanor.Clients.Signer");
            var unrelated = StartProcess("Lornemex.Sellanor.Clients.Signer.Updater");
            var firefox = Directory.CreateDirectory(Path.Combine(dir, "firefox")).FullName;
            // The installer finds Firefox through a version subkey's PathToExe, and writes
            // distribution/policies.json next to that path.
            using (var key = Registry.LocalMachine.CreateSubKey(FirefoxKey + @"\99.0 (x64 cs)\Main")) {
                key.SetValue("PathToExe", Path.Combine(firefox, "firefox.exe"));
            }

            InstallUtil.Program.Run(new SignerInstaller(), Options, false);

            Assert.True(signer.WaitForExit(5000));
            Assert.False(unrelated.HasExited);
            // The hosts file must end with the marker line followed by the loopback entry.
            Assert.EndsWith(Marker + Environment.NewLine + "127.0.0.1\tdesktop-bridge.example" + Environment.NewLine, File.ReadAllText(hosts));
            using (var protocol = Registry.ClassesRoot.OpenSubKey("erpsign")) {
                Assert.Equal("E-recept Signer", protocol.GetValue(null));
                Assert.Equal("", protocol.GetValue("URL Protocol"));
                Assert.Equal("\"" + Path.Combine(target, "Lornemex.Sellanor.Clients.Signer.exe") + "\" \"%1\"", protocol.OpenSubKey(@"shell\open\command").GetValue(null));
            }
            var root = ReadRoot();
            var tls = new X509Certificate2(File.ReadAllBytes(Path.Combine(target, "esigner.pfx")));
            // The root certificate must be in the LocalMachine Root store exactly once.
            Assert.Equal(1, FindInRoot(root.Thumbprint).Count);
            // The root is self-signed (subject equals issuer), and the TLS certificate is issued
            // by it.
            Assert.Equal(new[] { "CN=desktop-bridge-ca.example", "CN=desktop-bridge-ca.example", "CN=desktop-bridge.example", "CN=desktop-bridge-ca.example" }, new[] { root.Subject, root.Issuer, tls.Subject, tls.Issuer });
            Assert.True(tls.HasPrivateKey);
            // BouncyCastle's Verify throws if the TLS certificate's signature does not check out
            // against the root's public key.
            DotNetUtilities.FromX509Certificate(tls).Verify(DotNetUtilities.FromX509Certificate(root).GetPublicKey());
            Assert.True((bool)JObject.Parse(File.ReadAllText(Path.Combine(firefox, "distribution", "policies.json")))["policies"]["Certificates"]["ImportEnterpriseRoots"]);
        }

        [Fact]
        public void Rollback_RemovesProtocol() {
            // Registers the protocol directly, without an install, so only the rollback path
            // removes it.
            new RegistryManager().AddCustomProtocol("erpsign", "E-recept Signer", Path.Combine(target, "Lornemex.Sellanor.Clients.Signer.exe"));

            // Rollback reads the target directory from Context, so an InstallContext built from
            // the same options is attached.
            new SignerInstaller { Context = new InstallContext(null, Options) }.Rollback(new Hashtable());

            Assert.Null(Registry.ClassesRoot.OpenSubKey("erpsign"));
        }

        [Fact]
        public void Uninstall_RemovesLogCertificatesFilesAndProtocol() {
            InstallUtil.Program.Run(new SignerInstaller(), Options, false);
            var thumbprint = ReadRoot().Thumbprint;
            // An extra Log folder checks that uninstall removes folders created after install as
            // well as files.
            Directory.CreateDirectory(Path.Combine(target, "Log"));

            // The same run as install, with the last argument set to true to uninstall.
            InstallUtil.Program.Run(new SignerInstaller(), Options, true);

            Assert.Empty(Directory.GetFileSystemEntries(target));
            Assert.Equal(0, FindInRoot(thumbprint).Count);
            Assert.Null(Registry.ClassesRoot.OpenSubKey("erpsign"));
        }

        [Fact]
        public void Install_WithoutHostsFolder_FailsWithItsMessageBeforeProtocol() {
            // windir points to a folder that does not exist, so the hosts step fails.
            Environment.SetEnvironmentVariable("windir", Path.Combine(dir, "missing"));

            var ex = Assert.Throws<ApplicationException>(() => InstallUtil.Program.Run(new SignerInstaller(), Options, false));

            Assert.Equal("Nepodařilo se zaregistrovat DNS záznam", ex.Message);
            // No protocol key means the installer stopped at the hosts step, before protocol
            // registration.
            Assert.Null(Registry.ClassesRoot.OpenSubKey("erpsign"));
        }

        /// <summary>
        /// Each "|" separates a line. A legacy entry is removed together with a marker directly
        /// above it. Unrelated lines and other comments stay.
        /// </summary>
        [Theory]
        [InlineData("# E-recept - localhost|127.0.0.1 erecept.legacy-host.example|10.0.0.1 a", "10.0.0.1 a")]
        [InlineData("10.0.0.1 a|# E-recept - localhost|127.0.0.1 erecept.legacy-host.example", "10.0.0.1 a")]
        [InlineData("127.0.0.1 erecept.legacy-host.example|10.0.0.1 a", "10.0.0.1 a")]
        [InlineData("# mine|127.0.0.1 erecept.legacy-host.example", "# mine")]
        public void ClearOldRecords_DropsLegacyLinesWithTheirMarker(string before, string after) {
            File.WriteAllLines(hosts, before.Split('|'));

            new HostsManager().ClearOldRecords();

            Assert.Equal(after.Split('|'), File.ReadAllLines(hosts));
        }

        [Fact]
        public void FirefoxPolicy_MergesIntoExistingPolicies() {
            var distribution = Directory.CreateDirectory(Path.Combine(dir, "firefox", "distribution")).FullName;
            File.WriteAllText(Path.Combine(distribution, "policies.json"), "{\"policies\":{\"DisableAppUpdate\":true,\"Certificates\":{\"Install\":[\"a.der\"]}}}");

            // Takes the Firefox folder, the parent of distribution, and merges into the
            // policies.json already there.
            new CertificateGenerator().InstallFirefoxCertificatePolicy(Path.GetDirectoryName(distribution));

            var policies = JObject.Parse(File.ReadAllText(Path.Combine(distribution, "policies.json")))["policies"];
            Assert.True((bool)policies["DisableAppUpdate"]);
            Assert.Equal("a.der", (string)policies["Certificates"]["Install"][0]);
            Assert.True((bool)policies["Certificates"]["ImportEnterpriseRoots"]);
        }

        private Process StartProcess(string name) {
            var path = Path.Combine(dir, name);
            // A copy of /bin/sleep under the given name, so the process shows up under that name
            // when the installer looks for it.
            File.Copy("/bin/sleep", path);
            var process = Process.Start(new ProcessStartInfo(path, "60") { UseShellExecute = false });
            processes.Add(process);
            // Process.Start can return before the child has exec'd, while it still runs under the test host's name.
            SpinWait.SpinUntil(() => Process.GetProcessesByName(name).Any(p => p.Id == process.Id), 5000);
            return process;
        }

        private X509Certificate2 ReadRoot() {
            var root = new X509Certificate2(File.ReadAllBytes(Path.Combine(target, "esignerroot.cer")));
            // Records the thumbprint so Dispose removes the certificate from the shared machine
            // store.
            roots.Add(root.Thumbprint);
            return root;
        }

        /// <summary>
        /// Opens the store read-only and closes it in finally, even when Find throws.
        /// </summary>
        private static X509Certificate2Collection FindInRoot(string thumbprint) {
            var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try {
                return store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
            } finally {
                store.Close();
            }
        }

        public void Dispose() {
            // Kills only the dummy processes still running, for example the Updater the installer
            // leaves alone.
            foreach (var process in processes.Where(p => !p.HasExited)) process.Kill();
            var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            foreach (var thumbprint in roots) store.RemoveRange(store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false));
            store.Close();
            // Passing false keeps these deletes from throwing when a test never created the key.
            Registry.ClassesRoot.DeleteSubKeyTree("erpsign", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Mozilla", false);
            Directory.Delete(dir, true);
        }
    }
}
