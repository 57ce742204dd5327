/*
 * Holds the access settings for a patient's medication record. Three nullable "allow all" flags
 * control access for doctors, pharmacists and pharmacy staff, and each exception is a
 * VyjimkaOsoba. NastavitJmenaOsob fills the exceptions' names from a per-patient person lookup,
 * and the two text properties join those names by person type for display.
 */
using System;
using System.Linq;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Resources;

namespace Daltetec.ElRecept.Model.LekovyZaznam
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    [Serializable]
    public class NastaveniPristupu
    {
        public NastaveniPristupu()
        {

        }

        /// <summary>
        /// Vyjimky is copied by reference, so the copy and the source share the same array and
        /// VyjimkaOsoba objects. DatumCasAktualizace is not copied.
        /// </summary>
        public NastaveniPristupu(NastaveniPristupu source)
        {
            PovolitVsemLekarum = source.PovolitVsemLekarum;
            PovolitVsemLekarnikum = source.PovolitVsemLekarnikum;
            PovolitVsemFarmaceutum = source.PovolitVsemFarmaceutum;
            Duvod = source.Duvod;
            Vyjimky = source.Vyjimky;
        }

        /// <summary>
        /// Povolit přístup všem lékařům
        /// </summary>
        [ResourceMemberUIMetadata(Modes = "Checked,Unchecked,Short,Admin,AdminUnchecked")]
        public bool? PovolitVsemLekarum { get; set; }

        /// <summary>
        /// Povolit přístup všem lékárníkům
        /// </summary>
        [ResourceMemberUIMetadata(Modes = "Checked,Unchecked,Short,Admin,AdminUnchecked")]
        public bool? PovolitVsemLekarnikum { get; set; }

        /// <summary>
        /// Povolit přístup všem farmaceutům v lékárně
        /// </summary>
        [ResourceMemberUIMetadata(Modes = "Checked,Unchecked,Short,Admin,AdminUnchecked")]
        public bool? PovolitVsemFarmaceutum { get; set; }

        /// <summary>
        /// Datum a čas aktualizace nastavení lékového záznamu
        /// </summary>
        [AlwaysBindable(false)]
        [ResourceMemberUIMetadata]
        public DateTime? DatumCasAktualizace { get; set; }
                
        /// <summary>
        /// Výjimky
        /// </summary>
        [ResourceMemberUIMetadata]
        public VyjimkaOsoba[] Vyjimky { get; set; }
        
        /// <summary>
        /// Důvod
        /// </summary>
        [ResourceMemberUIMetadata]
        public string Duvod { get; set; }

        /// <summary>
        /// Joins the names of the Lekar exceptions with ", "; a null or empty Vyjimky gives an
        /// empty string. The names show whatever Jmeno holds, which NastavitJmenaOsob sets.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string VyjimkyLekariText
        {
            get
            {
                return string.Join(", ", ArrayUtils.NullToEmpty(Vyjimky).Where(v => v.Typ == TypOsoby.Lekar).Select(v => v.Jmeno));
            }
        }
        [ResourceMemberUIMetadata]
        public string VyjimkyLekarniciText
        {
            get
            {
                return string.Join(", ", ArrayUtils.NullToEmpty(Vyjimky).Where(v => v.Typ == TypOsoby.Lekarnik).Select(v => v.Jmeno));
            }
        }

        /// <summary>
        /// Doplní jména osob ve výjimkách podle osob načtených pro pacienta. Osobám, které se nenajdou, nastaví text o nemožnosti zobrazení.
        /// </summary>
        /// <param name="idPacienta"></param>
        public void NastavitJmenaOsob(string idPacienta)
        {
            foreach (var v in ArrayUtils.NullToEmpty(Vyjimky))
            {
                // The lookup runs once per exception with the same arguments and matches by Id. An
                // exception whose Id is not found gets the resource text for a name that cannot be
                // shown, so every exception ends up with a non-null Jmeno.
                var identita = Wsc.Wsc.WscFactory.ExterniIdentityWsc.NacistOsobyProPacientaCached(idPacienta, null, null).FirstOrDefault(o => o.Id == v.Id);
                if (identita != null)
                    v.Jmeno = identita.CeleJmeno;
                else
                    v.Jmeno = Common.NELZE_ZOBRAZIT;
            }
        }
    }
}
