/*
 * Hands DayOfWeek to the base array-enum loader and configures nothing else.
 */
using System;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
    public class SkartacePovoleneDnyItemsLoader : ArrayEnumItemsLoader
    {
        public SkartacePovoleneDnyItemsLoader() : base(typeof(DayOfWeek))
        {
        }
    }
}
