using System;
using Castle.DynamicProxy;

namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// A provider for entity UI metadata.
    /// </summary>
    public interface IEntityUIMetadataProvider
    {
        /// <summary>
        /// Gets the entity UI metadata.
        /// </summary>
        /// <param name="entityType">The target object type.</param>
        EntityUIMetadata GetEntityUIMetadata(Type entityType);

        /// <summary>
        /// Pokusí se získat metadata k entitě. Pokud entita obsahuje metadata, pak je vrátí, jinak vrací defaultní metadata k danému typu
        /// získaná z cache.
        /// </summary>
        /// <param name="entity">Entita nebo typ</param>
        /// <returns></returns>
        EntityUIMetadata GetEntityUIMetadata(object entity);
    }
}
