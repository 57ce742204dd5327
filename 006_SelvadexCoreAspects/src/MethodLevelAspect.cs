using System;
using System.Reflection;

namespace Selvadex.Core.Aspects
{
    /// <summary>
    /// An aspect applied to a method; it is initialized at run time with the method it advises.
    /// </summary>
    [Serializable]
    public abstract class MethodLevelAspect : Aspect
    {
        [NonSerialized]
        private MethodBase method;

        /// <summary>
        /// Gets the method the aspect was initialized with; otherwise <b>null</b>.
        /// </summary>
        public MethodBase Method
        {
            get { return method; }
        }

        /// <summary>
        /// Validates that the aspect can be applied to the method.
        /// </summary>
        public virtual bool CompileTimeValidation(MethodBase method)
        {
            return true;
        }

        /// <summary>
        /// Initializes the aspect with the method it advises.
        /// </summary>
        public virtual void RuntimeInitialization(MethodBase method)
        {
            this.method = method;
        }
    }

    /// <summary>
    /// An aspect that runs at the boundaries of a method: on entry, success, exception and exit.
    /// </summary>
    [Serializable]
    public abstract class BoundaryMethodAspect : MethodLevelAspect
    {
        protected BoundaryMethodAspect(MethodBoundaryStage stages)
        {
            Stages = stages;
            CanApplyToAsyncMethod = true;
        }

        public MethodBoundaryStage Stages { get; set; }

        public bool CanApplyToAsyncMethod { get; set; }

        public virtual void OnEnter(MethodExecutionEventArgs eventArgs)
        {
        }

        public virtual void OnSuccess(MethodExecutionEventArgs eventArgs)
        {
        }

        public virtual void OnException(MethodExecutionEventArgs eventArgs)
        {
        }

        public virtual void OnExit(MethodExecutionEventArgs eventArgs)
        {
        }
    }

    /// <summary>
    /// Stages of a method at which a boundary aspect runs.
    /// </summary>
    [Flags]
    public enum MethodBoundaryStage
    {
        Enter = 1,
        Entry = Enter,
        OnEntry = Enter,
        Before = Enter,
        Invocation = Enter,
        Success = 2,
        Exception = 4,
        OnException = Exception,
        Exit = 8,
        OnExit = Exit,
        Interruption = 16,
        TryFinally = Enter | Exit,
        AllExceptInterruption = Enter | Success | Exception | Exit,
        All = AllExceptInterruption | Interruption,
        Vars = All
    }

    /// <summary>
    /// The state of one execution of an advised method, shared by its aspects.
    /// </summary>
    public class MethodExecutionEventArgs : EventArgs
    {
        private System.Collections.Generic.IDictionary<object, object> customData;

        public MethodExecutionEventArgs(object instance, object[] arguments, MethodBase method)
        {
            Instance = instance;
            Arguments = arguments;
            Method = method;
        }

        public object Instance { get; private set; }

        public object[] Arguments { get; private set; }

        public MethodBase Method { get; private set; }

        public object ReturnValue { get; set; }

        /// <summary>
        /// Gets or sets the exception the method threw; setting it to <b>null</b> swallows it.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Gets or sets whether the execution was interrupted, so that the remaining handlers do nothing.
        /// </summary>
        public bool Interrupt { get; set; }

        public System.Collections.Generic.IDictionary<object, object> CustomData
        {
            get { return customData ?? (customData = new System.Collections.Generic.Dictionary<object, object>()); }
        }
    }
}
