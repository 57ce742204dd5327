using System;
using System.Reflection;

namespace Selvadex.Core.Assertion.Attributes
{
	/// <summary>
	/// Represents an assertion attribute that asserts given value is instance of a provided type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class AssertInstanceOfAttribute : ParamAssertAttribute
	{		
		/// <summary>		
		/// Initializes a new instance of the <see cref="AssertInstanceOfAttribute"/> class.		
		/// </summary>		
		/// <param name="derivedType">Type of the derived.</param>		
		public AssertInstanceOfAttribute(Type derivedType)
		{			
			DerivedType = derivedType;		
		}		
		/// <summary>		
		/// Gets or sets the type of the derived.		
		/// </summary>		
		/// <value>The type of the derived.</value>		
		public Type DerivedType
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
			if (value != null)
			{				
				Type valueAsType = value as Type;				
				if (valueAsType != null && !DerivedType.IsAssignableFrom(valueAsType) || valueAsType == null && !DerivedType.IsInstanceOfType(value))					
					throw new ArgumentException(string.Format(String.IsNullOrEmpty(Message) ? Resources.Exceptions.ASSERT_PARAM_MUST_BE_INSTANCE_OF : Message, DerivedType.FullName), pi.Name);				
				}		
			}	
		}
	}
