using System;

namespace Selvadex.Core.Caching
{
    /// <summary>
    /// A scoped cache: a storage with the options by which it shares data with its parent cache.
    /// </summary>
    public interface ICache : ICacheStorage, IDisposable
    {
        CacheManagementOptions ManagementOptions { get; }

        ICacheStorage Storage { get; }
    }
}
