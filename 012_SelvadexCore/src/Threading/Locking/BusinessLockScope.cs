/*
 * Holds a named business lock for the lifetime of a scope that flows through async calls. A create
 * method asks the DAO for a lock on a value, retrying every 500 ms when waiting is allowed. It
 * throws BusinessLockException if no lock is obtained and otherwise wraps the lock in a new scope,
 * whose Dispose releases it through the same DAO. A nested request for a value already held by the
 * current scope or a parent gets a scope without a lock, so only the outermost scope releases it.
 */
using Selvadex.Core.Exceptions;
using System;
using System.Threading.Tasks;

namespace Selvadex.Core.Threading.Locking
{
    public interface IBusinessLock
    {
        string Value { get; }
    }

    public interface IBusinessLockDao<TEntity>
    {
        /// <summary>
        /// The create methods treat a null result as a failed attempt, then retry or throw.
        /// </summary>
        TEntity AcquireNewBusinessLock(string value, DateTime? validTo = null);
        Int32 ReleaseBusinessLock(string value);
    }

    [Serializable]
    public class BusinessLockException : ApplicationException
    {
        public BusinessLockException()
        {
        }

        public BusinessLockException(string message)
            : base(message)
        {
        }

        public BusinessLockException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected BusinessLockException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    public class BusinessLockScope<TLockEntity> : AsyncScope<BusinessLockScope<TLockEntity>> where TLockEntity : IBusinessLock
    {
        protected readonly IBusinessLockDao<TLockEntity> businessLockDao;
        protected TLockEntity businessLock;
        protected string hodnota;

        /// <summary>
        /// Protected, so scopes come only from the create methods. A default lock marks a nested
        /// scope whose Dispose releases nothing.
        /// </summary>
        protected BusinessLockScope(string hodnota, IBusinessLockDao<TLockEntity> businessLockDao, TLockEntity businessLock)
        {
            this.hodnota = hodnota;
            this.businessLockDao = businessLockDao;
            this.businessLock = businessLock;
            InitializeScope();
        }

        /// <summary>
        /// Waits with Task.Delay instead of blocking the thread. With noWait true, the default,
        /// exactly one attempt is made. Otherwise waitTimeout is in seconds and is checked after
        /// each failed attempt. For example, with waitTimeout 2, attempts run about every 500 ms
        /// plus the DAO call time and stop once more than 2 seconds have passed since the first.
        /// </summary>
        public static async Task<BusinessLockScope<TLockEntity>> CreateBusinessLockScopeAsync(IBusinessLockDao<TLockEntity> businessLockDao, string hodnota, Boolean noWait = true,
            Int32 waitTimeout = 60, DateTime? validTo = null)
        {
            // Re-entrant request: the value is already locked somewhere in the current scope
            // chain, so no second lock is acquired.
            if (Current?.IsScopeForValue(hodnota) == true)
            {
                return new BusinessLockScope<TLockEntity>(hodnota, businessLockDao, default(TLockEntity));
            }

            var started = DateTime.Now;
            var first = true;
            TLockEntity businessLock;
            do
            {
                if (!first)
                {
                    await Task.Delay(500);
                }
                else
                {
                    first = false;
                }
                businessLock = businessLockDao.AcquireNewBusinessLock(hodnota, validTo);
                if (businessLock != null || noWait)
                {
                    break;
                }
                var now = DateTime.Now;
                var interval = now.Subtract(started);
                if (interval.TotalSeconds > waitTimeout)
                {
                    break;
                }
            }
            while (true);

            // Reached after a failed single attempt or after the wait has run out.
            if (businessLock == null)
            {
                throw new BusinessLockException("Access denied due to business lock with value " + hodnota);
            }
            return new BusinessLockScope<TLockEntity>(hodnota, businessLockDao, businessLock);
        }

        /// <summary>
        /// Blocking twin of CreateBusinessLockScopeAsync with the same rules. It sleeps the calling
        /// thread between attempts.
        /// </summary>
        public static BusinessLockScope<TLockEntity> CreateBusinessLockScope(IBusinessLockDao<TLockEntity> businessLockDao, string hodnota, Boolean noWait = true,
            Int32 waitTimeout = 60, DateTime? validTo = null)
        {
            if (Current?.IsScopeForValue(hodnota) == true)
            {
                return new BusinessLockScope<TLockEntity>(hodnota, businessLockDao, default(TLockEntity));
            }

            var started = DateTime.Now;
            var first = true;
            TLockEntity businessLock;
            do
            {
                if (!first)
                {
                    System.Threading.Thread.Sleep(500);
                }
                else
                {
                    first = false;
                }
                businessLock = businessLockDao.AcquireNewBusinessLock(hodnota, validTo);
                if (businessLock != null || noWait)
                {
                    break;
                }
                var now = DateTime.Now;
                var interval = now.Subtract(started);
                if (interval.TotalSeconds > waitTimeout)
                {
                    break;
                }
            }
            while (true);

            if (businessLock == null)
            {
                throw new BusinessLockException("Access denied due to business lock with value " + hodnota);
            }
            return new BusinessLockScope<TLockEntity>(hodnota, businessLockDao, businessLock);
        }

        public override void Dispose()
        {
            // A nested scope holds no lock and skips the release. The release uses the lock
            // entity's own Value, and the base teardown runs afterwards.
            if (businessLock != null)
            {
                businessLockDao.ReleaseBusinessLock(businessLock.Value);
            }

            base.Dispose();
        }
        
        protected bool IsScopeForValue(string value)
        {
            // Walks up the Parent chain, so a value locked by any enclosing scope counts, not just
            // one locked by the innermost scope.
            return hodnota == value || (Parent?.IsScopeForValue(value) == true);
        }
    }

}
