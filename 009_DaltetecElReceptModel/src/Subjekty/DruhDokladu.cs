/*
 * Lists two document kinds with explicit values, OP as 0 and Pas as 1, labelled from FyzickaOsoba
 * resources.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources;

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
