using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.LekovyZaznam;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Subjekty;

namespace Daltetec.ElRecept.Model.Wsc.LekovyZaznam
{
    public interface ILekarnikWsc
    {
        /// <summary>
        /// Načte lékový záznam pacienta.
        /// </summary>
        Daltetec.ElRecept.Model.LekovyZaznam.LekovyZaznamPolozka[] NacistLekovyZaznam(
            Pacient pacient,
            string idDokladu,
            int? pocetMesicu, int pocetZnakuATC);

        /// <summary>
        /// Vyhledá poznámky k zadanému kódu HVLP.
        /// </summary>
        /// <param name="hvlpKod">kód HVLP</param>
        /// <returns>pole poznámek</returns>
        Daltetec.ElRecept.Model.Poznamky.HvlpPoznamka[] ZjistitPoznamkyHvlp(string hvlpKod);
    }
}
