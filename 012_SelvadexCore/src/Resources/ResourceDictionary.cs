/*
 * Looks a resource name up in the given ResourceManagers in order, using the current UI culture,
 * and returns the first non-null object; a null manager array counts as empty, and an unknown name
 * is returned unchanged as its own value.
 */
using System.Resources;
using Selvadex.Core.Utils;

namespace Selvadex.Core.Resources
{
    public class ResourceDictionary
    {
        private readonly ResourceManager[] resourceManagers;

        public ResourceDictionary(params ResourceManager[] resourceManagers)
        {
            this.resourceManagers = resourceManagers;
        }

        public object this[string name]
        {
            get
            {
                foreach (ResourceManager resourceManager in resourceManagers.NullToEmpty())
                {
                    object o = resourceManager.GetObject(name);

                    if (o != null)
                        return o;
                }

                return name;
            }
        }
    }
}
