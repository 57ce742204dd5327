/*
 * Exposes only AppPing, which here takes no url argument.
 */
namespace Daltetec.ElRecept.Model.Wsc
{
    public interface ISynchronizationWsc
    {
        void AppPing();
    }
}
