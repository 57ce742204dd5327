/*
 * Holds the data behind a signature request window in one of two modes, chosen by the constructor:
 * a view-data request, whose tabs are built from ViewData, or a prescription request, which shows
 * a Predpis through lazily built metadata. In view-data mode the tabs are built at construction
 * and can be rebuilt by DataBinding, with each tab paired with read-only metadata whose member
 * paths point into that tab's items. The Predpis, Lek and certificate metadata properties each
 * build their EntityUIMetadata on first access and return the cached instance afterwards.
 * VersionText combines the assembly version, the process bitness and a suffix taken from the
 * configured environment.
 */
using Selvadex.Core.Resources;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Model;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Signer.UI;
using Daltetec.ElRecept.Signer.UI.Formatting;
using Daltetec.ElRecept.Signer.Windows;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using Res = Daltetec.ElRecept.Business.Signer.Resources.Common;
using Settings = Daltetec.ElRecept.Business.Signer.Properties.Settings;

namespace Daltetec.ElRecept.Signer.Model
{
    /// <summary>
    /// Model okna s požadavkem na podpis.
    /// </summary>
    public class SignatureRequestWindowModel
    {
        #region Construction and public interface

        /// <summary>
        /// Creates model for request described by view data.
        /// </summary>
        public SignatureRequestWindowModel(RequestData requestData, ViewData viewData, X509Certificate2 certificate)
        {
            // The view-data constructor also overwrites the Description of the caller's ViewData
            // object, so the passed instance is changed, not copied.
            RequestData = requestData;
            ViewData = viewData;
            Certificate = new CertificateInfo(requestData.FirstName, requestData.Surname, certificate);
            viewData.Description = new ViewDataLocalizableText(new ViewDataLocalizableTextItem(Res.MSG_DATA_SIGNATURE_REQUEST_DETECTED, null));
            // Only this constructor sets the flag; the prescription constructor leaves it false,
            // so DataBinding then only clears Tabs.
            _isViewDataRequest = true;

            // A null Tabs array is treated as empty; each tab gets its own metadata built by
            // CreateTabMetadata.
            Tabs = ArrayUtils.NullToEmpty(ViewData.Tabs).Select(tab => new ViewDataTabViewModel { TabData = tab, EntityUIMetadata = CreateTabMetadata(tab) }).ToArray();
            // No tabs, whether ViewData.Tabs was null or empty, makes the constructor throw, so no
            // model exists without at least one tab.
            if (Tabs.Length == 0)
            {
                throw new NullReferenceException("SignatureRequestWindow.ViewData must not be null.");
            }
        }

        /// <summary>
        /// Creates model for request with prescription.
        /// </summary>
        public SignatureRequestWindowModel(RequestData requestData, Predpis predpis, X509Certificate2 certificate)
        {
            // In prescription mode ViewData and Tabs stay null and the window is driven by Predpis
            // and PredpisMetadata instead.
            RequestData = requestData;
            Predpis = predpis;
            Certificate = new CertificateInfo(requestData.FirstName, requestData.Surname, certificate);
        }

        /// <summary>
        /// Returns string with application version string.
        /// </summary>
        public string VersionText
        {
            get { return String.Concat(Res.VERZE, ": ", GetType().Assembly.GetName().Version.ToString(3), " ", RuntimePlatformText, " ", VersionSuffix); }
        }

        /// <summary>
        /// Returns language strings wrapper.
        /// </summary>
        public ResourceDictionary ResDic
        {
            // The dictionary is created on first access and reused afterwards.
            get { return _resourceDictionary ?? (_resourceDictionary = new ResourceDictionary(Res.ResourceManager)); }
        }

        #region Data model and view data model binding

        /// <summary>
        /// Vstupní data.
        /// </summary>
        public RequestData RequestData { get; private set; }

        public Predpis Predpis { get; private set; }

