namespace Selvadex.Core.Model

{
  /// <summary>
  /// The empty members are empty
  /// </summary>
  public interface IEmptyable
  {
    /// <summary>
    /// The empty members are empty
    /// </summary>
    bool IsEmpty { get; }
  }
}
