/*
 * Holds one text in several languages and picks the one to show for the current UI culture.
 */
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Selvadex.Core.Utils;

namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// Text v několika jazycích.
    /// </summary>
    public class ViewDataLocalizableText
    {
        public ViewDataLocalizableText()
        {
        }

        public ViewDataLocalizableText(params ViewDataLocalizableTextItem[] texts)
        {
            Texts = texts;
        }

        public ViewDataLocalizableTextItem[] Texts { get; set; }

        /// <summary>
        /// Text v jazyce aktuální kultury UI, jinak text bez jazyka.
        /// </summary>
        [JsonIgnore]
        public string LocalizedText
        {
            get
            {
                var texts = ArrayUtils.NullToEmpty(Texts).ToArray();
                var lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                // An exact two-letter match, ignoring case, is tried first, then the item with no
                // Lang. For example, en-US gives en and the English item, while cs-CZ finds no cs
                // item and falls back to the unmarked one. The result is null when neither exists,
                // and the first match wins among duplicates.
                return (texts.FirstOrDefault(text => string.Equals(text.Lang, lang, StringComparison.OrdinalIgnoreCase))
                    ?? texts.FirstOrDefault(text => text.Lang == null))?.Text;
            }
        }
    }
}
