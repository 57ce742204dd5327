/*
 * View model for the main window. It loads the saved options, defaulting the language to Czech,
 * seeds the certificate list from the last saved certificates, and fetches the latest published
 * signer version over HTTP at construction. It compares that version with this assembly's version
 * to drive the update message. UI metadata and localisable resources are created lazily on first
 * access and then cached. Commands are exposed as properties over readonly fields that carry the
 * names of the controller actions.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Selvadex.Core.Logging;
using Selvadex.Core.Resources;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf;
using Selvadex.Core.Logging.Helpers;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Model;
using System.Net;
using Daltetec.ElRecept.Business.Signer.Properties;
using Daltetec.ElRecept.Signer.ServiceApp.Controllers;

namespace Daltetec.ElRecept.Signer.ServiceApp.Views
{
    [ResourceEntityUIMetadata(Cultures = "en", EditMode = MemberEditMode.ReadOnly)]
    public class MainWindowModel : WindowViewModel<IMainView>
    {
        #region Private fields
        /// <summary>
        /// Created when the type is first used, so LoggingService.Service must already be set.
        /// </summary>
        private static readonly object log = LoggingService.Service.CreateLogger(typeof(MainWindowModel));
        /// <summary>
        /// The command fields are set to null in the constructors, and each carries the name of a
        /// MainWindowController.Actions constant in its attribute.
        /// </summary>
        [ControllerAction(MainWindowController.Actions.CloseApp)]
        private readonly ICommand closeCommand;
        [ControllerAction(MainWindowController.Actions.Save)]
        private readonly ICommand saveCommand;
        [ControllerAction(MainWindowController.Actions.AddCertificate)]
        private readonly ICommand addCertificateCommand;
        [ControllerAction(MainWindowController.Actions.RemoveCertificate)]
        private readonly ICommand removeCertificateCommand;
        [ControllerAction(MainWindowController.Actions.RemoveAllCertificates)]
        private readonly ICommand removeAllCertificatesCommand;
        [ControllerAction(MainWindowController.Actions.DownloadLatestVersion)]
        private readonly ICommand downloadVersionCommand;
        private EntityUIMetadata optionsEntityUIMetadata;
        private EntityUIMetadata viewModelEntityUIMetadata;
        private EntityUIMetadata certificateInfoUIMetadata;
        private EntityUIMetadata editableCertificateInfoMetadata;
        private ResourceDictionary resourcesDictionary;
        /// <summary>
        /// Set only when fetching the latest version fails; it makes IsLatestVersion true.
        /// </summary>
        private bool latestVersionDownloadError;
        #endregion

        #region Constructors

        /// <summary>
        /// Without a view, no options are loaded and no network call is made; Options stays null
        /// and AvailableVersion is the fixed "2.1.0".
        /// </summary>
        public MainWindowModel()
        {
            this.closeCommand = null;
            this.saveCommand = null;
            this.downloadVersionCommand = this.addCertificateCommand = this.removeCertificateCommand = this.removeAllCertificatesCommand = null;
            this.Certificates = new ObservableCollection<CertificateInfo>();
            this.AvailableVersion = "2.1.0";
        }

        public MainWindowModel(IMainView view)
            : base(view)
        {
            this.closeCommand = null;
            this.saveCommand = null;
            this.Options = Options.LoadOptions();
            if (string.IsNullOrEmpty(this.Options.Language))
            {
                // Turns the underscore into a hyphen, so a member named cs_CZ becomes the culture
                // tag cs-CZ.
                this.Options.Language = Language.cs_CZ.ToString().Replace('_', '-');
            }
            
            // The list starts from the saved dictionary's values, in the dictionary's enumeration
            // order.
            this.Certificates = new ObservableCollection<CertificateInfo>(this.Options.LastCertificates.Values);

            // The download runs synchronously here, so building the model waits for the HTTP
            // request or its failure.
            this.AvailableVersion = this.LoadLatestAvailableVersion();
        }

        #endregion
        
        #region Properties

        public Options Options { get; set; }
        [ResourceMemberUIMetadata]
        public ObservableCollection<CertificateInfo> Certificates { get; }
        public ICommand CloseCommand
        {
            get
            {
                return this.closeCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return this.saveCommand;
            }
        }

        public ICommand AddCertificateCommand
        {
            get
            {
                return this.addCertificateCommand;
            }
        }

        public ICommand RemoveCertificateCommand
        {
            get { return this.removeCertificateCommand; }
        }

        public ICommand RemoveAllCertificatesCommand
        {
            get { return this.removeAllCertificatesCommand; }
        }

        public ICommand DownloadVersionCommand
        {
            get { return this.downloadVersionCommand; }
        }

        [ResourceMemberUIMetadata]
        public string Version
        {
            get
            {
                return this.GetType().Assembly.GetName().Version.ToString(3);
            }
        }

        [ResourceMemberUIMetadata]
        public string AvailableVersion { get; }

        public string VersionInfoMessage => IsLatestVersion 
            ? Daltetec.ElRecept.Business.Signer.Resources.Common.UI_SERVICE_APP_VERSION_IS_CURRENT
            : Daltetec.ElRecept.Business.Signer.Resources.Common.UI_SERVICE_APP_VERSION_UPDATE_AVAILABLE;


        public bool IsLatestVersion
        {
            get
            {
                // The error flag is checked first and short-circuits the comparison, so the
                // unknown-version text is never parsed as a Version. For example, running "2.1.0"
                // against available "2.2.0" compares to -1, which makes this false and shows the
                // update message.
                return this.latestVersionDownloadError || new Version(this.Version).CompareTo(new Version(this.AvailableVersion)) >= 0;
            }
        }

        public bool IsNewVersionAvailable
        {
            get
            {
                return !IsLatestVersion;
            }
        }

        public EntityUIMetadata OptionsEntityUIMetadata
        {
            get
            {
                // The metadata is built on first access and then reused.
                return this.optionsEntityUIMetadata ?? (this.optionsEntityUIMetadata = CreateOptionsEntityUIMetadata());
            }
        }

        public EntityUIMetadata ViewModelEntityUIMetadata
        {
            get
            {
                return this.viewModelEntityUIMetadata ?? (this.viewModelEntityUIMetadata = EntityUIMetadataProvider.GetDefault<MainWindowModel>());
            }
        }

        public EntityUIMetadata CertificateInfoUIMetadata
        {
            get
            {
                return this.certificateInfoUIMetadata ?? (this.certificateInfoUIMetadata = EntityUIMetadataProvider.GetDefault<CertificateInfo>());                
            }
        }

        public EntityUIMetadata EditableCertificateInfoUIMetadata
        {
            get
            {
                if (this.editableCertificateInfoMetadata == null)
                {
                    // This is a separate instance from the read-only default used for the list,
                    // switched to Editable so the add dialog can accept input.
                    this.editableCertificateInfoMetadata = EntityUIMetadata.CreateDefault(typeof(CertificateInfo), false);
                    this.editableCertificateInfoMetadata.EditMode = MemberEditMode.Editable;
                }
                return this.editableCertificateInfoMetadata;
            }
        }

        public ResourceDictionary LocalizableResources
        {
            get
            {
                // Wraps the shared Common resource manager, created once on first access.
                return this.resourcesDictionary ?? (this.resourcesDictionary = new ResourceDictionary(
                    Daltetec.ElRecept.Business.Signer.Resources.Common.ResourceManager));
            }
        }
        #endregion

        #region Methods
        protected EntityUIMetadata CreateOptionsEntityUIMetadata()
        {
            return EntityUIMetadataProvider.GetDefault<Options>();
        }

        protected string LoadLatestAvailableVersion()
        {
            try
            {
                using (WebClient webClient = new WebClient())
                {
                // Chooses the production or test endpoint by the Environment setting, in the same
                // way the installer download does.
                if(Settings.Default.Environment == "Production")
                    return webClient.DownloadString("https://prescriptions.example/portal/Home/LoadLastSignerVersion");
                return webClient.DownloadString("https://test.prescriptions.example/portal/Home/LoadLastSignerVersion");
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a network or HTTP error, is logged when error logging is
                // enabled. It then sets the flag and returns the localised unknown-version text
                // instead of throwing.
                if (log.IsErrorEnabled())
                {
                    log.Error("Error occured during downloading latest available version:", ex);
                }
                this.latestVersionDownloadError = true;
                return Daltetec.ElRecept.Business.Signer.Resources.Common.VERSION_UNKNOWN;
            }
        }

        #endregion
    }
}
