namespace Selvadex.Core.Assertion.Attributes
{
  using System.Reflection;

  /// <summary>
  /// Perform no assert
  /// </summary>
  public class NoAssertAttribute : ParamAssertAttribute
  {
    /// <summary>
    /// Perform assert for given parameter
    /// </summary>
    /// <param name="pi">Parameter/param info</param>
    /// <param name="value">Actual value</param>
    public override void Assert(ParameterInfo pi, object value)
    {
    }
  }
}
