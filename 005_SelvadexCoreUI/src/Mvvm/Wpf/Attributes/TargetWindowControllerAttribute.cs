/*
 * Marks a view class with the type of the window controller that drives it; a class may carry at
 * most one, and subclasses do not inherit it.
 */
using System;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Attributes
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
  public class TargetWindowControllerAttribute : Attribute
  {
    public TargetWindowControllerAttribute(Type controllerType)
    {
      ControllerType = controllerType;
    }

    private Type controllerType;

    public Type ControllerType
    {
      get { return controllerType; }
      [Assert]
      set { controllerType = value; }
    }

    public static TargetWindowControllerAttribute GetAttribute(Type viewType)
    {
      // Only attributes declared on viewType itself are read, and null comes back when there is
      // none.
      object[] attributes = viewType.GetCustomAttributes(typeof(TargetWindowControllerAttribute), false);
      return (TargetWindowControllerAttribute)(attributes.Length == 1 ? attributes[0] : null);
    }
  }
}
