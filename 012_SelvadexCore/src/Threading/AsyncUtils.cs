/*
 * Runs task-returning delegates synchronously by blocking on their result. Each method clears the
 * SynchronizationContext before starting the delegate, so its awaits do not try to resume on the
 * blocked context, and restores the previous context in finally. GetAwaiter().GetResult() rethrows
 * the task's own exception rather than an AggregateException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selvadex.Core.Threading
{
    public static class AsyncUtils
    {
        /// <summary>
        /// The default timeout is 90 seconds. On timeout a TimeoutException is thrown and the task
        /// is left running.
        /// </summary>
        public static T RunSynchronnously<T>(this Func<Task<T>> action, int timeoutMilliseconds = 90 * 1000)
        {           
            var oldContext = SynchronizationContext.Current;
            try
            {
                SynchronizationContext.SetSynchronizationContext(null);
                var task = action();
                if (Task.WhenAny(task, Task.Delay(timeoutMilliseconds)).GetAwaiter().GetResult() != task)
                    throw new TimeoutException();
                return task.GetAwaiter().GetResult();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        public static void RunSynchronnously(this Func<Task> action)
        {
            var oldContext = SynchronizationContext.Current;
            try
            {
                SynchronizationContext.SetSynchronizationContext(null);
                action().GetAwaiter().GetResult();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        /// <summary>
        /// A call without a timeout argument binds here, because C# prefers the overload that
        /// leaves no optional parameter omitted.
        /// </summary>
        public static T RunSynchronnously<T>(this Func<Task<T>> action)
        {
            var oldContext = SynchronizationContext.Current;
            try
            {
                SynchronizationContext.SetSynchronizationContext(null);
                var task = action();
                return task.GetAwaiter().GetResult();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }
    }
}
