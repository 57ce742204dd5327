using System;
using System.Linq;
using System.Reflection;

using Selvadex.Core.Utils;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represents an assertion attribute that asserts given value either equals to a provided value or is contained in a provided array.
	/// Note! When value is an array, it does NOT make sure elements of the value are contained in Value array provided but rather checks that value (as an array) exists in Value array.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AssertInAttribute : ParamAssertAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AssertInAttribute"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public AssertInAttribute(Object value)
		{
			Value = value;
		}

		public Object Value
		{ get; set; }

		/// <summary>
		/// Asserts parameters value.
		/// </summary>
		/// <param name="pi">The pi.</param>
		/// <param name="value">The value.</param>
		public override void Assert(ParameterInfo pi, Object value)
		{
			Array valueArray = Value as Array; 

			if (valueArray != null)
			{
				if (!valueArray.OfType<Object>().Any(o => o.Equals(value)))
					throw new ArgumentException(string.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_PARAM_MUST_BE_IN : Message, StringUtils.Join(", ", valueArray.Length, i => valueArray.GetValue(i).ToString())), pi.Name);
			}
			else if (!Object.Equals(value, Value)) 
			    throw new ArgumentException(String.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_PARAM_MUST_BE_EQUAL_TO : Message, Value), pi.Name);
		}
	}
}
