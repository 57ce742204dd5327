using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Symboly předpisu.
    /// </summary>
    public enum SymbolPredpisu
    {
        /// <summary>
        /// Ákutní péče.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        akutni_pece,

        /// <summary>
        /// Neodkladná péče.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        neodkladna_pece,

        /// <summary>
        /// Pohotovost.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        pohotovost,

        /// <summary>
        /// Hradí nemocný.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        hradi_nemocny,

        /// <summary>
        /// MZ ČR.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        mz_cr,

        /// <summary>
        /// Repetatúr (pro apikace ElP).
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        repetatur,

        /// <summary>
        /// Pro potřebu rodiny.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        pro_potrebu_rodiny,

        /// <summary>
        /// Ad usum proprium.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        ad_usum_proprium,

        /// <summary>
        /// Schvaluji.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        schvaluji,

        /// <summary>
        /// Schváleno revizním lékařem.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        schvaleno_reviznim_lekarem,

        /// <summary>
        /// Na doporučení odborného lékaře.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        na_doporuceni_odborneho_lekare,

        /// <summary>
        /// Poplatek nevybrán.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        poplatek_nevybran,

        /// <summary>
        /// Výpis.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        vypis,

        /// <summary>
        /// Pořízen výpis.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        porizen_vypis,

        /// <summary>
        /// ZSZS.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        zszs,

        /// <summary>
        /// Nebezpečí z prodlení.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        nebezpeci_z_prodleni,

        /// <summary>
        /// Nezazměňovat (pro apikace ELP).
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        nezamenovat,

        /// <summary>
        /// Překročení.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        prekroceni
    }
}
