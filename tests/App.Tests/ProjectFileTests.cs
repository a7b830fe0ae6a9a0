/*
 * Round-trips a two-level project node tree through a temporary file. WriteNode turns each field
 * dictionary into an XElement, the page element is nested by Add, Save writes the top-level list,
 * and Load with ReadNode reads it back. The node kind, the nesting and every field value are
 * expected to survive, including non-ASCII keys and an empty string.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using App.Export;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The project file: SaveTree writes each tree node with ProjectFile.WriteNode, nested as the
    /// tree is, and OpenProject reads it back with ProjectFile.Load and ReadNode.
    /// </summary>
    public class ProjectFileTests
    {
        [Fact]
        public void NestedNodesComeBackWithTheirKindsAndFields()
        {
            Dictionary<string, string> anlage = new Dictionary<string, string>();
            anlage[ProjectFile.Art] = "AnlagenKnoten";
            anlage["NameItem"] = "Lüftung";
            anlage["GuidItem"] = "0f8fad5b-d9cb-469f-a165-70867728950e";
            anlage["BmkItem"] = "L01";
            anlage["IspÄnderung1"] = "a";
            anlage["AnlageGewerk"] = "RLT";
            // The null value is removed from the expected dictionary before the comparison, so
            // ReadNode is expected to return no entry for it.
            anlage["KammString"] = null;
            Dictionary<string, string> seite = new Dictionary<string, string>();
            seite[ProjectFile.Art] = StringTable.sj(1641657412);
            seite["NameItem"] = "Seite 1";
            seite["Seite"] = "1";
            seite["Zähler"] = "2";
            // An empty string, unlike null, is expected to come back as a present key.
            seite["LinkItem"] = string.Empty;

            XElement element = ProjectFile.WriteNode(anlage);
            element.Add(ProjectFile.WriteNode(seite));
            string path = Path.GetTempFileName();
            try
            {
                ProjectFile.Save(path, new List<XElement> { element });
                List<XElement> nodes = ProjectFile.Load(path).ToList();

                // Load yields only top-level nodes; the page is expected as the single child
                // element.
                Assert.Single(nodes);
                anlage.Remove("KammString");
                Assert.Equal(anlage, ProjectFile.ReadNode(nodes[0]));
                Assert.Equal(seite, ProjectFile.ReadNode(nodes[0].Elements().Single()));
            }
            finally
            {
                // Deleting in finally removes the temporary file even when an assertion fails.
                File.Delete(path);
            }
        }
    }
}