        /// <summary>
        /// Data k zobrazení.
        /// </summary>
        public ViewData ViewData { get; private set; }

        /// <summary>
        /// Nastavuje view data.
        /// </summary>
        public void DataBinding()
        {
            // Tabs is cleared first, so after this call in prescription mode it is null rather
            // than keeping an earlier value.
            Tabs = null;
            if (_isViewDataRequest)
            {
                // The description is set again because the same ViewData may have been changed
                // since construction.
                ViewData.Description = new ViewDataLocalizableText(new ViewDataLocalizableTextItem(Res.MSG_DATA_SIGNATURE_REQUEST_DETECTED, null));

                // Tabs are rebuilt from the current ViewData.Tabs, picking up any tabs replaced
                // after construction, with the same empty-array rule as the constructor.
                Tabs = ArrayUtils.NullToEmpty(ViewData.Tabs).Select(tab => new ViewDataTabViewModel { TabData = tab, EntityUIMetadata = CreateTabMetadata(tab) }).ToArray();
                if (Tabs.Length == 0)
                {
                    throw new NullReferenceException("SignatureRequestWindow.ViewData must not be null.");
                }
            }
        }

        /// <summary>
        /// Returns certificate info.
        /// </summary>
        public CertificateInfo Certificate { get; }

        /// <summary>
        /// Returns true if data has been bound.
        /// </summary>
        public Boolean IsDataBound { get; set; }

        public Int32 SelectedTabIndex { get; set; }

        public Byte[] Signature { get; set; }

        /// <summary>
        /// True, když uživatel podepisuje přednastaveným certifikátem.
        /// </summary>
        public Boolean PouzitPrednastavenyCertifikat { get; set; }

        /// <summary>
        /// Tabs of main tab control of window.
        /// </summary>
        public ViewDataTabViewModel[] Tabs
        {
            get { return _viewModels; }
            set { _viewModels = value; }
        }

        /// <summary>
        /// Return concrete metadata.
        /// </summary>
        /// <param name="tab"></param>
        public EntityUIMetadata CreateTabMetadata(ViewDataTab tab)
        {
            // The caption is null when the tab has no Title.
            EntityUIMetadata metadata = new EntityUIMetadata(typeof(ViewDataItem)) { Caption = tab.Title?.LocalizedText };

            var items = ArrayUtils.NullToEmpty(tab.Items);
            int i = 0;
            foreach (var item in items)
            {
                // The member path addresses the item by its position, relative to the
                // ViewDataTabViewModel that exposes TabData, so the third item binds to
                // "TabData.Items[2].Value"; a missing caption becomes a single space and a missing
                // Colspan becomes 1.
                metadata.AddMember(new SignerMemberUIMetadata(metadata, String.Format("TabData.Items[{0}].Value", i++), item.Caption?.LocalizedText ?? " ", item.Colspan ?? 1, new ViewDataMemberFormatter(item)));
            }
            // Edit mode is set after all members are added, making the whole tab read-only.
            metadata.EditMode = MemberEditMode.Readonly;

            return metadata;
        }

        #endregion

        #endregion

        #region Business logic

        /// <summary>
        /// Return metadata for entity Predpis
        /// </summary>
        public EntityUIMetadata PredpisMetadata
        {
            get
            {
                // Built once and cached, so later changes to Predpis do not rebuild the metadata.
                if (_predpisMetadata == null)
                {
                    _predpisMetadata = CreatePredpisMetadata();
                }
                return _predpisMetadata;
            }
        }

        /// <summary>
        /// Return metadata for Lek item
        /// </summary>
        public EntityUIMetadata LekMetadata
        {
            get
            {
                if (_lekMetadata == null)
                {
                    _lekMetadata = CreateLekMetadata();
                }
                return _lekMetadata;
            }
        }

        /// <summary>
        /// Return metadata for certificate info
        /// </summary>
        public EntityUIMetadata CertificateMetadata
        {
            get
            {
                if (_certificateMetadata == null)
                {
                    _certificateMetadata = CreateCertificateMetadata();
                }
                return _certificateMetadata;
            }
        }

