using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represents a contract assertion attribute 
	/// that throws an exception when a parameter, string or Guid, 
	/// it decorates is null or an empty string or empty Guid. 
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AssertNotNullEmptyAttribute : ParamAssertAttribute
	{
		/// <summary>
		/// Validates against target type and possibility to apply operation to expected type.	
		/// </summary>		
		/// <param name="pi">The paramater info.</param>
		/// <returns>value indicating succesful validation</returns>
		/// <exception cref="AssertTargetException">When validation fails.</exception>
		public override bool CompileTimeValidate(ParameterInfo pi)
		{
			if (!typeof(string).IsAssignableFrom(pi.ParameterType) && !typeof(Guid).IsAssignableFrom(pi.ParameterType) && !typeof(Guid?).IsAssignableFrom(pi.ParameterType))
				throw new AssertTargetException(String.Format(Resources.Exceptions.ASSERT_PARAMETER_TYPE_INVALID, typeof(AssertNotNullEmptyAttribute).FullName, typeof(string).FullName, typeof(Guid).FullName, pi.Member.DeclaringType.FullName, pi.Member.Name, pi.Name));
			return base.CompileTimeValidate(pi);
		}

		/// <summary>
		/// Asserts parameters value.
		/// </summary>
		/// <param name="pi">The parameter info.</param>
		/// <param name="value">The value.</param>
		public override void Assert(ParameterInfo pi, Object value)
		{
			if (value == null)
				throw new ArgumentNullException(pi.Name, String.IsNullOrEmpty(Message) ? String.Format(Resources.Exceptions.ASSERT_PARAM_MUST_NOT_BE_NULL, pi.Name) : Message);
			if (value is string && (string)value == "")
				throw new ArgumentException(String.IsNullOrEmpty(Message) ? String.Format(Resources.Exceptions.ASSERT_STRING_MUST_NOT_BE_EMPTY, pi.Name) : Message, pi.Name);
			if (value is Guid && (Guid)value == Guid.Empty)
				throw new ArgumentException(String.IsNullOrEmpty(Message) ? String.Format(Resources.Exceptions.ASSERT_STRING_MUST_NOT_BE_EMPTY, pi.Name) : Message, pi.Name);
			if (value is Guid?)
			{
				Guid? expected = ((Guid?)value);
				if (expected == Guid.Empty)
					throw new ArgumentException(String.IsNullOrEmpty(Message) ? String.Format(Resources.Exceptions.ASSERT_STRING_MUST_NOT_BE_EMPTY, pi.Name) : Message, pi.Name);
			}
		}
	}
}
