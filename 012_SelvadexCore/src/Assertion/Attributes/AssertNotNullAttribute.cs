using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represent a contract assertion attribute that throws an exception when the parameter 
	/// or return value it decorates is null.	
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class AssertNotNullAttribute : ParamAssertAttribute
	{		
		/// <summary>
		/// Asserts parameters value.
		/// </summary>
		/// <param name="pi">The parameter info.</param>
		/// <param name="value">The value.</param>
		public override void Assert(ParameterInfo pi, Object value)
		{			
			if (value == null) throw new ArgumentNullException(pi.Name, GetMessage(pi));		
		}

		protected string GetMessage(ParameterInfo pi)
        {           
			if (!String.IsNullOrEmpty(Message)) return Message;
        	return IsRetval(pi) ? Resources.Exceptions.ASSERT_RETVAL_MUST_NOT_BE_NULL : string.Format(Resources.Exceptions.ASSERT_PARAM_MUST_NOT_BE_NULL, pi.Name);
        }
	}
}
