/*
 * Validates an entity against its UI metadata by asking each member's metadata to check that
 * member. Every finding goes into the caller's ValidationResult, and the loop never stops at the
 * first. The provider overload first looks up the metadata for the entity and then runs the same
 * member loop.
 */
using System.Resources;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Metadata.Validators
{
    public class MetadataEntityValidator : IMetadataEntityValidator
    {
        private ResourceManager resourceManager;

        public ResourceManager ResourceManager
        {
            // An unset value falls back to ValidationResources.ResourceManager, so assigning null
            // restores the default.
            get { return resourceManager ?? ValidationResources.ResourceManager; }
            set { resourceManager = value; }
        }

        [Assert]
        [Log]
        public virtual void Validate(object entity, EntityUIMetadata entityUIMetadata,
                                     ValidationResult validationResult)
        {
            foreach (var memberUIMetadata in entityUIMetadata.Members.Values)
            {
                ValidateMember(entity, memberUIMetadata, validationResult);
            }
        }

        [Assert]
        [Log]
        public virtual void Validate(object entity, IEntityUIMetadataProvider entityUIMetadataProvider,
                                     ValidationResult validationResult)
        {
            var entityUIMetadata = entityUIMetadataProvider.GetEntityUIMetadata(entity);
            // An entity the provider has no metadata for passes silently and adds nothing to the
            // result.
            if (entityUIMetadata != null)
            {
                Validate(entity, entityUIMetadata, validationResult);
            }
        }

        protected virtual void ValidateMember(object entity, MemberUIMetadata memberUIMetadata,
                                              ValidationResult validationResult)
        {
            // Overridable per-member step; each member receives the resource manager resolved by
            // the property above.
            memberUIMetadata.ValidateMember(entity, validationResult, ResourceManager);
        }
    }
}
