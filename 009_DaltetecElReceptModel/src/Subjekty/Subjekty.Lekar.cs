/*
 * Doctor record extending the natural person with contact details, a specialty, a provider and a
 * department. Its emptiness depends only on the ZadatData flag.
 */
using Selvadex.Core.Model;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Ciselniky;
using System;
using Selvadex.Core.UI.Mvvm.Attributes;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Model.Formatters;

namespace Daltetec.ElRecept.Model.Subjekty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class Lekar : FyzickaOsoba, IEmptyable
    {
        [ResourceMemberUIMetadata(MaxLength = 20)]
        public string Telefon { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 128)]
        public string Email { get; set; }
        /// <summary>
        /// The specialty is picked from a list loader and shown through the shared code-list
        /// formatter.
        /// </summary>
        [ResourceMemberUIMetadata(MaxLength = 3, ListItemsLoader = typeof(OdbornostListItemsLoader),
            Formatter = typeof(CiselnikFormatter))]
        public Odbornost Odbornost { get; set; }
        [AlwaysBindable]
        [ResourceMemberUIMetadata]
        public Subjekt Poskytovatel { get; set; }
        /// <summary>
        /// Hides the inherited FyzickaOsoba.Kod. Code holding a FyzickaOsoba reference reads and
        /// writes the separate base property instead.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string Kod { get; set; }
        [ResourceMemberUIMetadata]
        public string Oddeleni { get; set; }
        [ResourceMemberUIMetadata]
        public bool ZadatData { get; set; }
        /// <summary>
        /// Filled fields do not count here. An instance with ZadatData false is empty even when
        /// names are set.
        /// </summary>
        public bool IsEmpty => !ZadatData;
    }
}
