using System.Xml.Linq;

namespace BarcodeDuplicator
{
    /// <summary>
    /// The settings, read from an XML settings file with one element each.
    /// </summary>
    internal static class ConfigXML
    {
        public static string ImportPath { get; private set; }
        public static string SearchFilter { get; private set; }
        public static string Zeichensatz { get; private set; }
        public static string DateStructure { get; private set; }

        public static void Load(string path)
        {
            XElement config = XDocument.Load(path).Root;
            ImportPath = Read(config, "ImportPath");
            SearchFilter = Read(config, "SearchFilter");
            Zeichensatz = Read(config, "Zeichensatz");
            DateStructure = Read(config, "DateStructure");
        }

        /// <summary>
        /// Returns the element's text, or null where the element is left out or empty.
        /// </summary>
        private static string Read(XElement config, string name)
        {
            string value = (string)config.Element(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
