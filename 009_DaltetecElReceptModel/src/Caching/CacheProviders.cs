using Selvadex.Core.Assertion.Attributes;

namespace Daltetec.ElRecept.Model.Caching
{
    /// <summary>
    /// Poskytuje singleton cache provideru do ciselniku.
    /// </summary>
    public static class CacheProviders
    {
        private static ICiselnikyCacheProvider ciselnikyCacheProvider;

        /// <summary>
        /// Gets or sets a value CiselnikyCacheProvider.
        /// </summary>
        public static ICiselnikyCacheProvider CiselnikyCacheProvider
        {
            get
            {
                if (ciselnikyCacheProvider == null)
                {
                    throw new System.InvalidOperationException("CiselnikyCacheProvider not specified.");
                }

                return ciselnikyCacheProvider;
            }

            set { ciselnikyCacheProvider = value; }
        }
    }
}