        /// <summary>
        /// Return metadata for entity Predpis
        /// </summary>
        private EntityUIMetadata CreatePredpisMetadata()
        {
            var result = EntityUIMetadata.CreateDefault(typeof(Predpis), false);
            // Members of referenced entities are added under dotted paths, so patient, address,
            // doctor and provider fields appear as members of the Predpis metadata.
            result.AddReferencedEntityMembers("Pacient", EntityUIMetadataProvider.GetDefault<Pacient>());
            result.AddReferencedEntityMembers("Pacient.Adresa", EntityUIMetadataProvider.GetDefault<Adresa>());
            result.AddReferencedEntityMembers("Lekar", EntityUIMetadataProvider.GetDefault<Lekar>());
            result.AddReferencedEntityMembers("Lekar.Poskytovatel", EntityUIMetadataProvider.GetDefault<Subjekt>());
            // The recommending doctor reuses the same default Lekar and Subjekt metadata as the
            // prescribing doctor, but under its own path.
            result.AddReferencedEntityMembers("DoporucujiciLekar", EntityUIMetadataProvider.GetDefault<Lekar>());
            result.AddReferencedEntityMembers("DoporucujiciLekar.Poskytovatel", EntityUIMetadataProvider.GetDefault<Subjekt>());
            // Edit mode is set after all referenced members are added, making the whole
            // prescription view read-only.
            result.EditMode = MemberEditMode.Readonly;
            result.ResourceMode = "Recept";

            return result;
        }

        /// <summary>
        /// Return metadata for Lek item
        /// </summary>
        private EntityUIMetadata CreateLekMetadata()
        {
            EntityUIMetadata metadata = EntityUIMetadata.CreateDefault(typeof(LecivyPripravek), false);
            // ResourceMode is set to "Polozka" here, as Predpis metadata is set to "Recept" above.
            metadata.ResourceMode = "Polozka";
            metadata.EditMode = MemberEditMode.Readonly;
            return metadata;
        }

        /// <summary>
        /// Return metadata for certificate info
        /// </summary>
        private EntityUIMetadata CreateCertificateMetadata()
        {
            // Uses the default metadata of CertificateInfo, the type held by the Certificate
            // property, made read-only.
            EntityUIMetadata metadata = EntityUIMetadata.CreateDefault(typeof(CertificateInfo), false);
            metadata.EditMode = MemberEditMode.Readonly;
            return metadata;
        }

        #endregion

        #region Privates

        /// <summary>
        /// Local copy of object language provider.
        /// </summary>
        private ResourceDictionary _resourceDictionary;

        /// <summary>
        /// Returns true when model was created from view data.
        /// </summary>
        private readonly Boolean _isViewDataRequest;

        /// <summary>
        /// Tabs of main tab control of window.
        /// </summary>
        private ViewDataTabViewModel[] _viewModels;

        private EntityUIMetadata _predpisMetadata;

        private EntityUIMetadata _lekMetadata;

        private EntityUIMetadata _certificateMetadata;

        /// <summary>
        /// Runtime platform of process
        /// </summary>
        private String RuntimePlatformText
        {
            get
            {
                // This checks the bitness of the running process, not of the operating system, so
                // a 32-bit process on a 64-bit system reports "x86".
                if (Environment.Is64BitProcess)
                {
                    return "x64";
                }
                return "x86";
            }
        }

        /// <summary>
        /// Return application environment
        /// </summary>
        private String VersionSuffix
        {
            get
            {
                // Only "Test" and "Demo" map to a suffix; any other value, including a missing
                // one, gives an empty string.
                switch (Settings.Default.Environment)
                {
                    case "Test": return "T";
                    case "Demo": return "D";
                    default: return "";
                }
            }
        }

        #endregion
    }
}
