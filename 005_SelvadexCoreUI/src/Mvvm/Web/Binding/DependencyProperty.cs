/*
 * Wraps a getter and an optional setter as one typed value, so bindings can read and write model
 * or view state without knowing where it lives.
 */
using System;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Binding {

    public class DependencyProperty<T>
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;

        /// <summary>
        /// Both constructors run the assert aspect's entry hook before storing the delegates; the
        /// static constructor prepares those hooks for each constructor.
        /// </summary>
        [AssertAttribute]
        public DependencyProperty(Func<T> getter, Action<T> setter)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { getter, setter }, null);
            WovenAspects.AssertAttribute_121.OnEnter(eventArgs);
            this.getter = getter;
            this.setter = setter;
        }

        [AssertAttribute]
        public DependencyProperty(Func<T> getter)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { getter }, null);
            WovenAspects.AssertAttribute_122.OnEnter(eventArgs);
            this.getter = getter;
        }

        /// <summary>
        /// True when the property was built with the getter-only constructor.
        /// </summary>
        public bool IsReadOnly { get { return setter == null; } }

        public T Value {
            get { return getter(); }
            set { 
                // Writes to a read-only property are silently dropped rather than failing.
                if (setter != null) {
                    setter(value);
                }
            }
        }

        static DependencyProperty()
        {
            ((MethodLevelAspect) WovenAspects.AssertAttribute_122).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(DependencyProperty<>), ".ctor", @"Void .ctor(System.Func`1[T])"));
            ((MethodLevelAspect) WovenAspects.AssertAttribute_121).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(DependencyProperty<>), ".ctor", @"Void .ctor(System.Func`1[T], System.Action`1[T])"));
        }
    }
}
