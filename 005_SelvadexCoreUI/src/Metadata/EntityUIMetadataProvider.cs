/*
 * Caches one default EntityUIMetadata per entity type for the whole process and hands out that
 * same instance on every later request. Caption helpers fetch the cached metadata and ask it for a
 * caption in the given resource mode.
 */
using System;
using System.Collections.Generic;

namespace Selvadex.Core.UI.Metadata
{
    public static class EntityUIMetadataProvider
    {
        #region Fields
        private static readonly IDictionary<Type, EntityUIMetadata> metadataMap = new Dictionary<Type, EntityUIMetadata>();

        #endregion

        #region Methods
        public static EntityUIMetadata GetDefault<TEntity>()
        {
            return GetDefault(typeof(TEntity));
        }

        public static EntityUIMetadata GetDefault(Type entityType)
        {
            // The shared dictionary is locked so that concurrent first requests for a type build
            // and add only one entry.
            lock (metadataMap)
            {
                EntityUIMetadata uiMetadata;
                if (!metadataMap.TryGetValue(entityType, out uiMetadata))
                {
                    // Cache the created metadata
                    metadataMap.Add(entityType, uiMetadata = EntityUIMetadata.CreateDefault(entityType));
                }
                return uiMetadata;
            }
        }

        public static string GetCaption<TEntity>(string resourceMode = null)
        {
            return GetDefault(typeof (TEntity)).GetCaption(resourceMode);
        }

        public static string GetMemberCaption<TEntity>(string memberName, string resourceMode = null)
        {
            // The dictionary indexer throws KeyNotFoundException if the type's metadata has no
            // member with this name.
            return GetDefault(typeof(TEntity)).Members[memberName].GetCaption(resourceMode);
        }

        public static string GetCaption(Type entityType, string resourceMode = null)
        {
            return GetDefault(entityType).GetCaption(resourceMode);
        }

        #endregion
    }
}
