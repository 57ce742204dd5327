/*
 * Holds one process-wide IUIBuilderFactory. Reading Factory before it is set throws, so callers
 * can check IsInitialized first; assigning null unsets it.
 */
using System;

namespace Selvadex.Core.UI.UIBuilding {
	public static class UIBuilderFactory {
		private static IUIBuilderFactory factory;

		public static IUIBuilderFactory Factory {
			get {
				if (factory == null) {
					throw new NullReferenceException(String.Format("{0} instance not set.", typeof(IUIBuilderFactory).Name));
				}

				return factory;
			}
			
			set {
				factory = value;
			}
		}

		public static bool IsInitialized
		{
			get { return factory != null; }
		}
	}
}
