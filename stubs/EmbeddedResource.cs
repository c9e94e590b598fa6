// Stand-in for the maker's resource helper: replaces EmbeddedResource.Open.
using System.IO;
using System.Reflection;

namespace Talrotro.Util
{
    public static class EmbeddedResource
    {
        /// <summary>
        /// The named manifest resource stream of the assembly.
        /// </summary>
        public static Stream Open(Assembly assembly, string name)
        {
            return assembly.GetManifestResourceStream(name);
        }
    }
}
