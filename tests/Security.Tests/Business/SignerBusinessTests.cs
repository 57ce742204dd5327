/*
 * Checks the signer's business layer: options saved to signer.dat and read back, language captions
 * and list items, the move of the log file by ConfigureLogging, and the language of fresh options.
 * WithLocalOptions runs an action with the Environment setting switched to LOCAL and no signer.dat
 * present. It then restores the setting and deletes the file, so tests that touch options do not
 * see each other's data.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Business.Signer.Model.Formatters;
using Daltetec.ElRecept.Business.Signer.Model.ItemsLoaders;
using Daltetec.ElRecept.Business.Signer.Properties;
using log4net;
using log4net.Config;
using log4net.Repository;
using Xunit;

namespace Security.Tests.Business
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, which these tests need because they
    /// change static settings and the shared options file.
    /// </summary>
    [Collection("Signer options")]
    public class SignerBusinessTests
    {
        /// <summary>
        /// Options keeps its file name in a private static field, which the tests can reach only by
        /// reflection.
        /// </summary>
        private static readonly FieldInfo optionsFilename = typeof(Options).GetField("filename", BindingFlags.NonPublic | BindingFlags.Static);

        private static void WithLocalOptions(Action action)
        {
            object environment = Settings.Default["Environment"];
            Settings.Default["Environment"] = "LOCAL";
            // Cleared before and after the action, so the test neither inherits nor leaves a
            // stored file name.
            optionsFilename.SetValue(null, null);
            // The test expects the options file to be signer.dat beside the Options assembly.
            string path = Path.Combine(Path.GetDirectoryName(typeof(Options).Assembly.Location), "signer.dat");
            try
            {
                File.Delete(path);
                action();
            }
            finally
            {
                File.Delete(path);
                Settings.Default["Environment"] = environment;
                optionsFilename.SetValue(null, null);
            }
        }

        [Fact]
        public void Options_SavedWithCertificateAndLanguage_AreLoadedBack()
        {
            var certificate = new CertificateInfo { SignerFirstName = "Jan", SignerSurname = "Novák", Subject = "MUDr. Jan Novák", SerialNumber = "0A1B2C", NotAfter = new DateTime(2030, 1, 31) };
            Options loaded = null;
            bool written = false;

            WithLocalOptions(() =>
            {
                Options options = Options.LoadOptions();
                options.Language = "en-US";
                // The key is written in the lowercase "first|surname" form without diacritics that
                // SignatureManager builds.
                options.LastCertificates["jan|novak"] = certificate;
                options.SaveOptions();
                // Checked inside the action, because WithLocalOptions deletes the file afterwards.
                written = File.Exists(Path.Combine(Path.GetDirectoryName(typeof(Options).Assembly.Location), "signer.dat"));
                loaded = Options.LoadOptions();
            });

            Assert.True(written);
            Assert.Equal("en-US", loaded.Language);
            CertificateInfo entry = Assert.Single(loaded.LastCertificates, e => e.Key == "jan|novak").Value;
            // ForSigningPerson is expected to join the signer's first name and surname with a
            // space.
            Assert.Equal(new[] { "0A1B2C", "MUDr. Jan Novák", "Jan Novák" }, new[] { entry.SerialNumber, entry.Subject, entry.ForSigningPerson });
            Assert.Equal(certificate.NotAfter, entry.NotAfter);
        }

        [Fact]
        public void Language_IsFormattedAndListedWithItsCaptions()
        {
            Assert.Equal("Čeština", new LanguageMemberFormatter().Format(null, Language.cs_CZ, null));
            // Format accepts both the Language enum value and its name as a string.
            Assert.Equal("English", new LanguageMemberFormatter().Format(null, "en_US", null));

            var items = new LanguageListItemsLoader().LoadItems(null);

            // The item values are the enum names with an underscore, in this order.
            Assert.Equal(new object[] { "cs_CZ", "en_US" }, items.Select(i => i.Value).ToArray());
            Assert.Equal(new[] { "Čeština", "English" }, items.Select(i => i.Text).ToArray());
        }

        [Fact]
        public void ConfigureLogging_MovesTheLogFileIntoTheLogFolder()
        {
            ILoggerRepository repository = LogManager.GetRepository(typeof(WpfClientInitializerBase).Assembly);
            string elsewhere = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string logFile = Path.Combine(WpfClientInitializerBase.GetLocalLogPath(), "signer-business-test.log");
            var config = new XmlDocument();
            // The appender first points into a fresh temp folder, so the assertion passes only if
            // ConfigureLogging moves the file into the local log folder under the same name.
            config.LoadXml(
                "<log4net><appender name='File' type='log4net.Appender.FileAppender'>" +
                "<file value='" + Path.Combine(elsewhere, "signer-business-test.log") + "' />" +
                "<layout type='log4net.Layout.PatternLayout'><conversionPattern value='%message%newline' /></layout>" +
                "</appender><root><level value='INFO' /><appender-ref ref='File' /></root></log4net>");
            try
            {
                XmlConfigurator.Configure(repository, config.DocumentElement);

                WpfClientInitializerBase.ConfigureLogging();
                LogManager.GetLogger(repository.Name, "test").Info("signer business log line");
                // Shutdown flushes and closes the appender, so the file can then be read.
                repository.Shutdown();

                Assert.Contains("signer business log line", File.ReadAllText(logFile));
            }
            finally
            {
                repository.ResetConfiguration();
                File.Delete(logFile);
                // The log folder is removed only when it is empty, so log files that were already
                // there stay.
                if (!Directory.EnumerateFileSystemEntries(WpfClientInitializerBase.GetLocalLogPath()).Any())
                {
                    Directory.Delete(WpfClientInitializerBase.GetLocalLogPath());
                }
                if (Directory.Exists(elsewhere))
                {
                    Directory.Delete(elsewhere, true);
                }
            }
        }

        [Fact]
        public void Save_SetsACultureFromTheLanguageOfFreshOptions()
        {
            string language = null;

            // MainWindowModel is built with a null argument only to read the options it loads.
            WithLocalOptions(() => language = new Daltetec.ElRecept.Signer.ServiceApp.Views.MainWindowModel(null).Options.Language);

            // The stored language must be a name that CultureInfo resolves to cs-CZ.
            Assert.Equal("cs-CZ", new System.Globalization.CultureInfo(language).Name);
        }
    }
}
