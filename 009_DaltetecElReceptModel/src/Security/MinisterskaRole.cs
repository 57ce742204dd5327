/*
 * Enumerates five ministry-side roles with explicit values from 0 to 4. Each member takes its
 * resource metadata from the Uzivatel resource type for the en culture.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;

namespace Daltetec.ElRecept.Model.Security
{
    public enum MinisterskaRole
    {
        [ResourceEnumUIMetadata(typeof(Uzivatel), Cultures = "en")]
        Statistiky = 0,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Cultures = "en")]
        Logy = 1,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Cultures = "en")]
        NastaveniPristupu = 2,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Cultures = "en")]
        ZobrazeniPristupu = 3,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Cultures = "en")]
        ZurnalPacienta = 4,
    }
}
