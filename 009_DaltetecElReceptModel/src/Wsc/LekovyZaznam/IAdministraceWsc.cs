using System;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Subjekty;

namespace Daltetec.ElRecept.Model.Wsc.LekovyZaznam
{
    public interface IAdministraceWsc
    {
        /// <summary>
        /// Načte aktuální nastavení přístupu k lékového záznamu. Pokud je záznam vytvářen poprvé, vznikne objekt s defaultním nastavním a vrací se takto nastavený objekt.
        /// </summary>
        Daltetec.ElRecept.Model.LekovyZaznam.NastaveniPristupu NacistNastaveniPristupu(
            Guid pacientId);

        /// <summary>
        /// Uloží nastavení přístupu k lékového záznamu.
        /// </summary>
        DateTime UlozitNastaveniPristupu(
            Guid pacientId,
            Daltetec.ElRecept.Model.LekovyZaznam.NastaveniPristupu nastaveniPristupu);

        /// <summary>
        /// Ztotozní pacienta IS a uloží nastavení přístupu k lékového záznamu.
        /// </summary>
        DateTime ZtotoznitUlozitNastaveniPristupu(
            Pacient pacient,
            Daltetec.ElRecept.Model.LekovyZaznam.NastaveniPristupu nastaveniPristupu);

        /// <summary>
        /// Přidá výjimku pro osobu.
        /// </summary>
        void PridatVyjimku(
            Guid pacientId,
            Daltetec.ElRecept.Model.LekovyZaznam.VyjimkaOsoba vyjimkaOsoba);
        
        /// <summary>
        /// Načte nastavení přístupu k lékového záznamu pro mobilní aplikaci.
        /// </summary>
        NastaveniPacienta NacistMobilPrihlaseni(
            [AssertNotNullEmpty] string idPacienta);

        /// <summary>
        /// Uloží nastavení přístupu k lékového záznamu pro mobilní aplikaci.
        /// </summary>
        NastaveniPacienta UlozitMobilPrihlaseni(
            string idPacienta,
            NastaveniPacienta nastaveni);

        /// <summary>
        /// Načte historii.
        /// </summary>
        Daltetec.ElRecept.Model.LekovyZaznam.Historie[] NacistHistorii(Guid pacientId, int maxPocet, DateTime? datumOd = null, DateTime? datumDo = null, string filtrUzivatel = null, string idDokladuErp = null, string idDokladuVydeje = null, params Daltetec.ElRecept.Model.LekovyZaznam.DruhOperace[] druhyOperace);

    }
}
