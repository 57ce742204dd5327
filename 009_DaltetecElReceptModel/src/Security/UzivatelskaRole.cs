/*
 * Enumerates seven user roles with explicit values from 0 to 6, so a member keeps its integer even
 * if the members are reordered. Every member takes plural-mode resource metadata from Uzivatel for
 * the en culture.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;

namespace Daltetec.ElRecept.Model.Security
{
    public enum UzivatelskaRole
    {
        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural, Cultures = "en")]
        Lekar = 0,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural, Cultures = "en")]
        Pacient = 1,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural, Cultures = "en")]
        Policie = 2,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural, Cultures = "en")]
        ZdravotniPojistovna = 3,

        /// <summary>
        /// Ministerstvo is the only member that combines Plural and Short with bitwise OR, so its
        /// metadata also asks for a short form.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural | ResourceEnumModes.Short, Cultures = "en")]
        Ministerstvo = 4,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural, Cultures = "en")]
        Lekarnik = 5,

        [ResourceEnumUIMetadata(typeof(Uzivatel), Modes = ResourceEnumModes.Plural, Cultures = "en")]
        Administrator = 6,
    }
}
