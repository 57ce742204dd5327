/*
 * Person record; CeleJmeno joins Jmeno and Prijmeni with one space, and a null part gives empty
 * text and a stray space.
 */
namespace Daltetec.ElRecept.Model.EI
{
    /// <summary>
    /// Osoba z externí identity.
    /// </summary>
    public class Osoba
    {
        public long Id { get; set; }

        public string Jmeno { get; set; }

        public string Prijmeni { get; set; }

        public string CeleJmeno => $"{Jmeno} {Prijmeni}";

        public string AdresaText { get; set; }

        public TypOsoby TypOsoby { get; set; }
    }
}
