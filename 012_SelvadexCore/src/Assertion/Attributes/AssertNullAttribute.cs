using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represent a contract assertion attribute that throws an exception when parameter is not null.
	/// </summary>
	public class AssertNullAttribute: ParamAssertAttribute
	{
		/// <summary>
		/// Asserts parameters value.
		/// </summary>
		/// <param name="pi">The parameter info.</param>
		/// <param name="value">The value.</param>
		public override void Assert(ParameterInfo pi, Object value)
        {
            if (value != null) throw new ArgumentException(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_PARAM_MUST_BE_NULL : Message, pi.Name);
        }
	}
}
