using System;
using System.IO;
using Microsoft.VisualStudio.Shell;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public static class PathExtension
    {
        /// <summary>
        /// Make a path relative, if both filepath and baseUrl are rooted
        /// </summary>
        /// <param name="filepath">The path to make relative if possible</param>
        /// <param name="baseUrl">The base url</param>
        /// <returns>The relative path if filepath and baseUrl are both rooted, otherwise filepath unaltered</returns>
        public static string MakeRelativeIfRooted(string filepath, Url baseUrl)
        {
            if (baseUrl == null)
                throw new ArgumentNullException("baseUrl", "Base url is null");
            if (filepath == null)
                throw new ArgumentNullException("filepath", "Target path is null");

            // A relative filepath, or a relative base, comes back unchanged.
            if (Path.IsPathRooted(filepath) && Path.IsPathRooted(baseUrl.AbsoluteUrl))
            {
                return MakeRelative(baseUrl.AbsoluteUrl, filepath);
            }
            return filepath;
        }

        /// <summary>
        /// Make a path relative
        /// </summary>
        /// <param name="basePath">The base path to make relative to</param>
        /// <param name="targetPath">The path to make relative</param>
        /// <returns>The relative path</returns>
        public static string MakeRelative(string basePath, string targetPath)
        {
            if (basePath == null)
                throw new ArgumentNullException("basePath", "Base path is null");
            if (targetPath == null)
                throw new ArgumentNullException("targetPath", "Target path is null");

            // Both paths must be absolute or Uri throws. The result is relative to the base's
            // folder: base "C:\proj\app.cproj" and target "C:\proj\src\main.c" give "src/main.c"
            // before NormalizeSeparator, and escapes such as "%20" are decoded last.
            var uriPath = new Uri(targetPath, UriKind.Absolute);
            var uriBase = new Uri(basePath, UriKind.Absolute);
            return Uri.UnescapeDataString(uriBase.MakeRelativeUri(uriPath).ToString().NormalizeSeparator());
        }

        /// <summary>
        /// Turns each '/' into the platform's directory separator.
        /// </summary>
        public static string NormalizeSeparator(this string path)
        {
            return path.Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
