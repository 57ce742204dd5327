using System;
using System.Diagnostics;

namespace Selvadex.Core
{
    /// <summary>
    /// Abstract base implementation class for dispoasable scoping pattern.
    /// </summary>
    /// <typeparam name="TTargetType">The type of the target instance this scope manage.</typeparam>
    public abstract class DisposableScope<TTargetType>
        : IDisposable
        where TTargetType : class
    {
        #region Protected Fields and Properties

        /// <summary>
        /// Stores he parent element of this scope.
        /// </summary>
        protected TTargetType parent;

        /// <summary>
        /// Gets or sets the current instance of the actual scope.
        /// </summary>
        protected abstract TTargetType CurrentInstance { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the parent scope instance of this scope instance. It can be null if in this scope is the first scope of the type.
        /// </summary>
        public TTargetType Parent { [DebuggerStepThrough] get { return this.parent; } }

        /// <summary>
        /// Indicates whether this instance has disposed or not.
        /// </summary>
        public bool IsDisposed { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Point of the destructor.
        /// </summary>
        public virtual void Dispose()
        {
            if (IsDisposed) {
                throw new NotSupportedException(string.Format(Resources.Exceptions.DISPOSABLE_ALREADY_DISPOSED, GetType().FullName));
            }

            CurrentInstance = parent;
            IsDisposed = true;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// It initializes the instance of this scope.
        /// </summary>
        protected void InitializeScope()
        {
            parent = CurrentInstance;
            CurrentInstance = this as TTargetType;
        }

        #endregion
    }

    
}
