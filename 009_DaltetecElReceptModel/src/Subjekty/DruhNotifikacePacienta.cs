/*
 * Lists the notification channels without explicit values, so ZADNA is 0, EMAIL is 1 and SMS is 2,
 * and default(DruhNotifikacePacienta) is ZADNA.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;

namespace Daltetec.ElRecept.Model.Subjekty
{
    /// <summary>
    /// Seznam možných notifikací při ukládání receptu.
    /// </summary>
    public enum DruhNotifikacePacienta
    {
        [ResourceEnumUIMetadata(typeof(Pacient), Cultures = "en")]
        ZADNA,
        [ResourceEnumUIMetadata(typeof(Pacient), Cultures = "en")]
        EMAIL,
        [ResourceEnumUIMetadata(typeof(Pacient), Cultures = "en")]
        SMS
    }
}
