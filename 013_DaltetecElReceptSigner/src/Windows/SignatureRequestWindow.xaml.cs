/*
 * Modal dialog that presents a signing request built from a Predpis and a certificate. The user
 * either signs with that certificate or chooses another. The static ShowDialog builds the view
 * model, shows the window and reports the choice through an out flag.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Media.Imaging;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Signer.Model;

namespace Daltetec.ElRecept.Signer.Windows
{
    /// <summary>
    /// Interaction logic for SignatureRequestWindow.xaml
    /// </summary>
    public partial class SignatureRequestWindow
    {
        public SignatureRequestWindow(SignatureRequestWindowModel viewModel)
        {
            // The icon comes from an embedded resource whose name is built from App's namespace,
            // so the image must be embedded under that prefix.
            Icon = BitmapFrame.Create(this.GetType().Assembly.GetManifestResourceStream(typeof(App).Namespace + ".icons.app_32.png"));
            // DataContext is set before InitializeComponent, so XAML bindings resolve against the
            // view model from the start.
            this.DataContext = viewModel;
            InitializeComponent();
        }

        public SignatureRequestWindowModel ViewModel => this.DataContext as SignatureRequestWindowModel;

        public static bool? ShowDialog(RequestData requestData, Predpis predpis, X509Certificate2 certifikat, out bool pouzitPrednastavenyCertifikat)
        {
            var viewModel = new SignatureRequestWindowModel(requestData, predpis, certifikat);
            var dialogResult = new SignatureRequestWindow(viewModel).ShowDialog();
            // The flag is copied even when the window was closed without a button; then ShowDialog
            // returns false and the flag keeps the view model's initial value.
            pouzitPrednastavenyCertifikat = viewModel.PouzitPrednastavenyCertifikat;

            return dialogResult;
        }

        private void SignButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true; the two
            // buttons differ only in the certificate flag.
            ViewModel.PouzitPrednastavenyCertifikat = true;
            DialogResult = true;
        }

        private void SignOtherButton_OnClick(object sender, RoutedEventArgs e)
        {
            ViewModel.PouzitPrednastavenyCertifikat = false;
            DialogResult = true;
        }
    }
}
