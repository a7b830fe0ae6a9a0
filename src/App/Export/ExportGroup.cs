namespace App.Export
{
    public class ExportGroup
    {
    }
}
