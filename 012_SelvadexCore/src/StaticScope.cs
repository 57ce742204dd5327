using System.Diagnostics;

namespace Selvadex.Core
{
    /// <summary>
    /// Abstract base implementation class for static context scoping pattern.
    /// </summary>
    /// <typeparam name="TTargetType">The type of the target instance this scope manage.</typeparam>
    public abstract class StaticScope<TTargetType> : DisposableScope<TTargetType>
        where TTargetType : class
    {
        #region Protected Variables

        /// <summary>
        /// Stores the current scope for all threads.
        /// </summary>
        protected static TTargetType current = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the current scope of this type for all threads.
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
