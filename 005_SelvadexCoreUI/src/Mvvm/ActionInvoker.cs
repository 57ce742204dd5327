using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Selvadex.Core.Utils;


namespace Selvadex.Core.UI.Mvvm
{
	/// <summary>
	/// Represents invokation of viewmodel's or presenter's action.
	/// </summary>
	public class ActionInvoker
	{
		/// <summary>
		/// Initializes a new instance of the ActionInvoker class.
		/// </summary>
		/// <param name="inputController">Viewmodel or presenter to invoke action for.</param>
		/// <param name="action">Action to invoke.</param>
		public ActionInvoker(IInputController inputController, MethodInfo action)
		{
			this.inputController = inputController;
			this.action = action;
		}

		/// <summary>
		/// Viewmodel or presenter to invoke action for.
		/// </summary>
		public IInputController InputController { [DebuggerStepThrough] get { return inputController; } }

		/// <summary>
		/// Action to invoke.
		/// </summary>
		public MethodInfo Action { [DebuggerStepThrough] get { return action; } }

		/// <summary>
		/// Invokes action for target viewmodel or presenter.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="arg">Event arguments.</param>
		/// <returns><c>ActionResult</c> instance that describes further action in the MVVM framework logic,<c>null</c>otherwise.</returns>
		public virtual ActionResult Invoke(object sender, object arg)
		{
			// Void actions, and actions that return null, yield null. A return value of another
			// type throws InvalidCastException. Exceptions thrown by the action arrive wrapped in
			// TargetInvocationException.
			return (ActionResult)Action.Invoke(InputController, GetActionParameters(sender, arg));
		}

		/// <summary>
		/// Gets a collection of parameters to pass to vierwmodel or presenter on action invocation.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="arg">Event arguments.</param>
		/// <returns>A collection of parameters to pass to vierwmodel or presenter on action invocation.</returns>
		protected object[] GetActionParameters(object sender, object arg)
		{
			ParameterInfo[] parameters = Action.GetParameters();
			object[] result;

			// If arg is an array of arguments
			if (arg is object[])
			{
				// An array of exactly the right length is passed through with no type check, so a
				// mismatch fails inside MethodInfo.Invoke.
				var args = (object[])arg;

				// If number of arguments is exactly the same as method parameters, proceed normally
				if (args.Length == parameters.Length)
					return args;

				// Otherwise try to guese where arguments should be sent and where they should be just ignored
				var resultList = new List<object>();

				// Arguments are paired by position, and any that do not fit their parameter are
				// replaced by null. Extra arguments beyond the parameter count are ignored. Example: args
				// ("a", 5) for (string, string, int) keep "a", pass null for 5, and pad to ("a", null,
				// null).
				for (int i = 0; i < Math.Min(args.Length, parameters.Length); i++)
				{
					if (args[i] == null || parameters[i].ParameterType.IsAssignableFrom(args[i].GetType()))
						resultList.Add(args[i]);
					else
						resultList.Add(null);
				}

				// Missing values are null. For a value-type parameter, MethodInfo.Invoke passes
				// that type's default instead.
				while (resultList.Count < parameters.Length)
					resultList.Add(null);

				return resultList.ToArray();
			}

			// If arg is not an array of arguments, loop through all parameters and find out how to map arg, sender or their properties to method parameter values
			result = new object[parameters.Length];
			for (int i = 0; i < result.Length; i++) {
				result[i] = GetActionParameterValue(parameters[i], sender, arg);
			}
			return result;
		}

		/// <summary>
		/// Find out how to map sender, event arguments or their properties to method parameter values.
		/// </summary>
		/// <param name="parameter">Parameter to determine value for.</param>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Event arguments.</param>
		/// <returns>Value to use as method parameter.</returns>
		protected object GetActionParameterValue(ParameterInfo parameter, object sender, object args)
		{
			// The capitalized name is used for property lookup: "orderId" becomes "OrderId".
			string parameterName = string.Concat(char.ToUpper(parameter.Name[0]).ToString(), parameter.Name.Substring(1));

			// If parameter name is sender or parameter type matches sender type, use sender
			if (parameter.Name == "sender" || (sender != null && parameter.ParameterType == sender.GetType()))
				return sender;

			// Without args, every parameter not bound to sender gets null.
			if (args == null)
				return null;

			// If paramter name is args or parameter type matches arg type, use args
			if (parameter.Name == "args" || parameter.ParameterType == args.GetType())
				return args;

			// If args instance is a dictionary (e.g. event arguments), search for its value under the key with name that matches the parameter name
			if (args is System.Collections.IDictionary)
			{
				// Dictionary keys use the parameter name as written, not capitalized.
				// Convert.ChangeType throws when the stored value cannot be converted.
				if (((System.Collections.IDictionary)args).Contains(parameter.Name))
					return Convert.ChangeType(((System.Collections.IDictionary)args)[parameter.Name], parameter.ParameterType.GetTargetType());

				return null;
			}

			// If args instance is a ValueType (e.g. supplied by constant binding), search for property value
			var argsType = args.GetType();

			// This is reached only after the exact-type check, so a parameter typed as a base type
			// or object still receives the whole args. Otherwise the first public property named
			// like the capitalized parameter supplies the value, or null when none exists.
			if (parameter.ParameterType.IsAssignableFrom(argsType))
				return args;
			else
				return argsType
					.GetProperties()
					.Where(property => parameterName == property.Name)
					.Select(property => property.GetValue(args, null))
					.FirstOrDefault();
		}

		private readonly IInputController inputController;

		private readonly MethodInfo action;
	}
}
