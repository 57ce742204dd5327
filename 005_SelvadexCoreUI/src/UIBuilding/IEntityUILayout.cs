namespace Selvadex.Core.UI.UIBuilding
{
    using Metadata;

    public interface IEntityUILayout
    {
        bool IsBuilt { get; }

        /// <param name="parent">'parent' is the parent container</param>
        object Build(object parent, EntityUIMetadata entityMetadata, EntityUIBuilder entityUIBuilder);
    }
}
