namespace Daltetec.ElRecept.Signer.Resources
{
	public class CommonResources : Common
	{
	}
}
