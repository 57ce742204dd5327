/*
 * Fluent helpers for adjusting EntityUIMetadata from typed lambdas. Member turns the lambda into
 * member path text, fetches that entry, and throws when it is absent. The other helpers set one
 * setting on the found member, or on the entity itself for ReadOnly without a lambda. They return
 * the same EntityUIMetadata so that calls can be chained.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace Selvadex.Core.UI.Metadata.Helpers
{
    public static class MetadataExtensions
    {
        public static MemberUIMetadata Member<TModel>(this EntityUIMetadata entityUIMetadata,
                                                      Expression<Func<TModel, Object>> expression)
        {
            LambdaExpression lambdaExpression = expression;
            // A lambda typed to return Object wraps a value-type member in a Convert node.
            // Stripping these unary nodes lets GetExpressionText see the member access itself.
            // Example: for an int Age, x => x.Age has the body Convert(x.Age), which becomes x.Age
            // and yields "Age".
            while (lambdaExpression.Body is UnaryExpression)
            {
                lambdaExpression =
                    Expression.Lambda(((UnaryExpression) lambdaExpression.Body).Operand);
            }
            String member = ExpressionHelper.GetExpressionText(lambdaExpression);
            // The indexer gives null for an unknown path, and this is turned into an
            // ArgumentException that names the member.
            if (entityUIMetadata[member] == null)
            {
                throw new ArgumentException("Member '" + member + "' not found in EntityUIMetadata.");
            }
            return entityUIMetadata[member];
        }

        public static EntityUIMetadata Visible<TModel>(this EntityUIMetadata entityUIMetadata,
                                                       Expression<Func<TModel, Object>> expression,
                                                       Boolean visible = true)
        {
            Member(entityUIMetadata, expression).Visible = visible;
            return entityUIMetadata;
        }

        public static EntityUIMetadata Required<TModel>(this EntityUIMetadata entityUIMetadata,
                                                        Expression<Func<TModel, Object>> expression,
                                                        Boolean isRequired = true)
        {
            Member(entityUIMetadata, expression).IsRequired = isRequired;
            return entityUIMetadata;
        }

        public static EntityUIMetadata Editable<TModel>(this EntityUIMetadata entityUIMetadata,
                                                        Expression<Func<TModel, Object>> expression,
                                                        MemberEditMode editMode = MemberEditMode.Editable)
        {
            Member(entityUIMetadata, expression).EditMode = editMode;
            return entityUIMetadata;
        }

        public static EntityUIMetadata Disabled<TModel>(this EntityUIMetadata entityUIMetadata,
                                                        Expression<Func<TModel, Object>> expression)
        {
            Member(entityUIMetadata, expression).EditMode = MemberEditMode.Disabled;
            return entityUIMetadata;
        }

        public static EntityUIMetadata ReadOnly<TModel>(this EntityUIMetadata entityUIMetadata,
                                                        Expression<Func<TModel, Object>> expression = null)
        {
            // Without a lambda, the whole entity is set to read-only rather than a single member.
            if (expression != null)
            {
                Member(entityUIMetadata, expression).EditMode = MemberEditMode.ReadOnly;
            }
            else
            {
                entityUIMetadata.EditMode = MemberEditMode.ReadOnly;
            }
            return entityUIMetadata;
        }
    }
}
