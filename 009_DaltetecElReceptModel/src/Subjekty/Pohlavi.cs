using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;
using RE = Daltetec.ElRecept.Resources.Enumeratory;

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
