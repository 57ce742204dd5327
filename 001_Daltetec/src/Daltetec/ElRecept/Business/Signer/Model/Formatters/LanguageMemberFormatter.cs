using Selvadex.Core.UI.Metadata.Formatting;

namespace Daltetec.ElRecept.Business.Signer.Model.Formatters
{
    /// <summary>
    /// Форматер enum'ов.
    /// </summary>
    public class LanguageMemberFormatter : EnumFormatter
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public LanguageMemberFormatter()
            : base(typeof(Language))
        {
        }
    }
}
