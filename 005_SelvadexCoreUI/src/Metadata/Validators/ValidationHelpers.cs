/*
 * Extension methods that run a metadata validator with a fresh ValidationResult and finish with
 * Check(false), so callers need not create or pass a result object themselves.
 */
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Metadata.Validators
{
    public static class ValidationHelpers
    {
        [Log]
        [Assert(DefaultAssertType = DefaultAssertType.ArgumentMustExist)]
        public static void Validate([AssertNotNull] this IMetadataEntityValidator validator, object entity,
                                    EntityUIMetadata entityUIMetadata)
        {
            var validationResult = new ValidationResult();
            validator.Validate(entity, entityUIMetadata, validationResult);
            // The result is local and never returned, so its only effect on the caller is whatever
            // Check(false) does with the collected findings.
            validationResult.Check(false);
        }

        [Log]
        [Assert(DefaultAssertType = DefaultAssertType.ArgumentMustExist)]
        public static void Validate([AssertNotNull] this IMetadataEntityValidator validator, object entity,
                                    IEntityUIMetadataProvider entityUIMetadataProvider)
        {
            var validationResult = new ValidationResult();
            validator.Validate(entity, entityUIMetadataProvider, validationResult);
            validationResult.Check(false);
        }
    }
}
