/*
 * Exposes the Common resources under the signer's namespace, adding no members.
 */
using Daltetec.ElRecept.Business.Signer.Resources;

namespace Daltetec.ElRecept.Signer.Resources
{
	public class CommonResources : Common
	{
	}
}
