/*
 * Declares a contract with a settable provider and a read-only constructor flag.
 */
namespace Selvadex.Core.Aspects
{
    public interface IAspectInternal
    {
        object TargetProvider { get; set; }
        bool IncludeConstructor { get; }
    }
}
