using System;
using Selvadex.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Resources.Ministerstvo;

namespace Daltetec.ElRecept.Model.Formatters
{
	/// <summary>
	/// Formatter pro formátování data a času příštího spuštění plánu skartace.
	/// </summary>
	public class SkartacePristiSpusteniFormatter : IMemberFormatter
	{
		/// <summary>
		/// <see cref="IMemberFormatter"/>
		/// </summary>
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			return arg == null ? Resources.Ministerstvo.Skartace.UI_NENI_SPUSTENO : ((DateTime)arg).ToString("g");
		}

		/// <summary>
		/// <see cref="IMemberFormatter"/>
		/// </summary>
		public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
		{
			throw new NotSupportedException();
		}
	}
}
