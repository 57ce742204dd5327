/*
 * Holds the process-wide IWindowControllerFactory, which must be assigned before first use;
 * reading it while unset throws NullReferenceException instead of returning null.
 */
using System;
using System.Windows;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Factories
{
  public static class WindowControllerFactory
  {
    private static IWindowControllerFactory factory;

    public static IWindowControllerFactory Factory
    {
      get
      {
        if (factory == null)
          throw new NullReferenceException("WindowControllerFactory instance not set.");
        return factory;
      }
      set { factory = value; }
    }
  }
}
