/*
 * Reads an embedded manifest resource as text, either from a given assembly or from the assembly
 * that defines a type argument. The resource name must match the manifest name exactly.
 */
using System.IO;
using System.Reflection;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public static class ResourceHelper
    {
        public static string GetEmbeddedResource<TAssemblyType>(string manifestResource)
        {
            return GetEmbeddedResource(Assembly.GetAssembly(typeof (TAssemblyType)), manifestResource);
        }

        public static string GetEmbeddedResource(Assembly assembly, string manifestResource)
        {
            string content = string.Empty;

            // An unknown name gives a null stream, and the StreamReader constructor then throws
            // ArgumentNullException.
            using (Stream resourceStream = assembly.GetManifestResourceStream(manifestResource))
            {
                using (var reader = new StreamReader(resourceStream))
                {
                    content = reader.ReadToEnd();
                }
            }

            return content;
        }
    }
}
