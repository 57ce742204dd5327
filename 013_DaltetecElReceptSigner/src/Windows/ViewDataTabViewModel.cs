/*
 * Plain holder pairing a ViewDataTab with an EntityUIMetadata; both properties are settable and
 * carry no logic.
 */
using Selvadex.Core.UI.Metadata;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Signer.Windows
{
    public class ViewDataTabViewModel
    {
        public ViewDataTabViewModel()
        {
        }

        public ViewDataTab TabData { get; set; }
        public EntityUIMetadata EntityUIMetadata { get; set; }
    }
}
