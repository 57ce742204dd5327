namespace Selvadex.Core.UI.Mvvm
{
    /// <summary>
    /// Interface ViewModelu
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Je ViewModel zahrnut do histórie
        /// </summary>
        bool IsInHistoryIncluded { get; set; }

        /// <summary>
        /// Zadaný pohled
        /// </summary>
        IView View { get; }
    }

    /// <summary>
    /// Interface pro vnitřní manipulaci s daty ViewModelu
    /// tudíž není nutné, aby to viděl někdo jiný než ViewModel
    /// </summary>
    internal interface IViewModelInternal
    {
        /// <summary>
        /// Inicializuje VM
        /// </summary>
        void Initialize();

        /// <summary>
        /// Registruje nezbytné komponenty
        /// </summary>
        /// <param name="controller"></param>
        void RegisterCommands(IInputController controller);

        /// <summary>
        /// Odregistruje všechny akce z paměti
        /// </summary>
        void UnregisterCommands();

        /// <summary>
        /// Naplní data historie ze stavu uloženého ve HistoryItem
        /// </summary>
        /// <param name="data">Data histore</param>
        void LoadHistoryState(HistoryItem data);

        /// <summary>
        /// Naplní data z aktuálního stavu
        /// </summary>
        /// <returns>Navrací položku pro historii</returns>
        HistoryItem SaveHistoryState();

        /// <summary>
        /// Získá předešlou položku pro historii z Context info back actionName
        /// </summary>
        /// <returns>Navrací historii</returns>
        HistoryItem GetPreviousHistoryItem();
    }
}
