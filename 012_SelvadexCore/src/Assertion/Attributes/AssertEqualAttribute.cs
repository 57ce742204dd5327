using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represents an assertion attribute that asserts given value is equal to a provided one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AssertEqualAttribute : ParamAssertAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AssertEqualAttribute"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public AssertEqualAttribute(Object value)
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
			if (!Object.Equals(value, Value)) throw new ArgumentException(String.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_PARAM_MUST_BE_EQUAL_TO : Message, Value), pi.Name);
		}
	}
}
