using System.ComponentModel;

namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// Common UI metadata interface.
    /// </summary>
    public interface IUIMetadata
    {
        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the caption.
        /// </summary>
        string CaptionResourceKey { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the description.
        /// </summary>
        string DescriptionResourceKey { get; set; }

        /// <summary>
        /// Gets or sets the resource mode.
        /// </summary>
        string ResourceMode { get; set; }

        /// <summary>
        /// Gets or sets the resource base name.
        /// </summary>
        string ResourceBaseName { get; set; }
    }

    /// <summary>
    /// Edit mode of a member.
    /// </summary>
    public enum MemberEditMode
    {
        /// <summary>
        /// Editable
        /// </summary>
        Editable,
        /// <summary>
        /// Read Only
        /// </summary>
        ReadOnly,
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Static Text
        /// </summary>
        StaticText,
        ReadWrite = Editable,
        Readonly = ReadOnly,
        NotEditable = Disabled
    }
}
