/*
 * Holds one XML path string, stored and returned unchanged through pfadXml.
 */
namespace DiagramDesigner
{
    public class DragObject
    {
        private string _pfadXml;

        public DragObject()
        {

        }
        public string pfadXml { get { return _pfadXml; } set { _pfadXml = value; } }
    }
}
