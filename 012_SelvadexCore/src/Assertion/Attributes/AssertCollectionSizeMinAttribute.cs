/*
 * Rejects an ICollection argument that has fewer than Value elements. Non-collections are rejected
 * too, and null passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{	
	[AttributeUsage(AttributeTargets.Parameter)]	
	public class AssertCollectionSizeMinAttribute : ParamAssertAttribute
	{		
		public AssertCollectionSizeMinAttribute(int value)
		{			
			Value = value;		
		}		
		public int Value
		{ get; set; }		
		public override void Assert(ParameterInfo pi, Object value)
		{			
			if (value == null) return;			
			ICollection collection = value as ICollection;
			if (!(value is ICollection))
				throw new ArgumentException(string.Format(Resources.Exceptions.ASSERT_PARAM_MUST_BE_INSTANCE_OF, "ICollection"), pi.Name);
			// With Value 2, a count of 2 passes and a count of 1 throws. A Value of 0 or less
			// never fails.
			if (collection.Count < Value)
				throw new ArgumentException(string.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_COLLECTION_SIZE_MINIMUM : Message, Value), pi.Name);
		}
	}}
