/*
 * Throws ArgumentException when a parameter's argument is not an ICollection or has zero elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{	
	[AttributeUsage(AttributeTargets.Parameter)]	
	public class AssertCollectionNotEmptyAttribute: ParamAssertAttribute
	{
		public override void Assert(ParameterInfo pi, Object value)
        {
			// Null passes, so combine it with AssertNotNull to reject null arguments.
			if (value == null) return;
			ICollection collection = value as ICollection;
			if (!(value is ICollection))
				throw new ArgumentException(string.Format(Resources.Exceptions.ASSERT_PARAM_MUST_BE_INSTANCE_OF, "ICollection"), pi.Name);
			// A custom Message is formatted with the parameter name as {0}.
			if (collection.Count == 0)
                throw new ArgumentException(string.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_COLLECTION_MUST_NOT_BE_EMPTY : Message, pi.Name));
        }
	}}
