/*
 * Marker interface that declares no members.
 */
namespace Daltetec.ElRecept.Signer.Sign
{
    public interface ICommand
    {
    }
}
