/*
 * Error or warning record holding a code, a group, a description and a recommendation. It can be
 * built empty and filled through its setters, or filled in one call.
 */
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Wsc
{
    public class Chyba
    {
        public Chyba()
        { }

        public Chyba(string kod, string skupina, string popis, string doporuceni)
        {
            Kod = kod;
            Skupina = skupina;
            Popis = popis;
            Doporuceni = doporuceni;
        }

        public string Kod { get; set; }
        public string Skupina { get; set; }
        public string Popis { get; set; }
        public string Doporuceni { get; set; }
    }
}
