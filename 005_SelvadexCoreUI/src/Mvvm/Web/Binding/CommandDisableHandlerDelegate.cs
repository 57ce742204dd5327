namespace Selvadex.Core.UI.Mvvm.Web.Binding
{
    /// <summary>
    /// Handler for command disabled.
    /// </summary>
    /// <param name="control">Control to be handled.</param>
    /// <param name="enabled">If true then control is being enabled else the control is being disabled</param>
    /// <param name="parameter">Parameter passed to control.</param>
    public delegate void CommandDisabledHandlerDelegate(object control, bool enabled, object parameter);
}
