/*
 * Builds an ASP.NET site map from an XML file in the standard siteMap schema. Initialize picks the
 * file. BuildSiteMap loads the file once under a lock, turns each siteMapNode element into a
 * SiteMapNode, registers the tree with the base StaticSiteMapProvider and caches the root. When
 * localization is enabled, titles and descriptions come from ResourceManager.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Web;
using System.Xml;

namespace Selvadex.Core.UI.Mvvm.Web.SiteMap
{
	public class XmlSiteMapProvider : StaticSiteMapProvider
	{
        /// <summary>
        /// These attributes go to the node constructor. Any other attribute, such as
        /// pageController, is copied onto the node as a custom attribute.
        /// </summary>
        private static readonly HashSet<string> defaultAttributes = new HashSet<string> {
                "key", "url", "title", "description", "resourceKey" };

        private readonly object buildLock = new object();
        private SiteMapNode rootNode;
        private XmlNamespaceManager namespaceManager;
        private string fileName;

        public ResourceManager ResourceManager { get; set; }

        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection attributes)
        {
            base.Initialize(name, attributes);
            if (attributes != null)
            {
                fileName = attributes["siteMapFile"];
            }
            if (String.IsNullOrEmpty(fileName))
            {
                // Without a siteMapFile attribute, the file defaults to web.sitemap in the
                // application root. This needs HttpContext.Current to exist when Initialize runs.
                fileName = HttpContext.Current.Server.MapPath("~/web.sitemap");
            }
        }

        public override bool IsAccessibleToUser(HttpContext context, SiteMapNode node)
        {
            // A null context counts as full access instead of being passed to the base check.
            if (context == null) return true;
            return base.IsAccessibleToUser(context, node);
        }

        protected override SiteMapNode GetRootNodeCore()
		{
			return BuildSiteMap();
		}

		public override SiteMapNode BuildSiteMap()
		{
			lock (buildLock)
			{
			// Only the first successful build reads the file. Later calls, including those through
			// GetRootNodeCore, return the cached root.
			if (rootNode != null) return rootNode;

			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, external DTDs and entities named in the file are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(fileName);
                // Only the exact lowercase value "true" turns localization on. It stays on only
                // while nodes are created, because finally resets it.
                EnableLocalization = xmlDoc.DocumentElement.GetAttribute("enableLocalization") == "true";
                if (EnableLocalization && ResourceManager == null)
                {
                    throw new NullReferenceException("ResourceManager must be set when "
                                                     + "EnableLocalization is set to TRUE.");
                }

				namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
				namespaceManager.AddNamespace("sm", "http://schemas.microsoft.com/AspNet/SiteMap-File-1.0");
				
				// Only the first sm:siteMapNode under the document element becomes the root. A
				// file outside the sitemap namespace yields null here and the build fails into the
				// catch.
				XmlElement rootElement = (XmlElement)xmlDoc.DocumentElement.SelectSingleNode("sm:siteMapNode", namespaceManager);
				rootNode = CreateNodeFromElement(rootElement);

				AddNode(rootNode);
				CreateChildNodesFromXml(rootNode, rootElement);
			}
			catch (Exception e)
			{
				// Clearing the cached root and every node already added lets a later call retry
				// the whole build instead of keeping a half-built tree.
				rootNode = null;
				Clear();
				throw new SiteMapProviderException("Error occured during bulding a SiteMap.", e);
			}
            finally
            {
                EnableLocalization = false;
            }
			return rootNode;
			}
		}

		protected SiteMapNode CreateNodeFromElement(XmlElement element)
		{
            // Common attributes
			string key = element.GetAttribute("key");
			string url = element.GetAttribute("url");
			string title = element.GetAttribute("title");
			string description = element.GetAttribute("description");
            // Defines base resource key used for atribute localization
            string resourceKey = element.GetAttribute("resourceKey");

			SiteMapNode node;
            if (EnableLocalization)
            {
                // A node without a key attribute uses its url as the key, since GetAttribute
                // returns an empty string for a missing attribute.
                node = new SiteMapNode(this,
                		      String.IsNullOrEmpty(key) ? url : key,
                              url,
                              GetResourceString("title", resourceKey, true, title),
                              GetResourceString("description", resourceKey, true, description));
            }
            else
            {
                node = new SiteMapNode(this,
                		      String.IsNullOrEmpty(key) ? url : key,
                              url,
                              title,
                              description);
            }

			/* Add aditional attributes to the sitemap node */
			foreach (XmlAttribute attribute in element.SelectNodes("@*"))
			{
				// Check if the attribute is not in the list
				if(!defaultAttributes.Contains(attribute.Name))
				{
					node[attribute.Name] = attribute.Value;
				}
			}

			return node;
		}
		
		protected void CreateChildNodesFromXml(SiteMapNode parentNode, XmlElement parentElement)
		{
			// Recurses depth-first, so each child is added under its parent before its own
			// children are read.
			foreach (XmlElement childElement in parentElement.SelectNodes("sm:siteMapNode", namespaceManager))
			{
				SiteMapNode childNode = CreateNodeFromElement(childElement);

				AddNode(childNode, parentNode);
				CreateChildNodesFromXml(childNode, childElement);
			}
		}

        protected string GetResourceString(string attributeName, string resourceKey,
                                           bool defaultResourceKey, string defaultValue = "")
        {
            string result = ResourceManager.GetString(string.Format("{0}.{1}", resourceKey, attributeName));
            // With resourceKey "Orders", the title is looked up as "Orders.title". If that is
            // missing it is looked up as "Orders", and otherwise it falls back to the XML value.
            if (result == null & defaultResourceKey)
            {
                result = ResourceManager.GetString(resourceKey);
            }
            return result ?? defaultValue;
        }
	}
}
