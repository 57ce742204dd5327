using System;
using System.Collections.Generic;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Filters.Recepty;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Subjekty;
using System.ComponentModel;
namespace Daltetec.ElRecept.Model.Wsc.LekovyZaznam
{
    public interface IPacientWsc
    {
        /// <summary>
        /// Načte předpisy.
        /// </summary>
        Tuple<Predpis[], long> NacistPredpisy(ReceptFilter filter, long firstRow, int pageSize, string sortExpression,
            ListSortDirection sortDirection);

        /// <summary>
        /// Ztotožní pacienta.
        /// </summary>
        /// <param name="pacient">Instance objektu</param>
        /// <returns>Nalezená osoba klienta - neznámý, někdo z rodiny.</returns>
        VysledekZtotozeni ZtotoznitPacienta(Pacient pacient);

        /// <summary>
        /// Ověří spárovaného potomka.
        /// </summary>
        /// <param name="dite">Hledaný potomek</param>
        /// <param name="pacientId">Id pacienta</param>
        /// <param name="pacientAifo">Aifo pacienta</param>
        void OveritDite(
            Pacient dite,
            Guid pacientId,
            byte[] pacientAifo
            );

        /// <summary>
        /// Načte detaily potomků přihlášeného pacienta.
        /// </summary>
        /// <param name="idPacienta">Přihlášený pacient</param>
        Pacient[] NacistDetiPacienta(string idPacienta);

        /// <summary>
        /// Uloží detaily potomků přihlášeného pacienta.
        /// </summary>
        /// <param name="idPacienta">Přihlášený pacient</param>
        /// <param name="deti">Seznam potomků</param>
        void UlozitDetiPacienta(string idPacienta, IEnumerable<Pacient> deti);

        /// <summary>
        /// Načte seznam lékových záznamů
        /// </summary>
        /// <param name="idPacienta"> Id pacienta </param>
        /// <param name="pocetZnakuATC"> Počet znaků v ATC kódu, který se má vrátit </param>
        /// <returns>Pole lékových záznamů </returns>
        Daltetec.ElRecept.Model.LekovyZaznam.LekovyZaznamPolozka[] NacistLekovyZaznam(string idPacienta, int pocetZnakuATC);

        /// <summary>
        /// Vyhledá poznámky k zadanému kódu HVLP.
        /// </summary>
        /// <param name="hvlpKod">kód HVLP</param>
        /// <returns>pole poznámek</returns>
        Daltetec.ElRecept.Model.Poznamky.HvlpPoznamka[] ZjistitPoznamkyHvlp(string hvlpKod);
     }
}
