/*
 * Renders a boolean either as localized yes/no text through Format or as an icon image in a table
 * cell through FormatCell. Subclasses change the icon paths and PouzeYesIkona through the
 * three-argument constructor, and may set imgTitle to give the icon a tooltip.
 */
using System;
using System.Web;
using System.Web.UI;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.Formatting.Mvc;
using Daltetec.ElRecept.Resources;

namespace Daltetec.ElRecept.Model.Formatters
{
    public class BooleanTableCellFormatter : ITableCellFormatter
    {
        /// <summary>
        /// Optional tooltip text; when it is non-empty, FormatCell adds it as the image's title
        /// attribute.
        /// </summary>
        protected string imgTitle;
        protected string yesIconPath = "~/Content/img/icons/yes_32.png";
        protected string noIconPath = "~/Content/img/icons/no_32.png";

        public BooleanTableCellFormatter()
        {
                
        }

        /// <summary>
        /// A null or empty path keeps the default icon, so a subclass can pass null to change only
        /// one of the two icons.
        /// </summary>
        public BooleanTableCellFormatter(bool pouzeYesIkona, string yesIconPath, string noIconPath)
        {
            PouzeYesIkona = pouzeYesIkona;
            if(!string.IsNullOrEmpty(yesIconPath))
                this.yesIconPath = yesIconPath;
            if (!string.IsNullOrEmpty(noIconPath))
                this.noIconPath = noIconPath;
        }

        /// <summary>
        /// When true, a false value renders nothing, so only true values get an icon.
        /// </summary>
        public bool PouzeYesIkona { get; set; }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Null yields null; any other argument must be a boxed bool or the cast throws.
            if (arg == null)
                return null;
            bool boolean = (bool) arg;

            return boolean ? Common.YES : Common.NO;
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }

        public void FormatCell(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
            if(value == null)
                return;
            bool boolean = (bool) value;
            if(!boolean && PouzeYesIkona)
                return;
            
            // The src attribute uses the resolved form of the app-relative "~/" path. The
            // attributes are added before RenderBeginTag because HtmlTextWriter applies pending
            // attributes to the next tag it opens.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, UrlResolver.Instance.ResolveUrl(boolean ? yesIconPath : noIconPath));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "data-icon-big");
            if(!string.IsNullOrEmpty(imgTitle))
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, imgTitle);
            
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            htmlWriter.RenderEndTag();
        }

        public void FormatCellAttributes(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
            
        }
    }
}
