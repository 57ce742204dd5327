/*
 * Prepares the machine for the signer. Before install it stops running signer processes. At commit
 * it adds a hosts entry, registers the erpsign URL protocol and exempts Edge from loopback
 * isolation. It also creates the root and server certificates, trusts the root machine-wide and
 * makes Firefox import Windows roots. Uninstall removes the certificates, files, protocol and
 * exemption, while Rollback removes only the protocol and exemption.
 * Context.Parameters["targetdir"] must be set, since the certificate files, the Log folder and the
 * protocol's executable path are built from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;

namespace Daltetec.ElRecept.SignerConsole {
    [RunInstaller(true)]
    public partial class SignerInstaller : Installer {
        public SignerInstaller() {
            InitializeComponent();
        }

        /// <summary>
        /// Neither kill result is checked, so install goes on whether or not a process was running
        /// or could be stopped.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState) {
            ProcessManager.KillProcesses("Lornemex.Sellanor.Clients.Signer"); // Pokud ještě běží aplikace
            ProcessManager.KillProcesses("Daltetec.ElRecept.Signer.ServiceApp"); // Pokud jde o příliš starou verzi
            base.OnBeforeInstall(savedState);
        }

        public override void Commit(IDictionary savedState) {
            base.Commit(savedState);
            // Runs first and is not caught here, so a hosts failure ends Commit before the
            // protocol and certificates are set up.
            HostsManager.TryAddDnsRecordToHosts();
            var registryManager = new RegistryManager();
            registryManager.AddCustomProtocol("erpsign", "E-recept Signer", GetSignerPath());
            try {
                // Only starting the tool is guarded. The call does not wait, so the tool's exit
                // code is never checked.
                Process.Start("CheckNetIsolation", "LoopbackExempt -a -n=\"Microsoft.MicrosoftEdge_8wekyb3d8bbwe\"");
            } catch {
                // Sucks to fail, but we will not killed
            }

            var certificateGenerator = new CertificateGenerator();
            // Nejprve kořenový certifikát
            try {
                Context.LogMessage("Generating root certificate");
                // Each Commit generates a new root, writes a new root file and adds another root
                // to the store.
                var rootCertificate = certificateGenerator.GenerateRootCertificate(CertificateGenerator.CA_SUBJECT_NAME);

                var targetDir = Context.Parameters["targetdir"];
                // Kořenový certifikát uložíme
                var rootFilePath = Path.Combine(targetDir, "esignerroot.cer");
                Context.LogMessage("Saving root certificate to a file " + rootFilePath);
                // Only the public certificate goes into esignerroot.cer; the root's private key is
                // not written to disk.
                File.WriteAllBytes(rootFilePath, rootCertificate.Export(X509ContentType.Cert));

                // Needs the in-memory root, which still holds its private key. The literal equals
                // SSL_SUBJECT_NAME, the name in the hosts entry.
                var sslCertificate = certificateGenerator.GenerateSslCertificate("desktop-bridge.example", CertificateGenerator.CA_SUBJECT_NAME, rootCertificate);
                // Nainstalujeme kořenový certifikát do LocalMachine
                Context.LogMessage("Installing root certificate to LocalMachine Trust Store");
                // The root is exported to PFX with an empty password and reloaded before being
                // added to the LocalMachine Root store.
                certificateGenerator.InstallCertificate(new X509Certificate2(rootCertificate.Export(X509ContentType.Pfx, "")), StoreName.Root, StoreLocation.LocalMachine);
                // Uložíme SSL certifikát do souboru
                var sslFilePath = Path.Combine(targetDir, "esigner.pfx");
                Context.LogMessage("Saving SSL certificate to a file " + sslFilePath);
                // The server certificate and its private key go to esigner.pfx under an empty
                // password.
                File.WriteAllBytes(sslFilePath, sslCertificate.Export(X509ContentType.Pfx, ""));
            } catch (Exception ex) {
                throw new ApplicationException("Došlo k chybě během generování a instalace kořenového certifikátu do úložiště počítače. Aplikace eSigner nebude fungovat správně.", ex);
            }

            try {
                // Firefox certificate policy
                var firefoxPaths = certificateGenerator.FindFirefoxInstallPath(RegistryView.Registry64).Concat(certificateGenerator.FindFirefoxInstallPath(RegistryView.Registry32)).ToArray();
                // A policy write failure propagates out of Commit after the certificates are
                // already installed.
                foreach (var firefoxPath in firefoxPaths) {
                    try {
                        certificateGenerator.InstallFirefoxCertificatePolicy(Path.GetDirectoryName(firefoxPath));
                    } catch (Exception) {
                        throw;
                    }
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Undoes only the protocol and loopback exemption; a hosts entry or certificate made
        /// before the failure stays.
        /// </summary>
        public override void Rollback(IDictionary savedState) {
            base.Rollback(savedState);
            var registryManager = new RegistryManager();
            registryManager.RemoveCustomProtocol("erpsign");
            try {
                Process.Start("CheckNetIsolation", "LoopbackExempt -d -n=\"Microsoft.MicrosoftEdge_8wekyb3d8bbwe\"");
            } catch {
                // Sucks to fail, but we will not killed
            }
        }

        public override void Uninstall(IDictionary savedState) {
            base.Uninstall(savedState);
            var targetDir = Context.Parameters["targetdir"];
            try {
                // Deletes the Log folder recursively; an absent folder throws and is ignored.
                Directory.Delete(Path.Combine(targetDir, "Log"), true);
            } catch {
                // Sucks to fail, but we will not killed
            }
            try {
                var certificateGenerator = new CertificateGenerator();
                // These steps run in order in one try. A failure at any step skips the later ones
                // and is only logged, not rethrown.
                certificateGenerator.UninstallCertificate(StoreName.Root, StoreLocation.LocalMachine, CertificateGenerator.CA_SUBJECT_NAME);
                certificateGenerator.UninstallCertificate(StoreName.My, StoreLocation.LocalMachine, CertificateGenerator.SSL_SUBJECT_NAME);
                File.Delete(Path.Combine(targetDir, "esignerroot.cer"));
                File.Delete(Path.Combine(targetDir, "esigner.pfx"));
            } catch (Exception ex) {
                Context.LogMessage("Došlo k chybě během odinstalace kořenového certifikátu z úložiště počítače: " + ex.Message);
            }
            var registryManager = new RegistryManager();
            registryManager.RemoveCustomProtocol("erpsign");
            try {
                Process.Start("CheckNetIsolation", "LoopbackExempt -d -n=\"Microsoft.MicrosoftEdge_8wekyb3d8bbwe\"");
            } catch {
                // Sucks to fail, but we will not killed
            }
        }

        /// <summary>
        /// The executable name equals the process name OnBeforeInstall kills, so the erpsign
        /// protocol starts the same program a reinstall stops.
        /// </summary>
        private string GetSignerPath() {
            var targetDir = Context.Parameters["targetdir"];
            // e.g. "C:\App\" becomes "C:\App\Lornemex.Sellanor.Clients.Signer.exe".
            return Path.Combine(targetDir.TrimEnd('\\'), "Lornemex.Sellanor.Clients.Signer.exe");
        }
    }
}
