using System.Web;
using System.Web.UI;
using Selvadex.Core.Assertion;
using Castle.DynamicProxy;

namespace Selvadex.Core.UI.Mvvm.Web
{
    /// <summary>
    /// Defines the contract for getting a state value by view model.
    /// </summary>
    /// <param name="sender">Sender of event.</param>
    /// <returns></returns>
    public delegate Mvvm.Web.State.IState OnGetStateObjectHandler(PageViewModel sender);
}
