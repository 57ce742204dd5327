/*
 * Option sets naming where a signature is appended and which element it targets.
 */
namespace Selvadex.Core.Web.Services.Security
{
    public enum SignatureProviderAppendTarget
    {
        Header,
        TargetElement
    }

    public enum SignatureProviderTargetElement
    {
        Body,
        BodyFirstChild
    }
}
