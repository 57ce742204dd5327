using System.Runtime.ExceptionServices;
using System.Threading;

namespace Selvadex.Core
{
    /// <summary>
    /// Abstractni trida pro ridici code nasledujici scope. Vyuziva mechanizmu <see cref="AsyncLocal{T}"/>, 
    /// takze je bezpecny v prostredi, kdy se sdili vlakna mezi ruznymi uzivateli, napriklad ASP.NET
    /// </summary>
    /// <typeparam name="TTargetType">Typ scopu</typeparam>
    public abstract class AsyncScope<TTargetType> : DisposableScope<TTargetType> where TTargetType : class
    {
        protected static AsyncLocal<TTargetType> current = new AsyncLocal<TTargetType>();

        public static TTargetType Current
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return current.Value;
            }
        }

        protected override TTargetType CurrentInstance
        {
            get
            {
                return current.Value;
            }
            set
            {
                current.Value = value;
            }
        }
    }
}
