/*
 * Checks a method's arguments before its body runs. It is a method-boundary aspect bound to the
 * Enter stage. CompileTimeValidation rejects methods with no parameters and lets each parameter's
 * ParamAssertAttribute check that it fits its parameter. RuntimeInitialization caches those
 * attributes per parameter and builds one default assertion. OnEnter then passes each argument, by
 * index, to ProcessParameter. A parameter with no assertion attributes gets the default check
 * chosen by DefaultAssertType, which is NotNull unless set otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Assertion.Attributes
{
    /// <summary>
    /// The <see cref="AssertAttribute"/> class checks the arguments of the method it adorns
    /// against the parameter assertion attributes before the method body runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property,
    AllowMultiple = false, Inherited = false)]
    [Serializable]
    public class AssertAttribute : BoundaryMethodAspect
    {
        public const int ASSERT_PRIORITY = 1000;

        /// <summary>
        /// Not serialized, so it stays null until RuntimeInitialization fills it, and OnEnter must
        /// not run before that call.
        /// </summary>
        [NonSerialized]
        private IList<ParameterAttributes> parameterAttributes;
        [NonSerialized]
        private ParamAssertAttribute defaultParameterAttribute;
        /// <summary>
        /// Serialized with the aspect, unlike the two fields above. It is read only when
        /// RuntimeInitialization builds the default attribute, so changing it later does not change
        /// the cached default.
        /// </summary>
        private DefaultAssertType defaultAssertType = DefaultAssertType.NotNull;

        /// <summary>
        /// Binding to the Enter stage makes the checks run before the method body.
        /// </summary>
        public AssertAttribute()
            : base(MethodBoundaryStage.Enter)
        { }

        public DefaultAssertType DefaultAssertType
        {
            get { return defaultAssertType; }
            set { defaultAssertType = value; }
        }

        public override int Priority
        {
            get { return ASSERT_PRIORITY; }
        }

        public override void RuntimeInitialization(MethodBase method)
        {
            base.RuntimeInitialization(method);

            // Holds one entry per parameter, in declaration order, so entry i lines up with
            // argument i in OnEnter.
            parameterAttributes = new List<ParameterAttributes>();

            // Collect all parameter info
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                parameterAttributes.Add(new ParameterAttributes
                {
                    Info = parameters[i],
                    Attributres = parameters[i].GetCustomAttributes(typeof(ParamAssertAttribute), true)
                });
            }

            defaultParameterAttribute = CreateDefaultAssertAttribute();
        }

        public override bool CompileTimeValidation(MethodBase method)
        {
            // For a method with no parameters this prints a warning and returns false, and the
            // base validation is skipped.
            if (method.GetParameters().Length == 0)
            {
                Console.WriteLine(String.Format("WARNING: Applying Assert attribute to method without parameters is not meaningful. No code is injected. Target: {0}:{1}", method.DeclaringType.FullName, method.Name));
                return false;
            }

            // Collect all parameter info
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                foreach (ParamAssertAttribute attribute in parameters[i].GetCustomAttributes(typeof(ParamAssertAttribute), true))
                {
                    // An attribute may throw AssertTargetException here, for example
                    // AssertNotEmpty placed on a non-string parameter. The boolean it returns is
                    // ignored.
                    attribute.CompileTimeValidate(parameters[i]);
                }
            }

            return base.CompileTimeValidation(method);
        }

        public override void OnEnter(MethodExecutionEventArgs eventArgs)
        {
            // Skipped entirely when the event arguments are already marked as interrupted.
            if (!eventArgs.Interrupt)
            {
                for (int i = 0; i < parameterAttributes.Count; i++)
                {
                    ProcessParameter(i, ((object[])eventArgs.Arguments)[i]);
                }
            }
        }

        protected void ProcessParameter(int index, object value)
        {
            ParameterAttributes paramAttributes = parameterAttributes[index];

            // Apply the default attribute
            if (paramAttributes.Attributres.Length == 0)
            {
                defaultParameterAttribute.Assert(paramAttributes.Info, value);
                return;
            }

            // Apply custom attributes
            foreach (ParamAssertAttribute atribute in paramAttributes.Attributres)
            {
                atribute.Assert(paramAttributes.Info, value);
            }
        }

        protected ParamAssertAttribute CreateDefaultAssertAttribute()
        {
            switch (DefaultAssertType)
            {
                case DefaultAssertType.NoAssert:
                    return new NoAssertAttribute();
                case DefaultAssertType.NotNull:
                // ArgumentMustExist gets the same not-null check as NotNull.
                case DefaultAssertType.ArgumentMustExist:
                    return new AssertNotNullAttribute();
                case DefaultAssertType.NotNullEmpty:
                    return new AssertNotNullEmptyAttribute();
                case DefaultAssertType.Null:
                    return new AssertNullAttribute();
            }

            return null;
        }

        #region Embeded Classes

        /// <summary>
        /// Pairs a parameter with its ParamAssertAttribute instances, inherited ones included.
        /// </summary>
        protected struct ParameterAttributes
        {
            public ParameterInfo Info;
            public Object[] Attributres;
        }

        #endregion
    }
}
