/*
 * Holds the process-wide IWindowViewFactory in a static field; it must be set before Factory is
 * read, because reading it while unset throws.
 */
using System;
using System.Windows;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Factories
{
  public class WindowViewFactory
  {
    private static IWindowViewFactory factory;

    public static IWindowViewFactory Factory
    {
      get
      {
        if (factory == null)
          throw new NullReferenceException("IWindowViewFactory instance not set.");
        return factory;
      }
      set { factory = value; }
    }
  }
}
