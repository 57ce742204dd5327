namespace Selvadex.Core.UI.Mvvm
{
    /// <summary>
    /// Represents a result of an action executed by a controller.
    /// </summary>
    public abstract class ActionResult
    {
        /// <summary>
        /// Executes the result by the specified input controller.
        /// </summary>
        public abstract void ExecuteResult(IInputController inputController);
    }
}
