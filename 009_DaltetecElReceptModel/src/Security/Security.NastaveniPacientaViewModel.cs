/*
 * Screen model that bundles a patient's mobile settings with a Pacient array named Deti, a
 * mobile-settings flag and a DocasnyVyprsiZa count for binding in the UI.
 */
using Selvadex.Core.Logging;
using Selvadex.Core.Model;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using Daltetec.ElRecept.Resources.Account;

namespace Daltetec.ElRecept.Model.Security
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class NastaveniPacientaViewModel
    {
        [ResourceMemberUIMetadata]
        public NastaveniPacienta NastaveniPacienta { get; set; }
        [ResourceMemberUIMetadata]
        public Subjekty.Pacient[] Deti { get; set; }
        [AlwaysBindable]
        public bool JeNastaveniMobilu { get; set; }
        public int DocasnyVyprsiZa { get; set; }
    }
}
