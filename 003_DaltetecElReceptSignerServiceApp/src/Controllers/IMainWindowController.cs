/*
 * Lists the actions the main window can invoke on its controller: closing, saving options, adding
 * or removing certificates, and opening the installer download. Each action returns an
 * ActionResult.
 */
using Selvadex.Core.UI.Mvvm;
using Selvadex.Core.UI.Mvvm.Wpf;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Signer.ServiceApp.Controllers
{
	public interface IMainWindowController : IWindowController
	{
		ActionResult CloseApp();
        ActionResult Save();
        ActionResult AddCertificate();
        ActionResult RemoveCertificate(CertificateInfo certificateInfo);
        ActionResult RemoveAllCertificates();
        ActionResult DownloadLatestVersion();
	}
}
