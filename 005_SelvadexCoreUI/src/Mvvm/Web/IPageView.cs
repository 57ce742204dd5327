using System.Web;
using System.Web.UI;
using Selvadex.Core.UI.Metadata.Validators;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Mvvm.Web
{
    /// <summary>
    /// Interface Page View
    /// </summary>
    public interface IPageView : IView
    {
        /// <summary>
        /// Contextu
        /// </summary>
        IPageControllerContext Context { get; }

        /// <summary>
        /// Historie shoz sloužící k přenosu stránky do stránky
        /// </summary>
        PageHistory PageHistory { get; }

        /// <summary>
        /// 1) Uloží aktuální stav pohledu a obsahu do session
        /// 2) Transferuje stránku pomocí Server.Transfer na novou stránku dle URL odkazu v PageHistory
        /// </summary>
        void TransferTo();

        /// <summary>
        /// Je stránka postbackovaná?
        /// </summary>
        bool IsPostBack { get; }

        /// <summary>
        /// Kromě formátu vstupů ještě ověřuje, jestli je validní práce se stránkou (nejsou zvednuté atributy Validate on apply)
        /// </summary>
        bool IsValid { get; }
    }

    public interface IPageView<TViewModel> : IPageView, IView<TViewModel> where TViewModel : IViewModel
    {
    }
}
