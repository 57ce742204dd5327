using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Wpf;
using Selvadex.Core.Aspects;
using Selvadex.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Business.Signer.Model;
using System.Windows;
using System.Windows.Controls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Daltetec.ElRecept.Signer.UI.UIBuilding
{
    /// <summary>
    /// Layout presenter entity ve formě tabulky.
    /// </summary>
    /// <date>27.01.2017</date>
    public class EntityTableLayout : EntitySimpleLayout
    {
        /// <summary>
        /// Počet členů vedle sebe v jednom řádku tabulky.
        /// </summary>
        private const int Columns = 2;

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
            var grid = new Grid();
            ((ContentControl)presenter).Content = grid;

            for (int i = 0; i < Columns * 2; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = i % 2 == 0 ? GridLength.Auto : new GridLength(1, GridUnitType.Star) });
            }

            int row = 0;
            int column = 0;
            foreach (MemberUIMetadata memberMetadata in metadata.Members.Values)
            {
                int colspan = System.Math.Min(System.Math.Max(memberMetadata.Colspan, 1), Columns);
                if (column + colspan > Columns)
                {
                    row++;
                    column = 0;
                }
                if (grid.RowDefinitions.Count <= row)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }

                BuildCaptionControl(grid, memberMetadata, uiBuilder, row, column * 2);
                FrameworkElement memberControl = BuildMemberControl(grid, memberMetadata, uiBuilder, row, column * 2 + 1);
                Grid.SetColumnSpan(memberControl, colspan * 2 - 1);

                column += colspan;
            }

            isBuilt = true;
            return null;
        }
    }
}
