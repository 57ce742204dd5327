/*
 * Two members with implicit values, M as 0 and F as 1, so the default value is M.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;

namespace Daltetec.ElRecept.Model.Subjekty
{
    public enum Pohlavi
    {
        [ResourceEnumUIMetadata(typeof(FyzickaOsoba), Cultures = "en")]
        M, //Muž

        [ResourceEnumUIMetadata(typeof(FyzickaOsoba), Cultures = "en")]
        F  //Žena
    }
}
