using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{	
	/// <summary>	
	///  Represents an assertion attribute that asserts given value is not greater than a provided one.	
	/// </summary>	
	[AttributeUsage(AttributeTargets.Parameter)]	
	public class AssertMaxAttribute : ParamAssertAttribute
	{		
		/// <summary>		 
		/// Initializes a new instance of the <see cref="AssertMaxAttribute"/> class.		
		/// </summary>		
		/// <param name="value">The value.</param>		
		public AssertMaxAttribute(double value)
		{			
			Value = value;		
		}		
		/// <summary>		
		/// Gets or sets the value.		
		/// </summary>		
		/// <value>The value.</value>		
		public double Value
		{			
			get;			
			set;		
		}		
		/// <summary>		
		/// Asserts parameters value.		
		/// </summary>		
		/// <param name="pi">The pi.</param>		
		/// <param name="value">The value.</param>		
		public override void Assert(ParameterInfo pi, Object value)
		{			
			if (value == null) return;			
			
			try
			{				
				if (Convert.ToDouble(value) > Value)
					throw new ArgumentException(string.Format(
						String.IsNullOrEmpty(Message) ? 
						Resources.Exceptions.ASSERT_VALUE_MAXIMUM : 
						Message, Value), pi.Name);
			}			
			catch (ArgumentException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ArgumentException(string.Format(Resources.Exceptions.ASSERT_PARAM_MUST_BE_CONVERTIBLE_TO, "Double"), pi.Name, e);
			}		
		}	
	}
}
