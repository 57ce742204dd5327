using Selvadex.Core.Logging.Services;

namespace Selvadex.Core.Logging {
	/// <summary>
	/// Central entry point for all classes using logging functionality.
	/// </summary>
	public static class LoggingService
	{
		/// <summary>
		/// Starts as the no-op service, so logging calls made before any configuration write
		/// nothing.
		/// </summary>
		private static ILoggingService service = new EmptyLoggingService();

		/// <summary>
		/// Gets or sets the logging provider to use.
		/// </summary>
		public static ILoggingService Service {
			get { return service; }
			set {
				// Null restores the no-op service, so Service is never null.
				if (value == null) {
					service = new EmptyLoggingService();
				}
				else {
					service = value;
				}
			}
		}
	}
}
