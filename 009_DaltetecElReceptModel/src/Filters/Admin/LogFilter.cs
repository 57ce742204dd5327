/*
 * Declares an empty filter type with no properties or behavior.
 */
namespace Daltetec.ElRecept.Model.Filters.Admin
{
    public class LogFilter
    {
    }
}
