/*
 * Base for UI metadata objects that supply a caption and a description. An explicitly set text
 * wins; otherwise the text is read under a resource key from a ResourceManager that is created on
 * first use from the resource base name and assembly. Each of these settings falls back to a
 * default that subclasses supply. A resource mode can select a variant key, which is tried before
 * the plain one.
 */
using System.Reflection;
using System.Resources;

namespace Selvadex.Core.UI.Metadata
{
    public abstract class UIMetadata : IUIMetadata
    {
        private string caption;
        private string description;
        private string resourceBaseName;
        private string captionResourceKey;
        private string descriptionResourceKey;
        private Assembly resourceAssembly;
        private ResourceManager resourceManager;
        private string resourceMode;

        protected UIMetadata()
        {
        }

        /// <summary>
        /// With takeoutResources false, only values set explicitly on the source are copied, so the
        /// defaults are recomputed from the new object. With true, the source's resolved values,
        /// defaults included, become fixed values here. The cached ResourceManager is not copied
        /// and is created again on first use.
        /// </summary>
        protected UIMetadata(UIMetadata source, bool takeoutResources = false)
        {
            ResourceMode = source.ResourceMode;
            resourceBaseName = takeoutResources ? source.ResourceBaseName : source.resourceBaseName;
            resourceAssembly = takeoutResources ? source.ResourceAssembly : source.resourceAssembly;
            captionResourceKey = takeoutResources ? source.CaptionResourceKey : source.captionResourceKey;
            descriptionResourceKey = takeoutResources ? source.DescriptionResourceKey : source.descriptionResourceKey;
            caption = source.caption;
            description = source.description;
        }

        public string Caption
        {
            // The looked-up text is not cached, so each read without an explicit caption goes to
            // the resource manager.
            get { return caption ?? (GetText(CaptionResourceKey, true)); }
            set { caption = value; }
        }

        public string Description
        {
            get { return description ?? (GetText(DescriptionResourceKey, false)); }
            set { description = value; }
        }

        public string CaptionResourceKey
        {
            get { return captionResourceKey ?? DefaultCaptionResourceKey; }
            set { captionResourceKey = value; }
        }

        public string DescriptionResourceKey
        {
            get { return descriptionResourceKey ?? DefaultDescriptionResourceKey; }
            set { descriptionResourceKey = value; }
        }

        public virtual string ResourceMode
        {
            get { return resourceMode; }
            set
            {
                resourceMode = value;
            }
        }

        /// <summary>
        /// Базовое имя ресурсов.
        /// </summary>
        public string ResourceBaseName
        {
            get { return resourceBaseName ?? DefaultResourceBaseName; }
            // Changing the base name or the assembly drops the cached manager, so the next lookup
            // builds a new one.
            set 
            { 
                resourceBaseName = value;
                resourceManager = null;
            }
        }

        /// <summary>
        /// Сборка, содержащая ресурсы.
        /// </summary>
        public Assembly ResourceAssembly
        {
            get { return resourceAssembly ?? DefaultResourceAssembly; }
            set 
            { 
                resourceAssembly = value;
                resourceManager = null;
            }
        }

        /// <summary>
        /// Swaps in the given mode for one lookup and restores the old one in finally, even if the
        /// lookup throws. A null mode becomes "", which the null fallback in a subclass override
        /// does not replace, so only the plain key is tried.
        /// </summary>
        public string GetCaption(string _resourceMode)
        {
            var saveResourceMode = resourceMode;
            try
            {
                resourceMode = _resourceMode ?? "";
                return caption ?? (GetText(CaptionResourceKey, true));
            }
            finally
            {
                resourceMode = saveResourceMode;
            }
        }

        public string GetDescription(string _resourceMode)
        {
            var saveResourceMode = resourceMode;
            try
            {
                resourceMode = _resourceMode ?? "";
                return description ?? (GetText(DescriptionResourceKey, false));
            }
            finally
            {
                resourceMode = saveResourceMode;
            }
        }
        protected ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = CreateResourceManager();
                return resourceManager;
            }
        }

        protected abstract string DefaultResourceBaseName { get; }
        protected abstract string DefaultCaptionResourceKey { get; }
        protected abstract string DefaultDescriptionResourceKey { get; }

        protected abstract Assembly DefaultResourceAssembly { get; }

        protected virtual string GetText(string key, bool forCaption)
        {
            string result = null;
            // The mode-specific key is tried first. Key "X.CAPTION" with mode "Short" tries
            // "X.CAPTION.Short", then "X.CAPTION" if that gives null or empty.
            if (!string.IsNullOrEmpty(ResourceMode))
            {
                result = GetResourceString(key + "." + ResourceMode);
            }
            if (string.IsNullOrEmpty(result))
                result = GetResourceString(key);

            return result;
        }

        protected virtual string GetResourceString(string key)
        {
            // ResourceManager.GetString returns null for a missing key. A missing resource set
            // gives the marker text "<<not found>>" instead.
            try
            {
                return ResourceManager.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                return "<<not found>>";
            }
        }

        protected virtual ResourceManager CreateResourceManager()
        {
            return new ResourceManager(ResourceBaseName, ResourceAssembly);
        }
    }
}
