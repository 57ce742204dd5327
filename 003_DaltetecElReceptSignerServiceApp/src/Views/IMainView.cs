/*
 * Main window view contract over MainWindowModel, adding one dialog method that returns a
 * CertificateInfo.
 */
using Selvadex.Core.UI.Mvvm.Wpf;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Signer.ServiceApp.Views
{
    public interface IMainView : IWindowView<MainWindowModel>
    {
        CertificateInfo OpenAddCertificateDialog();
    }
}
