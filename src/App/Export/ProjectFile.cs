using System.Collections.Generic;
using System.Xml.Linq;

namespace App.Export
{
    /// <summary>
    /// The project file (project folder + Resources.sj(1641657682)): under one root element one
    /// element per tree node, nested as the tree is. Each element is named after the node's kind
    /// (FunktionItem), as CopyItem names its element, and holds the node's fields as attributes
    /// under the keys that CopyItem and the package import use. A node is given here by its field
    /// values, keyed by the DocumentTreeItem property names, so this class names no WPF type.
    /// </summary>
    public static class ProjectFile
    {
        /// <summary>
        /// The property that names the element.
        /// </summary>
        public const string Art = "FunktionItem";

        /// <summary>
        /// DocumentTreeItem properties and their attribute keys. The keys CopyItem has no word for
        /// are the names their properties are registered under.
        /// </summary>
        public static readonly string[,] Felder =
        {
            { "NameItem", StringTable.GetString(1641623901) },
            { "BeschreibungItem", StringTable.GetString(1641615134) },
            { "GuidItem", StringTable.GetString(1641614921) },
            { "VorBmkItem", StringTable.GetString(1641645518) },
            { "BmkItem", StringTable.GetString(1641645563) },
            { "IspÄnderung1", StringTable.GetString(1641645188) },
            { "IspÄnderungDatum1", StringTable.GetString(1641645236) },
            { "IspÄnderungName1", StringTable.GetString(1641645273) },
            { "IspÄnderung2", StringTable.GetString(1641645261) },
            { "IspÄnderungDatum2", StringTable.GetString(1641645309) },
            { "IspÄnderungName2", StringTable.GetString(1641645282) },
            { "IspÄnderung3", StringTable.GetString(1641645078) },
            { "IspÄnderungDatum3", StringTable.GetString(1641645062) },
            { "IspÄnderungName3", StringTable.GetString(1641645099) },
            { "IspErsteller", StringTable.GetString(1641645151) },
            { "IspErstellerDatum", StringTable.GetString(1641645135) },
            { "IspGeprüft", StringTable.GetString(1641645172) },
            { "IspGeprüftDatum", StringTable.GetString(1641645154) },
            { "IspErstellerFirma", StringTable.GetString(1641657732) },
            { "IspKunde", StringTable.GetString(1641645498) },
            { "IspProjekt", StringTable.GetString(1641645836) },
            { "IspKommission", StringTable.GetString(1641645494) },
            { "IspZeichnungsnummer", StringTable.GetString(1641645479) },
            { "IspHinweis", StringTable.GetString(1641645557) },
            { "KammString", StringTable.GetString(1641614589) },
            { "AnlageGewerk", StringTable.sj(1641612579) },
            { "HinweisItem", StringTable.sj(1641612738) },
            { "LinkItem", StringTable.sj(1641612788) },
            { "ImgItem", StringTable.sj(1641612597) },
            { "Seite", StringTable.sj(1641614277) },
            { "Zähler", StringTable.sj(1641614321) }
        };

        /// <summary>
        /// The top-level node elements of the file, in tree order.
        /// </summary>
        public static IEnumerable<XElement> Load(string path)
        {
            return XElement.Load(path).Elements();
        }

        /// <summary>
        /// Writes the top-level node elements under the root element CopyItem uses, replacing the
        /// file.
        /// </summary>
        public static void Save(string path, IEnumerable<XElement> nodes)
        {
            new XElement(StringTable.GetString(1641614799), nodes).Save(path);
        }

        /// <summary>
        /// The field values of one node element. A field without its attribute is left out, so it
        /// keeps the node's default.
        /// </summary>
        public static Dictionary<string, string> ReadNode(XElement element)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values[Art] = element.Name.LocalName;
            for (int i = 0; i < Felder.GetLength(0); i++)
            {
                XAttribute attribute = element.Attribute(Felder[i, 1]);
                if (attribute != null)
                    values[Felder[i, 0]] = attribute.Value;
            }
            return values;
        }

        /// <summary>
        /// One node element without its children; null values are left out.
        /// </summary>
        public static XElement WriteNode(Dictionary<string, string> values)
        {
            XElement element = new XElement(values[Art]);
            string value;
            for (int i = 0; i < Felder.GetLength(0); i++)
            {
                if (values.TryGetValue(Felder[i, 0], out value) && value != null)
                    element.Add(new XAttribute(Felder[i, 1], value));
            }
            return element;
        }
    }
}
