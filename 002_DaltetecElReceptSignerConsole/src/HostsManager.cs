using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Daltetec.ElRecept.SignerConsole {
    public class HostsManager {

        /// <summary>
        /// Any failure, such as a socket error other than HostNotFound or a denied write, is
        /// wrapped in one ApplicationException that propagates to the caller.
        /// </summary>
        public static void TryAddDnsRecordToHosts() {
            try {
                var dnsRecord = CertificateGenerator.SSL_SUBJECT_NAME;
                var ipAddress = "127.0.0.1";
                var hostsManager = new HostsManager();
                hostsManager.ClearOldRecords();
                if (!hostsManager.HasDnsRecordAddress(dnsRecord, ipAddress)) {
                    hostsManager.WriteToHostsFile(dnsRecord, ipAddress);
                }
            } catch (Exception ex) {
                throw new ApplicationException(Resources.EXC_CANNOT_REGISTER_DNS, ex);
            }
        }

        /// <summary>
        /// Vyčistíme staré záznamy pro některá DNS z předchozí implementace.
        /// </summary>
        public void ClearOldRecords() {
            try {
                var hostsFilePath = Path.Combine(Environment.GetEnvironmentVariable("windir"), @"System32\drivers\etc\hosts");
                var lines = File.ReadAllLines(hostsFilePath);
                var result = new List<string>();
                // Example: a marker comment followed by a legacy-host line drops both. The marker
                // was already copied to result on the previous pass, so RemoveAt takes it back
                // out. A marker above any other line, such as the new entry, stays.
                for (int i = 0; i < lines.Length; i++) {
                    var oldLine = lines[i];
                    if (oldLine.Contains("erecept.legacy-host.example")) { // Také vyčistíme komentář
                        if (i > 0) { // Jestli je před ním komentář, který jsme si my do hosts přidali v předchozí instalaci
                            var prevoiusLine = lines[i - 1];
                            if (prevoiusLine == "# E-recept - localhost") {
                                result.RemoveAt(result.Count - 1);
                            }
                        }
                    } else {
                        result.Add(oldLine);
                    }
                }
                // Lines are only ever dropped, so a smaller count means something changed;
                // otherwise the file is not rewritten.
                if (result.Count < lines.Length) {
                    File.WriteAllLines(hostsFilePath, result);
                }
            } catch {
                // Nechceme shazovat instalaci
            }
        }

        public bool HasDnsRecordAddress(string dnsRecord, string ipAddress) {
            try {
                var hostEntry = Dns.GetHostEntry(dnsRecord);
                return hostEntry.AddressList.Any(a => a.ToString() == ipAddress);
            } catch (SocketException ex) {
                // An unknown name means no entry yet; other socket errors propagate.
                if (ex.SocketErrorCode == SocketError.HostNotFound) {
                    return false;
                }
                throw;
            }
        }

        public void WriteToHostsFile(string dnsRecord, string ipAddress) {
            var hostsFilePath = Path.Combine(Environment.GetEnvironmentVariable("windir"), @"System32\drivers\etc\hosts");
            var builder = new StringBuilder();
            // The leading blank line keeps the entry off the end of a last line that lacks a
            // newline.
            builder.AppendLine();
            builder.AppendLine("# E-recept - localhost");
            builder.AppendFormat("{0}\t{1}", ipAddress, dnsRecord);
            builder.AppendLine();
            var text = builder.ToString();
            File.AppendAllText(hostsFilePath, text);
        }
    }
}
