/*
 * Named field with a scope. One constructor describes the field (titles and whether it is
 * required), another carries a value.
 */
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Wsc.eHealth
{
    public class InputField
    {
        public InputField()
        {
        }

        /// <summary>
        /// Leaves Hodnota, Popis and Format null, as a definition without a value.
        /// </summary>
        public InputField(string nazev, string titulek, string titulekCz, bool povinne, InputFieldScope ucel) 
        {
            Nazev = nazev;
            Titulek = titulek;
            TitulekCz = titulekCz;
            Povinne = povinne;
            Ucel = ucel;
        }

        /// <summary>
        /// Leaves the titles null and Povinne false, carrying only a value.
        /// </summary>
        public InputField(string nazev, string hodnota, InputFieldScope ucel)
        {
            Nazev = nazev;
            Hodnota = hodnota;
            Ucel = ucel;
        }

        public string Nazev { get; set; }
        public string Titulek { get; set; }
        public string TitulekCz { get; set; }
        public string Popis { get; set; }
        public string Format { get; set; }
        public string Hodnota { get; set; }
        public bool Povinne { get; set; }
        public InputFieldScope Ucel { get; set; }
    }
}
