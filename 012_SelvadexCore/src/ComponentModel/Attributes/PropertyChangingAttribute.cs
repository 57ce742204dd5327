/*
 * This aspect wraps property setters and raises PropertyChanging before the new value is stored,
 * and only when the incoming value differs from the current one. CompileTimeValidation requires
 * INotifyPropertyChanging. RuntimeInitialization caches the PropertyInfo and finds the
 * PropertyChanging backing field, searching up through base types. OnEnter reads the old value,
 * compares it and invokes the delegate directly.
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
    public class PropertyChangingAttribute : BoundaryMethodAspect
    {
        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private PropertyInfo property;

        [NonSerialized]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        private FieldInfo eventField;

        public PropertyChangingAttribute()
            : base(MethodBoundaryStage.Invocation)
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
                return 992;
            }
        }

        /// <summary>
        /// Determinates whether the specified property has supported assembly kind.
        /// </summary>
        /// <param name="method">Property to validate</param>
        public override bool CompileTimeValidation(MethodBase method)
        {
            if (!typeof(INotifyPropertyChanging).IsAssignableFrom(method.DeclaringType))
            {
                Console.WriteLine(
                     string.Format("WARNING: {0} applied to property in type not inherited from INotifyPropertyChanging. No code is injected. Target: {1}:{2}", this.GetType().Name, method.DeclaringType.FullName, this.FindProperty(method).Name));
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

            this.property = this.FindProperty(method);
            // The search walks from the declaring type up through BaseType until a field is found.
            // GetField does not return private fields declared in base classes, so each level is
            // asked in turn. The first match wins, so a field in a more derived type takes
            // precedence.
            for (var type = method.DeclaringType; type != null && this.eventField == null; type = type.BaseType)
            {
                this.eventField = type.GetField("PropertyChanging", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            }
        }

        /// <summary>
        /// Executed before the method starts to execute.
        /// </summary>
        /// <param name="e">Information about the method being executed.</param>
        public override void OnEnter(MethodExecutionEventArgs e)
        {
            // The getter runs on every set, before the setter body writes the new value.
            var oldValue = this.property.GetValue(e.Instance, null);

            var newValue = e.Arguments[0];
            // If no PropertyChanging field was found, the setter runs with no notification at all.
            // Values are compared with object.Equals, as in PropertyChangedAttribute.
            if (!object.Equals(newValue, oldValue) && this.eventField != null)
            {
                // A null delegate means no handlers are attached.
                var del = (Delegate)this.eventField.GetValue(e.Instance);
                if (del != null)
                {
                    del.DynamicInvoke(new object[] { e.Instance, new PropertyChangingEventArgs(this.property.Name) });
                }
            }
        }

        protected PropertyInfo FindProperty(MethodBase method)
        {
            // This returns null when no instance property on the declaring type has this method as
            // its setter.
            return method.DeclaringType.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.GetSetMethod(true) == method);
        }
    }
}
