namespace Selvadex.Core.Caching
{
  /// <summary>
  /// Various cache management options
  /// </summary>
  public enum CacheManagementOptions
  {
    /// <summary>
    /// Cache manager use itself or parent (if exist)
    /// </summary>
    UseCurrentOrParent,

    /// <summary>
    /// Cache manager must use self
    /// </summary>
    UseCurrent,

    /// <summary>
    /// Cache data must be taken from parent manager
    /// </summary>
    UseParent,

    /// <summary>
    /// Not use cache at all
    /// </summary>
    NoCache
  }
}
