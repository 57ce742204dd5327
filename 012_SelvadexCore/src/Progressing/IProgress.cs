namespace Selvadex.Core.Progressing
{
  /// <summary>
  /// Represents an action's execution progress help structure
  /// </summary>
  public interface IProgress
  {
    #region Events

    /// <summary>
    /// Fires when a progress has been started
    /// </summary>
    event ProgressEventHandler Started;
    
    /// <summary>
    /// Fires when a progress has been finished
    /// </summary>
    event ProgressEventHandler Finished;
    
    /// <summary>
    /// Fires when a progress' step has been executed
    /// </summary>
    event ProgressEventHandler StepExecuted;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the number of progress' steps
    /// </summary>
    int TotalStepsCount { get; }

    #endregion
  }
}
