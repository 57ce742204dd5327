/*
 * Modal dialog that collects a signer's first name and surname into a fresh CertificateInfo. The
 * add button closes it with a true result only when both names are non-empty, and the caller then
 * reads CertificateInfo.
 */
using System.Windows;
using Selvadex.Core.UI.Metadata;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Signer.ServiceApp
{
    /// <summary>
    /// Interaction logic for AddCertificateDialog.xaml
    /// </summary>
    public partial class AddCertificateDialog : Window
    {
        #region Constructors

        public AddCertificateDialog(EntityUIMetadata entityUIMetadata)
        {
            EntityUIMetadata = entityUIMetadata;
            CertificateInfo = new CertificateInfo();
            InitializeComponent();
            FirstNameTextBox.Focus();
        }
        #endregion

        public EntityUIMetadata EntityUIMetadata { get; set; }
        public CertificateInfo CertificateInfo { get; set; }

        #region Event handlers

        private void AddButton_OnClick(object sender, RoutedEventArgs e)
        {
            // If either name is null or empty, DialogResult stays unset and the dialog remains
            // open, so the caller never receives a half-filled entry.
            if (!string.IsNullOrEmpty(CertificateInfo.SignerFirstName) && !string.IsNullOrEmpty(CertificateInfo.SignerSurname))
            {
                DialogResult = true;
            }
        }

        #endregion
    }
}
