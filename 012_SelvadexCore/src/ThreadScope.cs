using System;
using System.Diagnostics;

namespace Selvadex.Core
{
    /// <summary>
    /// Abstract base implementation class for thread context scoping pattern.
    /// </summary>
    /// <typeparam name="TTargetType">The type of the target instance this scope manage.</typeparam>
    public abstract class ThreadScope<TTargetType> : DisposableScope<TTargetType>
        where TTargetType : class
    {
        #region Protected Variables

        /// <summary>
        /// Stores the current scope for each thread.
        /// </summary>
        [ThreadStatic]
        protected static TTargetType current = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the current scope of this type on this thread.
        /// </summary>
        public static TTargetType Current { [DebuggerStepThrough] get { return current; } }

        /// <summary>
        /// Acces to the storage of the current scope of this scoping type.
        /// </summary>
        protected override TTargetType CurrentInstance
        {
            get { return current; }
            set { current = value; }
        }

        #endregion
    }
}
