using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.LekovyZaznam;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Subjekty;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Daltetec.ElRecept.Model.Filters.Recepty
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class LekarLekovyZaznamFilter
    {
        /// <summary>
        /// Vybraný pacient
        /// </summary>
        [ResourceMemberUIMetadata(Modes = "ProLekarnika")]
        public Pacient Pacient { get; set; }


        /// <summary>
        /// ID dokladu lékařského předpisu nebo výdeje, popř. obojího.
        /// </summary>
        [ResourceMemberUIMetadata(MinLength = 12, MaxLength = 25)]
        public string IdDokladu { get; set; }

        /// <summary>
        /// Předpis vystavený v období - počet měsíců zpětně.
        /// </summary>
        [ResourceMemberUIMetadata(Mask = "00")]
        public int? PocetMesicu { get; set; }

        /// <summary>
        /// Filtr duplicit podle ATC.
        /// </summary>
        [ResourceMemberUIMetadata(ListItemsLoader = typeof(ReverseSortedEnumItemsLoader))]
        public DuplicitaAtcEnum DuplicitaAtc { get; set; }

        /// <summary>
        /// Pokud je zadána, součástí filtrace je adresa bydliště pacienta.
        /// </summary>
        [ResourceMemberUIMetadata]
        public bool ZadatAdresu { get; set; }

        /// <summary>
        /// Pokud je zadán, součástí filtrace je doklad totožnosti pacienta.
        /// </summary>
        [ResourceMemberUIMetadata]
        public bool ZadatDokladTotoznosti { get; set; }

        /// <summary>
        /// Provedení hledání v rámci předpisů / výdejů / obého.
        /// </summary>
        [ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
        public RezimZobrazeniPredpisuEnum RezimZobrazeniPredpisu { get; set; }
    }
}
