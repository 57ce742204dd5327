/*
 * A subject exposes only a read-only full name through CeleJmeno.
 */
namespace Daltetec.ElRecept.Model.Subjekty
{
    public interface ISubjekt
    {
        string CeleJmeno { get; }
    }
}
