/*
 * Runs a fixed list of metadata entity validators in order against the same entity and
 * ValidationResult, so their errors collect in one result.
 */
using System.Collections.Generic;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Metadata.Validators
{
    public class CompositeMetadataEntityValidator : IMetadataEntityValidator
    {
        private readonly IList<IMetadataEntityValidator> validators;

        public CompositeMetadataEntityValidator(IEnumerable<IMetadataEntityValidator> validators)
        {
            // Copies the validators, so later changes to the passed collection have no effect.
            this.validators = new List<IMetadataEntityValidator>(validators);
        }

        public CompositeMetadataEntityValidator(params IMetadataEntityValidator[] validators)
        {
            this.validators = new List<IMetadataEntityValidator>(validators);
        }

        public virtual void Validate(object entity, EntityUIMetadata entityUIMetadata, ValidationResult validationResult)
        {
            // Every validator runs, with no early stop when errors are found. An exception from
            // one stops those after it.
            foreach (IMetadataEntityValidator validator in validators)
            {
                validator.Validate(entity, entityUIMetadata, validationResult);
            }
        }

        public virtual void Validate(object entity, IEntityUIMetadataProvider entityUIMetadataProvider, ValidationResult validationResult)
        {
            foreach (IMetadataEntityValidator validator in validators)
            {
                validator.Validate(entity, entityUIMetadataProvider, validationResult);
            }
        }
    }
}
