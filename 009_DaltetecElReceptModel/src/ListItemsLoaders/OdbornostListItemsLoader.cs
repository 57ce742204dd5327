/*
 * Loads Odbornost records, building the items eagerly, with an empty-string entry shown as -
 * listed first.
 */
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    public class OdbornostListItemsLoader : CiselnikListItemsLoader
    {
        public OdbornostListItemsLoader() : base(typeof(Odbornost))
        {
            CreateItemsOnBuild = true;
            NullValue = "";
            NullText = "-";
        }
    }
}
