/*
 * Holds a PDF's author, title and subject as a serializable model whose data-annotation attributes
 * set each field's display order, label, description and validation.
 */
namespace Lornemex.Sellanor.Clients.Signer.Model
{
    using Selvadex.Core.UI.Metadata.Attributes;

    [System.Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class PdfMetadata
    {
        /// <summary>
        /// Author is the only property marked Required, so data-annotation validation rejects a
        /// null, empty or whitespace-only value here, while Title and Subject may stay unset.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1, Name = "Author", Description = "Author (required)")]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Author { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Order = 2, Name = "Title", Description = "Title")]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        public string Title { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Order = 3, Name = "Subject", Description = "Subject")]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        public string Subject { get; set; }
    }
}
