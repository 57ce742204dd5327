/*
 * Shows a member's formatted value as an ASP.NET HyperLink, which opens in a new window by
 * default. SetMemberValue writes HTML-encoded text and sets NavigateUrl only when IsNavigableUrl
 * accepts the string. LoadMemberValue decodes the text and parses it back through MemberMetadata.
 * View state is switched off on every path, so the value has to be set again on each request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;

namespace Selvadex.Core.UI.UIBuilding.Web
{
    public class HyperlinkMemberUIBuilder : MemberUIBuilder
    {
        protected HyperLink hyperLink;

        /// <summary>
        /// Delegates with ':' as the label postfix; the target is _blank either way.
        /// </summary>
        public HyperlinkMemberUIBuilder(MemberUIMetadata memberMetadata)
            : this(memberMetadata, ":")
        {
            HyperlinkTarget = "_blank";
        }

        public HyperlinkMemberUIBuilder(MemberUIMetadata memberMetadata, string labelPostfix)
            : base(memberMetadata)
        {
            LabelPostfix = labelPostfix;
            HyperlinkTarget = "_blank";
        }

        public string LabelPostfix { get; set; }
        public string HyperlinkTarget { get; set; }

        #region IControlBuilder Members

        public override object Control
        {
            get { return hyperLink; }
        }

        public override bool IsBuilt
        {
            get { return hyperLink != null; }
        }

        [Assert]
        public override object Build(object parent)
        {
            // The parameter carries no assertion attributes, so a parent that is not a Control
            // fails at this cast with InvalidCastException.
            var parentControl = (Control)parent;
            hyperLink = new HyperLink();
            hyperLink.ID =
                string.Format("{0}{1}_{2}",
                    string.IsNullOrEmpty(ID) ? "" : ID + "_",
                    MemberMetadata.EntityMetadata.EntityType.FullName,
                    MemberMetadata.MemberName
                    ).Replace(".", "_");
            hyperLink.Visible = MemberMetadata.Visible;
            hyperLink.EnableViewState = false;
            // Target is applied only in Build and Attach; Refresh leaves it as it was.
            hyperLink.Target = HyperlinkTarget;

            parentControl.Controls.Add(hyperLink);
            return hyperLink;
        }

        [Assert]
        public override void Attach([AssertNotNull, AssertInstanceOf(typeof(HyperLink))] object control)
        {
            hyperLink = (HyperLink)control;
            hyperLink.EnableViewState = false;
            hyperLink.Visible = MemberMetadata.Visible;
            hyperLink.Target = HyperlinkTarget;
        }

        public override void Refresh()
        {
            if (hyperLink == null) throw new UIBuildingException("Target UI control is not built.");
            hyperLink.EnableViewState = false;
            hyperLink.Visible = MemberMetadata.Visible;
        }

        protected override void LoadMemberValue()
        {
            if (hyperLink == null) throw new UIBuildingException("Target UI control is not built.");
            // HtmlDecode reverses the HtmlEncode in SetMemberValue, so the parsed text is the
            // formatted value itself.
            value = MemberMetadata.ParseValue(HttpUtility.HtmlDecode(hyperLink.Text));
        }

        protected override void SetMemberValue()
        {
            if (hyperLink == null) throw new UIBuildingException("Target UI control is not built.");
            string url = MemberMetadata.FormatValue(value);
            hyperLink.Text = HttpUtility.HtmlEncode(url);
            // A rejected string is still shown as text, but the link gets no address.
            hyperLink.NavigateUrl = IsNavigableUrl(url) ? url : string.Empty;
        }

        private static bool IsNavigableUrl(string url)
        {
            // Empty input is accepted, and NavigateUrl then becomes that same empty string.
            if (string.IsNullOrEmpty(url)) return true;
            Uri uri;
            // Absolute URIs pass only with the http, https, mailto or ftp scheme.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
                    || uri.Scheme == Uri.UriSchemeMailto || uri.Scheme == Uri.UriSchemeFtp;
            // For a relative string, a colon is allowed only after a '/', '?' or '#', where it
            // cannot start a scheme. For example, page?t=1:2 has '?' at 4 before ':' at 8 and
            // passes. A string with a colon and none of those characters before it is rejected.
            int colon = url.IndexOf(':');
            int pathStart = url.IndexOfAny(new[] { '/', '?', '#' });
            return colon < 0 || (pathStart >= 0 && pathStart < colon);
        }
        #endregion
    }
}
