/*
 * Resolves view interfaces to concrete window view classes found in the assemblies given to the
 * constructor, and creates instances of them. The type map is built on the first lookup, under a
 * lock shared by all instances. CreateView resolves its type through GetViewType and then
 * constructs the view with the caller's arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Selvadex.Core.Aspects;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.UI.Mvvm.Wpf.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Factories
{
  public class DefaultWindowViewFactory : IWindowViewFactory
  {
    private static readonly object viewsLock;

    protected IDictionary<Type, Type> viewInterfaceMap;

    private readonly Assembly[] viewAssemblies;

    public DefaultWindowViewFactory(params Assembly[] viewAssemblies)
    {
      this.viewAssemblies = viewAssemblies;
    }

    static DefaultWindowViewFactory()
    {
      viewsLock = new object();
    }

    #region IWindowViewFactory Members

    [Log]
    public virtual Type GetViewType(Type interfaceType)
    {
      Type concreteType;

      EnsureViews();

      if (viewInterfaceMap.TryGetValue(interfaceType, out concreteType))
        return concreteType;

      throw new KeyNotFoundException(
        string.Format(
          "View not found for type {0}.",
          interfaceType.FullName));
    }

    public virtual Type GetViewType<TViewInterface>()
    {
      return GetViewType(typeof(TViewInterface));
    }

    [Log]
    public virtual IWindowView CreateView(Type viewType, IControllerContext context, params object[] args)
    {
      return CreateViewInstance(GetViewType(viewType), context, args);
    }

    public virtual TViewInterface CreateView<TViewInterface>(IControllerContext context, params object[] args) where TViewInterface : IWindowView
    {
      return (TViewInterface)CreateView(typeof(TViewInterface), context, args);
    }

    #endregion

    protected void EnsureViews()
    {
      lock (viewsLock)
      {
        if (viewInterfaceMap == null)
          LoadViewInterfaceMap();
      }
    }

    protected void LoadViewInterfaceMap()
    {
      viewInterfaceMap = new Dictionary<Type, Type>();

      foreach (Assembly viewAssembly in viewAssemblies)
        LoadViewInterfaceMap(viewAssembly);
    }

    [Log(LoggingStages = MethodBoundaryStage.All)]
    protected void LoadViewInterfaceMap(Assembly viewAssembly)
    {
      try
      {
        Type[] types = viewAssembly.GetTypes();
        foreach (Type type in types)
          if (type.IsClass && typeof(IWindowView).IsAssignableFrom(type))
          {
            viewInterfaceMap.Add(type, type);

            // Each view class maps to itself, and each of its view interfaces maps to it; when
            // several classes implement one interface, the first class scanned keeps it. For
            // example, if MainWindow implements IMainView, which derives from IWindowView, both
            // MainWindow and IMainView map to MainWindow.
            foreach (Type interfaceType in
                     type.FindInterfaces((m, criteria) => IsViewInterface(m), null))
              if (!viewInterfaceMap.ContainsKey(interfaceType))
                viewInterfaceMap.Add(interfaceType, type);
          }
      }
      catch (Exception exception)
      {
        // Resetting to null discards a partial map, so the next EnsureViews call rescans every
        // assembly from scratch.
        viewInterfaceMap = null;
        throw new ControllerFactoryException(
          string.Format(
            "Loading views from assembly '{0}' failed.",
            viewAssembly.GetName().FullName),
          exception);
      }
    }

    /// <summary>
    /// Excludes IWindowView itself and any constructed IWindowView&lt;&gt;, so these shared base
    /// interfaces never resolve to a single arbitrary view.
    /// </summary>
    protected bool IsViewInterface(Type interfaceType)
    {
      Type viewInterface = typeof(IWindowView);

      return viewInterface.IsAssignableFrom(interfaceType) &&
        viewInterface != interfaceType &&
        (!interfaceType.IsGenericType ||
         interfaceType.GetGenericTypeDefinition() != typeof(IWindowView<>));
    }

    protected virtual IWindowView CreateViewInstance(
      Type viewConcreteType,
      IControllerContext context,
      params object[] args
      )
    {
      // InvokeMember picks the constructor that matches args, and an empty array selects the
      // parameterless one; context is not passed to the constructor.
      return (IWindowView)viewConcreteType.InvokeMember(
        null,
        BindingFlags.CreateInstance,
        null,
        null,
        args);
    }
  }
}
