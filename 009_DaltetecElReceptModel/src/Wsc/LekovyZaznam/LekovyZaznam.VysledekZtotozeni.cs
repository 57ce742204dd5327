/*
 * Immutable result pairing a patient with warnings, both fixed in the constructor.
 */
using Daltetec.ElRecept.Model.Subjekty;

namespace Daltetec.ElRecept.Model.Wsc.LekovyZaznam
{
    public class VysledekZtotozeni
    {
        public VysledekZtotozeni(Pacient pacient, Chyba[] upozorneni)
        {
            Pacient = pacient;
            Upozorneni = upozorneni;
        }

        public Subjekty.Pacient Pacient { get;}
        /// <summary>
        /// Stored as given, so it may be null or empty.
        /// </summary>
        public Chyba[] Upozorneni { get;}
    }
}
