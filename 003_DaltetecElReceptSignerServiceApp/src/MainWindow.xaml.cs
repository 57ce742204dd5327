/*
 * Main window that implements IMainView. It creates a MainWindowModel bound to itself and exposes
 * it with its concrete type. It also shows the add-certificate dialog modally, owned by this
 * window and using the editable metadata.
 */
using Selvadex.Core.UI.Mvvm;
using Selvadex.Core.UI.Mvvm.Wpf;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Signer.ServiceApp.Views;

namespace Daltetec.ElRecept.Signer.ServiceApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : WindowView, IMainView
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        public CertificateInfo OpenAddCertificateDialog()
        {
            var dialog = new AddCertificateDialog(ViewModel.EditableCertificateInfoUIMetadata);
            dialog.Owner = this;

            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, so both false and null lead to a null result,
            // which the controller treats as cancel.
            if (result==true)
            {
                return dialog.CertificateInfo;
            }
            else
            {
                return null;
            }
        }

        public new MainWindowModel ViewModel
        {
            get
            {
                // The cast holds because CreateViewModel always supplies a MainWindowModel.
                return (MainWindowModel)base.ViewModel;
            }
        }

        protected override IViewModel CreateViewModel()
        {
            return new MainWindowModel(this);
        }
    }
}
