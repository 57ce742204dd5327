/*
 * Loads ZdravotniPojistovna records the same way: items are built eagerly, with an empty-string
 * entry shown as - first.
 */
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    public class ZdravotniPojistovnaListItemsLoader : CiselnikListItemsLoader
    {
        public ZdravotniPojistovnaListItemsLoader() : base(typeof(ZdravotniPojistovna))
        {
            CreateItemsOnBuild = true;
            NullValue = "";
            NullText = "-";
        }
    }
}
