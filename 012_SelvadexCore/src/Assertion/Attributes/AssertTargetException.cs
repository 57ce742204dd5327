/*
 * Thrown by a parameter attribute's CompileTimeValidate when the attribute does not fit the
 * parameter's type.
 */
using System;

namespace Selvadex.Core.Assertion.Attributes
{
	public class AssertTargetException : Exception
	{
		public AssertTargetException(String message)
			: base(message)
		{ }

		public AssertTargetException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
