namespace Selvadex.Core.Assertion.Attributes
{
  using System;
  using System.Reflection;
  using Selvadex.Core.Aspects;

  /// <summary>
  /// This class represents ReturnAssertAttribute - a method return value 
  /// assert attribute.
  /// </summary>
  [Serializable]
  [AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method,
    AllowMultiple = false, Inherited = false)]
  public class ReturnAssertAttribute : BoundaryMethodAspect
  {
    #region Inner Types

    /// <summary>
    /// Return parameter attributes and info
    /// </summary>
    protected struct ParameterAttributes
    {
      public ParameterInfo Info;
      public object[] Attributes;
    }

    #endregion

    #region Fields

    /// <summary>
    /// Return parameter attributes and info
    /// </summary>
    [NonSerialized]
    private ParameterAttributes parameterAttribute;

    /// <summary>
    /// Created default assert attribute instance
    /// </summary>
    [NonSerialized]
    private ParamAssertAttribute defaultParameterAttribute;

    /// <summary>
    /// Tells the method return value processor what to do when no additional assert
    /// attributes are applied on return value
    /// </summary>
    private DefaultAssertType defaultAssertType =
      DefaultAssertType.NotNull;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the ReturnAssertAttribute class
    /// </summary>
    public ReturnAssertAttribute()
      : base(MethodBoundaryStage.Exit)
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the DefaultAssertType
    /// </summary>
    public DefaultAssertType DefaultAssertType
    {
      get { return this.defaultAssertType; }
      set { this.defaultAssertType = value; }
    }
    /// <summary>
    /// Gets the Priority of the aspect.
    /// </summary>
    public override int Priority
    {
      get { return 999; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Perform runtime initialization of the attribute. Called once the first 
    /// time the attribute is invoked
    /// </summary>
    /// <param name="method">Method that is decorated with this attribute</param>
    public override void RuntimeInitialization(MethodBase method)
    {
      base.RuntimeInitialization(method);

      // initializes parameterd attributes. At this moment, attribite is for
      // return value only
      var mi = (MethodInfo)method;
      this.parameterAttribute = new ParameterAttributes
      {
        Info = mi.ReturnParameter,
        Attributes = mi.ReturnParameter.GetCustomAttributes(typeof(ParamAssertAttribute), true)
      };

      // create default assert attribute
      this.defaultParameterAttribute = this.CreateDefaultAssertAttribute();
    }

    /// <summary>
    /// Check if attribute has been correctly applied to a method, check parameter 
    /// attributes compile time
    /// </summary>
    /// <param name="method">Method</param>
    /// <returns>True if attribute has been correctly applied</returns>
    public override bool CompileTimeValidation(MethodBase method)
    {
      var m = (method as MethodInfo);
      if (m == null)
      {
        System.Console.WriteLine(
          string.Format(
            "WARNING: ReturnAssert attribute may be applied only to a method. No code is injected. Target: {0}:{1}",
            method.DeclaringType.FullName, method.Name));
        return false;
      }

      // no return value - wrong inccect attribute use
      if (m.ReturnParameter == null || m.ReturnType == typeof(void))
      {
        System.Console.WriteLine(
          string.Format(
            "WARNING: ReturnAssert applied to a method without return parameter. No code is injected. Target: {0}:{1}",
            method.DeclaringType.FullName, method.Name));
        return false;
      }

      // check parameter (return value) attributes
      foreach (ParamAssertAttribute pa in
        m.ReturnParameter.GetCustomAttributes(typeof(ParamAssertAttribute), true))
      {
        if (!pa.CompileTimeValidate(m.ReturnParameter))
        {
          return false;
        }
      }

      return base.CompileTimeValidation(method);
    }

    /// <summary>
    /// Method sucessfull return stage
    /// </summary>
    /// <param name="eventArgs">Event args</param>
    public override void OnSuccess(MethodExecutionEventArgs eventArgs)
    {
      if (!eventArgs.Interrupt)
      {
        this.ProcessParameter(eventArgs.ReturnValue);
      }
    }

    /// <summary>
    /// Process return valud
    /// </summary>
    /// <param name="value">Parameter value</param>
    protected void ProcessParameter(object value)
    {
      // applay parameter attributes
      if (this.parameterAttribute.Attributes.Length == 0)
      {
        this.defaultParameterAttribute.Assert(this.parameterAttribute.Info, value);
        return;
      }

      // process assert on a parameter value from attribute
      foreach (ParamAssertAttribute pa in this.parameterAttribute.Attributes)
      {
        pa.Assert(this.parameterAttribute.Info, value);
      }
    }

    /// <summary>
    /// Create default assert attribute instance
    /// </summary>
    /// <returns>Default attribute</returns>
    protected ParamAssertAttribute CreateDefaultAssertAttribute()
    {
      switch (this.DefaultAssertType)
      {
        case DefaultAssertType.NoAssert:
          return new NoAssertAttribute();
        case DefaultAssertType.NotNull:
        case DefaultAssertType.ArgumentMustExist:
          return new AssertNotNullAttribute();
        case DefaultAssertType.NotNullEmpty:
          return new AssertNotNullEmptyAttribute();
        case DefaultAssertType.Null:
          return new AssertNullAttribute();
        default:
          return null;
      }
    }
    #endregion
  }
}
