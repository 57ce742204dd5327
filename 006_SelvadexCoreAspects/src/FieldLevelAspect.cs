using System;

namespace Selvadex.Core.Aspects
{
    /// <summary>
    /// Represents an aspect that observes the initialization sequence of a specific field.
    /// </summary>
    [Serializable]
    public abstract class FieldLevelAspect : Aspect
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldLevelAspect"/> class.
        /// </summary>
        /// <param name="stages">The stages of a field on which the aspect should be applied.</param>
        protected FieldLevelAspect(FieldStage stages)
        {
            Stages = stages;
            multiTarget = MultiTarget.AnyMethod;
            multiTargetAttributes = MultiTargetAttributes.Any;
        }

        [NonSerialized]
        private System.Reflection.FieldInfo field;

        /// <summary>
        /// Gets the field the aspect was initialized with; otherwise <b>null</b>.
        /// </summary>
        public System.Reflection.FieldInfo Field
        {
            get { return field; }
        }

        public FieldStage Stages { get; protected set; }

        /// <summary>
        /// When implemented by an inherited class, performs build-time validation of a field
        /// to be advised.
        /// </summary>
        /// <param name="field">The field that should be advised.</param>
        /// <returns>
        /// True if the aspect succeeded in being applied to the field, otherwise false.
        /// </returns>
        public virtual bool CompileTimeValidation(System.Reflection.FieldInfo field)
        {
            return true;
        }

        /// <summary>
        /// When implemented by an inherited class, performs run-time initialization of the aspect.
        /// </summary>
        /// <param name="field">The field that should be advised.</param>
        public virtual void RuntimeInitialization(System.Reflection.FieldInfo field)
        {
            this.field = field;
        }

        /// <summary>
        /// Method invoked on the initialization of a target field.
        /// </summary>
        /// <param name="e">Event arguments specifying which method
        /// is being intercepted, which is arguments of the current execution, etc.</param>
        public virtual void OnFieldInitialize(MethodExecutionEventArgs e)
        {
            //do nothing
        }
    }

    /// <summary>
    /// Field stages where a field-level aspect can be applied.
    /// </summary>
    [Flags]
    public enum FieldStage
    {
        /// <summary>
        /// Interception of field initialization.
        /// </summary>
        FieldOnInitialize = 1,

    }
}
