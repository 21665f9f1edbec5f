// Stand-in for the StructureMap 2.x ObjectFactory and ConfigurationExpression used by the site;
// hands the work on to one static StructureMap 4.7.1 container.
extern alias SM4;

using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sm4 = SM4::StructureMap;

namespace StructureMap
{
    public static class ObjectFactory
    {
        private static readonly object Gate = new object();
        private static readonly Sm4.Container Container = new Sm4.Container();

        /// <summary>Adds to the one container; calling it again with the same registries re-maps the same defaults.</summary>
        public static void Configure(Action<ConfigurationExpression> configure)
        {
            if (configure == null) throw new ArgumentNullException(nameof(configure));
            lock (Gate)
            {
                Container.Configure(x => configure(new ConfigurationExpression(x)));
            }
        }

        public static T GetInstance<T>()
        {
            return Container.GetInstance<T>();
        }

        public static object GetInstance(Type pluginType)
        {
            return Container.GetInstance(pluginType);
        }
    }

    public class ConfigurationExpression
    {
        private readonly Sm4.ConfigurationExpression _inner;

        internal ConfigurationExpression(Sm4.ConfigurationExpression inner)
        {
            _inner = inner;
        }

        public void AddRegistry<T>() where T : Configuration.DSL.Registry, new()
        {
            _inner.AddRegistry(new T().Inner);
        }

        /// <summary>
        /// Reads a StructureMap 2 style file: a &lt;StructureMap&gt; root whose
        /// &lt;DefaultInstance PluginType="type, assembly" PluggedType="type, assembly"/&gt; children are
        /// registered as defaults. A relative name is looked for in the application's base folder,
        /// then in bin/ under it.
        /// </summary>
        public void AddConfigurationFromXmlFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException(nameof(fileName));
            string path = Locate(fileName);
            XElement root = XDocument.Load(path).Root;
            if (root == null || root.Name.LocalName != "StructureMap")
                throw new InvalidDataException(path + ": the root element must be <StructureMap>.");

            foreach (XElement element in root.Elements())
            {
                // Only DefaultInstance entries are read, and any other element stops the load,
                // whereas StructureMap 2.x also accepted elements such as PluginFamily and
                // Instance in this file.
                if (element.Name.LocalName != "DefaultInstance")
                    throw new NotSupportedException(path + ": <" + element.Name.LocalName + "> is not supported; only <DefaultInstance PluginType=\"...\" PluggedType=\"...\"/>.");

                Type pluginType = TypeFrom(element, "PluginType", path);
                Type pluggedType = TypeFrom(element, "PluggedType", path);
                if (!pluginType.IsAssignableFrom(pluggedType))
                    throw new InvalidDataException(path + ": " + pluggedType + " is not a " + pluginType + ".");
                _inner.For(pluginType).Use(pluggedType);
            }
        }

        private static Type TypeFrom(XElement element, string attribute, string path)
        {
            string name = (string)element.Attribute(attribute);
            if (string.IsNullOrEmpty(name))
                throw new InvalidDataException(path + ": <DefaultInstance> lacks " + attribute + ".");
            return Type.GetType(name, true);
        }

        private static string Locate(string fileName)
        {
            if (Path.IsPathRooted(fileName)) return fileName;
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string[] candidates =
            {
                Path.Combine(baseDirectory, fileName),
                Path.Combine(Path.Combine(baseDirectory, "bin"), fileName)
            };
            string found = candidates.FirstOrDefault(File.Exists);
            if (found == null)
                throw new FileNotFoundException("StructureMap configuration not found; looked at " + string.Join(" and ", candidates), fileName);
            return found;
        }
    }
}
