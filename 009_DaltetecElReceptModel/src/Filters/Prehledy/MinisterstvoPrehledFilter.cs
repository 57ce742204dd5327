/*
 * An empty filter type; it declares no members at all.
 */
namespace Daltetec.ElRecept.Model.Filters.Prehledy
{
    public class MinisterstvoPrehledFilter
    {
    }
}
