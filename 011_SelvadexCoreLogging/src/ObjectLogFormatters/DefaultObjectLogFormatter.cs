namespace Selvadex.Core.Logging.ObjectLogFormatters
{
	/// <summary>
	/// Provides a default print provider for simple objects.
	/// </summary>
	public class DefaultObjectLogFormatter : IObjectLogFormatter
	{
		#region IObjectLogFormatter Members

		/// <summary>
		/// Converts the specified object to a string.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <returns></returns>
		public string Log(object obj)
		{
		    // Null is handled here so DoLog overrides never receive null. Log is not virtual, so
		    // subclasses customize DoLog.
		    if(obj != null)
		    {
		        return DoLog(obj);
		    }
		    
			return "<NULL>";
		}

		/// <summary>
		/// Converts the specified non-null object to a string.
		/// </summary>
		/// <param name="obj">The non-null object.</param>
		/// <returns></returns>
		protected virtual string DoLog(object obj)
		{
			return obj.ToString();
		}

		#endregion
	}
}
