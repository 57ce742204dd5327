/*
 * Drops trailing fractional zeros by dividing by one at maximum scale, so 1.500m becomes 1.5m.
 */
namespace Selvadex.Core.Utils
{
    public static class DecimalUtils
    {
        public static decimal Normalize(this decimal value)
        {
            return value / 1.0000000000000000000000000000m;
        }
    }
}
