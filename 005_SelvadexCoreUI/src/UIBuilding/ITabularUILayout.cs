/*
 * Builds a table layout from table UI metadata inside a parent container.
 */
namespace Selvadex.Core.UI.UIBuilding
{
    using Metadata;

    public interface ITabularUILayout
    {
        bool IsBuilt { get; }

        object Build(object parent, TableUIMetadata tableMetadata);
    }
}
