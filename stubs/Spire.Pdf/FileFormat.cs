// Stand-in for Spire.Pdf.FileFormat: the formats SaveToFile is asked for.
namespace Spire.Pdf
{
    public enum FileFormat
    {
        PDF,
        XLSX,
        XPS,
        SVG,
        PCL
    }
}
