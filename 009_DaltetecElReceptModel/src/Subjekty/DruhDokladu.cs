using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;
using RE = Daltetec.ElRecept.Resources.Enumeratory;

namespace Daltetec.ElRecept.Model.Subjekty
{
    public enum DruhDokladu
    {
        [ResourceEnumUIMetadata(typeof(FyzickaOsoba), Cultures = "en")]
        OP = 0,  //Občanský průkaz

        [ResourceEnumUIMetadata(typeof(FyzickaOsoba), Cultures = "en")]
        Pas = 1  //Cestovní pas
    }
}
