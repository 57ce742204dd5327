namespace Selvadex.Core.Assertion.Attributes
{
  using System;
  using System.Reflection;

  /// <summary>
  /// Parameter asetting attribute processor
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public abstract class ParamAssertAttribute : Attribute
  {
    #region Properties

    /// <summary>
    /// Error message
    /// </summary>
    public string Message { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Validate attribute during compile time
    /// </summary>
    /// <param name="pi">Parameter info</param>
    /// <returns></returns>
    public virtual bool CompileTimeValidate(ParameterInfo pi)
    {
      return true;
    }

    /// <summary>
    /// Perform assert for given parameter
    /// </summary>
    /// <param name="pi">Parameter/param info</param>
    /// <param name="value">Actual value</param>
    public abstract void Assert(ParameterInfo pi, object value);
    
    /// <summary>
    /// Get whether paramater is retval
    /// </summary>
    /// <param name="pi">Parameter info</param>
    /// <returns>True if retval</returns>
    protected bool IsRetval(ParameterInfo pi)
    {
      var method = pi.Member as MethodInfo;
      return method != null && method.ReturnParameter == pi;
    }
    #endregion
  }
}
