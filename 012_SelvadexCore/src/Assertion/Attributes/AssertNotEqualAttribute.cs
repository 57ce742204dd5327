using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represents an assertion attribute that asserts given value is not equal to a provided one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AssertNotEqualAttribute : ParamAssertAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AssertNotEqualAttribute"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public AssertNotEqualAttribute(Object value)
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
			if (Object.Equals(value, Value)) throw new ArgumentException(String.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_PARAM_MUST_NOT_BE_EQUAL_TO : Message, Value), pi.Name);
		}
	}
}
