/*
 * Measures wall-clock time: the start is taken when the scope is built and the finish at Dispose,
 * so Delta stays null until Dispose is called, and a second Dispose moves the finish.
 */
using System;

namespace Selvadex.Core.Utils
{
    public class PerformanceScope : IDisposable
    {
        public PerformanceScope()
        {
            Started = DateTime.Now;
        }

        public DateTime Started { get; private set; }

        public DateTime? Finished { get; private set; }

        public TimeSpan? Delta
        {
            get
            {
                return Finished == null ? (TimeSpan?) null : Finished.Value - Started;
            }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Finished = DateTime.Now;
        }

        #endregion
    }
}
