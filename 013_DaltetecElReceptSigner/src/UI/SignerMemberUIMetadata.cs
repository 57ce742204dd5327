using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Formatting;
using System;

namespace Daltetec.ElRecept.Signer.UI
{
    /// <summary>
    /// Metadat člena entity.
    /// </summary>
    /// <date>02.02.2017</date>
    public class SignerMemberUIMetadata : MemberUIMetadata
    {
        /// <summary>
        /// Konstruktor metadat pro datový člen.
        /// </summary>
        /// <param name="entityMetadata">Metadat entity, do které patří daný člen.</param>
        /// <param name="memberName">Název datového členu.</param>
        /// <date>02.02.2017</date>
        public SignerMemberUIMetadata(EntityUIMetadata entityMetadata, string memberName)
            : base(entityMetadata, memberName)
        {
        }

        /// <summary>
        /// Konstruktor metadat pro datový člen.
        /// </summary>
        /// <param name="entityMetadata">Metadat entity, do které patří daný člen.</param>
        /// <param name="memberName">Název datového členu.</param>
        /// <param name="caption">Titulek.</param>
        /// <param name="colspan">Rozpětí.</param>
        /// <param name="formatter">Formátovač.</param>
        /// <date>02.02.2017</date>
        public SignerMemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption, int colspan, IMemberFormatter formatter)
            : base(entityMetadata, memberName, caption, null, 0, 0, formatter)
        {
            this.Colspan = colspan;
        }

        /// <summary>
        /// Konstruktor z předlohy.
        /// </summary>
        /// <param name="source">Předloha <see cref="MemberUIMetadata"/> pro klonování.</param>
        /// <date>13.06.2017</date>
        public SignerMemberUIMetadata(MemberUIMetadata source)
            : base(source)
        {
        }

        /// <summary>
        /// Metoda vrátí typ daného datového členu.
        /// </summary>
        /// <returns>Typ datového členu.</returns>
        /// <date>02.02.2017</date>
        protected override Type GetMemberType() => typeof(string);
    }
}
