/*
 * Declares an empty filter type; it holds no members whatsoever.
 */
namespace Daltetec.ElRecept.Model.Filters.Recepty
{
    public class ReceptFilter
    {
    }
}
