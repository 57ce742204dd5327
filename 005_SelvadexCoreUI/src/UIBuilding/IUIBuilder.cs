namespace Selvadex.Core.UI.UIBuilding
{
    public interface IUIBuilder
    {
        bool IsBuilt { get; }

        /// <summary>
        /// ID for identifying the control
        /// </summary>
        string ID {get;set;}

        object Build(object parent);

        /// <summary>
        /// Refresh current state of control without rebuilding it
        /// </summary>
        void Refresh();        
    }
}
