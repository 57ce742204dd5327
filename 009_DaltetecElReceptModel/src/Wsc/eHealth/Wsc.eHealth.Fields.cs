/*
 * Groups input fields and media fields. Both arrays start null.
 */
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Wsc.eHealth
{
    public class Fields
    {
        public InputField[] InputFields { get; set; }
        public MediaField[] MediaFields { get; set; }
    }
}
