/*
 * Variant of the signing dialog whose view model is built from a ViewData object instead of a
 * Predpis. It exposes an EntityTableLayout for the XAML to use when showing that data. It returns
 * the user's certificate choice the same way: both buttons close the window with a true result and
 * differ only in the out flag.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Media.Imaging;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Signer.Model;
using Daltetec.ElRecept.Signer.UI.UIBuilding;

namespace Daltetec.ElRecept.Signer.Windows
{
    /// <summary>
    /// Interaction logic for SignatureRequestWindow2.xaml
    /// </summary>
    public partial class SignatureRequestWindow2
    {
        public SignatureRequestWindow2(SignatureRequestWindowModel viewModel)
        {
            Icon = BitmapFrame.Create(GetType().Assembly.GetManifestResourceStream(typeof(App).Namespace + ".icons.app_32.png"));
            // The layout is created before InitializeComponent, and the property is get-only, so
            // bindings always see this one instance.
            ViewDataUILayout = new EntityTableLayout();
            // ViewModel is stored directly as well as in DataContext, so the button handlers keep
            // the passed model even if DataContext later changes.
            DataContext = ViewModel = viewModel;
            InitializeComponent();
        }

        public SignatureRequestWindowModel ViewModel { get; set; }

        public object ViewDataUILayout {get;}

        public static bool? ShowDialog(RequestData requestData, ViewData viewData, X509Certificate2 certifikat, out bool pouzitPrednastavenyCertifikat)
        {
            var viewModel = new SignatureRequestWindowModel(requestData, viewData, certifikat);
            var dialogResult = new SignatureRequestWindow2(viewModel).ShowDialog();
            pouzitPrednastavenyCertifikat = viewModel.PouzitPrednastavenyCertifikat;

            return dialogResult;
        }

        private void SignButton_OnClick(object sender, RoutedEventArgs e)
        {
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
