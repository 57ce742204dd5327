/*
 * Aspect attribute that gives each call of the marked method or type its own cache for as long as
 * the call runs. OnEnter builds a Cache, optionally over a storage object created by reflection
 * from StorageType, and stores it in the call's CustomData keyed by this attribute instance.
 * OnExit looks it up under the same key and disposes it.
 */
using System;
using Selvadex.Core.Aspects;

namespace Selvadex.Core.Caching
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public class CacheAttribute : BoundaryMethodAspect
    {
        /// <summary>
        /// The defaults cover every target and reuse a current or parent cache, and the aspect does
        /// not apply to async methods.
        /// </summary>
        public CacheAttribute() : base(MethodBoundaryStage.All)
        {
            this.multiTarget = MultiTarget.All;
            this.multiTargetAttributes = MultiTargetAttributes.All;
            this.CacheManagementOptions = CacheManagementOptions.UseCurrentOrParent;
            CanApplyToAsyncMethod = false;
        }

        public const int ENTITY_CACHE_PRIORITY = 910;

        public override int Priority
        {
            get
            {
                return ENTITY_CACHE_PRIORITY;
            }
        }

        public CacheManagementOptions CacheManagementOptions { get; set; }
        public Type StorageType { get; set; }
        public object StorageParameter { get; set; }

        public override void OnEnter(MethodExecutionEventArgs e)
        {
            e.CustomData[this] = CreateCache();
        }

        public override void OnExit(MethodExecutionEventArgs e)
        {
            object cacheObject;
            // TryGetValue means OnExit does nothing if OnEnter stored no cache under this
            // instance.
            if (e.CustomData.TryGetValue(this, out cacheObject))
            {
                ((ICache)cacheObject).Dispose();
            }
        }

        protected ICache CreateCache()
        {
            var storage = StorageType == null ? null : CreateCacheStorage();

            if (storage == null)
            {
                return new Cache(this.CacheManagementOptions);
            }
            else
            {
                return new Cache(storage, this.CacheManagementOptions);
            }
        }

        protected ICacheStorage CreateCacheStorage()
        {
            // A non-null StorageParameter is passed as the single constructor argument; otherwise
            // StorageType's parameterless constructor is used.
            var parameters = StorageParameter == null ? new object[0] : new[] { StorageParameter };
            return (ICacheStorage)StorageType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, parameters);
        }
    }
}
