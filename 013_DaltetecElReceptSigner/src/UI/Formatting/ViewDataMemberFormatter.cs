using Selvadex.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Business.Signer.Model;
using System;
using Selvadex.Core.Assertion.Attributes;

namespace Daltetec.ElRecept.Signer.UI.Formatting
{
    /// <summary>
    /// Formátovač datových částí recepce.
    /// </summary>
    /// <date>02.06.2018</date>
    public class ViewDataMemberFormatter : DefaultFormatter
    {
        /// <summary>
        /// Daný ViewDataItem.
        /// </summary>
        private readonly ViewDataItem viewDataItem;

        /// <summary>
        /// Konstruktor datových částí recepce.
        /// </summary>
        /// <param name="viewDataItem">ViewDataItem, pro který se bude vytvářet formát.</param>
        /// <date>02.06.2018</date>
        [Assert]
        public ViewDataMemberFormatter(ViewDataItem viewDataItem)
        {
            this.viewDataItem = viewDataItem;
        }

        /// <summary>
        /// Metoda na formátování.
        /// </summary>
        /// <param name="format">SystemString format.</param>
        /// <param name="arg">Argument zformátování.</param>
        /// <param name="formatProvider">Formátovač.</param>
        /// <returns>Vrací již zformátovaný <see cref="SystemString" />.</returns>
        /// <date>02.06.2018</date>
        public override string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
            {
                return null;
            }

            if (viewDataItem.Format != null)
            {
                return string.Format(viewDataItem.Format, arg);
            }

            if (viewDataItem.Type == ViewDataValueType.Date && arg is DateTime)
            {
                return ((DateTime)arg).ToShortDateString();
            }

            return base.Format(format, arg, formatProvider);
        }
    }
}
