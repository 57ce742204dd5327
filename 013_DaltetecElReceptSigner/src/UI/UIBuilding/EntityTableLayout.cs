using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Wpf;
using Selvadex.Core.Aspects;
using Selvadex.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Business.Signer.Model;
using System.Windows;
using System.Windows.Controls;
using Selvadex.Core.Assertion.Attributes;

namespace Daltetec.ElRecept.Signer.UI.UIBuilding
{
    /// <summary>
    /// Layout presenter entity ve formě tabulky.
    /// </summary>
    /// <date>27.01.2017</date>
    public class EntityTableLayout : EntitySimpleLayout
    {
        /// <summary>
        /// Rozestavění prezenteru do layoutu.
        /// Výchozí alignment je <see cref="Wpf.HorizontalAlignment.Stretch"/>.
        /// </summary>
        /// <param name="presenter">Presenter, který se rozestavuje.</param>
        /// <param name="metadata">Metadat daného presenteru.</param>
        /// <param name="uiBuilder">UI builder, který pracuje v režimu <see cref="BuildMode.MetadataCreation"/>.</param>
        /// <returns>Hodnota null (layout nemá žádný návratový prvek).</returns>
        /// <date>09.02.2017</date>
        [Assert]
        [Log(LogDataBehavior.RequestResponse)]
        public override object Build(object presenter, EntityUIMetadata metadata, EntityUIBuilder uiBuilder)
        {
            return null;
        }
    }
}
