/*
 * Shows a value converted to Int64 only when it is above zero, so null, zero and negative values
 * show as empty text.
 */
using System;

namespace Selvadex.Core.UI.Metadata.Formatting
{
	public class PositiveNumberFormater : DefaultFormatter
	{
		public override String Format(string format, Object arg, IFormatProvider formatProvider)
		{
            if (arg == null)
                return "";
		    Int64 val = Convert.ToInt64(arg);
			return val > 0 ? val.ToString() : "";
		}
	}
}
