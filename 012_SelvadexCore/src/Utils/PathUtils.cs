/*
 * Turns an absolute path into one relative to referencePath by way of Uri, and turns forward
 * slashes into backslashes; a relative source path is returned unchanged.
 */
using System;

namespace Selvadex.Core.Utils
{
    public static class PathUtils
    {
        public static string MakeRelative(string sourceAbsolutePath, string referencePath)
        {
            Uri baseSourceUri = new Uri(sourceAbsolutePath, UriKind.RelativeOrAbsolute);
            Uri baseReferenceUri = new Uri(referencePath, UriKind.RelativeOrAbsolute);

            return baseSourceUri.IsAbsoluteUri ? baseReferenceUri.MakeRelativeUri(baseSourceUri).ToString().Replace("/", "\\") : sourceAbsolutePath;
        }
    }
}
