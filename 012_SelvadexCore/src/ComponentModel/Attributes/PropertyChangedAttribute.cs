/*
 * This aspect wraps property setters and raises PropertyChanged after a setter returns
 * successfully. CompileTimeValidation rejects types that do not implement INotifyPropertyChanged
 * or that have neither a PropertyChanged field nor an OnPropertyChanged method.
 * RuntimeInitialization caches the PropertyInfo and those members. OnEnter records the current
 * value unless AlwaysNotify is set, OnSuccess compares it with the setter argument and notifies on
 * a difference, and OnExit clears the recorded value. For open generic declaring types, the
 * lookups are repeated on the instance's runtime type.
 */
namespace Selvadex.Core.ComponentModel.Attributes
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using Selvadex.Core.Aspects;

    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property,
        AllowMultiple = false, Inherited = false)]
    public class PropertyChangedAttribute : BoundaryMethodAspect
    {
        /// <summary>
        /// This holds the value read in OnEnter for comparison in OnSuccess. It lives on the aspect
        /// instance between those two calls and is reset in OnExit.
        /// </summary>
        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private object originalValue;

        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private PropertyInfo property;

        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private FieldInfo eventField;

        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private MethodInfo eventMethod;

        /// <summary>
        /// This is true when the declaring type is an open generic definition. The cached
        /// reflection members are then not used, and each call resolves them from the instance.
        /// </summary>
        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private bool isTypeGenericDefinition;

        public PropertyChangedAttribute()
            : base(MethodBoundaryStage.Success | MethodBoundaryStage.Invocation | MethodBoundaryStage.Exit)
        {
            this.multiTarget = MultiTarget.AttributeTargets;
            this.multiTargetAttributes = MultiTargetAttributes.IncludePrivate |
                                         MultiTargetAttributes.IncludeNonPublic |
                                         MultiTargetAttributes.IncludePublic | MultiTargetAttributes.IncludeSetter;
        }

        public override int Priority
        {
            get
            {
                return 991;
            }
        }

        /// <summary>
        /// When true, OnEnter skips reading the old value and OnSuccess raises the notification
        /// even if the value is unchanged.
        /// </summary>
        public bool AlwaysNotify
        {
            get;
            set;
        }

        /// <summary>
        /// Determinates whether the specified property has supported assembly kind.
        /// </summary>
        /// <param name="method">Property to validate</param>
        public override bool CompileTimeValidation(MethodBase method)
        {
            // The warning is only written to the console. Returning false leaves this setter
            // without the aspect.
            if (!typeof(INotifyPropertyChanged).IsAssignableFrom(method.DeclaringType))
            {
                Console.WriteLine(
                     string.Format("WARNING: {0} applied to property in type not inherited from INotifyPropertyChanged. No code is injected. Target: {1}:{2}", this.GetType().Name, method.DeclaringType.FullName, this.FindProperty(method).Name));
                return false;
            }

            // No BaseType walk is made here, unlike PropertyChangingAttribute. GetField with these
            // flags does not return private fields declared in base classes, so a PropertyChanged
            // backing field inherited from a base class is not found.
            this.eventField = method.DeclaringType.GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            this.eventMethod = method.DeclaringType.GetMethod("OnPropertyChanged", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // With neither member present there is no way to raise the event, so the setter is
            // rejected.
            if (this.eventField == null && this.eventMethod == null)
            {
                Console.WriteLine(
                     string.Format("WARNING: {0} applied to property in type where neither PropertyChanged event or OnPropertyChanged method is declared. Declare this event or method. No code is injected. Target: {1}:{2}", this.GetType().Name, method.DeclaringType.FullName, this.FindProperty(method).Name));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called at run time to initialize the run-time part of the attribute.
        /// </summary>
        /// <param name="method">Method to which the current aspect is applied.</param>
        public override void RuntimeInitialization(MethodBase method)
        {
            base.RuntimeInitialization(method);

            // if class is generic definition get the property from instance
            this.property = this.FindProperty(method);
            // For an open generic declaring type, the event members are not looked up again here.
            // OnSuccess resolves them from e.Instance instead.
            this.isTypeGenericDefinition = this.property.DeclaringType.IsGenericTypeDefinition;

            if (!this.isTypeGenericDefinition)
            {
                this.eventField = method.DeclaringType.GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                this.eventMethod = method.DeclaringType.GetMethod("OnPropertyChanged", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            }
        }

        /// <summary>
        /// Executed before the method starts to execute.
        /// </summary>
        /// <param name="e">Information about the method being executed.</param>
        public override void OnEnter(MethodExecutionEventArgs e)
        {
            if (!this.AlwaysNotify)
            {
                var propertyInfo = this.property;
                if (this.isTypeGenericDefinition)
                {
                    // The property is looked up by name on the runtime type, because the
                    // PropertyInfo taken from the generic definition cannot read a closed
                    // instance.
                    propertyInfo = e.Instance.GetType().GetProperty(this.property.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                }

                this.originalValue = propertyInfo.GetValue(e.Instance, null);
            }
        }

        /// <summary>
        /// Executed when the method successfully returned.
        /// </summary>
        /// <param name="e">Information about the method being executed.</param>
        public override void OnSuccess(MethodExecutionEventArgs e)
        {
            // Arguments[0] is the setter's value argument. object.Equals compares boxed value
            // types by value and treats two nulls as equal. For example, old 5 and new 5 raise
            // nothing unless AlwaysNotify is set.
            var newValue = e.Arguments[0];
            if (this.AlwaysNotify || !object.Equals(newValue, this.originalValue))
            {
                var field = this.eventField;
                var method = this.eventMethod;
                if (this.isTypeGenericDefinition)
                {
                    field = e.Instance.GetType().GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    method = e.Instance.GetType().GetMethod("OnPropertyChanged", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                }

                // OnPropertyChanged is preferred over the field. It is invoked with a single
                // PropertyChangedEventArgs argument, so a method with a different parameter list
                // fails inside Invoke.
                if (method != null)
                {
                    method.Invoke(e.Instance, new object[] { new PropertyChangedEventArgs(this.property.Name) });
                }
                else if (field != null)
                {
                    // This raises the event through its backing delegate. A null delegate means no
                    // handlers are attached, so nothing is called.
                    var del = (Delegate)field.GetValue(e.Instance);

                    if (del != null)
                    {
                        del.DynamicInvoke(new object[] { e.Instance, new PropertyChangedEventArgs(this.property.Name) });
                    }
                }
            }
        }

        /// <summary>
        /// Executed after the method has exited, even if it has thrown an exception.
        /// </summary>
        /// <param name="e">Information about the method being executed.</param>
        public override void OnExit(MethodExecutionEventArgs e)
        {
            // Clearing the value here, on exit, stops a value recorded for one call from being
            // compared in a later call.
            this.originalValue = null;
        }

        protected PropertyInfo FindProperty(MethodBase method)
        {
            // This matches the property whose setter, public or not, is this method. It returns
            // null when no instance property on the declaring type has this method as its setter.
            return method.DeclaringType.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.GetSetMethod(true) == method);
        }
    }
}
