using System;
using System.Reflection;
using Castle.DynamicProxy;
using Selvadex.Core.Aspects;


namespace Selvadex.Core.UI.Mvvm
{
	/// <summary>
	/// Scope for storing per-thread information about invoked action.
	/// </summary>
	public class ActionRecorder : ThreadScope<ActionRecorder>
	{
		/// <summary>
		/// Initializes a new instance of the ActionRecorder class. 
		/// This is a constructor for <c>Selvadex.Core.Aspects.ThreadScope T</c> class. 
		/// User code can not create instances of <c>Selvadex.Core.Aspects.ThreadScope T</c> manually, because the access level is defined as <c>Internal</c>. 
		/// To create scope of <c>Selvadex.Core.Aspects.ThreadScope T</c> use the <c>Start()</c> method, passing in the nessesary parameters.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">Scope for the current thread is already started.</exception>
		internal ActionRecorder()
		{
			// Auto initialization
			InitializeScope();
		}
		
		/// <summary>
		/// Action, recorded by this scope.
		/// </summary>
		public MethodInfo ActionMethod
		{
			get { return actionMethod; }
		}
		
		/// <summary>
		/// Records target method as invoked action.
		/// </summary>
		/// <param name="action">Method, invoked during intercepted action.</param>
		public void RegisterAction(MethodInfo action)
		{
			// Overwrites the stored method, so when several proxied calls happen in one scope only
			// the last one is kept.
			actionMethod = action;
		}

		/// <summary>
		/// Creates proxy instance of viewmodel or presenter that listens to methods being invoked.
		/// </summary>
		/// <param name="controller">Original vierwmodel or presenter instance.</param>
		/// <returns>Proxy instance of vierwmodel or presenter.</returns>
		public static IInputController CreateControllerProxy(IInputController controller)
		{
			// The proxy implements every interface of the controller's concrete type, so it can be
			// cast to any of them. The shared generator lets Castle reuse generated proxy types
			// across calls.
			return (IInputController)proxyGenerator.CreateInterfaceProxyWithTarget(typeof(IInputController), controller.GetType().GetInterfaces(),
				controller, new ControllerActionInterceptor());
		}

		#region Private members

		// Proxy interceptor that registers all invoked methods while recorder is active
		protected class ControllerActionInterceptor : IInterceptor
		{
			// Handle method invokation
			public void Intercept(IInvocation invocation)
			{
				var context = ActionRecorder.Current;

				// Outside a recorder scope, calls run normally on the target.
				if (context == null)
				{
					invocation.Proceed();
				}
				else
				{
					// Inside a scope the call is only recorded: the target method does not run,
					// and the interceptor sets no return value.
					context.RegisterAction(invocation.Method);
				}
			}
		}

		// Action method recorded by this scope
		private MethodInfo actionMethod;

		// Proxy generator for creating viewmodel and presenter proxy instances
		private static readonly ProxyGenerator proxyGenerator = new ProxyGenerator();
		
		#endregion
		
	}
}
