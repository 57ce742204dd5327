/*
 * Two loaders that both hand SymbolPredpisu to the base array-enum loader, so they are configured
 * identically.
 */
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    public class SymbolPredpisuItemsLoader : ArrayEnumItemsLoader
    {
        public SymbolPredpisuItemsLoader() : base(typeof(SymbolPredpisu))
        {
        }
    }

    public class SymbolPolozkyItemsLoader : ArrayEnumItemsLoader
    {
        public SymbolPolozkyItemsLoader() : base(typeof(SymbolPredpisu))
        {
        }
    }
}
