namespace Selvadex.Core.Assertion.Attributes
{
  /// <summary>
  /// Represents various types of default assert methods
  /// </summary>
  public enum DefaultAssertType
  {
    /// <summary>
    /// Value is not asserted at all
    /// </summary>
    NoAssert,

    /// <summary>
    /// Value is not null refence
    /// </summary>
    NotNull,

    /// <summary>
    /// Value is nut null and not empty
    /// </summary>
    NotNullEmpty,

    /// <summary>
    /// Value must be null
    /// </summary>
    Null,

    /// <summary>
    /// Argument must exist, i.e. is not null reference
    /// </summary>
    ArgumentMustExist
  }
}
