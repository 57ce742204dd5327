namespace Selvadex.Core.Progressing
{
  /// <summary>
  /// Represents a method that  accepts an object of ProgressEventArgs that
  /// contains the progress data
  /// </summary>
  /// <param name="sender">IProgress implementor</param>
  /// <param name="e">ProgressEventArgs data</param>
  public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
