/*
 * Handles the main window's actions. Each public action works on the view model reached through
 * CurrentView and returns View() so the window stays shown. The one exception is
 * DownloadLatestVersion, which returns the result of starting a process instead. Adding a
 * certificate chains three steps: the name dialog, a filtered pick from the current user's
 * personal certificate store, and an insert or in-place replace in the Certificates collection.
 * Save writes that collection back into Options under a normalised name key before persisting it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Utils;
using Selvadex.Core.UI.Mvvm;
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Signer.ServiceApp.Views;

namespace Daltetec.ElRecept.Signer.ServiceApp.Controllers
{
    public class MainWindowController : WindowController<IMainView>, IMainWindowController
    {
        #region Inner classes

            /// <summary>
            /// These string constants name the controller actions, and the view model's command
            /// fields refer to them through ControllerAction attributes.
            /// </summary>
            public sealed class Actions
            {
            public const string CloseApp = "CloseApp";
                public const string Save = "Save";
                public const string AddCertificate = "AddCertificate";
                public const string RemoveCertificate = "RemoveCertificate";
                public const string RemoveAllCertificates = "RemoveAllCertificates";
                public const string DownloadLatestVersion = "DownloadLatestVersion";                
                public const string Error = "Error";
            }

            #endregion
        [Log]
        public ActionResult CloseApp()
        {
            return base.Close();
        }
        [Log]
        public ActionResult Save()
        {

            // Nothing is applied or saved, and no message is shown, while no language is chosen.
            if (!string.IsNullOrEmpty(this.CurrentView.ViewModel.Options.Language))
            {
                // These defaults affect threads created after this point; the current thread's
                // culture is not changed here.
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(this.CurrentView.ViewModel.Options.Language);
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(this.CurrentView.ViewModel.Options.Language);
                // LastCertificates is rebuilt from scratch, so certificates removed in the list
                // also disappear from the saved options.
                this.CurrentView.ViewModel.Options.LastCertificates.Clear();
                foreach (CertificateInfo certificateInfo in this.CurrentView.ViewModel.Certificates)
                {
                    var firstName = certificateInfo.SignerFirstName?.RemoveDiacritics()?.ToLower();
                    var surname = certificateInfo.SignerSurname?.RemoveDiacritics()?.ToLower();

                    // The key is the lowercased first name and surname, each passed through
                    // RemoveDiacritics and joined by a pipe, e.g. "Ann" and "Lee" give "ann|lee".
                    // A null name leaves its side empty, as in "|lee". Two entries with the same
                    // key leave only the later one.
                    this.CurrentView.ViewModel.Options.LastCertificates[$"{firstName}|{surname}"] = certificateInfo;
                }
                this.CurrentView.ViewModel.Options.SaveOptions();

                this.CurrentView.RefreshModel();
                this.CurrentView.ShowMessageBox(Business.Signer.Resources.Common.UI_SERVICE_APP_SETTINGS_SAVED, Business.Signer.Resources.Common.INFO, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return View();
        }
        [Log]
        public ActionResult AddCertificate()
        {
            // A null result means the dialog was cancelled, and the method then does nothing.
            CertificateInfo certificateInfo = this.CurrentView.OpenAddCertificateDialog();
            if (certificateInfo != null)
            {
                X509Certificate2 certificate = this.ChooseCertificate(certificateInfo);
                if (certificate != null)
                {
                    // Entries are matched on ForSigningPerson. A match is replaced at its current
                    // index instead of being added again, so the list keeps one entry per person
                    // and keeps its order.
                    CertificateInfo existedItem = this.CurrentView.ViewModel.Certificates.FirstOrDefault(ci => ci.ForSigningPerson == certificateInfo.ForSigningPerson);
                    if (existedItem == null)
                    {
                        this.CurrentView.ViewModel.Certificates.Add(new CertificateInfo(certificateInfo.SignerFirstName, certificateInfo.SignerSurname, certificate));
                    }
                    else
                    {
                        var index = this.CurrentView.ViewModel.Certificates.IndexOf(existedItem);
                        this.CurrentView.ViewModel.Certificates[index] = new CertificateInfo(certificateInfo.SignerFirstName, certificateInfo.SignerSurname, certificate);
                    }
                }
            }
            return View();
        }

        [Log]
        [Assert]
        public ActionResult RemoveCertificate(CertificateInfo certificateInfo)
        {
            // Removal happens only after the user confirms with Yes.
            if (this.CurrentView.ShowMessageBox(Business.Signer.Resources.Common.UI_SERVICE_APP_REMOVE_CERT_WARNING, Business.Signer.Resources.Common.WARN, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                CurrentView.ViewModel.Certificates.Remove(certificateInfo);
            }

            return View();
        }

        [Log]
        public ActionResult RemoveAllCertificates()
        {
            if (this.CurrentView.ShowMessageBox(Business.Signer.Resources.Common.UI_SERVICE_APP_REMOVE_ALL_CERTS_WARNING, Business.Signer.Resources.Common.WARN, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                CurrentView.ViewModel.Certificates.Clear();
            }

            return View();
        }
        [Log]
        public ActionResult DownloadLatestVersion()
        {
            // The Environment setting picks the installer page: the production page when it equals
            // "Production", otherwise the test page.
            if (Business.Signer.Properties.Settings.Default.Environment == "Production")
                return this.StartProcess("https://prescriptions.example/portal/Home/SignerInstaller");
            return this.StartProcess("https://test.prescriptions.example/portal/Home/SignerInstaller");
        }
        
        public override ActionResult Error(Exception e)
        {
            // The innermost exception's message is shown, not the outer wrapper's.
            this.CurrentView.ShowMessageBox(e.GetBaseException().Message, Business.Signer.Resources.Common.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
            return View();
        }

        #region Methods

        protected virtual X509Certificate2 ChooseCertificate(CertificateInfo certificateInfo)
        {
            // The names are lowercased here in the same way Save builds its keys, and are then
            // handed to IsCertificateAllowed for filtering.
            var jmeno = certificateInfo.SignerFirstName?.RemoveDiacritics()?.ToLower();
            var prijmeni = certificateInfo.SignerSurname?.RemoveDiacritics()?.ToLower();

            // Reads the current user's personal ("My") store and opens only a store that already
            // exists.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);


            // Only certificates that pass IsCertificateAllowed for this signer are offered, in the
            // standard Windows picker with single selection.
            X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(
                new X509Certificate2Collection(store.Certificates.OfType<X509Certificate2>().Where(c => CertificateInfo.IsCertificateAllowed(c, jmeno, prijmeni)).ToArray()),
                Business.Signer.Resources.Common.UI_SELECT_CERTIFICATE, Business.Signer.Resources.Common.UI_SELECT_CERTIFICATE_DESCRIPTION, X509SelectionFlag.SingleSelection);
            store.Close();

            // Returns null when the user cancels or nothing is chosen.
            return collection.Count == 0 ? null : collection[0];
        }

        #endregion
    }
}
