/*
 * Holds one note attached to an HVLP item: its code and name, a validity range, a type, a
 * priority, a URL, the note wording and the roles it is meant for. The three enums in the file
 * carry resource UI metadata keyed to HvlpPoznamka, so their display texts are resolved from the
 * same resources as the note's own members. RoleText turns the Role array into one display string
 * for the UI.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.Utils;

using System;
using System.Linq;

namespace Daltetec.ElRecept.Model.Poznamky
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class HvlpPoznamka
    {
        [ResourceMemberUIMetadata]
        public string HvlpKod { get; set; }

        [ResourceMemberUIMetadata]
        public string HvlpNazev { get; set; }

        /// <summary>
        /// PlatnostOd and PlatnostDo are non-nullable, so an unset bound reads as
        /// DateTime.MinValue, not as missing.
        /// </summary>
        [ResourceMemberUIMetadata]
        public DateTime PlatnostOd { get; set; }

        [ResourceMemberUIMetadata]
        public DateTime PlatnostDo { get; set; }

        [ResourceMemberUIMetadata]
        public PoznamkaTyp Typ { get; set; }

        [ResourceMemberUIMetadata]
        public PoznamkaPriorita Priorita { get; set; }

        [ResourceMemberUIMetadata]
        public string Url { get; set; }

        [ResourceMemberUIMetadata]
        public string Zneni { get; set; }

        /// <summary>
        /// May be null, or hold the same role more than once; RoleText passes it through
        /// ArrayUtils.NullToEmpty and does not remove duplicates.
        /// </summary>
        [ResourceMemberUIMetadata]
        public PoznamkaRole[] Role { get; set; }

        /// <summary>
        /// Each role is formatted by EnumFormatter with no format, provider or metadata arguments,
        /// and the results are joined with ", ". For example, Role = [Lekar, Pacient] yields the
        /// two formatted role texts separated by a comma and a space.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string RoleText => string.Join(", ", ArrayUtils.NullToEmpty(Role).Select(r => EnumFormatter.FormatValue(null, r, null, null)));
    }

    /// <summary>
    /// Priorita poznámky.
    /// </summary>
    public enum PoznamkaPriorita
    {

        /// <summary>
        /// Vysoká
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Vysoka,

        /// <summary>
        /// Střední
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Stredni,

        /// <summary>
        /// Nízká
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Nizka
    }

    /// <summary>
    /// Role poznámky.
    /// </summary>
    public enum PoznamkaRole
    {
        /// <summary>
        /// Lékař.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Lekar,

        /// <summary>
        /// Lékárník.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Lekarnik,

        /// <summary>
        /// Pacient.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Pacient
    }

    /// <summary>
    /// Typ poznámky.
    /// </summary>
    public enum PoznamkaTyp
    {
        /// <summary>
        /// EM.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        EM,

        /// <summary>
        /// DHPC.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        DHPC,

        /// <summary>
        /// DI.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        DI
    }
}
