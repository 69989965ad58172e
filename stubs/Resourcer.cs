// Replacement: the resource loader; reads embedded resources (e.g. XSL) from the calling assembly.
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

namespace ResourceManager
{
    public enum LoadMethod
    {
        FromCallingCode
    }

    public class Resourcer
    {
        private Assembly assembly;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Resourcer(LoadMethod method)
        {
            assembly = Assembly.GetCallingAssembly();
        }

        public Stream LoadXSL_For_Stream(string name)
        {
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                if (resource == name || resource.EndsWith("." + name))
                {
                    Stream stream = assembly.GetManifestResourceStream(resource);
                    if (stream != null)
                    {
                        return stream;
                    }
                }
            }
            throw new FileNotFoundException("Resource not found: " + name, name);
        }

        public XmlTextReader LoadXSL_For_TextReader(string name)
        {
            return new XmlTextReader(LoadXSL_For_Stream(name));
        }
    }
}
