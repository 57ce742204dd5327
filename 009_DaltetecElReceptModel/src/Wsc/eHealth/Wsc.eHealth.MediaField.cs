/*
 * Named binary attachment with a scope, turned into an inline image data URL.
 */
using System;
using System.Text;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Wsc.eHealth
{
    [Serializable]
    public class MediaField
    {
        public MediaField()
        {

        }

        public MediaField(string nazev, string popis, string pripona, string nazevSouboru, byte[] data, InputFieldScope ucel)
        {
            Nazev = nazev;
            Popis = popis;
            Pripona = pripona;
            NazevSouboru = nazevSouboru;
            Data = data;
            Ucel = ucel;
        }

        public string Nazev { get; set; }
        public string Popis { get; set; }
        public string Pripona { get; set; }
        public string NazevSouboru { get; set; }
        public byte[] Data { get; set; }
        public InputFieldScope Ucel { get; set; }

        /// <summary>
        /// Builds "data:image/" + Pripona + ";base64," + the Base64 data. For example, Pripona
        /// "png" and bytes 1, 2, 3 give data:image/png;base64,AQID. Convert.ToBase64String throws
        /// ArgumentNullException when Data is null.
        /// </summary>
        public string GetDataUrl()
        {
            var sb = new StringBuilder("data:image/" + Pripona + ";base64," + Convert.ToBase64String(Data));
            return sb.ToString();
        }
    }
}
