using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represents a contract assertion attribute that throws an exception when the string or Guid parameter it decorates is an empty string or empty Guid.	
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AssertNotEmptyAttribute : ParamAssertAttribute
	{		
		/// <summary>
		/// Validates against target type and possibility to apply operation to expected type.	
		/// </summary>		
		/// <param name="pi">The paramater info.</param>
		/// <returns>value indicating succesful validation</returns>
		/// <exception cref="AssertTargetException">When validation fails.</exception>
		public override bool CompileTimeValidate(ParameterInfo pi)
		{
			if (!typeof(String).IsAssignableFrom(pi.ParameterType) && !typeof(Guid).IsAssignableFrom(pi.ParameterType))
				throw new AssertTargetException(String.Format(Resources.Exceptions.ASSERT_PARAMETER_TYPE_INVALID, typeof(AssertNotEmptyAttribute).FullName, typeof(String).FullName, typeof(Guid).FullName, pi.Member.DeclaringType.FullName, pi.Member.Name, pi.Name));
			return base.CompileTimeValidate(pi);
		}

		/// <summary>
		/// Asserts parameters value.
		/// </summary>
		/// <param name="pi">The pi.</param>
		/// <param name="value">The value.</param>
		public override void Assert(ParameterInfo pi, Object value)
        {			
			if (value == null)
				return;
			if (value is string && (string) value == "")
				throw new ArgumentException(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_STRING_MUST_NOT_BE_EMPTY : Message, pi.Name);
			if (value is Guid && (Guid) value == Guid.Empty)
				throw new ArgumentException(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_STRING_MUST_NOT_BE_EMPTY : Message, pi.Name);
        }
	}
}
